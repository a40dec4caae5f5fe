/*
 * Pairs a BudId with an int BudgetYear, which deserializes as 0 when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing
{
    [DataContract]
    public class YtdBudgetDetailResponse
    {
        [DataMember]
        public string BudId { get; set; }
        [DataMember]
        public int BudgetYear { get; set; }
    }
}
