using System.Runtime.Serialization;

namespace EvraTo.Contracts.Jobs
{
    [DataContract]
    public class EventInfo
    {
        [DataMember]
        public string OriginalEvent { get; set; }
    }
}
