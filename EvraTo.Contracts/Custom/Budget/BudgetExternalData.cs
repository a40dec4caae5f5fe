/*
 * Carries one external cost figure with its description, type label and parent description, as a
 * serializable data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetExternalData
    {
        [DataMember]
        public decimal Cost { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ExternalDataType { get; set; }
        [DataMember]
        public string ParentDescription { get; set; }
    }
}
