/*
 * Supplies the integer symbols, the class count and the per-column symbol counts for naive Bayes.
 */
using CreditScoring.Models;

namespace CreditScoring.Factories
{
  public interface INaiveBayesLearmingDataFactory
  {
    int[][] CreateInputs(LearningDataModel dataModel);
    int GetClassesCount(LearningDataModel dataModel);
    int[] GetSymbolsCountArray(int[][] inputs);
  }
}
