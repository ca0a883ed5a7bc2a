using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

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
            var source = new BitmapImage();
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                stream.Position = 0;
                source.BeginInit();
                source.CacheOption = BitmapCacheOption.OnLoad;
                source.StreamSource = stream;
                source.EndInit();
            }

            window = new Window
            {
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                Topmost = true,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Content = new System.Windows.Controls.Image { Source = source, Stretch = System.Windows.Media.Stretch.None }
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
