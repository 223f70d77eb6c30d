/*
 * Builds an HTML report from an XML template and shows it in an embedded web browser. BuildReport
 * reads the template's named sections in a fixed order: header, piece, weld, zones, each displayed
 * probe with its wedge, transducer and beamsets, then footer. It fills each section's placeholders
 * from the matching model object through ReportService.FillHTML, and replaces preview tags with
 * PNG images drawn on a hidden render surface. That surface is shared scratch state, so every
 * preview must clear its layer, redraw, set the view and then export, in that order. Drawing tags
 * are resolved last, over the whole text, and the page is saved as report.htm in the temp folder
 * beside the copied logo and template images. The DEBUG define keeps this file's Debug.Print calls
 * compiled.
 */
#define DEBUG
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MiraRa;
using MiraRa.Geometry;
using System.Drawing.Extended;
using SYTAREX.Services;
using System.Diagnostics;
using ZennoRia.PA;
using ZennoRia.UTObjects.Weld;
using SYTAREX.UI.Misc;
using System.Reflection;
using ZennoRia.Misc;

namespace ZennoRia.Reporting
{
    public class ReportPreview :UserControl
    {
        /// <summary>
        /// Default pixel width for probe previews; the matching default height passed alongside it
        /// is -400, and a tag's own size overrides both.
        /// </summary>
        private const int PREVIEW_WIDTH = 600;
		/// <summary>
		/// Each tag pattern matches text such as "[[Preview:300,200]]" lazily, up to the first
		/// "]]", so one match never runs into a later tag on the same line. Anything after a colon
		/// inside the tag is read as parameters by the Replace methods.
		/// </summary>
		private const string REGEX_PREVIEW = "\\[\\[Preview(.*?)\\]\\]";
		private const string REGEX_BEAMPREVIEW = "\\[\\[BeamPreview(.*?)\\]\\]";
        private const string REGEX_FULL = "\\[\\[DrawingFull(.*?)\\]\\]";
        private const string REGEX_SIDE = "\\[\\[DrawingSide(.*?)\\]\\]";
        private const string REGEX_TOP = "\\[\\[DrawingTop(.*?)\\]\\]";
        private int mintImageNum;


        /// <summary>
        /// The dimension formatters come from the main form. A failure while hooking them is
        /// swallowed, so the control can still be created.
        /// </summary>
        public ReportPreview()
        {
            InitializeComponent();
            BackColor = Color.White;
            try
            {
                renderPreview.FormatDimension += new FormatDimensionArgs(Program.MainForm.renderBox_FormatDimension);
                renderPreview.FormatPolyDimension += new FormatPolyDimensionArgs(Program.MainForm.renderBox_FormatPolyDimension);
            }
            catch { }
            renderPreview.Pad = 5;
        }
        /// <summary>
        /// Removal works with fresh delegate instances because C# delegate equality compares target
        /// and method, so these match the ones added in the constructor.
        /// </summary>
        ~ReportPreview()
        {
            try
            {
                renderPreview.FormatDimension -= new FormatDimensionArgs(Program.MainForm.renderBox_FormatDimension);
                renderPreview.FormatPolyDimension -= new FormatPolyDimensionArgs(Program.MainForm.renderBox_FormatPolyDimension);
            }
            catch { }
        }

        /// <summary>
        /// Setting this replaces the browser content directly; it bypasses the template, temp files
        /// and preview images that BuildReport produces.
        /// </summary>
        public string DocumentText
        {
            get { return htmlPreview.DocumentText;  }
            set { htmlPreview.DocumentText = value; }
        }

        /// <summary>
        /// Renders a reference page into the browser. It lists the public property and field names,
        /// with their types, for the piece and each probe, wedge, transducer and beamset type that
        /// report sections are filled from. Default-constructed instances are used only to reach
        /// their runtime types, so their values never appear.
        /// </summary>
        public void AvailableFields()
        {
            sytarexHTML HTML = new sytarexHTML();
            HTML.HTML();
            HTML.Body();
            // The stylesheet link is a file URL built from the startup folder, with backslashes
            // turned into forward slashes as URLs require.
            HTML.Head("Field Summary", "file:///" + Application.StartupPath.Replace("\\", "/") + "/styles.css");
            HTML.H1("Field Summary");

            PAProbe p = new PAProbe();
            Piece pi = new Piece();
            PAWedge WP = new PAWedge(p);
            PATransducer TP = new PATransducer(p);
            PABeamsetLinear BSP = new PABeamsetLinear(pi, p);
            PABeamsetSectorial BSS = new PABeamsetSectorial(pi, p);
            PABeamsetSingle BSSi = new PABeamsetSingle(pi, p);
            PABeamsetReference BSR = new PABeamsetReference(pi, p);

            AddObjectFields(HTML, pi);
            AddObjectFields(HTML, p);
            AddObjectFields(HTML, WP);
            AddObjectFields(HTML, TP);
            AddObjectFields(HTML, BSP);
            AddObjectFields(HTML, BSS);
            AddObjectFields(HTML, BSSi);
            AddObjectFields(HTML, BSR);

            HTML.Body_();
            HTML.HTML_();

            htmlPreview.DocumentText = HTML.ToString();
        }
        /// <summary>
        /// Lists the runtime type's public members only, because GetProperties and GetFields
        /// without binding flags return public instance and static members. Properties come first,
        /// then fields, each shown as "Name  (Type)".
        /// </summary>
        private void AddObjectFields(sytarexHTML HTML, object SourceObject)
        {
            Type o = SourceObject.GetType();
            HTML.H2(o.Name);
            HTML.ListUnOrdered();
            foreach (PropertyInfo item in o.GetProperties()) { HTML.ListItem(item.Name + "  (" + item.PropertyType + ")"); }
            foreach (FieldInfo item in o.GetFields()) { HTML.ListItem(item.Name + "  (" + item.FieldType + ")"); }
            HTML.ListUnOrdered_();
        }

