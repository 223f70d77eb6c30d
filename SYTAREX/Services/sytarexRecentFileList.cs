using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SYTAREX.Services
{
    /// <summary>
    /// The most recently used files, newest first, kept in the "RecentFiles" setting and shown as
    /// the items of a menu item. Picking one raises OpenRecentFile with its file.
    /// </summary>
    public class sytarexRecentFileList
    {
        public delegate void OpenRecentFileHandler(string FileName);

        /// <summary>Raised with the file of the item picked.</summary>
        public event OpenRecentFileHandler OpenRecentFile;

        /// <summary>The number of files kept; older ones drop off the end.</summary>
        private const int MAX_FILES = 8;

        private ToolStripMenuItem _menu;
        private List<string> _files = new List<string>();

        public sytarexRecentFileList(ToolStripMenuItem Menu)
        {
            _menu = Menu;
            foreach (string file in sytarexRegistry.AppSetting.Load("RecentFiles").Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (_files.Count < MAX_FILES) _files.Add(file);
            }
            FillMenu();
        }

        /// <summary>Puts the file at the top of the list (moving it there when it is already listed) and saves the list.</summary>
        public void AddFile(string FileName)
        {
            _files.RemoveAll(f => string.Equals(f, FileName, StringComparison.OrdinalIgnoreCase));
            _files.Insert(0, FileName);
            if (_files.Count > MAX_FILES) _files.RemoveRange(MAX_FILES, _files.Count - MAX_FILES);
            sytarexRegistry.AppSetting.Save("RecentFiles", string.Join("|", _files.ToArray()));
            FillMenu();
        }

        private void FillMenu()
        {
            _menu.DropDownItems.Clear();
            foreach (string file in _files)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(file);
                item.Tag = file;
                item.Click += Item_Click;
                _menu.DropDownItems.Add(item);
            }
            _menu.Enabled = _files.Count > 0;
        }

        private void Item_Click(object sender, EventArgs e)
        {
            if (OpenRecentFile != null) OpenRecentFile((string)((ToolStripItem)sender).Tag);
        }
    }
}
