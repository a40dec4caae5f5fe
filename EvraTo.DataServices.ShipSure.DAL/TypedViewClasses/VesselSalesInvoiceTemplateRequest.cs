/*
 * Asks for a vessel sales invoice template with a user id, vtdId and logo bytes.
 */
namespace EvraTo.DataServices.ShipSure.DAL.TypedViewClasses
{
    public class VesselSalesInvoiceTemplateRequest
    {
        public string userId { get; set; }
        public string vtdId { get; set; }
        public byte[] vtlLogo { get; set; }
    }
}
