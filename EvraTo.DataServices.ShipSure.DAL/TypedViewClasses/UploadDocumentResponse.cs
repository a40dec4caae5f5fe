/*
 * A response type that declares no members of its own.
 */
namespace EvraTo.DataServices.ShipSure.DAL.TypedViewClasses
{
    public class UploadDocumentResponse
    {
    }
}
