/*
 * Boosts polynomial-kernel SVMs. For each round, training resolves a new SVM from the Unity
 * container, gives it the next kernel degree and trains it on the whole stored data set, while
 * AdaBoost2 weighs the members. Prediction takes the sign of the ensemble's output.
 */
namespace CreditScoring.LeaningModels
{
    using Accord.MachineLearning.Boosting;

    using CreditScoring.Factories;
    using CreditScoring.Kernels;
    using CreditScoring.Models;

    using Microsoft.Practices.Unity;

    public sealed class LearningAdaBoostingModel : ILearningKsvmModel
    {
        private AdaBoost2<LearningKsvmModel<PolynomialOfDegreeN>> _adaBoost;
        private readonly IUnityContainer _unityContainer;
        private Boost<LearningKsvmModel<PolynomialOfDegreeN>> _boost;
        private DecisionStump2 _decisionStump;
        private LearningKsvmModel<PolynomialOfDegreeN> _learningKsvmModel;
        private readonly ISvmDataFactory _svmDataFactory;
        private double _error;

        /// <summary>
        /// Degree for the next ensemble member; it starts at 1, grows by one per created model and
        /// carries over across repeated TeachMe calls on one instance.
        /// </summary>
        private int _degree = 1;
        
        private LearningDataModel _learningDataModel;

        public LearningAdaBoostingModel(IUnityContainer unityContainer, ISvmDataFactory svmDataFactory)
        {
            this._unityContainer = unityContainer;
            this._svmDataFactory = svmDataFactory;
        }

        public string Name
        {
            get
            {
                return typeof(LearningAdaBoostingModel).Name;
            }
        }

        public double TeachMe(LearningDataModel dataModel)
        {
            this._learningDataModel = dataModel;

            this._boost = new Boost<LearningKsvmModel<PolynomialOfDegreeN>>();

            // Threshold 1.0 accepts any round whose weighted error is below 1. Training then ends
            // through the convergence check at tolerance 0.01, unless no model is created or a
            // member's error reaches 1.
            this._adaBoost = new AdaBoost2<LearningKsvmModel<PolynomialOfDegreeN>>(this._boost, this.CreationFunction) { Tolerance = 0.01, Threshold = 1.0 };

            this._error = this._adaBoost.Run(dataModel.inputs, this._svmDataFactory.CreateOutputs(dataModel));

            return this._error;
        }

        private LearningKsvmModel<PolynomialOfDegreeN> CreationFunction(double[] weights)
        {
            // The named registration is cast to the concrete generic type so its kernel degree can
            // be set.
            var model = (LearningKsvmModel<PolynomialOfDegreeN>)this._unityContainer.Resolve<ILearningKsvmModel>("LearningSVMModelPolynomialOfDegreeN");
            model.Kernel.Degree = this._degree;
            model.TeachMe(this._learningDataModel);
            // Successive members therefore use degrees 1, 2, 3 and so on.
            this._degree++;
            return model;
        }

        /// <summary>
        /// Returns an untrained instance whose degree restarts at 1, which each cross-validation
        /// fold relies on.
        /// </summary>
        public ILearningModel CreateNew()
        {
            return new LearningAdaBoostingModel(this._unityContainer, this._svmDataFactory);
        }

        /// <summary>
        /// TeachMe must run first, since it creates _boost; an output of zero maps to -1.
        /// </summary>
        public int Compute(double[] inputs)
        {
            return _boost.Compute(inputs) > 0 ? 1 : -1;
        }

        public double ComputeError(LearningDataModel dataModel)
        {
            return this._adaBoost.ComputeError(dataModel.inputs, this._svmDataFactory.CreateOutputs(dataModel));
        }
    }
}
