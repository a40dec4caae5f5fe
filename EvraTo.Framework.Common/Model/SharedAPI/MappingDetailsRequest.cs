/*
 * Sends a list of MappingDetails as PermissionsData against one Identifier; the list may be null
 * or empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.Security;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class MappingDetailsRequest
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public List<MappingDetails> PermissionsData { get; set; }
    }
}
