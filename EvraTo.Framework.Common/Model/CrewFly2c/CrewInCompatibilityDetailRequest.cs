/*
 * Request naming a crew member, service detail and vessel, with a nullable StartDate and EndDate.
 * Nothing here requires either date or checks that StartDate comes before EndDate.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewFly2c
{
    [DataContract]
    public class CrewInCompatibilityDetailRequest
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string ServiceDetailId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
