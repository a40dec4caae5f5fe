/*
 * Describes one main generator performance trial. It carries VptId, PtrId, VesId and PgrId, the
 * trial date, the generator's name, position, maker and serial number, and the place. Where
 * MainGeneratorPerformanceResponse uses VmpId and GeneratorName, this type uses VptId and
 * Generator.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class MainGeneratorPerformanceTrialResponse
    {
        [DataMember]
        public string VptId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public DateTime? TrialDate { get; set; }
        [DataMember]
        public string Generator { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        [DataMember]
        public string Place { get; set; }
    }
}
