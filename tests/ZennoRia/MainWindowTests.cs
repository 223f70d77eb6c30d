using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MiraRa;
using SYTAREX.Services;
using Xunit;
using ZennoRia;
using ZennoRia.PA;
using ZennoRia.UTObjects;
using ZennoRia.UTObjects.Base;

namespace Tests.ZennoRia.Main
{
    using Piece = global::ZennoRia.Piece;

    /// <summary>
    /// The main window's workspace: saved and opened again, undone and redone, and opened from
    /// the command line at start. One class, so that the tests (which share Program's statics)
    /// run one after another.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        private readonly frmMain form;
        private readonly string file = Path.Combine(Path.GetTempPath(), "MainWindowTests-" + Guid.NewGuid().ToString("N") + ".ebwk");
        private readonly Dictionary<string, string> settings = new[] { "LastOpenWorkspace", "LastOpenFolder", "RecentFiles" }.ToDictionary(name => name, name => sytarexRegistry.AppSetting.Load(name));
        // The file associations that a start writes (Program's CreateAssociation calls).
        private readonly Dictionary<string, object> associations = new[] { ".ebwk", ".ebrl", "ZennoRia.ebwk", "ZennoRia.ebrl" }
            .SelectMany(key => new[] { key, key + @"\DefaultIcon", key + @"\shell\open\command" })
            .ToDictionary(key => @"Software\Classes\" + key, key => Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Classes\" + key)?.GetValue(""));

        public MainWindowTests()
        {
            form = StartMainWindow();
        }

        /// <summary>The program's services as Program.Main sets them up, and its main window with a new workspace.</summary>
        internal static frmMain StartMainWindow()
        {
            Program.Options = new frmOptions();
            Program.Piece = new Piece();
            Program.DrawingInfo = new WorkspaceInformation();
            Program.srvRayTrace = new esgRayTrace();
            Program.srvBeam = new UTBeam();
            Program.srvTableLookup = new utTableLookup();
            Program.colTransducerFaces = new List<esgLine>();
            Program.MainForm = new frmMain();
            Program.MainForm.cmdFileNewWorkspace_Click(null, null);
            return Program.MainForm;
        }

        public void Dispose()
        {
            form.Dispose();
            File.Delete(file);
            foreach (KeyValuePair<string, string> setting in settings) sytarexRegistry.AppSetting.Save(setting.Key, setting.Value);
            foreach (KeyValuePair<string, object> association in associations)
                if (association.Value != null) Microsoft.Win32.Registry.CurrentUser.CreateSubKey(association.Key).SetValue("", association.Value);
                else Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(association.Key, false);
        }

        /// <summary>A new PA probe with a linear beamset, its parameter form open when ShowProperties.</summary>
        private PAProbeUIBox AddProbeWithBeamset(bool ShowProperties = false)
        {
            PAProbeUIBox box = new PAProbeUIBox();
            form.AddProbe(box, null);
            box.AddBeamsetToProbe(new PABeamsetLinear(Program.Piece, box.Probe), ShowProperties);
            return box;
        }

        [Fact]
        public void SavedWorkspaceOpensWithPieceProbesBeamsetsAndRedlines()
        {
            Program.Piece.PieceMode = PieceTypeEnum.IDOD;
            Program.Piece.OD = 400;
            PAProbeUIBox box = AddProbeWithBeamset();
            box.Probe.FrontPosition = -42;
            form.RedlinesSideView.CurrentLayer.Add(new esgLine(new esgPoint(0, 0), new esgPoint(10, 10)));
            form.RedlinesTopView.CurrentLayer.Add(new esgLine(new esgPoint(0, 0), new esgPoint(0, 20)));
            form.WorkspaceSave(file);

            form.cmdFileNewWorkspace_Click(null, null);
            Assert.Empty(form.mcolProbes);
            Assert.Empty(form.RedlinesSideView.Graphics);

            Assert.True(form.WorkspaceOpen(file));
            Assert.Equal(PieceTypeEnum.IDOD, Program.Piece.PieceMode);
            Assert.Equal(400, Program.Piece.OD);
            PAProbeUIBox loaded = Assert.IsType<PAProbeUIBox>(Assert.Single(form.mcolProbes));
            Assert.Equal(-42, loaded.Probe.FrontPosition);
            Assert.IsType<PABeamsetLinear>(Assert.Single(loaded.Probe.Beamsets).BeamsetPA);
            Assert.IsType<esgLine>(Assert.Single(form.RedlinesSideView.Graphics));
            Assert.IsType<esgLine>(Assert.Single(form.RedlinesTopView.Graphics));
            Assert.False(form._blnChanged);
        }

        /// <summary>
        /// Undoing takes the probe box down, which closes its beamset's form: that takes no
        /// snapshot, so the steps undone can still be redone.
        /// </summary>
        [Fact]
        public void TwoStepsUndoneAndRedone()
        {
            AddProbeWithBeamset(true);
            form.UndoSnapshot("Add PA Probe");
            Program.Piece.PieceMode = PieceTypeEnum.IDOD;
            form.UndoSnapshot("Change Piece to IDOD");
            Assert.Equal(3, Program.srvUndo.UndoCount);
            Assert.Equal("Change Piece to IDOD", Program.srvUndo.UndoCaption);
            Assert.Equal("Add PA Probe", Program.srvUndo.UndoItem(2));

            form.PerformUndo(2);
            Assert.Empty(form.mcolProbes);
            Assert.Equal(PieceTypeEnum.Plate, Program.Piece.PieceMode);
            Assert.Equal(1, Program.srvUndo.UndoCount);
            Assert.Equal(3, Program.srvUndo.RedoCount);
            Assert.Equal("Add PA Probe", Program.srvUndo.RedoCaption);

            form.PerformRedo(2);
            Assert.Single(Assert.IsType<PAProbeUIBox>(Assert.Single(form.mcolProbes)).Probe.Beamsets);
            Assert.Equal(PieceTypeEnum.IDOD, Program.Piece.PieceMode);
            Assert.Equal(1, Program.srvUndo.RedoCount);
        }

        /// <summary>
        /// Closing the piece or weld editor takes an undo step and marks the workspace changed,
        /// so that New, Open or Exit ask before the edits are dropped.
        /// </summary>
        [Fact]
        public void ClosingThePieceAndWeldEditorsTakesUndoSteps()
        {
            float thickness = Program.Piece.Thickness;
            form.objPieceEditor.Show(form);
            Program.Piece.Thickness = thickness + 12;
            form.objPieceEditor.Close();
            form.objWeldEditor.Show(form);
            form.objWeldEditor.Close();

            Assert.False(form.objPieceEditor.Visible);
            Assert.True(form._blnChanged);
            Assert.Equal("Edits to Weld", Program.srvUndo.UndoCaption);
            Assert.Equal("Edits to Piece Parameters", Program.srvUndo.UndoItem(2));
            form.PerformUndo(2);
            Assert.Equal(thickness, Program.Piece.Thickness);
        }

        /// <summary>
        /// Load Probe on a probe box in the workspace: the file's probe takes the box's place,
        /// with the file's name, position and beamsets only.
        /// </summary>
        [Fact]
        public void LoadProbeReplacesTheBoxsProbeAndBeamsets()
        {
            PAProbeUIBox saved = AddProbeWithBeamset();
            saved.AddBeamsetToProbe(new PABeamsetSingle(Program.Piece, saved.Probe), false);
            saved.Probe.Name = "Saved";
            saved.Probe.FrontPosition = -61;
            saved.SaveProbeSet(file);
            PAProbeUIBox box = AddProbeWithBeamset();
            box.AddBeamsetToProbe(new PABeamsetSectorial(Program.Piece, box.Probe), false);

            box.LoadProbeSet(file);
            form.Render(null, null);

            Assert.Equal(new object[] { "Saved", -61f }, new object[] { box.Probe.Name, box.Probe.FrontPosition });
            Assert.Equal(new[] { typeof(PABeamsetLinear), typeof(PABeamsetSingle) }, box.Probe.Beamsets.Select(b => b.BeamsetPA.GetType()));
        }

        /// <summary>The status bar's position readout shows both values of the point under the mouse.</summary>
        [Fact]
        public void PositionReadoutFitsItsLabel()
        {
            CADSurface cad = (CADSurface)typeof(frmMain).GetField("CadSurface", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            var label = (System.Windows.Forms.ToolStripStatusLabel)typeof(frmMain).GetField("lblPosition", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
            form.Show();
            typeof(System.Windows.Forms.Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(cad.RenderSurface, new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, 5, 5, 0) });

            Assert.True(System.Windows.Forms.TextRenderer.MeasureText(label.Text, label.Font).Width <= label.Width, label.Text);
        }

        /// <summary>
        /// A workspace named on the command line is opened at start, unchanged, and becomes the
        /// last workspace opened.
        /// </summary>
        [Fact]
        public void StartWithAPathOpensThatWorkspace()
        {
            Program.Piece.Thickness = 25;
            form.WorkspaceSave(file);
            form.cmdFileNewWorkspace_Click(null, null);

            typeof(Program).GetMethod("DoStartupActivities", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new string[] { file } });
            Assert.Equal(25, Program.Piece.Thickness);
            Assert.Equal(Path.GetFullPath(file), form.mstrFileName);
            Assert.False(form._blnChanged);
            Assert.Equal(Path.GetFullPath(file), sytarexRegistry.AppSetting.Load("LastOpenWorkspace"));
        }
    }
}
