/*
 * Draws a list of layers below a toolbar and lets the user select, show or hide, lock, rename,
 * add, delete and reorder them, and move selected graphics into the current layer. Painting, hit
 * testing and the rename box all rebuild the same row layout: rows of ITEM_HEIGHT in collection
 * order, starting just above the toolbar's bottom edge. Lock changes are pushed to the CADSurface
 * given at construction through LayerLocked and UpdateToolbarState, and LayerVisibilityChanged
 * tells the host to refresh. While Layers is null the toolbar is disabled and only the white
 * background is painted.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using SYTAREX.Services;
using SYTAREX.UI.Services;
using System.Collections.Generic;

namespace MiraRa.Controls
{
  public class LayerList : System.Windows.Forms.UserControl
  {
    /// <summary>
    /// Row height in pixels; OnPaint, GetLayer and GetLayerBounds all step by it, so changing it
    /// moves drawing and hit testing together.
    /// </summary>
    private const int ITEM_HEIGHT = 22;

    public event EventHandler LayerVisibilityChanged;
    public event EventHandler ClosePressed;

    /// <summary>
    /// Layer under the last mouse-up, kept so OnDoubleClick can rename the row that was just
    /// clicked.
    /// </summary>
    private esgLayer _mouseLayer;
    private Point _mouseLocation;
    private esgLayers _Layers;
    /// <summary>
    /// Layer being edited in txtRename; the key and leave handlers write the box's text back into
    /// it.
    /// </summary>
    private esgLayer _layerRename;

    /// <summary>
    /// Surface whose LayerLocked flag is kept equal to the current layer's lock state.
    /// </summary>
    private CADSurface _CADSurface;

    /// <summary> 
    ///  Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private SYTAREX.UI.Plastic.PlasticToolStrip toolbar;
    private System.Windows.Forms.ToolStripButton cmdAdd;
    private System.Windows.Forms.ToolStripButton cmdDelete;
    private System.Windows.Forms.ToolStripButton cmdClose;
    private SYTAREX.UI.Popups.SuperTooltip tooltips;
    private System.Windows.Forms.TextBox txtRename;
    private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    private System.Windows.Forms.ToolStripButton cmdLayerUp;
    private System.Windows.Forms.ToolStripButton cmdLayerDown;
    private System.Windows.Forms.ToolStripLabel toolStripLabel2;
    private System.Windows.Forms.ToolStripButton cmdMoveGeometries;

    public LayerList(CADSurface surface)
    {
      InitializeComponent();
      _CADSurface = surface;
    }

    public esgLayers Layers
    {
      get
      {
        return _Layers;
      }

      set
      {
        _Layers = value;
        // Which buttons are enabled depends on the new collection, so they are refreshed before
        // repainting.
        UpdateToolbarState();
        Invalidate();
      }
    }

    private void UpdateToolbarState()
    {
      if (_Layers == null)
      {
        toolbar.Enabled = false;
        return;
      }
      else
        toolbar.Enabled = true;

      // Delete is offered only with two or more layers, so this control does not remove the last
      // one; up and down are off at the ends of the list.
      cmdDelete.Enabled = (_Layers.Count > 1);
      cmdLayerUp.Enabled = (_Layers.CurrentLayer != _Layers.FirstLayer);
      cmdLayerDown.Enabled = (_Layers.CurrentLayer != _Layers.LastLayer);
      cmdMoveGeometries.Enabled = (_Layers.CountSelected > 0);
      
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      e.Graphics.FillRectangle(Brushes.White, ClientRectangle);

      // Rows start one pixel above the toolbar's bottom so the edges overlap; with the designer's
      // 30-pixel toolbar the first row spans y 29 to 50 and the second starts at 51.
      int Top = toolbar.Height - 1;
      if (_Layers == null)
        return;

      Graphics g = e.Graphics;

      foreach (esgLayer Layer in _Layers)
      {
        Rectangle rect = new Rectangle(0, Top, Width, ITEM_HEIGHT);
        // Widening by one pixel on each side pushes the row's left and right borders outside the
        // control, so only its horizontal lines show.
        rect.X -= 1;
        rect.Width += 2;

        if (Layer == Layers.CurrentLayer)
        {
          g.FillRectangle(Brushes.Orange, rect);
        }
        else
        {
          g.FillRectangle(Brushes.WhiteSmoke, rect);
        }
        g.DrawRectangle(Pens.Gray, rect);

        // Icons sit at x 4 and x 24 and the name at x 42; the hit zones in OnMouseUp and the
        // offset in RenameLayer are tied to these positions.
        if (Layer.Visible)
          g.DrawImage(MiraRa.Properties.Resources.VisibilityVisible, 4, rect.Top + 4);
        else
          g.DrawImage(MiraRa.Properties.Resources.VisibilityHidden, 4, rect.Top + 4);

        if (Layer.Locked)
          g.DrawImage(MiraRa.Properties.Resources.EditDisabled, 24, rect.Top + 4);
        else
          g.DrawImage(MiraRa.Properties.Resources.EditEnabled, 24, rect.Top + 4);

        g.DrawString(Layer.Name, Font, Brushes.Black, 42, rect.Top + 4);

        Top += ITEM_HEIGHT;
      }
    }

    private void cmdAdd_Click(object sender, EventArgs e)
    {
      esgLayer layer = new esgLayer("");
      // The default name counts existing layers, e.g. with three layers the new one is "Layer 4";
      // after deletions a name can repeat.
      layer.Name = string.Format("Layer {0}", _Layers.Count + 1);
      _Layers.Add(layer);
      _Layers.CurrentLayer = layer;
      Invalidate();
      // The layer must already be in _Layers here, since RenameLayer finds its row through
      // GetLayerBounds and does nothing when it is absent.
      RenameLayer(layer);
      UpdateToolbarState();

      // The surface is told that the newly current layer is editable.
      _CADSurface.LayerLocked = false;
      _CADSurface.UpdateToolbarState();
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);

      _mouseLayer = GetLayer(e.Location);
      _mouseLocation = e.Location;

      if (_mouseLayer != null)
      {
        // Clicks between x 4 and 20 hit the visibility icon, between 24 and 40 the lock icon;
        // anywhere else on the row selects it.
        if (_mouseLocation.X > 3 && _mouseLocation.X < 21) // Layer visibility
        {
          _mouseLayer.Visible = !_mouseLayer.Visible;
          if (LayerVisibilityChanged != null)
            LayerVisibilityChanged(this, null);
        }
        else
        {
          if (_mouseLocation.X > 23 && _mouseLocation.X < 41) // Layer edit enabled/disabled
          {
            _mouseLayer.Locked = !_mouseLayer.Locked;

            
            // The surface's lock flag mirrors only the current layer, so locking another layer
            // leaves the surface unchanged.
            if (_mouseLayer.ID == _Layers.CurrentLayer.ID)
            {
              _CADSurface.LayerLocked = _mouseLayer.Locked;
              _CADSurface.UpdateToolbarState();
            }
          }
          else
          {
            _Layers.CurrentLayer = _mouseLayer;
            UpdateToolbarState();

            _CADSurface.LayerLocked = _Layers.CurrentLayer.Locked;
            _CADSurface.UpdateToolbarState();
          }
        }

        Invalidate();
      }
    }

    protected override void OnDoubleClick(EventArgs e)
    {
      base.OnDoubleClick(e);

      // _mouseLayer comes from the mouse-up of the preceding click; if that click missed every row
      // it is null and nothing happens.
      RenameLayer(_mouseLayer);
    }

    private void RenameLayer(esgLayer Layer)
    {
      if (Layer == null)
        return;

      Rectangle rect = GetLayerBounds(Layer);
      if (rect == Rectangle.Empty)
        return;

      _layerRename = Layer;

      // rect.X is -1, so the box starts at x 42 over the drawn name and stretches to two pixels
      // from the right edge.
      txtRename.Left = rect.X + 43;
      txtRename.Top = rect.Y + 1;
      txtRename.Width = Width - txtRename.Left - 2;
      txtRename.Visible = true;
      txtRename.Text = _layerRename.Name;
      txtRename.SelectAll();
      txtRename.Focus();
    }

    /// <summary>
    /// Walks the rows in the same order and geometry as OnPaint and returns the first whose
    /// rectangle contains the point, or null over the toolbar, below the last row, or with no
    /// collection.
    /// </summary>
    private esgLayer GetLayer(Point location)
    {
      if (_Layers == null)
        return null;

      int Top = toolbar.Height - 1;
      foreach (esgLayer Layer in _Layers)
      {
        Rectangle rect = new Rectangle(0, Top, Width, ITEM_HEIGHT);
        rect.X -= 1;
        rect.Width += 2;

        if (rect.Contains(location))
          return Layer;

        Top += ITEM_HEIGHT;
      }

      return null;
    }

    /// <summary>
    /// Returns the row rectangle of the given layer, matched by reference, or Rectangle.Empty when
    /// it is not in the list or there is no collection.
    /// </summary>
    private Rectangle GetLayerBounds(esgLayer Layer)
    {
      if (_Layers == null)
        return Rectangle.Empty;

      int Top = toolbar.Height - 1;
      foreach (esgLayer layer in _Layers)
      {
        if (layer == Layer)
        {
          Rectangle rect = new Rectangle(0, Top, Width, ITEM_HEIGHT);
          rect.X -= 1;
          rect.Width += 2;
          return rect;
        }

        Top += ITEM_HEIGHT;
      }

      return Rectangle.Empty;
    }

    private void txtRename_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        // Return commits and Escape puts the name back. Losing focus also commits, via
        // txtRename_Leave.
        _layerRename.Name = txtRename.Text;
        txtRename.Visible = false;
        Invalidate();
      }
      else if (e.KeyCode == Keys.Escape)
      {
        // Restoring the text before hiding means any later Leave writes back the unchanged name.
        txtRename.Text = _layerRename.Name;
        txtRename.Visible = false;
        Invalidate();
      }
    }

    private void txtRename_Leave(object sender, EventArgs e)
    {
      // Commits whatever the box holds, so clicking elsewhere keeps the edit.
      _layerRename.Name = txtRename.Text;
      txtRename.Visible = false;
      Invalidate();

    }

    private void cmdClose_Click(object sender, EventArgs e)
    {
      if (ClosePressed != null)
        ClosePressed(this, e);
    }

    private void cmdMoveGeometries_Click(object sender, EventArgs e)
    {
      if (_Layers.CurrentLayer == null)
        return;

      // Graphics are collected first and moved afterwards, so no layer is changed while it is
      // being enumerated.
      List<esgGraphic> list = new List<esgGraphic>();
      foreach (esgLayer Layer in _Layers)
      {
        if (Layer != _Layers.CurrentLayer)
        {
          foreach (esgGraphic Graphic in Layer)
          {
            if (Graphic.Selected)
              list.Add(Graphic);
          }
        }
      }

      // Remove geometries from layers
      foreach (esgGraphic Graphic in list)
      {
        // Each graphic is removed from the first other layer that contains it, then appended to
        // the current layer in the order collected.
        foreach (esgLayer Layer in _Layers)
        {
          if (Layer != _Layers.CurrentLayer)
          {
            if (Layer.Contains(Graphic))
            {
              Layer.Remove(Graphic);
              break;
            }
          }
        }
      }

      // Add to current selected layer
      foreach (esgGraphic Graphic in list)
      {
        _Layers.CurrentLayer.Add(Graphic);
      }
    }

    private void cmdLayerUp_Click(object sender, EventArgs e)
    {
      // Removing and reinserting at index - 1 swaps the current layer with the one before it, e.g.
      // from index 2 to index 1; the button is disabled on the first layer.
      esgLayer layer = _Layers.CurrentLayer;
      int index = _Layers.IndexOf(layer);
      _Layers.Remove(layer);
      _Layers.Insert(index - 1, layer);
      Invalidate();
      UpdateToolbarState();

      // Reordering also raises LayerVisibilityChanged, so the host refreshes after it.
      if (LayerVisibilityChanged != null)
        LayerVisibilityChanged(this, null);
    }

    private void cmdLayerDown_Click(object sender, EventArgs e)
    {
      esgLayer layer = _Layers.CurrentLayer;
      int index = _Layers.IndexOf(layer);
      _Layers.Remove(layer);
      _Layers.Insert(index + 1, layer);
      Invalidate();
      UpdateToolbarState();

      if (LayerVisibilityChanged != null)
        LayerVisibilityChanged(this, null);
    }

    private void cmdDelete_Click(object sender, EventArgs e)
    {
      // Confirmation is asked only when the layer holds graphics; an empty layer is removed at
      // once.
      if (_Layers.CurrentLayer.Count > 0)
      {
        if (MessageBox.Show(string.Format("Are you sure you want to delete this layer?\n{0} graphics in the layer will be also deleted.", _Layers.CurrentLayer.Count),
            MiraRa.Properties.Resources.LayerList_cmdDelete_Click_Delete_Layer,
            MessageBoxButtons.OKCancel,
            MessageBoxIcon.Warning) != DialogResult.OK)
          return;
      }
      int index = _Layers.IndexOf(_Layers.CurrentLayer);
      _Layers.Remove(_Layers.CurrentLayer);
      esgLayer Layer = _Layers.CurrentLayer;

      // Removing the last layer leaves index past the end, so it steps back; deleting index 2 of 3
      // selects index 1, while deleting index 1 of 3 selects the layer that moved into index 1.
      if (index > _Layers.Count - 1)
        index--;

      _Layers.CurrentLayer = _Layers[index];

      if (index < 0)
        index = 0;

      Invalidate();
      UpdateToolbarState();

      // The surface takes the lock state of the newly current layer.
      _CADSurface.LayerLocked = _Layers.CurrentLayer.Locked;
      _CADSurface.UpdateToolbarState();

      if (LayerVisibilityChanged != null)
        LayerVisibilityChanged(this, null);
    }

    private void LayerList_Load(object sender, EventArgs e)
    {
      //***********
      // Localization

      try
      {
        // Loads strings for the locale stored in the registry, defaulting to English, and applies
        // them to components and child controls; any failure is swallowed and the designer texts
        // stay.
        sytarexLocalization l = new sytarexLocalization();
        l.LoadLocaleXML(MiraRa.Properties.Resources.ESGraphics, SYTAREX.Services.sytarexRegistry.AppSetting.Load("Locale", "English"));

        l.LocalizeComponents(components);
        l.LocalizeControls(this);
      }
      catch (Exception)
      {
      }

    }

    /// <summary> 
    ///  Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary> 
    ///  Required method for Designer support - do not modify 
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.toolbar = new SYTAREX.UI.Plastic.PlasticToolStrip();
      this.cmdAdd = new System.Windows.Forms.ToolStripButton();
      this.cmdDelete = new System.Windows.Forms.ToolStripButton();
      this.cmdClose = new System.Windows.Forms.ToolStripButton();
      this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
      this.cmdLayerUp = new System.Windows.Forms.ToolStripButton();
      this.cmdLayerDown = new System.Windows.Forms.ToolStripButton();
      this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
      this.cmdMoveGeometries = new System.Windows.Forms.ToolStripButton();
      this.tooltips = new SYTAREX.UI.Popups.SuperTooltip(this.components);
      this.txtRename = new System.Windows.Forms.TextBox();
      this.toolbar.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolbar
      // 
      this.toolbar.AutoSize = false;
      this.toolbar.ClickThrough = true;
      this.toolbar.Font = new System.Drawing.Font("Calibri", 10F);
      this.toolbar.GripMargin = new System.Windows.Forms.Padding(0, 0, 2, 0);
      this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmdAdd,
            this.cmdDelete,
            this.cmdClose,
            this.toolStripLabel1,
            this.cmdLayerUp,
            this.cmdLayerDown,
            this.toolStripLabel2,
            this.cmdMoveGeometries});
      this.toolbar.Location = new System.Drawing.Point(0, 0);
      this.toolbar.Name = "toolbar";
      this.toolbar.OfficeRendererStyle = SYTAREX.UI.Plastic.OfficeRendererStyles.Office2007;
      this.toolbar.Padding = new System.Windows.Forms.Padding(3, 3, 3, 2);
      this.toolbar.ShowButtonAlways = false;
      this.toolbar.ShowDropButtonAlways = false;
      this.toolbar.ShowItemToolTips = false;
      this.toolbar.Size = new System.Drawing.Size(315, 30);
      this.toolbar.SuppressHighlighting = false;
      this.toolbar.TabIndex = 0;
      this.tooltips.SetToolTipImage(this.toolbar, null);
      // 
      // cmdAdd
      // 
      this.cmdAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.cmdAdd.Image = global::MiraRa.Properties.Resources.LayersAdd;
      this.cmdAdd.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.cmdAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.cmdAdd.Name = "cmdAdd";
      this.cmdAdd.Size = new System.Drawing.Size(23, 22);
      this.tooltips.SetToolTip(this.cmdAdd, "$1471 Add Layer");
      this.tooltips.SetToolTipImage(this.cmdAdd, null);
      this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
      // 
      // cmdDelete
      // 
      this.cmdDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.cmdDelete.Image = global::MiraRa.Properties.Resources.LayersDelete;
      this.cmdDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.cmdDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.cmdDelete.Name = "cmdDelete";
      this.cmdDelete.Size = new System.Drawing.Size(23, 22);
      this.tooltips.SetToolTip(this.cmdDelete, "$1472 Delete Layer");
      this.tooltips.SetToolTipImage(this.cmdDelete, null);
      this.cmdDelete.Click += new System.EventHandler(this.cmdDelete_Click);
      // 
      // cmdClose
      // 
      this.cmdClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.cmdClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.cmdClose.Image = global::MiraRa.Properties.Resources.LayersClose;
      this.cmdClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.cmdClose.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.cmdClose.Name = "cmdClose";
      this.cmdClose.Size = new System.Drawing.Size(23, 22);
      this.tooltips.SetToolTipImage(this.cmdClose, null);
      this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
      // 
      // toolStripLabel1
      // 
      this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripLabel1.Name = "toolStripLabel1";
      this.toolStripLabel1.Size = new System.Drawing.Size(11, 22);
      this.toolStripLabel1.Text = " ";
      this.tooltips.SetToolTipImage(this.toolStripLabel1, null);
      // 
      // cmdLayerUp
      // 
      this.cmdLayerUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.cmdLayerUp.Image = global::MiraRa.Properties.Resources.LayersUp;
      this.cmdLayerUp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.cmdLayerUp.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.cmdLayerUp.Name = "cmdLayerUp";
      this.cmdLayerUp.Size = new System.Drawing.Size(23, 22);
      this.tooltips.SetToolTip(this.cmdLayerUp, "$1473 Move Layer Up");
      this.tooltips.SetToolTipImage(this.cmdLayerUp, null);
      this.cmdLayerUp.Click += new System.EventHandler(this.cmdLayerUp_Click);
      // 
      // cmdLayerDown
      // 
      this.cmdLayerDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.cmdLayerDown.Image = global::MiraRa.Properties.Resources.LayersDown;
      this.cmdLayerDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.cmdLayerDown.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.cmdLayerDown.Name = "cmdLayerDown";
      this.cmdLayerDown.Size = new System.Drawing.Size(23, 22);
      this.tooltips.SetToolTip(this.cmdLayerDown, "$1474 Move Layer Down");
      this.tooltips.SetToolTipImage(this.cmdLayerDown, null);
      this.cmdLayerDown.Click += new System.EventHandler(this.cmdLayerDown_Click);
      // 
      // toolStripLabel2
      // 
      this.toolStripLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.toolStripLabel2.Name = "toolStripLabel2";
      this.toolStripLabel2.Size = new System.Drawing.Size(11, 22);
      this.toolStripLabel2.Text = " ";
      this.tooltips.SetToolTipImage(this.toolStripLabel2, null);
      // 
      // cmdMoveGeometries
      // 
      this.cmdMoveGeometries.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.cmdMoveGeometries.Image = global::MiraRa.Properties.Resources.LayersMove;
      this.cmdMoveGeometries.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.cmdMoveGeometries.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.cmdMoveGeometries.Name = "cmdMoveGeometries";
      this.cmdMoveGeometries.Size = new System.Drawing.Size(23, 22);
      this.tooltips.SetToolTip(this.cmdMoveGeometries, "$1475 Move Geometries");
      this.tooltips.SetToolTipImage(this.cmdMoveGeometries, null);
      this.cmdMoveGeometries.Click += new System.EventHandler(this.cmdMoveGeometries_Click);
      // 
      // tooltips
      // 
      this.tooltips.InitialDelay = 1000;
      this.tooltips.ShowDelay = 10000;
      // 
      // txtRename
      // 
      this.txtRename.Location = new System.Drawing.Point(35, 91);
      this.txtRename.Name = "txtRename";
      this.txtRename.Size = new System.Drawing.Size(100, 20);
      this.txtRename.TabIndex = 1;
      this.tooltips.SetToolTipImage(this.txtRename, null);
      this.txtRename.Visible = false;
      this.txtRename.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtRename_KeyDown);
      this.txtRename.Leave += new System.EventHandler(this.txtRename_Leave);
      // 
      // LayerList
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.txtRename);
      this.Controls.Add(this.toolbar);
      this.DoubleBuffered = true;
      this.Name = "LayerList";
      this.Size = new System.Drawing.Size(315, 213);
      this.tooltips.SetToolTipImage(this, null);
      this.Load += new System.EventHandler(this.LayerList_Load);
      this.toolbar.ResumeLayout(false);
      this.toolbar.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

  }
}
