/*
 * Request carrying a single ControlIdentifier string as its only member.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class ControlsRequest
    {
        [DataMember]
        public string ControlIdentifier { get; set; }
    }
}
