/*
 * Shows a zonal beamset as a list view with one row per beam, plus a toolbar that solves, adds,
 * deletes, reorders or opens beams. UpdateReadoutFields rewrites the rows from Beamset.Beams,
 * reusing existing items and trimming extras. While it runs, the _loading flag keeps list events
 * from writing back into the beams. Toolbar actions change Beamset, reselect the affected beam and
 * then call UpdateDrawing, which raises ColorChanged and Update and refreshes the list. One
 * frmBSSingle is created on the first edit, reused for any beam and disposed with this form; a
 * close by the user only hides both forms.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Services;

namespace ZennoRia.PA
{
	/// <summary>
	/// Parameter form of a zonal beamset: the list of its beams, one or more per weld zone. The
	/// solver (zonal licence module) finds a beam for each zone of the weld on the probe's side;
	/// beams can also be added, removed, reordered and edited one by one in a single-beam form.
	/// Selecting beams greys out the others on the drawing.
	/// </summary>
	public class frmBSZonal : Form, IBeamForm
	{
		public PABeamsetZonal Beamset;
		public event EventHandler Update;
		public event EventHandler ColorChanged;

		private ToolStrip toolStrip;
		private ToolStripButton cmdVisible;
		private ToolStripButton cmdSolve;
		private ToolStripButton cmdAdd;
		private ToolStripButton cmdDelete;
		private ToolStripButton cmdUp;
		private ToolStripButton cmdDown;
		private ToolStripButton cmdEdit;
		private ListView lstBeams;
		private ProgressBar progress;
		/// <summary>
		/// Null until the first edit, then reused for every beam and disposed in Dispose.
		/// </summary>
		private frmBSSingle frmBeam;
		/// <summary>
		/// Set while the list is refilled, so that SelectedIndexChanged and ItemChecked ignore
		/// changes made by code.
		/// </summary>
		private bool _loading;

		public frmBSZonal()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			BeamFormLayout.SetupForm(this, "$2180 Zonal Beamset Configuration", 300);

			toolStrip = new ToolStrip();
			toolStrip.Name = "toolStrip";
			toolStrip.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip.Font = new Font("Tahoma", 8.25F);
			cmdVisible = NewButton("cmdVisible", "$2120 Show");
			cmdVisible.CheckOnClick = true;
			cmdSolve = NewButton("cmdSolve", "$2181 Solve");
			cmdAdd = NewButton("cmdAdd", "$2182 Add");
			cmdDelete = NewButton("cmdDelete", "$2183 Delete");
			cmdUp = NewButton("cmdUp", "$2184 Up");
			cmdDown = NewButton("cmdDown", "$2185 Down");
			cmdEdit = NewButton("cmdEdit", "$2186 Edit...");
			toolStrip.Items.AddRange(new ToolStripItem[] { cmdVisible, new ToolStripSeparator(), cmdSolve, new ToolStripSeparator(), cmdAdd, cmdDelete, cmdUp, cmdDown, cmdEdit });

			lstBeams = new ListView();
			lstBeams.Name = "lstBeams";
			lstBeams.View = View.Details;
			lstBeams.FullRowSelect = true;
			lstBeams.HideSelection = false;
			lstBeams.CheckBoxes = true;
			lstBeams.Dock = DockStyle.Fill;
			foreach (string column in new string[] { "$2187 Beam", "$2188 Zone", "$2189 Usage", "$2190 Angle", "$2191 Alpha", "$2192 Start", "$2193 Aperture", "$2194 Skips", "$2195 Mode", "$2196 Catch" })
				lstBeams.Columns.Add(StaticLocalization.GetLocalizedString(column), 40);
			lstBeams.SelectedIndexChanged += new EventHandler(lstBeams_SelectedIndexChanged);
			lstBeams.ItemChecked += new ItemCheckedEventHandler(lstBeams_ItemChecked);
			lstBeams.DoubleClick += new EventHandler(cmdEdit_Click);

			progress = new ProgressBar();
			progress.Name = "progress";
			progress.Dock = DockStyle.Bottom;
			progress.Height = 12;
			progress.Visible = false;

			Controls.Add(lstBeams);
			Controls.Add(progress);
			Controls.Add(toolStrip);
			FormClosing += new FormClosingEventHandler(frmBSZonal_FormClosing);
			Load += new EventHandler(frmBSZonal_Load);
			ResumeLayout(false);
			PerformLayout();
		}

		private ToolStripButton NewButton(string Name, string Caption)
		{
			ToolStripButton button = new ToolStripButton(Caption);
			button.Name = Name;
			button.DisplayStyle = ToolStripItemDisplayStyle.Text;
			button.Click += new EventHandler(Button_Click);
			return button;
		}

		private void frmBSZonal_Load(object sender, EventArgs e)
		{
			StaticLocalization.LocalizeControls(this);
			UpdateParameterBound();
		}

		#region IBeamForm

		public void UpdateParameterBound()
		{
			// Fits the beamset to the current transducer before the open beam form and the list
			// are refreshed.
			Beamset.FitToTransducer();
			if (frmBeam != null) frmBeam.UpdateParameterBound();
			UpdateReadoutFields();
		}

		public void UpdateBeamsetVisibility()
		{
			cmdVisible.Checked = Beamset.DisplayOnDrawing;
		}

		public void ReloadParametersFromObjects()
		{
			UpdateReadoutFields();
			UpdateDrawing(null, null);
		}

		public void SetMaxLawElements(int MaxLawElements)
		{
			if (frmBeam != null) frmBeam.SetMaxLawElements(MaxLawElements);
		}

		#endregion

		/// <summary>Lists the beams with their calculated values, keeping the selection.</summary>
		public void UpdateReadoutFields()
		{
			if (Beamset == null) return;
			_loading = true;
			cmdVisible.Checked = Beamset.DisplayOnDrawing;
			lstBeams.BeginUpdate();
			for (int i = 0; i < Beamset.Beams.Count; i++)
			{
				PABeamZonal beam = Beamset.Beams[i];
				string[] values = { beam.Label, beam.ZoneName, beam.UsageLabel, beam.RefractedAngleLabel, beam.AlphaAngleLabel,
					beam.StartElementLabel, beam.ApertureElementsLabel, beam.NumSkips.ToString(), beam.ModeLabel, beam.CatchLabel ? beam.CatchAngleLabel : "" };
				ListViewItem item;
				// Rows already present are rewritten in place, which keeps their selection; only
				// missing rows are created. A null label shows as an empty cell.
				if (i < lstBeams.Items.Count)
				{
					item = lstBeams.Items[i];
					for (int c = 0; c < values.Length; c++) item.SubItems[c].Text = values[c] ?? "";
				}
				else
				{
					item = new ListViewItem(values);
					lstBeams.Items.Add(item);
				}
				item.Tag = beam;
				item.Checked = beam.DisplayOnDrawing;
			}
			while (lstBeams.Items.Count > Beamset.Beams.Count) lstBeams.Items.RemoveAt(lstBeams.Items.Count - 1);
			lstBeams.EndUpdate();
			bool selected = lstBeams.SelectedItems.Count > 0;
			cmdDelete.Enabled = cmdUp.Enabled = cmdDown.Enabled = cmdEdit.Enabled = selected;
			_loading = false;
		}

		private PABeamZonal SelectedBeam
		{
			get { return lstBeams.SelectedItems.Count > 0 ? (PABeamZonal)lstBeams.SelectedItems[0].Tag : null; }
		}

		private void UpdateDrawing(object sender, EventArgs e)
		{
			Beamset.DisplayOnDrawing = cmdVisible.Checked;
			if (ColorChanged != null) ColorChanged(this, e);
			if (Update != null) Update(this, e);
			UpdateReadoutFields();
		}

		private void SelectBeam(PABeamZonal Beam)
		{
			UpdateReadoutFields();
			foreach (ListViewItem item in lstBeams.Items) item.Selected = item.Tag == Beam;
		}

		private void Button_Click(object sender, EventArgs e)
		{
			PABeamZonal beam = SelectedBeam;
			if (sender == cmdSolve)
			{
				Solve();
				return;
			}
			else if (sender == cmdAdd)
			{
				// A new beam goes right after the selected one, or wherever AddBeam places it when
				// nothing is selected. Its label is Z plus the new beam count, so adding to three
				// beams gives Z4.
				beam = beam == null ? Beamset.AddBeam() : Beamset.AddBeam(Beamset.Beams.IndexOf(beam) + 1);
				beam.Label = "Z" + Beamset.Beams.Count;
			}
			else if (sender == cmdDelete && beam != null)
			{
				Beamset.Beams.Remove(beam);
				// Clearing the beam makes SelectBeam leave nothing selected after the delete.
				beam = null;
			}
			else if (sender == cmdUp && beam != null) Beamset.MoveBeamUp(beam);
			else if (sender == cmdDown && beam != null) Beamset.MoveBeamDown(beam);
			else if (sender == cmdEdit)
			{
				cmdEdit_Click(sender, e);
				return;
			}
			// Reached after add, delete, up and down, after those buttons when nothing is
			// selected, and after the Show button, whose checked state UpdateDrawing copies into
			// the beamset.
			SelectBeam(beam);
			UpdateDrawing(sender, e);
		}

		/// <summary>Replaces the beams by those the solver finds; needs the zonal licence module.</summary>
		private void Solve()
		{
			if (!Program.ModuleZONALValid()) return;
			// Without the licence, nothing changes. Otherwise the existing beams are cleared
			// first, so the solver's beams replace them.
			Beamset.Beams.Clear();
			ZonalSolver solver = new ZonalSolver(Beamset);
			solver.BeamsetProgressChanged += new MiraRa.ProgressChangedHandler(solver_ProgressChanged);
			progress.Value = 0;
			progress.Visible = true;
			Cursor = Cursors.WaitCursor;
			try
			{
				solver.SolveBeams();
			}
			finally
			{
				// Runs even if solving throws, so the cursor and progress bar are always restored.
				Cursor = Cursors.Default;
				progress.Visible = false;
			}
			UpdateDrawing(null, null);
		}

		private void solver_ProgressChanged(int Progress)
		{
			// Clamps the reported progress to 0..100 for the bar. DoEvents lets the form repaint
			// during the synchronous solve.
			progress.Value = Math.Max(0, Math.Min(100, Progress));
			Application.DoEvents();
		}

		/// <summary>Opens the selected beam in a single-beam form.</summary>
		private void cmdEdit_Click(object sender, EventArgs e)
		{
			PABeamZonal beam = SelectedBeam;
			if (beam == null) return;
			if (frmBeam == null)
			{
				frmBeam = new frmBSSingle();
				frmBeam.Update += new EventHandler(UpdateDrawing);
			}
			// Points the shared form at this beam and loads its values. The form is placed to the
			// right of this one only when it is not already shown.
			frmBeam.Beamset = beam;
			frmBeam.CopyBeamsetToSliders();
			frmBeam.Text = beam.Label;
			if (!frmBeam.Visible)
			{
				frmBeam.Location = new Point(Right, Top);
				frmBeam.Show(this);
			}
			frmBeam.UpdateParameterBound();
		}

		private void lstBeams_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_loading) return;
			bool any = lstBeams.SelectedItems.Count > 0;
			foreach (ListViewItem item in lstBeams.Items)
			{
				PABeamZonal beam = (PABeamZonal)item.Tag;
				beam.Selected = item.Selected;
				// With any selection, every unselected beam is ghosted; with none, no beam is.
				beam.Ghosted = any && !item.Selected;
			}
			cmdDelete.Enabled = cmdUp.Enabled = cmdDown.Enabled = cmdEdit.Enabled = any;
			if (Update != null) Update(this, e);
		}

		private void lstBeams_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			if (_loading || e.Item.Tag == null) return;
			((PABeamZonal)e.Item.Tag).DisplayOnDrawing = e.Item.Checked;
			if (Update != null) Update(this, e);
		}

		private void frmBSZonal_FormClosing(object sender, FormClosingEventArgs e)
		{
			// An undo snapshot is taken on every close that is not part of disposal. A user close
			// is cancelled, so this form and its beam form are only hidden and can be shown again.
			if (!Disposing) Program.UndoSnapshot(string.Format("Edits to Beamset \"{0}\" Parameters", Beamset.Label));
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				if (frmBeam != null) frmBeam.Hide();
				Hide();
				Program.MainForm.Focus();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && frmBeam != null)
			{
				frmBeam.Dispose();
				frmBeam = null;
			}
			base.Dispose(disposing);
		}
	}
}
