/*
 * Describes one bank account of an accounting company as a data contract: bank identity and
 * address, payment-type details, a balance and a converted balance, and IBAN validation fields.
 * Every property carries [DataMember], so DataContractSerializer writes all of them, and the class
 * has no behaviour of its own.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class AccountingCompanyBankDetail
    {
        /// <summary>
        /// CurrencyId, BankAccountNo, BankName, BankId, CmpId, InvoicePaymentTypeId, PpcId and the
        /// IBAN and purpose fields are declared without ?, so under nullable reference types they
        /// are meant to be non-null. Nothing in this class enforces that.
        /// </summary>
        [DataMember]
        public string CurrencyId { get; set; }

        [DataMember]
        public string BankAccountNo { get; set; }

        [DataMember]
        public string BankName { get; set; }

        /// <summary>
        /// Properties marked string? are declared as possibly null, so consumers must check them
        /// before use.
        /// </summary>
        [DataMember]
        public string? BankAddress { get; set; }

        [DataMember]
        public string? BankTown { get; set; }

        [DataMember]
        public string? Country { get; set; }

        [DataMember]
        public string? BankPostCode { get; set; }

        [DataMember]
        public string? Note { get; set; }

        [DataMember]
        public string? Beneficiary { get; set; }

        [DataMember]
        public string? SortCode { get; set; }

        [DataMember]
        public string? SwiftCode { get; set; }

        [DataMember]
        public string? BankDesc { get; set; }

        [DataMember]
        public string? ChartDetailAccountNo { get; set; }

        [DataMember]
        public string? AccountDesc { get; set; }

        /// <summary>
        /// BankBalance and BankBalanceConvertedAmount are nullable, so an unknown balance comes
        /// through as null rather than 0.
        /// </summary>
        [DataMember]
        public decimal? BankBalance { get; set; }

        [DataMember]
        public string BankId { get; set; }

        [DataMember]
        public string? InvoicePaymentType { get; set; }

        [DataMember]
        public string? PayFunctionDesc { get; set; }

        /// <summary>
        /// The bool flags are non-nullable and read false whenever the source does not set them.
        /// </summary>
        [DataMember]
        public bool IsDefaultBank { get; set; }

        [DataMember]
        public string CmpId { get; set; }

        [DataMember]
        public decimal? BankBalanceConvertedAmount { get; set; }

        [DataMember]
        public string? SupplierBankCountryCode { get; set; }

        [DataMember]
        public bool IsMultiCurrencyAccount { get; set; }

        [DataMember]
        public string? BadIban { get; set; }

        [DataMember]
        public string InvoicePaymentTypeId { get; set; }

        /// <summary>
        /// This nullable int carries a raw status number, and null is a separate state from any
        /// number.
        /// </summary>
        [DataMember]
        public int? AccVerificationStatus { get; set; }

        [DataMember]
        public string? CountryIsoA2 { get; set; }

        [DataMember]
        public string PpcId { get; set; }

        [DataMember]
        public string IBANRequestHistoryId { get; set; }
        [DataMember]
        public string IBANValidationStatusID { get; set; }
        [DataMember]
        public string IBANValidationStatusName { get; set; }
        [DataMember]
        public string PurposeCode { get; set; }
        [DataMember]
        public bool IsMaskIbanDetail { get; set; }

    }
}
