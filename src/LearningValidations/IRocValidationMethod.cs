/*
 * Evaluates a learning model on labelled data and returns ROC analysis results.
 */
using CreditScoring.LeaningModels;
using CreditScoring.Models;

namespace CreditScoring.LearningValidations
{
  public interface IRocValidationMethod
  {
    RocValidationResults Validate(ILearningModel model, LearningDataModel dataModel);
  }
}
