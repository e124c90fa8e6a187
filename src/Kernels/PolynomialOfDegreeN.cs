/*
 * Polynomial kernel with a parameterless constructor and degree 2 by default, so it can be a
 * kernel type argument.
 */
using System;
using Accord.Statistics.Kernels;

namespace CreditScoring.Kernels
{
  [Serializable]
  public sealed class PolynomialOfDegreeN : IKernel
  {
    private Polynomial _polynomial;

    public int Degree
    {
      get; set; }

    public PolynomialOfDegreeN()
    {
      Degree = 2;
    }

    public double Function(double[] x, double[] y)
    {
      // The inner kernel is built on the first call, so changing Degree after that has no effect.
      _polynomial = _polynomial ?? new Polynomial(Degree);
      return _polynomial.Function(x, y);
    }

  }
}
