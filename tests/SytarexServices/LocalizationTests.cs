/*
 * Checks sytarexLocalization against an inline locale document with English and Deutsch sections.
 * A caption of the form "$number English text" is replaced by the selected locale's text for that
 * number, or falls back to its English part. LocalizeControls walks a form's controls, menu items
 * and tooltips, and a control that implements ILocalize is handed the service instead.
 */
using System.Windows.Forms;
using SYTAREX.UI.Services;
using Xunit;

namespace Tests.SytarexServices
{
    public class LocalizationTests
    {
        private const string LOCALE = "<Localization>"
            + "<Locale Name=\"English\"><Text Id=\"1211\">Angle</Text></Locale>"
            + "<Locale Name=\"Deutsch\"><Text Id=\"1214\">Neuer Arbeitsbereich</Text><Text Id=\"1143\">Zuletzt geöffnet</Text></Locale>"
            + "</Localization>";

        private class SelfLocalizing : UserControl, ILocalize
        {
            public sytarexLocalization Service;
            public void Localize(sytarexLocalization Service) { this.Service = Service; }
        }

        /// <summary>
        /// The rows cover an id found in the locale, an id missing from it, plain text, a malformed
        /// id that is left whole, the English section's own text winning over the caption, and an
        /// unknown locale, which gives the English part.
        /// </summary>
        [Theory]
        [InlineData("Deutsch", "$1214 New Workspace", "Neuer Arbeitsbereich")]
        [InlineData("Deutsch", "$1187 Height", "Height")]
        [InlineData("Deutsch", "Plain text", "Plain text")]
        [InlineData("Deutsch", "$12x3 Odd", "$12x3 Odd")]
        [InlineData("English", "$1211 Height", "Angle")]
        [InlineData("Klingon", "$1214 New Workspace", "New Workspace")]
        public void CaptionShowsLocaleTextOrItsEnglishText(string Locale, string Caption, string Expected)
        {
            sytarexLocalization service = new sytarexLocalization();
            service.LoadLocaleXML(LOCALE, Locale);
            Assert.Equal(Expected, service.GetLocalizedString(Caption));
        }

        [Fact]
        public void ControlsMenusAndToolTipsAreLocalized()
        {
            sytarexLocalization service = new sytarexLocalization();
            service.LoadLocaleXML(LOCALE, "Deutsch");

            using (Form form = new Form { Text = "$1214 New Workspace" })
            {
                Panel panel = new Panel();
                Label label = new Label { Text = "$1187 Height" };
                panel.Controls.Add(label);
                MenuStrip menu = new MenuStrip();
                ToolStripMenuItem file = new ToolStripMenuItem("$1 File");
                ToolStripMenuItem recent = new ToolStripMenuItem("$1143 Recent Files") { ToolTipText = "$1214 New Workspace" };
                file.DropDownItems.Add(recent);
                menu.Items.Add(file);
                SelfLocalizing surface = new SelfLocalizing();
                Label inner = new Label { Text = "$1214 New Workspace" };
                surface.Controls.Add(inner);
                form.Controls.AddRange(new Control[] { panel, menu, surface });
                ToolTip tips = new ToolTip();
                tips.SetToolTip(label, "$1214 New Workspace");

                // The ToolTip is passed because a control's tooltip text is stored in that
                // component, not on the label.
                service.LocalizeControls(form, tips);

                Assert.Equal("Neuer Arbeitsbereich", form.Text);
                Assert.Equal("Height", label.Text);
                Assert.Equal("Neuer Arbeitsbereich", tips.GetToolTip(label));
                // The Deutsch section has no text for id 1, so only the English part remains.
                Assert.Equal("File", file.Text);
                Assert.Equal("Zuletzt geöffnet", recent.Text);
                Assert.Equal("Neuer Arbeitsbereich", recent.ToolTipText);
                // A control that localizes itself is handed the service and keeps its own captions.
                Assert.Same(service, surface.Service);
                Assert.Equal("$1214 New Workspace", inner.Text);
            }
        }

        /// <summary>
        /// The context menu belongs to the components container, as designer code builds it, and
        /// not to the Controls collection, so the test localizes the container as well.
        /// </summary>
        private class MenuOwner : UserControl
        {
            public System.ComponentModel.IContainer components = new System.ComponentModel.Container();
            public ContextMenuStrip menu;
            public MenuOwner()
            {
                menu = new ContextMenuStrip(components);
                menu.Items.Add("$1214 New Workspace");
            }
        }

        [Fact]
        public void DesignerContextMenusAreLocalized()
        {
            sytarexLocalization service = new sytarexLocalization();
            service.LoadLocaleXML(LOCALE, "Deutsch");
            using (MenuOwner owner = new MenuOwner())
            {
                // As the designers' callers do: the components, then the controls.
                service.LocalizeComponents(owner.components);
                service.LocalizeControls(owner);
                Assert.Equal("Neuer Arbeitsbereich", owner.menu.Items[0].Text);
            }
        }
    }
}
