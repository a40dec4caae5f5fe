/*
 * Summarises allowance tracking for one client and vessel across FromDate to ToDate, with a status
 * and a crew count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ZENNOZA
{
    [DataContract]
    public class CrewAllowanceTrackerSummary
    {
        [DataMember]
        public string CliId { get; set; }
        [DataMember]
        public string ClientDescription { get; set; }
        /// <summary>
        /// FromDate and ToDate are non-nullable and read DateTime.MinValue when unset. Nothing here
        /// checks that FromDate is not after ToDate.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public int CrewCount { get; set; }
    }
}
