/*
 * Tags naming the document type a search covers; CM_OrderLine is 0, the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum DocumentTypeSearchTag
    {
        CM_OrderLine,
        QF,
        TQ,
        ATTACHMENTS,
        VESSELS,
        VesselDocuments,
    }
}
