/*
 * Prism bootstrapper that builds the Unity container and registers the application's types through
 * RegistrationModule. It then resolves the main view model and shows that model's view as the
 * application's main window. Prism's Run calls ConfigureContainer before CreateShell, so every
 * registration exists by the time IMainViewModel is resolved.
 */
using System.Windows;
using Microsoft.Practices.Unity;
using NLog;
using Prism.Unity;
using CreditScoring.ViewModels;

namespace CreditScoring
{
    public sealed class CreaditScoringBootstrapper : UnityBootstrapper
    {
        private static readonly Logger Log = LogManager.GetLogger(typeof(CreaditScoringBootstrapper).Name);
		
		protected override Prism.Logging.ILoggerFacade CreateLogger()
        {
            return base.CreateLogger();
        }

        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();
            new RegistrationModule().Register(Container);
        }

        protected override void InitializeShell()
        {
            base.InitializeShell();
			// Setting MainWindow lets the application's OnMainWindowClose shutdown mode end the
			// process when this window closes.
			Application.Current.MainWindow = (Window)this.Shell;
	        Application.Current.MainWindow.Show();
            Log.Info("Application loaded");
        }

	    public override void Run(bool runWithDefaultConfiguration)
	    {
		    base.Run(runWithDefaultConfiguration);
	    }

	    protected override DependencyObject CreateShell()
        {
            return (DependencyObject)this.Container.Resolve<IMainViewModel>().View;
        }       
    }
}
