using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DataTransferObjects.Common
{
    [DataContract]
    public class RegenerateRequestPackagesInfo
    {
        [DataMember]
        public string PackageNo { get; set; }
        [DataMember]
        public string PackageTypeId { get; set; }
    }
}
