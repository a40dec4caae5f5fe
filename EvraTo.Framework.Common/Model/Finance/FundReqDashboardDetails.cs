/*
 * Carries one row of fund request dashboard figures as a serializable data contract. It holds an
 * FnlId and type, a period, an issue date and three nullable sums, where null means no value was
 * supplied and is not the same as zero.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundReqDashboardDetails
    {
        [DataMember]
        public string FnlId { get; set; }
        [DataMember]
        public string FundReqTypeID { get; set; }
        [DataMember]
        public decimal? SumOfTotalReceived { get; set; }
        [DataMember]
        public DateTime? EndPeriod { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public DateTime? StartPeriod { get; set; }
        [DataMember]
        public decimal? SumOfFundReq { get; set; }
        [DataMember]
        public decimal? SumOfPendingFunding { get; set; }
        /// <summary>
        /// Not nullable, so a payload that omits it deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsNOI { get; set; }
    }
}
