/*
 * Vessel document types; NewAttachment is the only member, so it is the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    public enum VesselDocumentType
    {
        NewAttachment,
    }
}
