/*
 * Scores every row with a trained model, then builds a ROC analysis from the expected labels and
 * those scores. It returns the area, standard error and variance, with a plot object that can draw
 * the curve later. A model whose outputs are all -1, all 1 or all 0 is rejected before the
 * analysis.
 */
namespace CreditScoring.LearningValidations
{
    using System;
    using System.Linq;

    using Accord.Controls;
    using Accord.Statistics.Analysis;
    using Accord.Statistics.Visualizations;

    using CreditScoring.Factories;
    using CreditScoring.LeaningModels;
    using CreditScoring.Models;

    public sealed class RocValidationMethod : IRocValidationMethod
    {
        private readonly ISvmDataFactory _svmDataFactory;

        public RocValidationMethod(ISvmDataFactory svmDataFactory)
        {
            this._svmDataFactory = svmDataFactory;
        }

        public RocValidationResults Validate(ILearningModel model, LearningDataModel dataModel)
        {
            // One score per input row, kept in row order so it lines up with the expected labels
            // built by the factory.
            var modelResults = new double[dataModel.inputs.Length];
            for (int i = 0; i < modelResults.Length; i++)
            {
                modelResults[i] = model.Compute(dataModel.inputs[i]);
            }

            // The checks compare within a tolerance rather than for exact equality: 0.0001 for -1
            // and 1, and 0.000001 for 0.
            if (modelResults.All(a => Math.Abs(a + 1) < 0.0001))
            {
                throw new InvalidOperationException("ROC method is not applicable for this array (all results are equal -1)");
            }

            if (modelResults.All(a => Math.Abs(a - 1) < 0.0001))
            {
                throw new InvalidOperationException("ROC method is not applicable for this array (all results are equal 1)");
            }

            if (modelResults.All(a => Math.Abs(a) < 0.000001))
            {
                throw new InvalidOperationException("ROC method is not applicable for this array (all results are equal 0)");
            }

            var roc = new ReceiverOperatingCharacteristic(this._svmDataFactory.CreateOutputs(dataModel), modelResults);
            // The curve is evaluated at 100 cutoff values.
            roc.Compute(100);

            // The ROC object is handed to the plot so the curve can be drawn later without
            // recomputing it.
            return new RocValidationResults(new RocPlot(roc), model.Name) { Area = roc.Area, StandardError = roc.StandardError, Variance = roc.Variance };
        }

        /// <summary>
        /// Wraps a computed ROC analysis so callers can draw it through IPlot without touching the
        /// charting library.
        /// </summary>
        private class RocPlot : IPlot
        {
            private readonly ReceiverOperatingCharacteristic _receiverOperatingCharacteristic;

            public RocPlot(ReceiverOperatingCharacteristic receiverOperatingCharacteristic)
            {
                this._receiverOperatingCharacteristic = receiverOperatingCharacteristic;
            }

            public void Show(string header)
            {
                // http://accord-framework.net/svn/trunk/Sources/Accord.Statistics.Visualization/Scatterplot.cs
                Scatterplot scatterplot = this._receiverOperatingCharacteristic.GetScatterplot(true);

                // http://accord-framework.net/svn/trunk/Samples/Graph%20Visualization/ROC%20plots/MainForm.cs
                ScatterplotBox box = ScatterplotBox.Show(scatterplot);

                // Each setting has its own try block, so a failure in one still lets the others
                // apply. Errors here are discarded, and the window stays open with whatever
                // settings took effect.
                try { box.SetTitle(header); }
                catch (Exception) { }
                try { box.SetSymbolSize(0); }
                catch (Exception) { }
                try { box.SetLinesVisible(true); }
                catch (Exception) { }
                try { box.SetScaleTight(true); }
                catch (Exception) { }
            }
        }
    }
}
