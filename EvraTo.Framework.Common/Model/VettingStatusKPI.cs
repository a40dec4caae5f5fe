using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class VettingStatusKPI
    {
        [DataMember]
        public string Requested { get; set; }
        [DataMember]
        public string Approved { get; set; }
        [DataMember]
        public string Cancelled { get; set; }
        [DataMember]
        public string New { get; set; }
        [DataMember]
        public string ReadyForVetting { get; set; }
        [DataMember]
        public string Rejected { get; set; }
        [DataMember]
        public string VettingInProgress { get; set; }
        [DataMember]
        public string PendingSignOff { get; set; }
        [DataMember]
        public string PendingSignoff { get; set; }
    }
}
