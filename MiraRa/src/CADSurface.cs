/*
 * A drawing-editor user control that wraps a RenderSurface named surface and adds toolbars,
 * context menus, popups and a geometry inspector around it. Most public properties read and write
 * straight through to surface, so the surface holds the drawing state and this control holds
 * little of its own. The constructor builds the display, snap, add-geometry and layer popups
 * around surface, hosts a material editor inside a context menu, and relays surface material
 * requests to the host. Edits come back to the host through events such as RedlineChanged, which
 * also refreshes toolbar state before listeners run.
 */
namespace MiraRa {
    using MiraRa.Controls;
    using MiraRa.Geometry;
    using MiraRa.Popups;
    using MiraRa.Printing;
    using MiraRa.Serialization;
    using MiraRa.Tools;
    using SYTAREX.UI.Plastic;
    using SYTAREX.UI.Popups;
    using SYTAREX.UI.Services;
    using SYTAREX.UI.Style;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Windows.Forms;

    public partial class CADSurface : UserControl, IFormatReadout, ILocalize {
        #region Delegate
        /// <summary>
        /// Raised by cmdDrawingTools_Click after the drawing tools dialog closes with OK, with null
        /// event args.
        /// </summary>
        public event EventHandler ToolChanged;
        public event FormatDimensionArgs FormatDimension;
        public event FormatPolyDimensionArgs FormatPolyDimension;
        /// <summary>
        /// Carries the sender, a caption naming the change and a flag telling whether geometry
        /// changed; fired through RaiseRedlineChanged.
        /// </summary>
        public event RedlineChangedArgs RedlineChanged;
        public event GraphicModifiedArgs GraphicModified;
        public event StatusMessageArgs Prompt;
        public event StatusMessageArgs PositionChanged;
        public event ProgressChangedHandler ProgressChanged;
        public event EventHandler LayerVisibilityChanged;
        /// <summary>
        /// Relayed from surface by surface_GetPieceMaterialInfo with this control as sender, so the
        /// host fills in the MaterialInfo object the surface passed.
        /// </summary>
        public event GetMaterialInfoArgs GetPieceMaterialInfo;
        public event GeometryDoubleClickDelegate GeometryDoubleClick;
        #endregion

        /// <summary>
        /// Clipboard format names used by PasteEnabled; selection data counts as pastable only
        /// while Redlines is set, but redline data counts on its own.
        /// </summary>
        public const string CLIPBOARD_DATA_SELECTION = "ESGraphics.Selection.XML";
        public const string CLIPBOARD_DATA_REDLINES = "ESGraphics.Redlines.XML";

        /// <summary>
        /// Backing store for LayerLocked; this control keeps the value and does not pass it to
        /// surface.
        /// </summary>
        private bool _layerLocked;
        /// <summary>
        /// Material editor shown inside menuMaterial; its Changed event is reported to the host as
        /// a redline change captioned "Material Properties".
        /// </summary>
        private MiraRa.Controls.MaterialProperties material;
        private bool _blnEditRedlineMenu = true;
        private sytarexLocalization srvLocale;
        private esgGraphic objFirstSelected;
        private int intHandleSelected;

        /// <summary>
        /// Each Popup wraps a content control built in the constructor; the display, snap and layer
        /// content controls are also kept in their own fields so they can be reached without going
        /// through the Popup.
        /// </summary>
        private Popup _popupAddGeometry;
        private Popup _popupDisplaySettings;
        private popupDisplaySettings _popupDisplaySettingsControl;
        private Popup _popupLayerSettings;
        private LayerList _popupLayersControl;
        private Popup _popupSnapSettings;
        private popupSnapSettings _popupSnapSettingsControl;

        /// <summary>
        /// Created when the control is constructed, not when first shown; the constructor hooks its
        /// property grid so edits made there reach Inspector_PropertyValueChanged.
        /// </summary>
        private frmGeometryInspector _GeometryInspector = new frmGeometryInspector();

