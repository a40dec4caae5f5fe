/*
 * Returns one row of previous budget or actual figures: totals for the whole budget and for the
 * account code, dates, and the client and office names.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Budget
{
    [DataContract]
    public class PreviousBudgetDetail
    {
        /// <summary>
        /// BudgetOrVesselId, BidRequestOrIMONumber and BudgetOrVesselName each hold one of two
        /// kinds of value in the same slot. The contract has no member saying which kind is
        /// present.
        /// </summary>
        [DataMember]
        public string BudgetOrVesselId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string BidRequestOrIMONumber { get; set; }
        [DataMember]
        public int Year { get; set; }
        [DataMember]
        public decimal? Month { get; set; }
        [DataMember]
        public string BudgetOrVesselName { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public decimal? TotalBudgetAmount { get; set; }
        [DataMember]
        public decimal? TotalBudgetForAccCodeAmount { get; set; }
        [DataMember]
        public decimal? TotalActualAmount { get; set; }
        [DataMember]
        public decimal? TotalActualForAccCodeAmount { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// BGH_Id and COY_Id keep their underscores, and with no Name set these are also their
        /// serialized names.
        /// </summary>
        [DataMember]
        public string BGH_Id { get; set; }
        [DataMember]
        public string COY_Id { get; set; }
        /// <summary>
        /// ReportHeaderDate is non-nullable, unlike StartDate and EndDate, so it holds
        /// DateTime.MinValue when not set.
        /// </summary>
        [DataMember]
        public DateTime ReportHeaderDate { get; set; }
        [DataMember]
        public string BudgetOffice { get; set; }
    }
}
