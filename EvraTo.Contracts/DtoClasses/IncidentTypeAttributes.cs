using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    /// <summary>
    /// Which of the optional incident questions a report type asks.
    /// </summary>
    [DataContract]
    public class IncidentTypeAttributes
    {
        [DataMember]
        public bool ShowBlackoutOccurenceFlag { get; set; }
        [DataMember]
        public bool ShowCargoRelatedFlag { get; set; }
        [DataMember]
        public bool ShowLossOfManoeuvrabilityFlag { get; set; }
        [DataMember]
        public bool ShowLossOfPropulsionFlag { get; set; }
    }
}
