// STAND-IN: the maker's localization tool, another program of theirs that can't be had here.
// Help > Localization starts it with the path of ZennoRia.xmloc; this one only shows the file's
// entries (locale, id, text) in a read-only list, or says so when the file is missing.
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace XMLocalize
{
    internal static class Program
    {
        /// <summary>Shows the entries of the locale file named on the command line.</summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            if (args.Length == 0 || !File.Exists(args[0]))
            {
                string message = args.Length == 0 ? "No locale file was named on the command line." : "The locale file \"" + args[0] + "\" does not exist.";
                MessageBox.Show(message, "XMLocalize", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(args[0]);
            Application.Run(EntriesForm(args[0], doc));
        }

        /// <summary>A window listing each Text of each Locale of the document: locale, id, text.</summary>
        private static Form EntriesForm(string FileName, XmlDocument Doc)
        {
            ListView list = new ListView();
            list.Dock = DockStyle.Fill;
            list.View = View.Details;
            list.FullRowSelect = true;
            list.Columns.Add("Locale", 120);
            list.Columns.Add("Id", 80);
            list.Columns.Add("Text", 360);
            foreach (XmlNode locale in Doc.SelectNodes("/Localization/Locale"))
            {
                string name = locale.Attributes["Name"] == null ? "" : locale.Attributes["Name"].Value;
                foreach (XmlNode text in locale.SelectNodes("Text"))
                {
                    string id = text.Attributes["Id"] == null ? "" : text.Attributes["Id"].Value;
                    list.Items.Add(new ListViewItem(new string[] { name, id, text.InnerText }));
                }
            }

            Form form = new Form();
            form.Text = "XMLocalize - " + FileName;
            form.ClientSize = new System.Drawing.Size(600, 400);
            form.StartPosition = FormStartPosition.CenterScreen;
            form.Controls.Add(list);
            return form;
        }
    }
}
