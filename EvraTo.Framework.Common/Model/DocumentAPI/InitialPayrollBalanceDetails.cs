/*
 * Groups per-crew balances with a payroll period, client, currency and vessel. Each
 * CrewBalanceDetails entry is a CrewInitialPayrollBalanceDetails, so the whole tree serializes
 * together.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class InitialPayrollBalanceDetails
    {
        [DataMember]
        public List<CrewInitialPayrollBalanceDetails> CrewBalanceDetails { get; set; }
        [DataMember]
        public string PayrollPeriodId { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
