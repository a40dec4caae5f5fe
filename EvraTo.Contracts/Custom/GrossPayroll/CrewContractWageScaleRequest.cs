/*
 * A request for a crew contract's wage scale within a pay period. The period dates are plain
 * DateTime, so an omitted date becomes DateTime.MinValue instead of null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewContractWageScaleRequest
    {
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public DateTime PayPeriodEndDate { get; set; }
        [DataMember]
        public DateTime PayPeriodStartDate { get; set; }
        [DataMember]
        public string SetId { get; set; }
    }
}
