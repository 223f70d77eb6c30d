using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using MiraRa;
using SYTAREX.Services;
using SYTAREX.UI.Services;
using ZennoRia.PA;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Traditional;

namespace ZennoRia
{
    /// <summary>
    /// The main window's exports of the workspace: the VRML world, and the probe setups for the
    /// TD-Scan and the instrument.
    /// </summary>
    public partial class frmMain
    {
        private void cmdVRML_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = StaticLocalization.GetLocalizedString("$2410 Export VRML");
                dlg.Filter = StaticLocalization.GetLocalizedString("$2411 VRML World (*.wrl)|*.wrl");
                dlg.DefaultExt = "wrl";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    File.WriteAllText(dlg.FileName, BuildVRML(Program.Piece, RedlinesSideView, Program.Probes));
                }
            }
        }

        private void mnuFileExportTDScan_Click(object sender, EventArgs e)
        {
            ExportProbeSetup("TDScanConfiguration", "$2412 Export TD-Scan Configuration", "$2413 TD-Scan Configuration (*.xml)|*.xml");
        }

        private void mnuExportInstrumentConfiguration_Click(object sender, EventArgs e)
        {
            ExportProbeSetup("InstrumentConfiguration", "$2414 Export Instrument Configuration", "$2415 Instrument Configuration (*.xml)|*.xml");
        }

        private void ExportProbeSetup(string RootName, string Title, string Filter)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Title = StaticLocalization.GetLocalizedString(Title);
                dlg.Filter = StaticLocalization.GetLocalizedString(Filter);
                dlg.DefaultExt = "xml";
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    BuildProbeSetup(RootName, Program.DrawingInfo, Program.Probes).Save(dlg.FileName);
                }
            }
        }

        /// <summary>
        /// The workspace as a VRML world: the side view of the piece with its weld and the reflective
        /// geometry drawn on it, extruded across half its length (the width of the piece's top
        /// view), then each probe's wedge, transducer and beams.
        /// </summary>
        internal static string BuildVRML(Piece thePiece, esgLayers Redlines, IEnumerable<Probe> Probes)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("#VRML V2.0 utf8");

            esgLayer pieceLayer = new esgLayer("Piece");
            thePiece.RenderSideViewSimple(pieceLayer);
            pieceLayer.AddRange(Redlines.Reflective);
            sb.AppendLine("# Piece");
            sb.Append(VRML.ExtrudeLayer(pieceLayer, (float)(pieceLayer.RefreshExtents().Width / 2)));

            foreach (IVRML probe in Probes) sb.Append(probe.BuildVRML());
            return sb.ToString();
        }

        /// <summary>
        /// Every probe's setup as its BuildXMLNode writes it (wedge, transducer, beamsets with their
        /// beams), under a root that holds the instrument's channel counts. Each beamset is traced
        /// first, hidden ones too, so that it writes the focal laws it computes.
        /// </summary>
        internal static XmlDocument BuildProbeSetup(string RootName, WorkspaceInformation Info, IEnumerable<Probe> Probes)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement(RootName);
            doc.AppendChild(root);
            sytarexXML.AddAttribute(root, "InstrumentLawChannels", Info.InstrumentLawChannels);
            sytarexXML.AddAttribute(root, "InstrumentPAChannels", Info.InstrumentPAChannels);

            Program.IgnoreRenderVisibility = true;
            try
            {
                foreach (Probe probe in Probes)
                {
                    esgLayer scratch = new esgLayer("");
                    if (probe is UTProbe)
                    {
                        ((UTProbe)probe).AddBeamsetsToDrawing(scratch);
                    }
                    else if (probe is PAProbe)
                    {
                        // Traced as PAProbeUIBox draws them, held back by the wedge's damper.
                        PAProbe paProbe = (PAProbe)probe;
                        paProbe.ApplyDamper(true);
                        foreach (BeamButton button in paProbe.Beamsets) button.BeamsetPA.RenderToLayer(scratch);
                        paProbe.ApplyDamper(false);
                    }
                    root.AppendChild(probe.BuildXMLNode(doc));
                }
            }
            finally
            {
                Program.IgnoreRenderVisibility = false;
            }
            return doc;
        }
    }
}
