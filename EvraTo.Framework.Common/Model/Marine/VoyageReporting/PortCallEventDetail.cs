/*
 * Port call event data: an attribute list, distance, event date, identifiers, and EntryDetails of
 * the same type, which lets entries nest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class PortCallEventDetail
    {
        [DataMember]
        public List<SeaPassageEventAttributeDetail> AttributeDetails { get; set; }
        [DataMember]
        public decimal Distance { get; set; }
        /// <summary>
        /// Self-referencing member. An instance that reaches itself through EntryDetails forms a
        /// cycle, which data contract serializers reject unless reference tracking is enabled.
        /// </summary>
        [DataMember]
        public PortCallEventDetail EntryDetails { get; set; }
        [DataMember]
        public DateTime? EventDate { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PpfId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
