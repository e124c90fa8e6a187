/*
 * A one-feature threshold classifier: Compute compares one input column with a threshold,
 * returning sign below it and -sign at or above it. Learn tries every feature and every midpoint
 * between consecutive sorted values. It keeps the feature, threshold and sign with the lowest
 * weighted error.
 */
namespace CreditScoring.LeaningModels
{
    using System;

    using Accord.Math;
    using Accord.Math.Comparers;
    using Accord.MachineLearning.Boosting;

    [Serializable]
    public class DecisionStump2 : IWeakClassifier
    {
        // Decision stump parameters
        private int inputCount;

        private double threshold;

        private int featureIndex;

        private int sign;

        public double Threshold { get { return threshold; } }

        public int Index { get { return featureIndex; } }

        public int Sign { get { return sign; } }

        public DecisionStump2(int inputs)
        {
            this.inputCount = inputs;
        }

        public int Compute(double[] inputs)
        {
            return inputs[this.featureIndex] >= this.threshold ? -this.sign : this.sign;
        }

        public void Learn(double[][] inputs, int[] outputs, double[] weights)
        {
            var comparers = new ElementComparer<double>();

            double minError = double.MaxValue;
            for (int i = 0; i < inputCount; i++)
            {
                comparers.Index = i;
                // Row indices are sorted by feature i so the threshold can sweep from the lowest
                // value to the highest.
                int[] sortedIndices = Matrix.Indices(0, inputs.Length);

                try
                {
                    Array.Sort(sortedIndices,
                              (a, b) => inputs[a][i].CompareTo(inputs[b][i]));
                }
                catch(Exception)
                {
                    throw;
                }
                // The starting error assumes a threshold below every value: with sign +1 all rows
                // then score -1, so every positive row counts as an error.
                double error = 0;
                for (int j = 0; j < outputs.Length; j++)
                {
                    int subject = sortedIndices[j];
                    if (outputs[subject] > 0)
                        error += weights[subject];
                }

                for (int j = 0; j < outputs.Length - 1; j++)
                {
                    int sorted = sortedIndices[j];
                    int subject = sortedIndices[j + 1];

                    // Moving the threshold past this row turns its prediction to +1, so a negative
                    // row adds its weight and a positive row removes it.
                    if (outputs[sorted] < 0)
                        error += weights[sorted];
                    else error -= weights[sorted];

                    double currentThreshold = (inputs[sorted][i] + inputs[subject][i]) / 2.0;

                    if (error < minError)
                    {
                        minError = error;
                        this.featureIndex = i;
                        this.threshold = currentThreshold;
                        this.sign = +1;
                    }

                    // Flipping the sign gives one minus the current error when weights sum to one.
                    // Example: four rows weighted 0.25 with sorted labels -1, -1, +1, +1 start at
                    // 0.5 and reach 1.0 after the second row. The flipped stump with its threshold
                    // between rows two and three then has error 0.
                    if (1.0 - error < minError)
                    {
                        minError = 1.0 - error;
                        this.featureIndex = i;
                        this.threshold = currentThreshold;
                        this.sign = -1;
                    }
                }
            }
        }
    }
}
