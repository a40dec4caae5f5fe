using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.IssueManagerMaintainer
{
    [DataContract]
    public class CompanyDetailResponse
    {
        [DataMember]
        public string CmpId { get; set; }
    }
}
