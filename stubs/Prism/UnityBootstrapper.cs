/*
 * Stands in for Prism's Unity bootstrapper, which the package registry doesn't serve. Run creates
 * the logger and the Unity container, lets the subclass register its types, creates the shell and,
 * when there is one, initializes it.
 */
using System.Windows;
using Microsoft.Practices.Unity;
using Prism.Logging;

namespace Prism.Unity
{
  public abstract class UnityBootstrapper
  {
    protected ILoggerFacade Logger { get; private set; }

    public IUnityContainer Container { get; protected set; }

    protected DependencyObject Shell { get; set; }

    protected virtual ILoggerFacade CreateLogger()
    {
      return new TraceLogger();
    }

    protected virtual void ConfigureContainer()
    {
    }

    protected abstract DependencyObject CreateShell();

    protected virtual void InitializeShell()
    {
    }

    public void Run()
    {
      Run(true);
    }

    public virtual void Run(bool runWithDefaultConfiguration)
    {
      Logger = CreateLogger();
      Logger.Log("Creating the Unity container");
      Container = new UnityContainer();
      Logger.Log("Configuring the Unity container");
      ConfigureContainer();
      Logger.Log("Creating the shell");
      Shell = CreateShell();
      if (Shell != null)
      {
        Logger.Log("Initializing the shell");
        InitializeShell();
      }
      Logger.Log("Bootstrapper sequence completed");
    }
  }
}
