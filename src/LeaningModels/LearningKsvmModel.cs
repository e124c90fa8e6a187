/*
 * Wraps a kernel support vector machine whose kernel type comes from the type argument, trained by
 * sequential minimal optimization. TeachMe sizes the machine from the first input row, turns the
 * outputs into -1/+1 labels through the SVM data factory and runs the optimizer once. After that
 * the model counts as taught, and later TeachMe calls only measure error on the data they are
 * given. Compute and ComputeError use the machine and optimizer stored by training, so TeachMe
 * must run first. CreateNew returns an untaught copy that shares the same factories.
 */
using System;
using Accord.MachineLearning.Boosting;
using Accord.MachineLearning.VectorMachines;
using Accord.MachineLearning.VectorMachines.Learning;
using Accord.Statistics.Kernels;
using CreditScoring.Factories;
using CreditScoring.Models;
using CreditScoring.Services;

namespace CreditScoring.LeaningModels
{
  [Serializable]
  public sealed class LearningKsvmModel<T> : ILearningKsvmModel, IWeakClassifier where T : class, IKernel, new()
  {
    private KernelSupportVectorMachine _machine;
    private SequentialMinimalOptimization _smo;
    private readonly ISvmDataFactory _svmDataFactory;
    private readonly IPrincipalComponentAnalysisService _principalComponentAnalysisService;
    private bool _isTeached;
    private T _kernel;
    /// <summary>
    /// Lock object for TeachMe, so two threads cannot build and run the machine at the same time.
    /// </summary>
    private object _syncObject = new object();

    public LearningKsvmModel(ISvmDataFactory svmDataFactory, IPrincipalComponentAnalysisService principalComponentAnalysisService)
    {
      _svmDataFactory = svmDataFactory;
      _principalComponentAnalysisService = principalComponentAnalysisService;
      _isTeached = false;
    }

    public ILearningModel CreateNew()
    {
      return new LearningKsvmModel<T>(_svmDataFactory, _principalComponentAnalysisService);
    }

    public string Name
    {
      get { 
        return typeof (T).Name;
      }
    }

    public T Kernel
    {
      // The kernel is created once with its parameterless constructor and then reused for every
      // machine.
      get { return _kernel ?? (_kernel = new T()); }
    }

    public double TeachMe(LearningDataModel dataModel)
    {
      lock (_syncObject)
      {
        // A taught model is never refit; a second call only scores the new data against the
        // existing machine.
        if (_isTeached)
        {
          return ComputeError(dataModel);
        }
        
        // The input count comes from the first row, so empty inputs throw here.
        _machine = new KernelSupportVectorMachine(Kernel, dataModel.inputs[0].Length);
        var outputs = _svmDataFactory.CreateOutputs(dataModel);

        _smo = new SequentialMinimalOptimization(_machine, dataModel.inputs, outputs)
        {
          UseComplexityHeuristic = true,
          CacheSize = 1000
        };

        var error = _smo.Run();
        _isTeached = true;
        return error;
      }
    }

    public int Compute(double[] inputs)
    {
      double responce;
      // The label decided from the machine's response is returned; the raw response itself is
      // discarded.
      return _machine.Compute(inputs, out responce);
    }

    public double ComputeError(LearningDataModel dataModel)
    {
      return _smo.ComputeError(dataModel.inputs, _svmDataFactory.CreateOutputs(dataModel));
    }
  }
}
