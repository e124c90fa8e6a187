/*
 * Cross-validates a learning model on given data with the supplied settings.
 */
using CreditScoring.LeaningModels;
using CreditScoring.Models;

namespace CreditScoring.LearningValidations
{
  public interface ICrossValidation
  {
    CrossValidationResults Validate(ILearningModel model, LearningDataModel dataModel,
      CrossValidationSettings crossValidationSettings);
  }
}
