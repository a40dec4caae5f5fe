/*
 * One vessel lookup entry with an id, code, name, description, sort order and active flag, plus
 * two free strings, Setting and Param1, whose content is not interpreted here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class VesselAttributeLookupResponse
    {
        [DataMember]
        public string VlkId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Setting { get; set; }
        [DataMember]
        public int? SortOrder { get; set; }
        /// <summary>
        /// IsActive is bool?, so a filter on active entries must decide how to treat null.
        /// </summary>
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string LookupCode { get; set; }
        [DataMember]
        public string Param1 { get; set; }
    }
}
