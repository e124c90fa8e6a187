/*
 * Stands in for Accord.NET's matrix and distance helpers, which the package registry doesn't
 * serve: only the members that CreditScoring calls.
 */
using System;
using System.Collections.Generic;

namespace Accord.Math
{
  public static class Matrix
  {
    public static int[] Indices(int from, int to)
    {
      var indices = new int[to - from];
      for (int i = 0; i < indices.Length; i++)
        indices[i] = from + i;
      return indices;
    }

    public static T[] Submatrix<T>(T[] array, int[] indexes)
    {
      var result = new T[indexes.Length];
      for (int i = 0; i < indexes.Length; i++)
        result[i] = array[indexes[i]];
      return result;
    }

    public static T[][] Transpose<T>(this T[][] array)
    {
      var columns = array.Length == 0 ? 0 : array[0].Length;
      var result = new T[columns][];
      for (int j = 0; j < columns; j++)
      {
        result[j] = new T[array.Length];
        for (int i = 0; i < array.Length; i++)
          result[j][i] = array[i][j];
      }
      return result;
    }

    public static double[] ToDouble(this int[] array)
    {
      return Array.ConvertAll(array, a => (double)a);
    }
  }

  public static class Distance
  {
    public static double Euclidean(double[] x, double[] y)
    {
      double sum = 0;
      for (int i = 0; i < x.Length; i++)
        sum += (x[i] - y[i]) * (x[i] - y[i]);
      return System.Math.Sqrt(sum);
    }
  }

  /// <summary>
  /// Converged when Iterations values have come (if above 0), or when the newest value differs
  /// from the one before by at most Tolerance times that newest value.
  /// </summary>
  public class RelativeConvergence
  {
    private readonly List<double> _values = new List<double>();

    public int Iterations { get; set; }

    public double Tolerance { get; set; }

    public double NewValue
    {
      get { return _values[_values.Count - 1]; }
      set { _values.Add(value); }
    }

    public bool HasConverged
    {
      get
      {
        if (Iterations > 0 && _values.Count >= Iterations)
          return true;
        if (_values.Count < 2)
          return false;
        var change = System.Math.Abs(NewValue - _values[_values.Count - 2]);
        return change <= Tolerance * System.Math.Abs(NewValue);
      }
    }
  }
}

namespace Accord.Math.Comparers
{
  public class ElementComparer<T> : IComparer<T[]> where T : IComparable<T>
  {
    public int Index { get; set; }

    public int Compare(T[] x, T[] y)
    {
      return x[Index].CompareTo(y[Index]);
    }
  }
}
