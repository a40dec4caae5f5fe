/*
 * NOTAPPLICABLEFORVESSEL (0) and IsNotApplicableForVessel (1) are separate members despite their
 * similar names.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum InspectionSubSectionAttribute
    {
        NOTAPPLICABLEFORVESSEL,
        IsNotApplicableForVessel,
        PerformanceIndex,
    }
}
