/*
 * Sets a recipient's status on a user task by task id and recipient id, with an integer status id
 * and notes.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class UserTaskRecipientStatus
    {
        [DataMember]
        public string TaskId { get; set; }
        [DataMember]
        public string RecipientId { get; set; }
        [DataMember]
        public int RecipientStatusId { get; set; }
        [DataMember]
        public string RecipientNotes { get; set; }
    }
}
