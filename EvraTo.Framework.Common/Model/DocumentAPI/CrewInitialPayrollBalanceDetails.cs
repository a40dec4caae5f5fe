/*
 * One crew entry of payroll balances: nullable accumulator values by key, a PPCId and a
 * non-nullable rollover balance.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DocumentAPI
{
    [DataContract]
    public class CrewInitialPayrollBalanceDetails
    {
        /// <summary>
        /// A list of pairs rather than a dictionary, so it keeps order and allows duplicate keys.
        /// </summary>
        [DataMember]
        public List<KeyValuePair<string, decimal?>> Acummulators { get; set; }
        [DataMember]
        public string PPCId { get; set; }
        [DataMember]
        public decimal RolloverBalance { get; set; }
    }
}
