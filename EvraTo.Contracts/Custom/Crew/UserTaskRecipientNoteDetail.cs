/*
 * Holds one note on a user task recipient: note id, content, optional creation date, creator name
 * and id, the recipient id and a deleted flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class UserTaskRecipientNoteDetail
    {
        /// <summary>
        /// Deletion is carried as a flag, so notes marked deleted can still appear in the
        /// serialized data.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string NoteId { get; set; }
        [DataMember]
        public string Content { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string CreatedByUserName { get; set; }
        [DataMember]
        public string CreatedByUserId { get; set; }
        [DataMember]
        public string RecipientId { get; set; }
    }
}
