/*
 * Common contract for classifiers: TeachMe trains and returns an error, Compute labels one row,
 * and CreateNew gives a fresh instance.
 */
using CreditScoring.Models;

namespace CreditScoring.LeaningModels
{
  public interface ILearningModel
  {
    double TeachMe(LearningDataModel dataModel);
    string Name { get; }
    ILearningModel CreateNew();
    int Compute(double[] inputs);
    double ComputeError(LearningDataModel dataModel);
  }
}
