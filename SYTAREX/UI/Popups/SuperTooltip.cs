using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SYTAREX.UI.Popups
{
    /// <summary>
    /// A tool tip that shows an image beside its text. Controls get the tip from this component;
    /// tool strip items (menus, strip buttons) get it as their own ToolTipText.
    /// </summary>
    public class SuperTooltip : ToolTip
    {
        private const int PAD = 4;
        private Dictionary<Control, Image> _images = new Dictionary<Control, Image>();

        public SuperTooltip()
        {
            Init();
        }

        public SuperTooltip(IContainer Container) : base(Container)
        {
            Init();
        }

        private void Init()
        {
            OwnerDraw = true;
            Popup += new PopupEventHandler(SuperTooltip_Popup);
            Draw += new DrawToolTipEventHandler(SuperTooltip_Draw);
        }

        /// <summary>Time in milliseconds the tip stays up.</summary>
        [DefaultValue(5000)]
        public int ShowDelay
        {
            get { return AutoPopDelay; }
            set { AutoPopDelay = value; }
        }

        /// <summary>Sets the tip text of a control or tool strip item; the text is shown as given.</summary>
        public void SetToolTip(Component Component, string Caption)
        {
            if (Component is Control)
            {
                base.SetToolTip((Control)Component, Caption);
            }
            else if (Component is ToolStripItem)
            {
                ((ToolStripItem)Component).ToolTipText = Caption;
            }
        }

        /// <summary>Sets the image shown beside a control's tip text; null shows the text alone.</summary>
        public void SetToolTipImage(Component Component, Image Image)
        {
            Control control = Component as Control;
            if (control == null) return;
            if (Image == null)
            {
                _images.Remove(control);
            }
            else
            {
                _images[control] = Image;
            }
        }

        private Image GetImage(Control Control)
        {
            Image image;
            return Control != null && _images.TryGetValue(Control, out image) ? image : null;
        }

        private static Font TipFont
        {
            get { return SystemFonts.StatusFont ?? Control.DefaultFont; }
        }

        private void SuperTooltip_Popup(object sender, PopupEventArgs e)
        {
            Size text = TextRenderer.MeasureText(GetToolTip(e.AssociatedControl), TipFont);
            Image image = GetImage(e.AssociatedControl);
            int width = text.Width + 2 * PAD;
            int height = text.Height + 2 * PAD;
            if (image != null)
            {
                width += image.Width + PAD;
                height = Math.Max(height, image.Height + 2 * PAD);
            }
            e.ToolTipSize = new Size(width, height);
        }

        private void SuperTooltip_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.DrawBorder();
            Image image = GetImage(e.AssociatedControl);
            Rectangle textBounds = Rectangle.Inflate(e.Bounds, -PAD, -PAD);
            if (image != null)
            {
                e.Graphics.DrawImage(image, PAD, PAD, image.Width, image.Height);
                textBounds.X += image.Width + PAD;
                textBounds.Width -= image.Width + PAD;
            }
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, TipFont, textBounds, SystemColors.InfoText,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
    }
}
