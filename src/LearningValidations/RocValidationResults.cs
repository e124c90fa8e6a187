/*
 * Bundles a model's ROC summary figures with a plot object and a command that opens the plot on
 * demand.
 */
namespace CreditScoring.LearningValidations
{
    using System;
    using System.Windows;

    using CreditScoring.Models;

    using Microsoft.Practices.Prism.Commands;

    public sealed class RocValidationResults
    {
        public RocValidationResults(IPlot plot, string name)
        {
            this.Plot = plot;
            this.Name = name;
            // The command calls Show, so binding ShowCommand to a button opens the curve window
            // titled with the model name.
            this.ShowCommand = new DelegateCommand(this.Show);
        }

        public DelegateCommand ShowCommand { get; private set; }

        public IPlot Plot { get; private set; }

        public double Area { get; set; }

        public double StandardError { get; set; }

        public double Variance { get; set; }

        public string Name { get; private set; }

        private void Show()
        {
            // Any exception from drawing the plot is caught and shown to the user in a message box
            // instead of reaching the caller.
            try
            {
                this.Plot.Show(this.Name);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
