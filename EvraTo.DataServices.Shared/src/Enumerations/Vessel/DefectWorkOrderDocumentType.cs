/*
 * Kinds of document attached to a defect work order, from specs to drawings.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum DefectWorkOrderDocumentType
    {
        Specs,
        DwoiDocument,
        GcrDocument,
        ReportFormDocument,
        AttachmentSpecificationDrawing,
    }
}
