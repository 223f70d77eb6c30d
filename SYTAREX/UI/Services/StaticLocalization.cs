using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace SYTAREX.UI.Services
{
    /// <summary>The program's one localization, loaded from its locale file at start.</summary>
    public static class StaticLocalization
    {
        private static sytarexLocalization _service = new sytarexLocalization();

        /// <summary>Loads one locale of a locale file.</summary>
        public static void LoadLocale(string FileName, string Locale)
        {
            _service.LoadLocaleXML(File.ReadAllText(FileName), Locale);
        }

        public static string GetLocalizedString(string Text)
        {
            return _service.GetLocalizedString(Text);
        }

        public static void LocalizeControls(Control Parent)
        {
            _service.LocalizeControls(Parent);
        }

        public static void LocalizeControls(Control Parent, Component ToolTips)
        {
            _service.LocalizeControls(Parent, ToolTips);
        }

        public static void LocalizeComponents(IContainer Components)
        {
            _service.LocalizeComponents(Components);
        }
    }
}
