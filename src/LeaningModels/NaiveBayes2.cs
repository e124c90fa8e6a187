/*
 * A discrete naive Bayes classifier over integer symbols. Estimate counts, for each class, how
 * often each symbol appears in each column, with regularization added to every count so that no
 * probability is zero. Class priors come from the data when empirical is true and are equal
 * otherwise. Compute returns the class with the highest log-probability; a symbol outside
 * 0..symbols[j]-1 counts as never seen.
 */
namespace CreditScoring.LeaningModels
{
    using System;

    public class NaiveBayes2
    {
        private int classes;

        private int[] symbols;

        private double[] priors;

        // Log-probabilities by class, column and symbol.
        private double[][][] distributions;

        // Log-probability of a symbol never seen, by class and column.
        private double[][] unseen;

        public NaiveBayes2(int classes, int[] symbols)
        {
            this.classes = classes;
            this.symbols = symbols;
        }

        public double Estimate(int[][] inputs, int[] outputs, bool empirical, double regularization)
        {
            this.priors = new double[classes];
            this.distributions = new double[classes][][];
            this.unseen = new double[classes][];

            for (int c = 0; c < classes; c++)
            {
                int rows = 0;
                var counts = new double[symbols.Length][];
                for (int j = 0; j < symbols.Length; j++)
                    counts[j] = new double[symbols[j]];

                for (int i = 0; i < inputs.Length; i++)
                {
                    if (outputs[i] != c)
                        continue;

                    rows++;
                    for (int j = 0; j < symbols.Length; j++)
                    {
                        int symbol = inputs[i][j];
                        if (symbol >= 0 && symbol < symbols[j])
                            counts[j][symbol]++;
                    }
                }

                this.priors[c] = Math.Log(empirical ? (double)rows / inputs.Length : 1.0 / classes);
                this.distributions[c] = new double[symbols.Length][];
                this.unseen[c] = new double[symbols.Length];
                for (int j = 0; j < symbols.Length; j++)
                {
                    double total = rows + regularization * symbols[j];
                    this.distributions[c][j] = new double[symbols[j]];
                    for (int s = 0; s < symbols[j]; s++)
                        this.distributions[c][j][s] = Math.Log((counts[j][s] + regularization) / total);
                    this.unseen[c][j] = Math.Log(regularization / total);
                }
            }

            // Returns the share of the training rows classified wrongly, e.g. 2 out of 8 gives 0.25.
            int errors = 0;
            for (int i = 0; i < inputs.Length; i++)
                if (this.Compute(inputs[i]) != outputs[i])
                    errors++;

            return (double)errors / inputs.Length;
        }

        public int Compute(int[] input)
        {
            int best = 0;
            double bestLogLikelihood = double.NegativeInfinity;
            for (int c = 0; c < classes; c++)
            {
                double logLikelihood = this.priors[c];
                for (int j = 0; j < symbols.Length; j++)
                {
                    int symbol = input[j];
                    logLikelihood += symbol >= 0 && symbol < symbols[j]
                        ? this.distributions[c][j][symbol]
                        : this.unseen[c][j];
                }

                if (logLikelihood > bestLogLikelihood)
                {
                    bestLogLikelihood = logLikelihood;
                    best = c;
                }
            }

            return best;
        }
    }
}
