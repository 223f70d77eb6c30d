/*
 * Paints a round dial and turns a left-button drag on it into an angle. Dial gives the largest
 * square centred in the padded client area. OnPaint and AngleAt both work from Dial, so the drawn
 * pointer and the angle under the mouse share one centre. A press starts the drag and sets Angle,
 * and each move updates it and repaints. The release puts the pointer back to 0 before
 * AngleChanged reports the picked value.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SYTAREX.UI.Graphite
{
    /// <summary>
    /// A dial to pick a rotation: the user presses on it and drags the pointer round (angles run
    /// clockwise from three o'clock, in whole degrees); on release AngleChanged reports the picked
    /// angle and the pointer returns to 0.
    /// </summary>
    public class RotationSelector : Control
    {
        public delegate void AngleChangedHandler(float Angle);

        /// <summary>Raised when the user releases the dial away from 0, with the picked angle.</summary>
        public event AngleChangedHandler AngleChanged;

        /// <summary>
        /// Code may set this too; such a change repaints the dial but raises no AngleChanged.
        /// </summary>
        private float _angle;
        /// <summary>
        /// This is true from an enabled left press until the release. It makes the pointer draw in
        /// the highlight colour.
        /// </summary>
        private bool _dragging;

        public RotationSelector()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            Size = new Size(45, 45);
        }

        /// <summary>The angle the pointer shows, in degrees clockwise.</summary>
        public float Angle
        {
            get { return _angle; }
            set { _angle = value; Invalidate(); }
        }

        private RectangleF Dial
        {
            get
            {
                // Subtracting 1 keeps the ellipse's right and bottom edges inside the control.
                Rectangle area = new Rectangle(Padding.Left, Padding.Top, ClientSize.Width - Padding.Horizontal - 1, ClientSize.Height - Padding.Vertical - 1);
                // Size is kept at least 1, even when the padding leaves no room.
                int size = Math.Max(1, Math.Min(area.Width, area.Height));
                // For example, the default 45 by 45 size with no padding gives a 44-pixel area and
                // a dial at (0, 0), 44 across.
                return new RectangleF(area.X + (area.Width - size) / 2f, area.Y + (area.Height - size) / 2f, size, size);
            }
        }

        private static PointF OnCircle(PointF Center, float Radius, double Degrees)
        {
            // Screen y grows downward, so rising degrees turn clockwise, and 90 points to six
            // o'clock.
            double radians = Degrees * Math.PI / 180;
            return new PointF(Center.X + (float)(Radius * Math.Cos(radians)), Center.Y + (float)(Radius * Math.Sin(radians)));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            RectangleF dial = Dial;
            PointF center = new PointF(dial.X + dial.Width / 2, dial.Y + dial.Height / 2);
            float radius = dial.Width / 2;

            g.FillEllipse(Enabled ? SystemBrushes.Window : SystemBrushes.Control, dial);
            g.DrawEllipse(SystemPens.ControlDark, dial);
            // Eight ticks, one every 45°, run from 80% of the radius out to the rim.
            for (int tick = 0; tick < 360; tick += 45)
                g.DrawLine(SystemPens.ControlDark, OnCircle(center, radius * 0.8f, tick), OnCircle(center, radius, tick));

            Color pointer = !Enabled ? SystemColors.GrayText : _dragging ? SystemColors.Highlight : SystemColors.ControlDarkDark;
            using (Pen pen = new Pen(pointer, 2))
                g.DrawLine(pen, OnCircle(center, radius * 0.45f, _angle), OnCircle(center, radius, _angle));

            Rectangle text = Rectangle.Round(dial);
            TextRenderer.DrawText(g, _angle.ToString("0") + "°", Font, text, Enabled ? ForeColor : SystemColors.GrayText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPadding);
        }

        /// <summary>The whole-degree angle from the dial's centre to a point, 0 to 359.</summary>
        private float AngleAt(Point Location)
        {
            RectangleF dial = Dial;
            // Atan2 gives -180 to 180 in screen coordinates. For a point straight above the centre
            // it gives -90, which becomes 270.
            double degrees = Math.Atan2(Location.Y - (dial.Y + dial.Height / 2), Location.X - (dial.X + dial.Width / 2)) * 180 / Math.PI;
            // Rounding comes before the wrap, so 359.6 rounds to 360 and wraps to 0.
            return (float)((Math.Round(degrees) + 360) % 360);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Enabled || e.Button != MouseButtons.Left) return;
            _dragging = true;
            // The press itself moves the pointer to the point under the mouse.
            Angle = AngleAt(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragging) Angle = AngleAt(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!_dragging) return;
            _dragging = false;
            float picked = _angle;
            // The angle is reset before the event is raised, so handlers see the dial back at 0. A
            // release at exactly 0 raises nothing.
            Angle = 0;
            if (picked != 0 && AngleChanged != null) AngleChanged(picked);
        }
    }
}
