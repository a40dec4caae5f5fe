/*
 * Requests budget distribution detail for one account code id and one budget option id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Account
{
    [DataContract]
    public class BudgetDistributionDetailRequest
    {
        [DataMember]
        public string AccountCodeId { get; set; }
        [DataMember]
        public string BudgetOptionId { get; set; }
    }
}
