/*
 * Represents one vessel row in an e-form template's vessel mapping list. It pairs the template and
 * mapping ids with the vessel's identity, type, size, build date and flag, and with its office,
 * group, client and fleet assignments. IsMappedRecord and IsDeleted report the row's mapping
 * state, and TotalRecords carries a count alongside the row.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common.EFormMaintainer
{
    [DataContract]
    public class EFormTemplateVesselMapping
    {
        [DataMember]
        public string EtvId { get; set; }
        [DataMember]
        public string EtpId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string ImoNumber { get; set; }
        /// <summary>
        /// Null when no build date is known.
        /// </summary>
        [DataMember]
        public DateTime? BuiltDate { get; set; }
        [DataMember]
        public string Size { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        /// <summary>
        /// A record count carried on each row instead of on a surrounding result object; it is null
        /// when not supplied.
        /// </summary>
        [DataMember]
        public int? TotalRecords { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string Flag { get; set; }
        [DataMember]
        public string VtyId { get; set; }
        [DataMember]
        public string VesGenTypeId { get; set; }
        [DataMember]
        public string VesGeTypeDescription { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string GroupId { get; set; }
        [DataMember]
        public string DimensionId { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ClientFleetId { get; set; }
        [DataMember]
        public string ClientFleetName { get; set; }
        /// <summary>
        /// Both flags are plain bools and default to false when unset.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsMappedRecord { get; set; }
    }
}