        const float TEXT_SCALE_FACTOR = 10f;

        #region designer
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem cmdZoomFit;
        private ToolStripSeparator toolStripMenuItem1;
        internal ContextMenuStrip menuRedlines;
        private ToolStripMenuItem cmdRedlineMoveToFront;
        private ToolStripMenuItem cmdRedlineMoveToBack;
        private ToolStripMenuItem cmdRedlineProperties;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem cmdRedlineDeleteSelected;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem cmdToggleDefect;
        internal ContextMenuStrip menuCommands;
        private ToolStripMenuItem cmdDrawingTools;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem cloneSelectedToolStripMenuItem;
        private ToolTip toolTips;
        private ToolStripMenuItem cmdRedlineToLines;
        private ToolStripMenuItem cmdRedlineFlipHorizontally;
        private ToolStripMenuItem cmdRedlineFlipVertically;
        private ToolStripMenuItem cmdRedlineChangePicture;
        private ToolGroup toolbar;
        private ToolGroup panelStyle;
        private PictureBox pictureBox5;
        private PictureBox pictureBox4;
        private StyleLineEnd lineCapEnd;
        private StyleLineEnd lineCapStart;
        private StyleColor fillColor;
        private StyleColor lineColor;
        private StyleLineWeight lineWeight;
        private PictureBox pictureBox6;
        private StyleLineStyle lineStyle;
        private ToolGroup panelTools;
        private ToolButton editRedlineToFront;
        private ToolButton editRedlineFlipV;
        private ToolButton editRedlineFlipH;
        private ToolButton editRedlineClone;
        private ToolButton editRedlineToBack;
        private ToolButton editRedlineDelete;
        private ToolButton drawDimLinear;
        private ToolButton drawArc;
        private ToolButton drawText;
        private ToolButton drawPolygon;
        private ToolButton drawLine;
        private ToolButton drawCircleGeometry;
        private ToolGroup panelPiece;
        private ToolButton drawPieceLine;
        private ToolButton drawPiecePolygon;
        private ToolButton drawPieceArc;
        private ToolButton drawPieceCircleGeometry;
        private ToolButton cmdToolArrow;
        private SuperTooltip superTooltips;
        private RenderSurface surface;
        private ToolGroup panelAids;
        private ToolButton cmdLockDistance;
        private ToolButton cmdClickReletivePoint;
        private TextBox txtLockAngle;
        private TextBox txtLockDistance;
        private ToolButton cmdLockAngle;
        private Label label2;
        private Label label1;
        private Label label3;
        private PictureBox pictureBox1;
        private StyleColor textColor;
        private PictureBox pictureBox2;
        private ContextMenuStrip menuTextScale;
        private ToolStripMenuItem toolStripMenuItem14;
        private ToolStripMenuItem toolStripMenuItem13;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem toolStripMenuItem12;
        private ToolStripMenuItem toolStripMenuItem15;
        private ToolStripMenuItem toolStripMenuItem16;
        private ToolStripMenuItem toolStripMenuItem17;
        private ToolStripMenuItem toolStripMenuItem18;
        private StyleFontScale textSize;
        private PictureBox pictureBox3;
        private TextBox txtHeight;
        private TextBox txtWidth;
        private PictureBox pictureBox7;
        private PictureBox pictureBox8;
        private StyleAlignment alignSelected;
        private LockBar lockSize;
        private PictureBox pictureBox9;
        private PictureBox pictureBox10;
        private TextBox txtLocationY;
        private TextBox txtLocationX;
        private ToolStripMenuItem cmdPictureExport;
        public PrintDocument PrintDocument;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem cmdEditPaste;
        private ToolStripMenuItem cmdEditCopy;
        private ToolStripMenuItem cmdEditCut;
        private ToolStripMenuItem cmdEditPaste2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem cmdRedlineClosePolyline;
        private ToolStripMenuItem cmdRedlineUnGroup;
        private ToolStripMenuItem cmdRedlineGroup;
        private ToolGroup panelEdit;
        private ToolButton editRedlineGroup;
        private ToolButton editRedlineUnGroup;
        private ToolButton editRedlinePaste;
        private ToolButton editRedlineCut;
        private ToolButton editRedlineCopy;
        private ToolStripMenuItem mnuRedlineSplitSegment;
        private ToolStripMenuItem mnuRedlinePolylineRemovePoint;
        private ContextMenuStrip menuDimension;
        private ToolStripMenuItem mnuDimLinear;
        private ToolStripMenuItem mnuDimArc;
        private ToolStripMenuItem mnuDimAngle;
        private ToolStripMenuItem mnuDimPoly;
        private ToolStripMenuItem mnuDimCallOut;
        private ToolStripMenuItem cmdRedlineRotateClockwise;
        private ToolStripMenuItem cmdRedlineRotateCounterClockwise;
        private ToolStripMenuItem cmdRedlineRotate180;
        private ContextMenuStrip menuSnapSettings;
        private ToolButton cmdSnapSettings;
        private ToolButton cmdDisplaySettings;
        private ToolStripMenuItem cmdSelectAll;
        private ToolButton cmdAddGeometry;
        private SYTAREX.UI.Graphite.RotationSelector cmdRotateSelected;
        private ToolStripMenuItem mnuDisplaySettings;
        private ToolStripMenuItem mnuSnapSettings;
        private ToolStripMenuItem mnuRedlineResetGeometry;
        private PictureBox pictureBox11;
        private ToolButton cmdInteractiveTools;
        private ContextMenuStrip menuInteractiveTools;
        private ToolStripMenuItem cmdToolInteractiveRotate;
        private ToolStripMenuItem cmdToolInteractiveMove;
        private ToolButton cmdLayersPopup;
        private ToolStripMenuItem mnuRedlinesMaterial;
        
