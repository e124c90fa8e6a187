/*
 * WPF main window that serves as IMainView; its explicit Dispatcher member hands out the window's
 * own UI dispatcher.
 */
using System.Windows;
using System.Windows.Threading;

namespace CreditScoring
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, IMainView
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        Dispatcher IMainView.Dispatcher => Dispatcher;
	}
}
