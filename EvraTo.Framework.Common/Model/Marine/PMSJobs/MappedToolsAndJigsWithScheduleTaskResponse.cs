/*
 * Describes one part with a ScheduleTaskId, its component, maker reference, price and quantity
 * data as a serializable response row; its member names on the wire follow the property names
 * exactly.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSJobs
{
    [DataContract]
    public class MappedToolsAndJigsWithScheduleTaskResponse
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        /// <summary>
        /// Nullable, so a part with no estimate is sent as null instead of 0.
        /// </summary>
        [DataMember]
        public decimal? EstimatedPrice { get; set; }
        [DataMember]
        public string MakerReferenceNo { get; set; }
        [DataMember]
        public string MeasurUnit { get; set; }
        [DataMember]
        public string MlaIdPartType { get; set; }
        /// <summary>
        /// NumberFitted and QuantityNeeded are nullable ints, so a missing count stays null rather
        /// than reading as zero.
        /// </summary>
        [DataMember]
        public int? NumberFitted { get; set; }
        [DataMember]
        public string PartId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string PartType { get; set; }
        [DataMember]
        public int? QuantityNeeded { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string VivId { get; set; }
    }
}
