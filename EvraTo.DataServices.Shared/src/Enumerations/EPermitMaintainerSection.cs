/*
 * Sections of the e-permit maintainer; members number from 0 in declared order, Acceptance first
 * and VESSEL last at 9.
 */
namespace EvraTo.DataServices.Shared.Enumerations
{
    public enum EPermitMaintainerSection
    {
        Acceptance,
        Master,
        Offsite,
        Crew,
        COMPLETED,
        Office,
        OfficeUpdate,
        Permit,
        SHORESIDE,
        VESSEL,
    }
}
