/*
 * Serializable request pairing one DwoId with a list of OrderIds. The list is null, not empty,
 * when omitted.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DefectManager
{
    [DataContract]
    public class GetRequisitionToMapRequest
    {
        [DataMember]
        public string DwoId { get; set; }
        [DataMember]
        public List<string> OrderIds { get; set; }
    }
}
