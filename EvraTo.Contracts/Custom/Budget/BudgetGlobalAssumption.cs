/*
 * Holds one global assumption value keyed by ShortCode, with the date it takes effect from and a
 * RowNumber.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetGlobalAssumption
    {
        [DataMember]
        public string ShortCode { get; set; }
        /// <summary>
        /// KeyValue is a string, so a numeric assumption must be parsed by whoever reads it.
        /// </summary>
        [DataMember]
        public string KeyValue { get; set; }
        [DataMember]
        public DateTime EffectiveFrom { get; set; }
        [DataMember]
        public int RowNumber { get; set; }
    }
}
