/*
 * Describes one lookup entry with its identifier, lookup code, description, short code and an
 * IadAddit string; all five are strings that stay null until set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccLookupDetail
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string IadAddit { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
    }
}
