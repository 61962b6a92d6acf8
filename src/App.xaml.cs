/*
 * Starts the application by preparing the database, showing a splash for two seconds, requiring
 * license activation when none is active, and then opening the main shell window. Any exception
 * during these steps shows an error box and shuts the app down.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using ChefOrderPro.Database;
using ChefOrderPro.Licensing;
using ChefOrderPro.Windows;

namespace ChefOrderPro
{
    public partial class App : Application
    {
        private async void Application_Startup(object sender, StartupEventArgs e)
        {
            try
            {
                // Database setup runs before any window exists, so a failure here ends startup
                // before the splash appears.
                DatabaseInitializer.Initialize();

                var splashWindow = new SplashWindow();
                splashWindow.Show();

                await Task.Delay(2000);

                if (!LicenseService.IsLicenseActivated())
                {
                    splashWindow.Close();

                    var activationWindow = new ActivationWindow();
                    var result = activationWindow.ShowDialog();

                    // ShowDialog returns true only when activation succeeded. Anything else, such
                    // as closing the window with Exit, ends the application.
                    if (result != true)
                    {
                        Shutdown();
                        return;
                    }
                }

                var shellWindow = new ShellWindow();

                // Closing the shell ends the whole application.
                shellWindow.Closed += (_, _) =>
                {
                    Shutdown();
                };

                shellWindow.Show();

                // The splash closes only after the shell is shown, so a window stays on screen
                // through the hand-off.
                splashWindow.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "Errore durante l'avvio di Chef Order Pro:\n\n" + ex.Message,
                    "Chef Order Pro",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);

                Shutdown();
            }
        }
    }
}
