/*
 * A read-only list of ROC points with helpers that turn it into plot coordinates. The x value of
 * each point is one minus its specificity, which is the false positive rate, and the y value is
 * its sensitivity.
 */
namespace CreditScoring.LearningValidations
{
    using System;
    using System.Collections.ObjectModel;

    [Serializable]
    public class ReceiverOperatingCharacteristicPointCollection2 : ReadOnlyCollection<ReceiverOperatingCharacteristicPoint2>
    {
        /// <summary>
        /// Only code in this assembly can build a collection.
        /// </summary>
        internal ReceiverOperatingCharacteristicPointCollection2(ReceiverOperatingCharacteristicPoint2[] points)
            : base(points)
        {
        }

        /// <summary>
        /// Returns one [x, y] pair per point, e.g. specificity 0.8 and sensitivity 0.9 give [0.2,
        /// 0.9]; an empty collection gives an empty array.
        /// </summary>
        public double[][] GetXYValues()
        {
            var x = new double[base.Count];
            var y = new double[base.Count];
            for (int i = 0; i < base.Count; i++)
            {
                x[i] = 1.0 - base[i].Specificity;
                y[i] = this[i].Sensitivity;
            }

            var result = new double[base.Count][];
            for (int i = 0; i < result.Length; i++)
                result[i] = new[] { x[i], y[i] };

            return result;
        }

        public double[] GetOneMinusSpecificity()
        {
            var result = new double[base.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = 1.0 - this[i].Specificity;
            return result;
        }

        public double[] GetSensitivity()
        {
            var result = new double[base.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = this[i].Sensitivity;
            return result;
        }

        /// <summary>
        /// Shows the point count rather than the points.
        /// </summary>
        public override string ToString()
        {
            return base.Count.ToString();
        }
    }
}
