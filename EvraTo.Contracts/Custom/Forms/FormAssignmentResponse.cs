/*
 * A form assigned to a parent record: the form definition, its grid layouts and its field values
 * as flat FormDataResponse rows. It also holds the assignment date, the form id, and the parent
 * table and id the form belongs to. Lists absent from the payload come back null, not empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.FormTemplateTypes.FormTemplateControlTypes;

namespace EvraTo.Contracts.Custom.Forms
{
    [DataContract]
    public class FormAssignmentResponse
    {
        [DataMember]
        public List<FormDataResponse> FormDatas { get; set; }
        [DataMember]
        public FormResponse Form { get; set; }
        [DataMember]
        public List<FormGridLayoutResponse> FormGridLayouts { get; set; }
        [DataMember]
        public DateTime AssignmentDate { get; set; }
        [DataMember]
        public string FormId { get; set; }
        [DataMember]
        public string ParentTableId { get; set; }
        [DataMember]
        public string ParentId { get; set; }
    }
}