        private ContextMenuStrip menuMaterial;
        private ToolStripMenuItem mnuMaterialList;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem mnuMaterialSameAsPart;
        private ToolStripMenuItem cmdToggleRefractive;
        private ToolStripMenuItem mnuRedlinePointType;
        private ToolStripMenuItem mnuRedlinePointTypeVertex;
        private ToolStripMenuItem mnuRedlinePointTypeArc;
        private ToolGroup panelSnap;
        private ToolButton cmdRedlineSnapPoint;
        private ToolButton cmdRedlineSnapMidpoint;
        private ToolButton cmdRedlineSnapAlign;
        private ToolButton cmdRedlineSnapNearest;
        private ToolButton cmdSnapOrtho;
        private ToolButton cmdRedlineSnapGrid;

        #endregion
        /// <summary>
        /// InitializeComponent must run first, because surface, PrintDocument, menuMaterial and the
        /// toolbar panels it creates are used by every later step.
        /// </summary>
        public CADSurface() {
            InitializeComponent();

            // AllPaintingInWmPaint with UserPaint skips the separate background erase to cut
            // flicker, and ResizeRedraw repaints the whole control whenever it is resized.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);

            // The display and snap settings controls are bound to surface when built, so changes
            // made in those popups act on the live surface.
            _popupDisplaySettings = new Popup(_popupDisplaySettingsControl = new popupDisplaySettings(this.surface));
            _popupSnapSettings = new Popup(_popupSnapSettingsControl = new popupSnapSettings(this.surface));
            _popupAddGeometry = new Popup(new popupAddGeometry(surface, this));

            // The layer list gets a fixed 200 by 400 size and border before being wrapped, and its
            // close button closes the popup that hosts it.
            _popupLayersControl = new LayerList(this);
            _popupLayersControl.BorderStyle = BorderStyle.FixedSingle;
            _popupLayersControl.Size = new Size(200, 400);
            _popupLayersControl.LayerVisibilityChanged += new EventHandler(lstLayers_LayerVisibilityChanged);
            _popupLayersControl.ClosePressed += new EventHandler(_popupLayersControl_ClosePressed);
            _popupLayerSettings = new Popup(_popupLayersControl);

            // Margins are in hundredths of an inch, so 50 gives half an inch on each side of a
            // landscape page.
            this.PrintDocument.DefaultPageSettings.Landscape = true;
            this.PrintDocument.DefaultPageSettings.Margins = new Margins(50, 50, 50, 50);

            _GeometryInspector.Properties.PropertyValueChanged += new PropertyValueChangedEventHandler(Inspector_PropertyValueChanged);
            this.UpdateToolbarState();

            this.material = new MaterialProperties();
            this.material.Changed += new SimpleEventHandler(MaterialChanged);
            // Wheel events received by this control are passed to the surface's own handler, so
            // wheel zooming works even when the outer control, not the surface, gets the event.
            this.MouseWheel += new MouseEventHandler(this.surface.MouseWheelEvent);
            // Surface material requests are routed through this control so the host only
            // subscribes here.
            this.surface.GetPieceMaterialInfo += new GetMaterialInfoArgs(surface_GetPieceMaterialInfo);

            // Must follow the creation of material, since InitMaterialMenu hosts that object in
            // the menu.
            InitMaterialMenu();
        }

