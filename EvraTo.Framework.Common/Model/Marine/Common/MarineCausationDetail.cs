/*
 * Represents one causation entry for a source on a vessel: a lookup code with its long
 * description, a nullable bit value, comments, identifiers and a deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class MarineCausationDetail
    {
        [DataMember]
        public string LookupCode { get; set; }
        /// <summary>
        /// Nullable bool, so null, true and false are three distinct states on the wire.
        /// </summary>
        [DataMember]
        public bool? BitValue { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string IadId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string MdcId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VlkIdSourceType { get; set; }
        [DataMember]
        public string LongDescription { get; set; }
    }
}
