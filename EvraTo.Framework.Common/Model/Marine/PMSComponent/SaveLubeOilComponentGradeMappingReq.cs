/*
 * Bundles a component's parameter rows and vessel inventory extra-info rows for one PtrId and
 * VesId into a single save request. It reuses ComponentParameterDetailResponse and
 * SaveVesInventoryExtraInfoRequest as the list element types.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.PMSComponent
{
    [DataContract]
    public class SaveLubeOilComponentGradeMappingReq
    {
        [DataMember]
        public List<ComponentParameterDetailResponse> ComponentParameterDetailList { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public List<SaveVesInventoryExtraInfoRequest> VesInventoryExtraInfoList { get; set; }
    }
}
