/*
 * Holds one compliance template's header as the maintainer works with it: name, id, description,
 * notes, state flags, audit fields, the two auto-association settings and the values mapped to the
 * template. The nested contracts serialize with it, so a null AutoAssociation, CrewAutoAssociation
 * or MappedValues travels as null and readers must check before use.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceTemplateMaintainerDetails
    {
        [DataMember]
        public ComplianceTemplateMaintainerAutoAssociationDetails AutoAssociation { get; set; }
        [DataMember]
        public string TemplateName { get; set; }
        [DataMember]
        public ComplianceTemplateMaintainerCrewAutoAssociationDetails CrewAutoAssociation { get; set; }
        [DataMember]
        public string TemplateDescription { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string TemplateNotes { get; set; }
        /// <summary>
        /// The property name is the serialized member name as written, so renaming it changes the
        /// contract and stops existing senders from binding to it.
        /// </summary>
        [DataMember]
        public bool IsCoreTeplate { get; set; }
        [DataMember]
        public bool IsTemplateActive { get; set; }
        [DataMember]
        public bool IsUseRankEquivaluents { get; set; }
        [DataMember]
        public bool IsRecruitment { get; set; }
        [DataMember]
        public string TemplateFlag { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedDate { get; set; }
        [DataMember]
        public List<ComplianceTemplateMaintainerValueDetails> MappedValues { get; set; }
    }
}
