/*
 * A view model that exposes its view; it is covariant in the view type.
 */
using CreditScoring.Views;

namespace CreditScoring.ViewModels
{
  public interface IViewModel<out T> where T : IView
  {
    T View { get; }
  }
}
