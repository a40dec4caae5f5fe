/*
 * Transfers one crew personal note as a data contract, with its flags, office and audit fields.
 * Date and UpdatedOn are non-nullable, so an unset value travels as DateTime.MinValue.
 * IsDisplayInSummary and AttachmentCount are nullable and can arrive as null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewPersonalNoteMain
    {
        [DataMember]
        public string Note { get; set; }
        [DataMember]
        public string ShortDescription { get; set; }
        [DataMember]
        public string CrnId { get; set; }
        [DataMember]
        public DateTime Date { get; set; }
        /// <summary>
        /// This flag is a byte, unlike the bool flags beside it, so values other than 0 and 1 can
        /// arrive.
        /// </summary>
        [DataMember]
        public byte IsCancelled { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public bool? IsDisplayInSummary { get; set; }
        [DataMember]
        public bool IsLocked { get; set; }
        [DataMember]
        public bool IsSecureNote { get; set; }
        [DataMember]
        public string NoteType { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public string UpdatedByName { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public int? AttachmentCount { get; set; }
        [DataMember]
        public string NoteTypeDescription { get; set; }
    }
}
