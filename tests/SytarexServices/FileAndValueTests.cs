/*
 * Checks the services' XML attribute extensions, path splitting, lenient number parsing, the HTML
 * report writer and the recent-file list. The XML test writes typed attributes, reloads the text
 * into a new document, reads each value back with its typed getter and then checks the defaults.
 * The recent-file test keeps the RecentFiles application setting and restores it at the end,
 * because the list is loaded from and saved to that setting.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using SYTAREX.Services;
using Xunit;

namespace Tests.SytarexServices
{
    public class FileAndValueTests
    {
        [Fact]
        public void XmlAttributesRoundTripAndDefaultWhenMissing()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement node = doc.AddElement("Probe");
            node.AddAttribute("Angle", 45.5f);
            node.AddAttribute("Velocity", 3240.25);
            node.AddAttribute("Count", 16);
            node.AddAttribute("Visible", true);
            node.AddAttribute("FillColor", Color.FromArgb(128, 10, 20, 30));
            node.AddAttribute("Size", new SizeF(1.5f, 2.25f));
            node.AddAttribute("Name", "PA1");

            XmlDocument read = new XmlDocument();
            // Reloading from OuterXml means every value is read back from its string form, not
            // from the objects that were written.
            read.LoadXml(doc.OuterXml);
            XmlNode probe = read.FindNode("Probe");
            Assert.Equal(45.5f, probe.GetAttributeFloat("Angle"));
            Assert.Equal(3240.25, probe.GetAttributeDouble("Velocity"));
            Assert.Equal(16, probe.GetAttributeInt("Count"));
            Assert.True(probe.GetAttributeBool("Visible"));
            Assert.Equal(Color.FromArgb(128, 10, 20, 30).ToArgb(), probe.GetAttributeColor("FillColor").ToArgb());
            Assert.Equal(new SizeF(1.5f, 2.25f), probe.GetAttributeSizeF("Size"));
            Assert.Equal("PA1", probe.GetAttribute("Name"));

            Assert.Equal(7f, probe.GetAttributeFloat("Missing", 7f));
            // A default is returned both for a missing attribute and for a value that does not
            // parse: Name holds PA1, so reading it as an int gives 3.
            Assert.Equal(3, probe.GetAttributeInt("Name", 3));
            Assert.True(probe.GetAttributeBool("Missing", true));
            Assert.Equal("none", probe.GetAttribute("Missing", "none"));
        }

        /// <summary>
        /// Backslash and slash both count as separators. The path keeps its trailing separator, and
        /// a bare name gives an empty path.
        /// </summary>
        [Theory]
        [InlineData(@"C:\Program Files\ZennoRia\ZennoRia.exe", @"C:\Program Files\ZennoRia\", "ZennoRia.exe")]
        [InlineData("/opt/zennoria/ZennoRia.exe", "/opt/zennoria/", "ZennoRia.exe")]
        [InlineData("report.htm", "", "report.htm")]
        public void FileSpecSplitsAtTheLastSeparator(string FileSpec, string Path, string FullName)
        {
            Assert.Equal(Path, sytarexFileSpec.ExtractPath(FileSpec));
            Assert.Equal(FullName, sytarexFileSpec.ExtractFullName(FileSpec));
        }

        /// <summary>
        /// Text that is not a number, including the empty string, is read as 0.
        /// </summary>
        [Theory]
        [InlineData("1480.5", 1480.5f)]
        [InlineData("-3", -3f)]
        [InlineData("abc", 0f)]
        [InlineData("", 0f)]
        public void TypedTextIsReadAsNumberOrZero(string Text, float Expected)
        {
            Assert.Equal(Expected, SafeDataCaster.ToFloat(Text));
        }

        [Fact]
        public void HtmlWriterBuildsTheReportDocument()
        {
            // The calls of ReportService.BuildObjectTable and ReportPreview.BuildReport.
            sytarexHTML table = new sytarexHTML();
            table.H3("Piece");
            table.Table();
            table.TableRow();
            table.TableCell("Thickness");
            table.TableCell("[[Thickness]]");
            table.TableRow_();
            table.Table_();

            sytarexHTML html = new sytarexHTML();
            // The first argument becomes the title and the second becomes the CSS; the expected
            // output puts them in the head's title and style elements.
            html.HTMLStart("", "td { color: red; }");
            html.WriteLine(table.ToString());
            html.WriteLine("<p>[[WorkspaceFileName]]</p>");
            // One placeholder is replaced through the Text property and the other through Replace;
            // both must be gone in the saved file.
            html.Text = html.Text.Replace("[[Thickness]]", "12.7");
            html.Replace("[[WorkspaceFileName]]", "weld.ebwk");
            html.HTMLEnd();
            string file = Path.GetTempFileName();
            html.Save(file);

            // Line breaks are removed before the comparison, so the writer's line endings do not
            // matter.
            string text = Collapse(File.ReadAllText(file));
            File.Delete(file);
            Assert.Equal("<html><head><title></title><style type=\"text/css\">td { color: red; }</style></head><body>"
                + "<h3>Piece</h3><table><tr><td>Thickness</td><td>12.7</td></tr></table>"
                + "<p>weld.ebwk</p></body></html>", text);
        }

        private static string Collapse(string Text)
        {
            return Text.Replace("\r", "").Replace("\n", "");
        }

        [Fact]
        public void RecentFilesKeepNewestFirstAndAtMostEight()
        {
            // The setting is kept and then cleared, so the list starts empty and the menu starts
            // disabled. It is written back at the end.
            string recentFiles = sytarexRegistry.AppSetting.Load("RecentFiles");
            sytarexRegistry.AppSetting.Save("RecentFiles", "");
            ToolStripMenuItem menu = new ToolStripMenuItem("$1143 Recent Files");
            sytarexRecentFileList list = new sytarexRecentFileList(menu);
            Assert.False(menu.Enabled);

            // Ten files are added, then 5 again in different case. The duplicate is matched
            // regardless of case and moves to the top with its new spelling. The list is cut to
            // eight, which drops 1 and 2 and leaves 5, 10, 9, 8, 7, 6, 4, 3.
            for (int i = 1; i <= 10; i++) list.AddFile(@"C:\Work\" + i + ".ebwk");
            list.AddFile(@"C:\WORK\5.ebwk");

            Assert.Equal(8, menu.DropDownItems.Count);
            Assert.Equal(@"C:\WORK\5.ebwk", menu.DropDownItems[0].Text);
            Assert.Equal(@"C:\Work\10.ebwk", menu.DropDownItems[1].Text);
            Assert.Equal(@"C:\Work\3.ebwk", menu.DropDownItems[7].Text);

            // The list comes back from the settings, and picking an item opens its file.
            ToolStripMenuItem again = new ToolStripMenuItem();
            // A second list over a new menu item reads the saved setting and shows the same eight
            // entries. Clicking an entry raises OpenRecentFile with its path.
            sytarexRecentFileList reloaded = new sytarexRecentFileList(again);
            string opened = null;
            reloaded.OpenRecentFile += delegate (string FileName) { opened = FileName; };
            again.DropDownItems[1].PerformClick();
            Assert.Equal(@"C:\Work\10.ebwk", opened);
            Assert.Equal(8, again.DropDownItems.Count);
            sytarexRegistry.AppSetting.Save("RecentFiles", recentFiles);
        }
    }
}
