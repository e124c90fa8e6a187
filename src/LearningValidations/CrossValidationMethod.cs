/*
 * Runs k-fold cross-validation for any learning model. The library's CrossValidation splits the
 * row indices into folds and calls the fitting callback once per fold. That callback trains a
 * fresh copy of the model on the training rows and scores it on the held-out rows. The per-fold
 * training and validation errors are then averaged into a CrossValidationResults named after the
 * model.
 */
namespace CreditScoring.LearningValidations
{
    using Accord.MachineLearning;
    using Accord.Math;

    using CreditScoring.Factories;
    using CreditScoring.LeaningModels;
    using CreditScoring.Models;

    public sealed class CrossValidationMethod : ICrossValidation
    {
        private readonly ISvmDataFactory _svmDataFactory;

        public CrossValidationMethod(ISvmDataFactory svmDataFactory)
        {
            this._svmDataFactory = svmDataFactory;
        }

        public CrossValidationResults Validate(ILearningModel model, LearningDataModel dataModel, CrossValidationSettings crossValidationSettings)
        {
            // Folds are made over the row count, e.g. 10 rows with FoldsCount 2 give two folds,
            // each training on 5 rows and validating on the other 5.
            var cv = new Accord.MachineLearning.CrossValidation(dataModel.inputs.Length, crossValidationSettings.FoldsCount);

            int[] outputs = dataModel.outputs;

            cv.Fitting =
                (k, indicesTrain, indicesValidation) =>
                {
                    // Submatrix picks rows by index, so inputs and outputs stay aligned row for
                    // row in both the training and validation sets.
                    double[][] trainingInputs = Matrix.Submatrix(dataModel.inputs, indicesTrain);
                    int[] trainingOutputs = Matrix.Submatrix(outputs, indicesTrain);
                    double[][] validationInputs = Matrix.Submatrix(dataModel.inputs, indicesValidation);
                    int[] validationOutputs = Matrix.Submatrix(outputs, indicesValidation);

                    // A new model per fold keeps one fold's training from carrying into the next;
                    // the passed-in model itself is never trained here.
                    ILearningModel svm = model.CreateNew();

                    double trainingError = svm.TeachMe(new LearningDataModel { inputs = trainingInputs, outputs = trainingOutputs });

                    double validationError = svm.ComputeError(new LearningDataModel { inputs = validationInputs, outputs = validationOutputs });

                    return new CrossValidationValues(trainingError, validationError);
                };

            // Compute the cross-validation
            CrossValidationResult<object> result = cv.Compute();

            // Each mean is taken over the values that every fold returned in its
            // CrossValidationValues.
            return new CrossValidationResults(model.Name) { TrainingMeanError = result.Training.Mean, ValidationMeanError = result.Validation.Mean };
        }
    }
}
