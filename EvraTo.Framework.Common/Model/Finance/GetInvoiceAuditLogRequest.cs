/*
 * Requests an invoice's audit log by company and voucher; a flag asks for the vessel invoice audit
 * logs as well.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetInvoiceAuditLogRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public bool FetchVesInvAuditLogs { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
    }
}
