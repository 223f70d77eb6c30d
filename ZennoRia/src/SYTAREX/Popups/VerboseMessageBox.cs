using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.Popups
{
    /// <summary>
    /// Verbose Message Box
    /// </summary>
    public static class VerboseMessageBox
    {
        /// <summary>
        ///     Padding between elements
        /// </summary>
        private const int PAD = 12;


        /// <summary>
        ///         Show a message with an OK button and an optional No button.
        /// </summary>
        /// <param name="Message">The message to display.</param>
        /// <param name="Caption">The window caption; null uses the product name.</param>
        /// <param name="Icon">The icon to display.</param>
        /// <param name="OKText">The OK-button's caption.</param>
        /// <param name="NoText">The No-button's caption; null hides the button.</param>
        /// <returns>The dialog result of the button pressed.</returns>
        public static DialogResult Show(string Message, string Caption, MessageBoxIcon Icon, string OKText, string NoText)
        {
            // Passes false so only OK and, when NoText is set, No are shown.
            return Show(Message, Caption, Icon, OKText, NoText, false);
        }

        /// <summary>
        ///         Show a message with an OK button and an optional Cancel button.
        /// </summary>
        /// <param name="Message">The message to display.</param>
        /// <param name="Caption">The window caption; null uses the product name.</param>
        /// <param name="Icon">The icon to display.</param>
        /// <param name="OKText">The OK-button's caption.</param>
        /// <param name="ShowCancel">Whether to show the Cancel button.</param>
        /// <returns>The dialog result of the button pressed.</returns>
        public static DialogResult Show(string Message, string Caption, MessageBoxIcon Icon, string OKText, bool ShowCancel)
        {
            // Passes null for NoText so the No button stays hidden.
            return Show(Message, Caption, Icon, OKText, null, ShowCancel);
        }
        /// <summary>
        ///         Show a message without icon, using the product name as caption.
        /// </summary>
        /// <param name="Message">The message to display.</param>
        /// <param name="OKText">The OK-button's caption.</param>
        /// <param name="NoText">The No-button's caption; null hides the button.</param>
        /// <param name="ShowCancel">Whether to show the Cancel button.</param>
        /// <returns>The dialog result of the button pressed.</returns>
        public static DialogResult Show(string Message, string OKText, string NoText, bool ShowCancel)
        {
            return Show(Message, null, MessageBoxIcon.None, OKText, NoText, ShowCancel);
        }

        /// <summary>
        ///         Show a message with OK, optional No and optional Cancel buttons.
        /// </summary>
        /// <param name="Message">The message to display.</param>
        /// <param name="Caption">The window caption; null uses the product name.</param>
        /// <param name="Icon">The icon to display.</param>
        /// <param name="OKText">The OK-button's caption; null uses "OK".</param>
        /// <param name="NoText">The No-button's caption; null hides the button.</param>
        /// <param name="ShowCancel">Whether to show the Cancel button.</param>
        /// <returns>The dialog result of the button pressed.</returns>
        public static DialogResult Show(string Message, string Caption, MessageBoxIcon Icon, string OKText, string NoText, bool ShowCancel)
        {
            // All overloads end here; the form is built, shown modally and disposed on each call.
            frmMessageBox frm = new frmMessageBox();

            // Set the form's caption: Either use the supplied string or fall back to application name (if that exists).
            if (Caption == null)
            {
                frm.Text = Application.ProductName;
            }
            else
            {
                frm.Text = Caption;
            }

            // Put the message into the message label. Since it is word-wrapped, the form will
            // re-size automatically depending on the area we allow the label to be.

            frm.lblMessage.Text = Message;

            // Set the text for the OK button - or put it to its default text.
            if (OKText == null)
            {
                frm.cmdOK.Text = "OK";
            }
            else
            {
                frm.cmdOK.Text = OKText;
            }

            // A hidden No button still gets empty text so a designer caption never shows through.
            if (NoText == null)
            {
                frm.cmdNo.Visible = false;
                frm.cmdNo.Text = "";
            }
            else
            {
                frm.cmdNo.Text = NoText;
                // Escape maps to No; if ShowCancel is also set, Cancel takes over Escape below.
                frm.CancelButton = frm.cmdNo;
            }

            // Center the 'only' button, if there are no more buttons visible
            if (NoText == null && !ShowCancel)
            {
                // With OK alone, it is centred: a 400-wide client area and 75-wide button give
                // Left = 200 - 37 = 163.
                frm.cmdOK.Left = frm.ClientSize.Width / 2 - frm.cmdOK.Width / 2;
            }
            else
            {
                // Otherwise OK sits at the right edge with PAD space, and Cancel is placed to its
                // left.
                frm.cmdOK.Left = frm.ClientSize.Width - frm.cmdOK.Width - PAD;
            }

            if (ShowCancel)
            {
                frm.cmdCancel.Visible = true;
                // Cancel uses a fixed 6-pixel gap rather than PAD, and depends on cmdOK.Left being
                // set first.
                frm.cmdCancel.Left = frm.cmdOK.Left - frm.cmdCancel.Width - 6;
                frm.CancelButton = frm.cmdCancel;
            }
            // Without an icon the label moves left to take the icon's space.
            if (Icon == MessageBoxIcon.None)
            {
                frm.imgIcon.Visible = false;
                frm.lblMessage.Left = PAD;
            }
            else
            {
                // AutoSize lets the picture box fit the bitmap so imgIcon.Right is valid for the
                // label offset below.
                frm.imgIcon.AutoSize = true;
                if (Icon == MessageBoxIcon.Question)
                {
                    frm.imgIcon.Image = System.Drawing.SystemIcons.Question.ToBitmap();
                }
                else if (Icon == MessageBoxIcon.Information)
                {
                    frm.imgIcon.Image = System.Drawing.SystemIcons.Asterisk.ToBitmap();
                }
                else if (Icon == MessageBoxIcon.Stop)
                {
                    frm.imgIcon.Image = System.Drawing.SystemIcons.Error.ToBitmap();
                }
                else if (Icon == MessageBoxIcon.Warning)
                {
                    frm.imgIcon.Image = System.Drawing.SystemIcons.Exclamation.ToBitmap();
                }
                // For icon values not listed above no image is set, but the label is still shifted
                // past the icon box.
                frm.lblMessage.Left = frm.imgIcon.Right + PAD;
            }
            // The label width fills the rest of the client area less a 24-pixel right margin; the
            // wrapped text then sets the form height.
            frm.lblMessage.Width = frm.ClientSize.Width - frm.lblMessage.Left - 24;


            // Everything's set up. OK to show the form.

            DialogResult rc = frm.ShowDialog(Form.ActiveForm);
            // Cleanup ...
            frm.Dispose();

            return rc;
        }


    }
}
