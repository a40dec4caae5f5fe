/*
 * Data contract for one linked PMS library component: its code and name, maker id and maker name,
 * model type and PtrId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary
{
    [DataContract]
    public class DocManLinkedPMSLibraryComponentDetailResponse
    {
        [DataMember]
        public string ComponentCode { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string MakerId { get; set; }
        [DataMember]
        public string MakerName { get; set; }
        [DataMember]
        public string ModelType { get; set; }
        [DataMember]
        public string PtrId { get; set; }
    }
}
