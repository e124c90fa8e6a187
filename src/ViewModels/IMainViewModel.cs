/*
 * The view model of the main window, which the bootstrapper resolves to create the shell.
 */
namespace CreditScoring.ViewModels
{
  public interface IMainViewModel : IViewModel<IMainView>
  {
  }
}
