using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Data
{
    [DataContract]
    public class COWRequiredLinkSummaryResponse
    {
        [DataMember]
        public List<object> RequiredPermits { get; set; }
        [DataMember]
        public bool IsJsaMapped { get; set; }
        [DataMember]
        public bool IsPermitMapped { get; set; }
    }
}
