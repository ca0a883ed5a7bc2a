using System.Drawing;
using System.Windows;
using Brarovo.Front.Common.Ui.Extensions;

namespace Brarovo.Front.Main
{
    /// <summary>
    /// A borderless topmost window in the middle of the screen that shows the splash image while the front starts.
    /// </summary>
    internal sealed class SplashScreen
    {
        private Window window;

        public void Open(Bitmap image)
        {
            window = new Window
            {
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                Topmost = true,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Content = new System.Windows.Controls.Image { Source = image.ToBitmapImage(), Stretch = System.Windows.Media.Stretch.None }
            };
            window.Show();
        }

        public void Close()
        {
            window?.Close();
            window = null;
        }
    }
}
