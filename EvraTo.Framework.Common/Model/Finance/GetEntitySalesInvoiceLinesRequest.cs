/*
 * Requests the lines of one sales invoice by its invoice id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetEntitySalesInvoiceLinesRequest
    {
        [DataMember]
        public string InvoiceId { get; set; }
    }
}
