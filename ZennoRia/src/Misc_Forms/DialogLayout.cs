using System.Drawing;
using System.Windows.Forms;

namespace ZennoRia.Misc_Forms
{
    /// <summary>
    /// Builds what the small dialogs share: their buttons, the fixed dialog frame centred on the
    /// parent, and the notices that are a message with an OK button.
    /// </summary>
    internal static class DialogLayout
    {
        public static Button AddButton(Control Parent, string Caption, int Left, int Top, DialogResult Result)
        {
            Button button = new Button();
            button.Text = Caption;
            button.DialogResult = Result;
            button.Location = new Point(Left, Top);
            button.Size = new Size(75, 23);
            Parent.Controls.Add(button);
            return button;
        }

        /// <summary>Makes Form a fixed dialog named after its class, that OK accepts and Cancel closes.</summary>
        public static void SetupDialog(Form Form, string Caption, int Width, int Height, Button OK, Button Cancel)
        {
            Form.AcceptButton = OK;
            Form.CancelButton = Cancel;
            Form.Text = Caption;
            Form.Font = new Font("Tahoma", 8.25F);
            Form.FormBorderStyle = FormBorderStyle.FixedDialog;
            Form.MaximizeBox = false;
            Form.MinimizeBox = false;
            Form.ShowInTaskbar = false;
            Form.StartPosition = FormStartPosition.CenterParent;
            Form.ClientSize = new Size(Width, Height);
            Form.Name = Form.GetType().Name;
        }

        /// <summary>Makes Form a notice: Message above an OK button that closes it.</summary>
        public static void SetupNotice(Form Form, string Caption, string Message)
        {
            Label lblMessage = new Label();
            Form.SuspendLayout();
            lblMessage.Location = new Point(12, 12);
            lblMessage.Size = new Size(376, 76);
            lblMessage.Text = Message;
            Form.Controls.Add(lblMessage);
            Button cmdOK = AddButton(Form, "OK", 313, 96, DialogResult.OK);
            SetupDialog(Form, Caption, 400, 131, cmdOK, cmdOK);
            Form.ResumeLayout(false);
        }
    }
}
