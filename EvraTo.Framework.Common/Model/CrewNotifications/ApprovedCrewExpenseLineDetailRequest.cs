/*
 * Holds one approved expense line: the amount, currency, exchange rate and calculated value, the
 * account and company accounting codes, activity and category, and the header and line ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewNotifications
{
    [DataContract]
    public class ApprovedCrewExpenseLineDetailRequest
    {
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public int? ActivityId { get; set; }
        [DataMember]
        public decimal? CalculatedValue { get; set; }
        [DataMember]
        public int? CategoryId { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string CompanyAccountingDescription { get; set; }
        [DataMember]
        public string CompanyAccountingId { get; set; }
        /// <summary>
        /// CompanyAccountingType is an int? here but a decimal? on ExpenseDetail, so copying from
        /// that class needs an explicit cast.
        /// </summary>
        [DataMember]
        public int? CompanyAccountingType { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public decimal? ExchangeRate { get; set; }
        [DataMember]
        public DateTime? ExpenseDate { get; set; }
        [DataMember]
        public int ExpenseHeaderId { get; set; }
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Value is nullable here while ExpenseDetail.Value is not. ExpenseHeaderId is non-nullable
        /// here but nullable there, so a null header id must be handled before copying.
        /// </summary>
        [DataMember]
        public decimal? Value { get; set; }
    }
}
