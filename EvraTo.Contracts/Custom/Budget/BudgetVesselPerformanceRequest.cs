/*
 * Requests vessel performance rows for one company over a year range, a page at a time.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class BudgetVesselPerformanceRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public int BudgetFromYear { get; set; }
        [DataMember]
        public int BudgetToYear { get; set; }
        [DataMember]
        public int PageNumber { get; set; }
        [DataMember]
        public int PageSize { get; set; }
        /// <summary>
        /// Like every int here, an omitted value arrives as 0.
        /// </summary>
        [DataMember]
        public int TotalRecordCount { get; set; }
    }
}
