/*
 * Stands in for Accord.NET's kernels, which the package registry doesn't serve: each computes its
 * kernel with plain default parameters.
 */
using System;

namespace Accord.Statistics.Kernels
{
  public interface IKernel
  {
    double Function(double[] x, double[] y);
  }

  internal static class KernelMath
  {
    public static double Dot(double[] x, double[] y)
    {
      double sum = 0;
      for (int i = 0; i < x.Length; i++)
        sum += x[i] * y[i];
      return sum;
    }

    public static double SquaredDistance(double[] x, double[] y)
    {
      double sum = 0;
      for (int i = 0; i < x.Length; i++)
        sum += (x[i] - y[i]) * (x[i] - y[i]);
      return sum;
    }
  }

  /// <summary>x·y</summary>
  [Serializable]
  public sealed class Linear : IKernel
  {
    public double Function(double[] x, double[] y)
    {
      return KernelMath.Dot(x, y);
    }
  }

  /// <summary>(x·y + 1)^degree</summary>
  [Serializable]
  public sealed class Polynomial : IKernel
  {
    private readonly int _degree;

    public Polynomial(int degree)
    {
      _degree = degree;
    }

    public double Function(double[] x, double[] y)
    {
      return System.Math.Pow(KernelMath.Dot(x, y) + 1.0, _degree);
    }
  }

  /// <summary>exp(-|x - y|)</summary>
  [Serializable]
  public sealed class Laplacian : IKernel
  {
    public double Function(double[] x, double[] y)
    {
      return System.Math.Exp(-System.Math.Sqrt(KernelMath.SquaredDistance(x, y)));
    }
  }

  /// <summary>1 / sqrt(|x - y|² + 1)</summary>
  [Serializable]
  public sealed class InverseMultiquadric : IKernel
  {
    public double Function(double[] x, double[] y)
    {
      return 1.0 / System.Math.Sqrt(KernelMath.SquaredDistance(x, y) + 1.0);
    }
  }

  /// <summary>tanh(0.01 x·y)</summary>
  [Serializable]
  public sealed class Sigmoid : IKernel
  {
    /// <summary>
    /// The slope is fixed at 0.01 and there is no constant term here, whereas Accord's Sigmoid
    /// takes both as parameters.
    /// </summary>
    public double Function(double[] x, double[] y)
    {
      return System.Math.Tanh(0.01 * KernelMath.Dot(x, y));
    }
  }
}
