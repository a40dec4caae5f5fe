/*
 * Describes a date range for one vessel: StartDate always has a value by type, while EndDate is
 * nullable and may be omitted.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetVesPosListRangePagedRequest
    {
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
