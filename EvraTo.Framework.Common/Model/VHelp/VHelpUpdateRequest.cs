/*
 * Has the same members as the help request plus a helpId string. All names are lowercase and
 * serialize exactly as written, so their case must stay as it is.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.VChat;

namespace EvraTo.Framework.Common.Model.VHelp
{
    [DataContract]
    public class VHelpUpdateRequest
    {
        [DataMember]
        public string helpId { get; set; }
        [DataMember]
        public string helpURL { get; set; }
        [DataMember]
        public string sourceURL { get; set; }
        [DataMember]
        public List<KeyValueRequest> tags { get; set; }
    }
}
