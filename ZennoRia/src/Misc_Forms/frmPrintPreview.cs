using System.Windows.Forms;

namespace ZennoRia.Misc_Forms
{
    /// <summary>
    /// The print preview of the drawing: the pages of Document, with zoom, page and print
    /// buttons.
    /// </summary>
    public class frmPrintPreview : PrintPreviewDialog
    {
    }
}
