/*
 * Pairs one PmsLibraryPjbId with an IsDeleted flag, which defaults to false when not set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HazOcc
{
    [DataContract]
    public class PmsLibraryPjdIdDetail
    {
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string PmsLibraryPjbId { get; set; }
    }
}
