using System;
using System.Drawing;
using System.Windows.Forms;
using SYTAREX.UI.Services;

namespace ZennoRia.PA
{
    /// <summary>
    /// The bar at the foot of a beamset form that sets how the beams are drawn: the render style,
    /// the beam colours (start and end of the gradient across the beams), the coverage fill colour
    /// and the beam spread shading. Changed is raised when the user changes any of them.
    /// </summary>
    public class BeamStyle : SYTAREX.UI.Plastic.Dock
    {
        private ComboBox cboRenderStyle;
        private ColorProps colorProps;
        private bool _loading;

        public event EventHandler Changed;

        public BeamStyle()
        {
            cboRenderStyle = new ComboBox();
            cboRenderStyle.Name = "cboRenderStyle";
            cboRenderStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            cboRenderStyle.Items.AddRange(new object[] {
                StaticLocalization.GetLocalizedString("$2115 Solid Beams"),
                StaticLocalization.GetLocalizedString("$2116 Coverage"),
                StaticLocalization.GetLocalizedString("$2117 Color List") });
            cboRenderStyle.Location = new Point(3, 3);
            cboRenderStyle.Size = new Size(100, 21);
            cboRenderStyle.SelectedIndex = 0;
            cboRenderStyle.SelectedIndexChanged += new EventHandler(Parameter_Changed);

            colorProps = new ColorProps();
            colorProps.Name = "colorProps";
            colorProps.BackColor = Color.Transparent;
            colorProps.Location = new Point(110, 4);
            colorProps.Size = new Size(140, 18);
            colorProps.ShowTextColor = false;
            colorProps.Changed += new EventHandler(Parameter_Changed);

            Controls.Add(cboRenderStyle);
            Controls.Add(colorProps);
            RenderStyle = BeamRenderStyle.SolidBeam;
        }

        /// <summary>The render style; the fill colour is offered for coverage only.</summary>
        public BeamRenderStyle RenderStyle
        {
            get { return (BeamRenderStyle)cboRenderStyle.SelectedIndex; }
            set
            {
                _loading = true;
                cboRenderStyle.SelectedIndex = (int)value;
                colorProps.BeamStyle = value;
                colorProps.ShowFillColor = value == BeamRenderStyle.Coverage;
                _loading = false;
            }
        }

        public void CopyBeamsetToParameters(PABeamset Beamset)
        {
            RenderStyle = Beamset.RenderStyle;
            _loading = true;
            colorProps.LineColor = Beamset.BeamColorStart;
            colorProps.LineToColor = Beamset.BeamColorEnd;
            colorProps.FillColor = Beamset.FillColor;
            colorProps.BufferLevel = Beamset.BufferLevel;
            _loading = false;
        }

        public void CopyParametersToBeamset(PABeamset Beamset)
        {
            Beamset.RenderStyle = RenderStyle;
            Beamset.BeamColorStart = colorProps.LineColor;
            Beamset.BeamColorEnd = colorProps.LineToColor;
            Beamset.FillColor = colorProps.FillColor;
            Beamset.BufferLevel = colorProps.BufferLevel;
        }

        private void Parameter_Changed(object sender, EventArgs e)
        {
            if (_loading) return;
            if (sender == cboRenderStyle) RenderStyle = RenderStyle;
            if (Changed != null) Changed(this, EventArgs.Empty);
        }
    }
}
