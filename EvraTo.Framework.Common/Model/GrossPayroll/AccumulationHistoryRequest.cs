/*
 * Request data contract for the accumulation history of one crew service, scoped by pay period and
 * flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    [DataContract]
    public class AccumulationHistoryRequest
    {
        [DataMember]
        public string CurrentPayPeriodId { get; set; }
        [DataMember]
        public bool FetchForCurrentPeriod { get; set; }
        /// <summary>
        /// PayrollStartDate is non-nullable, so an omitted value arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime PayrollStartDate { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
    }
}
