/*
 * Holds the event-specific fields of a near miss, keyed by ImrId and VesselId; OperationId and
 * PossibleConsequenceId are plain string ids with no lookup here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccNearMissEventDetail
    {
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string OperationId { get; set; }
        [DataMember]
        public string PossibleConsequenceId { get; set; }
        [DataMember]
        public string ImmediateActionTaken { get; set; }
    }
}
