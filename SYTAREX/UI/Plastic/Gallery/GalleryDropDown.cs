using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Services;

namespace SYTAREX.UI.Plastic.Gallery
{
    /// <summary>
    /// A drop-down list of gallery items, one under the other in the order they are added.
    /// Clicking an item closes the drop-down and raises ItemSelected with that item.
    /// </summary>
    public class GalleryDropDown : ToolStripDropDown
    {
        public delegate void ItemSelectedHandler(object Sender, GalleryItem Item);

        /// <summary>Raised when the user picks an item.</summary>
        public event ItemSelectedHandler ItemSelected;

        private readonly Panel _items;
        private readonly ToolStripControlHost _host;

        public GalleryDropDown()
        {
            _items = new Panel();
            _items.BackColor = Color.White;
            _items.Size = new Size(324, 2);
            _host = new ToolStripControlHost(_items);
            _host.AutoSize = false;
            _host.Margin = Padding.Empty;
            _host.Padding = Padding.Empty;
            // Top left, so the list stays in place while it grows past the host's old height.
            _host.ControlAlign = ContentAlignment.TopLeft;
            _host.Size = _items.Size;
            Padding = Padding.Empty;
            Items.Add(_host);
        }

        /// <summary>Adds an item under the others and returns it (to set its BackColor, say).</summary>
        public GalleryItem AddItem(string Code, string Caption, string Description, Image Image, bool Large)
        {
            GalleryItem item = new GalleryItem(Code, StaticLocalization.GetLocalizedString(Caption), StaticLocalization.GetLocalizedString(Description), Image, Large);
            item.Location = new Point(2, _items.Height);
            item.Click += Item_Click;
            _items.Controls.Add(item);
            _items.Height = item.Bottom + 2;
            _host.Size = _items.Size;
            return item;
        }

        private void Item_Click(object sender, System.EventArgs e)
        {
            // Closed as Escape closes it, which also lets go of the keyboard (Mono keeps it
            // on a drop-down closed otherwise); Close covers a framework where Escape did not.
            ProcessDialogKey(Keys.Escape);
            Close(ToolStripDropDownCloseReason.ItemClicked);
            ItemSelected?.Invoke(this, (GalleryItem)sender);
        }
    }
}
