/*
 * One component in a component-detail response: id, name, code, position, Pgr id, an image field
 * carried as a string and a defect count as a plain int.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class HDMComponentDetailResponse
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ComponentImage { get; set; }
        [DataMember]
        public string ComponentCode { get; set; }
        [DataMember]
        public int ComponentDefectCount { get; set; }
        [DataMember]
        public string PgrId { get; set; }
        [DataMember]
        public string ComponentPosition { get; set; }
    }
}
