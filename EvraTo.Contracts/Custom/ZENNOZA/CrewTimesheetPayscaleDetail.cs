/*
 * Describes one payscale entry on a crew timesheet: name, id, an optional value, day-payscale and
 * cancelled flags, and PtsId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ZENNOZA
{
    [DataContract]
    public class CrewTimesheetPayscaleDetail
    {
        [DataMember]
        public string PayscaleName { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public decimal? PayscaleValue { get; set; }
        [DataMember]
        public bool IsDayPayscale { get; set; }
        [DataMember]
        public bool PspCancelled { get; set; }
        [DataMember]
        public string PtsId { get; set; }
    }
}
