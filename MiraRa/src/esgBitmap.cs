/*
 * Represents a placed raster image as a rectangle graphic. The rectangle's corners give where the
 * picture is drawn, and a CompressedImage holds the pixels. An image enters through a file dialog
 * or from a Base64 XML attribute, and it is saved back the same way along with Alpha. Drawing maps
 * the corners to view space and stretches the image into that box, or hatches the box when there
 * is no image. Flips and handle drags first change the base rectangle, then keep the picture in
 * step, and then call Invalidate.
 */
using MiraRa.Geometry;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml;

namespace MiraRa
{
    internal class esgBitmap : esgRectangle
    {
        /// <summary>
        /// When Alpha is above 1, Draw uses a color matrix whose alpha element is set to this
        /// value; at 0 or 1 the image is drawn directly.
        /// </summary>
        public int Alpha = 0;
        public CompressedImage Bitmap = new CompressedImage();

        public esgBitmap()
        {
            CanRayTrace = false;
        }

        public esgBitmap(double StartX, double StartY, double EndX, double EndY)
            : base(StartX, StartY, EndX, EndY)
        {
            CanRayTrace = false;
        }

        public esgBitmap(esgPoint Start, esgPoint End)
            : base(Start, End)
        {
            CanRayTrace = false;
        }

        public override string GeometryTypeName
        {
            get { return "Bitmap"; }
        }

        public override esgGraphic Clone()
        {
            esgBitmap theClone = new esgBitmap();
            theClone.Copy(this);
            return theClone;
        }

        /// <summary>
        /// Copies the base rectangle first. It then takes the source's image through its Clone
        /// method instead of sharing the reference, and copies Alpha.
        /// </summary>
        public void Copy(esgBitmap Source)
        {
            base.Copy(Source);
            Bitmap = Source.Bitmap.Clone();
            Alpha = Source.Alpha;
        }

        public override void FlipH(esgPoint Center)
        {
            base.FlipH(Center);
            Bitmap.RotateFlip(RotateFlipType.RotateNoneFlipX);
            Invalidate();
        }

        public override void FlipV(esgPoint Center)
        {
            base.FlipV(Center);
            // Rotating 180 degrees and then flipping horizontally equals a vertical flip, so the
            // image mirrors top to bottom along with the rectangle.
            Bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
            Invalidate();
        }

        /// <summary>
        /// override to eliminate snaps
        /// </summary>
        /// <returns></returns>
        public override esgLine[] Lines()
        {
            return new esgLine[0];
        }

