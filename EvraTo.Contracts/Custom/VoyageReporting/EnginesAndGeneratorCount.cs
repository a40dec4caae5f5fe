/*
 * Holds how many main engines and how many of each generator kind a vessel has. All seven counts
 * are non-nullable ints, so an omitted count deserializes as zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class EnginesAndGeneratorCount
    {
        [DataMember]
        public int MainEngineCount { get; set; }
        [DataMember]
        public int DieselGeneratorCount { get; set; }
        [DataMember]
        public int FreshWaterGeneratorCount { get; set; }
        [DataMember]
        public int ShaftGeneratorCount { get; set; }
        [DataMember]
        public int TurboGeneratorCount { get; set; }
        [DataMember]
        public int BoilerGeneratorCount { get; set; }
        [DataMember]
        public int IncinerationGeneratorCount { get; set; }
    }
}
