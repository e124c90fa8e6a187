/*
 * Trains a discrete naive Bayes classifier on integer-rounded inputs. TeachMe gets the class
 * count, the symbols and the per-column symbol counts from the factory, builds the classifier and
 * returns the value that Estimate returns. Compute and ComputeError round their inputs the same
 * way and need TeachMe to have run first.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Accord.MachineLearning.VectorMachines;
using Accord.MachineLearning.VectorMachines.Learning;
using Accord.Math;
using Accord.Statistics.Models.Regression;
using Accord.Statistics.Models.Regression.Fitting;
using CreditScoring.Factories;
using CreditScoring.Models;

namespace CreditScoring.LeaningModels
{
  public sealed class LearningNaiveBayesModel : ILearningKsvmModel
  {
    private readonly INaiveBayesLearmingDataFactory _bayesLearmingDataFactory;
    private NaiveBayes2 _naiveBayes;

    public LearningNaiveBayesModel(INaiveBayesLearmingDataFactory bayesLearmingDataFactory)
    {
      _bayesLearmingDataFactory = bayesLearmingDataFactory;
    }

    public string Name
    {
      get { return "Naive Bayes"; }
    }

    public double TeachMe(LearningDataModel dataModel)
    {
      int classesCount = _bayesLearmingDataFactory.GetClassesCount(dataModel);
      var inputs = _bayesLearmingDataFactory.CreateInputs(dataModel);
      var symbolsCount = _bayesLearmingDataFactory.GetSymbolsCountArray(inputs);
      _naiveBayes = new NaiveBayes2(classesCount, symbolsCount);
      // The classifier is rebuilt on every call, so it is retrained from scratch each time.
      return _naiveBayes.Estimate(inputs, dataModel.outputs, false, 0.00001);
    }

    public ILearningModel CreateNew()
    {
      return new LearningNaiveBayesModel(_bayesLearmingDataFactory);
    }

    public int Compute(double[] inputs)
    {
      // Inputs are rounded exactly as in training, so each value becomes a known symbol.
      return _naiveBayes.Compute(inputs.Select(Convert.ToInt32).ToArray());
    }

    public double ComputeError(LearningDataModel dataModel)
    {
      int wrongCount = 0;
      
      // A row counts as wrong when the result differs from the expected class.
      for (int i = 0; i < dataModel.inputs.Length; i++)
      {
        
        double result = _naiveBayes.Compute(dataModel.inputs[i].Select(Convert.ToInt32).ToArray());
        var output = dataModel.outputs[i];
        // A NaN is traced and then counts as wrong, because NaN equals no class.
        if (double.IsNaN(result))
          Trace.WriteLine("_naiveBayes has produced NaNs");
        if (result != output)
        {
          ++wrongCount;
        }
      }

      // Returns the fraction of rows that are wrong, so 3 wrong out of 60 gives 0.05. With no rows
      // the result is NaN.
      return wrongCount / (double)dataModel.inputs.Length;
    }
  }
}
