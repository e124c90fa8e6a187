/*
 * Holds the fold count for k-fold cross-validation, starting at 2, and raises a change
 * notification through the base helper whenever the value is set.
 */
namespace CreditScoring.Models
{
    using CreditScoring.Views;

    public class CrossValidationSettings : NotificationViewModel
    {
        public int FoldsCount
        {
            get
            {
                return this._foldsCount;
            }

            set
            {
                ChangeAndRaisePropertyChanged(value, ref this._foldsCount, () => this.FoldsCount);
            }
        }

        private int _foldsCount = 2;
    }
}
