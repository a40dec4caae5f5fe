/*
 * Data contract pairing one source id with the list of linked e-permit details returned for it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.ManagementOfChange
{
    [DataContract]
    public class LinkedPermitDetails
    {
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Marine.VesselEPermit.LinkedEPermitDetailResponse> EPermits { get; set; }
    }
}
