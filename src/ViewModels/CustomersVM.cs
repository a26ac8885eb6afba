/*
 * View model of the customers tab, built on the shared context. Setting DbContext wraps the
 * context's Customers set in a new CustomerList; the tab binds to that list, and Save writes it
 * through SaveChanges. Export writes the list to a CSV file the user chooses. Import reads a CSV
 * file, adds each row, saves once, and on any failure takes back the rows it added and shows an
 * error. DbContext must be set before Customers, Save, export or import are used.
 */
using ZALROVO.MVVM;
using System;
using System.Collections.Generic;
using ZALROVO.Misc;
using Microsoft.Win32;
using System.Windows;
using ZALROVO.Database;
using ZALROVO.Models;

namespace ZALROVO.ViewModels
{
    /// <summary>
    /// Customers tab: an editable list whose new and removed rows reach the context through
    /// CustomerList, saving and CSV import/export.
    /// </summary>
    public class CustomersVM : TabItemVM
    {
        public CustomersVM()
        {
            this.ExportCommandDescription = "Kunden exportieren";
            this.ImportCommandDescription = "Kunden importieren";
            this.ExportCommand = new RelayCommand(this.ExportCustomers);
            this.ImportCommand = new RelayCommand(this.ImportCustomers);
        }

        private DbContext dbContext;
        public DbContext DbContext
        {
            get
            {
                return this.dbContext;
            }
            set
            {
                this.dbContext = value;
                // Each assignment replaces the list. The setter raises no PropertyChanged, so the
                // context must be set before the view first reads Customers.
                this.Customers = new CustomerList(this.dbContext.Customers, this.dbContext);
            }
        }

        public CustomerList Customers
        {
            get;
            protected set;
        }

        private RelayCommand save;
        public RelayCommand Save
        {
            get
            {
                if (this.save == null)
                {
                    // Created on first read and then reused. It saves every pending change in the
                    // shared context, including changes made on other tabs.
                    this.save = new RelayCommand(o => this.DbContext.SaveChanges());
                }
                return this.save;
            }
        }

        private void ExportCustomers(Object sender)
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.DefaultExt = ".csv";
            saveDialog.Filter = "CSV Datei (.csv)|*.csv";
            // The default name ends in the month and the two-digit year, formatted as MM-yy.
            saveDialog.FileName = "ZALROVO-Kunden-Export_" + DateTime.Now.ToString("MM-yy");
            // ShowDialog returns bool?, so a cancelled or closed dialog (false or null) exports
            // nothing.
            if (saveDialog.ShowDialog() == true)
            {
                try
                {
                    CsvHandler.writeCsv(saveDialog.FileName, this.Customers);
                }
                catch (Exception)
                {
                    MessageBox.Show("Beim exportieren ist ein Fehler aufgetreten.", " Export fehlgeschlagen", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void ImportCustomers(Object sender)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.DefaultExt = ".csv";
            openDialog.Filter = "CSV Datei (.csv)|*.csv";
            openDialog.Multiselect = false;
            if (openDialog.ShowDialog() == true)
            {
                // Records only the rows of this file, so the catch takes back exactly these and
                // leaves existing customers in place.
                List<Customer> imported = new List<Customer>();
                try
                {
                    // CustomerList adds each row to the context too.
                    foreach (Customer c in CsvHandler.readCsv<Customer>(openDialog.FileName))
                    {
                        this.Customers.Add(c);
                        imported.Add(c);
                    }
                    // A failure while reading or adding skips this save, so no row of the file is
                    // written before the rows are taken back.
                    this.DbContext.SaveChanges();
                }
                catch (Exception)
                {
                    // CustomerList takes the rows of a failed import out of the context too.
                    foreach (Customer c in imported)
                    {
                        this.Customers.Remove(c);
                    }
                    MessageBox.Show("Beim importieren ist ein Fehler aufgetreten.", " Import fehlgeschlagen", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
