/*
 * Builds and shows a modal dialog for an exception, laying out every control by hand in the
 * constructor. The icon sits top-left, the message beside it and the OK button at the
 * bottom-right, with the details box filling the space between. Each position is derived from
 * controls placed earlier, and the anchors keep this arrangement when the dialog is resized.
 * ShowException is the only way to open it, because the constructor is private.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Dialogs
{
    /// <summary>The dialog that reports an exception: its message, and its details (type, inner exceptions, stack) below.</summary>
    public class ErrorMessage : Form
    {
        /// <summary>Padding between elements.</summary>
        private const int PAD = 12;

        private ErrorMessage(Exception Exception)
        {
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(520, 320);

            PictureBox icon = new PictureBox();
            icon.Image = SystemIcons.Error.ToBitmap();
            icon.Bounds = new Rectangle(new Point(PAD, PAD), icon.Image.Size);

            Label message = new Label();
            message.Text = Exception.Message;
            message.Location = new Point(icon.Right + PAD, PAD);
            // The message gets a fixed 48-pixel band, and the details box starts 12 pixels below
            // it.
            message.Size = new Size(ClientSize.Width - message.Left - PAD, 48);
            message.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            // The button is placed before the details box because the box's height is taken from
            // ok.Top. With the 320-high client and a 23-high button, ok.Top is 285.
            ok.Location = new Point(ClientSize.Width - ok.Width - PAD, ClientSize.Height - ok.Height - PAD);
            ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            TextBox details = new TextBox();
            details.Multiline = true;
            details.ReadOnly = true;
            details.ScrollBars = ScrollBars.Both;
            details.WordWrap = false;
            // Exception.ToString supplies the type, message, inner exceptions and stack trace.
            // Word wrap is off, so each line stays whole and scrolls sideways.
            details.Text = Exception.ToString();
            details.Location = new Point(PAD, message.Bottom + PAD);
            details.Size = new Size(ClientSize.Width - 2 * PAD, ok.Top - PAD - details.Top);
            details.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            Controls.AddRange(new Control[] { icon, message, details, ok });
            ActiveControl = ok;
            AcceptButton = ok;
            // OK is both the accept and the cancel button, so Enter and Escape each close the
            // dialog.
            CancelButton = ok;
        }

        /// <summary>Shows the exception modally.</summary>
        public static void ShowException(Exception Exception)
        {
            using (ErrorMessage frm = new ErrorMessage(Exception))
            {
                // The active form becomes the owner when there is one. The using block disposes
                // the form and its controls once the dialog closes.
                frm.ShowDialog(Form.ActiveForm);
            }
        }
    }
}
