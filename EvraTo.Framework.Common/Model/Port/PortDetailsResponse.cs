/*
 * Returns a port's PrtServices value as a single unparsed string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Port
{
    [DataContract]
    public class PortDetailsResponse
    {
        [DataMember]
        public string PrtServices { get; set; }
    }
}
