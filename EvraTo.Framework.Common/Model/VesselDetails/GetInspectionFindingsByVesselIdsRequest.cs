/*
 * Same shape as the finding-actions request: a VesselIds list plus a nullable FromDate and ToDate,
 * either of which may be null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetInspectionFindingsByVesselIdsRequest
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public List<string> VesselIds { get; set; }
    }
}
