/*
 * A plot that can be shown under a given header.
 */
namespace CreditScoring.Models
{
  public interface IPlot
  {
    void Show(string header);
  }
}
