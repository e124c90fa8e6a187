/*
 * Stands in for Accord.NET's support vector machines, which the package registry doesn't serve:
 * only the members that CreditScoring calls. A linear machine keeps a weight vector and a bias; a
 * kernel machine keeps its support vectors, their weights and the bias.
 */
using System;
using Accord.Statistics.Kernels;

namespace Accord.MachineLearning.VectorMachines
{
  [Serializable]
  public class SupportVectorMachine
  {
    public SupportVectorMachine(int inputs)
    {
      Inputs = inputs;
      Weights = new double[inputs];
    }

    public int Inputs { get; private set; }

    public double[] Weights { get; set; }

    public double Threshold { get; set; }

    /// <summary>
    /// output is the decision value; the answer is its sign, -1 or +1.
    /// </summary>
    public int Compute(double[] inputs, out double output)
    {
      output = Decide(inputs);
      return output >= 0 ? 1 : -1;
    }

    protected virtual double Decide(double[] inputs)
    {
      double sum = Threshold;
      for (int i = 0; i < Weights.Length; i++)
        sum += Weights[i] * inputs[i];
      return sum;
    }
  }

  [Serializable]
  public class KernelSupportVectorMachine : SupportVectorMachine
  {
    public KernelSupportVectorMachine(IKernel kernel, int inputs)
      : base(inputs)
    {
      Kernel = kernel;
      SupportVectors = new double[0][];
      Weights = new double[0];
    }

    public IKernel Kernel { get; private set; }

    public double[][] SupportVectors { get; set; }

    protected override double Decide(double[] inputs)
    {
      double sum = Threshold;
      for (int i = 0; i < SupportVectors.Length; i++)
        sum += Weights[i] * Kernel.Function(SupportVectors[i], inputs);
      return sum;
    }
  }
}
