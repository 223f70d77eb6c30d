/*
 * Interactive tool that places a text box with two left clicks at opposite corners. The box is
 * added to the current layer when the tool starts. After the first click its end corner follows
 * the cursor with a readout. The second click finalizes the box and opens text editing on the
 * surface; stopping earlier removes it.
 */
using MiraRa.Geometry;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MiraRa
{
    class esgToolDrawText : esgTool
    {
        bool _blnMouseDown;
        int intPoints = 0;
        esgTextBox theTextBox;

        public override Cursor ToolCursor()
        {
            return new Cursor(this.GetType(), "Cursors.curDrawText.cur");
        }

        public override void Init(RenderSurface Surface)
        {
            base.Init(Surface);

            Surface.ClearSelection();
            intPoints = 0;
            _blnMouseDown = false;

            theTextBox = new esgTextBox();
            // Unlike the line and arc tools, the box is not put into edit mode while it is being
            // placed.
            theTextBox.InEdit = false;

            Surface.Redlines.CurrentLayer.Add(theTextBox);

            Surface.RaisePrompt("Select the start point of the text box.");
        }

        public override void Stop(RenderSurface Surface)
        {
            if (!_blnComplete)
            {
                Surface.Redlines.CurrentLayer.Remove(theTextBox);
                theTextBox = null;
            }
        }

        public override void OnMouseDown(RenderSurface Surface, ToolEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            _blnMouseDown = true;
        }

        public override void OnMouseMove(RenderSurface Surface, ToolEventArgs e)
        {
            if (intPoints == 1)
            {
                theTextBox.End = e.Snap;
                Surface.ToolTipText(theTextBox.Readout(Surface));
            }
        }

        public override void OnMouseUp(RenderSurface Surface, ToolEventArgs e)
        {
            if (!_blnMouseDown)
                return;

            _blnMouseDown = false;
            intPoints++;

            if (intPoints == 1)
            {
                theTextBox.Start = e.Snap;
                theTextBox.End = e.Snap;
                Surface.RaisePrompt("Select the end point of the text box.");
                return;
            }

            // Clicks after the second do nothing here.
            if (intPoints == 2)
            {
                Finalize(Surface);

                // After finalizing, the box gets a pen with an empty color and is normalized
                // before EditRedlineText hands it over for typing.
                theTextBox.LineStyle = new System.Drawing.Pen(System.Drawing.Color.Empty);
                theTextBox.Selected = true;
                theTextBox.InEdit = false;

                theTextBox.Normalize();

                Surface.EditRedlineText(theTextBox);
            }
        }

        public override esgPoint LastPoint()
        {
            // Returns the start corner only while the opposite corner is still pending.
            if (intPoints == 1)
                return theTextBox.Start;

            return esgPoint.EmptyPoint;
        }
    }
}
