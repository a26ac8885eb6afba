/*
 * View model for the products tab. It keeps a local observable list, refilled from the context's
 * Products each time the tab becomes active, and shows it through a default view filtered by
 * Search. Add and edit open a ProductWindow dialog, while delete is allowed only for a product no
 * position refers to; each of these saves the context at once. Export writes the local list to
 * CSV. Import adds each read product to the list and context and saves, removing the additions
 * again if anything fails.
 */
using ZALROVO.MVVM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using ZALROVO.Misc;
using Microsoft.Win32;
using System.Windows;
using ZALROVO.Database;

namespace ZALROVO.ViewModels
{
    public class ProductsVM : TabItemVM
    {

        private ObservableCollection<Models.Product> products = new ObservableCollection<Models.Product>();

        public ProductsVM()
        {
            this.ExportCommandDescription = "Produkte exportieren";
            this.ImportCommandDescription = "Produkte importiern";
            // Export and import are created eagerly, while the other commands are created in their
            // getters.
            this.ExportCommand = new RelayCommand(this.ExportProducts);
            this.ImportCommand = new RelayCommand(this.ImportProducts);
            // The default view is filtered by CheckProductForVisibility; Search refreshes it on
            // every change.
            this.ProductsViewCollection = CollectionViewSource.GetDefaultView(this.products);
            this.ProductsViewCollection.Filter = this.CheckProductForVisibility;

            //Design Modus:
             if (DesignerProperties.GetIsInDesignMode(new FrameworkElement())) {
                // Only the designer gets these four sample products. At runtime the list stays
                // empty until IsActive becomes true.
                this.InitializeDesignerProducts();
            }
 

        }

        private void InitializeDatabaseProducts()
        {
            // Enumerating the set runs a query against the database. The only caller clears the
            // list first, so products are not listed twice.
            foreach(Models.Product p in this.DbContext.Products)
        {
            this.products.Add(p);
        }
        }

        private void InitializeDesignerProducts()
        {
            this.products.Add(new Models.Product()
            {
                Id = 1,
                Name = "Produkt 1",
                Price = 99.95M
            });
            this.products.Add(new Models.Product()
            {
                Id = 99,
                Name = "Produkt 2",
                Price = 4.95M
            });
            this.products.Add(new Models.Product()
            {
                Id = 678,
                Name = "Produkt 3",
                Price = 1.95M
            });
            this.products.Add(new Models.Product()
            {
                Id = 4,
                Name = "Produkt 4",
                Price = 159.95M
            });
        }

        /**
         *  Selected Product 
         */

        private Models.Product selectedProduct;
        public Models.Product SelectedProduct
        {
            get
            {
                return this.selectedProduct;
            }
            set
            {
                this.selectedProduct = value;
                // No delete command exists until the Delete getter has run, so there is nothing to
                // refresh before then.
                if (this.delete != null)
                {
                    this.delete.RaiseCanExecuteChanged();
                    this.edit.RaiseCanExecuteChanged();
                }
            }
        }

        /**
         *  Search properties
         */ 
        public ICollectionView ProductsViewCollection
        {
            get;
            protected set;
        }

        private String search;
        public String Search
        {
            get
            {
                return this.search;
            }
            set
            {
                this.search = value;
                // Refresh reruns CheckProductForVisibility for every product, so the view follows
                // each keystroke.
                this.ProductsViewCollection.Refresh();
            }
        }

        /*
         *  Commands
         */

        private RelayCommand add;
        public RelayCommand Add
        {
            get
            {
                if (this.add == null)
                {
                    this.add = new RelayCommand(
                                                this.AddProduct
                                            );
                }
                return this.add;
            }
        }

        private RelayCommand edit;
        public RelayCommand Edit
        {
            get
            {
                if (this.edit == null)
                {
                    this.edit = new RelayCommand(
                                                this.EditProduct,
                                                o => this.SelectedProduct != null
                                            );
                }
                return this.edit;
            }
        }

        private RelayCommand delete;
        public RelayCommand Delete
        {
            get
            {
                if (this.delete == null)
                {
                    // Enabled only when no position in the database refers to the selected
                    // product. A product on any order line cannot be deleted, and the count query
                    // runs on every can-execute check.
                    this.delete = new RelayCommand(
                                                this.DeleteProduct,
                                                o => this.SelectedProduct != null
                                                        && this.DbContext.Positions.Where(p => p.Product.Id == this.SelectedProduct.Id).Count() <= 0
                                            );
                }
                return this.delete;
            }
        }

        /*
         *  IsActive property
         */

