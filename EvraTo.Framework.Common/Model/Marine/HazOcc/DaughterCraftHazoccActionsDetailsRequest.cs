/*
 * Serializable request for one vessel over a date range; both dates are non-nullable and default
 * to DateTime.MinValue if omitted.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.HazOcc
{
    [DataContract]
    public class DaughterCraftHazoccActionsDetailsRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
    }
}
