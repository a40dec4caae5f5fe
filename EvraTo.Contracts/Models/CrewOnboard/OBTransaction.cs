/*
 * Carries one onboard account transaction as a data contract: its date, account type, transaction
 * type and status, input and account currency amounts, and port, supplier, crew and rank fields.
 * Every property is a DataMember, so all of them are serialized, and any the sender omits keep
 * their defaults.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Models.CrewOnboard
{
    [DataContract]
    public class OBTransaction
    {
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        /// <summary>
        /// Nullable, so a missing rate reads as null. This class converts nothing between the two
        /// currencies.
        /// </summary>
        [DataMember]
        public decimal? ExchangeRateInputToAccount { get; set; }
        [DataMember]
        public string ObaId { get; set; }
        [DataMember]
        public string InterlinkedTransactionObaId { get; set; }
        [DataMember]
        public string OahId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? CashAdvanceRequiredDate { get; set; }
        /// <summary>
        /// A non-nullable enum, so an omitted value becomes OBAccountType's zero value.
        /// </summary>
        [DataMember]
        public OBAccountType AccountType { get; set; }
        [DataMember]
        public string TransactionTypeId { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        /// <summary>
        /// False unless set, so an omitted flag cannot be told apart from an explicit false.
        /// </summary>
        [DataMember]
        public bool PaidInCash { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string InputCurId { get; set; }
        [DataMember]
        public decimal? InputCurAmount { get; set; }
        [DataMember]
        public string AccountCurId { get; set; }
        [DataMember]
        public string DependentAccountCurId { get; set; }
        /// <summary>
        /// Unlike the nullable InputCurAmount, this is a plain decimal, so an unset amount reads as
        /// 0, not null.
        /// </summary>
        [DataMember]
        public decimal AccountCurAmount { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string TransactionStatusId { get; set; }
        [DataMember]
        public int? RecordNumber { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string InterlinkedDocumentId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        /// <summary>
        /// Defaults to Crew, which is 0, rather than None. A sender that wants None must set it.
        /// </summary>
        [DataMember]
        public LinkedAccountTypes LinkedAccountType { get; set; }
    }
}
