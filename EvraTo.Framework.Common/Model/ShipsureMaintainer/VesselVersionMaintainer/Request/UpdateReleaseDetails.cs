/*
 * Describes one release file by its name, a checksum string and FileSize. FileSize is a
 * non-nullable long, so an unset size reads as zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.VesselVersionMaintainer.Request
{
    [DataContract]
    public class UpdateReleaseDetails
    {
        [DataMember]
        public string ChecksumValue { get; set; }
        [DataMember]
        public long FileSize { get; set; }
        [DataMember]
        public string ReleaseFileName { get; set; }
    }
}
