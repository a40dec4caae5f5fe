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
        [DataMember]
        public int VmoSequence { get; set; }
        [DataMember]
        public string VmoGroup { get; set; }
        [DataMember]
        public string VmoTech { get; set; }
        [DataMember]
        public string VmoCrew { get; set; }
        [DataMember]
        public string VmoThird { get; set; }
        [DataMember]
        public string VmoApplicableForGeneratingCompany { get; set; }
    }
}
