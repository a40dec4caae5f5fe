/*
 * Carries one summary row of a catalogue as a serializable data contract: identifying text, who
 * last updated it and when, an active flag, an optional date window and type details. Only members
 * marked DataMember are serialized, and each goes under its property name, so renaming a property
 * changes what clients see.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityCatalogue
{
    [DataContract]
    public class EntCatalogueSummaryDetail
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string EchId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string CatalogUrl { get; set; }
        [DataMember]
        public string EquipmentName { get; set; }
        [DataMember]
        public string TypeId { get; set; }
    }
}
