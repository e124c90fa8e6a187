using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CreditScoring.Factories;
using CreditScoring.LearningValidations;
using CreditScoring.LeaningModels;
using CreditScoring.Models;
using CreditScoring.Services;
using Microsoft.Practices.Unity;
using Xunit;

namespace CreditScoring.Tests
{
  /// <summary>
  /// One test a job of the main window, run as MainViewModel runs it.
  /// </summary>
  public class JobTests
  {
    private readonly IUnityContainer _container = Scoring.CreateContainer();
    private readonly string _path = Scoring.WriteApplicants();

    private LearningDataModel Read(int percent)
    {
      return _container.Resolve<ILearningDataModelFactory>().CreateFromFile(_path, percent);
    }

    private ILearningKsvmModel[] TeachSvmGroup()
    {
      var models = _container.ResolveAll<ILearningKsvmModel>().ToArray();
      var data = Read(80);
      Assert.True(Task.Run(() => models.AsParallel().ForAll(a => a.TeachMe(data))).Wait(TimeSpan.FromMinutes(1)), "Learning does not end");
      return models;
    }

    [Fact]
    public void EverySvmGroupModelLearnsTheFile()
    {
      var models = TeachSvmGroup();

      Assert.Equal(8, models.Length);
      Assert.All(models, a => Assert.True(Scoring.SaysBad(a, Scoring.ClearBad) && !Scoring.SaysBad(a, Scoring.ClearGood), a.Name));
    }

    [Fact]
    public void EveryNaiveBayesGroupModelLearnsTheFile()
    {
      var models = _container.ResolveAll<ILearningModel>().ToArray();
      var data = Read(80);
      models.AsParallel().ForAll(a => a.TeachMe(data));

      Assert.Equal(new[] { "Naive Bayes", "SVM" }, models.Select(a => a.Name).OrderBy(a => a));
      Assert.All(models, a => Assert.True(Scoring.SaysBad(a, Scoring.ClearBad) && !Scoring.SaysBad(a, Scoring.ClearGood), a.Name));
    }

    [Fact]
    public void CrossValidationNamesEachModelAndTellsLearnableDataApart()
    {
      var settings = new CrossValidationSettings { FoldsCount = 4 };
      var models = _container.ResolveAll<ILearningKsvmModel>().ToArray();
      var validation = _container.Resolve<ICrossValidation>();

      var results = models.AsParallel().Select(a => validation.Validate(a, Read(100), settings)).ToList();
      var noise = Scoring.WriteApplicants(randomLabels: true);
      var linear = _container.Resolve<ILearningKsvmModel>("LearningSVMModelLinear");
      var onNoise = validation.Validate(linear, _container.Resolve<ILearningDataModelFactory>().CreateFromFile(noise, 100), settings);

      Assert.Equal(models.Select(a => a.Name).OrderBy(a => a), results.Select(a => a.Name).OrderBy(a => a));
      Assert.True(results.Single(a => a.Name == "Linear").ValidationMeanError < onNoise.ValidationMeanError - 0.2);
    }

    [Fact]
    public void RocValidationGivesTheAreaOfATaughtModelAndRefusesAConstantOne()
    {
      var model = TeachSvmGroup().Single(a => a.Name == "Linear");
      var validation = _container.Resolve<IRocValidationMethod>();

      var result = validation.Validate(model, Read(20));

      Assert.Equal("Linear", result.Name);
      Assert.InRange(result.Area, 0.75, 1);
      Assert.Equal(result.StandardError * result.StandardError, result.Variance, 10);
      Assert.Throws<InvalidOperationException>(() => validation.Validate(new ConstantModel(), Read(20)));
    }

    [Fact]
    public void ScoringATestFileKeepsEveryRowAndEachModelAnswersIt()
    {
      var models = TeachSvmGroup();
      var path = Scoring.WriteFile("id;debt;arrears;age;branch;bad\n1;0.5;1;3;4;\n2;5.5;5;3;4;\n3;NA;NA;NA;NA;\n");

      var data = _container.Resolve<ILearningDataModelFactory>().CreateTestDataFromFile(path);

      Assert.Equal(new[] { new[] { 0.5, 1, 3 }, new[] { 5.5, 5, 3 }, new double[] { 0, 0, 0 } }, data.inputs);
      Assert.All(models, a => Assert.Equal(new[] { false, true }, data.inputs.Take(2).Select(r => Scoring.SaysBad(a, r))));
    }

    [Fact]
    public void SavedKernelSvmsLoadIntoAFreshContainerAndAnswerAsBefore()
    {
      var data = Read(80);
      var saved = Scoring.KernelSvmNames.Select(a => _container.Resolve<ILearningKsvmModel>(a)).ToArray();
      foreach (var model in saved.Concat(new[] { _container.Resolve<ILearningKsvmModel>("LearningKNearestNeighborsModel") }))
        model.TeachMe(data);
      var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

      _container.Resolve<ILearningModelSaveLoadService>().SaveModels(folder);
      var fresh = Scoring.CreateContainer();
      fresh.Resolve<ILearningModelSaveLoadService>().Load<ILearningKsvmModel>(Directory.GetFiles(folder));

      Assert.Equal(5, Directory.GetFiles(folder).Length);
      for (int i = 0; i < saved.Length; i++)
      {
        var loaded = fresh.Resolve<ILearningKsvmModel>(Scoring.KernelSvmNames[i]);
        Assert.Equal(data.inputs.Select(saved[i].Compute), data.inputs.Select(loaded.Compute));
      }
    }

    private class ConstantModel : ILearningModel
    {
      public string Name { get { return "Constant"; } }
      public double TeachMe(LearningDataModel dataModel) { return 0; }
      public ILearningModel CreateNew() { return this; }
      public int Compute(double[] inputs) { return 1; }
      public double ComputeError(LearningDataModel dataModel) { return 0; }
    }
  }
}
