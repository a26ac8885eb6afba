/*
 * Exercises the program's storage end to end on a real SQLite file. Parallel runs are turned off
 * for the assembly, so tests take turns on the one file. Each test deletes the file first, and the
 * next context then recreates the tables. Each test writes through one context and checks through
 * a second one, so every assertion reads data back from the file instead of from objects the first
 * context tracks.
 */
using System;
using System.Data.Entity;
using System.IO;
using System.Linq;
using Xunit;
using ZALROVO.Database;
using ZALROVO.Misc;
using ZALROVO.Models;
using DbContext = ZALROVO.Database.DbContext;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZALROVO.Tests
{
    /// <summary>
    /// What the program stores, read back through its own context on the SQLite file that
    /// App.config names; each test starts on a new file.
    /// </summary>
    [Trait("Category", "SQLite")]
    public class DatabaseTests
    {
        public DatabaseTests()
        {
            // xUnit builds a new instance for each test, so this runs before every test.
            // File.Delete does not throw when the file is missing, so the first run needs no
            // existing database.
            File.Delete(Path.Combine(AppContext.BaseDirectory, "ZALROVO.sqlite"));
        }

        [Fact]
        public void LicenceAcceptedOnThisMachineIsFoundByANewContext()
        {
            using (DbContext ctx = new DbContext())
            {
                // Null here shows the file really started without a row for this machine.
                Assert.Null(ctx.Options.Find(Environment.MachineName));
                ctx.Options.Add(new Options { LicenseAccepted = true, MachineName = Environment.MachineName });
                ctx.SaveChanges();
            }
            using (DbContext ctx = new DbContext())
            {
                // The second context tracks nothing, so Find has to read the row from the file.
                Assert.True(ctx.Options.Find(Environment.MachineName).LicenseAccepted);
            }
        }

        [Fact]
        public void ProductsImportedFromCsvAreStored()
        {
            string path = Path.GetTempFileName();
            // Writing and reading both use the test's current culture, so the price separator
            // matches.
            CsvHandler.writeCsv(path, new[] { new Product { Name = "Tee", Price = 4.95M, Stock = 12 } });
            using (DbContext ctx = new DbContext())
            {
                foreach (Product p in CsvHandler.readCsv<Product>(path))
                {
                    ctx.Products.Add(p);
                }
                ctx.SaveChanges();
            }
            File.Delete(path);
            using (DbContext ctx = new DbContext())
            {
                Product p = ctx.Products.Single();
                Assert.Equal(("Tee", 4.95M, 12), (p.Name, p.Price, p.Stock));
            }
        }

        [Fact]
        public void CustomerListMirrorsAddAndRemoveIntoTheDatabase()
        {
            using (DbContext ctx = new DbContext())
            {
                CustomerList customers = new CustomerList(ctx.Customers, ctx);
                customers.Add(new Customer { FirstName = "Anna", LastName = "Lang", Address = "Hauptstr. 1" });
                ctx.SaveChanges();
                // A second context is opened while the first still holds the customer, so the row
                // seen here was read from the file.
                using (DbContext other = new DbContext())
                {
                    Assert.Equal("Anna Lang", other.Customers.Single().ToString);
                }
                // RemoveAt goes through CustomerList, which has to mark the customer deleted for
                // the following save to drop the row.
                customers.RemoveAt(0);
                ctx.SaveChanges();
            }
            using (DbContext ctx = new DbContext())
            {
                Assert.Empty(ctx.Customers);
            }
        }

        [Fact]
        public void OrderWithCustomerAndPositionIsStoredAndSeenBeforeTheSave()
        {
            using (DbContext ctx = new DbContext())
            {
                OrderList orders = new OrderList(ctx.Orders, ctx);
                Order order = new Order { Customer = new Customer { FirstName = "Anna" }, State = OrderState.Payed };
                order.Positions.Add(new Position { Product = new Product { Name = "Tee", Stock = 5 }, Amount = 2 });
                // Only the order is added to the list; the save still reports its new customer,
                // position and product as Added, pulled in through the order's navigation
                // properties.
                orders.Add(order);
                string[] added = null;
                // The handler runs inside SaveChanges before the base save, while the entries are
                // still Added. Sorting the type names makes the check independent of the tracker's
                // order.
                ctx.PreviewOnSaveChangesEvent += (sender, e) => added = e.Tracker.Entries()
                    .Where(entry => entry.State == EntityState.Added)
                    .Select(entry => entry.Entity.GetType().Name).OrderBy(name => name).ToArray();
                ctx.SaveChanges();
                Assert.Equal(new[] { "Customer", "Order", "Position", "Product" }, added);
            }
            using (DbContext ctx = new DbContext())
            {
                // The customer, positions and product are not read with the order; they are loaded
                // from the file when the assertions access them.
                Order order = ctx.Orders.Single();
                Position position = order.Positions.Single();
                Assert.Equal((OrderState.Payed, "Anna"), (order.State, order.Customer.FirstName));
                Assert.Equal(("Tee", 2), (position.Product.Name, position.Amount));
            }
        }
    }
}