        private Boolean isActive;
        public Boolean IsActive
        {
            get
            {
                return this.isActive;
            }
            set
            {
                this.isActive = value;
                // Only true triggers a reload; setting false keeps the current list.
                if (this.isActive)
                {
                    this.products.Clear();
                    this.InitializeDatabaseProducts();
                }
            }
        }

        public DbContext DbContext
        {
            get;
            set;
        }

        /*
         *  Methoden zum Command ausführen
         */

        private void DeleteProduct(Object sender)
        {
            // The deletion is saved before the product leaves the local list.
            this.DbContext.Products.Remove(this.SelectedProduct);
            this.DbContext.SaveChanges();
            this.products.Remove(this.SelectedProduct);
        }

        private void AddProduct(Object sender)
        {
            Models.Product product = new Models.Product();
            // The dialog gets this same object. It is kept only if the dialog returns true and the
            // product then has a Name, in which case it is added to the list and context and
            // saved.
            ProductWindow productWindow = new ProductWindow(this.DbContext, ref product);
            Nullable<Boolean> dialogResult = productWindow.ShowDialog();
            if ((Boolean)dialogResult && product.Name != null)
            {
                this.products.Add(product);
                this.DbContext.Products.Add(product);
                this.DbContext.SaveChanges();
            }
        }

        private void EditProduct(Object sender)
        {
            // The field is passed by ref, so the dialog edits the selected product itself. On OK
            // with a Name the context saves it; otherwise Reload fetches its stored values again,
            // undoing the edits.
            ProductWindow productWindow = new ProductWindow(this.DbContext, ref this.selectedProduct);
            Nullable<Boolean> dialogResult = productWindow.ShowDialog();
            if (dialogResult == true && this.selectedProduct.Name != null)
            {
                this.DbContext.SaveChanges();
            }
            else
            {
                this.DbContext.Entry(this.selectedProduct).Reload();
            }
        }

        private void ExportProducts(Object sender)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.DefaultExt = ".csv";
            saveDialog.Filter = "CSV Datei (.csv)|*.csv";
            // The name holds month and two-digit year, e.g. "ZALROVO-Produkt-Export_03-24".
            saveDialog.FileName = "ZALROVO-Produkt-Export_" + DateTime.Now.ToString("MM-yy");
            Nullable<Boolean> dialogResult = saveDialog.ShowDialog();
            if ((Boolean)dialogResult)
            {
                try
                {
                    // Writes the whole local list, ignoring the Search filter. Any exception is
                    // reduced to a generic error box.
                    CsvHandler.writeCsv(saveDialog.FileName, this.products);
                }
                catch (Exception)
                {
                    MessageBox.Show("Beim exportieren ist ein Fehler aufgetreten.", " Export fehlgeschlagen", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void ImportProducts(Object sender)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.DefaultExt = ".csv";
            openDialog.Filter = "CSV Datei (.csv)|*.csv";
            openDialog.Multiselect = false;
            Nullable<Boolean> dialogResult = openDialog.ShowDialog();
            if ((Boolean)dialogResult)
            {
                // Collects the products of this attempt so the catch block removes exactly those.
                List<Models.Product> imported = new List<Models.Product>();
                try
                {
                    foreach (Models.Product p in CsvHandler.readCsv<Models.Product>(openDialog.FileName))
                    {
                        this.products.Add(p);
                        this.DbContext.Products.Add(p);
                        imported.Add(p);
                    }
                    // One save covers the whole file. A failure while reading or saving leads to
                    // the removal below.
                    this.DbContext.SaveChanges();
                }
                catch (Exception)
                {
                    // Rows of a failed import leave the list and the context, so no later save
                    // stores them.
                    foreach (Models.Product p in imported)
                    {
                        this.products.Remove(p);
                        this.DbContext.Products.Remove(p);
                    }
                    MessageBox.Show("Beim importieren ist ein Fehler aufgetreten.", " Import fehlgeschlagen", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        // Prüft ob Product angezeigt werden soll oder nicht
        private Boolean CheckProductForVisibility(Object item)
        {
            // Blank Search shows everything. Otherwise a product passes when its Name contains the
            // text (case-sensitive) or its Id starts with it: "6" shows Id 678, and "dukt 2" shows
            // Produkt 2.
            if (!String.IsNullOrWhiteSpace(this.Search))
            {
                Models.Product p = item as Models.Product;
                if (p.Name.Contains(this.Search) || p.Id.ToString().StartsWith(this.Search))
                {
                    return true;
                }
                return false;
            }
            return true;
        }
    }
}
