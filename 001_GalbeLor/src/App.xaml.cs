using System.Windows;
using System.Windows.Threading;
using GalbeLor.BL;

namespace GalbeLor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The application settings are loaded before the main window is built, because the window
        /// reads them while it starts.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            DataManager.LoadAppSettings();
            new Views.MainWindow.MainWindow().Show();
        }

        /// <summary>
        /// Saves the time switches before the unhandled exception ends the program.
        /// </summary>
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            DataLog.Log(e.Exception.ToString());
            DataManager.OnExceptionSave();
        }
    }
}