        /// <summary>
        /// Path.GetTempFileName creates a new empty file and returns a unique path. Appending
        /// ".png" gives a fresh image name on every call, so previews within one build never
        /// overwrite each other. The empty placeholder file stays behind next to each image.
        /// </summary>
        private string GetNextImageName()
        {
            return string.Format("{0}.png", Path.GetTempFileName());
        }

        /// <summary>
        /// Copies the company logo and every jpg, png, bmp and gif from the template folder into
        /// the temp folder. report.htm is saved there, so images that the template names without a
        /// folder resolve beside it.
        /// </summary>
        private void CopySupportFiles()
        {
            CopyCompanyLogo();
            CopySupportFileType("*.jpg");
            CopySupportFileType("*.png");
            CopySupportFileType("*.bmp");
            CopySupportFileType("*.gif");
        }
        /// <summary>
        /// Picks the logo in priority order: the image stored in the drawing info, then
        /// DefaultCompanyLogo.png, then Eclipse.png from the template folder. If none exists, no
        /// logo file is left at the destination.
        /// </summary>
        private void CopyCompanyLogo()
        {
            CompressedImage logo = Program.DrawingInfo.CompanyLogo;
            String dst = ReportService.CompanyLogoPath;
            String defaultlogo = Program.ReportTemplatePath() + "DefaultCompanyLogo.png";
            String eclipse = Program.ReportTemplatePath() + "Eclipse.png";

            try
            {
                // delete existing company logo file
                if (File.Exists(dst))
                {
                    // The read-only flag is cleared first because File.Delete throws on a
                    // read-only file, which would leave the old logo in place.
                    FileInfo fi = new FileInfo(dst);
                    fi.IsReadOnly = false;
                    fi.Delete();
                }


                if (logo.Image != null) logo.FileSave(dst); // save imagefile from drawing info
                else if (File.Exists(defaultlogo)) File.Copy(defaultlogo, dst, true); // use defaultlogo
                else if (File.Exists(eclipse)) File.Copy(eclipse, dst, true); // use eclipse logo
                else File.Delete(dst); // delete logo

                if (File.Exists(dst))
                {
                    // The attributes are reset to Normal so the next build can delete or overwrite
                    // the file even if the copied source was read-only.
                    FileInfo fi = new FileInfo(dst);
                    fi.Attributes = FileAttributes.Normal;
                }
            }
            catch (Exception ex)
            {
                // Logo failures are only logged; the report still builds, just without an updated
                // logo file.
                System.Diagnostics.Debug.Print("Unable to CopyCompanyLogo: " + ex.Message);
            }
        }
        /// <summary>
        /// Takes a wildcard such as "*.png" and searches only the top level of the template folder.
        /// Files are copied with overwrite on. A file that fails to copy, for example because it is
        /// locked, is skipped silently so the rest still copy.
        /// </summary>
        private void CopySupportFileType(string FileType)
        {
            string[] imglist = Directory.GetFiles(Program.ReportTemplatePath(), FileType);

            foreach (string path in imglist)
            {
                try
                {
                    string dst = sytarexFileSpec.ExtractFullName(path);
                    File.Copy(path, Program.TempPath() + dst, true);
                }
                catch { }
            }

        }
        
