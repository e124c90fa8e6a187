/*
 * Stands in for Accord.NET's confusion matrix, ROC analysis and principal component analysis,
 * which the package registry doesn't serve: only the members that CreditScoring calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Accord.Statistics.Visualizations;
using MathNet.Numerics.LinearAlgebra;

namespace Accord.Statistics.Analysis
{
  [Serializable]
  public class ConfusionMatrix
  {
    private readonly int _truePositives;
    private readonly int _falseNegatives;
    private readonly int _falsePositives;
    private readonly int _trueNegatives;

    public ConfusionMatrix(int truePositives, int falseNegatives, int falsePositives, int trueNegatives)
    {
      _truePositives = truePositives;
      _falseNegatives = falseNegatives;
      _falsePositives = falsePositives;
      _trueNegatives = trueNegatives;
    }

    /// <summary>
    /// The share of the positives found; 0 when there are none.
    /// </summary>
    public double Sensitivity
    {
      get { return Share(_truePositives, _truePositives + _falseNegatives); }
    }

    /// <summary>
    /// The share of the negatives found; 0 when there are none.
    /// </summary>
    public double Specificity
    {
      get { return Share(_trueNegatives, _trueNegatives + _falsePositives); }
    }

    public double FalsePositiveRate
    {
      get { return Share(_falsePositives, _trueNegatives + _falsePositives); }
    }

    private static double Share(int part, int whole)
    {
      return whole == 0 ? 0 : part / (double)whole;
    }
  }

  /// <summary>
  /// ROC analysis of scores against expected -1/+1 labels; a label above 0 is positive.
  /// </summary>
  public class ReceiverOperatingCharacteristic
  {
    private readonly int[] _expected;
    private readonly double[] _actual;
    private readonly List<ConfusionMatrix> _points = new List<ConfusionMatrix>();

    public ReceiverOperatingCharacteristic(int[] expected, double[] actual)
    {
      _expected = expected;
      _actual = actual;
    }

    public double Area { get; private set; }

    public double StandardError { get; private set; }

    public double Variance { get; private set; }

    /// <summary>
    /// Takes a point at each of the given number of cutoffs, spread evenly from the lowest to the
    /// highest score; a score at or above the cutoff counts as positive. The area is taken by the
    /// trapezoid rule with (0,0) and (1,1), its standard error by Hanley and McNeil's formula.
    /// </summary>
    public void Compute(int points)
    {
      double min = _actual.Min(), max = _actual.Max();
      _points.Clear();
      for (int k = 0; k < points; k++)
      {
        double cutoff = points > 1 ? min + k * (max - min) / (points - 1) : min;
        int tp = 0, fn = 0, fp = 0, tn = 0;
        for (int i = 0; i < _actual.Length; i++)
        {
          bool positive = _actual[i] >= cutoff;
          if (_expected[i] > 0)
          {
            if (positive) tp++; else fn++;
          }
          else
          {
            if (positive) fp++; else tn++;
          }
        }
        _points.Add(new ConfusionMatrix(tp, fn, fp, tn));
      }

      var curve = Curve().OrderBy(p => p[0]).ThenBy(p => p[1]).ToList();
      double area = 0;
      for (int k = 1; k < curve.Count; k++)
        area += (curve[k][0] - curve[k - 1][0]) * (curve[k][1] + curve[k - 1][1]) / 2;
      Area = area;

      int positives = _expected.Count(e => e > 0), negatives = _expected.Length - positives;
      double q1 = area / (2 - area), q2 = 2 * area * area / (1 + area);
      Variance = (area * (1 - area) + (positives - 1) * (q1 - area * area) + (negatives - 1) * (q2 - area * area))
                 / ((double)positives * negatives);
      StandardError = System.Math.Sqrt(Variance);
    }

    /// <summary>
    /// The curve's (false positive rate, sensitivity) points, with the chance diagonal when asked.
    /// </summary>
    public Scatterplot GetScatterplot(bool includeRandom)
    {
      var scatterplot = new Scatterplot();
      var curve = Curve().OrderBy(p => p[0]).ThenBy(p => p[1]).ToArray();
      scatterplot.Add("ROC", curve.Select(p => p[0]).ToArray(), curve.Select(p => p[1]).ToArray());
      if (includeRandom)
        scatterplot.Add("Random", new[] { 0.0, 1.0 }, new[] { 0.0, 1.0 });
      return scatterplot;
    }

    private IEnumerable<double[]> Curve()
    {
      return new[] { new[] { 0.0, 0.0 }, new[] { 1.0, 1.0 } }
        .Concat(_points.Select(p => new[] { p.FalsePositiveRate, p.Sensitivity }));
    }
  }

  /// <summary>
  /// Finds the principal components of the columns' covariance, largest variance first.
  /// </summary>
  public class PrincipalComponentAnalysis
  {
    private readonly double[][] _data;
    private double[] _means;
    private Matrix<double> _components;

    public PrincipalComponentAnalysis(double[][] data)
    {
      _data = data;
    }

    public void Compute()
    {
      int columns = _data[0].Length;
      _means = Enumerable.Range(0, columns).Select(j => _data.Average(row => row[j])).ToArray();
      var centred = Matrix<double>.Build.DenseOfRowArrays(Centre(_data));
      var covariance = centred.TransposeThisAndMultiply(centred) / System.Math.Max(1, _data.Length - 1);
      var evd = covariance.Evd(Symmetricity.Symmetric);
      var order = Enumerable.Range(0, columns).OrderByDescending(j => evd.EigenValues[j].Real).ToArray();
      _components = Matrix<double>.Build.DenseOfColumnVectors(order.Select(j => evd.EigenVectors.Column(j)));
    }

    /// <summary>
    /// The rows projected onto the first dimensions components.
    /// </summary>
    public double[][] Transform(double[][] data, int dimensions)
    {
      var centred = Matrix<double>.Build.DenseOfRowArrays(Centre(data));
      return (centred * _components.SubMatrix(0, _components.RowCount, 0, dimensions)).ToRowArrays();
    }

    private double[][] Centre(double[][] data)
    {
      return data.Select(row => row.Select((v, j) => v - _means[j]).ToArray()).ToArray();
    }
  }
}
