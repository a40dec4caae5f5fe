using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PositionListPreviewEvent
    {
        [DataMember]
        public bool IsEstimatedEventDate { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public DateTime? EventDate { get; set; }
    }
}
