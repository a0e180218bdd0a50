/*
 * Lets only one copy of the program run, by holding a named system mutex for the whole session,
 * and then starts the WPF application by hand. A second launch sees that the mutex already exists,
 * shows a message and returns. The first launch reads the settings, creates a logger at the saved
 * log level and picks a locale if none is saved. It then builds the window and view model in
 * ApplicationRun.
 */
using FX305_DeviceCommunication;
using FX305_SolderingStationApp.Interface;
using System;
using System.Globalization;
using System.Threading;
using System.Windows;

namespace FX305_SolderingStationApp
{
	public partial class App
		: Application
	{
        public App() { }


        private const string MutexName = "SolderingStationAppForFX305";

		[STAThread]
        public static void Main()
        {
            // The mutex is requested with initial ownership; isCreatedNew comes back false when
            // another process already created a mutex with this name, which is how a repeat launch
            // is detected.
            using (Mutex mutex = new Mutex(true, MutexName, out bool isCreatedNew))
            {
                if (!isCreatedNew)
                {
                    _ = new Properties.Resources();
                    _ = MessageBox.Show("The application has already been started.");

                    mutex.Close();
                    return;
                }

                try
                {
                    IApplicationSetting setting = ApplicationSettingReaderWriter.Create(string.Empty, string.Empty);

					IDeviceCommunicationLogger logger = LoggerGetter.Get(DefaultPaths.LogDirectory, setting.LogLevel);
					logger.Info("Start application");

                    // Only when no locale has been saved: a current culture of ja-JP selects ja,
                    // and every other culture selects en.
                    if (!setting.IsSettingLocale)
                        setting.Locale = CultureInfo.CurrentCulture.Name == "ja-JP"
                            ? ApplicationLocale.ja
                            : ApplicationLocale.en;
                    logger.Info("SetCulture");

                    ApplicationRun(logger, setting);

					logger.Info("End application");
                }
                finally
                {
					// Only the instance that created the mutex reaches this block, so the
					// ownership taken in the constructor is released even if ApplicationRun
					// throws.
					mutex.ReleaseMutex();
					mutex.Close();
                }
            }
        }

        public static void ApplicationRun(IDeviceCommunicationLogger logger, IApplicationSetting setting)
        {
            App app = new App();
            logger.Info("NewApp");
            app.ShutdownMode = ShutdownMode.OnMainWindowClose;
            ViewModel viewModel = new ViewModel(logger, setting, null);
            MainWindow mainWindow = new MainWindow(logger, setting);
            mainWindow.DataContext = viewModel;

            // These view model steps run before app.Run, so they finish before the main window is
            // shown.
            viewModel.RunWhenSelectPort();
            viewModel.SelectRunMode();
            viewModel.CheckFileSaveFolder();

			app.Run(mainWindow);
        }
    }
}
