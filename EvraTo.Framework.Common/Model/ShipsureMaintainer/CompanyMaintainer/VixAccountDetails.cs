/*
 * Groups three VixBankDetail references for one company account: the main detail, a child bank's
 * detail and the requested changes. Alongside them sit vetting status fields and bool flags. Each
 * reference may be null, and each bool flag reads false when the sender leaves it out.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class VixAccountDetails
    {
        [DataMember]
        public VixBankDetail BankDetail { get; set; }
        [DataMember]
        public string VettingRequestId { get; set; }
        [DataMember]
        public bool IsChildBank { get; set; }
        /// <summary>
        /// Read it together with IsChildBank and CmbIdChildBank; nothing in this type forces the
        /// three to agree.
        /// </summary>
        [DataMember]
        public VixBankDetail ChildBankDetails { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public VixBankDetail RequestedChanges { get; set; }
        [DataMember]
        public string CmbIdChildBank { get; set; }
        [DataMember]
        public string VettingStatus { get; set; }
        [DataMember]
        public string VettingStatusShortCode { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string VixBankDetailId { get; set; }
        [DataMember]
        public bool IsChangeHistory { get; set; }
        [DataMember]
        public string VettingStatusId { get; set; }
    }
}
