/*
 * Describes one substitution entry of a template matrix: keys for document, nationality, rank,
 * compliance item and template, their descriptions, an active flag, audit fields and the related
 * document rows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class CrewTrainingMatrixItemSubstitutionDetailsResponse
    {
        /// <summary>
        /// Nullable, so a missing id can be told apart from an id of 0.
        /// </summary>
        [DataMember]
        public int? TmsId { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string TmcId { get; set; }
        [DataMember]
        public string TmiId { get; set; }
        [DataMember]
        public bool TmsActive { get; set; }
        [DataMember]
        public string NationalityDescription { get; set; }
        [DataMember]
        public string TmcDescription { get; set; }
        [DataMember]
        public string DocumentDescription { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string TemplateDescription { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// CreatedOn and UpdatedOn are not nullable, so an unset value deserializes as
        /// DateTime.MinValue instead of null.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        /// <summary>
        /// Reuses the mapping-grid document row contract, so each entry brings its own nested rank
        /// cells.
        /// </summary>
        [DataMember]
        public List<ComplianceTemplateMaintainerMappingDocumentDetails> DocumentDetails { get; set; }
    }
}
