/*
 * Registers every view, model, validator, factory and service in the Unity container as a
 * container-controlled singleton, so each resolve returns the same instance. Learning models are
 * registered by name under either ILearningModel or ILearningKsvmModel. Unity's ResolveAll returns
 * only named registrations, and the view model uses it to reach every model of one interface.
 * Because the models are singletons, training changes the very instances that later validation,
 * testing and saving resolve.
 */
using Accord.Statistics.Kernels;
using CreditScoring.Factories;
using CreditScoring.Kernels;
using CreditScoring.LearningValidations;
using CreditScoring.LeaningModels;
using CreditScoring.Services;
using CreditScoring.ViewModels;
using Microsoft.Practices.Unity;

namespace CreditScoring
{
    public class RegistrationModule
    {
		public void Register(IUnityContainer unityContainer)
		{
		    unityContainer.RegisterType<IMainViewModel, MainViewModel>(new ContainerControlledLifetimeManager());
			unityContainer.RegisterType<IMainView, MainWindow>(new  ContainerControlledLifetimeManager());

			// Only the two named ILearningModel registrations here are returned by
			// ResolveAll<ILearningModel>, which the naive Bayes commands use.
			unityContainer.RegisterType<ILearningModel, LearningNaiveBayesModel>("LearningNaiveBayesModel", new  ContainerControlledLifetimeManager());
			unityContainer.RegisterType<ILearningKsvmModel, LearningKNearestNeighborsModel>("LearningKNearestNeighborsModel", new ContainerControlledLifetimeManager());
			unityContainer.RegisterType<ILearningModel, LearningSVMModel>("LearningSVMModel", new ContainerControlledLifetimeManager());
			// The five kernel names must match the strings in
			// LearningModelSaveLoadService.GetRegisterName. Models are saved under those names,
			// and loaded models are registered over them.
			unityContainer.RegisterType<ILearningKsvmModel, LearningKsvmModel<Linear>>("LearningSVMModelLinear", new ContainerControlledLifetimeManager());
			unityContainer.RegisterType<ILearningKsvmModel, LearningKsvmModel<PolynomialOfDegreeN>>("LearningSVMModelPolynomialOfDegreeN", new ContainerControlledLifetimeManager());
			unityContainer.RegisterType<ILearningKsvmModel, LearningKsvmModel<Laplacian>>("LearningSVMModelLaplacian", new ContainerControlledLifetimeManager());
			unityContainer.RegisterType<ILearningKsvmModel, LearningKsvmModel<InverseMultiquadric>>("LearningSVMModelInverseMultiquadric", new ContainerControlledLifetimeManager());
			unityContainer.RegisterType<ILearningKsvmModel, LearningKsvmModel<Sigmoid>>("LearningSVMModelSigmoid", new ContainerControlledLifetimeManager());
			// These two models, and the nearest-neighbours model above, have no name in
			// GetRegisterName, so saving passes over them.
			unityContainer.RegisterType<ILearningKsvmModel, LearningAdaBoostingModel>("LearningAdaBoostingModel", new ContainerControlledLifetimeManager());
			unityContainer.RegisterType<ILearningKsvmModel, LearningRegressionModel>("LearningRegressionModel", new ContainerControlledLifetimeManager());

			unityContainer.RegisterType<ICrossValidation, CrossValidationMethod>(new ContainerControlledLifetimeManager ());
			unityContainer.RegisterType<IRocValidationMethod, RocValidationMethod>(new ContainerControlledLifetimeManager ());

			unityContainer.RegisterType<ILearningDataModelFactory, LearningDataModelFactory>(new ContainerControlledLifetimeManager());
			unityContainer.RegisterType<INaiveBayesLearmingDataFactory, NaiveBayesLearmingDataFactory>(new ContainerControlledLifetimeManager());
			unityContainer.RegisterType<ISvmDataFactory, SvmDataFactory>(new ContainerControlledLifetimeManager());
		    unityContainer.RegisterType<IPrincipalComponentAnalysisService, PrincipalComponentAnalysisService>(new ContainerControlledLifetimeManager());
			unityContainer.RegisterType<ILearningModelSaveLoadService, LearningModelSaveLoadService>(new ContainerControlledLifetimeManager());
		    unityContainer.RegisterType<ISerializeService, SerializeService>(new ContainerControlledLifetimeManager());
        }
    }
}
