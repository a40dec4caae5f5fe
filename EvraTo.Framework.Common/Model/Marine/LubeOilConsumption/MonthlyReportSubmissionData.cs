/*
 * Serializable record of who submitted a monthly report and when, by user id, name and role, with
 * the last analysis report and last sample landed dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.LubeOilConsumption
{
    [DataContract]
    public class MonthlyReportSubmissionData
    {
        [DataMember]
        public DateTime? LastAnalysisReportOnboardDate { get; set; }
        [DataMember]
        public DateTime? LastSampleLandedDate { get; set; }
        [DataMember]
        public string SubmittedByUserId { get; set; }
        [DataMember]
        public string SubmittedByUserName { get; set; }
        [DataMember]
        public string SubmittedByUserRole { get; set; }
        /// <summary>
        /// Every date here is nullable, so a report not yet submitted can carry null.
        /// </summary>
        [DataMember]
        public DateTime? SubmittedOn { get; set; }
    }
}
