/*
 * One vessel inventory extra-info entry made of four string ids, used as the element type of
 * SaveLubeOilComponentGradeMappingReq.VesInventoryExtraInfoList.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSComponent
{
    [DataContract]
    public class SaveVesInventoryExtraInfoRequest
    {
        [DataMember]
        public string GrdId { get; set; }
        [DataMember]
        public string MlaIdType { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VivId { get; set; }
    }
}
