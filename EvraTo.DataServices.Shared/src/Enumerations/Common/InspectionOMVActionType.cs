/*
 * OMV inspection action kinds; OMACode is 0, the default value.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum InspectionOMVActionType
    {
        OMACode,
        OMAMenu,
        PrimaryProgramVesselEntry,
        Rejection,
    }
}
