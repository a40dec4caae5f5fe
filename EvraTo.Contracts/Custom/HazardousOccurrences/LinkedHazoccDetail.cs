/*
 * Detail of one linked report: the link through the Vma and association fields, then the linked
 * report's vessel, type, category, class, status and severity, mostly as identifier plus text, and
 * its parent report's identifier, reference number and category.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class LinkedHazoccDetail
    {
        [DataMember]
        public string VmaId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string AssociationTypeId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string ShipReferenceNumber { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
        [DataMember]
        public string Category { get; set; }
        [DataMember]
        public string ClassId { get; set; }
        [DataMember]
        public string Class { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// Nullable, so a link with no incident date stays null instead of falling back to
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? IncidentDate { get; set; }
        [DataMember]
        public string ActualSeverity { get; set; }
        [DataMember]
        public string ActualSeverityId { get; set; }
        /// <summary>
        /// The three Parent fields are plain strings and can each be null independently of the
        /// others.
        /// </summary>
        [DataMember]
        public string ParentReportId { get; set; }
        [DataMember]
        public string ParentShipReferenceNumber { get; set; }
        [DataMember]
        public string ParentCategory { get; set; }
        [DataMember]
        public string AssociationRelatedId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string VmaSourcePkId { get; set; }
        [DataMember]
        public string VmaRelatedPkId { get; set; }
    }
}
