using System;
using System.ComponentModel;
using System.Linq.Expressions;
using ZALROVO.MVVM;

namespace ZALROVO.ViewModels
{
    /// <summary>
    /// Base of the main window's tab view models: change notification, and the commands that the
    /// menu Datei > Import/Export runs for the selected tab.
    /// </summary>
    public abstract class TabItemVM : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the property named in the expression, e.g. () => this.Orders.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
            }
        }

        public RelayCommand ExportCommand { get; protected set; }
        public RelayCommand ImportCommand { get; protected set; }
        public String ExportCommandDescription { get; protected set; }
        public String ImportCommandDescription { get; protected set; }
    }
}
