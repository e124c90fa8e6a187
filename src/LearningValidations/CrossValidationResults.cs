/*
 * Carries a model's name with its training and validation error, each averaged over all
 * cross-validation folds.
 */
namespace CreditScoring.LearningValidations
{
    public sealed class CrossValidationResults : ValidationResults
    {
        public CrossValidationResults(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }

        public double ValidationMeanError { get; set; }

        public double TrainingMeanError { get; set; }
    }
}
