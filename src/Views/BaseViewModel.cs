/*
 * Stores the view and sets itself as the view's DataContext, so bindings resolve against this view
 * model.
 */
using CreditScoring.ViewModels;

namespace CreditScoring.Views
{
	public abstract class BaseViewModel<T>: NotificationViewModel, IViewModel<T> where  T: IView
	{
		protected BaseViewModel(T view)
		{
			View = view;
			View.DataContext = this;
		}
		public T View { get; private set; }
	}
}
