/*
 * View model for the orders tab. Assigning a DbContext wraps the context's orders in an OrderList
 * and builds customer, product and order-state lookups for the editors. It also hooks the
 * context's pre-save event, which keeps the customer and product lookups in step with entities
 * added or deleted through the context. Commands add and delete orders and positions through the
 * default collection view. New positions report amount changes to AmountChanged, which checks them
 * against product stock and records a result per position; Save is enabled only while every
 * recorded result is true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using ZALROVO.Database;
using ZALROVO.Models;
using ZALROVO.MVVM;
using System.Windows.Data;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using EntityState = System.Data.Entity.EntityState;

namespace ZALROVO.ViewModels
{
    public class OrdersVM : TabItemVM
    {
        DbContext _dbContext;
        /// <summary>
        /// Setting the context is the real initialization step and must happen before the order
        /// commands run. Until it does, _orderView stays null.
        /// </summary>
        public DbContext DbContext
        {
            get
            {
                return this._dbContext;
            }
            set
            {
                this._dbContext = value;
                if (!DesignerProperties.GetIsInDesignMode(new FrameworkElement())) {
                    this._InitDataDatabase();
                }

                
                // The subscription is added on every assignment of this property.
                this._dbContext.PreviewOnSaveChangesEvent += _dbContext_PreviewOnSaveChangesEventHandler;

            }
        }

        /// <summary>
        /// Brauch man für Import/Export, in der SaveCilicked kann kein bezug geschaffen werden
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _dbContext_PreviewOnSaveChangesEventHandler(object sender, SaveChangesEventArgs e)
        {
            //For Customers
            var foundCustomerToAdd = e.Tracker.Entries<Customer>().Where(c => c.State == EntityState.Added);
            // Entries still in Added state are not stored yet. Appending them lets the order
            // editors pick customers created through this context, e.g. by an import, in the same
            // session.
            foreach (var foundCust in foundCustomerToAdd)
            {
                this._customerLookup.Add(foundCust.Entity);
                this.OnPropertyChanged(() => this.CustomerLookup);
            }
            //For Products
            var foundProductsToAdd = e.Tracker.Entries<Product>().Where(c => c.State == EntityState.Added);
            foreach (var foundProd in foundProductsToAdd)
            {
                this._productLookup.Add(foundProd.Entity);
                this.OnPropertyChanged(() => this.ProductLookup);
            }

            //For Customers
            var foundCustomerToRemove = e.Tracker.Entries<Customer>().Where(c => c.State == EntityState.Deleted);
            // Deleted entries are removed by reference. Remove does nothing for an entity the
            // lookup never held.
            foreach (var foundCust in foundCustomerToRemove)
            {
                this._customerLookup.Remove(foundCust.Entity);
                this.OnPropertyChanged(() => this.CustomerLookup);
            }
            //For Products
            var foundProductsToRemove = e.Tracker.Entries<Product>().Where(c => c.State == EntityState.Deleted);
            // Product removals raise no property notification, though the collection's own change
            // event still reaches bound lists.
            foreach (var foundProd in foundProductsToRemove)
            {
                this._productLookup.Remove(foundProd.Entity);
            }
        }

        /// <summary>
        /// The pre-save handler does not touch this list. It is replaced only when DbContext is
        /// set.
        /// </summary>
        OrderList _orders;
        public OrderList Orders
        {
            get
            {
                return this._orders;
            }
            set
            {
                this._orders = value;
            }
        }

        ObservableCollection<Customer> _customerLookup;
        public ObservableCollection<Customer> CustomerLookup
        {
            get
            {
                return this._customerLookup;
            }
            set
            {
                this._customerLookup = value;
                this.OnPropertyChanged(() => this.CustomerLookup);
            }
        }

        ObservableCollection<Product> _productLookup;
        public ObservableCollection<Product> ProductLookup
        {
            get
            {
                return this._productLookup;
            }
            set
            {
                this._productLookup = value;
                this.OnPropertyChanged(() => this.ProductLookup);
            }
        }

        /// <summary>
        /// The five texts match OrderStateLocalizationConverter's labels one for one, so any entry
        /// picked here converts back to an OrderState.
        /// </summary>
        List<String> _orderStateLookup;
        public List<String> OrderStateLookup
        {
            get
            {
                return this._orderStateLookup;
            }
            set
            {
                this._orderStateLookup = value;
            }
        }

        Order _selectedOrder;
        public Order SelectedOrder 
        {
            get 
            {
                return this._selectedOrder; 
            }
            set 
            {
                // Commands whose availability depends on the selected order are told to re-query
                // it.
                this._selectedOrder = value;
                this.NewOrderCommand.RaiseCanExecuteChanged();
                this.DeleteOrderCommand.RaiseCanExecuteChanged();
                this.NewOrderDetailCommand.RaiseCanExecuteChanged();
            }
        }

        Position _selectedOrderDetail;
        public Position SelectedOrderDetail
        {
            get
            {
                return _selectedOrderDetail;
            }
            set
            {
                _selectedOrderDetail = value;
                DeleteOrderDetailCommand.RaiseCanExecuteChanged();
            }
        }

        RelayCommand _newOrderCommand;
        public RelayCommand NewOrderCommand
        {
            get
            {
                if (this._newOrderCommand == null)
                {
                    this._newOrderCommand = new RelayCommand(_AddNewOrder);
                }
                return this._newOrderCommand;
            }
        }

        RelayCommand _deleteOrderCommand;
        public RelayCommand DeleteOrderCommand
        {
            get
            {
                if (this._deleteOrderCommand == null)
                {
                    this._deleteOrderCommand = new RelayCommand(
                        _DeleteOrder,
                        delegate(Object o) { return this._selectedOrder != null; }
                    );
                }
                return this._deleteOrderCommand;
            }
        }

        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                if (this._saveCommand == null)
                {
                    this._saveCommand = new RelayCommand(
                                        _SaveChangesToDB,
                                        delegate (Object o)
                                        {
                                            // True when no results are recorded, so Save is
                                            // enabled on a fresh tab. A single false entry, e.g. a
                                            // position with Amount 0, disables it.
                                            return this._positionValidationResultLookUp.All(x => x.Value == true);
                                        }
                                            );
                }
                return this._saveCommand;
            }
        }

        RelayCommand _newOrderDetailCommand;
        public RelayCommand NewOrderDetailCommand
        {
            get
            {
                if(this._newOrderDetailCommand == null)
                {
                    this._newOrderDetailCommand = new RelayCommand(
                        _AddNewOrderDetail, 
                        delegate (Object o) { return _selectedOrder != null; });
                }
                return this._newOrderDetailCommand;
            }
        }

        RelayCommand _deleteOrderDetailCommand;
        public RelayCommand DeleteOrderDetailCommand
        {
            get
            {
                if(this._deleteOrderDetailCommand == null)
                {
                    this._deleteOrderDetailCommand = new RelayCommand(
                        _DeleteOrderDetail, 
                        delegate (Object o) { return this._selectedOrderDetail != null; }
                    );
                }
                return this._deleteOrderDetailCommand;
            }
        }

        /// <summary>
        /// Holds the last validation result for each position added here, until it or its order is
        /// deleted; saving needs every entry to be true.
        /// </summary>
        private Dictionary<Position, Boolean> _positionValidationResultLookUp = new Dictionary<Position, bool>();

        /// <summary>
        /// Outside the designer nothing is loaded here; the data arrives when DbContext is set.
        /// </summary>
        public OrdersVM()
        {
            if (DesignerProperties.GetIsInDesignMode(new FrameworkElement()))
            {
                this._InitDataDesigner();
            }
        }

        private void _InitDataDesigner()
        {
            List<Models.Order> orders = new List<Models.Order>();
            // DbContext is still null at this point, since only the constructor calls this method.
            this._orders = new OrderList(orders, this.DbContext);
        }

        private void _InitDataDatabase()
        {
            this._orders = new OrderList(this.DbContext.Orders, this.DbContext);

            // This is the same default view that WPF controls bound to _orders use. AddNew and
            // Remove through it therefore change both the list and any bound grid.
            this._orderView = (ListCollectionView)CollectionViewSource.GetDefaultView(this._orders);

            
            // Both lookups are snapshots taken with ToList. Later additions reach them only
            // through the pre-save handler.
            this._productLookup = new ObservableCollection<Product>(this._dbContext.Products.ToList());
            this._customerLookup = new ObservableCollection<Customer>(this._dbContext.Customers.ToList());

            // Filled only here, with no change notification raised for it.
            this._orderStateLookup = new List<string>();
            this._orderStateLookup.Add("Erstellt");
            this._orderStateLookup.Add("In Bearbeitung");
            this._orderStateLookup.Add("Bezahlt");
            this._orderStateLookup.Add("An Kunde gesendet");
            this._orderStateLookup.Add("Abgeschlossen");
            
        }

        private ListCollectionView _orderView;
        private void _AddNewOrder(Object parameter)
        {
            // AddNew creates an Order in the view, and CommitNew ends the pending add at once, so
            // the row is a normal list item straight away.
            this._orderView.AddNew();
            this._orderView.CommitNew();
            this.NewOrderDetailCommand.RaiseCanExecuteChanged();
        }

        private void _DeleteOrder(Object parameter)
        {
            if(this._selectedOrder != null)
            {
                // The results of its positions go with the order, so they no longer block Save.
                foreach (Position pos in this._selectedOrder.Positions)
                {
                    this._positionValidationResultLookUp.Remove(pos);
                }
                // Removing through the view takes the order out of _orders. Nothing is saved here.
                this._orderView.Remove(this._selectedOrder);
            }
            // Save may become enabled now that the order's false results are gone.
            this.SaveCommand.RaiseCanExecuteChanged();
        }

        private void _SaveChangesToDB(Object parameter)
        {
            // Saves every change pending in the context, not only the order edits.
            this.DbContext.SaveChanges();
        }

        private void _AddNewOrderDetail(Object parameter)
        {
            if(this._selectedOrder != null)
            {
                // A new position starts at Amount 1 with no product and no recorded result, so it
                // does not block Save. The handler is attached after the initializer runs, so that
                // first 1 triggers no check.
                Position pos = new Position() { Amount = 1 };
                // Only positions created here are wired to AmountChanged. Positions that come with
                // loaded orders are never checked by this class.
                pos.AmountChanged += this.AmountChanged;
                this._selectedOrder.Positions.Add(pos);
            }
        }

        /// <summary>
        /// Checks run in a fixed order: an amount of at least 1, then a chosen product, then enough
        /// stock for that product in the context. Each failure records false, refreshes Save and
        /// throws a ValidationException with a German message to whoever raised AmountChanged.
        /// Example: with stock 5, Amount 7 records false and "Anzahl zu groß."; Amount 5 records
        /// true.
        /// </summary>
        private void AmountChanged(Position position)
        {
            if(position.Amount <= 0)
            {
                this._positionValidationResultLookUp[position] = false;
                this.SaveCommand.RaiseCanExecuteChanged();
                throw new ValidationException("Ein Produkt muss mindestend 1 mal bestellt werden.");
            }else if(position.Product == null)
            {
                this._positionValidationResultLookUp[position] = false;
                this.SaveCommand.RaiseCanExecuteChanged();
                throw new ValidationException("Kein Produkt gewählt.");
            }
            // The product is queried by Id, so one not found in the Products set fails the check
            // below.
            Product foundProduct = this._dbContext.Products
                .Where(p => p.Id == position.Product.Id)
                .FirstOrDefault();
            // Equal stock passes: stock 5 with Amount 5 is valid.
            if(foundProduct == null || foundProduct.Stock < position.Amount)
            {
                this._positionValidationResultLookUp[position] = false;
                this.SaveCommand.RaiseCanExecuteChanged();
                throw new ValidationException("Anzahl zu groß.");
            }
            this._positionValidationResultLookUp[position] = true;
            this.SaveCommand.RaiseCanExecuteChanged();

        }

        private void _DeleteOrderDetail(Object parameter)
        {
            if (this._selectedOrderDetail != null)
            {
                // The position is removed from the selected order as found in _orders. If that
                // order is not in the list, nothing is removed and nothing is recorded.
                int index = this._orders.IndexOf(this._selectedOrder);
                if (index >= 0)
                {
                    // Its result goes first: removing the row clears the selection.
                    this._positionValidationResultLookUp.Remove(this._selectedOrderDetail);
                    this._orders[index].Positions.Remove(this._selectedOrderDetail);

                }
            }
            // The selection may have been cleared by the removal, so the detail commands and Save
            // re-query.
            this.NewOrderDetailCommand.RaiseCanExecuteChanged();
            this.DeleteOrderDetailCommand.RaiseCanExecuteChanged();
            this.SaveCommand.RaiseCanExecuteChanged();
        }
    }
}
