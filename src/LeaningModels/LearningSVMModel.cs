/*
 * Trains a linear support vector machine with sequential minimal optimization on -1/+1 labels.
 * Each TeachMe call builds a new machine and optimizer; Compute and ComputeError use the last ones
 * built.
 */
using Accord.MachineLearning.VectorMachines;
using Accord.MachineLearning.VectorMachines.Learning;
using CreditScoring.Factories;
using CreditScoring.Models;

namespace CreditScoring.LeaningModels
{
  public sealed class LearningSVMModel : ILearningModel
  {
    private SupportVectorMachine _machine;
    private SequentialMinimalOptimization _smo;
    private readonly ISvmDataFactory _svmDataFactory;

    public LearningSVMModel(ISvmDataFactory svmDataFactory)
    {
      _svmDataFactory = svmDataFactory;
    }

    public ILearningModel CreateNew()
    {
      return new LearningSVMModel(_svmDataFactory);
    }

    public string Name { get { return "SVM"; } }

    public double TeachMe(LearningDataModel dataModel)
    {
      // The input count comes from the first row, so empty inputs throw.
      _machine = new SupportVectorMachine(dataModel.inputs[0].Length);
      var outputs = _svmDataFactory.CreateOutputs(dataModel);

      // Both classes get equal weight, and the worst-pair strategy picks which pairs the optimizer
      // updates.
      _smo = new SequentialMinimalOptimization(_machine, dataModel.inputs, outputs)
      {
        PositiveWeight = 0.5,
        NegativeWeight = 0.5,
        Strategy = SelectionStrategy.WorstPair
      };

      return _smo.Run();
    }

    public int Compute(double[] inputs)
    {

      double responce;
      return _machine.Compute(inputs, out responce);
    }

    public double ComputeError(LearningDataModel dataModel)
    {
      return _smo.ComputeError(dataModel.inputs, _svmDataFactory.CreateOutputs(dataModel));
    }
  }
}
