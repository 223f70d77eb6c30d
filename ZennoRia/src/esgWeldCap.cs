/*
 * Shows a weld cap as an arc over a chord, with four drag handles: start, apex, end and chord
 * midpoint. Dragging only changes the X of the ends or the arc's height. Move does nothing, so the
 * cap can only shift sideways through the midpoint handle.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MiraRa;

namespace ZennoRia
{
    public class esgWeldCap : esgArc3pt
    {
        public esgWeldCap(double StartX, double StartY, double EndX, double EndY, double Height) :
            base(StartX, StartY, EndX, EndY, Height)
        {
        }

        /// <summary>
        /// Middle.Y is passed as the height argument; Middle.X is not used.
        /// </summary>
        public esgWeldCap(esgPoint Start, esgPoint Middle, esgPoint End) : base(Start, End, Middle.Y)
        {
        }

        public override int HandleCount
        {
            get
            {
                return 4;
            }
        }

        public esgPoint PointMove
        {
            get
            {
                esgLine NewLine = new esgLine(this.Start, this.End);
                return NewLine.Center;
            }
        }

        public override void Move(double deltaX, double deltaY)
        {
        }

        public override esgPoint GetHandle(int handleNumber)
        {
            if (handleNumber == 1)
            {
                return Start;
            }
            else if (handleNumber == 2)
            {
                esgLine NewLine = new esgLine(Start, End);
                double ProjAngle = 90.0;
                // The apex handle is the chord center projected by Height at 90 degrees, or at 270
                // when Start lies to the right of End.
                if (Start.X > End.X)
                    ProjAngle = 270.0;
                return NewLine.Center.Project(Height, ProjAngle);
            }
            else if (handleNumber == 3)
            {
                return End;
            }
            else
            {
                return PointMove;
            }
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            if (handleNumber == 1 || handleNumber == 3)
                return Cursors.SizeWE;
            else if (handleNumber == 2)
                return Cursors.SizeNS;
            else
                return Cursors.SizeWE;
        }

        public override void MoveHandleTo(esgPoint point, int handleNumber)
        {
            if (handleNumber == 1)
            {
                Start.X = point.X;                
            }
            else if (handleNumber == 2)
            {
                // The height becomes the distance from the drag point to the chord midpoint, with
                // a minimum of 0.01.
                this.Height = point.Distance(PointMove);
                if (this.Height < 0.01)
                    this.Height = 0.01f;
            }
            else if (handleNumber == 3)
            {
                End.X = point.X;
            }
            else if (handleNumber == 4)
            {

                // Both ends shift by the midpoint's X offset. For example, dragging a midpoint at
                // X 5 to X 8 moves each end by 3.
                double DeltaX = point.X - PointMove.X;
                Start.X += DeltaX;
                End.X += DeltaX;
            }
            Invalidate();
        }
    }
}
