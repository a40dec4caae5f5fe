/*
 * Describes one inspection finding row in a finding list: identity and reference numbers, dates,
 * risk, classification codes, ownership, status, and a set of counts of related items.
 * AttributeDetail uses a type from the Contracts.Custom.Inspections namespace and holds a list
 * that is null until assigned. The count members are non-nullable ints, so an unset count
 * serializes as 0. ActualRisk and the three dates are nullable and can stay null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Inspections;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections
{
    [DataContract]
    public class FindingListForInspectionResponse
    {
        /// <summary>
        /// DefId and DefectId are separate members, so both are sent as distinct fields.
        /// </summary>
        [DataMember]
        public string DefId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Nullable int; ActualRiskDescription carries its text separately.
        /// </summary>
        [DataMember]
        public int? ActualRisk { get; set; }
        [DataMember]
        public string ActualRiskDescription { get; set; }
        [DataMember]
        public List<InspectionAttributeDetails> AttributeDetail { get; set; }
        [DataMember]
        public int CausationCount { get; set; }
        [DataMember]
        public int ClearedActionCount { get; set; }
        [DataMember]
        public DateTime? DateCleared { get; set; }
        [DataMember]
        public DateTime? DateDue { get; set; }
        [DataMember]
        public DateTime? DateIssued { get; set; }
        [DataMember]
        public string DefISMCode { get; set; }
        [DataMember]
        public string DefPIF { get; set; }
        [DataMember]
        public string DefectId { get; set; }
        [DataMember]
        public string DefectNumber { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int DocumentCount { get; set; }
        [DataMember]
        public string IalIdCategory { get; set; }
        [DataMember]
        public string IalIdStatus { get; set; }
        [DataMember]
        public string InspectionFindingTypeName { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string InspectionRefNo { get; set; }
        /// <summary>
        /// Plain bool, so an unset value reads as not reopened.
        /// </summary>
        [DataMember]
        public bool IsReopened { get; set; }
        [DataMember]
        public int LinkedDefectCount { get; set; }
        [DataMember]
        public int LinkedRequisitionCount { get; set; }
        /// <summary>
        /// LinksCount is its own field; nothing here adds LinkedDefectCount and
        /// LinkedRequisitionCount together to produce it.
        /// </summary>
        [DataMember]
        public int LinksCount { get; set; }
        [DataMember]
        public int ManageActionCount { get; set; }
        [DataMember]
        public string PscActionCode { get; set; }
        [DataMember]
        public string PscGroupCode { get; set; }
        /// <summary>
        /// Plain bool, so it is false when unset.
        /// </summary>
        [DataMember]
        public bool RaiseTechnicalDefect { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankName { get; set; }
        [DataMember]
        public string RiskAssessmentAreaName { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// StatusColor is a plain string carried alongside Status; this class does not derive it.
        /// </summary>
        [DataMember]
        public string StatusColor { get; set; }
        [DataMember]
        public string ThirdPartyPosition { get; set; }
        [DataMember]
        public string VesselReferenceNo { get; set; }
        [DataMember]
        public string ViqId { get; set; }
        [DataMember]
        public string ViqTMSAKPI { get; set; }
        [DataMember]
        public string VlkIdResponsibility { get; set; }
    }
}
