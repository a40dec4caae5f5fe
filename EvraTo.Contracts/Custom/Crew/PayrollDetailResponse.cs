/*
 * Summarises one payroll period for a vessel: pay period id and name, status, start and end dates,
 * an onshore flag, client and crew status.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class PayrollDetailResponse
    {
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string PayPeriodId { get; set; }
        [DataMember]
        public string PayName { get; set; }
        [DataMember]
        public string PeriodStatusId { get; set; }
        /// <summary>
        /// Both period dates are non-nullable, so an unset date arrives as DateTime.MinValue. The
        /// contract does not check that the start comes before the end.
        /// </summary>
        [DataMember]
        public DateTime PeriodStartDate { get; set; }
        [DataMember]
        public DateTime PeriodEndDate { get; set; }
        [DataMember]
        public bool IsOnShoreRecord { get; set; }
        [DataMember]
        public string ClientDescription { get; set; }
        [DataMember]
        public string CrewStatusId { get; set; }
    }
}
