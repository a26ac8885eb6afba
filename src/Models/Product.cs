/*
 * Product entity that raises PropertyChanged for each property and reads and writes itself as one
 * semicolon-separated CSV line. FromCsvLine reads the fields by position, in the order ToCsvLine
 * writes them. Both the formatting and the parsing use the current culture, so a file reads back
 * correctly only under a culture with the same decimal separator as the one that wrote it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace ZALROVO.Models
{
    public class Product : INotifyPropertyChanged, ICsvSerializable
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
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }
        private decimal _price;
        public decimal Price
        {
            get { return _price; }
            set
            {
                _price = value;
                RaisePropertyChanged("Price");
            }
        }
        private int _stock;
        public int Stock
        {
            get { return _stock; }
            set
            {
                _stock = value;
                RaisePropertyChanged("Stock");
            }
        }

        /// <summary>
        /// Name, price and stock, e.g. "Tee;4,95;12" with a German culture.
        /// </summary>
        public string ToCsvLine()
        {
            // Id is not written, so a product imported from this line gets a new Id from the
            // database when it is saved.
            return String.Format("{0};{1};{2}", Name, Price, Stock);
        }

        /// <summary>
        /// Builds a new Product from a line written by ToCsvLine; the Id is left for the database.
        /// </summary>
        public ICsvSerializable FromCsvLine(string line)
        {
            // Fields are taken by position. Fewer than three parts throws
            // IndexOutOfRangeException, a non-numeric price or stock throws FormatException, and
            // extra fields are ignored. Under a German culture, "Tee;4,95;12" gives Price 4.95 and
            // Stock 12.
            string[] parts = line.Split(";".ToCharArray());
            // Returns a new object and leaves this one untouched, so the instance it is called on
            // acts only as a factory.
            return new Product()
            {
                Name = parts[0],
                Price = Decimal.Parse(parts[1]),
                Stock = Int32.Parse(parts[2])
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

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
