/*
 * Data contract for one e-permit list row: id, name, description, version, status text and id, and
 * a mapped vessel count.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.EPermitMaintainer
{
    [DataContract]
    public class EPermitMaintainerResponse
    {
        [DataMember]
        public string EpmId { get; set; }
        [DataMember]
        public string EpmName { get; set; }
        [DataMember]
        public string VersionStatus { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string VersionStatusId { get; set; }
        /// <summary>
        /// A plain int, so it reads 0 when the member is absent.
        /// </summary>
        [DataMember]
        public int MappedVesselsCount { get; set; }
        [DataMember]
        public string EpmDescription { get; set; }
    }
}
