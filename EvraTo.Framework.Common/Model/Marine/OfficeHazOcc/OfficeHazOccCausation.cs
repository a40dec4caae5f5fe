/*
 * Describes one causation entry by IadId, with a short and a long description and a lookup code.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeHazOccCausation
    {
        [DataMember]
        public string IadId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string LongDescription { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
    }
}