        public bool PickPicture()
        {
            // Any exception from the dialog or the load is caught and returned as false.
            // Cancelling also returns false and leaves the current image in place.
            try
            {
                OpenFileDialog OpenDlg = new OpenFileDialog();
                OpenDlg.Title = "Select Image";
                OpenDlg.Filter = "All Supported|*.jpg;*.gif;*.bmp;*.png" +
                    "|JPEG (*.jpg)|*.jpg" +
                    "|GIF (*.gif)|*.gif" +
                    "|BMP (*.bmp)|*.bmp" +
                    "|PNG (*.png)|*.png";

                DialogResult result = OpenDlg.ShowDialog();

                if (result == DialogResult.Cancel)
                    return false;

                this.Bitmap.LoadFromFile(OpenDlg.FileName);
                if (this.Bitmap == null)
                    return false;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override bool PointInInteractiveRegion(esgPoint PointView, RenderSurface Surface)
        {
            // The test runs in world coordinates, where Top is the larger Y and Bottom the
            // smaller, so the view point is converted first.
            PointView = Surface.TransViewToWorld((PointF)PointView);
            return (PointView.X >= Left && PointView.X <= Right && PointView.Y <= Top && PointView.Y >= Bottom);
        }

        public override void XMLNodeSave(XmlElement Node)
        {
            base.XMLNodeSave(Node);
            // The pixels are stored as one Base64 attribute. XMLNodeLoad reads that same attribute
            // back and passes 0 as the default for Alpha.
            SYTAREX.Services.sytarexXML.AddAttribute(Node, "Bitmap", Bitmap.Base64);
            SYTAREX.Services.sytarexXML.AddAttribute(Node, "Alpha", Alpha);
        }

        public override void XMLNodeLoad(XmlElement Node)
        {
            base.XMLNodeLoad(Node);
            Bitmap.Base64 = SYTAREX.Services.sytarexXML.GetAttribute(Node, "Bitmap");
            Alpha = SYTAREX.Services.sytarexXML.GetAttributeInt(Node, "Alpha", 0);
        }

        public override void Draw(RenderSurface Surface, Graphics dc)
        {
            PointF S = (PointF)Surface.TransWorldToView(this.Start);
            PointF e = (PointF)Surface.TransWorldToView(this.End);

            Image image = Bitmap.Image;

            // Takes the smaller X and Y of the two view corners as the origin and the absolute
            // differences as the size, so the box is valid whichever way it was drawn. For
            // example, corners (50,80) and (10,20) give origin (10,20) and a size of 40 by 60.
            PointF p = new PointF();
            if (S.X < e.X) p.X = S.X;
            else p.X = e.X;
            if (S.Y < e.Y) p.Y = S.Y;
            else p.Y = e.Y;
            SizeF sz = new SizeF(Math.Abs(e.X - S.X), Math.Abs(e.Y - S.Y));

            if (image == null)
            {
                dc.FillRectangle(new HatchBrush(HatchStyle.OutlinedDiamond, Color.Black, Color.White), p.X, p.Y, sz.Width, sz.Height);
            }
            else if (Alpha > 1)
            {
                ImageAttributes attr = new ImageAttributes();
                ColorMatrix cm = new ColorMatrix();
                cm.Matrix33 = Alpha;
                attr.SetColorMatrix(cm);
                // This overload takes an integer rectangle, so the view box is truncated to whole
                // pixels. The whole source image is mapped into it.
                dc.DrawImage(image, new Rectangle((int)p.X, (int)p.Y, (int)sz.Width, (int)sz.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attr);
            }
            else
            {
                dc.DrawImage(image, p.X, p.Y, sz.Width, sz.Height);
            }
        }

        public override void MoveHandleTo(esgPoint point, int handleNumber)
        {
            esgPoint other = new esgPoint();
            esgPoint from = this.GetHandle(handleNumber);

            double Xscale = 1;
            double Yscale = 1;

            // Corner handles 1, 3, 5 and 7 scale around the opposite corner, using the larger of
            // the two ratios on both axes so the aspect ratio is kept. For example, a 10 by 20 box
            // dragged to 15 by 22 gives 1.5 and 1.1, and both become 1.5. Side handles scale one
            // axis by the distance ratio to the opposite side handle.
            switch (handleNumber)
            {
                case 1: //Top Left Corner
                    other = GetHandle(5); //Lower Right Corner
                    esgRectangle ORIG1 = new esgRectangle(other, from);
                    esgRectangle NEW1 = new esgRectangle(other, point);
                    Xscale = NEW1.Width / ORIG1.Width;
                    Yscale = NEW1.Height / ORIG1.Height;
                    if (Yscale < Xscale)
                        Yscale = Xscale;
                    else
                        Xscale = Yscale;
                    break;
                case 2: //Top Middle
                    other = this.GetHandle(6); //Lower Middle
                    Yscale = other.Distance(point) / other.Distance(from);
                    break;
                case 3: //Top Right Corner
                    other = this.GetHandle(7); //Lower Left Corner
                    esgRectangle ORIG2 = new esgRectangle(other, from);
                    esgRectangle NEW2 = new esgRectangle(other, point);
                    Xscale = NEW2.Width / ORIG2.Width;
                    Yscale = NEW2.Height / ORIG2.Height;
                    if (Yscale < Xscale)
                        Yscale = Xscale;
                    else
                        Xscale = Yscale;
                    break;
                case 4: //Right Side
                    other = this.GetHandle(8); //Left Side
                    Xscale = other.Distance(point) / other.Distance(from);
                    break;
                case 5: //Lower Right Corner
                    other = this.GetHandle(1); //Upper Left Corner
                    esgRectangle ORIG4 = new esgRectangle(other, from);
                    esgRectangle NEW4 = new esgRectangle(other, point);
                    // A zero original width or height leaves that ratio at 1 before the larger
                    // ratio is taken.
                    if(ORIG4.Width > 0)  Xscale = NEW4.Width / ORIG4.Width;
                    if(ORIG4.Height > 0) Yscale = NEW4.Height / ORIG4.Height;
                    if (Yscale < Xscale)
                        Yscale = Xscale;
                    else
                        Xscale = Yscale;
                    break;
                case 6: //Lower Middle
                    other = this.GetHandle(2); //Top Middle
                    Yscale = other.Distance(point) / other.Distance(from);
                    break;
                case 7: //Lower Left Corner
                    other = this.GetHandle(3); //Upper Right Corner
                    esgRectangle ORIG7 = new esgRectangle(other, from);
                    esgRectangle NEW7 = new esgRectangle(other, point);
                    Xscale = NEW7.Width / ORIG7.Width;
                    Yscale = NEW7.Height / ORIG7.Height;
                    if (Yscale < Xscale)
                        Yscale = Xscale;
                    else
                        Xscale = Yscale;
                    break;
                case 8: //Left Side
                    other = this.GetHandle(4); //Right Side
                    Xscale = other.Distance(point) / other.Distance(from);
                    break;
                case 9: //Center
                    // Moves by the offset from the current centre handle to the pointer, and
                    // returns before any scaling.
                    other = point - GetHandle(9);
                    this.Move(other.X, other.Y);
                    Invalidate();
                    return;
            }

            this.Scale(other, Xscale, Yscale);
            Invalidate();
        }

        public override bool IsGeometryDuplicate(esgGraphic Compare)
        {
            // The type check stops a plain rectangle with the same bounds from counting as a
            // duplicate of a bitmap.
            if (!(Compare is esgBitmap)) return false;
            return base.IsGeometryDuplicate(Compare);
        }
    }
}
