/*
 * Request data contract selecting consolidated invoices by company id and pay-run number, both
 * passed as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ViewInvoiceConsolidatedRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string PayRunNumber { get; set; }
    }
}
