/*
 * Propeller types with overlapping names: FPP, FixedPitch, Fixed and FixedPitchPropeller are four
 * distinct values, 0 to 3.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum PropellerType
    {
        FPP,
        FixedPitch,
        Fixed,
        FixedPitchPropeller,
        VariablePitchPropeller,
        CPP,
        ControllablePitch,
        ControllablePitchPropeller,
    }
}
