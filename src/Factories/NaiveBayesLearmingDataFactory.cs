/*
 * Prepares learning data for discrete naive Bayes by turning each value into an integer symbol.
 */
using System;
using System.Linq;
using Accord.Math;
using CreditScoring.Models;

namespace CreditScoring.Factories
{
  public class NaiveBayesLearmingDataFactory : INaiveBayesLearmingDataFactory
  {
    public int[][] CreateInputs(LearningDataModel dataModel)
    {
      // Convert.ToInt32 rounds to the nearest integer and sends halves to the even number, so 2.5
      // becomes 2 and 3.7 becomes 4.
      return dataModel.inputs.Select(a => a.Select(Convert.ToInt32).ToArray()).ToArray();
    }

    public int GetClassesCount(LearningDataModel dataModel)
    {
      return dataModel.outputs.Distinct().Count();
    }

    public int[] GetSymbolsCountArray(int[][] inputs)
    {
      // Each column's symbol count is its largest value plus one, with a minimum of 2. For
      // example, a column with maximum 4 gives 5.
      var symbolsCount = inputs.Transpose().Select(a => a.Max() + 1).ToArray();
      for (int i = 0; i < symbolsCount.Length; i++)
      {
        if (symbolsCount[i] < 2)
        {
          symbolsCount[i] = 2;
        }
      }

      return symbolsCount;
    }
  }
}
