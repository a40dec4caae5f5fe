/*
 * Pairs an identifier with its description as a plain code-and-text entry in a data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class MarineLookup
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
