/*
 * Requests the AR invoice audit logs of one voucher within a company.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetEntityARInvoiceAuditLogsRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Voucher { get; set; }
    }
}
