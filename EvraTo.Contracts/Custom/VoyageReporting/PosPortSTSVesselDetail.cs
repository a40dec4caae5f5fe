/*
 * Vessel detail for an STS record: vessel name and IMO string, activity type id and date, a
 * quantity, an attachment count and flag, its own ids, and an optional deletion flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PosPortSTSVesselDetail
    {
        /// <summary>
        /// AttachmentCount and HasAttachment are stored separately. Nothing here keeps
        /// HasAttachment true exactly when the count is above zero.
        /// </summary>
        [DataMember]
        public int AttachmentCount { get; set; }
        [DataMember]
        public bool HasAttachment { get; set; }
        [DataMember]
        public string PlkIdActivityType { get; set; }
        [DataMember]
        public DateTime? PsdActivityDate { get; set; }
        [DataMember]
        public string PsdId { get; set; }
        [DataMember]
        public string PsdVesselName { get; set; }
        [DataMember]
        public string PsdVesselIMO { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public decimal? PsdQuantity { get; set; }
        [DataMember]
        public bool? PsdIsDeleted { get; set; }
        [DataMember]
        public Guid UniqueIdentifier { get; set; }
        [DataMember]
        public string ActivityName { get; set; }
    }
}
