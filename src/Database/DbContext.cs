using System;
using System.Data.Entity;
using ZALROVO.Models;

namespace ZALROVO.Database
{
    /// <summary>
    /// The one context of the program, an application resource shared by all view models. Its
    /// SQLite file is named by the connection string "DbContext" in App.config.
    /// </summary>
    public class DbContext : System.Data.Entity.DbContext
    {
        /// <summary>
        /// The EF6 SQLite provider creates no tables, so they are made here, shaped as EF6's
        /// conventions map the models.
        /// </summary>
        private const String Schema = @"
CREATE TABLE IF NOT EXISTS Options (MachineName nvarchar PRIMARY KEY NOT NULL, LicenseAccepted bit NOT NULL);
CREATE TABLE IF NOT EXISTS Customers (Id INTEGER PRIMARY KEY AUTOINCREMENT, Address nvarchar, FirstName nvarchar, LastName nvarchar);
CREATE TABLE IF NOT EXISTS Products (Id INTEGER PRIMARY KEY AUTOINCREMENT, Name nvarchar, Price decimal NOT NULL, Stock int NOT NULL);
CREATE TABLE IF NOT EXISTS Orders (Id INTEGER PRIMARY KEY AUTOINCREMENT, State int NOT NULL, Customer_Id int REFERENCES Customers(Id));
CREATE TABLE IF NOT EXISTS Positions (Id INTEGER PRIMARY KEY AUTOINCREMENT, Amount int NOT NULL, Product_Id int REFERENCES Products(Id), Order_Id int REFERENCES Orders(Id));";

        static DbContext()
        {
            System.Data.Entity.Database.SetInitializer<DbContext>(null);
        }

        public DbContext()
            : base("name=DbContext")
        {
            this.Database.ExecuteSqlCommand(Schema);
        }

        public DbSet<Options> Options { get; set; }
        public DbSet<Customer> Customers { get; set; }
        public DbSet<Product> Products { get; set; }
        public DbSet<Order> Orders { get; set; }
        public DbSet<Position> Positions { get; set; }

        /// <summary>
        /// Raised with the change tracker before each save, so lookups can follow what is added
        /// and deleted.
        /// </summary>
        public event EventHandler<SaveChangesEventArgs> PreviewOnSaveChangesEvent;

        public override int SaveChanges()
        {
            EventHandler<SaveChangesEventArgs> handler = PreviewOnSaveChangesEvent;
            if (handler != null)
            {
                handler(this, new SaveChangesEventArgs(this.ChangeTracker));
            }
            return base.SaveChanges();
        }
    }
}
