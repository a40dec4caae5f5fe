/*
 * Summarizes accruals for one accounting company and vessel: received, not-received and accrual
 * amounts in one currency, a set of last-activity dates and a goods-received-only flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class PeriodEndOverviewAccrualDetail
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// The three amounts are non-nullable decimals that read as 0 when missing, and nothing
        /// here requires any sum to hold between them.
        /// </summary>
        [DataMember]
        public decimal ReceivedAmount { get; set; }
        [DataMember]
        public decimal NotReceivedAmount { get; set; }
        /// <summary>
        /// Each of the last dates is nullable, so a company with nothing recorded for a category
        /// can report null instead of a minimum date.
        /// </summary>
        [DataMember]
        public DateTime? LastCoyPoDate { get; set; }
        [DataMember]
        public DateTime? LastCoyInvDate { get; set; }
        [DataMember]
        public decimal AccrualAmount { get; set; }
        [DataMember]
        public DateTime? LastCoySundryDate { get; set; }
        [DataMember]
        public DateTime? LastCoyVesselCashDate { get; set; }
        [DataMember]
        public DateTime? LastCoyCrewWagesDate { get; set; }
        [DataMember]
        public DateTime? LastCoyCrewTravelDate { get; set; }
        [DataMember]
        public DateTime? LastCoyDisbursementDate { get; set; }
        [DataMember]
        public bool IsPOGoodsReceivedOnly { get; set; }
    }
}
