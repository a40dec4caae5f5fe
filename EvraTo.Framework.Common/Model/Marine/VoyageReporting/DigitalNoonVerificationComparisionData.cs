/*
 * Pairs an enhanced noon report id and its report time with the comparison details, held as one
 * opaque string.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalNoonVerificationComparisionData
    {
        [DataMember]
        public string EnhancedNoonReportId { get; set; }
        [DataMember]
        public string ComparisionReportDetails { get; set; }
        /// <summary>
        /// The name says UTC, but a DateTime carries its own Kind and nothing here converts it.
        /// </summary>
        [DataMember]
        public DateTime? ReportUtcDateTime { get; set; }
    }
}
