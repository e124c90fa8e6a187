/*
 * Stands in for Accord.NET's boosting types, which the package registry doesn't serve: only the
 * members that CreditScoring calls.
 */
using System;
using System.Collections.Generic;

namespace Accord.MachineLearning.Boosting
{
  public interface IWeakClassifier
  {
    int Compute(double[] inputs);
  }

  public delegate TModel ModelConstructor<TModel>(double[] weights);

  public class Weighted<TModel>
  {
    public Weighted(double weight, TModel model)
    {
      Weight = weight;
      Model = model;
    }

    public double Weight { get; set; }

    public TModel Model { get; private set; }
  }

  /// <summary>
  /// A weighted vote of -1/+1 classifiers.
  /// </summary>
  public class Boost<TModel> where TModel : IWeakClassifier
  {
    public Boost()
    {
      Models = new List<Weighted<TModel>>();
    }

    public List<Weighted<TModel>> Models { get; private set; }

    public void Add(double weight, TModel model)
    {
      Models.Add(new Weighted<TModel>(weight, model));
    }

    public int Compute(double[] inputs)
    {
      double sum = 0;
      foreach (var model in Models)
        sum += model.Weight * model.Model.Compute(inputs);
      return sum > 0 ? 1 : -1;
    }
  }
}
