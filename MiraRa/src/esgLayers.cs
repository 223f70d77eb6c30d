/*
 * Holds the drawing's layers as an ordered list and works on them as a whole. Selection lives in
 * each graphic's Selected flag, and the properties here query and change it across every layer.
 * Filtered views of the graphics are yielded lazily. The whole set is saved as a Redlines element
 * with one Layer child per layer, and XMLLoad clears the list and rebuilds it from that form. The
 * XML property, Export, Import and the clipboard methods all go through these two routes. Reading
 * CurrentLayer, FirstLayer or LastLayer on an empty list adds an unnamed layer, so those getters
 * change the collection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Drawing;
using ESVisualizer;
using SYTAREX.Services;

namespace MiraRa {
    public class esgLayers : List<esgLayer> {

        #region Constants
        private const float SCALE_DIMENSTION = 0.7F;
        #endregion
        /// <summary>
        /// Replaced by a new group on every read of SelectionGroup; it is not kept in step with
        /// later selection changes.
        /// </summary>
        private esgGroup _Selection = null;
        public bool LockBitmaps = false;
        /// <summary>
        /// Combined bounds of all layers as of the last RefreshExtents call.
        /// </summary>
        private esgRegion mrectExtents;
        /// <summary>
        /// Null means no layer was chosen. The CurrentLayer getter then falls back to the first
        /// layer, while XMLSave writes no ID.
        /// </summary>
        public esgLayer _CurrentLayer = null;
        #region Options

        public string Name = "";
        public bool Visible = true;

        #endregion

        #region Constructors
        public esgLayers() : base() { }

        public esgLayers(esgLayer Layer) : this() {
            this.Add(Layer);
        }

        public esgLayers(params esgLayer[] Layers) {
            foreach (var Layer in Layers) {
                this.Add(Layer);
            }
        }

        #endregion

        #region Accessors
        public esgLayer CurrentLayer {
            get {
                // Lazily defaults to the first layer, and creates an empty layer when the list has
                // none.
                if (_CurrentLayer == null) {
                    _CurrentLayer = this.FirstLayer;
                }
                return _CurrentLayer;
            }
            set {
                // A layer not in this list is ignored, and the current layer stays as it was.
                if (this.Contains(value)) {
                    _CurrentLayer = value;
                }
            }
        }

        public esgRegion Extents {
            get {
                return mrectExtents;
            }
        }

        public string SelectionXML {
            get {
                // Holds only the selected graphics, without their layers, under one root element;
                // XMLSaveGraphics leaves out graphics whose IsValid is false.
                XmlDocument xmlFed = new XmlDocument();
                XmlElement xmlRoot = xmlFed.CreateElement("ZennoRia.Selection.XML");
                this.XMLSaveGraphics(xmlRoot, this.Selection);
                xmlFed.AppendChild(xmlRoot);
                return xmlFed.OuterXml;
            }
        }

        public esgGroup SelectionGroup {
            get {
                  // Returns null for zero or one selected graphic. Otherwise each read builds a
                  // new group of the selection, flagged as a selection box.
                  if (!this.MultipleItemsSelected) {
                    return null;
                } else {
                    _Selection = new esgGroup(this.Selection);
                    _Selection.SelectionBox = true;
                    return _Selection;
                }
            }
        }
        #endregion

        #region Methods

        #region ongoing references from Framework
        public bool ItemSelected {
            get {
                // Stops at the first layer that reports a selected graphic, without counting the
                // rest.
                foreach (esgLayer layer in this) {
                    if (layer.FirstSelected != null) return true;
                }
                return false;
            }
        }

        public esgRegion SelectionRegion {
            get {
                // Starts empty and grows to cover each selected graphic, hidden layers included.
                esgRegion rect = esgRegion.Empty;
                foreach (esgGraphic element in this.Selection) {
                    rect.UpdateExtents(element);
                }
                return rect;
            }
        }

        public bool MultipleItemsSelected {
            get {
                return this.CountSelected > 1;
            }
        }

        public int CountSelected {
            get {
                int count = 0;
                // Sums the per-layer counts on every read; MultipleItemsSelected and
                // SingleItemSelected each recount.
                foreach(esgLayer layer in this) {
                    count += layer.CountSelected;
                }
                return count;
            }
        }

        public bool SingleItemSelected {
            get
            {
                return this.CountSelected == 1;
            }
        }

        public esgGraphic FirstSelected {
            get {
                esgGraphic element;
                foreach (esgLayer layer in this) {
                    // The inner loop only makes a layer with no graphics be skipped. The value
                    // read does not depend on g, so the result is the first non-null FirstSelected
                    // of a non-empty layer.
                    foreach (esgGraphic g in layer) {
                        element = layer.FirstSelected;
                        if (element != null) {
                            return element;
                        }
                    }
                }
                return null;
            }
        }

        public esgRegion RefreshExtents() {
            mrectExtents = esgRegion.Empty;
            // Each layer refreshes its own extents before they are merged, so the result covers
            // every layer, visible or not.
            foreach (esgLayer layer in this) {
                layer.RefreshExtents();
                mrectExtents.UpdateExtents(layer.Extents);
            }
            return mrectExtents;
        }

        public void Draw(RenderSurface Surface,Graphics dc) { // debug extents
            // Refreshes the extents on every call and draws them as a red outline of width 3,
            // converted explicitly to esgRectangle.
            esgRectangle rectDebug = (esgRectangle)this.RefreshExtents();
            rectDebug.LineColor = Color.Red;
            rectDebug.LineWidth = 3;
            rectDebug.Draw(Surface, dc);
        }

        /// <summary>
        /// This hides List.Clear rather than overriding it, so the current layer and the extents
        /// are reset only when it is called through an esgLayers reference.
        /// </summary>
        public void Clear() {
            _CurrentLayer = null;
            mrectExtents.Clear();
            base.Clear();
        }

        /// <summary>UnselectAll: Makes all objects unselected
        /// </summary>
        public void UnselectAll() {
            // Covers hidden layers too, unlike SelectAll.
            foreach (esgLayer layer in this) {
                layer.UnselectAll();
            }
        }

        /// <summary>SelectAll: Makes all objects selected
        /// </summary>
        public void SelectAll() {
            foreach (esgLayer layer in this) {
                // Hidden layers are skipped, so their graphics stay unselected.
                if (layer.Visible) {
                    layer.SelectAll();
                }
            }
        }

        public void Move(double X, double Y) {
            foreach (esgLayer layer in this) {
                // Delegates to each layer's own MoveSelected. MoveSelected below instead walks the
                // Selection enumeration and moves each graphic itself.
                layer.MoveSelected(X, Y);
            }
        }

        public void MoveSelected(double X, double Y) {
            foreach (esgGraphic element in this.Selection) {
                element.Move(X, Y);
            }
        }

        public void DeleteSelected() {
            foreach (esgLayer layer in this) {
                layer.DeleteSelected();
            }
        }

        public void LabelGraphics(string Name) {
            esgGraphic element;
            foreach (esgLayer layer in this) {
                // Every graphic in every layer gets the same name, not only the selected ones.
                foreach (esgGraphic g in layer) {
                    element = g;
                    element._Name = Name;
                }
            }
        }

        public void MoveSelectionToBack() {
            foreach (esgLayer layer in this) {
                layer.MoveSelectionToBack();
            }
        }

        public void MoveSelectedToFront() {
            foreach (esgLayer layer in this) {
                layer.MoveSelectedToFront();
            }
        }

        public void FlipH() {
            foreach (esgLayer layer in this) {
                layer.FlipH();
            }
        }

        public void FlipV() {
            foreach (esgLayer layer in this) {
                layer.FlipV();
            }
        }

        public void FlipSelectedH() {
            // The box around the whole selection gives one shared centre, and every graphic is
            // flipped about that single point.
            esgRegion rectCombined = esgRegion.Empty;
            foreach (esgGraphic element in this.Selection) {
                rectCombined.UpdateExtents(element);
            }
            var ptCenter = rectCombined.Center;
            foreach (esgGraphic element in this.Selection) {
                element.FlipH(ptCenter);
            }
        }
        public void FlipSelectedV() {
            // Same shared-centre approach as FlipSelectedH, mirrored vertically.
            esgRegion rectCombined = esgRegion.Empty;
            foreach (esgGraphic element in this.Selection) {
                rectCombined.UpdateExtents(element);
            }
            var ptCenter = rectCombined.Center;
            foreach (esgGraphic element in this.Selection) {
                element.FlipV(ptCenter);
            }
        }

        public void SelectInRectangle(esgLine rectangle, RenderSurface Surface) {
            // The earlier selection is dropped, so this replaces the selection rather than adding
            // to it.
            UnselectAll();
            var r = (RectangleF)rectangle;
            // Drag direction picks the mode. A drag from left to right selects only graphics whose
            // handles all lie inside. Any other drag, including one with equal start and end X,
            // selects graphics with any handle inside or crossing the rectangle.
            if (rectangle.Start.X < rectangle.End.X) {
                // select in rectangle requires all vertices to be included
                foreach (esgLayer layer in this) {
                    foreach (esgGraphic element in layer) {
                        // Graphics hidden by the surface's bitmap or annotation switches are left
                        // untouched. Layer visibility and locking are not checked.
                        if (this.IncludeInFilter(element, Surface)) {
                            bool inRect = true;
                            // Handles are numbered from 1, hence i + 1. A graphic with no handles
                            // keeps inRect true and so is selected.
                            for (int i = 0; i < element.HandleCount; i++) {
                                if (!r.Contains((PointF)element.GetHandle(i + 1))) {
                                    inRect = false;
                                    break;
                                }
                            }
                            element.Selected = inRect;
                            // With LockBitmaps set, a rectangle never selects a bitmap, even one
                            // fully inside.
                            if (element is esgBitmap || element is esgBitmap2) {
                                element.Selected = LockBitmaps ? false : inRect; // no group select even if confined!
                            }
                        }
                    }
                }
            } else {
                foreach (esgLayer layer in this) {
                    foreach (esgGraphic element in layer) {
                        if (element.HandleInRectangle(r) || element.IntersectsWith(r, Surface)) {
                            if (this.IncludeInFilter(element, Surface)) {
                                element.Selected = true;
                                if (element is esgBitmap || element is esgBitmap2) {
                                    element.Selected = !LockBitmaps;
                                }
                            }
                        }
                    }
                }
            }
        }

        private bool IncludeInFilter(esgGraphic o, RenderSurface Surface) {       
            // A bitmap is excluded when the surface hides bitmaps. Any non-reflective graphic,
            // bitmaps included, is excluded when the surface hides annotations.
            bool include = true;
            if (!Surface.ShowBitmaps) {
                if (o is esgBitmap || o is esgBitmap2) {
                    include = false;
                }
            }
            if (!o.Reflective && !Surface.ShowAnnotations) {
                include = false;
            }
            return include;
        }

        public void Export(string FileSpec = "") {
            try {
                // An empty FileSpec asks for a file name; cancelling returns without writing or
                // showing a message.
                if (FileSpec.Length == 0) {
                    using (SaveFileDialog fileDialog = new SaveFileDialog()) {
                        fileDialog.Title = "Save Redlines As";
                        fileDialog.Filter = "ZennoRia Redlines (*.btrl)|*.btrl";
                        fileDialog.DefaultExt = "btrl";
                        if (fileDialog.ShowDialog() == DialogResult.Cancel) {
                            return;
                        }
                        FileSpec = fileDialog.FileName;
                    }
                }
                // Writes the same text as the XML property. A failure here or in the dialog is
                // shown in a message box and not rethrown.
                var writer = new StreamWriter(FileSpec);
                writer.WriteLine(XML);
                writer.Close();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "Export Redlines", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        public void Import(string FileSpec) {
            try {
                if (FileSpec.Length == 0) {
                    using (OpenFileDialog fileDialog = new OpenFileDialog()) {
                        fileDialog.Title = "Open Redlines";
                        fileDialog.Filter = "ZennoRia Redlines (*.btrl)|*.btrl";
                        fileDialog.DefaultExt = "btrl";
                        if (fileDialog.ShowDialog() == DialogResult.Cancel) {
                            return;
                        }
                        FileSpec = fileDialog.FileName;
                    }
                }
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities named in the file are not fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(FileSpec);
                // The first child node is taken as the Redlines root, which matches what Export
                // writes, because the XML property emits no declaration. XMLLoad clears the
                // current layers before the file's layers are added.
                XMLLoad(xmlDoc.FirstChild);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "Import Redlines", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Enumerations
        public IEnumerable<esgGraphic> Selection {
            get {
                // Lazy: each enumeration reads the layers again, and hidden layers are included.
                foreach (esgLayer layer in this) {
                    foreach (esgGraphic o in layer) {
                        if (o.Selected) {
                            yield return o;
                        }
                    }
                }
            }
        }
        public IEnumerable<esgGraphic> Graphics {
            get {
                // Every graphic on a visible layer, in list order. The filtered views below use
                // the same visibility rule.
                foreach (esgLayer layer in this) {
                    if (layer.Visible) {
                        foreach (esgGraphic o in layer) {
                            yield return o;
                        }
                    }
                }
            }
        }

        public IEnumerable<esgGraphic> Reflective {
            get {
                foreach (esgLayer layer in this) {
                    if (layer.Visible) {
                        foreach (esgGraphic o in layer) {
                            // Reflective graphics other than bitmaps. Annotations below holds the
                            // non-reflective ones, and Bitmaps and Vectors together give all of
                            // Graphics.
                            if (o.Reflective && !(o is esgBitmap) && !(o is esgBitmap2)) {
                                yield return o;
                            }
                        }
                    }
                }
            }
        }

        public IEnumerable<esgGraphic> Annotations {
            get {
                foreach (esgLayer layer in this) {
                    if (layer.Visible) {
                        foreach (esgGraphic o in layer) {
                            if (!o.Reflective && !(o is esgBitmap) && !(o is esgBitmap2)) {
                                yield return o;
                            }
                        }
                    }
                }
            }
        }

        public IEnumerable<esgGraphic> Bitmaps {
            get {
                foreach (esgLayer layer in this) {
                    if (layer.Visible) {
                        foreach (esgGraphic o in layer) {
                            if (o is esgBitmap || o is esgBitmap2) {
                                yield return o;
                            }
                        }
                    }
                }
            }
        }

        public IEnumerable<esgGraphic> Vectors {
            get {
                foreach (esgLayer layer in this) {
                    if (layer.Visible) {
                        foreach (esgGraphic o in layer) {
                            if (!(o is esgBitmap) && !(o is esgBitmap2)) {
                                yield return o;
                            }
                        }
                    }
                }
            }
        }

        public IEnumerable<esgGraphic> SelectionTopDown(RenderSurface Surface) {
            // Walks layers and graphics in reverse list order, so a caller that stops at the first
            // match gets the one latest in the list. Unlike Selection, it skips hidden layers and
            // graphics filtered out by the surface.
            for (int j = this.Count - 1; j >= 0; j--) {
                var layer = this[j];
                if (layer.Visible) {
                    for (int i = layer.Count - 1; i >= 0; i--) {
                        if (layer[i].Selected && this.IncludeInFilter(layer[i], Surface)) {
                            yield return layer[i];
                        }
                    }
                }
            }
        }

        public IEnumerable<esgGraphic> TopDown(RenderSurface Surface) {
            for (int j = this.Count - 1; j >= 0; j--) {
                var layer = this[j];
                // Skips locked layers as well as hidden ones, and needs no selection.
                if (layer.Visible && !layer.Locked) {
                    for (int i = layer.Count - 1; i >= 0; i--) {
                        if (this.IncludeInFilter(layer[i], Surface)) {
                            yield return layer[i];
                        }
                    }
                }
            }
        }
        #endregion

        #region Layer Management
        public esgLayer FirstLayer {
            get {
                // An empty list gets an unnamed layer so that index 0 always exists; LastLayer
                // does the same.
                if (this.Count == 0) {
                    this.Add(new esgLayer(""));
                }
                return this[0];
            }
        }

        public esgLayer LastLayer {
            get {
                if (this.Count == 0) {
                    this.Add(new esgLayer(""));
                }
                return this[this.Count - 1];
            }
        }
        #endregion

        #region Clipboard
        public void ClipboardCopy() {
            // Copies every layer, not just the selection, as XML under a custom clipboard format
            // name.
            Clipboard.SetData("ESGraphics.Redlines.XML", this.XML);
        }
        public void ClipboardPaste() {
            if (Clipboard.ContainsData("ESGraphics.Redlines.XML")) {
                try {
                    XmlDocument xmlDocFragment = new XmlDocument();
                    xmlDocFragment.XmlResolver = null;
                    xmlDocFragment.LoadXml((string)Clipboard.GetData("ESGraphics.Redlines.XML"));
                    XmlElement xmlNode = (XmlElement)xmlDocFragment.FirstChild;
                    // Only a Redlines root is read. Anything else does nothing, and any exception
                    // in this block is swallowed without a message.
                    if (xmlNode.Name == "Redlines") {
                        foreach (XmlElement node in xmlNode.SelectNodes("Layer")) {
                            string name = node.GetAttribute("LayerName").Trim();
                            // A blank or whitespace-only layer name is pasted as Clipboard, and
                            // layers are matched by that name.
                            if (name.Length == 0) {
                                name = "Clipboard";
                            }
                            esgLayer layer;
                            // A new name makes a new layer with the saved ID, visibility and lock.
                            // A name already present keeps that layer's own settings, but its
                            // graphics are cleared and replaced by the pasted ones.
                            if (!this.ContainsLayerName(name)) {
                                layer = new esgLayer(name);
                                layer.ID = sytarexXML.GetAttribute(node, "ID");
                                // Stores the looked-up name, so a blank name is kept as Clipboard.
                                layer.Name = name;
                                layer.Visible = sytarexXML.GetAttributeBool(node, "Visible", true);
                                layer.Locked = sytarexXML.GetAttributeBool(node, "Locked", false);
                                this.Add(layer);
                            } else {
                                layer = this.GetLayerName(name);
                                layer.Clear();
                            }
                            layer.XMLAppend(node);
                        }
                    }
                } catch {
                }
            }
        }
        #endregion
        #region XML
        public string XML {
            get {
                // Serialises through XMLSave under a Redlines root; InnerXml carries no XML
                // declaration.
                XmlDocument doc = new XmlDocument();
                var ParentNode = doc.CreateElement("Redlines");
                doc.AppendChild(ParentNode);
                XMLSave(ParentNode);
                return doc.InnerXml;
            }
            set {
                // The layers are cleared before parsing, so text that fails to parse leaves the
                // collection empty and the exception reaches the caller.
                this.Clear();
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(value);
                XmlNode xmlNode = doc.FirstChild;
                XMLLoad(xmlNode);
            }
        }

        public void XMLSave(XmlNode ParentNode) {
            XMLSave(ParentNode, this);
        }
        public void XMLSave(XmlNode ParentNode, System.Collections.IEnumerable Layers) {
            // Reads the field, not the property, so no layer is created and no ID is written when
            // none was chosen.
            if (_CurrentLayer != null) {
                sytarexXML.AddAttribute((XmlElement)ParentNode, "CurrentLayerID", _CurrentLayer.ID);
            }
            // CurrentLayerID and Name come from this collection even when Layers is a subset.
            // Every item in Layers must be an esgLayer, or the cast in the foreach throws.
            sytarexXML.AddAttribute((XmlElement)ParentNode, "Name", this.Name);
            foreach (esgLayer layer in Layers) {
                var xmlLayer = ParentNode.OwnerDocument.CreateElement("Layer");
                sytarexXML.AddAttribute(xmlLayer, "ID", layer.ID);
                sytarexXML.AddAttribute(xmlLayer, "LayerName", layer.Name);
                sytarexXML.AddAttribute(xmlLayer, "Visible", layer.Visible);
                sytarexXML.AddAttribute(xmlLayer, "Locked", layer.Locked);
                layer.XMLSave(xmlLayer);
                ParentNode.AppendChild(xmlLayer);
            }
        }

        public void XMLSaveGraphics(XmlNode ParentNode, System.Collections.IEnumerable Graphics) {
            foreach (esgGraphic element in Graphics) {
                // Each valid graphic becomes an element named by its GeometryTypeName. That name
                // must match a case in XMLAppend for the graphic to load back.
                if (element.IsValid()) {
                    var xmlElement = sytarexXML.AddElement(ParentNode, element.GeometryTypeName);
                    element.XMLNodeSave(xmlElement);
                }
            }
        }

        public void XMLAppend(XmlNode ParentNode) {
            // Each child is cast to XmlElement, so a comment or text child throws. Element names
            // not listed in the switch are skipped.
            foreach (XmlElement xmlNode in ParentNode.ChildNodes) {
                switch (xmlNode.Name) {
                    case "Layer":
                        // A Layer element always becomes a new layer, even when its ID or name
                        // matches an existing one.
                        var layer = new esgLayer("");
                        layer.ID = sytarexXML.GetAttribute(xmlNode, "ID");
                        layer.Name = sytarexXML.GetAttribute(xmlNode, "LayerName");
                        layer.Visible = sytarexXML.GetAttributeBool(xmlNode, "Visible", true);
                        layer.Locked = sytarexXML.GetAttributeBool(xmlNode, "Locked", false);
                        layer.XMLLoad(xmlNode);
                        this.Add(layer);
                        break;
                    case "Group":
                        // Bare graphic elements, as written by XMLSaveGraphics, go onto the first
                        // layer, which is created if the list is empty.
                        var group = new esgGroup();
                        group.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(group);
                        break;
                    case "Line":
                        var line = new esgLine();
                        line.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(line);
                        break;
                    case "Rectangle":
                        var rectangle = new esgRectangle();
                        rectangle.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(rectangle);
                        break;
                    case "Rectangle2":
                        var rectangle2 = new esgRectangle2();
                        rectangle2.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(rectangle2);
                        break;
                    case "Ellipse":
                        var ellipse = new esgEllipse();
                        ellipse.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(ellipse);
                        break;
                    case "TextBox":
                        var textbox = new esgTextBox();
                        textbox.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(textbox);
                        break;
                    case "Polyline":
                        var polyline = new esgPolyline();
                        polyline.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(polyline);
                        break;
                    case "Polygon":
                        var polygon = new esgPolygon();
                        polygon.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(polygon);
                        break;
                    case "Dimension":
                        var dimension = new esgDimension();
                        dimension.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(dimension);
                        break;
                    case "Symbol":
                        var symbol = new esgSymbol();
                        symbol.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(symbol);
                        break;
                    case "ArcDimension":
                        var arcdimension = new esgArc3ptDimension();
                        arcdimension.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(arcdimension);
                        break;
                    case "Arc3pt":
                        var arc = new esgArc3pt();
                        arc.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(arc);
                        break;
                    case "Bitmap":
                        var bitmap = new esgBitmap();
                        bitmap.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(bitmap);
                        break;
                    case "Bitmap2":
                        var bitmap2 = new esgBitmap2();
                        bitmap2.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(bitmap2);
                        break;
                    case "Angle":
                        var angle = new esgAngle();
                        angle.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(angle);
                        break;
                    case "PolyDimension":
                        var multi = new esgPolyDimension();
                        multi.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(multi);
                        break;
                    case "CallOut":
                        var callout = new esgCallOut();
                        callout.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(callout);
                        break;
                    case "Circle":
                        // Element names do not always match type names: Circle loads as esgMarker,
                        // and ArcDimension as esgArc3ptDimension.
                        var circle = new esgMarker();
                        circle.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(circle);
                        break;
                    case "CenterRectangle":
                        var clearance = new esgCenterRectangle();
                        clearance.XMLNodeLoad(xmlNode);
                        FirstLayer.Add(clearance); break;
                }
            }
            // Runs after all layers are added, so the ID can be found. An unknown ID sets the
            // field to null, and CurrentLayer then falls back to the first layer.
            string id = sytarexXML.GetAttribute(ParentNode, "CurrentLayerID");
            if (id.Length > 0) {
                _CurrentLayer = this.GetLayer(id);
            }
        }

        private esgLayer GetLayer(string ID) {
            foreach (esgLayer layer in this) {
                // Returns the first layer with this ID, or null.
                if (layer.ID == ID) {
                    return layer;
                }
            }
            return null;
        }

        private esgLayer GetLayerName(string Name) {
            foreach (esgLayer layer in this) {
                // Case- and culture-sensitive comparison; when names repeat, the first match wins.
                if (string.Compare(layer.Name, Name) == 0) {
                    return layer;
                }
            }
            return null;
        }

        internal bool ContainsLayerName(string Name) {
            foreach (esgLayer layer in this) {
                if (string.Compare(layer.Name, Name) == 0) {
                    return true;
                }
            }
            return false;
        }
        public void XMLLoad(XmlNode ParentNode) {
            // Clears first, so loading replaces the layers; XMLAppend alone adds to the existing
            // ones.
            this.Clear();
            XMLAppend(ParentNode);
        }
        #endregion
        #region SVG
        public virtual string SVG(RenderSurface Surface = null) {
            XmlDocument xmlDoc = new XmlDocument();
            // Joins the SVG fragments of graphics on visible layers, one per line, after a leading
            // space. Empty fragments are dropped, and Surface, which may be null, is passed to
            // each graphic.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(" ");
            string svgElement;
            foreach (esgGraphic element in this.Graphics) {
                svgElement = element.SVG(xmlDoc, Surface);
                if (svgElement.Length > 0) {
                    sb.AppendLine(svgElement);
                }
            };
            return sb.ToString();
        }
        #endregion
    }
    #endregion
}
