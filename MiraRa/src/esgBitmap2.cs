/*
 * Shows an image stretched over the rotatable rectangle that the base class manages, with an alpha
 * value applied when drawing. Copying, flipping and XML save/load each run the base rectangle's
 * version first and then handle the image and alpha. When no image is loaded, Draw falls back to
 * the base rectangle drawing.
 */
using MiraRa.Geometry;
using System.Xml;
using SYTAREX.Services;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;


namespace MiraRa
{
	/// <summary>
	/// Bitmap as parallelogram
	/// </summary>
	internal class esgBitmap2 : esgRectangle2
	{

		/// <summary>
		/// Only values above 1 take the color-matrix drawing path, so 0 and 1 both draw the image
		/// plainly.
		/// </summary>
		public int Alpha = 0;
		public CompressedImage Bitmap = new CompressedImage();
		
	
		//Overridable
		public override string GeometryTypeName
		{
			get
			{
				return "Bitmap2";
			}
		}


		public esgBitmap2()
		{
			this.CanRayTrace = false;
		}
		public esgBitmap2(double StartX, double StartY, double EndX, double EndY)
		:	base(StartX, StartY, EndX, EndY)
		{
			this.CanRayTrace = false;
		}
		public esgBitmap2(esgPoint Start, esgPoint End)
		:	base(Start, End)
		{
			this.CanRayTrace = false;
		}
		public override esgGraphic Clone()
		{
			esgBitmap2 M = new esgBitmap2();
			M.Copy(this);
			return M;
		}
		public void Copy(esgBitmap2 Source)
		{
			base.Copy(Source);
			this.Bitmap = Source.Bitmap.Clone();
			this.Alpha = Source.Alpha;
		}
		public override void FlipH(esgPoint Center)
		{
			base.FlipH(Center);
			this.Bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
			this.Invalidate();
		}
		public override void FlipV(esgPoint Center)
		{
			base.FlipV(Center);
			this.Bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
			this.Invalidate();
		}

		public override esgLine[] Lines()
		{
			// An empty array means this shape contributes no line segments to callers that collect
			// lines.
			esgLine[] L = new esgLine[0];
			return L;
		}
		public bool PickPicture()
		{
			try
			{
				OpenFileDialog Dialog = new OpenFileDialog();
				Dialog.Title = "Select Image";
				Dialog.Filter = "All Supported|*.jpg;*.gif;*.bmp;*.png|JPEG (*.jpg)|*.jpg|GIF (*.gif)|*.gif|BMP (*.bmp)|*.bmp|PNG (*.png)|*.png";
				// Cancelling returns false and leaves the current image untouched.
				if (Dialog.ShowDialog() == DialogResult.Cancel)
				{
					return false;
				}
				this.Bitmap.LoadFromFile(Dialog.FileName);
				if (this.Bitmap == null) return false;
				return true;
			}
			catch
			{
				return false;
			}

		}
		public override void XMLNodeSave(XmlElement Node)
		{
			base.XMLNodeSave(Node);
			// The image is stored as Base64 text so it round-trips through the XML attribute that
			// XMLNodeLoad reads back; a missing Alpha loads as 0.
			sytarexXML.AddAttribute(Node, "Bitmap", this.Bitmap.Base64);
			sytarexXML.AddAttribute(Node, "Alpha", this.Alpha);
		}
		public override void XMLNodeLoad(XmlElement Node)
		{
			base.XMLNodeLoad(Node);
			this.Bitmap.Base64 = sytarexXML.GetAttribute(Node, "Bitmap");
			this.Alpha = sytarexXML.GetAttributeInt(Node, "Alpha", 0);
		}
		public override void Draw(RenderSurface Surface, System.Drawing.Graphics dc)
		{
			Image I = this.Bitmap.Image;
			if (I == null)
			{
				base.Draw(Surface, dc);
				return;
			}
			// The saved matrix is restored at the end so later drawing on dc is not left
			// translated and rotated.
			System.Drawing.Drawing2D.Matrix OldMatrix = dc.Transform;
			PointF T = Surface.TransWorldToView(this.TopLeft);
			float X = (float)Surface.TransWorldToView(this.Width);
			float Y = (float)Surface.TransWorldToView(this.Height);

			// The view-space top-left corner becomes the origin and the axes turn by the negated
			// Angle, so drawing at (0,0) with view-sized width and height fills the rotated
			// rectangle.
			dc.TranslateTransform(T.X, T.Y);
			dc.RotateTransform((float)-this.Angle);
			if (this.Alpha > 1)
			{
				ImageAttributes ImgAttr = new ImageAttributes();
				ColorMatrix ClrMatrix = new ColorMatrix();
				// Matrix33 scales the alpha channel, so Alpha 2 doubles each pixel's alpha.
				ClrMatrix.Matrix33 = this.Alpha;
				ImgAttr.SetColorMatrix(ClrMatrix);
				// Sizes are truncated to whole pixels here, so 120.7 becomes 120.
				System.Drawing.Rectangle DestRect = new Rectangle(0, 0, (int)X, (int)Y);
				dc.DrawImage(I, DestRect, 0, 0, I.Width, I.Height, GraphicsUnit.Pixel, ImgAttr);
			}
			else
			{
				dc.DrawImage(I, 0, 0, X, Y);
			}
			dc.ResetTransform();
			dc.Transform = OldMatrix;
		}
		protected override void CreateInteractiveRegion(RenderSurface Surface)
		{
			this.AreaPath = new GraphicsPath();
			this.AreaPath.AddPolygon(this.DrawPath(Surface));

			this.AreaRegion = new System.Drawing.Region(this.AreaPath);
		}
		public override bool IsGeometryDuplicate(esgGraphic Compare)
		{
			// A shape of another type never counts as a duplicate, even with matching geometry.
			if (!(Compare is esgBitmap2)) return false;
			return base.IsGeometryDuplicate(Compare);
		}

	}

}
