/*
 * Filters clients and vessels by client id, search text and a date range, with a timesheet check
 * flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollClientVesselSearchFilter
    {
        [DataMember]
        public bool CheckTimesheetApplicable { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string SearchText { get; set; }
        /// <summary>
        /// These are non-nullable DateTimes, so unset values serialize as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
    }
}
