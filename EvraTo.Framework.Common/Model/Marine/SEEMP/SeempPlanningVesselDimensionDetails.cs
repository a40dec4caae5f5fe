/*
 * Holds a vessel's dimensions and tonnages as nullable decimals, so a missing figure is null
 * rather than 0 and any fractions sent stay exact. No units are recorded, so sender and receiver
 * must agree on them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.SEEMP
{
    [DataContract]
    public class SeempPlanningVesselDimensionDetails
    {
        [DataMember]
        public decimal? LengthOverall { get; set; }
        [DataMember]
        public decimal? LengthBP { get; set; }
        [DataMember]
        public decimal? Breadth { get; set; }
        [DataMember]
        public decimal? MouldedDepth { get; set; }
        [DataMember]
        public decimal? GrossTonnage { get; set; }
        [DataMember]
        public decimal? NetTonnage { get; set; }
        [DataMember]
        public decimal? DeadweightTonnage { get; set; }
    }
}