        /// <summary>
        /// Builds the whole report in one pass on the UI thread. Each template section is an
        /// element directly under the template's first node, and its InnerText is HTML with
        /// placeholders. A missing section is simply skipped. Sections are appended to the output
        /// in the order coded here, whatever their order in the template.
        /// </summary>
        public void BuildReport(XmlDocument Template)
        {
            htmlPreview.Visible = false;
            panelStatus.Visible = true;
            // DoEvents lets the status panel paint before the long, blocking build starts.
            System.Windows.Forms.Application.DoEvents();

            int blocks = 0;

            XmlNode node;
            XmlNode templateDoc = Template.FirstChild;
            string HTMLStyles = "";

            // Clearing the layers and borrowing the redline current layer as tempLayer gives every
            // preview below a single scratch layer, which each one clears before drawing.
            renderPreview.Layers.Clear();
            esgLayer tempLayer = renderPreview.Redlines.CurrentLayer;

            mintImageNum = 0;
            // Support files are copied before any HTML is written, so the images already sit
            // beside report.htm when the browser loads it.
            CopySupportFiles();

            sytarexHTML HTML = new sytarexHTML();
            String workFile = Program.TempPath() + "report.htm";

            node = templateDoc.SelectSingleNode("Styles");
            if (node != null)  HTMLStyles = node.InnerText;
                               
            HTML.HTMLStart("", HTMLStyles);

            node = templateDoc.SelectSingleNode("Header");
            if (node != null)
            {
                // The header is filled twice, first from the drawing info and then from the piece,
                // so it can use placeholders from both objects. The footer is filled the same way.
                String header = ReportService.FillHTML(node.InnerText, Program.DrawingInfo);
                header = ReportService.FillHTML(header, Program.Piece);
                HTML.WriteLine(header);
            }

            // The piece section used depends on PieceMode: Custom and IDOD each have their own
            // section, and any other mode falls back to "Piece".
            if (Program.Piece.PieceMode == PieceTypeEnum.Custom) node = templateDoc.SelectSingleNode("PieceCustom");
            else if (Program.Piece.PieceMode == PieceTypeEnum.IDOD) node = templateDoc.SelectSingleNode("PieceIDOD");
            else node = templateDoc.SelectSingleNode("Piece");

            if (node != null)
            {
                String html = ReportService.FillHTML(node.InnerText, Program.Piece);
                if (HTMLContainsPreviewTag(html, REGEX_PREVIEW))
                {
                    // The piece and weld previews use the same drawing, the weld profile zoomed to
                    // fit and centred, exported at 400x300 unless the tag gives a size.
                    tempLayer.Clear();
                    Program.Piece.RenderWeldProfile(tempLayer);
                    renderPreview.ZoomFit(FitAlignment.Center, 0);
                    ReplacePreviewTag(ref html, 400, 300, REGEX_PREVIEW);
                }
                HTML.WriteLine(html);
            }





            // The weld section is skipped for custom pieces. An advanced bevel is cast first, so
            // it is passed to FillHTML typed as esgAdvancedWeldBevel.
            node = templateDoc.SelectSingleNode("Weld");
            if (node != null && Program.Piece.PieceMode != PieceTypeEnum.Custom)
            {
                String html;

                if (Program.Piece.WeldGeometry is esgAdvancedWeldBevel)
                {
                    esgAdvancedWeldBevel advBevel = (esgAdvancedWeldBevel)Program.Piece.WeldGeometry;
                    html = ReportService.FillHTML(node.InnerText, advBevel);
                }
                else
                {
                    html = ReportService.FillHTML(node.InnerText, Program.Piece.WeldGeometry);
                }
                if (HTMLContainsPreviewTag(html, REGEX_PREVIEW))
                {
                    tempLayer.Clear();
                    Program.Piece.RenderWeldProfile(tempLayer);
                    renderPreview.ZoomFit(FitAlignment.Center, 0);
                    ReplacePreviewTag(ref html, 400, 300, REGEX_PREVIEW);
                }
                HTML.WriteLine(html);
            }

            // The zones section is written only when the weld is an advanced bevel whose ShowZones
            // is set. Its preview draws the weld geometry plus the zones on the scratch layer at a
            // default of 500x400.
            if (Program.Piece.WeldGeometry is esgAdvancedWeldBevel)
            {
                esgAdvancedWeldBevel advBevel = (esgAdvancedWeldBevel)Program.Piece.WeldGeometry;
                node = templateDoc.SelectSingleNode("Zones");
                if (node != null && advBevel.ShowZones)
                {
                    string html = ReportService.FillHTML(node.InnerText, advBevel);
                    if (HTMLContainsPreviewTag(html, REGEX_PREVIEW))
                    {
                        tempLayer.Clear();

                        tempLayer.Add(Program.Piece.WeldGeometry);
                        advBevel.AddWeldZonesToLayer(tempLayer, true);
                        renderPreview.ZoomFit(FitAlignment.Center, 0);
                        ReplacePreviewTag(ref html, 500, 400, REGEX_PREVIEW);
                    }
                    HTML.WriteLine(html);
                }
            }


            // Only probes marked DisplayOnDrawing are reported. The type tests run in order, so a
            // box that matches several types takes the first matching branch.
            foreach (ProbeUIBox probebox in Program.MainForm.mcolProbes)
            {
                String html = "";
                if (!probebox.DisplayOnDrawing) continue;
                if (probebox is PAProbeUIBox)
                {
                    PAProbeUIBox paprobebox = (PAProbeUIBox)probebox;
                    node = templateDoc.SelectSingleNode("PAProbe");
                    if (node != null)
                    {
                        html = ReportService.FillHTML(node.InnerText, paprobebox.Probe);
                        // A probe preview is drawn only when the probe has a wedge. Without one,
                        // every preview tag is removed so no raw tag text is left in the page.
                        if (paprobebox.Probe.HasWedge)
                        {
                            if (HTMLContainsPreviewTag(html, REGEX_PREVIEW))
                            {
                                tempLayer.Clear();
                                paprobebox.Probe.RenderPreview(tempLayer);
                                ReplacePreviewTag(ref html, PREVIEW_WIDTH, -400, REGEX_PREVIEW);
                            }
                        }
                        else html = Regex.Replace(html, REGEX_PREVIEW, "");
                        HTML.WriteLine(html);

                    }
                  

                    // The wedge section depends on HasWedge; the transducer section is written for
                    // every PA probe.
                    if (paprobebox.Probe.HasWedge)
                    {
                        node = templateDoc.SelectSingleNode("PAWedge");
                        if (node != null)HTML.WriteLine(ReportService.FillHTML(node.InnerText, paprobebox.Probe.Wedge));
                    }


                    node = templateDoc.SelectSingleNode("PATransducer");
                    if (node != null)HTML.WriteLine(ReportService.FillHTML(node.InnerText, paprobebox.Probe.Transducer));



                    // Each displayed beamset writes its own section. html is reset to empty first,
                    // so a beamset type with no template section writes an empty line rather than
                    // text from the previous beamset.
                    foreach (BeamButton button in paprobebox.Probe.Beamsets)
                    {
                        if (!button.BeamsetPA.DisplayOnDrawing) continue;
                        html = "";



                        // Zonal beamsets write the BeamsetZonal section once, then one BeamZonal
                        // section for each displayed beam. Each beam section can have its own
                        // colour swatch and beam preview.
                        if (button.BeamsetPA is PABeamsetZonal)
                        {
                            PABeamsetZonal PABS = (PABeamsetZonal)button.BeamsetPA as PABeamsetZonal;
                            node = templateDoc.SelectSingleNode("BeamsetZonal");
                            if (node != null)
                            {
                                html = ReportService.FillHTML(node.InnerText, PABS);
                                HTML.WriteLine(html);

                                foreach (PABeamZonal PB in PABS.Beams)
                                {
                                    if (!PB.DisplayOnDrawing) continue;
                                    XmlNode node2 = templateDoc.SelectSingleNode("BeamZonal");
                                    if (node2!=null)
                                    {
                                        html = node2.InnerText;
                                        // The colour swatch is inserted before FillHTML runs, so
                                        // the colour tag is gone by the time the placeholders are
                                        // filled.
                                        AddColorBlock(ref html,"[[BeamColorStart]]", PB.BeamColorStart, ref blocks);
                                       
                                        html = ReportService.FillHTML(html, PB);

                                        if (HTMLContainsPreviewTag(html, REGEX_BEAMPREVIEW))
                                        {

                                            tempLayer.Clear();
                                            Program.Piece.RenderSideViewSimple(tempLayer);
                                            // The probe is drawn into its own layer and then
                                            // copied onto the scratch layer, so probeLayer.Extents
                                            // covers only the probe. ReplaceBeamPreviewTag needs
                                            // that for ZoomProbe.
                                            esgLayer probeLayer = new esgLayer("");
                                            paprobebox.Probe.RenderSideView(probeLayer, true);
                                            probeLayer.CopyGraphicsToLayer(tempLayer);
                                            probeLayer.RefreshExtents();

                                            PB.RenderToLayer(tempLayer);
                                            // The weld zones also go into a separate layer, so
                                            // their extents can serve as the weld region for
                                            // ZoomProbe and ZoomWeld.
                                            esgAdvancedWeldBevel adv = (esgAdvancedWeldBevel)Program.Piece.WeldGeometry;

                                            esgLayer weldLayer = new esgLayer("");
                                            adv.AddWeldZonesToLayer(weldLayer, false);

                                            weldLayer.CopyGraphicsToLayer(tempLayer);
                                            weldLayer.RefreshExtents();

                                            renderPreview.ZoomFit(FitAlignment.Center, 0);
                                            ReplaceBeamPreviewTag(ref html, 300,200, probeLayer.Extents, weldLayer.Extents, REGEX_BEAMPREVIEW);
                                        }
                                        HTML.WriteLine(html);
                                    }
                                }
                            }

                        }
                        else
                        {
                            if (button.BeamsetPA is PABeamsetLinear)
                            {
                                node = templateDoc.SelectSingleNode("BeamsetLinear");
                                if (node != null)
                                {
                                    html = node.InnerText;
                                    AddColorBlock(ref html, "[[BeamColorStart]]", (button.BeamsetPA as PABeamsetLinear).BeamColorStart, ref blocks);
                                    html = ReportService.FillHTML(html, button.BeamsetPA as PABeamsetLinear);
                                }
                            }
                            else if (button.BeamsetPA is PABeamsetSectorial)
                            {
                                node = templateDoc.SelectSingleNode("BeamsetSectorial");
                                if (node != null)
                                {
                                    html = node.InnerText;
                                    AddColorBlock(ref html, "[[BeamColorStart]]", (button.BeamsetPA as PABeamsetSectorial).BeamColorStart, ref blocks);
                                    html = ReportService.FillHTML(html, button.BeamsetPA as PABeamsetSectorial);
                                }
                            }
                            else if (button.BeamsetPA is PABeamsetSingle)
                            {
                                node = templateDoc.SelectSingleNode("BeamsetSingle");
                                if (node != null)
                                {
                                    html = node.InnerText;
                                    AddColorBlock(ref html, "[[BeamColorStart]]", (button.BeamsetPA as PABeamsetSingle).BeamColorStart, ref blocks);
                                    html = ReportService.FillHTML(html, button.BeamsetPA as PABeamsetSingle);
                                }
                            }
                            else if (button.BeamsetPA is PABeamsetReference)
                            {
                                node = templateDoc.SelectSingleNode("BeamsetReference");
                                if (node != null)
                                {
                                    html = node.InnerText;
                                    AddColorBlock(ref html, "[[BeamColorStart]]", (button.BeamsetPA as PABeamsetReference).BeamColorStart, ref blocks); html = ReportService.FillHTML(html, button.BeamsetPA as PABeamsetReference);
                                }
                            }
                            else if (button.BeamsetPA is PABeamsetSpread)
                            {
                                node = templateDoc.SelectSingleNode("BeamsetSpread");
                                if (node != null)
                                {
                                    html = node.InnerText;
                                    AddColorBlock(ref html, "[[BeamColorStart]]", (button.BeamsetPA as PABeamsetSpread).BeamColorStart, ref blocks); html = ReportService.FillHTML(html, button.BeamsetPA as PABeamsetSpread);
                                }
                            }

                            // The beam preview for non-zonal beamsets shows the simple side view
                            // of the piece, the probe and this one beamset. The weld geometry's
                            // region is used as the zoom target.
                            if (HTMLContainsPreviewTag(html, REGEX_BEAMPREVIEW))
                            {

                                tempLayer.Clear();
                                Program.Piece.RenderSideViewSimple(tempLayer);
                                esgLayer probeLayer = new esgLayer("");
                                paprobebox.Probe.RenderSideView(probeLayer, true);
                                probeLayer.CopyGraphicsToLayer(tempLayer);
                                probeLayer.RefreshExtents();

                                button.BeamsetPA.RenderToLayer(tempLayer);
                                esgRegion weldRegion = new esgRegion(Program.Piece.WeldGeometry);

                                renderPreview.ZoomFit(FitAlignment.Center, 0);
                                ReplaceBeamPreviewTag(ref html, 300, 200, probeLayer.Extents, weldRegion, REGEX_BEAMPREVIEW);
                            }	
                            HTML.WriteLine(html);

                        }
                    }
                }



                else if (probebox is TOFDProbeUIBox)
                {
                    // TOFD probes always write their wedge and transducer sections, with no wedge
                    // check. Both the probe preview and the beam preview can appear in the TOFD
                    // probe section. The beam preview draws all of the probe's beamsets through
                    // AddBeamsetsToDrawing.
                    TOFDProbeUIBox ut = (TOFDProbeUIBox)probebox;
                    node = templateDoc.SelectSingleNode("TOFDProbe");
                    if (node != null)
                    {
                        html = ReportService.FillHTML(node.InnerText, ut.Probe);
                        if (HTMLContainsPreviewTag(html, REGEX_PREVIEW))
                        {
                            tempLayer.Clear();
                            ut.Probe.RenderPreview(tempLayer);
                            ReplacePreviewTag(ref html, PREVIEW_WIDTH, -400, REGEX_PREVIEW);
                        }
                        if (HTMLContainsPreviewTag(html, REGEX_BEAMPREVIEW))
                        {

                            tempLayer.Clear();
                            Program.Piece.RenderSideViewSimple(tempLayer);
                            esgLayer probeLayer = new esgLayer("");
                            ut.Probe.RenderSideView(probeLayer, true);
                            probeLayer.CopyGraphicsToLayer(tempLayer);
                            probeLayer.RefreshExtents();
                            ut.Probe.AddBeamsetsToDrawing(tempLayer);
                            esgRegion weldRegion = new esgRegion(Program.Piece.WeldGeometry);

                            renderPreview.ZoomFit(FitAlignment.Center, 0);
                            ReplaceBeamPreviewTag(ref html, 300, 200, probeLayer.Extents, weldRegion, REGEX_BEAMPREVIEW);
                        }	
                        HTML.WriteLine(html);
                    }

                    node = templateDoc.SelectSingleNode("UTWedge");
                    if (node != null)HTML.WriteLine(ReportService.FillHTML(node.InnerText, ut.Probe.Wedge));
                    node = templateDoc.SelectSingleNode("UTTransducer");
                    if (node != null)HTML.WriteLine(ReportService.FillHTML(node.InnerText, ut.Probe.Transducer));
                }
                else if (probebox is UTProbeUIBox)
                {
                    UTProbeUIBox ut = (UTProbeUIBox)probebox;
                    node = templateDoc.SelectSingleNode("UTProbe");
                    if (node != null)
                    {
                        html = ReportService.FillHTML(node.InnerText, ut.Probe);

                        // As with PA probes, a UT probe without a wedge has its preview tags
                        // removed, while a beam preview is still drawn if its tag is present.
                        if (ut.Probe.HasWedge)
                        {
                            if (HTMLContainsPreviewTag(html, REGEX_PREVIEW))
                            {
                                tempLayer.Clear();
                                ut.Probe.RenderPreview(tempLayer);
                                ReplacePreviewTag(ref html, PREVIEW_WIDTH, -400, REGEX_PREVIEW);
                            }
                        }
                        else 
                        {   
                            html = Regex.Replace(html, REGEX_PREVIEW, "");
                        }

                        


                        if (HTMLContainsPreviewTag(html, REGEX_BEAMPREVIEW))
                        {
                            tempLayer.Clear();
                            Program.Piece.RenderSideViewSimple(tempLayer);
                            esgLayer probeLayer = new esgLayer("");
                            ut.Probe.RenderSideView(probeLayer, true);
                            probeLayer.CopyGraphicsToLayer(tempLayer);
                            probeLayer.RefreshExtents();
                            ut.Probe.AddBeamsetsToDrawing(tempLayer);
                            esgRegion weldRegion = new esgRegion(Program.Piece.WeldGeometry);

                            renderPreview.ZoomFit(FitAlignment.Center, 0);
                            ReplaceBeamPreviewTag(ref html, 300, 200, probeLayer.Extents, weldRegion, REGEX_BEAMPREVIEW);
                        }	


                        HTML.WriteLine(html);
                    }
                    if (ut.Probe.HasWedge)
                    {
                        node = templateDoc.SelectSingleNode("UTWedge");
                        if (node != null)HTML.WriteLine(ReportService.FillHTML(node.InnerText, ut.Probe.Wedge));
                    }
                    node = templateDoc.SelectSingleNode("UTTransducer");
                    if (node != null)HTML.WriteLine(ReportService.FillHTML(node.InnerText, ut.Probe.Transducer));
                }
            }








            node = templateDoc.SelectSingleNode("Footer");
            if (node != null)
            {
                String footer = ReportService.FillHTML(node.InnerText, Program.DrawingInfo);
                footer = ReportService.FillHTML(footer, Program.Piece);
                HTML.WriteLine(footer);
            }

            // Drawing tags are resolved after every section is written, so a drawing tag works in
            // any section, including the header and footer.
            String s = HTML.Text;
 
            ProcessDrawingTags(ref s);
            HTML.Text = s;

            // The workspace file name is filled in last, after all sections and drawing tags have
            // been resolved.
            HTML.Replace("[[WorkspaceFileName]]", Program.MainForm.mstrFileName);


            HTML.HTMLEnd();
            HTML.Save(workFile);

            // The browser loads the saved file rather than an in-memory string, so the relative
            // image names in the page resolve against the temp folder.
            htmlPreview.Navigate(workFile);
            panelStatus.Visible = false;
            htmlPreview.Visible = true;
        }

