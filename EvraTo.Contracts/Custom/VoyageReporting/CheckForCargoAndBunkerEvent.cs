/*
 * Names a PositionListId and two nullable flags for whether cargo and bunker details should be
 * checked; null differs from false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class CheckForCargoAndBunkerEvent
    {
        [DataMember]
        public bool? CheckCargoDetailRequired { get; set; }
        [DataMember]
        public bool? CheckBunkerDetailRequired { get; set; }
        [DataMember]
        public string PositionListId { get; set; }
    }
}
