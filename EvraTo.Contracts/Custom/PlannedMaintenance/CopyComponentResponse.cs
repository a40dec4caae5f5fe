using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CopyComponentResponse
    {
        [DataMember]
        public string CanCopySpares { get; set; }
        [DataMember]
        public string CanCopyParameters { get; set; }
        [DataMember]
        public string CanCopyMaintenance { get; set; }
        [DataMember]
        public List<object> CanCopyPurchaseDetails { get; set; }
        [DataMember]
        public List<object> CanCopyWarrentyDetails { get; set; }
        [DataMember]
        public string CanCopyChildComponents { get; set; }
        [DataMember]
        public List<object> CanCopyOdsContainingDetails { get; set; }
    }
}
