/*
 * Checks the settings store: application settings saved and read back, a form's bounds kept
 * between runs, and a form lying off every screen moved back. Names get a GUID suffix so they
 * cannot collide with existing settings. The first two tests delete what they wrote from
 * Registry.LocalMachine under the settings path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using SYTAREX.Services;
using Xunit;

namespace Tests.SytarexServices
{
    public class SettingsTests
    {
        [Fact]
        public void SettingIsSavedAndReadBack()
        {
            string name = "Test" + Guid.NewGuid().ToString("N");
            Assert.False(sytarexRegistry.AppSetting.SettingExists(name));
            // With nothing stored under the name, Load and LoadBool return the given defaults.
            Assert.Equal("0", sytarexRegistry.AppSetting.Load(name, "0"));
            Assert.True(sytarexRegistry.AppSetting.LoadBool(name, true));

            sytarexRegistry.AppSetting.Save(name, "German");
            Assert.True(sytarexRegistry.AppSetting.SettingExists(name));
            Assert.Equal("German", sytarexRegistry.AppSetting.Load(name, "English"));

            sytarexRegistry.AppSetting.SaveBool(name, false);
            Assert.False(sytarexRegistry.AppSetting.LoadBool(name, true));
            // The first 19 characters of SettingsPath are cut off, so the rest can be opened as a
            // subkey of Registry.LocalMachine.
            Registry.LocalMachine.OpenSubKey(sytarexRegistry.SettingsPath.Substring(19), true).DeleteValue(name);
        }

        [Fact]
        public void FormKeepsItsPlaceBetweenRuns()
        {
            string name = "frmTest" + Guid.NewGuid().ToString("N");
            using (Form form = new Form { Name = name, StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(40, 50, 300, 200) })
            {
                // Load returns false when nothing is stored for the form's Name, and Save then
                // writes its bounds.
                Assert.False(sytarexRegistry.FormSetting.Load(form));
                sytarexRegistry.FormSetting.Save(form);
            }
            using (Form form = new Form { Name = name })
            {
                // A new form with the same Name gets the saved bounds back, and Load returns true.
                Assert.True(sytarexRegistry.FormSetting.Load(form));
                Assert.Equal(new Rectangle(40, 50, 300, 200), form.Bounds);
            }
            Registry.LocalMachine.DeleteSubKeyTree(sytarexRegistry.SettingsPath.Substring(19) + @"\Forms\" + name);
        }

        [Fact]
        public void FormOffEveryScreenIsBroughtBack()
        {
            using (Form form = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(-5000, -5000, 300, 200) })
            {
                // At -5000, -5000 the form lies off every screen. It is moved to the primary
                // screen's working-area origin, and its size is kept.
                sytarexScreen.VerifyScreenBounds(form);
                Assert.Equal(Screen.PrimaryScreen.WorkingArea.Location, form.Location);
                Assert.Equal(new Size(300, 200), form.Size);
            }
        }
    }
}
