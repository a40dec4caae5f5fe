/*
 * Pairs a CtsId and CtsName with an AccountId for one crew item, as a serializable data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetCrewItem
    {
        [DataMember]
        public string CtsId { get; set; }
        [DataMember]
        public string CtsName { get; set; }
        [DataMember]
        public string AccountId { get; set; }
    }
}
