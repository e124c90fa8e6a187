/*
 * Unlabelled data: input rows and column headers, with no outputs to check predictions against.
 */
namespace CreditScoring.Models
{
    using System.Collections.Generic;

    public sealed class TestDataModel : IInputDataModel
    {
        public double[][] inputs { get; set; }

        public IEnumerable<string> headers { get; set; }
    }
}
