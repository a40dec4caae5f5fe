/*
 * Propeller pitch kinds; Constant and FixedPitch, None and Not_applicable stay distinct members.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum VesselPropellerPitchType
    {
        Constant,
        Variable,
        F,
        None,
        Not_applicable,
        FixedPitch,
    }
}
