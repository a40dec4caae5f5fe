/*
 * One component parameter value row as a serializable response. It is also the element type of
 * SaveLubeOilComponentGradeMappingReq.ComponentParameterDetailList, so changes here alter that
 * request too.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSComponent
{
    [DataContract]
    public class ComponentParameterDetailResponse
    {
        [DataMember]
        public string MlaIdSource { get; set; }
        [DataMember]
        public string PpvValue { get; set; }
        [DataMember]
        public string PpsId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PpvId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
