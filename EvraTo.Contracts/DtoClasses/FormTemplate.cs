/*
 * Carries one form template as a data contract: its name, layout XAML text, optional layout flags
 * and grid size, its controls and arrangements, and its id, creation date and deleted flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.FormAssignmentTypes;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormTemplate
    {
        [DataMember]
        public List<FormTemplateControl> FormTemplateControls { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string TemplateXaml { get; set; }
        [DataMember]
        public bool? IsSplitVertically { get; set; }
        [DataMember]
        public bool? IsTopLabel { get; set; }
        [DataMember]
        public int? NumberOfColumns { get; set; }
        [DataMember]
        public int? NumberOfRows { get; set; }
        /// <summary>
        /// Items are typed as object, so every runtime type placed in this list must be known to
        /// the serializer; a type it does not know makes serialization fail.
        /// </summary>
        [DataMember]
        public List<object> FormTemplateArrangements { get; set; }
        [DataMember]
        public string FormTemplateId { get; set; }
        [DataMember]
        public DateTime DateCreated { get; set; }
        [DataMember]
        public bool Isdeleted { get; set; }
    }
}
