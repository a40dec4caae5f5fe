/*
 * Describes one chat channel entry: its id, name, task id, creator, creation time, an unread flag
 * and its latest VChatMessage. Member names are lowercase and serialize exactly as written, so
 * renaming one changes its name on the wire.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VChat
{
    [DataContract]
    public class VChatChannelItemResponse
    {
        [DataMember]
        public VChatMessage latestMessage { get; set; }
        [DataMember]
        public string channelId { get; set; }
        [DataMember]
        public bool hasUnreadMessages { get; set; }
        [DataMember]
        public DateTime? createdDateTime { get; set; }
        [DataMember]
        public string channelName { get; set; }
        [DataMember]
        public string taskId { get; set; }
        [DataMember]
        public string createdBy { get; set; }
    }
}
