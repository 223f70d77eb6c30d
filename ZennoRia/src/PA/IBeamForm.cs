namespace ZennoRia.PA
{
    /// <summary>
    /// A beamset's parameter form, as its BeamButton drives it.
    /// </summary>
    public interface IBeamForm
    {
        /// <summary>Copies the beamset back into the controls and redraws.</summary>
        void ReloadParametersFromObjects();

        /// <summary>Fits the control ranges to the probe (elements) and the wedge mode.</summary>
        void UpdateParameterBound();

        /// <summary>Limits the aperture to the instrument's focal-law channels.</summary>
        void SetMaxLawElements(int MaxLawElements);

        /// <summary>Shows the beamset's visibility, changed from outside, on the form.</summary>
        void UpdateBeamsetVisibility();
    }
}