        #region Properties
        /// <summary>
        /// Uses the one-argument overload, so a material change is reported with GeometryChanged
        /// set to true.
        /// </summary>
        private void MaterialChanged(object Sender) {
            this.RaiseRedlineChanged("Material Properties");
        }
        /// <summary>
        /// ToolStripControlHost lets an ordinary control sit in a menu; inserting at index 0 puts
        /// the material editor above any items the menu already holds.
        /// </summary>
        private void InitMaterialMenu() {
            ToolStripControlHost childHost = new ToolStripControlHost(this.material);
            this.menuMaterial.Items.Insert(0, childHost);
        }

        /// <summary>
        /// Handles the layer list's own close button, since the list cannot close the popup that
        /// contains it.
        /// </summary>
        private void _popupLayersControl_ClosePressed(object sender, EventArgs e) {
            this._popupLayerSettings.Close();
        }


        /// <summary>
        /// Like most properties below, this keeps no local copy: reads and writes go straight to
        /// surface, so the control and the surface never disagree.
        /// </summary>
        public bool ShowAlignmentMarker {
            get {
                return this.surface.ShowAlignmentMarker;
            }
            set {
                this.surface.ShowAlignmentMarker = value;
            }
        }

        public bool ShowRulers {
            get {
                return this.surface.ShowRulers;
            }
            set {
                this.surface.ShowRulers = value;
            }
        }

        public bool ShowGrid {
            get {
                return this.surface.ShowGrid;
            }
            set {
                this.surface.ShowGrid = value;
            }
        }

        public bool ShowCrossHair {
            get {
                return this.surface.ShowCrossHair;
            }
            set {
                this.surface.ShowCrossHair = value;
            }
        }

        public bool ShowGridAxis {
            get {
                return this.surface.ShowGridAxis;
            }
            set {
                this.surface.ShowGridAxis = value;
            }
        }

        public esgTools ActiveTool {
            get {
                return this.surface.ActiveTool;
            }
            set {
                this.surface.ActiveTool = value;
            }
        }

        public bool DrawBorder {
            get {
                return this.surface.DrawBorder;
            }
            set {
                this.surface.DrawBorder = value;
            }
        }

        /// <summary>
        /// Read-only here; the value is whatever surface reports for its current scale.
        /// </summary>
        public double ScaleFactor {
            get {
                return this.surface.ScaleFactor;
            }
        }

        public int Pad {
            get {
                return this.surface.Pad;
            }
            set {
                this.surface.Pad = value;
            }
        }

        /// <summary>
        /// Hands out the inner surface itself, so callers can change it past any of the wrappers in
        /// this control.
        /// </summary>
        public RenderSurface RenderSurface {
            get {
                return this.surface;
            }
        }
        public esgLayers Layers {
            get {
                return this.surface.Layers;
            }
        }

