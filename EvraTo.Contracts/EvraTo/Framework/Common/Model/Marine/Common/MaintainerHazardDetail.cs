/*
 * Carries one hazard entry across a data-contract boundary, and holds no logic of its own. Every
 * property is marked as a data member, so a DataContractSerializer writes and reads them all.
 * MaintainerRiskAssessmentDetail.HazardList holds a list of these entries. Each entry in turn
 * holds its further control measures as a list of a type imported from the risk assessment
 * contracts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Risk_Assessment;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class MaintainerHazardDetail
    {
        /// <summary>
        /// This list has no initializer, so it is null rather than empty until a caller or the
        /// serializer sets it; check it before iterating.
        /// </summary>
        [DataMember]
        public List<MaintainerFurtherControlMeasureDetail> FurtherControlMeasure { get; set; }
        /// <summary>
        /// Nullable, so a hazard with no reported date carries null rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? ReportedDate { get; set; }
        [DataMember]
        public string Consequences { get; set; }
        [DataMember]
        public string Controls { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int HazardNumber { get; set; }
        /// <summary>
        /// The Initial* members mirror LikelihoodId, SeverityId, RiskFactorDescription and
        /// RiskCount. Nothing here computes either set, so each side is filled on its own.
        /// </summary>
        [DataMember]
        public string InitialLikelihoodId { get; set; }
        [DataMember]
        public string InitialRiskFactorDescription { get; set; }
        [DataMember]
        public string InitialSeverityId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string LikelihoodDescription { get; set; }
        [DataMember]
        public string LikelihoodId { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        [DataMember]
        public string SeverityDescription { get; set; }
        [DataMember]
        public string SeverityId { get; set; }
        [DataMember]
        public string InitialLikelihoodDescription { get; set; }
        /// <summary>
        /// This is an int, so a count that was never set reads as 0, not as absent.
        /// </summary>
        [DataMember]
        public int InitialRiskCount { get; set; }
        [DataMember]
        public string InitialSeverityDescription { get; set; }
        [DataMember]
        public string RagId { get; set; }
        [DataMember]
        public string RghId { get; set; }
        [DataMember]
        public int RiskCount { get; set; }
        /// <summary>
        /// This flag is independent of IsActive; both are plain flags, and no rule here links them.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string MrhId { get; set; }
        [DataMember]
        public string VlkIdSource { get; set; }
        [DataMember]
        public bool IsAdditionalHazard { get; set; }
        [DataMember]
        public string MraId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string LikelihoodDefinition { get; set; }
        [DataMember]
        public string RiskFactorDefinition { get; set; }
        [DataMember]
        public string SeverityDefinition { get; set; }
    }
}
