/*
 * Data contract for a full document record: issue, expiry and revalidation dates, cost and expense
 * amounts with currency codes, creator, updater and reviewer stamps, and nested status and type
 * objects. Many members share names with the archive document response, but the two are separate
 * contracts and changing one leaves the other as it is.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewDocumentEntityResponse
    {
        [DataMember]
        public string CrdId { get; set; }
        /// <summary>
        /// Nullable, so null is distinct from false; the member name is sent exactly as spelled.
        /// </summary>
        [DataMember]
        public bool? ArchievedExpiredDocument { get; set; }
        [DataMember]
        public bool CrdCancelled { get; set; }
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public string CRAStatusDescription { get; set; }
        [DataMember]
        public string CadId { get; set; }
        [DataMember]
        public string CdaId { get; set; }
        [DataMember]
        public bool? CrdAddFinancialData { get; set; }
        [DataMember]
        public string CrdApprovedBy { get; set; }
        [DataMember]
        public string CrdClientCosting { get; set; }
        [DataMember]
        public string CrdComments { get; set; }
        /// <summary>
        /// CrdCost and CrdExpenses are nullable doubles, each paired with its own currency string;
        /// nothing here converts between currencies or requires a currency when an amount is
        /// present.
        /// </summary>
        [DataMember]
        public double? CrdCost { get; set; }
        [DataMember]
        public string CrdCostCurrency { get; set; }
        [DataMember]
        public string CrdCountry { get; set; }
        [DataMember]
        public int? CrdCraStatus { get; set; }
        [DataMember]
        public string CrdCreatedBy { get; set; }
        /// <summary>
        /// CrdCreatedOn and CrdUpdatedOn are nullable, so records without stamps travel as null.
        /// </summary>
        [DataMember]
        public DateTime? CrdCreatedOn { get; set; }
        [DataMember]
        public double? CrdExpenses { get; set; }
        [DataMember]
        public string CrdExpensesCurrency { get; set; }
        [DataMember]
        public DateTime? CrdExpiry { get; set; }
        [DataMember]
        public bool? CrdExternalProvided { get; set; }
        [DataMember]
        public string CrdExternalProvider { get; set; }
        [DataMember]
        public string CrdGrade { get; set; }
        [DataMember]
        public string CrdIdCra { get; set; }
        /// <summary>
        /// CrdCancelled and CrdIsPrimaryDocument are the only non-nullable bools in this class and
        /// default to false; the other flags can be left null.
        /// </summary>
        [DataMember]
        public bool CrdIsPrimaryDocument { get; set; }
        [DataMember]
        public DateTime? CrdIssued { get; set; }
        [DataMember]
        public string CrdNumber { get; set; }
        [DataMember]
        public string CrdPlace { get; set; }
        [DataMember]
        public DateTime? CrdRevalid { get; set; }
        [DataMember]
        public string CrdReviewedBy { get; set; }
        [DataMember]
        public DateTime? CrdReviewedOn { get; set; }
        [DataMember]
        public string CrdScore { get; set; }
        [DataMember]
        public string CrdStatus { get; set; }
        [DataMember]
        public string CrdSupersededBy { get; set; }
        [DataMember]
        public string CrdUpdatedBy { get; set; }
        [DataMember]
        public DateTime? CrdUpdatedOn { get; set; }
        [DataMember]
        public string CreatedByName { get; set; }
        /// <summary>
        /// The nested status and type contracts declare no members, so these carry only whether an
        /// object is present.
        /// </summary>
        [DataMember]
        public CrewDocumentStatusDetials CrewDocumentStatu { get; set; }
        [DataMember]
        public CrewDocumentTypeDetails CrewDocumentType { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string DstId { get; set; }
        [DataMember]
        public string FTCrdId { get; set; }
        /// <summary>
        /// Plain int, so an omitted count reads as 0.
        /// </summary>
        [DataMember]
        public int NoOfAttachments { get; set; }
        [DataMember]
        public string TevId { get; set; }
        [DataMember]
        public string UpdatedByName { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
