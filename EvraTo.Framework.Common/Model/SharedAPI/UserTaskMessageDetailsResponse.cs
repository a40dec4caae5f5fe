/*
 * Reports one task message: its id, text, date, a Success flag and two file names. MessageDate is
 * non-nullable, so a missing date arrives as DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class UserTaskMessageDetailsResponse
    {
        [DataMember]
        public Guid TaskMessageId { get; set; }
        [DataMember]
        public string MessageContent { get; set; }
        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public DateTime MessageDate { get; set; }
        [DataMember]
        public string GeneratedFilename { get; set; }
        [DataMember]
        public string FriendlyFileName { get; set; }
    }
}
