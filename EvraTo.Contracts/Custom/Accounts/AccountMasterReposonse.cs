/*
 * One row of an account master result: code, description, three nullable enum classifications, two
 * counts, currency details and update fields.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccountMasterReposonse
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// The enum members are nullable, so null means not set rather than the enum's 0 value.
        /// </summary>
        [DataMember]
        public ChartDetailAccountType? ChartDetailAccType { get; set; }
        [DataMember]
        public AccountType? PostingSummaryType { get; set; }
        [DataMember]
        public AccountUsedBy? AccUsedBy { get; set; }
        /// <summary>
        /// VesselTypeCount is a plain int and defaults to 0, while OperationChartCount is nullable
        /// and can be null.
        /// </summary>
        [DataMember]
        public int VesselTypeCount { get; set; }
        [DataMember]
        public ChartDetailCurrencyType? CurrencyType { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string VesselReportedAs { get; set; }
        [DataMember]
        public string EntityReportedAs { get; set; }
        [DataMember]
        public int? OperationChartCount { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Attribute is an int with no enum type, so any number passes through unchecked.
        /// </summary>
        [DataMember]
        public int Attribute { get; set; }
    }
}