        /// <summary>
        /// Replacing the redline layers here also changes what PasteEnabled reports for selection
        /// clipboard data, which needs a non-null Redlines.
        /// </summary>
        public esgLayers Redlines {
            get {
                return this.surface.Redlines;
            }
            set {
                this.surface.Redlines = value;
            }
        }

        public esgGraphic DefaultGraphicProperties {
            get {
                return this.surface.DefaultGraphicProperties;
            }
            set {
                this.surface.DefaultGraphicProperties = value;
            }
        }


        public esgRegion Extents {
            get {
                return this.surface.Extents;
            }
            set {
                this.surface.Extents = value;
            }
        }

        public float GridX {
            get {
                return this.surface.GridX;
            }
            set {
                this.surface.GridX = value;
            }
        }

        public float GridY {
            get {
                return this.surface.GridY;
            }
            set {
                this.surface.GridY = value;
            }
        }

        public System.Drawing.Color GridColor {
            get {
                return this.surface.GridColor;
            }
            set {
                this.surface.GridColor = value;
            }
        }

        public bool ShowAnnotations {

            get {
                return this.surface.ShowAnnotations;
            }
            set {
                this.surface.ShowAnnotations = value;
            }
        }

        public bool ShowBitmaps {
            get {
                return this.surface.ShowBitmaps;
            }
            set {
                this.surface.ShowBitmaps = value;
            }
        }

        /// <summary>
        /// Unlike its neighbours, this only sets the local field; nothing in this control passes
        /// the value on to surface.
        /// </summary>
        public bool LayerLocked {
            get {
                return this._layerLocked;
            }
            set {
                this._layerLocked = value;
            }
        }

        public bool SelectionBox {
            get {
                return this.surface.SelectionBox;
            }
            set {
                this.surface.SelectionBox = value;
            }
        }

        /// <summary>
        /// Shows or hides the whole toolbar group; the surface itself stays visible.
        /// </summary>
        public bool ShowToolbar {
            get {
                return this.toolbar.Visible;
            }
            set {
                this.toolbar.Visible = value;
            }
        }

        /// <summary>
        /// The snap flags write the surface's fields directly, so setting them here calls no setter
        /// and raises no change event on either side.
        /// </summary>
        public bool SnapGrid {
            get {
                return this.surface._blnSnapGrid;
            }
            set {
                this.surface._blnSnapGrid = value;
            }
        }

        public bool SnapOrtho {
            get {
                return this.surface._blnSnapOrtho;
            }
            set {
                this.surface._blnSnapOrtho = value;
            }
        }

        public bool SnapAlign {
            get {
                return this.surface._blnSnapAlignment;
            }
            set {
                this.surface._blnSnapAlignment = value;
            }
        }

        public bool SnapPoint {
            get {
                return this.surface._blnSnapPoint;
            }
            set {
                this.surface._blnSnapPoint = value;
            }
        }

        public bool SnapMidPoint {
            get {
                return this.surface._blnSnapMidPoint;
            }
            set {
                this.surface._blnSnapMidPoint = value;
            }
        }

        public bool SnapNearest {
            get {
                return this.surface._blnSnapNearest;
            }
            set {
                surface._blnSnapNearest = value;
            }
        }

        public int RedlinePaintIndex {
            get {
                return this.surface.RedlinePaintIndex;
            }
            set {
                this.surface.RedlinePaintIndex = value;
            }
        }

        /// <summary>
        /// Write-only; true disables the aids, tools, piece and style panels, and false enables all
        /// four again. The edit and snap panels and the toolbar itself keep their state either way.
        /// </summary>
        public bool TrialMode {
            set {
                this.panelAids.Enabled = !value;
                this.panelTools.Enabled = !value;
                this.panelPiece.Enabled = !value;
                this.panelStyle.Enabled = !value;
            }
        }

        public ScaleUnits ScaleMode {
            get {
                return this.surface.ScaleMode;
            }
            set {
                this.surface.ScaleMode = value;
            }
        }

