/*
 * Approver types for MOC documents; each member keeps its declared position, External being 0.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    public enum MOCApproverType
    {
        External,
        Fleet,
        Internal,
        Office,
        ThirdParty,
        VesselHead,
        HO,
        Approver,
        Stakeholder,
    }
}
