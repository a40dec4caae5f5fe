/*
 * Invoice row for a sales order: invoice id, voucher number, bank id, a nullable integer InhStatus
 * and a separate final-status text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SalesOrderInvoiceDetailsResponse
    {
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public int? InhStatus { get; set; }
        [DataMember]
        public string InvoiceFinalStatus { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string BankId { get; set; }
    }
}
