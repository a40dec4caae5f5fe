/*
 * Header of one break recorded against a voyage report: its reason and type, its start and end
 * dates, the noon report date, voyage number, delay duration and impact, with the ids that link it
 * to the report.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class BreakInHeaderResponse
    {
        [DataMember]
        public string BreakReason { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string SpbId { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string BreakType { get; set; }
        [DataMember]
        public DateTime? NoonReportDate { get; set; }
        [DataMember]
        public string VoyageNo { get; set; }
        /// <summary>
        /// A string, not a TimeSpan, so this type implies no duration arithmetic and does not check
        /// the format.
        /// </summary>
        [DataMember]
        public string DelayDuration { get; set; }
        [DataMember]
        public string Impact { get; set; }
        [DataMember]
        public string PlaId { get; set; }
    }
}
