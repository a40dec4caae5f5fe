using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.DAL.Custom
{
    [DataContract]
    public class ShipSureDocumentDownloadDetailResponse
    {
        [DataMember]
        public byte[] DocumentBytes { get; set; }
    }
}
