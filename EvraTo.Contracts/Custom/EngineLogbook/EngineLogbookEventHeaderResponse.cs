/*
 * Returns one event header as an EnoId, its parent EnoId and an event name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EngineLogbook
{
    [DataContract]
    public class EngineLogbookEventHeaderResponse
    {
        [DataMember]
        public string ParentEnoId { get; set; }
        [DataMember]
        public string EnoId { get; set; }
        [DataMember]
        public string EventName { get; set; }
    }
}
