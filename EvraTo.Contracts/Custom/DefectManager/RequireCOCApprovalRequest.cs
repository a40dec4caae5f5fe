/*
 * Serializable request of three strings: a DwoId, a vessel id and free-text comments, each null
 * when omitted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class RequireCOCApprovalRequest
    {
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string Comments { get; set; }
    }
}
