/*
 * Identifies one journal voucher for a dashboard detail view by company id, voucher number and
 * journal type, all carried as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement
{
    [DataContract]
    public class EntitySrMgmtJournalDetailViewModel
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string JournalType { get; set; }
    }
}
