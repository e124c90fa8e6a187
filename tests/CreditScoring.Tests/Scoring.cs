using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Accord.Statistics.Kernels;
using CreditScoring.Factories;
using CreditScoring.Kernels;
using CreditScoring.LearningValidations;
using CreditScoring.LeaningModels;
using CreditScoring.Services;
using Microsoft.Practices.Unity;

namespace CreditScoring.Tests
{
  /// <summary>
  /// What the tests share: the culture that App sets, the registrations of RegistrationModule
  /// below the main window, and the data files the tests write.
  /// </summary>
  public static class Scoring
  {
    public static readonly double[] ClearGood = { 0.5, 1, 3 };
    public static readonly double[] ClearBad = { 5.5, 5, 3 };

    public static readonly string[] KernelSvmNames =
    {
      "LearningSVMModelLinear", "LearningSVMModelPolynomialOfDegreeN", "LearningSVMModelLaplacian",
      "LearningSVMModelInverseMultiquadric", "LearningSVMModelSigmoid"
    };

    public static IUnityContainer CreateContainer()
    {
      Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
      var container = new UnityContainer();
      container.RegisterType<ILearningKsvmModel, LearningKsvmModel<Linear>>(KernelSvmNames[0], new ContainerControlledLifetimeManager());
      container.RegisterType<ILearningKsvmModel, LearningKsvmModel<PolynomialOfDegreeN>>(KernelSvmNames[1], new ContainerControlledLifetimeManager());
      container.RegisterType<ILearningKsvmModel, LearningKsvmModel<Laplacian>>(KernelSvmNames[2], new ContainerControlledLifetimeManager());
      container.RegisterType<ILearningKsvmModel, LearningKsvmModel<InverseMultiquadric>>(KernelSvmNames[3], new ContainerControlledLifetimeManager());
      container.RegisterType<ILearningKsvmModel, LearningKsvmModel<Sigmoid>>(KernelSvmNames[4], new ContainerControlledLifetimeManager());
      container.RegisterType<ILearningKsvmModel, LearningKNearestNeighborsModel>("LearningKNearestNeighborsModel", new ContainerControlledLifetimeManager());
      container.RegisterType<ILearningKsvmModel, LearningAdaBoostingModel>("LearningAdaBoostingModel", new ContainerControlledLifetimeManager());
      container.RegisterType<ILearningKsvmModel, LearningRegressionModel>("LearningRegressionModel", new ContainerControlledLifetimeManager());
      container.RegisterType<ILearningModel, LearningNaiveBayesModel>("LearningNaiveBayesModel", new ContainerControlledLifetimeManager());
      container.RegisterType<ILearningModel, LearningSVMModel>("LearningSVMModel", new ContainerControlledLifetimeManager());
      container.RegisterType<ICrossValidation, CrossValidationMethod>(new ContainerControlledLifetimeManager());
      container.RegisterType<IRocValidationMethod, RocValidationMethod>(new ContainerControlledLifetimeManager());
      container.RegisterType<ILearningDataModelFactory, LearningDataModelFactory>(new ContainerControlledLifetimeManager());
      container.RegisterType<INaiveBayesLearmingDataFactory, NaiveBayesLearmingDataFactory>(new ContainerControlledLifetimeManager());
      container.RegisterType<ISvmDataFactory, SvmDataFactory>(new ContainerControlledLifetimeManager());
      container.RegisterType<IPrincipalComponentAnalysisService, PrincipalComponentAnalysisService>(new ContainerControlledLifetimeManager());
      container.RegisterType<ILearningModelSaveLoadService, LearningModelSaveLoadService>(new ContainerControlledLifetimeManager());
      container.RegisterType<ISerializeService, SerializeService>(new ContainerControlledLifetimeManager());
      return container;
    }

    /// <summary>
    /// Writes 200 applicants with three features, a column that the factory leaves out and the
    /// outcome: 1 (bad) when the first two features sum past 6, give or take some noise. With
    /// randomLabels the outcome is a coin toss.
    /// </summary>
    public static string WriteApplicants(bool randomLabels = false)
    {
      var random = new Random(7);
      var text = new StringBuilder("id;debt;arrears;age;branch;bad\n");
      for (int i = 0; i < 200; i++)
      {
        double debt = random.Next(61) / 10.0, arrears = random.Next(61) / 10.0, age = random.Next(61) / 10.0;
        int bad = randomLabels ? random.Next(2) : debt + arrears + random.NextDouble() * 3 - 1.5 > 6 ? 1 : 0;
        text.AppendLine(string.Join(";", i, Invariant(debt), Invariant(arrears), Invariant(age), random.Next(9), bad));
      }
      return WriteFile(text.ToString());
    }

    public static string WriteFile(string text)
    {
      var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
      File.WriteAllText(path, text);
      return path;
    }

    public static bool SaysBad(ILearningModel model, double[] inputs)
    {
      return model.Compute(inputs) > 0;
    }

    private static string Invariant(double value)
    {
      return value.ToString(CultureInfo.InvariantCulture);
    }
  }
}
