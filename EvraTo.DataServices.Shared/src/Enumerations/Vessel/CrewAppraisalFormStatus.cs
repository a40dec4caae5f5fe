/*
 * Holds one crew appraisal form status, Draft, which is also the default of zero.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum CrewAppraisalFormStatus
    {
        Draft,
    }
}
