/*
 * Stands in for Accord.NET's cross-validation and nearest-neighbour classifier, which the package
 * registry doesn't serve: only the members that CreditScoring calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Accord.MachineLearning
{
  /// <summary>
  /// Splits the indices 0..size-1 into folds of consecutive indices and calls Fitting once a
  /// fold, with that fold for validation and the others for training.
  /// </summary>
  public class CrossValidation
  {
    private readonly int _size;
    private readonly int _folds;

    public CrossValidation(int size, int folds)
    {
      _size = size;
      _folds = folds;
    }

    public Func<int, int[], int[], CrossValidationValues> Fitting { get; set; }

    public CrossValidationResult<object> Compute()
    {
      var values = new CrossValidationValues[_folds];
      for (int k = 0; k < _folds; k++)
      {
        var indicesTrain = new List<int>();
        var indicesValidation = new List<int>();
        for (int i = 0; i < _size; i++)
          (i * _folds / _size == k ? indicesValidation : indicesTrain).Add(i);
        values[k] = Fitting(k, indicesTrain.ToArray(), indicesValidation.ToArray());
      }

      return new CrossValidationResult<object>(
        new CrossValidationStatistics(values.Select(a => a.TrainingValue)),
        new CrossValidationStatistics(values.Select(a => a.ValidationValue)));
    }
  }

  public class CrossValidationValues
  {
    public CrossValidationValues(double trainingValue, double validationValue)
    {
      TrainingValue = trainingValue;
      ValidationValue = validationValue;
    }

    public double TrainingValue { get; private set; }

    public double ValidationValue { get; private set; }
  }

  public class CrossValidationStatistics
  {
    public CrossValidationStatistics(IEnumerable<double> values)
    {
      Mean = values.Average();
    }

    public double Mean { get; private set; }
  }

  public class CrossValidationResult<TModel>
  {
    public CrossValidationResult(CrossValidationStatistics training, CrossValidationStatistics validation)
    {
      Training = training;
      Validation = validation;
    }

    public CrossValidationStatistics Training { get; private set; }

    public CrossValidationStatistics Validation { get; private set; }
  }

  /// <summary>
  /// Labels a row with the most common label among its k nearest stored rows.
  /// </summary>
  public class KNearestNeighbors<T>
  {
    private readonly int _k;
    private readonly T[] _inputs;
    private readonly int[] _outputs;
    private readonly Func<T, T, double> _distance;

    public KNearestNeighbors(int k, T[] inputs, int[] outputs, Func<T, T, double> distance)
    {
      _k = k;
      _inputs = inputs;
      _outputs = outputs;
      _distance = distance;
    }

    public int Compute(T input)
    {
      double response;
      return Compute(input, out response);
    }

    /// <summary>
    /// The response is the winning label's share of the k votes.
    /// </summary>
    public int Compute(T input, out double response)
    {
      var k = System.Math.Max(1, System.Math.Min(_k, _inputs.Length));
      var votes = Enumerable.Range(0, _inputs.Length)
        .OrderBy(i => _distance(input, _inputs[i]))
        .Take(k)
        .GroupBy(i => _outputs[i])
        .OrderByDescending(g => g.Count())
        .First();
      response = votes.Count() / (double)k;
      return votes.Key;
    }
  }
}
