using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CompanyService
    {
        [DataMember]
        public string CmtId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
    }
}
