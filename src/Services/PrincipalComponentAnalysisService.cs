/*
 * Projects a table of rows onto its principal components, fitting the analysis on the same rows it
 * transforms. It keeps as many components as the first row has columns, so an empty table fails.
 */
namespace CreditScoring.Services
{
    using System;
    using System.Linq;

    using Accord.Statistics.Analysis;

    [Serializable]
    public sealed class PrincipalComponentAnalysisService : IPrincipalComponentAnalysisService
    {
        public double[][] GetComponents(double[][] values)
        {
            var pca = new PrincipalComponentAnalysis(values);

            pca.Compute();

            var components = pca.Transform(values, values[0].Length);

            return components.ToArray();
        }
    }
}
