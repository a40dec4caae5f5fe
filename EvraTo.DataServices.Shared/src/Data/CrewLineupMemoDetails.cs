/*
 * Serializable memo on a crew lineup. It holds the notes, the author's name, a comment type, a
 * cancellation flag and the creation date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Data
{
    [DataContract]
    public class CrewLineupMemoDetails
    {
        [DataMember]
        public string LmmId { get; set; }
        [DataMember]
        public string LineupId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string CreatedByUsrName { get; set; }
        /// <summary>
        /// CommentType is a plain int, and nothing in this class limits its values.
        /// </summary>
        [DataMember]
        public int CommentType { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public DateTime CreatedDate { get; set; }
    }
}
