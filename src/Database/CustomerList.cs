/*
 * Keeps an observable customer list in step with the context's Customers set. Inserts add to the
 * set, and removals or clearing remove from it. Every held customer's PropertyChanged is re-raised
 * as the list's own notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZALROVO.Models;
using System.ComponentModel; 

namespace ZALROVO.Database
{
    public class CustomerList : ObservableCollection<Customer>
    {
        
        private readonly DbContext _context;

        /// <summary>
        /// The initial customers are subscribed but are not added to the context.
        /// </summary>
        public CustomerList(IEnumerable<Customer> customers, DbContext context)
            : base(customers)
        {
            this._context = context;
            foreach (Customer c in customers)
            {
                c.PropertyChanged += item_PropertyChanged;
            }
        }

        protected override void InsertItem(int index, Customer item)
        {
            this._context.Customers.Add(item);
            base.InsertItem(index, item);
            item.PropertyChanged += item_PropertyChanged;
        }

        protected override void RemoveItem(int index)
        {
            this._context.Customers.Remove(this.Items[index]);
            this.Items[index].PropertyChanged -= item_PropertyChanged;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            // Each customer leaves the set and loses the handler before the base call empties the
            // list.
            foreach (Customer c in this.Items)
            {
                this._context.Customers.Remove(c);
                c.PropertyChanged -= item_PropertyChanged;
            }
            base.ClearItems();
        }

        private void item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards the item's args unchanged, so listeners see the item's property name.
            OnPropertyChanged(e);
        }
    }
}
