/*
 * Turns the outputs of learning data into labels for support vector machines.
 */
using CreditScoring.Models;

namespace CreditScoring.Factories
{
  public interface ISvmDataFactory
  {
    int[] CreateOutputs(LearningDataModel dataModel);
  }
}
