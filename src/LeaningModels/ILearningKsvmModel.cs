/*
 * A learning model of the SVM group: the models the SVM tab learns, validates, tests with, saves
 * and loads.
 */
namespace CreditScoring.LeaningModels
{
  public interface ILearningKsvmModel : ILearningModel
  {
  }
}
