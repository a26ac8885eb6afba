/*
 * Keeps a bindable list of orders and the context's Orders set in step. Each insert adds the order
 * to the set, and each removal or clear removes it from the set. A property change of any listed
 * order is raised again as the list's own PropertyChanged. Orders passed to the constructor are
 * only subscribed here, because the base constructor copies them in without calling InsertItem.
 * Nothing is saved; callers call SaveChanges on the context.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZALROVO.Models;
using System.ComponentModel;

namespace ZALROVO.Database
{
    /// <summary>
    /// Mirrors every insert and removal into the context's Orders set and re-raises item property
    /// changes as collection changes.
    /// </summary>
    public class OrderList : ObservableCollection<Order>
    {
        private readonly DbContext _context;

        public OrderList(IEnumerable<Order> orders, DbContext context)
            : base(orders)
        {
            this._context = context;
            foreach (Order o in this.Items)
            {
                o.PropertyChanged += item_PropertyChanged;
            }
        }

        /// <summary>
        /// The order goes into the set first, so if that Add throws, the list stays unchanged.
        /// </summary>
        protected override void InsertItem(int index, Order item)
        {
            this._context.Orders.Add(item);
            base.InsertItem(index, item);
            item.PropertyChanged += item_PropertyChanged;
        }

        protected override void RemoveItem(int index)
        {
            // The order leaves the set while it can still be reached by index, before the base
            // call takes it out of Items.
            this._context.Orders.Remove(this.Items[index]);
            this.Items[index].PropertyChanged -= item_PropertyChanged;
            base.RemoveItem(index);
        }

        /// <summary>
        /// The loop must run before base.ClearItems empties Items, or no order would be
        /// unsubscribed or removed from the set.
        /// </summary>
        protected override void ClearItems()
        {
            foreach (Order o in this.Items)
            {
                this._context.Orders.Remove(o);
                o.PropertyChanged -= item_PropertyChanged;
            }
            base.ClearItems();
        }

        /// <summary>
        /// Listeners of the list get the item's own arguments, for example the property name
        /// "State"; CollectionChanged is not raised.
        /// </summary>
        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e);
        }
    }
}
