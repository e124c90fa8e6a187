/*
 * Saves the container's ILearningKsvmModel instances to a folder through ISerializeService and
 * loads them back. Each loaded model goes into the container in place of the registration with the
 * same name. GetRegisterName maps the five kernel-typed LearningKsvmModel types to their
 * registration names and throws InvalidEnumArgumentException for any other type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CreditScoring.Kernels;
using CreditScoring.LearningValidations;
using CreditScoring.LeaningModels;
using Microsoft.Practices.Unity;

namespace CreditScoring.Services
{
    public sealed class LearningModelSaveLoadService: ILearningModelSaveLoadService
    {
        private readonly ISerializeService _serializeService;
        private readonly IUnityContainer _unityContainer;

        public LearningModelSaveLoadService(ISerializeService serializeService, IUnityContainer unityContainer)
        {
            _serializeService = serializeService;
            _unityContainer = unityContainer;
        }

        /// <summary>
        /// Each model is saved under its registration name from GetRegisterName. A model of any
        /// other type has no such name and is passed over.
        /// </summary>
        public void SaveModels(string folder)
        {
            foreach (var model in _unityContainer.ResolveAll<ILearningKsvmModel>())
            {
                string name;
                try
                {
                    name = GetRegisterName(model.GetType());
                }
                catch (InvalidEnumArgumentException)
                {
                    continue;
                }
                _serializeService.Serialize(model, name, folder);
            }
        }

        /// <summary>
        /// Each path is deserialized as T and registered as an instance under T, with the name
        /// taken from its runtime type. Later ResolveAll&lt;T&gt; calls then return the loaded
        /// object instead of the one built from the type registration. A file holding any other
        /// model type makes GetRegisterName throw; files handled before it stay registered, and the
        /// remaining files are not read.
        /// </summary>
        public void Load<T>(IEnumerable<string> pathes)
        {
            foreach (var path in pathes)
            {
                var model = _serializeService.Deserialize<T>(path);
                _unityContainer.RegisterInstance(GetRegisterName(model.GetType()), model);
            }
        }

        /// <summary>
        /// Runtime types are compared exactly, so a subclass of one of these types gets no name and
        /// makes this method throw.
        /// </summary>
        private string GetRegisterName(Type t)
        {
            if (t == typeof(LearningKsvmModel<Accord.Statistics.Kernels.Linear>))
            {
                return "LearningSVMModelLinear";
            }
            if (t == typeof(LearningKsvmModel<PolynomialOfDegreeN>))
            {
                return "LearningSVMModelPolynomialOfDegreeN";
            }
            if (t == typeof(LearningKsvmModel<Accord.Statistics.Kernels.Laplacian>))
            {
                return "LearningSVMModelLaplacian";
            }
            if (t == typeof(LearningKsvmModel<Accord.Statistics.Kernels.InverseMultiquadric>))
            {
                return "LearningSVMModelInverseMultiquadric";
            }
            if (t == typeof(LearningKsvmModel<Accord.Statistics.Kernels.Sigmoid>))
            {
                return "LearningSVMModelSigmoid";
            }
            throw new InvalidEnumArgumentException();
        }
    }
}
