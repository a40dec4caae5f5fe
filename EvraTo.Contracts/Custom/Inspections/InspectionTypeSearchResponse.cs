/*
 * Search row for one inspection type, holding ids with their resolved names, interval settings,
 * applicability flags and counts of mapped items. Ints and booleans without "?" cannot carry null
 * and fall back to 0 or false when absent, while the nullable counts and "all roles" flags can say
 * "unknown". With no Order on any DataMember, the data contract serializer writes members
 * alphabetically, not in declaration order.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionTypeSearchResponse
    {
        [DataMember]
        public string VrpId { get; set; }
        [DataMember]
        public string InspectionName { get; set; }
        /// <summary>
        /// Each id has a matching name member (TypeName, CategoryName, ApplicableForName), so a
        /// client can display a row without a second lookup.
        /// </summary>
        [DataMember]
        public int TypeId { get; set; }
        [DataMember]
        public string TypeName { get; set; }
        [DataMember]
        public int CategoryId { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        /// <summary>
        /// IntervalMonths and InitialInterval are plain ints here, so a null interval from a
        /// nullable source has to become some int, such as 0, before it fits.
        /// </summary>
        [DataMember]
        public int IntervalMonths { get; set; }
        [DataMember]
        public string ApplicableForId { get; set; }
        [DataMember]
        public string ApplicableForName { get; set; }
        [DataMember]
        public string VrpAbbr { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public int InitialInterval { get; set; }
        /// <summary>
        /// IsApplicableForOffice and IsApplicableForVessel are separate from
        /// ApplicableForThirdParty and ApplicableForShipStaff, and this type does not keep any of
        /// them consistent with the others.
        /// </summary>
        [DataMember]
        public bool IsApplicableForOffice { get; set; }
        [DataMember]
        public bool IsApplicableForVessel { get; set; }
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
        [DataMember]
        public int VrpOther1 { get; set; }
        [DataMember]
        public int VrpOther2 { get; set; }
        [DataMember]
        public string VrpOther3 { get; set; }
        [DataMember]
        public bool IsActivateCompanyReply { get; set; }
        [DataMember]
        public bool RemoveNextDueDateAfterClosed { get; set; }
        [DataMember]
        public bool IsAttachmentMandatory { get; set; }
        [DataMember]
        public string ClosureDocuments { get; set; }
        [DataMember]
        public string VrpApplicableFor { get; set; }
        /// <summary>
        /// MappedVesselTypeCount and MappedVesselCount are plain ints, while the question, role and
        /// rank counts are nullable, so only the latter can report "not computed" as null.
        /// </summary>
        [DataMember]
        public int MappedVesselTypeCount { get; set; }
        [DataMember]
        public bool IsNextDueDateEditable { get; set; }
        [DataMember]
        public bool IsRequiredNextDueDate { get; set; }
        [DataMember]
        public int? MappedQuestionsCount { get; set; }
        [DataMember]
        public string DefIntervalUnit { get; set; }
        [DataMember]
        public string InitialIntervalUnit { get; set; }
        [DataMember]
        public int? MappedRolesCount { get; set; }
        [DataMember]
        public int? MappedRanksCount { get; set; }
        /// <summary>
        /// These three-state flags are null, true or false.
        /// </summary>
        [DataMember]
        public bool? IsApplicableForAllOfficeRoles { get; set; }
        [DataMember]
        public bool? IsApplicableForAllVesselRoles { get; set; }
        [DataMember]
        public int MappedVesselCount { get; set; }
    }
}
