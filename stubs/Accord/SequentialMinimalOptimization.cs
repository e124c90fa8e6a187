/*
 * Stands in for Accord.NET's SMO learning, which the package registry doesn't serve: only the
 * members that CreditScoring calls. It solves the soft-margin dual by moving the maximal violating
 * pair of multipliers until the KKT conditions hold within a tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Accord.Statistics.Kernels;

namespace Accord.MachineLearning.VectorMachines.Learning
{
  public enum SelectionStrategy
  {
    WorstPair
  }

  [Serializable]
  public class SequentialMinimalOptimization
  {
    private const double KktTolerance = 1e-3;

    private readonly SupportVectorMachine _machine;
    private readonly double[][] _inputs;
    private readonly int[] _outputs;

    [NonSerialized]
    private Dictionary<int, double[]> _cache;

    public SequentialMinimalOptimization(SupportVectorMachine machine, double[][] inputs, int[] outputs)
    {
      _machine = machine;
      _inputs = inputs;
      _outputs = outputs;
      CacheSize = 1000;
      PositiveWeight = 1;
      NegativeWeight = 1;
      Strategy = SelectionStrategy.WorstPair;
    }

    /// <summary>
    /// When true, the box constraint C is the inverse of the mean of K(x, x) over the rows;
    /// otherwise it is 1.
    /// </summary>
    public bool UseComplexityHeuristic { get; set; }

    /// <summary>
    /// How many kernel rows are kept between steps.
    /// </summary>
    public int CacheSize { get; set; }

    public double PositiveWeight { get; set; }

    public double NegativeWeight { get; set; }

    public SelectionStrategy Strategy { get; set; }

    /// <summary>
    /// Trains the machine and returns the share of the training rows it then gets wrong.
    /// </summary>
    public double Run()
    {
      var kernelMachine = _machine as KernelSupportVectorMachine;
      IKernel kernel = kernelMachine != null ? kernelMachine.Kernel : new Linear();
      int n = _inputs.Length;
      _cache = new Dictionary<int, double[]>();

      var diagonal = _inputs.Select(x => kernel.Function(x, x)).ToArray();
      double c = 1;
      if (UseComplexityHeuristic && diagonal.Sum() > 0)
        c = n / diagonal.Sum();
      var upper = _outputs.Select(y => c * (y > 0 ? PositiveWeight : NegativeWeight)).ToArray();

      var alpha = new double[n];
      var gradient = Enumerable.Repeat(-1.0, n).ToArray();
      int maxSteps = System.Math.Max(100000, 100 * n);
      double up = 0, low = 0;
      for (int step = 0; step < maxSteps; step++)
      {
        int i = -1, j = -1;
        up = double.NegativeInfinity;
        low = double.PositiveInfinity;
        for (int t = 0; t < n; t++)
        {
          double value = -_outputs[t] * gradient[t];
          bool canRise = _outputs[t] > 0 ? alpha[t] < upper[t] : alpha[t] > 0;
          bool canFall = _outputs[t] > 0 ? alpha[t] > 0 : alpha[t] < upper[t];
          if (canRise && value > up) { up = value; i = t; }
          if (canFall && value < low) { low = value; j = t; }
        }
        if (i < 0 || j < 0 || up - low < KktTolerance)
          break;

        var rowI = KernelRow(kernel, i);
        var rowJ = KernelRow(kernel, j);
        double curvature = System.Math.Max(diagonal[i] + diagonal[j] - 2 * rowI[j], 1e-12);
        double lambda = (up - low) / curvature;
        lambda = System.Math.Min(lambda, _outputs[i] > 0 ? upper[i] - alpha[i] : alpha[i]);
        lambda = System.Math.Min(lambda, _outputs[j] > 0 ? alpha[j] : upper[j] - alpha[j]);

        alpha[i] += _outputs[i] * lambda;
        alpha[j] -= _outputs[j] * lambda;
        for (int t = 0; t < n; t++)
          gradient[t] += lambda * _outputs[t] * (rowI[t] - rowJ[t]);
      }

      var free = Enumerable.Range(0, n).Where(t => alpha[t] > 0 && alpha[t] < upper[t]).ToArray();
      _machine.Threshold = free.Length > 0 ? free.Average(t => -_outputs[t] * gradient[t]) : (up + low) / 2;

      var support = Enumerable.Range(0, n).Where(t => alpha[t] > 0).ToArray();
      if (kernelMachine != null)
      {
        kernelMachine.SupportVectors = support.Select(t => _inputs[t]).ToArray();
        kernelMachine.Weights = support.Select(t => alpha[t] * _outputs[t]).ToArray();
      }
      else
      {
        var weights = new double[_machine.Inputs];
        foreach (var t in support)
          for (int k = 0; k < weights.Length; k++)
            weights[k] += alpha[t] * _outputs[t] * _inputs[t][k];
        _machine.Weights = weights;
      }
      _cache = null;

      return ComputeError(_inputs, _outputs);
    }

    /// <summary>
    /// The share of the rows whose answer differs from the -1/+1 output.
    /// </summary>
    public double ComputeError(double[][] inputs, int[] outputs)
    {
      int errors = 0;
      for (int i = 0; i < inputs.Length; i++)
      {
        double output;
        if (_machine.Compute(inputs[i], out output) != outputs[i])
          errors++;
      }
      return errors / (double)inputs.Length;
    }

    private double[] KernelRow(IKernel kernel, int i)
    {
      double[] row;
      if (_cache.TryGetValue(i, out row))
        return row;
      if (_cache.Count >= CacheSize)
        _cache.Clear();
      row = _inputs.Select(x => kernel.Function(_inputs[i], x)).ToArray();
      _cache[i] = row;
      return row;
    }
  }
}
