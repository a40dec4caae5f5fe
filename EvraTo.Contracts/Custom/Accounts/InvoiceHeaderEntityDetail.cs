/*
 * Carries one invoice header between services as a data contract. It holds the header's scalar
 * fields, the related company, department and currency objects, and three lists: detail lines,
 * removed detail lines and extra-info records. Every member is a public auto-property marked
 * [DataMember], so serializers fill and read it through the setters and getters. CopyToNewEntity
 * is the only behaviour. It makes a shallow clone and then gives the clone fresh, empty lists for
 * current and removed lines. Every other reference stays shared with the source header.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    /// <summary>
    /// Only members carrying [DataMember] are serialized. With no Name or Order set, each member is
    /// written under its property name, alphabetically rather than as declared. Reordering
    /// declarations changes nothing on the wire, but renaming a property changes the contract.
    /// </summary>
    [DataContract]
    public class InvoiceHeaderEntityDetail
    {
        /// <summary>
        /// Has no initializer, so it is null on a newly constructed header. It stays null after
        /// deserialization when the sender leaves it out, which is not the same as an empty list.
        /// </summary>
        [DataMember]
        public List<InvoiceDetailEntityDetail> InvoiceDetails { get; set; }
        /// <summary>
        /// Acccompany (AccCompanyDetail) and Company (AccountCompanyDetail) are separate members of
        /// different types, and setting one does not fill the other.
        /// </summary>
        [DataMember]
        public AccCompanyDetail Acccompany { get; set; }
        [DataMember]
        public string InhSupInv { get; set; }
        [DataMember]
        public string InhText { get; set; }
        [DataMember]
        public string AstId { get; set; }
        [DataMember]
        public AccountCompanyDetail Company { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// Nullable, so an absent date is null rather than DateTime.MinValue; the same holds for
        /// every other DateTime? member in this class.
        /// </summary>
        [DataMember]
        public DateTime? InhDateSupInv { get; set; }
        [DataMember]
        public DateTime? InhDateSupPay { get; set; }
        [DataMember]
        public string InhJournalType { get; set; }
        /// <summary>
        /// The header keeps several nullable totals side by side; none is computed from the detail
        /// lines or from another total here.
        /// </summary>
        [DataMember]
        public decimal? InhTotalCurr { get; set; }
        [DataMember]
        public string InhVoucher { get; set; }
        [DataMember]
        public int? Attribute { get; set; }
        [DataMember]
        public int? AuthLevel { get; set; }
        [DataMember]
        public string CebId { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string InhAgentaccount { get; set; }
        [DataMember]
        public string InhApcoy { get; set; }
        [DataMember]
        public string InhAptype { get; set; }
        [DataMember]
        public string InhApvoucher { get; set; }
        [DataMember]
        public string InhAuxgen1 { get; set; }
        [DataMember]
        public string InhCostCenter { get; set; }
        [DataMember]
        public string InhCreatedBy { get; set; }
        [DataMember]
        public DateTime? InhCreatedOn { get; set; }
        [DataMember]
        public DateTime? InhDatePaid { get; set; }
        [DataMember]
        public DateTime? InhDatePaidAct { get; set; }
        [DataMember]
        public DateTime? InhDatePaymentSelected { get; set; }
        [DataMember]
        public DateTime? InhDatePost { get; set; }
        [DataMember]
        public DateTime? InhDatePostAct { get; set; }
        [DataMember]
        public DateTime? InhDateRec { get; set; }
        [DataMember]
        public DateTime? InhDateRecAct { get; set; }
        [DataMember]
        public DateTime? InhDateSettled { get; set; }
        [DataMember]
        public DateTime? InhDateSettledAct { get; set; }
        [DataMember]
        public DateTime? InhDateStatChg { get; set; }
        [DataMember]
        public DateTime? InhDateStatChgAct { get; set; }
        [DataMember]
        public string InhDebtorCode { get; set; }
        [DataMember]
        public decimal? InhDiscountAmount { get; set; }
        [DataMember]
        public string InhDloyVoucher { get; set; }
        [DataMember]
        public string InhDocCode { get; set; }
        [DataMember]
        public int? InhExported { get; set; }
        [DataMember]
        public string InhId { get; set; }
        [DataMember]
        public string InhIndid { get; set; }
        [DataMember]
        public bool? InhIsProformaInv { get; set; }
        [DataMember]
        public string InhKidnumber { get; set; }
        [DataMember]
        public decimal? InhOrdBal { get; set; }
        [DataMember]
        public string InhOrder { get; set; }
        [DataMember]
        public string InhOrderNo { get; set; }
        [DataMember]
        public string InhOrigin { get; set; }
        [DataMember]
        public decimal? InhOutstandingAmt { get; set; }
        [DataMember]
        public decimal? InhOutstandingBase { get; set; }
        [DataMember]
        public string InhPayAccnt { get; set; }
        [DataMember]
        public string InhPayMethod { get; set; }
        [DataMember]
        public string InhPayNoteNum { get; set; }
        [DataMember]
        public int? InhPayRun { get; set; }
        [DataMember]
        public string InhPayrunno { get; set; }
        [DataMember]
        public string InhPayType { get; set; }
        [DataMember]
        public decimal? InhPobalance { get; set; }
        [DataMember]
        public string InhProjectId { get; set; }
        [DataMember]
        public string InhRechargeClient { get; set; }
        [DataMember]
        public string InhRechargeCoy { get; set; }
        [DataMember]
        public byte? InhRechargeRead { get; set; }
        [DataMember]
        public string InhRechargeType { get; set; }
        [DataMember]
        public string InhReference1 { get; set; }
        [DataMember]
        public string InhReference2 { get; set; }
        [DataMember]
        public string InhReference3 { get; set; }
        [DataMember]
        public string InhSalesOrderNo { get; set; }
        [DataMember]
        public string InhSourceType { get; set; }
        [DataMember]
        public bool? InhStartedAsCommitment { get; set; }
        /// <summary>
        /// Non-nullable, unlike most header fields: an unset status reads 0 and is still
        /// serialized, so 0 cannot be told apart from never set.
        /// </summary>
        [DataMember]
        public short InhStatus { get; set; }
        [DataMember]
        public string InhSubType { get; set; }
        [DataMember]
        public decimal? InhTotalBase { get; set; }
        [DataMember]
        public decimal? InhTotalEuro { get; set; }
        [DataMember]
        public decimal? InhTotalGrpCurr { get; set; }
        [DataMember]
        public decimal? InhTotalLocal { get; set; }
        [DataMember]
        public decimal? InhTotalUsd { get; set; }
        [DataMember]
        public string InhTravelCode { get; set; }
        [DataMember]
        public DateTime? InhTravelDate { get; set; }
        [DataMember]
        public string InhTravelRef { get; set; }
        [DataMember]
        public string InhTravelVouch { get; set; }
        [DataMember]
        public string InhUpdatedBy { get; set; }
        /// <summary>
        /// A plain DateTime, so when nobody sets it, it holds DateTime.MinValue and is serialized
        /// with that value.
        /// </summary>
        [DataMember]
        public DateTime InhUpdatedOn { get; set; }
        [DataMember]
        public string InhVessel { get; set; }
        [DataMember]
        public string InhVoycode { get; set; }
        [DataMember]
        public bool? IsPartPayment { get; set; }
        [DataMember]
        public string MorId { get; set; }
        [DataMember]
        public string PrtId { get; set; }
        [DataMember]
        public string PtaId { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string VoyageNumber { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CloudInvDocId { get; set; }
        [DataMember]
        public DepartmentEntityDetail Department { get; set; }
        [DataMember]
        public CmpCurrDetail Cmpcurr { get; set; }
        /// <summary>
        /// A second list of detail objects, separate from InvoiceDetails. CopyToNewEntity swaps it
        /// for an empty list, so a copy starts with nothing recorded here.
        /// </summary>
        [DataMember]
        public List<InvoiceDetailEntityDetail> InvoiceDetailsRemovedEntitiesTracker { get; set; }
        /// <summary>
        /// CopyToNewEntity does not replace this list, so a copy and its source hold the same list
        /// object and an item added through one shows up in the other.
        /// </summary>
        [DataMember]
        public List<InvoiceHDRExtraInfoEntityDetail> InvoiceHDRExtraInfos { get; set; }

        /// <summary>
        /// Copies the header's own values into a new header; its line collections start empty, so the
        /// lines are copied one by one.
        /// </summary>
        public InvoiceHeaderEntityDetail CopyToNewEntity()
        {
            // MemberwiseClone copies each field one level deep. Strings, numbers and dates come
            // across as values, while Acccompany, Company, Department, Cmpcurr and
            // InvoiceHDRExtraInfos still point at the source's objects.
            var copy = (InvoiceHeaderEntityDetail)MemberwiseClone();
            // A new list, not a copy of the old one, so the clone holds no lines; adding to it
            // leaves the source's InvoiceDetails untouched.
            copy.InvoiceDetails = new List<InvoiceDetailEntityDetail>();
            // Replaced the same way, so the clone does not share the source's removed-line list.
            copy.InvoiceDetailsRemovedEntitiesTracker = new List<InvoiceDetailEntityDetail>();
            return copy;
        }
    }
}
