using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SYTAREX.UI.Plastic
{
    /// <summary>
    /// The common part of the Plastic buttons: painted by the button itself, taking no focus, and
    /// keeping the hot (mouse over), pressed and Checked states their faces are drawn from.
    /// </summary>
    public abstract class PlasticButton : Button
    {
        /// <summary>The mouse is over the button.</summary>
        protected bool _hot;
        /// <summary>The left mouse button went down on the button and is not yet up.</summary>
        protected bool _pressed;
        private bool _checked;

        protected PlasticButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
                ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Selectable, false);
        }

        /// <summary>The checked (latched) state, drawn lit.</summary>
        [DefaultValue(false)]
        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; Invalidate(); }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            _hot = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            _hot = false;
            _pressed = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _pressed = true;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _pressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }
    }
}