        /// <summary>
        /// Only reports whether the pattern occurs, so callers can skip the cost of rendering when
        /// a section has no such tag.
        /// </summary>
        private bool HTMLContainsPreviewTag(string HTML,string pattern="\\[\\[Preview(.*?)\\]\\]")
        {
            return Regex.Matches(HTML, pattern).Count > 0;
        }

        /// <summary>
        /// Only the first matching tag is parsed, but Regex.Replace swaps every match for the same
        /// image. Two preview tags in one section therefore share the first tag's size. For
        /// "[[Preview:300,200]]" the text after the colon is "300,200", which gives width 300 and
        /// height 200. Segments are split on ';' and any segment with a comma sets the size. A
        /// number that fails to parse is ignored; if only the height fails, the new width is kept.
        /// </summary>
        private void ReplacePreviewTag(ref String HTML, int DefaultWidth, int DefaultMaxHeight, string pattern = "\\[\\[Preview(.*?)\\]\\]")
        {
            bool zoomToFit = true;

            Match Mat = Regex.Match(HTML, pattern);
            string tag = Mat.ToString();
            try
            {
                if (tag.Contains(":"))
                {
                    String Parameters = tag.Substring(tag.IndexOf(":") + 1).Replace("]]", "");
                    foreach (string s in Parameters.Split(';'))
                    {
                        if (s.Contains(","))
                        {
                            string[] items = s.Split(',');
                            DefaultWidth = int.Parse(items[0]);
                            DefaultMaxHeight = int.Parse(items[1]);
                        }
                    }
                }
            }
            catch { }

            {    
                String HTMLIMage = GeneratePreviewImgHtml(DefaultWidth, DefaultMaxHeight, zoomToFit);
                HTML = Regex.Replace(HTML, pattern, HTMLIMage);
            }
        }

