using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using NLog;

namespace CreditScoring
{
    public partial class App : Application
    {
        /// <summary>
        /// OnStartup starts _collectorTask once, so CollectorAction forces a full collection every
        /// three minutes.
        /// </summary>
        private static readonly Logger Log = LogManager.GetLogger(typeof(App).Name);
        private static CreaditScoringBootstrapper _lanratraStudioBootstrapper;
        private static Task _collectorTask = new Task(CollectorAction);

		private static void CollectorAction()
		{
			while (true)
			{
				Thread.Sleep(180000);
				GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
			}
		}

		protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                base.OnStartup(e);
                // Set before the bootstrapper runs, so file parsing and number formatting use
                // Russian rules (comma as decimal separator).
                Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");

		        _collectorTask.Start();
#if DEBUG
		        // Startup errors here are not routed to HandleException; they reach the catch
		        // below, which shows a message box and shuts the application down.
		        RunInDebugMode();
#else
		        RunInReleaseMode();
#endif
                ShutdownMode = ShutdownMode.OnMainWindowClose;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.ToString());
                Shutdown(1);
            }
        }

        private static void RunInDebugMode()
        {
	        AppDomain.CurrentDomain.UnhandledException += AppDomainUnhandledException;
			_lanratraStudioBootstrapper = new CreaditScoringBootstrapper();
            _lanratraStudioBootstrapper.Run();
			
        }

        private static void RunInReleaseMode()
        {
			AppDomain.CurrentDomain.UnhandledException += AppDomainUnhandledException;
			
            try
            {
                _lanratraStudioBootstrapper = new CreaditScoringBootstrapper();
                _lanratraStudioBootstrapper.Run();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        private static void AppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            HandleException(e.ExceptionObject as Exception);
        }

        /// <summary>
        /// A null or non-Exception object is ignored. Otherwise the error is logged and the process
        /// is killed without normal shutdown.
        /// </summary>
        private static void HandleException(Exception ex)
        {
            if (ex == null)
                return;

            Log.Fatal(ex);
            MessageBox.Show("Произошла непопровима ошибка!");
            Process.GetCurrentProcess().Kill();
        }
    }
}
