/*
 * Minimal ICommand that runs a parameterless Action, with an optional predicate deciding whether
 * it is enabled; a null predicate means always enabled. CanExecuteChanged forwards to
 * CommandManager.RequerySuggested, so WPF re-evaluates CanExecute on its own after input events.
 */
using System;

namespace CrashReport
{
    using System.Windows.Input;

    public class Command : ICommand
    {
        private Action _Action;
        private Func<bool> _CanExecute;

        public Command(Action action, Func<bool> canExecute = null)
        {
            _Action = action;
            _CanExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            if (_CanExecute == null)
                return true;

            return _CanExecute.Invoke();
        }

        /// <summary>
        /// The command parameter is ignored.
        /// </summary>
        public void Execute(object parameter)
        {
            _Action.Invoke();
        }
    }
}
