/*
 * A main view that exposes its WPF Dispatcher, so work can be run on the UI thread.
 */
using System.Windows.Threading;
using CreditScoring.Views;

namespace CreditScoring
{
  public interface IMainView : IView
  {
    Dispatcher Dispatcher{ get; }
  }
}
