/*
 * Stands in for Prism's DelegateCommand, which the package registry doesn't serve: a command that
 * can always execute and runs the given action.
 */
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
  public class DelegateCommand : ICommand
  {
    private readonly Action _executeMethod;

    public DelegateCommand(Action executeMethod)
    {
      _executeMethod = executeMethod;
    }

    public event EventHandler CanExecuteChanged
    {
      add { }
      remove { }
    }

    public bool CanExecute(object parameter)
    {
      return true;
    }

    public void Execute(object parameter)
    {
      _executeMethod();
    }
  }
}
