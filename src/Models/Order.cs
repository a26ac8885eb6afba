/*
 * Order entity whose Id, Customer and State setters store the value and then raise PropertyChanged
 * with the property's name, which OrderList passes on to its own listeners. A setter raises this
 * even when the value is the same as before. Positions starts as an empty collection, so positions
 * can be added to a new order before it is saved. Replacing that collection raises no
 * notification.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace ZALROVO.Models
{
    /// <summary>
    /// An order of a customer; its navigation properties are virtual, so Entity Framework loads
    /// them when they are first read.
    /// </summary>
    public class Order : INotifyPropertyChanged
    {
        private int _id;
        [Key]
        public int Id
        {
            get { return _id; }
            set
            {
                _id = value;
                RaisePropertyChanged("Id");
            }
        }
        private Customer _customer;
        public virtual Customer Customer
        {
            get { return _customer; }
            set
            {
                _customer = value;
                RaisePropertyChanged("Customer");
            }
        }
        private OrderState _state;
        public OrderState State
        {
            get { return _state; }
            set
            {
                _state = value;
                RaisePropertyChanged("State");
            }
        }
        /// <summary>
        /// Starting non-null lets new orders take positions at once, as the database tests do
        /// before adding the order.
        /// </summary>
        private ObservableCollection<Position> _positions = new ObservableCollection<Position>();
        public virtual ObservableCollection<Position> Positions
        {
            get { return _positions; }
            set { _positions = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so code outside the entity can raise a notification for any name it passes in.
        /// </summary>
        public void RaisePropertyChanged(string propName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propName));
        }
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                PropertyChanged(this, e);
            }
        }
    }
}
