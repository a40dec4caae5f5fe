/*
 * Returns the required permits as linked e-permit maintainer details, plus two flags for JSA and
 * permit mapping.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Data
{
    [DataContract]
    public class COWRequiredLinkSummaryResponse
    {
        /// <summary>
        /// Written with a fully qualified type name, because this file imports no EPermitMaintainer
        /// namespace.
        /// </summary>
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.EPermitMaintainer.LinkedEPermitMaintainerDetailResponse> RequiredPermits { get; set; }
        [DataMember]
        public bool IsJsaMapped { get; set; }
        [DataMember]
        public bool IsPermitMapped { get; set; }
    }
}
