/*
 * Identifies one non-PO invoice for a dashboard detail view by company id, company name and
 * voucher number, all carried as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement
{
    [DataContract]
    public class EntitySrMgmtNonPOInvoiceDetailViewModel
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
    }
}
