/*
 * Fits a logistic regression with iteratively reweighted least squares, using the raw 0/1
 * outputs. TeachMe builds a new model and solver each time and repeats the solver
 * until it settles. TeachMe and ComputeError both report the root of the mean squared error
 * divided by the row count. Compute and ComputeError need TeachMe to have run first.
 */
using System;
using Accord.MachineLearning.VectorMachines;
using Accord.MachineLearning.VectorMachines.Learning;
using Accord.Math;
using Accord.Statistics.Models.Regression;
using Accord.Statistics.Models.Regression.Fitting;
using CreditScoring.Factories;
using CreditScoring.Models;

namespace CreditScoring.LeaningModels
{
  public sealed class LearningRegressionModel : ILearningKsvmModel
  {
    private LogisticRegression _logisticRegression;
    private IterativeReweightedLeastSquares _iterativeReweightedLeastSquares;
    private readonly ISvmDataFactory _svmDataFactory;

    public LearningRegressionModel(ISvmDataFactory svmDataFactory)
    {
      _svmDataFactory = svmDataFactory;
    }

    public string Name
    {
      get { return "LogisticRegression"; }
    }

    public double TeachMe(LearningDataModel dataModel)
    {
      // Create the multiple linear logistic regression analysis
      _logisticRegression = new LogisticRegression(numberOfInputs: dataModel.inputs[0].Length);

      // Create the regression algorithm
      _iterativeReweightedLeastSquares =
        new IterativeReweightedLeastSquares(regression: _logisticRegression);

      // The regression fits probabilities, so it takes the raw 0/1 outputs, not the -1/+1 labels.
      var outputs = dataModel.outputs;
      // Update the model until the difference is less than 0.001
      double error = 0;

      // The loop has no iteration cap and ends only when the value Run returns is 0.001 or less.
      do
      {
        error = _iterativeReweightedLeastSquares.Run(inputs: dataModel.inputs, outputs: outputs);
      } while (error > 0.001);

      var mse = _iterativeReweightedLeastSquares.ComputeError(inputs: dataModel.inputs, outputs: outputs.ToDouble());

      // With a mean squared error of 0.25 over 100 rows, this returns 0.5/100 = 0.005.
      return Math.Sqrt(mse)/dataModel.inputs.Length;
    }

    public ILearningModel CreateNew()
    {
      return new LearningRegressionModel(_svmDataFactory);
    }

    public int Compute(double[] inputs)
    {
      var responce = _logisticRegression.Compute(inputs);
      // The probability is rounded, so values above 0.5 give class 1. Exactly 0.5 rounds to even
      // and gives 0.
      return (Convert.ToInt32(responce) > 0) ? 1 : 0;
    }

    public double ComputeError(LearningDataModel dataModel)
    {
      var mse = _iterativeReweightedLeastSquares.ComputeError(inputs: dataModel.inputs, outputs: dataModel.outputs.ToDouble());

      return Math.Sqrt(mse) / dataModel.inputs.Length;
    }
  }
}
