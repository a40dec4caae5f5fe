/*
 * Describes a budget maintainer header by id, name, description, data type and an active flag, as
 * a serializable data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetMaintainerHeader
    {
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string DataType { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
