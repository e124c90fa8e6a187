/*
 * Builds a boosted ensemble. Each round asks the creation callback for a new weak model and
 * measures its weighted error on the training rows. If that error is below Threshold, the model
 * joins the Boost with a vote weight alpha, and the rows are reweighted so the next round stresses
 * the misclassified ones. Rounds stop when no model is produced, when the error reaches Threshold,
 * or when the convergence tracker, fed each round's error, reports convergence. Vote weights are
 * then scaled to sum to one, and the ensemble's plain error rate on the training rows is returned.
 */
namespace CreditScoring.LeaningModels
{
    using System;

    using Accord.Math;
    using Accord.MachineLearning.Boosting;

    public class AdaBoost2<TModel> where TModel : IWeakClassifier
    {
        private Boost<TModel> classifier;

        /// <summary>
        /// Tracks the per-round error; Iterations and Tolerance forward to it and decide when
        /// HasConverged becomes true.
        /// </summary>
        private RelativeConvergence convergence;

        public int Iterations
        {
            get { return this.convergence.Iterations; }
            set { this.convergence.Iterations = value; }
        }

        public double Tolerance
        {
            get { return this.convergence.Tolerance; }
            set { this.convergence.Tolerance = value; }
        }

        public double Threshold
        {
            get { return this.threshold; }
            set { this.threshold = value; }
        }

        /// <summary>
        /// A round whose weighted error is at or above this value ends training; 0.5 means each
        /// model must beat chance.
        /// </summary>
        private double threshold = 0.5;

        public ModelConstructor<TModel> Creation { get; set; }

        public AdaBoost2(Boost<TModel> model)
        {
            this.classifier = model;
            this.convergence = new RelativeConvergence();
        }

        public AdaBoost2(Boost<TModel> model, ModelConstructor<TModel> creationFunction)
        {
            this.classifier = model;
            this.Creation = creationFunction;
            this.convergence = new RelativeConvergence();
        }

        public double Run(double[][] inputs, int[] outputs)
        {
            // Starts from equal weights that sum to one, e.g. 4 rows each get 0.25.
            var weights = new double[inputs.Length];
            for (int i = 0; i < weights.Length; i++)
                weights[i] = 1.0 / weights.Length;

            return this.run(inputs, outputs, weights);
        }

        public double Run(double[][] inputs, int[] outputs, double[] sampleWeights)
        {
            // The caller's weights are cloned because run rescales the array in place every round.
            return this.run(inputs, outputs, (double[])sampleWeights.Clone());
        }

        private double run(double[][] inputs, int[] outputs, double[] sampleWeights)
        {
            double sum = 0.0;
            var output = new int[outputs.Length];

            // Recompute until convergence criteria is met
            do
            {
                // Creates a new learning machine applying the weak learning algorithm
                // by replacing the weights by the weights computed in this iteration
                var model = this.Creation(sampleWeights);

                // If a weak classifier could not be generated, break the learning.
                if (model == null) break;

                // Compute the results using the generated hypothesis
                for (int i = 0; i < output.Length; i++)
                    output[i] = model.Compute(inputs[i]);

                // Measure the error rate
                double error = 0.0;
                // Error is the total weight of misclassified rows, so with weights summing to one
                // it lies between 0 and 1.
                for (int i = 0; i < output.Length; i++)
                    if (output[i] != outputs[i])
                        error += sampleWeights[i];

                // If we achieved at least 50% of accuracy,
                // accept and continue learning. Otherwise,
                // we are on the noise and learning must stop.
                if (error < threshold)
                {
                    // Compute the magic alpha coefficient; a model with no error is given the
                    // alpha of an error of 1e-10, so its vote stays finite and outweighs the rest.
                    double alpha = 0.5 * Math.Log((1.0 - error) / Math.Max(error, 1e-10));

                    // Update weights for next round
                    double sumWeights = 0.0;
                    // Labels and predictions are expected as -1 or +1, so their product is +1 when
                    // right and -1 when wrong. With error 0.2, alpha is 0.5 ln 4, about 0.69;
                    // right rows are multiplied by about 0.5 and wrong rows by about 2 before
                    // renormalising.
                    for (int i = 0; i < sampleWeights.Length; i++)
                        sumWeights += sampleWeights[i] *= Math.Exp(-alpha * outputs[i] * output[i]);

                    // Re-normalize weights
                    for (int i = 0; i < sampleWeights.Length; i++)
                        sampleWeights[i] /= sumWeights;

                    // Add to the ensemble
                    this.classifier.Add(alpha, model);
                    // The sum of accepted alphas is kept to normalise the vote weights after the
                    // loop.
                    sum += alpha;

                    // Update convergence value as error variance
                    this.convergence.NewValue = error;
                }
                else
                {
                    break;
                }
            } while (!this.convergence.HasConverged);


            // Adjust to sum to one
            for (int i = 0; i < this.classifier.Models.Count; i++)
                this.classifier.Models[i].Weight /= sum;

            // Returns the unweighted fraction of training rows the finished ensemble gets wrong,
            // not the last round's weighted error.
            return this.ComputeError(inputs, outputs);
        }

        public double ComputeError(double[][] inputs, int[] outputs)
        {
            int errors = 0;
            for (int i = 0; i < inputs.Length; i++)
                if (outputs[i] != this.classifier.Compute(inputs[i]))
                    errors++;

            // Fraction of rows whose ensemble output differs from the label, e.g. 3 wrong out of
            // 20 gives 0.15.
            return (double)errors / inputs.Length;
        }
    }
}
