/*
 * Stands in for Prism's default logger, which the package registry doesn't serve: writes each
 * message to the trace listeners.
 */
using System.Diagnostics;

namespace Prism.Logging
{
  public class TraceLogger : ILoggerFacade
  {
    public void Log(string message)
    {
      Trace.WriteLine(message);
    }
  }
}
