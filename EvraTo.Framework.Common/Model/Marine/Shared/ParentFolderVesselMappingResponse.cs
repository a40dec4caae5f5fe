/*
 * Describes one vessel under a parent folder mapping. Its client, client fleet, fleet and office
 * each come as an id and name pair. It also gives the IMO number, flag, country, type, size,
 * DimensionId and build date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Shared
{
    [DataContract]
    public class ParentFolderVesselMappingResponse
    {
        /// <summary>
        /// BuiltDate is the only date and it is nullable. Every other member is a string, Size
        /// included, so no numeric range applies.
        /// </summary>
        [DataMember]
        public DateTime? BuiltDate { get; set; }
        [DataMember]
        public string ClientFleetId { get; set; }
        [DataMember]
        public string ClientFleetName { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string DimensionId { get; set; }
        [DataMember]
        public string Flag { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public string ImoNumber { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public string Size { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// VesselType and VtyId are separate strings, and nothing in this type keeps them
        /// consistent.
        /// </summary>
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VtyId { get; set; }
    }
}
