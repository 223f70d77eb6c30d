/*
 * Models a phased-array probe built from a wedge, a transducer and a list of beamset buttons, and
 * turns it into drawing layers, VRML text and XML. Placement properties such as BaseAngle, Flip
 * and FirstElementPoint are derived from the piece mode (pinning to the OD or ID circle of an IDOD
 * piece), FrontPosition, FrontY, OffsetAngle and Mirrored. The render, label, dimension and
 * focus-line methods all read these properties. The wedge and transducer each hold a back
 * reference to this probe: Clone points them at the new probe and Dispose clears them.
 * RenderPreview briefly resets the placement state and puts it back after drawing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using MiraRa;
using SYTAREX.Services;
using System.Text;
using System.Drawing;
using ZennoRia.Controls.DropDown.Focus;


namespace ZennoRia.PA
{
  public class PAProbe : ZennoRia.UTObjects.Probe
  {
    /// <summary>
    /// Created in the constructor with this probe as owner; Dispose sets it to null, so members
    /// that use it cannot run after disposal.
    /// </summary>
    public PATransducer Transducer;
    public PAWedge Wedge;
    /// <summary>
    /// Raw mirror flag; code that draws the wedge reads WedgeMirrored, which inverts this flag when
    /// the probe is ID-pinned.
    /// </summary>
    public bool Mirrored = false;
    /// <summary>
    /// Each entry's BeamsetPA is fitted to the transducer, written to VRML and appended to the XML;
    /// the clone made by Clone starts with this list empty.
    /// </summary>
    public List<BeamButton> Beamsets = new List<BeamButton>();

    public PAProbe() : base()
    {
      this.Wedge = new PAWedge(this);
      this.Transducer = new PATransducer(this);
      // Alpha 20 of 255 gives a mostly transparent blue fill.
      Wedge.FillColor = System.Drawing.Color.FromArgb(20, System.Drawing.Color.Blue);
      Transducer.FillColor = System.Drawing.Color.FromArgb(20, System.Drawing.Color.Blue);
      // PinMode is set to PinOD only when the piece is already in IDOD mode at construction; a
      // later change of piece mode does not update it.
      if (Program.Piece.PieceMode == PieceTypeEnum.IDOD)
      {
        PinMode = ProbePinModes.PinOD;
      }
    }

    public void MakeBeamsetFitTransducer()
    {
      foreach(BeamButton Beamset in Beamsets)
      {
        // The beamset is fitted first so that ReloadParametersFromObjects picks up the fitted
        // values.
        Beamset.BeamsetPA.FitToTransducer();
        Beamset.ReloadParametersFromObjects();
      }
    }

    public override string BuildVRML()
    {
      // A hidden probe contributes nothing to the scene; otherwise wedge and transducer come
      // first, then each beamset under a zero-based "#Beamset i" comment.
      if (!DisplayOnDrawing) return "";

      StringBuilder sb = new StringBuilder();
      sb.AppendLine("# Probe " + Name);
      sb.Append(Wedge.BuildVRML());
      sb.Append(Transducer.BuildVRML());
      for (int i = 0; i < Beamsets.Count; i++)
      {
        BeamButton Beamset = Beamsets[i];
        sb.AppendLine("#Beamset " + i);
        sb.AppendLine(Beamset.BeamsetPA.BuildVRML());
      }
      return sb.ToString();
    }

    public override void Dispose()
    {
      // Clears the wedge and transducer back references before dropping them.
      this.Wedge.Probe = null;
      this.Wedge = null;
      this.Transducer.Probe = null;
      this.Transducer = null;
    }

    public virtual PAProbe Clone()
    {
      // The new probe's constructor builds its own wedge and transducer, which are replaced here
      // by clones whose Probe reference is pointed at the new instance.
      PAProbe Probe = new PAProbe();
      Probe.Wedge = this.Wedge.Clone();
      Probe.Wedge.Probe = Probe;
      Probe.Transducer = this.Transducer.Clone();
      Probe.Transducer.Probe = Probe;
      // Runs after the parts are attached, copying base state and Mirrored from the source.
      Probe.Copy(this);
      return Probe;
    }

    public virtual void Copy(PAProbe Source)
    {
      base.Copy(Source);
      this.Mirrored = Source.Mirrored;
    }

    public override void SaveProbeSet(string FileName)
    {
      var doc = new XmlDocument();
      // The Probe element built by BuildXMLNode becomes the document root.
      doc.AppendChild(BuildXMLNode(doc));
      doc.Save(FileName);
    }

    public override void LoadProbeSet(string FileName)
    {

    }

    public override XmlElement BuildXMLNode(XmlDocument doc)
    {
      var node = doc.CreateElement("Probe");
      PopulateXMLNode(node);
      return node;
    }

    protected override void PopulateXMLNode(XmlElement node)
    {
      base.PopulateXMLNode(node);
      // Type and Mirrored are added after the base attributes; child elements then follow in the
      // order wedge, transducer, then one element per beamset.
      sytarexXML.AddAttribute(node, "Type", "PA");
      sytarexXML.AddAttribute(node, "Mirrored", Mirrored);
      node.AppendChild(Wedge.BuildXMLNode(node.OwnerDocument));
      node.AppendChild(Transducer.BuildXMLNode(node.OwnerDocument));
      foreach (BeamButton Beamset in Beamsets)
      {
        var node1 = Beamset.BeamsetPA.BuildXMLNode(node.OwnerDocument);
        node.AppendChild(node1);
      }
    }

    public override void ParseXMLNode(XmlElement node)
    {
      try
      {
        // Any exception from base parsing is discarded so that Mirrored, Wedge and Transducer are
        // still read.
        base.ParseXMLNode(node);
      }
      catch
      {
      }
      this.Mirrored = sytarexXML.GetAttributeBool(node, "Mirrored");
      this.Wedge.ParseXMLNode(sytarexXML.FindNode(node, "Wedge"));
      this.Transducer.ParseXMLNode(sytarexXML.FindNode(node, "Transducer"));
    }

    /// <summary>
    /// Add wedge, transducer, and dimensions to Layer for Preview
    /// </summary>
    public override void RenderPreview(esgLayer Layer)
    {
      // Without a wedge nothing is drawn. Offset angle, FrontY, FrontPosition, pin mode and
      // mirroring are saved and set to zero, PinNone and unmirrored for the drawing calls, then
      // restored. The preview therefore does not depend on where the probe is placed.
      if (!HasWedge) return;

      float offsetAngle = this.OffsetAngle;
      float frontY = this.FrontY;
      float frontPosition = this.FrontPosition;
      ProbePinModes pinMode = this.PinMode;
      bool mirror = this.Mirrored;
      this.OffsetAngle = 0;
      this.FrontY = 0;
      this.FrontPosition = 0;
      this.PinMode = ProbePinModes.PinNone;
      this.Mirrored = false;

      Wedge.RenderSideView(Layer);
      Wedge.RenderFrontView(Layer);
      Transducer.AddTransducerBaseLineToLayer(Layer);
      Wedge.AddWedgeDimensionsToLayer(Layer, PAWedge.WedgeLabelEnum.Measurents);
      OffsetAngle = offsetAngle;
      FrontY = frontY;
      FrontPosition = frontPosition;
      PinMode = pinMode;
      Mirrored = mirror;
    }

    /// <summary>
    /// Add wedge and transducer to layer for Side View
    /// </summary>
    public override void RenderSideView(esgLayer Layer, bool Simple = false)
    {
      // Hidden probes are skipped unless Program.IgnoreRenderVisibility is set. Simple mode draws
      // only the wedge outline and the transducer baseline, with no dimensions, part numbers or
      // label.
      if (!DisplayOnDrawing && !Program.IgnoreRenderVisibility) return;
      if (HasWedge == true)
      {
        Wedge.RenderSideView(Layer);
        if (!Simple)
        {
          if (ShowDimsWedge)
            Wedge.AddWedgeDimensionsToLayer(Layer);
          if (ShowWedgePartNumber)
            Wedge.AddPartNumberToLayer(Layer);
        }
      }
      Transducer.AddTransducerBaseLineToLayer(Layer);

      if (!Simple)
      {
        if (ShowProbeLabel)
          AddProbeLabelToLayer(Layer);
        if (ShowTransducerPartNumber)
          Transducer.AddPartNumberToLayer(Layer);
        if (ShowDimPosition)
          AddFrontPositionDimensionsToLayer(Layer);
      }
    }

    public override void RenderTopView(esgLayer Layer)
    {
      // Uses the same visibility rule as the side view; the transducer is drawn whether or not
      // there is a wedge.
      if (!DisplayOnDrawing && !Program.IgnoreRenderVisibility) return;
      if (HasWedge == true)
      {
        Wedge.RenderTopView(Layer);
        if (ShowDimsWedge)
          Wedge.AddWedgeDimensionsTopView(Layer);
      }
      Transducer.RenderTopView(Layer);

      if (ShowProbeLabel)
        AddProbeLabelTopView(Layer);
      if (ShowDimPosition)
        AddFrontPositionDimensionsTopView(Layer);
    }

    public void AddProbeLabelTopView(esgLayer Layer)
    {
      if (HasWedge)
      {
        // The label is centred half a wedge length back from the front, in the direction given by
        // Flip. Example: FrontPosition 30, length 20, Flip 1 gives x = 20; with Flip -1 it gives x
        // = 40.
        Layer.Add(new esgText(Program.Options.LabelTextColor, FrontPosition - Wedge.Length / 2 * Flip, SidePosition, this.Name, TextAlignmentEnum.MiddleCenter));
      }
      else
      {
        // Without a wedge the label sits at the centre of the transducer's top-view outline.
        esgRectangle tr = Transducer.ConstructTopViewOutline();
        esgPoint c = tr.Center;
        Layer.Add(new esgText(Program.Options.LabelTextColor, c.X, c.Y, this.Name, TextAlignmentEnum.MiddleCenter));
      }
    }

    public void AddFrontPositionDimensionsTopView(esgLayer Layer)
    {
      esgDimension d = Common.AddStandardDimension(Layer,
        new esgPoint(0, SidePosition),
        new esgPoint(this.FrontPosition, SidePosition)
      );
      // The value is shown as negative unless the probe is mirrored.
      d.NegativeValue = !this.Mirrored;
    }

    public void AddProbeLabelToLayer(esgLayer Layer)
    {
      esgPoint LabelTextAt = new esgPoint();
      TextAlignmentEnum LabelAt = TextAlignmentEnum.BottomRight;
      // The label rotates with the probe's base angle, and the sign is reversed when the wedge is
      // mirrored.
      float Angle = BaseAngle * Flip;
      if (HasWedge)
      {
        LabelTextAt = Wedge.PointFrontTop;
        if (WedgeMirrored)
          LabelAt = TextAlignmentEnum.BottomLeft;
      }
      else
      {
        // Without a wedge the label sits 15 units from the centre of the transducer baseline, at
        // right angles to the probe angle.
        LabelTextAt = Transducer.TransducerBaseline().Center.Project(15, Angle + 90);
        LabelAt = TextAlignmentEnum.BottomCenter;
      }

      // For an ID-pinned probe the text is turned through 180 degrees and anchored on its top edge
      // instead of its bottom.
      if (IsIDPinned)
      {
        Angle = Angle - 180;
        LabelAt = TextAlignmentEnum.TopLeft;
        if (HasWedge && WedgeMirrored)
          LabelAt = TextAlignmentEnum.TopRight;
        else if (!HasWedge)
          LabelAt = TextAlignmentEnum.TopCenter;
      }


      esgText LabelText = new esgText(Program.Options.LabelTextColor, LabelTextAt.X, LabelTextAt.Y, Name, LabelAt, Angle);
      Layer.Add(LabelText);
    }

    public void AddFrontPositionDimensionsToLayer(esgLayer Layer)
    {
      Color LineColor = Program.Options.DimensionLineColor;
      Color TextColor = Program.Options.DimensionTextColor;
      esgPoint p1 = Wedge.PointFrontBottom;
      esgPoint c = Program.Piece.IDODCenter;

      // OD-pinned: an arc dimension on the OD circle runs between the origin and the point of the
      // circle lying toward the wedge's front-bottom corner. The endpoints swap when FrontPosition
      // is negative, and the value is then shown as negative. Handles extend 6 units outward.
      if (Program.Piece.PieceMode == PieceTypeEnum.IDOD && PinMode == ProbePinModes.PinOD)
      {
        float radius = Program.Piece.OD / 2;
        esgLine l;
        if (FrontPosition < 0)
          l = new esgLine(c.Project(radius, c.Angle(p1)), new esgPoint(0, 0));
        else
          l = new esgLine(new esgPoint(0, 0), c.Project(radius, c.Angle(p1)));

        esgArcDimension ad = new esgArcDimension(new Pen(LineColor), c, l.Start, l.End);
        ad.Radius = radius;
        ad.Alignment = TextAlignmentEnum.BottomCenter;
        ad.NegativeValue = FrontPosition < 0;
        ad.HandleHeight = 6;
        ad.TextColor = TextColor;
        ad.LineStyle.Color = LineColor;
        Layer.Add(ad);
      }
      else if (Program.Piece.PieceMode == PieceTypeEnum.IDOD && PinMode == ProbePinModes.PinID)
      {
        // ID-pinned: the arc lies on the ID circle and starts from its top point (angle 90). Text
        // anchors at top centre and handle height -6 puts the handles on the opposite side from
        // the OD case.
        float radius = Program.Piece.ID / 2;
        esgLine l;
        if (FrontPosition < 0)
          l = new esgLine(c.Project(radius, c.Angle(p1)), c.Project(radius, 90));
        else
          l = new esgLine(c.Project(radius, 90), c.Project(radius, c.Angle(p1)));

        esgArcDimension ad = new esgArcDimension(new Pen(LineColor), c, l.Start, l.End);
        ad.Radius = radius;
        ad.Alignment = TextAlignmentEnum.TopCenter;
        ad.NegativeValue = FrontPosition < 0;
        ad.HandleHeight = -6;
        ad.TextColor = TextColor;
        ad.LineStyle.Color = LineColor;
        Layer.Add(ad);
      }
      else
      {
        // Flat piece: an arrowed line at y = 16 runs from 0 to FrontPosition, labelled at its
        // midpoint. Example of the offset line: FrontPosition 50, offset 20 gives indexPosition
        // 30, with its label at 50 - 15 = 35, the midpoint of 20..50.
        float offset = Program.Piece.IndexOffset;
        float indexPosition = FrontPosition - offset;
        // Start of line
        Layer.Add(new esgLine(LineColor, 1, 0, 1, 0, 20));
        // Wedge to Index Line
        esgLine line = new esgLine(0, 16, FrontPosition, 16);
        line.LineStyle = new Pen(LineColor, 1);
        line.LineStyle.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
        line.LineStyle.StartCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
        Layer.Add(line);
        Layer.Add(new esgText(TextColor, (double)FrontPosition / 2, 16, Common.FormatMeasurement(FrontPosition), TextAlignmentEnum.TopCenter, 0, .8f));
        // The second line at y = 8 is drawn only for a non-zero index offset on a non-custom piece
        // with ShowOffsetDimension set; otherwise a short line is added instead.
        if (offset != 0 && Program.Piece.PieceMode != PieceTypeEnum.Custom && Program.Piece.ShowOffsetDimension)
        {
          Layer.Add(new esgLine(line.LineStyle, offset, 8, FrontPosition, 8));
          Layer.Add(new esgText(TextColor, (double)FrontPosition - indexPosition / 2, 8, Common.FormatMeasurement(indexPosition), TextAlignmentEnum.TopCenter, 0, .8f));
        }
        else
          Layer.Add(new esgLine(LineColor, 1, 0, 1, 0, 12));
      }
    }

    public override ZennoRia.UTObjects.Transducer TransducerBase
    {
      get
      {
        return this.Transducer;
      }
    }

    public override ZennoRia.UTObjects.Wedge WedgeBase
    {
      get
      {
        return this.Wedge;
      }
    }

    public bool WedgeMirrored
    {
      get
      {
        // ID pinning inverts the flag, so an unmirrored ID-pinned probe draws its wedge mirrored.
        if (IsIDPinned)
          return !Mirrored;
        else
          return Mirrored;
      }
    }

    public int Flip
    {
      get
      {
        // Sign multiplier (-1 or 1) applied to label positions, base angle, position deltas and
        // focus-line offsets.
        if (WedgeMirrored)
          return -1;
        else
          return 1;
      }
    }

    public bool IsODPinned
    {
      get
      {
        return Program.Piece.PieceMode == PieceTypeEnum.IDOD && PinMode == ProbePinModes.PinOD;
      }
    }

    public bool IsIDPinned
    {
      get
      {
        return Program.Piece.PieceMode == PieceTypeEnum.IDOD && PinMode == ProbePinModes.PinID;
      }
    }

    public float TransducerAngle
    {
      get
      {
        // Negative OffsetAngle plus the wedge angle; unlike TotalTransducerAngle, it ignores
        // pinning.
        float a = -OffsetAngle;
        if (HasWedge)
          a = a + Wedge.Angle;
        return a;
      }
    }

    public float TransducerHeight
    {
      get
      {
        // FrontY plus the wedge Z when there is a wedge.
        float h = FrontY;
        if (HasWedge)
          h = h + Wedge.Z;
        return h;
      }
    }

    public float TotalTransducerAngle
    {
      get
      {
        float a = BaseAngle;
        if (HasWedge)
          a = a + Wedge.Angle;

        return a;
      }
    }

    public float BaseAngle
    {
      get
      {
        // Probe tilt in degrees. With no IDOD pinning it is just -OffsetAngle. A wedged pinned
        // probe returns before OffsetAngle is subtracted; an unwedged one has it subtracted.
        float a = 0;
        float length = 0;
        if (HasWedge)
          length = Wedge.Length;
        else
          length = Transducer.Length;

        // Pinned to OD
        if (Program.Piece.PieceMode == PieceTypeEnum.IDOD && PinMode == ProbePinModes.PinOD)
        {
          float od = Program.Piece.OD / 2;
          // 90 - acos(L/2/r) is half the central angle of a chord of probe length L on a circle of
          // radius r. Example: L 100, r 100 gives 90 - 60 = 30. If L exceeds the diameter,
          // Math.Acos returns NaN.
          float pinDelta = (float)(90 - MiraRa.esgMath.Degrees(Math.Acos(length / 2 / od)));
          if (!HasWedge && !Transducer.TransducerReversed)
            pinDelta = -pinDelta;
          // Converts arc length to degrees: FrontPosition 10 on radius 100 gives 360*10/628.3 ≈
          // 5.73.
          float posDelta = (float)(360 * FrontPosition / (2 * Math.PI * od));
          a = pinDelta - posDelta * Flip;
          if (HasWedge)
            return a;
        }

        // Pinned to ID
        if (Program.Piece.PieceMode == PieceTypeEnum.IDOD && PinMode == ProbePinModes.PinID)
        {
          float id = Program.Piece.ID / 2;
          // For the ID, 90 is added instead of subtracted. Example: L 100, r 100 gives 150.
          float pinDelta = (float)(90 + MiraRa.esgMath.Degrees(Math.Acos(length / 2 / id)));
          if (!HasWedge && !Transducer.TransducerReversed)
            pinDelta = -pinDelta;
          float posDelta = (float)(360 * FrontPosition / (2 * Math.PI * id));
          a = pinDelta - posDelta * Flip;
          if (HasWedge)
            return a;
        }

        return a - OffsetAngle;
      }
    }

    public esgPoint FirstElementPoint
    {
      get
      {
        // With a wedge this is the wedge's PointZTop. Unwedged and pinned, it is projected from
        // the IDOD centre at radius r + FrontY (OD) or r - FrontY (ID), at angle 90 minus the
        // arc-length angle. The arc-length angle uses the surface radius r, so FrontY does not
        // shift the point around the circle. Example: FrontPosition 0 gives the point straight
        // above the centre.
        if (HasWedge)
          return Wedge.PointZTop;
        else
        {
          // No wedge - Pinned to OD or ID
          if (Program.Piece.PieceMode == PieceTypeEnum.IDOD)
          {
            if (PinMode == ProbePinModes.PinOD || PinMode == ProbePinModes.PinID)
            {
              esgPoint c = Program.Piece.IDODCenter;
              float od = Program.Piece.OD / 2;
              float odZ = od + FrontY;
              if (PinMode != ProbePinModes.PinOD)
              {
                od = Program.Piece.ID / 2;
                odZ = od - FrontY;
              }

              return c.Project(odZ, (float)(90 - 360 * FrontPosition / (2 * Math.PI * od)), PointTypes.Beam);

            }
          }

          // Flat placement: the point sits directly at (FrontPosition, FrontY).
          return new esgPoint(FrontPosition, FrontY, PointTypes.Beam);
        }
      }
    }

    public float TransducerInset
    {
      get
      {
        if (HasWedge)
          return Wedge.TransducerInset;
        else
          return 0;
      }
    }

    public float Velocity
    {
      get
      {
        return Wedge.Velocity;
      }
    }

    public esgPolygon Damper
    {
      get
      {
        // Returns null when there is no wedge.
        if (HasWedge)
          return Wedge.ConstructDamper();
        else return null;
      }
    }

    public void ApplyDamper(bool apply)
    {
      // Applying sets the global ray tracer's blocker list to a single absorbing, reflective
      // segment of the damper. If the wedge conditions are not met, the existing blockers are left
      // as they are. Passing false clears them.
      if (apply)
      {
        // Only a grooved, angled wedge has a damper (see ConstructDamper).
        if (HasWedge && Wedge.DampingGrooveDepth > 0 && Wedge.Angle > 0)
        {
          esgPolygon d = Wedge.ConstructDamper();
          // #1 is the segment on the bottom of the
          // wedge side damper.
          esgLine line1 = d.Segment(1);
          line1.AbsorbRay = true;
          line1.Reflective = true;
          List<esgGraphic> blockers = new List<esgGraphic>();
          blockers.Add(line1);
          Program.srvRayTrace.RayBlockers = blockers;
        }
      }
      else
      {
        Program.srvRayTrace.RayBlockers = null;
      }
    }

    public esgLine ConstructFocusReferenceLine(FocusTypes FocusType, float FocusLength)
    {
      esgLine l = null;
      // Depth focus: a line parallel to the wedge bottom (or to the reversed transducer baseline),
      // moved by -FocusLength*Flip. Projection focus: a line along the wedge front face (or a
      // 10-unit line at right angles from the baseline start), moved by +FocusLength*Flip. Both
      // are lengthened by 100 at each end. Any other focus type returns null.
      if (FocusType == FocusTypes.Depth)
      {
        // Find a line that runs parallel to the transducer surface
        if (HasWedge)
          l = new esgLine(Wedge.PointFrontBottom, Wedge.PointBackBottom);
        else
          l = Transducer.TransducerBaseline().Invert();

        l = l.ParallelLine(-FocusLength * Flip);
        l.Extend(100, LineExtensions.Both);
      }
      else if (FocusType == FocusTypes.Projection)
      {
        if (HasWedge)
          l = new esgLine(Wedge.PointFrontBottom, Wedge.PointFrontTop);
        else
        {
          esgLine b = Transducer.TransducerBaseline();
          l = new esgLine(b.Start, b.Start.Project(10, b.Angle * Flip + 90));
        }
        l = l.ParallelLine(FocusLength * Flip);
        l.Extend(100, LineExtensions.Both);
      }
      return l;
    }
  }
  // end of class
}
