/*
 * Holds one chat message: its content, the creator's id and display name, and a nullable creation
 * time. The lowercase names serialize exactly as written.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VChat
{
    [DataContract]
    public class VChatMessage
    {
        [DataMember]
        public string content { get; set; }
        [DataMember]
        public string createdBy { get; set; }
        [DataMember]
        public string createdByName { get; set; }
        [DataMember]
        public DateTime? createdDateTime { get; set; }
    }
}
