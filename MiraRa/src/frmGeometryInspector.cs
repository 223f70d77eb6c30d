using System.Drawing;
using System.Windows.Forms;

namespace MiraRa
{
    /// <summary>
    /// Tool window listing the selected graphic's properties in a property grid. CADSurface keeps
    /// one instance and shows or hides it; edits come back through Properties.PropertyValueChanged.
    /// </summary>
    public class frmGeometryInspector : Form
    {
        public PropertyGrid Properties;

        public frmGeometryInspector()
        {
            Properties = new PropertyGrid();
            Properties.Dock = DockStyle.Fill;
            Properties.ToolbarVisible = false;
            Controls.Add(Properties);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(40, 40);
            Size = new Size(280, 420);
            Text = "Geometry Inspector";
        }

        /// <summary>
        /// Shows Graphic's properties, or an empty grid for null (no or several graphics selected).
        /// </summary>
        public void Select(esgGraphic Graphic)
        {
            Properties.SelectedObject = Graphic;
            Text = Graphic == null ? "Geometry Inspector" : "Geometry Inspector - " + Graphic.GeometryTypeName;
        }

        /// <summary>
        /// Closing by the user only hides the window, so the shared instance can be shown again.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
