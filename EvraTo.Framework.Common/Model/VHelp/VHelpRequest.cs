/*
 * Carries a source URL, a help URL and tags. The tags are KeyValueRequest pairs, a type taken from
 * the chat model namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.VChat;

namespace EvraTo.Framework.Common.Model.VHelp
{
    [DataContract]
    public class VHelpRequest
    {
        [DataMember]
        public string sourceURL { get; set; }
        [DataMember]
        public List<KeyValueRequest> tags { get; set; }
        [DataMember]
        public string helpURL { get; set; }
    }
}
