using System;
using System.ComponentModel.DataAnnotations;

namespace ZALROVO.Models
{
    /// <summary>
    /// One product and its amount on an order. Setting the amount or the product raises
    /// AmountChanged, so the orders tab can check the position.
    /// </summary>
    public class Position
    {
        [Key]
        public int Id { get; set; }

        private int _amount;
        public int Amount
        {
            get { return _amount; }
            set
            {
                _amount = value;
                RaiseAmountChanged();
            }
        }
        private Product _product;
        public virtual Product Product
        {
            get { return _product; }
            set
            {
                _product = value;
                RaiseAmountChanged();
            }
        }

        public event Action<Position> AmountChanged;

        private void RaiseAmountChanged()
        {
            Action<Position> handler = AmountChanged;
            if (handler != null)
            {
                handler(this);
            }
        }
    }
}
