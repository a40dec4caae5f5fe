/*
 * Summarizes one form template for a listing: id, name, XAML text and creation date, plus the
 * FormsUsed and Associations counts, which read as 0 when not sent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormTemplateOverview
    {
        [DataMember]
        public string FormTemplateId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string TemplateXaml { get; set; }
        [DataMember]
        public DateTime DateCreated { get; set; }
        [DataMember]
        public int FormsUsed { get; set; }
        [DataMember]
        public int Associations { get; set; }
    }
}
