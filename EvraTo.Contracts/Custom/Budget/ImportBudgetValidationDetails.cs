/*
 * Reports a budget import validation result: a message, the IsBudget flag, and AccountIds packed
 * into one string rather than a list.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class ImportBudgetValidationDetails
    {
        [DataMember]
        public string ValidationMessage { get; set; }
        [DataMember]
        public bool IsBudget { get; set; }
        [DataMember]
        public string AccountIds { get; set; }
    }
}
