/*
 * Editable settings record for an inspection type: intervals with their units, applicability and
 * role/rank scope, closure options and due-date rules. Nullable members can say "no value", while
 * plain ints and booleans fall back to 0 or false when a payload omits them. Several members share
 * names with InspectionTypeSearchResponse but not always their types, so mapping between the two
 * must convert.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionTypeMaintainerDetail
    {
        [DataMember]
        public string IalIdInspectionRequiredDateType { get; set; }
        /// <summary>
        /// The applicability flags are three-state: null, true or false.
        /// </summary>
        [DataMember]
        public bool? IsApplicableForAllRanks { get; set; }
        [DataMember]
        public bool? IsApplicableForAllRoles { get; set; }
        [DataMember]
        public bool HasOverallSummary { get; set; }
        [DataMember]
        public string VrpId { get; set; }
        [DataMember]
        public string InspectionName { get; set; }
        /// <summary>
        /// IntervalMonths and DefaultInterval are nullable here, whereas IntervalMonths is a plain
        /// int in InspectionTypeSearchResponse, where null cannot be carried and would have to
        /// become 0.
        /// </summary>
        [DataMember]
        public int? IntervalMonths { get; set; }
        [DataMember]
        public int? DefaultInterval { get; set; }
        [DataMember]
        public string ApplicableForId { get; set; }
        [DataMember]
        public string VrpAbbr { get; set; }
        [DataMember]
        public string VrpOther3 { get; set; }
        [DataMember]
        public string ClosureDocuments { get; set; }
        /// <summary>
        /// NewVrpId is a second id alongside VrpId, and the two are serialized independently.
        /// </summary>
        [DataMember]
        public string NewVrpId { get; set; }
        [DataMember]
        public string VrpApplicableFor { get; set; }
        /// <summary>
        /// The interval units are separate strings and are not tied to the numeric intervals by
        /// this type.
        /// </summary>
        [DataMember]
        public string DefIntervalUnit { get; set; }
        [DataMember]
        public string InitialIntervalUnit { get; set; }
        [DataMember]
        public bool? IsLocationRequired { get; set; }
        /// <summary>
        /// TypeId and CategoryId are plain ints, so if either is missing it arrives as 0.
        /// </summary>
        [DataMember]
        public int TypeId { get; set; }
        [DataMember]
        public int CategoryId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsRootDirectCause { get; set; }
        [DataMember]
        public bool IsActivateChapterReferenceNumber { get; set; }
        [DataMember]
        public bool ConductByOfficeOrThirdParty { get; set; }
        [DataMember]
        public bool ApplicableForThirdParty { get; set; }
        [DataMember]
        public bool ApplicableForShipStaff { get; set; }
        /// <summary>
        /// VrpOther1 and VrpOther2 are non-nullable here, unlike the int? members of the same names
        /// in InspectionTypeDetailResponse.
        /// </summary>
        [DataMember]
        public int VrpOther1 { get; set; }
        [DataMember]
        public int VrpOther2 { get; set; }
        [DataMember]
        public bool IsActivateCompanyReply { get; set; }
        [DataMember]
        public bool RemoveNextDueDateAfterClosed { get; set; }
        [DataMember]
        public bool IsAttachmentMandatory { get; set; }
        [DataMember]
        public bool IsNextDueDateEditable { get; set; }
        [DataMember]
        public bool IsRequiredNextDueDate { get; set; }
        [DataMember]
        public bool VrpRequiredVettingCategory { get; set; }
    }
}
