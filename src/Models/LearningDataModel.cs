/*
 * Labelled training data: one row of inputs per applicant, one output label per row, and the
 * column headers.
 */
namespace CreditScoring.Models
{
    using System.Collections.Generic;

    public class LearningDataModel : IInputDataModel
    {
        public double[][] inputs { get; set; }

        public int[] outputs { get; set; }

        public IEnumerable<string> headers { get; set; }
    }
}
