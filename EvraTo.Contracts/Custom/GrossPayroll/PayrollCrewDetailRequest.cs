/*
 * Identifies a crew payroll detail by client, PpcId, pay period, crew, SetId, vessel and PsnId
 * strings, plus a pay period start date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class PayrollCrewDetailRequest
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string PpcId { get; set; }
        [DataMember]
        public string PayPeriodId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        /// <summary>
        /// The start date is non-nullable, so if unset it serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime PayPeriodStartDate { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PsnId { get; set; }
    }
}