        /// <summary>
        /// Uses the same size parsing as ReplacePreviewTag and adds two view keywords. "ZoomProbe"
        /// zooms to the combined extents of the probe and weld regions, padded by 1. "ZoomWeld"
        /// zooms to the weld region alone, padded by 1. Either one turns zoomToFit off, so the
        /// export keeps that view. Example: "[[BeamPreview:300,200;ZoomWeld]]" gives a 300x200
        /// image framed on the weld.
        /// </summary>
        private void ReplaceBeamPreviewTag(ref String HTML, int DefaultWidth, int DefaultMaxHeight, esgRegion probeRegion, esgRegion weldRegion, string pattern = "\\[\\[Preview(.*?)\\]\\]")
        {
            bool zoomToFit = true;

            Match Mat = Regex.Match(HTML, pattern);

            string tag = Mat.ToString();
            try
            {
                if (tag.Contains(":"))
                {
                    String Parameters = tag.Substring(tag.IndexOf(":") + 1).Replace("]]", "");
                    foreach (string s in Parameters.Split(';'))
                    {
                        if (s.Contains(","))
                        {
                            string[] items = s.Split(',');
                            DefaultWidth = int.Parse(items[0]);
                            DefaultMaxHeight = int.Parse(items[1]);
                        }
                        else if (s == "ZoomProbe")
                        {
                            esgRegion temp = new esgRegion();
                            temp.UpdateExtents(probeRegion);
                            temp.UpdateExtents(weldRegion);
                            temp.Pad(1);
                            renderPreview.Zoom(temp);
                            zoomToFit = false;
                        }
                        else if (s == "ZoomWeld")
                        {
                            esgRegion temp = new esgRegion();
                            temp.UpdateExtents(weldRegion);
                            temp.Pad(1);
                            renderPreview.Zoom(temp);
                            zoomToFit = false;
                        }
                    }
                }
            }
            catch { }

            {
                String HTMLIMage = GeneratePreviewImgHtml(DefaultWidth, DefaultMaxHeight, zoomToFit);
                HTML = Regex.Replace(HTML, pattern, HTMLIMage);
            }
        }

