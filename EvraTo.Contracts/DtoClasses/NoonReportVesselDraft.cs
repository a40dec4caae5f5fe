/*
 * Carries four nullable draft readings: SpaDraftMeanD and SpaDraftMidD as decimal, and SpaDrftAftD
 * and SpaDrftFwdD as float.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class NoonReportVesselDraft
    {
        [DataMember]
        public decimal? SpaDraftMeanD { get; set; }
        [DataMember]
        public decimal? SpaDraftMidD { get; set; }
        [DataMember]
        public float? SpaDrftAftD { get; set; }
        [DataMember]
        public float? SpaDrftFwdD { get; set; }
    }
}
