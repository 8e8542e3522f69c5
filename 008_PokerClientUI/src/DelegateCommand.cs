/*
 * Wraps a parameterless action as a WPF ICommand that can always execute; Execute ignores its
 * parameter and runs the action.
 */
using System;
using System.Windows.Input;

namespace PokerClient.UI
{
    public class DelegateCommand : ICommand
    {
        private readonly Action _action;
        public DelegateCommand(Action action)
        {
            // Null is rejected here so that Execute never calls a missing delegate.
            if (action == null)
                throw new ArgumentNullException("action");

            _action = action;
        }
        public void Execute(object parameter)
        {
            _action();
        }
        public bool CanExecute(object parameter)
        {
            return true;
        }
        public event EventHandler CanExecuteChanged;
    }
}
