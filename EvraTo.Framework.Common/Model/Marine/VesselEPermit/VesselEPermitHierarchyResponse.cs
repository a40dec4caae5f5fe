/*
 * One node of a vessel's e-permit hierarchy: parent id and name, its own id, name and description,
 * version, and the count of mapped forms.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselEPermit
{
    [DataContract]
    public class VesselEPermitHierarchyResponse
    {
        [DataMember]
        public string EpmParentName { get; set; }
        [DataMember]
        public string EpmParentId { get; set; }
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string EpmDescription { get; set; }
        [DataMember]
        public string EpmName { get; set; }
        /// <summary>
        /// A plain int, so it reads 0 when a payload omits it.
        /// </summary>
        [DataMember]
        public int MappedFormsCount { get; set; }
        [DataMember]
        public string Version { get; set; }
    }
}
