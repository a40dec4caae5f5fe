/*
 * Filters a payroll summary by date window, PayId, client, vessel, fleet, transaction month,
 * status and crew, with a direct-employment flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollSummaryRequest
    {
        /// <summary>
        /// FromDate and ToDate are non-nullable, so an omitted bound arrives as DateTime.MinValue,
        /// while TransactionMonth can be null.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? TransactionMonth { get; set; }
        /// <summary>
        /// StatusId and StatusIdList are independent members; nothing in this type reconciles them
        /// when both are set.
        /// </summary>
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public List<string> StatusIdList { get; set; }
        [DataMember]
        public bool IsDirectEmploymentClient { get; set; }
        [DataMember]
        public List<string> PpcIdList { get; set; }
        [DataMember]
        public string CrewId { get; set; }
    }
}
