using System;
using System.ComponentModel;
using System.Windows.Forms;
using SYTAREX.UI.Plastic;

namespace ZennoRia.Controls.DropDown.PieceType
{
    /// <summary>
    /// The tool bar button that picks the piece type: it drops a menu of the types, the current
    /// one checked, and raises Changed when another is picked.
    /// </summary>
    public class PieceTypePicker : ToolButton
    {
        private PieceTypeEnum _pieceType = PieceTypeEnum.Plate;
        private ContextMenuStrip _menu;

        /// <summary>
        /// Raised when the user picks a type.
        /// </summary>
        public event EventHandler Changed;

        public PieceTypePicker()
        {
            _menu = new ContextMenuStrip();
            AddType("Plate", PieceTypeEnum.Plate);
            AddType("Pipe (ID/OD)", PieceTypeEnum.IDOD);
            AddType("Custom", PieceTypeEnum.Custom);
        }

        [DefaultValue(PieceTypeEnum.Plate)]
        public PieceTypeEnum PieceType
        {
            get { return _pieceType; }
            set
            {
                _pieceType = value;
                foreach (ToolStripMenuItem item in _menu.Items)
                    item.Checked = (PieceTypeEnum)item.Tag == value;
                Invalidate();
            }
        }

        private void AddType(string Caption, PieceTypeEnum Type)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(Caption);
            item.Tag = Type;
            item.Checked = Type == _pieceType;
            item.Click += Item_Click;
            _menu.Items.Add(item);
        }

        /// <summary>
        /// Drops the menu of piece types under the button.
        /// </summary>
        public override void ShowDropDown()
        {
            _menu.Show(this, new System.Drawing.Point(0, Height));
        }

        private void Item_Click(object sender, EventArgs e)
        {
            PieceTypeEnum picked = (PieceTypeEnum)((ToolStripMenuItem)sender).Tag;
            if (picked == _pieceType)
                return;
            PieceType = picked;
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }
}
