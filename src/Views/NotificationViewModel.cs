/*
 * Implements INotifyPropertyChanged and takes property names from lambda expressions, so the
 * compiler checks the names.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace CreditScoring.Views
{
	public class  NotificationViewModel: INotifyPropertyChanged
	{
		/// <summary>
		/// The update is skipped only when value is non-null and Equals the field; a null value is
		/// always stored and raised, even over a null field.
		/// </summary>
		protected void ChangeAndRaisePropertyChanged<T>(T value, ref T field, Expression<Func<T>> exprassion)
		{
			if (value != null && value.Equals(field)) return;
			field = value;
			RisePropertyChange(exprassion);
		}
		
		protected void RisePropertyChange<T>(Expression<Func<T>> exprassion)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(GetPropertyName(exprassion)));
			// After the event is raised, the OnPropertyChanged hook lets subclasses react without
			// subscribing.
			OnPropertyChanged(new PropertyChangedEventArgs(GetPropertyName(exprassion)));
		}

		protected void RisePropertyChange(string propName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
			OnPropertyChanged(new PropertyChangedEventArgs(propName));
		}

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
		{	
		}

		/// <summary>
		/// Only a lambda whose body is a member access, such as () =&gt; IsTeached, yields a name;
		/// any other body returns string.Empty.
		/// </summary>
		public static string GetPropertyName<T>(Expression<Func<T>> expression)
		{
			var name = string.Empty;
			var memberExpression = expression.Body as MemberExpression;
			if (memberExpression != null)
			{
				name = memberExpression.Member.Name;
			}
			return name;
		}

		public event PropertyChangedEventHandler PropertyChanged;
    }
}
