/*
 * Search criteria for account codes by vessel, code, name and accounting company, with a
 * quick-search flag and a purchasing-management flag for the vessel. Both flags default to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class SearchAccountCodeRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public bool IsVesselInPurchasingManagement { get; set; }
        [DataMember]
        public bool IsQuickSearch { get; set; }
    }
}
