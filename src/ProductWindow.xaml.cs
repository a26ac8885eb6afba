/*
 * Dialog for editing one product. It binds a ProductEditingVM holding the passed product and the
 * context as its DataContext, and the Save button sets a true dialog result and closes.
 */
using System.Windows;
using System.Windows.Controls;
using ZALROVO.Database;
using ZALROVO.ViewModels;
using ZALROVO.Models;

namespace ZALROVO
{
    /// <summary>
    /// Interaktionslogik für ProductWindow.xaml
    /// </summary>
    public partial class ProductWindow : Window
    {
        private Models.Product product;
        private DbContext dbContext;

        /// <summary>
        /// The ref argument is only read: the window keeps the caller's object and never reassigns
        /// it.
        /// </summary>
        public ProductWindow(DbContext dbContext, ref Models.Product product)
        {
            this.dbContext = dbContext;
            this.product = product;
            InitializeComponent();
            ProductEditingVM productEditing = new ProductEditingVM();
            productEditing.DbContext = this.dbContext;
            productEditing.Product = this.product;
            this.DataContext = productEditing;
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {  
            DialogResult = true;
            Close();
        }
    }
}
