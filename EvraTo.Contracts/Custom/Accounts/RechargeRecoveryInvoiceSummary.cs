/*
 * Summarizes flagged recharge recovery lines for one invoiced company and vessel, with the
 * earliest entry date, the line count and the total base amount.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class RechargeRecoveryInvoiceSummary
    {
        /// <summary>
        /// The date, count and total are non-nullable, so an unset summary reads as
        /// DateTime.MinValue, 0 and 0.
        /// </summary>
        [DataMember]
        public DateTime MinimumDateEntered { get; set; }
        [DataMember]
        public int FlaggedLinesCount { get; set; }
        [DataMember]
        public decimal FlaggedLinesTotalBaseAmount { get; set; }
        [DataMember]
        public string InvoicedCompanyCoyId { get; set; }
        [DataMember]
        public string InvoicedCompanyId { get; set; }
        [DataMember]
        public string InvoicedCompanyName { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
