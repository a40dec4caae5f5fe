/*
 * Returns one additional-detail attribute as mapped to an event for a vessel and source, carrying
 * the mapping's sort order and active flags, the attribute's answer type, a stored answer and a
 * list of answer choices.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EnvironmentalManagement;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EnvironmentAdditionalDetailEventMappingResponse
    {
        [DataMember]
        public int EamSortNo { get; set; }
        [DataMember]
        public string SourceType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string EntId { get; set; }
        [DataMember]
        public string EadIdAttribute { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string AttributeDescription { get; set; }
        [DataMember]
        public string EamMappingId { get; set; }
        [DataMember]
        public string EalIdAnswerType { get; set; }
        [DataMember]
        public string AnswerTypeName { get; set; }
        [DataMember]
        public string EarId { get; set; }
        /// <summary>
        /// The answer is split by type into numeric, text, date and bit members, each nullable;
        /// which one holds the value is not enforced here.
        /// </summary>
        [DataMember]
        public decimal? EarValueNumeric { get; set; }
        [DataMember]
        public string EarValueText { get; set; }
        [DataMember]
        public DateTime? EarValueDate { get; set; }
        [DataMember]
        public bool? EarValueBit { get; set; }
        [DataMember]
        public bool? EarDeleted { get; set; }
        [DataMember]
        public DateTime? EamCreatedDate { get; set; }
        [DataMember]
        public string EllId { get; set; }
        [DataMember]
        public bool IsMandatory { get; set; }
        /// <summary>
        /// MappedEventCount, IsMandatory and both active flags are non-nullable, so they read as 0
        /// or false when absent.
        /// </summary>
        [DataMember]
        public int MappedEventCount { get; set; }
        [DataMember]
        public bool EamIsActive { get; set; }
        [DataMember]
        public bool EadIsActive { get; set; }
        /// <summary>
        /// Items use a contract type from the framework data-service namespace; the list is null
        /// unless the sender fills it.
        /// </summary>
        [DataMember]
        public List<EnvmanAdditionalDetailsAnswerListResponse> AnswerList { get; set; }
    }
}
