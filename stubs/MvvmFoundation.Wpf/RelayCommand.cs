// Stand-in for the MVVM Foundation library's RelayCommand: an ICommand that runs an Action and can
// always execute.
using System;
using System.Windows.Input;

namespace MvvmFoundation.Wpf
{
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;

        public RelayCommand(Action execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute();
        }
    }
}
