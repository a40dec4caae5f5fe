/*
 * Office type record holding an id, a description, a sequence number and five bool settings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccountVesselManagementOfficeTypeDetail
    {
        [DataMember]
        public string VmoId { get; set; }
        [DataMember]
        public string VmoDesc { get; set; }
        /// <summary>
        /// VmoSequence is a plain int; this class neither sorts by it nor rejects duplicates.
        /// </summary>
        [DataMember]
        public int VmoSequence { get; set; }
        [DataMember]
        public bool VmoGroup { get; set; }
        [DataMember]
        public bool VmoTech { get; set; }
        [DataMember]
        public bool VmoCrew { get; set; }
        [DataMember]
        public bool VmoThird { get; set; }
        [DataMember]
        public bool VmoApplicableForGeneratingCompany { get; set; }
    }
}
