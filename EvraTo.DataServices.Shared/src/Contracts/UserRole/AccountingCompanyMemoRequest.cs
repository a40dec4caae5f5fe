/*
 * Bundles a MemoEmailParameters object with a replied-to memo id, a RefetchAfterSave flag and an
 * entity or vessel name. RefetchAfterSave reads as false when omitted.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.UserRole
{
    [DataContract]
    public class AccountingCompanyMemoRequest
    {
        [DataMember]
        public MemoEmailParameters EmailParameters { get; set; }
        [DataMember]
        public string RepliedToMemoId { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public string EntityOrVesselName { get; set; }
    }
}
