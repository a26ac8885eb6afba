/*
 * Wraps delegates as an ICommand, so a view model can supply a bound control's action and
 * enablement without writing a command class.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace ZALROVO.MVVM
{
    public class RelayCommand : ICommand
    {
        #region Fields
        public event EventHandler CanExecuteChanged;

        readonly Action<object> execute;
        readonly Predicate<object> canExecute;
        #endregion Fields


        #region Constructors

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }


        #endregion Constructors
        #region Methods

        public bool CanExecute(object parameter)
        {
            // With no predicate the command is always enabled.
            return canExecute == null ? true : canExecute(parameter);
        }
        /// <summary>
        /// Bindings re-query CanExecute only when this is called, so call it whenever the
        /// predicate's inputs change.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
                CanExecuteChanged(this, EventArgs.Empty);
        }

        public void Execute(object parameter)
        {
            // A null action makes Execute a no-op.
            if (execute != null)
                execute(parameter);
        }

        #endregion Methods
    }
}
