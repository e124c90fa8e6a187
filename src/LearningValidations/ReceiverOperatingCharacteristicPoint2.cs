/*
 * One ROC point: a confusion matrix of true and false positives and negatives taken at a single
 * cutoff, which it stores and exposes read-only.
 */
namespace CreditScoring.LearningValidations
{
    using System;
    using System.Globalization;

    using Accord.Statistics.Analysis;

    [Serializable]
    public class ReceiverOperatingCharacteristicPoint2 : ConfusionMatrix
    {
        private double cutoff;

        public double Cutoff
        {
            get { return cutoff; }
        }

        internal ReceiverOperatingCharacteristicPoint2(double cutoff, int truePositives, int falseNegatives,
            int falsePositives, int trueNegatives)
            : base(truePositives, falseNegatives, falsePositives, trueNegatives)
        {
            this.cutoff = cutoff;
        }

        public override string ToString()
        {
            // Prints as (sensitivity; false positive rate) using the current culture's number
            // format.
            return String.Format(CultureInfo.CurrentCulture, "({0}; {1})", Sensitivity, FalsePositiveRate);
        }
    }
}
