/*
 * Holds feature rows, one double array per sample.
 */
namespace CreditScoring.Models
{
  public interface IInputDataModel
  {
    double[][] inputs { get; set; }
  }
}