        /// <summary>
        /// Exports the current view twice: once at the requested size for the screen and once at
        /// four times the size for print. For 400x300, the print file is 1600x1200. Both img tags
        /// declare the same 400x300 layout size, and the media rules show only the screen image on
        /// screen and only the print image in print, so printouts get four times the resolution.
        /// </summary>
        private String GeneratePreviewImgHtml(int DefaultWidth, int DefaultMaxHeight, bool zoomToFit = true)
        {
            String FileName = GetNextImageName();
            String FileName2 = GetNextImageName();
            renderPreview.ExportToFile(FileName, DefaultWidth, DefaultMaxHeight, zoomToFit);
            renderPreview.ExportToFile(FileName2, DefaultWidth*4, DefaultMaxHeight*4, zoomToFit);

            String Styles ="<style type='text/css'>@media print { img.noprint { display: none; } } @media screen { img.noscreen { display: none; } }</style>";
            String HTMLIMage = "<img class='noprint' src='{0}' width='{2}' height='{3}' /><img class='noscreen' src='{1}' width='{2}' height='{3}' />{4}";
            return string.Format(HTMLIMage, FileName, FileName2, DefaultWidth, DefaultMaxHeight, Styles);
        }

        /// <summary>
        /// Replaces every occurrence of Tag with one 30x16 PNG swatch filled with Color in a
        /// rounded rectangle. The width and height are reduced by 1 so the shape's right and bottom
        /// edges stay inside the bitmap. BlockCount rises by one per call that finds the tag, not
        /// per occurrence. Text without the tag is left unchanged and no file is written.
        /// </summary>
        private void AddColorBlock(ref String HTML, string Tag, Color Color, ref int BlockCount)
        {
            if (HTML.Contains(Tag))
            {
                BlockCount++;
                String FileName = GetNextImageName();

                Bitmap image = new Bitmap(30, 16);
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    ExtendedGraphics GG = new ExtendedGraphics(g);
                    GG.FillRoundRectangle(new SolidBrush(Color), 0, 0, image.Size.Width-1, image.Size.Height-1, 4);
                    image.Save(FileName);

                    HTML = HTML.Replace(Tag, "<img src=\"" + FileName + "\" >");
                }
            }
        }

