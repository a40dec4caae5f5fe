/*
 * Lists an accounting company with its vessel name, financial year start and end, and last
 * revaluation date. Every date is nullable, so a missing one is null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ExchangeRevaluationResponse
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? FinancialYearStart { get; set; }
        [DataMember]
        public DateTime? FinancialYearEnd { get; set; }
        /// <summary>
        /// Nullable here, unlike the non-nullable LastRevaluationDate in
        /// ExchangeRevalBatchResponse.
        /// </summary>
        [DataMember]
        public DateTime? LastRevaluationDate { get; set; }
    }
}
