/*
 * Holds at most one splash screen, opened from a resource image by Show and closed by Hide.
 */
using System.Windows;
using Brarovo.Front.Main.Properties;

#nullable enable
namespace Brarovo.Front.Main
{
    /// <summary>
    /// Сервис управления жизненным циклом SplashScreen.
    /// </summary>
    internal class SplashScreenService
    {
        private SplashScreen? splash;

        public void Show()
        {
            splash = new SplashScreen();
            splash.Open(Resources.splashscreen);
        }

        public void Hide()
        {
            // Calling Hide before Show, or twice, does nothing, because splash is null then.
            splash?.Close();
            splash = null;
        }
    }
}
