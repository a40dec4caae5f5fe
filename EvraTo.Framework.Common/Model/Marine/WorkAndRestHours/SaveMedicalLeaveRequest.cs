/*
 * Submits one medical leave entry for a crew member and rank on a vessel, with a start date,
 * illness report date, remark, optional TotalHours and per-hour entries in HourOfDayList.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkAndRestHours
{
    [DataContract]
    public class SaveMedicalLeaveRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
        /// <summary>
        /// FromDate and IllnessReportDate are non-nullable DateTime values, so omitting either
        /// yields DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        /// <summary>
        /// HasMultipleDays is a plain bool, so an omitted value reads as false.
        /// </summary>
        [DataMember]
        public bool HasMultipleDays { get; set; }
        [DataMember]
        public List<DrillHourRequest> HourOfDayList { get; set; }
        [DataMember]
        public DateTime IllnessReportDate { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string RgmId { get; set; }
        [DataMember]
        public decimal? TotalHours { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WrkId { get; set; }
    }
}
