/*
 * Pairs a funding status identifier, color and description with an allotment count in one
 * serializable row.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class OverallPayrollAllotmentCountDetails
    {
        [DataMember]
        public string FundingStatusId { get; set; }
        [DataMember]
        public string FundingStatusColor { get; set; }
        [DataMember]
        public string FundingStatusDescription { get; set; }
        /// <summary>
        /// This is a non-nullable int, so it reads 0 when unset.
        /// </summary>
        [DataMember]
        public int AllotmentCount { get; set; }
    }
}
