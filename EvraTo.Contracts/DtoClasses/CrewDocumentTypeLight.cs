/*
 * Describes a crew document type. It holds naming and identity, group membership, rules on
 * multiples, uniqueness, expiry, warnings and waivers, and two lists linking it to equivalent
 * documents and to flag-country coverage. Core switches such as IsActive, IsPrimaryDocument,
 * CheckUniqueNumber and DocValidDataConsent are plain bools that read false when absent. Most Doc*
 * options are nullable and keep null distinct from false or 0.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.CrewDocumentTypeLightTypes;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewDocumentTypeLight
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string ShortName { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsPrimaryDocument { get; set; }
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public bool CheckUniqueNumber { get; set; }
        [DataMember]
        public string CrewDocumentTypeGroupId { get; set; }
        [DataMember]
        public bool IsMultipleAllowed { get; set; }
        [DataMember]
        public bool IsMultipleCountry { get; set; }
        [DataMember]
        public int? SequenceNumber { get; set; }
        /// <summary>
        /// Each entry points to another document id with its own Active flag, so inactive links can
        /// still be present in the list.
        /// </summary>
        [DataMember]
        public List<CrewTrainingMatrixDocumentEquivalent1> CrewTrainingMatrixDocumentEquivalent1 { get; set; }
        [DataMember]
        public List<CrewTrainingMatrixFlagDocumentParent> CrewTrainingMatrixFlagDocumentParent { get; set; }
        [DataMember]
        public bool? DocAllowFutureIssueDate { get; set; }
        [DataMember]
        public bool? DocAllowWaiver { get; set; }
        [DataMember]
        public int? DocArchivedMethod { get; set; }
        [DataMember]
        public int? DocDefaultLeadTimeDays { get; set; }
        /// <summary>
        /// A string set beside the numeric day and month fields. This class does not check its
        /// values.
        /// </summary>
        [DataMember]
        public string DocExpiryUnit { get; set; }
        [DataMember]
        public bool? DocForceExpiry { get; set; }
        [DataMember]
        public bool? DocIsValidForCentralisedRequest { get; set; }
        [DataMember]
        public int? DocMissingScanAllowed { get; set; }
        [DataMember]
        public int? DocMobileFiltered { get; set; }
        [DataMember]
        public string DocShortCode { get; set; }
        [DataMember]
        public bool? DocShowOnCrewList { get; set; }
        [DataMember]
        public bool? DocStatutory { get; set; }
        [DataMember]
        public int? DocStdValidMonths { get; set; }
        [DataMember]
        public bool DocValidDataConsent { get; set; }
        [DataMember]
        public int? DocWarningDaysInNumbers { get; set; }
        /// <summary>
        /// Carries group text next to CrewDocumentTypeGroupId, and nothing here keeps them in step.
        /// </summary>
        [DataMember]
        public string GroupDescription { get; set; }
    }
}