        public MouseZoomModes MouseWheelMode {
            get {
                return this.surface.MouseWheelMode;
            }
            set {
                this.surface.MouseWheelMode = value;
            }
        }

        /// <summary>
        /// For example, with only selection data on the clipboard and Redlines null this is false;
        /// with redline data present it is true whatever Redlines holds.
        /// </summary>
        private Boolean PasteEnabled {
            get {
                return Clipboard.ContainsData(CLIPBOARD_DATA_REDLINES) ||
                            (Clipboard.ContainsData(CLIPBOARD_DATA_SELECTION) && this.surface.Redlines != null);
            }
        }

        /// <summary>
        /// Show(this) opens the inspector as a modeless form owned by this control's window, and
        /// Hide keeps the form alive, so reopening it reuses the same inspector and its handlers.
        /// </summary>
        public bool GeometryInspectorVisible {
            get {
                return _GeometryInspector.Visible;
            }
            set {
                if (value) {
                    _GeometryInspector.Show(this);
                }
                else {
                    _GeometryInspector.Hide();
                }
            }
        }
        #endregion

        #region Function
        /// <summary>
        /// Passes straight to surface; this control does no aspect work of its own.
        /// </summary>
        internal void FixAspectRatio()
        {
            this.surface.FixAspectRatio();
        }

        /// <summary>
        /// Shorthand for callers that always change geometry; it passes true as GeometryChanged.
        /// </summary>
        internal void RaiseRedlineChanged(string Caption) {
            this.RaiseRedlineChanged(Caption, true);
        }

        /// <summary>
        /// Toolbar state and the construction helper are refreshed before listeners run, so a
        /// handler that reads the toolbar or the selection sees the new state. The null check skips
        /// raising when nobody has subscribed.
        /// </summary>
        internal void RaiseRedlineChanged(string Caption, bool GeometryChanged) {
            this.UpdateToolbarState();
            this.UpdateSelectedConstructionHelper();

            if (this.RedlineChanged != null) {
                this.RedlineChanged(this, Caption, GeometryChanged);
            }
        }

        /// <summary>
        /// Passes only the modified graphic, with no sender, to GraphicModified subscribers.
        /// </summary>
        internal void RaliseGraphicModified(esgGraphic Graphic) {
            if (this.GraphicModified != null) {
                this.GraphicModified(Graphic);
            }
        }

        /// <summary>
        /// Sends an empty string through Prompt when a handler is attached.
        /// </summary>
        internal void RaisePrompt() {
            if (this.Prompt != null) {
                this.Prompt("");
            }
        }

        internal void RaisePrompt(string Message) {
            if (this.Prompt != null) {
                this.Prompt(Message);
            }
        }

        /// <summary>
        /// The surface's GetPieceInfo asks the host, which fills Info with the piece's material.
        /// </summary>
        private void surface_GetPieceMaterialInfo(object Sender, MaterialInfo Info) {
            // With no host handler attached, Info goes back to the surface as it came in,
            // unfilled.
            if (this.GetPieceMaterialInfo != null) {
                this.GetPieceMaterialInfo(this, Info);
            }
        }
        #endregion

        #region Context Menu
        /// <summary>
        /// Opens the drawing tools dialog preloaded from surface. On OK it redraws and raises
        /// ToolChanged; on any result it then disposes the dialog, refreshes the toolbar and
        /// redraws again, so the drawing is redrawn twice after OK.
        /// </summary>
        private void cmdDrawingTools_Click(object sender, EventArgs e) {
            MiraRa.Tools.frmDrawTools dlg = new MiraRa.Tools.frmDrawTools();
            dlg.LoadProperties(this.surface);
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                this.RefreshDrawing();

                if (this.ToolChanged != null) {
                    this.ToolChanged(this, null);
                }
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // once its result has been read.
            dlg.Dispose();
            this.UpdateToolbarState();
            this.RefreshDrawing();
        }
        #endregion
    }
}
