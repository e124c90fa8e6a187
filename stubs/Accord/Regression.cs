/*
 * Stands in for Accord.NET's logistic regression and its IRLS fitting, which the package registry
 * doesn't serve: only the members that CreditScoring calls. Outputs are the class probabilities
 * to fit, 0 or 1.
 */
using System;
using MathNet.Numerics.LinearAlgebra;

namespace Accord.Statistics.Models.Regression
{
  public class LogisticRegression
  {
    public LogisticRegression(int numberOfInputs)
    {
      Coefficients = new double[numberOfInputs + 1];
    }

    /// <summary>
    /// The intercept first, then one coefficient an input.
    /// </summary>
    public double[] Coefficients { get; private set; }

    /// <summary>
    /// The probability of the positive class.
    /// </summary>
    public double Compute(double[] input)
    {
      double sum = Coefficients[0];
      for (int i = 0; i < input.Length; i++)
        sum += Coefficients[i + 1] * input[i];
      return 1.0 / (1.0 + System.Math.Exp(-sum));
    }
  }
}

namespace Accord.Statistics.Models.Regression.Fitting
{
  public class IterativeReweightedLeastSquares
  {
    private readonly LogisticRegression _regression;

    public IterativeReweightedLeastSquares(LogisticRegression regression)
    {
      _regression = regression;
    }

    /// <summary>
    /// One Newton-Raphson step on the log-likelihood; returns the largest change of a coefficient.
    /// A tiny ridge keeps the step finite when a column is constant.
    /// </summary>
    public double Run(double[][] inputs, int[] outputs)
    {
      var coefficients = _regression.Coefficients;
      int m = coefficients.Length;
      var hessian = Matrix<double>.Build.Dense(m, m);
      var gradient = Vector<double>.Build.Dense(m);
      for (int r = 0; r < inputs.Length; r++)
      {
        var x = new double[m];
        x[0] = 1;
        Array.Copy(inputs[r], 0, x, 1, m - 1);
        double p = _regression.Compute(inputs[r]);
        double w = p * (1 - p);
        double residual = outputs[r] - p;
        for (int a = 0; a < m; a++)
        {
          gradient[a] += x[a] * residual;
          for (int b = 0; b < m; b++)
            hessian[a, b] += w * x[a] * x[b];
        }
      }
      for (int a = 0; a < m; a++)
        hessian[a, a] += 1e-10;

      var step = hessian.Solve(gradient);
      double largest = 0;
      for (int a = 0; a < m; a++)
      {
        coefficients[a] += step[a];
        largest = System.Math.Max(largest, System.Math.Abs(step[a]));
      }
      return largest;
    }

    /// <summary>
    /// The mean squared difference between the probabilities and the outputs.
    /// </summary>
    public double ComputeError(double[][] inputs, double[] outputs)
    {
      double sum = 0;
      for (int r = 0; r < inputs.Length; r++)
      {
        double difference = _regression.Compute(inputs[r]) - outputs[r];
        sum += difference * difference;
      }
      return sum / inputs.Length;
    }
  }
}
