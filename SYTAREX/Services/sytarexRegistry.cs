using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SYTAREX.Services
{
    /// <summary>
    /// The program's settings in the registry, under
    /// HKEY_LOCAL_MACHINE\Software\{company}\{product} of the running program, and the shell's
    /// file associations.
    /// </summary>
    public static class sytarexRegistry
    {
        internal static string SettingsPath
        {
            get { return @"HKEY_LOCAL_MACHINE\Software\" + Application.CompanyName + "\\" + Application.ProductName; }
        }

        public static class AppSetting
        {
            public static string Load(string Name, string Default = "")
            {
                object value = Registry.GetValue(SettingsPath, Name, null);
                return value == null ? Default : value.ToString();
            }

            public static void Save(string Name, string Value)
            {
                Registry.SetValue(SettingsPath, Name, Value ?? "");
                Flush(SettingsPath);
            }

            public static bool LoadBool(string Name, bool Default = false)
            {
                bool value;
                return bool.TryParse(Load(Name, null), out value) ? value : Default;
            }

            public static void SaveBool(string Name, bool Value)
            {
                Save(Name, Value.ToString());
            }

            public static bool SettingExists(string Name)
            {
                return Registry.GetValue(SettingsPath, Name, null) != null;
            }
        }

        /// <summary>A form's place, size and window state, kept between runs.</summary>
        public static class FormSetting
        {
            private static string FormPath(Form Form)
            {
                return SettingsPath + @"\Forms\" + Form.Name;
            }

            public static void Save(Form Form)
            {
                Rectangle bounds = Form.WindowState == FormWindowState.Normal ? Form.Bounds : Form.RestoreBounds;
                string value = string.Format(CultureInfo.InvariantCulture, "{0};{1};{2};{3};{4}",
                    bounds.X, bounds.Y, bounds.Width, bounds.Height, Form.WindowState == FormWindowState.Maximized ? 1 : 0);
                Registry.SetValue(FormPath(Form), "Bounds", value);
                Flush(FormPath(Form));
            }

            /// <summary>Puts the form where it was saved; false when nothing was saved for it.</summary>
            public static bool Load(Form Form)
            {
                object value = Registry.GetValue(FormPath(Form), "Bounds", null);
                if (value == null) return false;
                string[] parts = value.ToString().Split(';');
                int[] numbers = new int[5];
                for (int i = 0; i < numbers.Length; i++)
                {
                    if (parts.Length != numbers.Length || !int.TryParse(parts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out numbers[i]))
                        return false;
                }
                Form.StartPosition = FormStartPosition.Manual;
                Form.Bounds = new Rectangle(numbers[0], numbers[1], numbers[2], numbers[3]);
                if (numbers[4] == 1) Form.WindowState = FormWindowState.Maximized;
                return true;
            }

            /// <summary>
            /// Restores the main form's saved place; with none saved, the form fills the working
            /// area of its screen when Maximize is set, else it is centred.
            /// </summary>
            public static void InitMainForm(Form Form, bool Maximize)
            {
                if (Load(Form)) return;
                Rectangle area = Screen.FromControl(Form).WorkingArea;
                Form.StartPosition = FormStartPosition.Manual;
                if (Maximize)
                {
                    Form.Bounds = area;
                    Form.WindowState = FormWindowState.Maximized;
                }
                else
                {
                    Form.Location = new Point(area.Left + (area.Width - Form.Width) / 2, area.Top + (area.Height - Form.Height) / 2);
                }
            }
        }

        /// <summary>
        /// Writes a key of HKEY_LOCAL_MACHINE out at once, as Windows does: Mono's registry keeps
        /// changes in memory for some seconds and loses them when the program then ends abnormally.
        /// </summary>
        private static void Flush(string KeyPath)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyPath.Substring(KeyPath.IndexOf('\\') + 1)))
            {
                if (key != null) key.Flush();
            }
        }

        /// <summary>Registers the extension with the shell so that opening a file starts the program with it.</summary>
        public static void CreateAssociation(string ExecutablePath, string IconPath, string ProgID, string Description, string Extension)
        {
            string root = @"HKEY_CURRENT_USER\Software\Classes\";
            string progId = ProgID + "." + Extension;
            Registry.SetValue(root + "." + Extension, "", progId);
            Registry.SetValue(root + progId, "", Description);
            Registry.SetValue(root + progId + @"\DefaultIcon", "", IconPath);
            Registry.SetValue(root + progId + @"\shell\open\command", "", "\"" + ExecutablePath + "\" \"%1\"");
        }
    }
}
