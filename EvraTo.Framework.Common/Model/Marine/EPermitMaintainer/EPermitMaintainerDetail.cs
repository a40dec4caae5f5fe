using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.EPermitMaintainer
{
    [DataContract]
    public class EPermitMaintainerDetail
    {
        [DataMember]
        public bool IsCrewListRequired { get; set; }
        [DataMember]
        public bool IsJsaRequired { get; set; }
        [DataMember]
        public bool IsOtherPermitsRequired { get; set; }
        [DataMember]
        public int? MappedVesselTypeCount { get; set; }
        [DataMember]
        public List<object> MappedSectionList { get; set; }
        [DataMember]
        public List<EPermitOtherPermitsResponse> OtherPermits { get; set; }
    }
}
