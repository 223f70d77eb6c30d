using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI
{
    /// <summary>A borderless topmost window showing an image, with a line of text, while the program starts.</summary>
    public class SplashScreen : Form
    {
        private static SplashScreen _splash;

        private string _text;
        private Point _textLocation;

        private SplashScreen(Image Image, string Text, Point TextLocation)
        {
            _text = Text;
            _textLocation = TextLocation;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackgroundImage = Image;
            BackgroundImageLayout = ImageLayout.None;
            if (Image != null) ClientSize = Image.Size;
        }

        /// <summary>Shows the splash window (replacing one already shown) and paints it at once.</summary>
        public static void ShowSplash(Image Image, string Text, Point TextLocation)
        {
            HideSplash();
            _splash = new SplashScreen(Image, Text, TextLocation);
            _splash.Show();
            _splash.Refresh();
        }

        /// <summary>Closes the splash window, if one is shown.</summary>
        public static void HideSplash()
        {
            if (_splash == null) return;
            _splash.Close();
            _splash.Dispose();
            _splash = null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!string.IsNullOrEmpty(_text)) e.Graphics.DrawString(_text, Font, Brushes.Black, _textLocation);
        }
    }
}
