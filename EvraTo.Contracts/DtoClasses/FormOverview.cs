/*
 * Summarises a form for listing: its ids and names, creation date, active and deleted flags, and
 * counts of templates used, associations and groups.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormOverview
    {
        [DataMember]
        public string FormId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string FormTemplateId { get; set; }
        [DataMember]
        public string FormTemplateName { get; set; }
        /// <summary>
        /// Apart from the strings, every member is non-nullable, so unset counts arrive as 0 and
        /// DateCreated as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime DateCreated { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public int TemplatesUsed { get; set; }
        [DataMember]
        public int Associations { get; set; }
        [DataMember]
        public int Groups { get; set; }
    }
}
