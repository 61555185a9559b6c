/*
 * Adapts an execute delegate and an optional predicate to WPF's ICommand. Handlers for
 * CanExecuteChanged go to CommandManager.RequerySuggested, so WPF decides when bound controls
 * re-query CanExecute.
 */
using System.Diagnostics;
using System.Windows.Input;

namespace JaltaNix.UI.WPF.DashboardControl.Infrastructure
{
    public class RelayCommand : ICommand
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Predicate<object> _canExecute;
        private readonly Action<object> _execute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this._canExecute = canExecute;
            // A null execute delegate fails here at construction, not later at Execute.
            this._execute = execute ?? throw new ArgumentNullException("execute");
        }
        public event EventHandler? CanExecuteChanged
        {
            add
            {
                // No change event is raised by this class itself.
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }
        /// <summary>
        /// Without a predicate the command is always enabled.
        /// </summary>
        public RelayCommand(Action<object> execute) : this(execute, default(Predicate<object>?))
        {
        }
        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            if (this._canExecute == null)
            {
                return true;
            }
            return this._canExecute(parameter);
        }
        public void Execute(object parameter)
        {
            this._execute(parameter);
        }
    }
}
