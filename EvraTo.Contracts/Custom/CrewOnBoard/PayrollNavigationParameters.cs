/*
 * Carries a payroll status id and an optional period start date and end date as serializable
 * navigation parameters.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class PayrollNavigationParameters
    {
        [DataMember]
        public string PayrollStatusId { get; set; }
        [DataMember]
        public DateTime? PeriodEndDate { get; set; }
        [DataMember]
        public DateTime? PeriodStartDate { get; set; }
    }
}
