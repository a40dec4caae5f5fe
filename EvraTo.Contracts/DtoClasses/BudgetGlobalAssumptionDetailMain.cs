/*
 * Single dated key value for a global budget assumption; EffectiveFrom is nullable, and KeyValue
 * is plain text with no parsing here.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class BudgetGlobalAssumptionDetailMain
    {
        [DataMember]
        public DateTime? EffectiveFrom { get; set; }
        [DataMember]
        public string GldId { get; set; }
        [DataMember]
        public string KeyValue { get; set; }
    }
}
