/*
 * Serializable query input of four strings: a vessel id, a RelatedTo value with its RelatedToId,
 * and a VlkAssociationType. Each is null when omitted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class LinkedDefectFindingsRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string RelatedTo { get; set; }
        [DataMember]
        public string RelatedToId { get; set; }
        [DataMember]
        public string VlkAssociationType { get; set; }
    }
}