        public void ShowPageSetupDialog()
        {
            htmlPreview.ShowPageSetupDialog();
        }
        public void ShowPrintPreviewDialog()
        {
            htmlPreview.ShowPrintPreviewDialog();
        }
        public void ShowSaveAsDialog()
        {
            htmlPreview.ShowSaveAsDialog();
        }
        public void ShowPrintDialog()
        {
            htmlPreview.ShowPrintDialog();
        }

        /// <summary>
        /// Copies the rendered report through the browser's document commands: select all, copy,
        /// then unselect so the page is not left highlighted.
        /// </summary>
        public void CopyReportToClipboard()
        {
            htmlPreview.Document.ExecCommand("SelectAll", false, null); 
            htmlPreview.Document.ExecCommand("Copy", false, null); 
            htmlPreview.Document.ExecCommand("Unselect", false, null); 
        }

        private void ReportPreview_Load(object sender, System.EventArgs e)
        {
            try
            {
                renderPreview.FormatDimension += new FormatDimensionArgs(Program.MainForm.renderBox_FormatDimension);
                renderPreview.FormatPolyDimension += new FormatPolyDimensionArgs(Program.MainForm.renderBox_FormatPolyDimension);
            }
            catch { }
        }

        /// <summary>
        /// The grid and grid axis are turned off so they never appear in exported drawings. Full,
        /// side and top drawings are then built in that order, each one re-rendering the shared
        /// surface.
        /// </summary>
        private void ProcessDrawingTags(ref String HTML) 
        {
            renderPreview.ShowGrid = false;
            renderPreview.ShowGridAxis = false;

            BuildDrawingImageFull(ref HTML);
            BuildDrawingImageSide(ref HTML);
            BuildDrawingImageTop(ref HTML);
       }

        /// <summary>
        /// Builds one image with the top view stacked below the side view. The top view is rendered
        /// first and its layers are gathered into m_layer. The side view is then rendered, and
        /// m_layer is shifted so its top edge lands on the side view's bottom edge. Example: if the
        /// top view's top is 50 and the side view's bottom is -20, the shift is -70, which moves
        /// that top to -20.
        /// </summary>
        private void BuildDrawingImageFull(ref String HTML)
        {
            if (Regex.Matches(HTML, REGEX_FULL).Count == 0) return;
            Program.ReflectiveGeometries = null;

            esgLayer m_layer = new esgLayer("");
            Program.MainForm.RenderTopView(renderPreview);
            renderPreview.Redlines.Visible = true;
            m_layer.Append(renderPreview.Redlines.CurrentLayer);
            foreach (esgLayer layer in renderPreview.Layers) m_layer.Append(layer);
            m_layer.Visible = true;
            Program.MainForm.RenderSideView(renderPreview);
            renderPreview.Redlines.Visible = true;
            renderPreview.ZoomFit(FitAlignment.Top, 0);
            m_layer.RefreshExtents();
            double dblHeight;

            dblHeight = -(m_layer.Extents.Top - renderPreview.Extents.Bottom);


            m_layer.Move(0, dblHeight);
            m_layer.RefreshExtents();
            renderPreview.Layers.Add(m_layer);
            renderPreview.ZoomFit(0, 0);


            ReplaceDrawingTag(REGEX_FULL, ref HTML, 800, 600);
            // New empty redlines are installed after each export, so the next drawing or the next
            // build starts without these annotations.
            renderPreview.Redlines = new esgLayers();
        }
        private void BuildDrawingImageSide(ref String HTML)
        {
            if (Regex.Matches(HTML, REGEX_SIDE).Count == 0) return;
            Program.ReflectiveGeometries = null;

            Program.MainForm.RenderSideView(renderPreview);
            renderPreview.Redlines.Visible = true;


            ReplaceDrawingTag(REGEX_SIDE, ref HTML, 800, 600);
            renderPreview.Redlines = new esgLayers();
        }
        private void BuildDrawingImageTop(ref String HTML)
        {
            if (Regex.Matches(HTML, REGEX_TOP).Count == 0) return;
            Program.ReflectiveGeometries = null;

            Program.MainForm.RenderTopView(renderPreview);
            renderPreview.Redlines.Visible = true;

            ReplaceDrawingTag(REGEX_TOP, ref HTML, 800, 600);
            renderPreview.Redlines = new esgLayers();
        }


