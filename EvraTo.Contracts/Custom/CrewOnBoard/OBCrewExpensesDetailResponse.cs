/*
 * A serializable detail row for one crew expense or account transaction. It combines crew name,
 * rank and department fields, account status and type enums, currency ids, port, amounts, dates
 * and transaction status and type ids in one flat shape. OBCrewExpensesSummaryResponse repeats the
 * crew, rank and department subset of these members, though some of its names differ in case. All
 * properties carry DataMember, so all of them reach the wire under their property names.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBCrewExpensesDetailResponse
    {
        /// <summary>
        /// Nullable, so a row can leave this flag unset, which a plain bool could not do.
        /// </summary>
        [DataMember]
        public bool? IsLeaver { get; set; }
        /// <summary>
        /// A non-nullable enum, so an unset value holds the enum's zero value, not null; the same
        /// applies to AccountType.
        /// </summary>
        [DataMember]
        public OBAccountStatus AccountStatus { get; set; }
        [DataMember]
        public OBAccountType AccountType { get; set; }
        [DataMember]
        public string CRWAssignedStatusId { get; set; }
        [DataMember]
        public string CashAccountAccountCurrencyId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string ExpenseAccountCurrencyId { get; set; }
        [DataMember]
        public string ExpenseInputCurrencyId { get; set; }
        [DataMember]
        public string ExpenseType { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public string InterlinkDatId { get; set; }
        [DataMember]
        public string InterlinkedObaId { get; set; }
        [DataMember]
        public bool? IsDeleted { get; set; }
        /// <summary>
        /// IsPaidInCash and IsSubmittedBySeaferer are plain bools and read false when absent.
        /// </summary>
        [DataMember]
        public bool IsPaidInCash { get; set; }
        [DataMember]
        public bool IsSubmittedBySeaferer { get; set; }
        /// <summary>
        /// Nullable decimal, so a missing value stays null instead of becoming 0.
        /// </summary>
        [DataMember]
        public decimal? LastRunning { get; set; }
        [DataMember]
        public DateTime? LastUpdated { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string Note { get; set; }
        [DataMember]
        public string ObaId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string PsnId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        /// <summary>
        /// Not nullable, so a row without a value reads 0.
        /// </summary>
        [DataMember]
        public int RankSequenceNumber { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public int? SasId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        /// <summary>
        /// Cased SurName here but Surname in OBCrewExpensesSummaryResponse; the wire names follow
        /// the property names, so they are different members and a name-based copy between the two
        /// would skip this field.
        /// </summary>
        [DataMember]
        public string SurName { get; set; }
        /// <summary>
        /// Nullable decimal, kept as sent; no code here derives it from LastRunning or from any
        /// other member.
        /// </summary>
        [DataMember]
        public decimal? TransactionAmount { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public string TransactionNameCrewPayScaleItem { get; set; }
        [DataMember]
        public string TransactionStatus { get; set; }
        [DataMember]
        public string TransactionStatusId { get; set; }
        [DataMember]
        public string TransactionTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
