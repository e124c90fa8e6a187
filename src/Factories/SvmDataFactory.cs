/*
 * Maps outputs to support vector machine labels, so 0/1 outcomes become -1/+1.
 */
using System;
using Accord.MachineLearning;
using Accord.Math;
using CreditScoring.Models;

namespace CreditScoring.Factories
{
  [Serializable]
  public sealed class SvmDataFactory : ISvmDataFactory
  {
    public int[] CreateOutputs(LearningDataModel dataModel)
    {
      int[] outputs = new int[dataModel.outputs.Length];
      for (int i = 0; i < outputs.Length; i++)
      {
        var output = dataModel.outputs[i];
        // Positive values become 1; zero and negative values become -1.
        outputs[i] = output > 0 ? 1 : -1;
      }

      return outputs;
    }
  }
}
