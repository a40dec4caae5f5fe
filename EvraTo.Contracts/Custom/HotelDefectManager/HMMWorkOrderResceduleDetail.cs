/*
 * Carries the detail of one work order reschedule: previous and current due dates, the reason
 * text, and job, status, interval and responsible-rank names with their short codes.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HMMWorkOrderResceduleDetail
    {
        [DataMember]
        public string HdwId { get; set; }
        [DataMember]
        public string HdaStatusId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string HjbId { get; set; }
        /// <summary>
        /// Both due dates are nullable, so a reschedule can be sent with either date absent.
        /// </summary>
        [DataMember]
        public DateTime? PreviousDueDate { get; set; }
        [DataMember]
        public DateTime? CurrentDueDate { get; set; }
        [DataMember]
        public string ReasonForRescedule { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobType { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        /// <summary>
        /// IntervalValue is a plain int, unlike the nullable values in HDMWorkOrderInterval, so an
        /// unset value arrives as 0.
        /// </summary>
        [DataMember]
        public int IntervalValue { get; set; }
        [DataMember]
        public string Intervaltype { get; set; }
        [DataMember]
        public string ResponsibleRank { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
    }
}
