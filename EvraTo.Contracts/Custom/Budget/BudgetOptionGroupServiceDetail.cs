/*
 * Carries one management service row for a budget option group through data-contract
 * serialization, with its ids, display text and a selection flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetOptionGroupServiceDetail
    {
        [DataMember]
        public string ManagementServiceId { get; set; }
        [DataMember]
        public string ManagementService { get; set; }
        [DataMember]
        public bool IsSelected { get; set; }
        [DataMember]
        public string GroupServicesIncludedId { get; set; }
    }
}
