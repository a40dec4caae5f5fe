/*
 * Carries event detail for one near-miss report by identifiers: the Imr and Imd ids, vessel,
 * operation and possible consequence, plus free text for the immediate action taken.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class NearMissEventDetail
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
        [DataMember]
        public string ImdId { get; set; }
    }
}
