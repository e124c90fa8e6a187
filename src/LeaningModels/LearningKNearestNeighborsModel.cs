/*
 * Classifies rows by nearest neighbours under Euclidean distance. Training only stores the rows,
 * and the error is the fraction of rows whose predicted label differs from the given one.
 */
namespace CreditScoring.LeaningModels
{
    using System;

    using Accord.Math;
    using Accord.MachineLearning;

    using CreditScoring.Models;

    public class LearningKNearestNeighborsModel : ILearningKsvmModel
    {
        private KNearestNeighbors<double[]> _kNearestNeighbors;

        public string Name
        {
            get
            {
                return "NearestNeighbors";
            }
        }

        public double TeachMe(LearningDataModel dataModel)
        {
            // k is set to the column count minus one, e.g. 5 input columns give k = 4, and inputs
            // must hold at least one row.
            this._kNearestNeighbors = new KNearestNeighbors<double[]>(dataModel.inputs[0].Length - 1, dataModel.inputs, dataModel.outputs, Distance.Euclidean);
            // The returned training error is measured on the same rows just stored.
            return this.ComputeError(dataModel);
        }

        public ILearningModel CreateNew()
        {
            return new LearningKNearestNeighborsModel();
        }

        public int Compute(double[] inputs)
        {
            return this._kNearestNeighbors.Compute(inputs);
        }

        public double ComputeError(LearningDataModel dataModel)
        {
            var errors = 0;
            for (int i = 0; i < dataModel.inputs.Length; i++)
            {
                double score;
                double result = this._kNearestNeighbors.Compute(dataModel.inputs[i], out score);
                double expected = dataModel.outputs[i];
                // Labels are compared as doubles within a small tolerance; the score from Compute
                // is not used.
                if (Math.Abs(result - expected) > 0.00001)
                {
                    errors++;
                }
            }

            return errors / (double)dataModel.inputs.Length;
        }
    }
}
