/*
 * Request contract carrying a MobilisationCellId and an int DetailType, which is 0 when not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewDashboardTrainingNeedsRequest
    {
        [DataMember]
        public string MobilisationCellId { get; set; }
        [DataMember]
        public int DetailType { get; set; }
    }
}
