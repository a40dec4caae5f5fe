/*
 * Carries one vessel's identifier, name and type, with a company id, a management id, and a
 * management start date and end date, either of which may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SharedAPI
{
    [DataContract]
    public class PFFleetVesselDetails
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        [DataMember]
        public string ManagementId { get; set; }
        [DataMember]
        public DateTime? ManagementStart { get; set; }
        [DataMember]
        public string VessleId { get; set; }
        [DataMember]
        public string VessleName { get; set; }
        [DataMember]
        public string VessleType { get; set; }
    }
}
