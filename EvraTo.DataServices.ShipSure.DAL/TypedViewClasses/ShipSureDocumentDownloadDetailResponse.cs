/*
 * Returns a downloaded document's content as a byte array, which may be null.
 */
namespace EvraTo.DataServices.ShipSure.DAL.TypedViewClasses
{
    public class ShipSureDocumentDownloadDetailResponse
    {
        public byte[] DocumentBytes { get; set; }
    }
}
