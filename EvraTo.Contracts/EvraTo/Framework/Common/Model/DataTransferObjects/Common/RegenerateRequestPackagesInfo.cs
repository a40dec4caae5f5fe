/*
 * Pairs a package number with a package type id; both are plain ints that default to zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DataTransferObjects.Common
{
    [DataContract]
    public class RegenerateRequestPackagesInfo
    {
        [DataMember]
        public int PackageNo { get; set; }
        [DataMember]
        public int PackageTypeId { get; set; }
    }
}
