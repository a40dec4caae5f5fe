/*
 * Requests a defect count for one vessel over an optional date range; FromDate and ToDate are
 * nullable and null when omitted.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class GetNewCreatedDefectCountRequest
    {
        [DataMember]
        public string VesselId { get; set; }

        [DataMember]
        public DateTime? FromDate { get; set; }

        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
