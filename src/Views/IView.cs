/*
 * A view whose data context can be bound to its view model.
 */
namespace CreditScoring.Views
{
  public interface IView
  {
    object DataContext { get; set; }
  }
}