        /// <summary>
        /// Size syntax is simpler than for previews. "[[DrawingSide:640]]" sets only the width,
        /// leaving the height at its default of 600, while "[[DrawingSide:640,480]]" sets both. A
        /// value that fails to parse keeps the defaults. Every match of the tag gets the same
        /// image, exported zoomed to fit.
        /// </summary>
        private void ReplaceDrawingTag(string Tag, ref String HTML, int DefaultWidth, int DefaultMaxHeight)
        {
            Match Mat = Regex.Match(HTML, Tag);
            string tag = Mat.ToString();
            try
            {
                if (tag.Contains(":"))
                {
                    String Parameters = tag.Substring(tag.IndexOf(":") + 1).Replace("]]", "");
                    if (Parameters.Contains(","))
                    {
                        string[] itms = Parameters.Split(',');
                        DefaultWidth = int.Parse(itms[0]);
                        DefaultMaxHeight = int.Parse(itms[1]);
                    }
                    else
                    {
                        DefaultWidth = int.Parse(Parameters);
                    }
                }
            }
            catch { }

            {
                String HTMLIMage = GeneratePreviewImgHtml(DefaultWidth, DefaultMaxHeight);
                HTML = Regex.Replace(HTML, Tag, HTMLIMage);
            }
        }




        /// <summary>
        /// Disposes the designer-created components when called from Dispose rather than from the
        /// finalizer.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The render surface is hidden (Visible is false) and is used only as an off-screen canvas
        /// for exporting preview and drawing images.
        /// </summary>
        private MiraRa.RenderSurface renderPreview;
        private System.Windows.Forms.WebBrowser htmlPreview;
        /// <summary>
        /// The status panel holds the "Generating Report" label and icon; BuildReport shows it
        /// while the browser is hidden and hides it again when the report is ready.
        /// </summary>
        private System.Windows.Forms.Panel panelStatus;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportPreview));
            this.renderPreview = new MiraRa.RenderSurface();
            this.htmlPreview = new System.Windows.Forms.WebBrowser();
            this.panelStatus = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // renderPreview
            // 
            this.renderPreview.ActiveTool = MiraRa.esgTools.Pointer;
            this.renderPreview.BackColor = System.Drawing.Color.White;
            this.renderPreview.Cursor = System.Windows.Forms.Cursors.SizeAll;
            this.renderPreview.DrawBorder = true;
            this.renderPreview.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.renderPreview.Location = new System.Drawing.Point(96, 144);
            this.renderPreview.Name = "renderPreview";
            this.renderPreview.ShowAlignmentMarker = false;
            this.renderPreview.ShowAnnotations = true;
            this.renderPreview.ShowBitmaps = true;
            this.renderPreview.ShowCrossHair = false;
            this.renderPreview.ShowGrid = false;
            this.renderPreview.ShowGridAxis = false;
            this.renderPreview.ShowRulers = false;
            this.renderPreview.Size = new System.Drawing.Size(430, 231);
            this.renderPreview.TabIndex = 5;
            this.renderPreview.Visible = false;
            // 
            // htmlPreview
            // 
            this.htmlPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.htmlPreview.Location = new System.Drawing.Point(0, 0);
            this.htmlPreview.MinimumSize = new System.Drawing.Size(20, 20);
            this.htmlPreview.Name = "htmlPreview";
            this.htmlPreview.Size = new System.Drawing.Size(701, 423);
            this.htmlPreview.TabIndex = 4;
            // 
            // panelStatus
            // 
            this.panelStatus.BackColor = System.Drawing.Color.White;
            this.panelStatus.Controls.Add(this.label1);
            this.panelStatus.Controls.Add(this.pictureBox1);
            this.panelStatus.Location = new System.Drawing.Point(6, 6);
            this.panelStatus.Margin = new System.Windows.Forms.Padding(6);
            this.panelStatus.Name = "panelStatus";
            this.panelStatus.Size = new System.Drawing.Size(252, 44);
            this.panelStatus.TabIndex = 6;
            this.panelStatus.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(41, 15);
            this.label1.Margin = new System.Windows.Forms.Padding(6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "Generating Report  ...";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(6, 6);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(6);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // ReportPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelStatus);
            this.Controls.Add(this.renderPreview);
            this.Controls.Add(this.htmlPreview);
            this.Name = "ReportPreview";
            this.Size = new System.Drawing.Size(701, 423);
            this.Load += new System.EventHandler(this.ReportPreview_Load);
            this.panelStatus.ResumeLayout(false);
            this.panelStatus.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
