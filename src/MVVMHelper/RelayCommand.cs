/*
 * Wraps a delegate, and an optional predicate, as a WPF ICommand so a view model can bind a method
 * to a control. CanExecute is true when no predicate was given, and CanExecuteChanged hands its
 * handlers to CommandManager.RequerySuggested, so WPF re-queries commands on its own schedule.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace FolderVisualizer.MVVMHelper
{
    public class RelayCommand : ICommand
    {
        private readonly Predicate<object> _canExecute;
        private readonly Action<object> _execute;

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // Rejecting null here lets Execute call the delegate without a check of its own.
            if (execute == null)
                throw new ArgumentNullException("execute");
            _execute = execute;
            _canExecute = canExecute;
        }

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
