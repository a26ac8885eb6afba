/*
 * Tests the CSV round trip of a customer, the failure on a short customer line, and the
 * AmountChanged notifications of a position, all without a database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using ZALROVO.Misc;
using ZALROVO.Models;

namespace ZALROVO.Tests
{
    public class ModelTests
    {
        [Fact]
        public void CustomersWrittenToCsvComeBack()
        {
            string path = Path.GetTempFileName();
            CsvHandler.writeCsv(path, new[] { new Customer { FirstName = "Anna", LastName = "Lang", Address = "Hauptstr. 1" } });
            // Single also checks that exactly one line was written and read back.
            Customer c = CsvHandler.readCsv<Customer>(path).Single();
            File.Delete(path);
            Assert.Equal(("Anna", "Lang", "Hauptstr. 1"), (c.FirstName, c.LastName, c.Address));
        }

        [Fact]
        public void CustomerLineWithTooFewFieldsFails()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "Anna;Lang\n");
            // Two fields are too few for a customer. The exception has to come out of readCsv
            // itself, so the test relies on it parsing the file when called, not on later
            // enumeration.
            Assert.Throws<IndexOutOfRangeException>(() => CsvHandler.readCsv<Customer>(path));
            File.Delete(path);
        }

        [Fact]
        public void SettingAmountOrProductRaisesAmountChanged()
        {
            Position position = new Position();
            List<Position> raised = new List<Position>();
            // raised.Add serves as the handler, so each raise appends the position once.
            position.AmountChanged += raised.Add;
            position.Amount = 3;
            position.Product = new Product();
            // Two entries, one from Amount and one from Product, each carrying the position
            // itself.
            Assert.Equal(new[] { position, position }, raised);
        }
    }
}
