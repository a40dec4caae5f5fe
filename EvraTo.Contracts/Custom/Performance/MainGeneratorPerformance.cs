/*
 * Holds one main generator performance record: the performance date, start and end times, and the
 * generator's name, position, maker and serial number, with several ids linking it to other
 * records.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Performance
{
    [DataContract]
    public class MainGeneratorPerformance
    {
        [DataMember]
        public string VmpId { get; set; }
        [DataMember]
        public DateTime? PerformanceDate { get; set; }
        /// <summary>
        /// StartTime and EndTime are both nullable, and nothing in this type requires EndTime to
        /// follow StartTime.
        /// </summary>
        [DataMember]
        public DateTime? StartTime { get; set; }
        [DataMember]
        public DateTime? EndTime { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string GeneratorName { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
    }
}
