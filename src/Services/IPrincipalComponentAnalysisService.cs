/*
 * Turns a table of sample rows into a table of component values.
 */
namespace CreditScoring.Services
{
  public interface IPrincipalComponentAnalysisService
  {
    double[][] GetComponents(double[][] values);
  }
}
