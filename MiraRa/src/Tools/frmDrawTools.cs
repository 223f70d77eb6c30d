using System.Drawing;
using System.Windows.Forms;

namespace MiraRa.Tools
{
    /// <summary>
    /// Drawing tools dialog: the style that new graphics take (the surface's
    /// DefaultGraphicProperties), edited on a copy and written back on OK.
    /// </summary>
    public class frmDrawTools : Form
    {
        private PropertyGrid properties;
        private RenderSurface _surface;
        private esgGraphic _edit;

        public frmDrawTools()
        {
            properties = new PropertyGrid();
            properties.Dock = DockStyle.Fill;
            properties.ToolbarVisible = false;

            Controls.Add(properties);
            Button cmdOK = AddOKCancel(this);
            cmdOK.Click += delegate { _surface.DefaultGraphicProperties = _edit; };
            AcceptButton = cmdOK;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(300, 400);
            Text = "Drawing Tools";
        }

        /// <summary>
        /// Docks OK and Cancel buttons along the bottom of Dialog (Cancel as its CancelButton)
        /// and returns the OK button.
        /// </summary>
        internal static Button AddOKCancel(Form Dialog)
        {
            Button cmdOK = new Button();
            cmdOK.Text = "OK";
            cmdOK.DialogResult = DialogResult.OK;
            Button cmdCancel = new Button();
            cmdCancel.Text = "Cancel";
            cmdCancel.DialogResult = DialogResult.Cancel;
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 34;
            buttons.Controls.Add(cmdCancel);
            buttons.Controls.Add(cmdOK);
            Dialog.Controls.Add(buttons);
            Dialog.CancelButton = cmdCancel;
            return cmdOK;
        }

        /// <summary>
        /// Loads the surface's default graphic properties; a copy is edited, so Cancel leaves them.
        /// </summary>
        public void LoadProperties(RenderSurface Surface)
        {
            _surface = Surface;
            _edit = Surface.DefaultGraphicProperties.Clone() ?? Surface.DefaultGraphicProperties;
            properties.SelectedObject = _edit;
        }
    }
}
