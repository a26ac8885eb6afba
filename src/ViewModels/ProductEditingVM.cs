using System;
using ZALROVO.Database;
using ZALROVO.Models;

namespace ZALROVO.ViewModels
{
    /// <summary>
    /// View model of ProductWindow: its fields read from and write into the given product.
    /// </summary>
    public class ProductEditingVM
    {
        public DbContext DbContext { get; set; }

        public Product Product { get; set; }

        public String ProductName
        {
            get { return this.Product.Name; }
            set { this.Product.Name = value; }
        }

        public Decimal ProductPrice
        {
            get { return this.Product.Price; }
            set { this.Product.Price = value; }
        }

        public int ProductStock
        {
            get { return this.Product.Stock; }
            set { this.Product.Stock = value; }
        }
    }
}
