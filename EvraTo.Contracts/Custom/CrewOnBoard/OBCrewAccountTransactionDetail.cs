/*
 * Describes one transaction on a crew member's onboard account. Amounts appear as credit, debit,
 * account and input values, with the input to account exchange rate. It also holds transaction
 * type and status, port and supplier, gratuity details, document count, account status ids and
 * payroll mapping. TransactionSubDetails nests extra detail rows, and the same type serves as the
 * row of ClosingAccountSummary.SummaryDetails.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBCrewAccountTransactionDetail
    {
        /// <summary>
        /// CreditAmount and DebitAmount are separate nullable values; nothing here derives one from
        /// the other or from AccountAmount.
        /// </summary>
        [DataMember]
        public decimal? CreditAmount { get; set; }
        [DataMember]
        public decimal? DebitAmount { get; set; }
        /// <summary>
        /// TransactionSubDetails is null unless assigned, and HasDetails is a separate flag that
        /// this class does not tie to the list.
        /// </summary>
        [DataMember]
        public List<OBCrewTransactionExtraDetails> TransactionSubDetails { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string ObaId { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string SasId { get; set; }
        /// <summary>
        /// TransactionDate and the two crew service dates are non-nullable, so unset values
        /// serialize as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime TransactionDate { get; set; }
        [DataMember]
        public string AccountTypeId { get; set; }
        [DataMember]
        public string TransactionTypeId { get; set; }
        [DataMember]
        public string TransactionTypeDescription { get; set; }
        [DataMember]
        public bool? IsPaidInCash { get; set; }
        [DataMember]
        public decimal? AccountAmount { get; set; }
        /// <summary>
        /// The input amount, input currency and ExRateInputToAccount are stored next to the account
        /// amount and currency; no conversion happens in this class.
        /// </summary>
        [DataMember]
        public decimal? ExRateInputToAccount { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string AccountCurId { get; set; }
        [DataMember]
        public string InputCurId { get; set; }
        [DataMember]
        public decimal? InputAmount { get; set; }
        [DataMember]
        public int DocumentCount { get; set; }
        [DataMember]
        public string TransactionDetails { get; set; }
        [DataMember]
        public bool IsOnsigner { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public bool HasDetails { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public bool? IsTransactionInterlinkedWithOtherAccount { get; set; }
        /// <summary>
        /// SortOrder is an int here, unlike the string SortOrder in the transaction mapping
        /// contract.
        /// </summary>
        [DataMember]
        public int SortOrder { get; set; }
        [DataMember]
        public string TransactionStatus { get; set; }
        [DataMember]
        public string GratuitiesFor { get; set; }
        /// <summary>
        /// The gratuity members are all optional: the strings may be null and NoOfOfficials is a
        /// nullable int.
        /// </summary>
        [DataMember]
        public int? NoOfOfficials { get; set; }
        [DataMember]
        public string GratuitiesReason { get; set; }
        [DataMember]
        public string GratuitiesItemDescription { get; set; }
        [DataMember]
        public string GratuitiesType { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public string AccountHeaderCurrency { get; set; }
        [DataMember]
        public bool IsDocumentRequired { get; set; }
        [DataMember]
        public DateTime CrewServiceStartDate { get; set; }
        [DataMember]
        public DateTime CrewServiceEndDate { get; set; }
        [DataMember]
        public string OahId { get; set; }
        [DataMember]
        public string OblIdAccountStatus { get; set; }
        [DataMember]
        public string OblIdApprovalStatus { get; set; }
        [DataMember]
        public string MappingTransactionTypeId { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        /// <summary>
        /// IsMappedToPayrollClient is nullable, so it can be absent rather than false.
        /// </summary>
        [DataMember]
        public bool? IsMappedToPayrollClient { get; set; }
    }
}
