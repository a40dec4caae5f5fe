/*
 * Carries a contract's value, start and end dates, and two flags as a data contract. Every member
 * is nullable, so an unset value stays null rather than 0 or false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class PurchOverviewContractResponse
    {
        [DataMember]
        public int? ContractValue { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public bool? IsAuthorised { get; set; }
        [DataMember]
        public bool? RollingPORequired { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
    }
}
