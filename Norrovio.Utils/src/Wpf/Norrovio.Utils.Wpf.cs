/*
 * Implements ICommand by passing Execute and CanExecute on to the delegates given at construction.
 * The one-argument constructor makes the command always executable.
 */
using System;
using System.Windows.Input;

namespace Norrovio.Utils.Wpf
{
    public class SimpleCommand : ICommand
    {
        Action<object> action;
        Func<object, bool> canExecute;

        protected virtual void OnCanExecuteChanged()
        {
            // The event is null while nothing has subscribed, so the raise is skipped.
            if (this.CanExecuteChanged != null)
            {
                this.CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        public SimpleCommand(Action<object> action)
        {
            this.action = action;
            this.canExecute = o => true;
        }

        public SimpleCommand(Action<object> action, Func<object, bool> canExecute)
        {
            this.action = action;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            action(parameter);
        }

        /// <summary>
        /// Call this when the condition behind canExecute changes, so bound controls query
        /// CanExecute again; nothing else in this class raises the event.
        /// </summary>
        public void NotifyCanExecuteChanged()
        {
            OnCanExecuteChanged();
        }
    }
}
