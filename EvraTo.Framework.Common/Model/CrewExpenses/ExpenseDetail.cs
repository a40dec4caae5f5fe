/*
 * Holds one expense line: the amount, currency and rates, accounting codes, activity and category
 * links, rejection and correction details, notes, timestamps and an ExpenseImages attachment list.
 * It refers to its header only through the nullable ExpenseHeaderId, not through an object. No
 * DataMember sets a Name, so each member is serialized under its property name, and renaming a
 * property changes the wire format.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class ExpenseDetail
    {
        [DataMember]
        public int? StatusId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// CompanyAccountingType and CorrectionId are nullable decimals here, while
        /// ApprovedCrewExpenseLineDetailRequest types CompanyAccountingType as int?, so mapping
        /// between the two needs an explicit conversion.
        /// </summary>
        [DataMember]
        public decimal? CompanyAccountingType { get; set; }
        /// <summary>
        /// Value is non-nullable while ExchangeRate and CalculatedValue are nullable, so a missing
        /// Value deserializes as 0 and can't be told apart from a real zero, while missing rates
        /// stay null.
        /// </summary>
        [DataMember]
        public decimal Value { get; set; }
        [DataMember]
        public decimal? CorrectionId { get; set; }
        [DataMember]
        public int? RejectionId { get; set; }
        [DataMember]
        public int? ActivityId { get; set; }
        [DataMember]
        public int? CategoryId { get; set; }
        [DataMember]
        public int? ExpenseHeaderId { get; set; }
        /// <summary>
        /// ExpenseImagesItems is an int stored apart from ExpenseImages, and nothing in this class
        /// keeps it equal to that list's Count.
        /// </summary>
        [DataMember]
        public int ExpenseImagesItems { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public DateTime? ExpenseDate { get; set; }
        [DataMember]
        public string RejectionDescription { get; set; }
        [DataMember]
        public int? EventTypeId { get; set; }
        [DataMember]
        public string RejectionRemarks { get; set; }
        [DataMember]
        public string CorrectionDescription { get; set; }
        [DataMember]
        public decimal? ExchangeRate { get; set; }
        [DataMember]
        public decimal? CalculatedValue { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string CompanyAccountingId { get; set; }
        [DataMember]
        public string CompanyAccountingDescription { get; set; }
        [DataMember]
        public string AuxCode { get; set; }
        /// <summary>
        /// ExpenseImages stays null, not empty, when the member is missing, because the serializer
        /// runs no constructor or initializer.
        /// </summary>
        [DataMember]
        public List<CrewExpenseDetailsAttachments> ExpenseImages { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string ChartDescription { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// ApprovedOn and RejectedOn travel as strings, unlike CreatedOn and UpdatedOn, so the
        /// serializer does no date conversion on them.
        /// </summary>
        [DataMember]
        public string ApprovedOn { get; set; }
        [DataMember]
        public int ClientId { get; set; }
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string OfficeNotes { get; set; }
        [DataMember]
        public string RejectedOn { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string UserNotes { get; set; }
    }
}
