/*
 * Draws a compact toolbar-style button for one phased-array beamset and gives the user a menu to
 * configure, show or hide, clone, delete or rename it. Assigning BeamsetPA fits the beamset to its
 * transducer and builds the properties form that matches its concrete type, wiring that form's
 * Update and ColorChanged events back into this control. Paint picks a background row from the
 * enabled and mouse state, then draws a colour swatch, an optional glyph, a visibility icon and
 * the beamset label. Host code listens to the Update, DeleteBeamset, CloneBeamset and
 * CaptionChanged events. Paint, the menu handlers and BeamCaption all read BeamsetPA, so it must
 * be set before the control is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Resources = ZennoRia.Properties.Resources;

namespace ZennoRia.PA
{
    public class BeamButton : UserControl
    {
        /// <summary>
        /// Gap in pixels between the glyph and the label. Paint adds it once when placing the
        /// label, while AutoSizeWidth adds it twice so the label also has room on its right.
        /// </summary>
        private const int PAD_GLYPH_CAPTION = 3;

        /// <summary>
        /// Paint multiplies each value by 20 to get the top of a row in the background strip, so
        /// Disabled = 4 reads from y = 80 rather than y = 60.
        /// </summary>
        private enum ImageStateEnum
        {
            Normal = 0,
            Hilight = 1,
            Pressed = 2,
            Disabled = 4
        }
        
        private string mstrCaption = "";
        
        /// <summary>
        /// Holds the one properties form owned by this button. It is replaced when a new beamset is
        /// assigned, and disposed on delete and on Dispose.
        /// </summary>
        private Form frmProperies = null;
        private PABeamset mBeamsetPA = null;

        private MouseButtons mMouseButtonPressed;
        // is the mouse down
        private bool mblnMouseDown;
        // is the mouse over the control
        private bool mblnMouseOver;
        
        private Bitmap mButtonGlyph;
        
        public BeamButton()
        {
            InitializeComponent();
            SYTAREX.UI.Services.StaticLocalization.LocalizeComponents(this.components);
            // Under Mono the context menu is outside the container: LocalizeControls finds it.
            SYTAREX.UI.Services.StaticLocalization.LocalizeControls(this);
            // The whole surface is repainted in Paint, so painting only in WM_PAINT into a double
            // buffer avoids flicker. ResizeRedraw repaints the button when auto-sizing changes its
            // width.
            SetStyle(ControlStyles.ResizeRedraw |
                ControlStyles.Selectable | ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,
                true);
        }

         [Category("Appearance"), Description("The image that will appear on the tool button.")]
        public Bitmap Image
        {
            get { return mButtonGlyph; }
            set
            {
                this.mButtonGlyph = value;
                Invalidate();
            }
        }
        
        [Category("Appearance"), Description("The caption that will appear on the tool button.")]
        public string Caption
        {
            get { return mstrCaption; }
            set
            {
                mstrCaption = value;
                // AutoSizeWidth measures the beamset's Label, not this string, so the recomputed
                // width follows the label.
                if (AutoSize) AutoSizeToolbutton();
                Invalidate();
            }
        }

        public PABeamset BeamsetPA
        {
            get { return mBeamsetPA; }
            set
            {
                mBeamsetPA = value;
                if (mBeamsetPA != null)
                    mBeamsetPA.FitToTransducer();
                if (frmProperies != null)
                {
                    frmProperies.Dispose();
                    frmProperies = null;
                } 
                // Only the six beamset types below get a form. For null or any other type
                // frmProperies stays null, and ShowPropertiesForm and HidePropertiesForm then
                // return early.
                if (BeamsetPA is PABeamsetLinear)
                {
                    frmBSLinear frmPropLinear = new frmBSLinear();
                    frmPropLinear.Beamset = (PABeamsetLinear)BeamsetPA;
                    // The form's Update is relayed through ParameterUpdate to this control's own
                    // Update event, and ColorChanged only repaints the swatch.
                    frmPropLinear.Update += new EventHandler(this.ParameterUpdate);
                    frmPropLinear.ColorChanged += new EventHandler(BeamColorChanged);
                    frmPropLinear.CopyBeamsetToSliders();
                    frmProperies = frmPropLinear;
                    // Keeps the form's read-only fields current whenever the beamset recalculates.
                    BeamsetPA.CalculatedValuesChanged +=
                        new BasicEventHandler(frmPropLinear.UpdateReadoutFields);
                }
                else if (BeamsetPA is PABeamsetSectorial)
                {
                    frmBSSectorial frmPropSectorial = new frmBSSectorial();
                    frmPropSectorial.Beamset = (PABeamsetSectorial)BeamsetPA;
                    frmPropSectorial.Update += new EventHandler(this.ParameterUpdate);
                    frmPropSectorial.ColorChanged += new EventHandler(BeamColorChanged);
                    frmPropSectorial.CopyBeamsetToSliders();
                    frmProperies = frmPropSectorial;
                    BeamsetPA.CalculatedValuesChanged +=
                        new BasicEventHandler(frmPropSectorial.UpdateReadoutFields);
                }
                else if (BeamsetPA is PABeamsetSpread)
                {
                    frmBSSpread frmPropSpread = new frmBSSpread();
                    frmPropSpread.Beamset = (PABeamsetSpread)BeamsetPA;
                    frmPropSpread.Update += new EventHandler(this.ParameterUpdate);
                    frmPropSpread.ColorChanged += new EventHandler(BeamColorChanged);
                    frmPropSpread.CopyBeamsetToSliders();
                    frmProperies = frmPropSpread;
                    BeamsetPA.CalculatedValuesChanged +=
                        new BasicEventHandler(frmPropSpread.UpdateReadoutFields);
                }
                else if (BeamsetPA is PABeamsetSingle)
                {
                    frmBSSingle frmPropSingle = new frmBSSingle();
                    frmPropSingle.Beamset = (PABeamsetSingle)BeamsetPA;
                    frmPropSingle.Update += new EventHandler(this.ParameterUpdate);
                    frmPropSingle.ColorChanged += new EventHandler(BeamColorChanged);
                    frmPropSingle.CopyBeamsetToSliders();
                    frmProperies = frmPropSingle;
                    BeamsetPA.CalculatedValuesChanged +=
                        new BasicEventHandler(frmPropSingle.UpdateReadoutFields);
                }
                else if (BeamsetPA is PABeamsetZonal)
                {
                    frmBSZonal frmPropZonal = new frmBSZonal();
                    frmPropZonal.Beamset = (PABeamsetZonal)BeamsetPA;
                    frmPropZonal.Update += new EventHandler(this.ParameterUpdate);
                    frmPropZonal.ColorChanged += new EventHandler(BeamColorChanged);
                    frmProperies = frmPropZonal;
                    BeamsetPA.CalculatedValuesChanged +=
                        new BasicEventHandler(frmPropZonal.UpdateReadoutFields);
                } else if (BeamsetPA is PABeamsetReference)
                {
                    frmBSReference frmPropReference = new frmBSReference();
                    frmPropReference.Beamset = (PABeamsetReference)BeamsetPA;
                    frmPropReference.Update += new EventHandler(this.ParameterUpdate);
                    frmPropReference.ColorChanged += new EventHandler(this.BeamColorChanged);
                    frmPropReference.CopyBeamsetToSliders();
                    frmProperies = frmPropReference;
                }
            }
        }

        private void BeamButton_MouseEnter(object sender, System.EventArgs e)
        {
            this.mblnMouseOver = true;
            Invalidate();
        }

        private void BeamButton_MouseLeave(object sender, System.EventArgs e)
        {
            this.mblnMouseOver = false;
            Invalidate();
        }

        /// <summary>
        /// Only this flag is read by Paint. A press shows as Pressed only while the pointer is also
        /// over the button.
        /// </summary>
        private void BeamButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.mMouseButtonPressed = e.Button;
            this.mblnMouseDown = true;
            Invalidate();
        }

        private void BeamButton_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.mblnMouseDown = false;
            Invalidate();
            
        }

        private void BeamButton_AutoSizeChanged(object sender, EventArgs e)
        {
            AutoSizeToolbutton();
        }

        private void BeamColorChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void BeamButton_Click(object sender, System.EventArgs e)
        {
            // Left and Bottom are in the parent's coordinates, so the parent converts them to
            // screen coordinates. The menu then opens just below the button's bottom-left corner.
            Point p = this.Parent.PointToScreen(new Point(this.Left, this.Bottom));
            this.contextMenu.Show(p);
        }

        public void HidePropertiesForm()
        {
            if (frmProperies == null)
                return;
            if (frmProperies.Visible)
                frmProperies.Hide();
        }

        public void ShowPropertiesForm()
        {
            if (frmProperies == null)
                return;
            if (frmProperies.Visible)
                frmProperies.BringToFront();
            else
            {
                // The form opens at the same anchor point as the menu. Passing the main form as
                // owner keeps it above that window.
                frmProperies.Location = this.Parent.PointToScreen(new Point(this.Left, this.Bottom));
                frmProperies.Show(Program.MainForm);
            }
        }

        private void ParameterUpdate(object sender, System.EventArgs e)
        {
            // The sender is passed through unchanged, so listeners receive the properties form as
            // sender rather than this button.
            if (Update != null) Update(sender, e);
        }

        private void cmdDeleteBeamset_Click(object sender, System.EventArgs e)
        {
            // The form is disposed before the host is told, so the form does not outlive the
            // beamset the host removes.
            if (frmProperies != null)
            {
                frmProperies.Dispose();
                frmProperies = null;
            }
            if (DeleteBeamset != null) DeleteBeamset(this, null);
        }

        private void cmdBeamsetProperties_Click(object sender, System.EventArgs e)
        {
            ShowPropertiesForm();
        }

        private void BeamButton_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Disabled takes precedence over hover. Pressed needs both the mouse over the button
            // and a button held down.
            int ImageState = (int)(BeamButton.ImageStateEnum.Normal);
            if (!this.Enabled)
                ImageState = (int)(BeamButton.ImageStateEnum.Disabled);
            else if (mblnMouseOver)
            {
                if (mblnMouseDown)
                    ImageState = (int)(BeamButton.ImageStateEnum.Pressed);
                else
                    ImageState = (int)(BeamButton.ImageStateEnum.Hilight);
            }
            // For example, Pressed = 2 gives BGImageTop = 40, so the source rectangle covers y 40
            // to 59.
            int BGImageTop = ImageState * 20;
            int ColorBarLeft = 11;
            Graphics g = e.Graphics;

            // draw the control's background
            Bitmap bmpBGImage = Resources.BeamButtonBG;
            // The background is drawn in three slices so that any width works. A 5-pixel left cap,
            // a 2-pixel right cap taken from x = 4, and a 1-pixel column at x = 2 stretched over
            // Width − 4. Each 20-pixel source row is stretched to 22 pixels.
            g.DrawImage(bmpBGImage, new Rectangle(0, 0, 5, 22),
                new Rectangle(0, BGImageTop, 5, 20), GraphicsUnit.Pixel);
            g.DrawImage(bmpBGImage, new Rectangle(this.Width - 2, 0, 2, 22),
                new Rectangle(4, BGImageTop, 2, 20), GraphicsUnit.Pixel);
            g.DrawImage(bmpBGImage, new Rectangle(2, 0, this.Width - 4, 22),
                new Rectangle(2, BGImageTop, 1, 20), GraphicsUnit.Pixel);

            // draw the color swatch
            g.FillRectangle(new SolidBrush(mBeamsetPA.BeamColorStart),
                new Rectangle(4, 4, 5, 14));
            // DrawRectangle covers width + 1 and height + 1 pixels, so 4×13 outlines the 5×14
            // swatch exactly.
            g.DrawRectangle(Pens.DarkGray, new Rectangle(4, 4, 4, 13));

            // draw the image
            if (mButtonGlyph != null)
            {
                if (this.Enabled)
                    g.DrawImage(mButtonGlyph, 11, 3);
                else
                    ControlPaint.DrawImageDisabled(g, mButtonGlyph, 11, 3, Color.Gray);
                // The label moves right of the glyph. For example, a 16-pixel glyph gives 11 + 16
                // + 3 = 30.
                ColorBarLeft += mButtonGlyph.Width + PAD_GLYPH_CAPTION;
            }

            // draw the visibility image
            if (BeamsetPA.DisplayOnDrawing)
            {
                // The icon is drawn at the same point as the glyph, so it covers the glyph when
                // the beamset is displayed.
                bmpBGImage = Resources.Visible;
                g.DrawImage(bmpBGImage, 11, 3);
            }

            // draw the caption label
            string strBeamLabel = "";
            if (mBeamsetPA != null) strBeamLabel = mBeamsetPA.Label;
            if (!this.Enabled)
                g.DrawString(strBeamLabel, this.Font, Brushes.Gray, ColorBarLeft, 4,
                    StringFormat.GenericTypographic);
            else
                g.DrawString(strBeamLabel, this.Font, Brushes.Black, ColorBarLeft, 4,
                    StringFormat.GenericTypographic);
        }

        public void ReloadParametersFromObjects()
        {
            // This relies on a properties form that implements IBeamForm. With no form, ibForm is
            // null and the call throws.
            IBeamForm ibForm = (IBeamForm)frmProperies;
            ibForm.ReloadParametersFromObjects();
        }

        public void UpdateParameterBounds()
        {
            IBeamForm ibForm = (IBeamForm)frmProperies;
            ibForm.UpdateParameterBound();
        }

        public int AutoSizeWidth
        {
            get
            {
                // For example, a 16-pixel glyph and a label measuring 40.3 give 8 + 16 + 6 + 40 +
                // 2 = 72. The float width is truncated before the 2-pixel margin is added.
                int nWidth = 8;

                // add the width of the image
                if (mButtonGlyph != null)
                    nWidth += mButtonGlyph.Width + PAD_GLYPH_CAPTION * 2;

                // add the width of the caption
                string strBeamLabel = "";
                if (mBeamsetPA != null)
                {
                    strBeamLabel = mBeamsetPA.Label;
                }
                if (strBeamLabel.Length > 0)
                {
                    // A Graphics is created for each measurement and disposed straight after,
                    // because the getter can run outside Paint.
                    Graphics g = this.CreateGraphics();
                    nWidth += (int)g.MeasureString(strBeamLabel, this.Font).Width + 2;
                    g.Dispose();
                }
                return nWidth;
            }
        }
        
        public void AutoSizeToolbutton()
        {
            // The height stays fixed at 23, which matches both MinimumSize and MaximumSize.
            this.Size = new System.Drawing.Size(AutoSizeWidth, 23);
        }

        /// <summary>
        /// This has the same precondition as ReloadParametersFromObjects: the `as` cast gives null
        /// when there is no suitable form.
        /// </summary>
        public void SetMaxLawElements(int MaxLawElements)
        {
            (this.frmProperies as IBeamForm).SetMaxLawElements(MaxLawElements);
        }
        
        public string BeamCaption { get { return mBeamsetPA.Label; } }

        /// <summary>
        /// Raised with the properties form as sender for parameter edits, and with this button and
        /// null arguments when visibility is toggled.
        /// </summary>
        public event System.EventHandler Update;

        public event System.EventHandler DeleteBeamset;

        public event System.EventHandler CloneBeamset;

        public event System.EventHandler CaptionChanged;

        private void cmdCloneBeamset_Click(object sender, EventArgs e)
        {
            if (CloneBeamset != null) CloneBeamset(this, null);
        }

        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            // The check mark is refreshed each time the menu opens, so it follows changes made
            // elsewhere, such as in the properties form.
            this.cmdBeamsetVisible.Checked = this.BeamsetPA.DisplayOnDrawing;
        }

        private void cmdBeamsetVisible_Click(object sender, EventArgs e)
        {
            // This toggles the flag, repaints the eye icon, lets the form update its own
            // visibility control, and then tells the host to redraw.
            BeamsetPA.DisplayOnDrawing = !BeamsetPA.DisplayOnDrawing;
            Invalidate();
            ((IBeamForm)frmProperies).UpdateBeamsetVisibility();
            if (Update != null) Update(this, null);
        }

        private void cmdRename_Click(object sender, EventArgs e)
        {
            // The hidden text box is laid over the label and stretched to the button's right edge
            // for inline renaming.
            this.txtEditLabel.Text = mBeamsetPA.Label;
            this.txtEditLabel.Width = this.Width - this.txtEditLabel.Left;
            this.txtEditLabel.Visible = true;
            this.txtEditLabel.SelectAll();
            this.txtEditLabel.Focus();
        }

        private void txtEditLabel_Leave(object sender, EventArgs e)
        {
            // Losing focus hides the box without saving, so only Return commits a new name.
            this.txtEditLabel.Visible = false;
        }

        private void txtEditLabel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Return stores the text in the beamset and raises CaptionChanged before
                // repainting. Escape discards the edit, and other keys pass through to the box.
                this.BeamsetPA.Label = this.txtEditLabel.Text;
                if (CaptionChanged != null) CaptionChanged(this, null);
                this.txtEditLabel.Visible = false;
                Invalidate();
            }
            else if (e.KeyCode == Keys.Escape)
                this.txtEditLabel.Visible = false;

        }

        private void BeamButton_Load(object sender, EventArgs e)
        {
            // In trial mode the delete, configure and clone menu items are greyed out.
            if (Program.TrialMode)
            {
                cmdDeleteBeamset.Enabled = false;
                cmdBeamsetProperties.Enabled = false;
                cmdCloneBeamset.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (frmProperies != null)
                {
                    this.frmProperies.Close();
                    this.frmProperies.Dispose();
                    this.frmProperies = null;
                }
                // Going through the setter with null adds no subscriptions, because no type branch
                // matches and the form is already null.
                this.BeamsetPA = null;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ContextMenuStrip contextMenu;

        private System.Windows.Forms.ToolStripMenuItem cmdDeleteBeamset;

        private System.Windows.Forms.ToolStripMenuItem cmdCloneBeamset;

        private System.Windows.Forms.ToolStripMenuItem cmdBeamsetVisible;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        private System.Windows.Forms.ToolStripMenuItem cmdBeamsetProperties;

        private System.Windows.Forms.ToolStripMenuItem cmdRename;

        /// <summary>
        /// An overlay text box that stays hidden except while a rename is in progress.
        /// </summary>
        private TextBox txtEditLabel;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmdBeamsetProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdBeamsetVisible = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmdCloneBeamset = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdDeleteBeamset = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdRename = new System.Windows.Forms.ToolStripMenuItem();
            this.txtEditLabel = new System.Windows.Forms.TextBox();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdBeamsetProperties,
            this.cmdBeamsetVisible,
            this.toolStripSeparator1,
            this.cmdCloneBeamset,
            this.cmdDeleteBeamset,
            this.cmdRename});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(240, 120);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            // 
            // cmdBeamsetProperties
            // 
            this.cmdBeamsetProperties.Image = global::ZennoRia.Properties.Resources.BeamProperties;
            this.cmdBeamsetProperties.Name = "cmdBeamsetProperties";
            this.cmdBeamsetProperties.Size = new System.Drawing.Size(239, 22);
            this.cmdBeamsetProperties.Text = "$1244 Configure Beamset...";
            this.cmdBeamsetProperties.Click += new System.EventHandler(this.cmdBeamsetProperties_Click);
            // 
            // cmdBeamsetVisible
            // 
            this.cmdBeamsetVisible.Image = global::ZennoRia.Properties.Resources.BeamsetVisible;
            this.cmdBeamsetVisible.Name = "cmdBeamsetVisible";
            this.cmdBeamsetVisible.Size = new System.Drawing.Size(239, 22);
            this.cmdBeamsetVisible.Text = "$1245 Beamset Visible";
            this.cmdBeamsetVisible.Click += new System.EventHandler(this.cmdBeamsetVisible_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(236, 6);
            // 
            // cmdCloneBeamset
            // 
            this.cmdCloneBeamset.Image = global::ZennoRia.Properties.Resources.CloneBeamset;
            this.cmdCloneBeamset.Name = "cmdCloneBeamset";
            this.cmdCloneBeamset.Size = new System.Drawing.Size(239, 22);
            this.cmdCloneBeamset.Text = "$1246 Clone Beamset";
            this.cmdCloneBeamset.Click += new System.EventHandler(this.cmdCloneBeamset_Click);
            // 
            // cmdDeleteBeamset
            // 
            this.cmdDeleteBeamset.Image = global::ZennoRia.Properties.Resources.BeamSetDelete;
            this.cmdDeleteBeamset.Name = "cmdDeleteBeamset";
            this.cmdDeleteBeamset.Size = new System.Drawing.Size(239, 22);
            this.cmdDeleteBeamset.Text = "$1247 Delete Beamset";
            this.cmdDeleteBeamset.Click += new System.EventHandler(this.cmdDeleteBeamset_Click);
            // 
            // cmdRename
            // 
            this.cmdRename.Image = global::ZennoRia.Properties.Resources.Rename;
            this.cmdRename.Name = "cmdRename";
            this.cmdRename.Size = new System.Drawing.Size(239, 22);
            this.cmdRename.Text = "$1567 Rename";
            this.cmdRename.Click += new System.EventHandler(this.cmdRename_Click);
            // 
            // txtEditLabel
            // 
            this.txtEditLabel.BackColor = System.Drawing.Color.LightGray;
            this.txtEditLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtEditLabel.Location = new System.Drawing.Point(30, 4);
            this.txtEditLabel.Name = "txtEditLabel";
            this.txtEditLabel.Size = new System.Drawing.Size(50, 14);
            this.txtEditLabel.TabIndex = 1;
            this.txtEditLabel.Visible = false;
            this.txtEditLabel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtEditLabel_KeyDown);
            this.txtEditLabel.Leave += new System.EventHandler(this.txtEditLabel_Leave);
            // 
            // BeamButton
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.txtEditLabel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximumSize = new System.Drawing.Size(800, 23);
            this.MinimumSize = new System.Drawing.Size(20, 23);
            this.Name = "BeamButton";
            this.Size = new System.Drawing.Size(106, 23);
            this.AutoSizeChanged += new System.EventHandler(this.BeamButton_AutoSizeChanged);
            this.Load += new System.EventHandler(this.BeamButton_Load);
            this.DoubleClick += new System.EventHandler(this.cmdBeamsetProperties_Click);
            this.MouseLeave += new System.EventHandler(this.BeamButton_MouseLeave);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BeamButton_Paint);
            this.Click += new System.EventHandler(this.BeamButton_Click);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BeamButton_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BeamButton_MouseUp);
            this.MouseEnter += new System.EventHandler(this.BeamButton_MouseEnter);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
