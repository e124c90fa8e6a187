/*
 * Stands in for Prism's logger contract, which the package registry doesn't serve.
 */
namespace Prism.Logging
{
  public interface ILoggerFacade
  {
    void Log(string message);
  }
}
