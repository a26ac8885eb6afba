/*
 * Customer entity for a database context and for WPF binding: each setter raises PropertyChanged,
 * and the class converts to and from semicolon-separated CSV lines. Changing FirstName or LastName
 * also notifies ToString, so a bound display name refreshes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;

namespace ZALROVO.Models
{
    public class Customer : INotifyPropertyChanged, ICsvSerializable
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
        private string _address;
        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                RaisePropertyChanged("Address");
            }
        }
        private string _firstname;
        public string FirstName
        {
            get { return _firstname; }
            set { _firstname = value; RaisePropertyChanged("FirstName"); RaisePropertyChanged("ToString"); }
        }

        private string _lastname;
        public string LastName
        {
            get { return _lastname; }
            set
            {
                _lastname = value;
                RaisePropertyChanged("LastName");
                RaisePropertyChanged("ToString");
            }
        }

        /// <summary>
        /// Writes three fields and leaves out Id; a null name or address becomes an empty field,
        /// e.g. Ann;Lee;Main St.
        /// </summary>
        public string ToCsvLine()
        {
            return String.Format("{0};{1};{2}", FirstName, LastName, Address);
        }

        /// <summary>
        /// Builds a new Customer rather than filling this one, so Id stays 0; fields past the third
        /// are dropped, and a line with fewer than three throws IndexOutOfRangeException.
        /// </summary>
        public ICsvSerializable FromCsvLine(string line)
        {
            string[] parts = line.Split(";".ToCharArray());
            return new Customer()
            {
                FirstName = parts[0],
                LastName = parts[1],
                Address = parts[2]
            };
        }

        /// <summary>
        /// Kept out of the database mapping because it is computed from the names.
        /// </summary>
        [NotMapped]
        public string ToString
        {
            get { return String.Format("{0} {1}", FirstName, LastName); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public so code outside the class can raise notifications by name.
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
