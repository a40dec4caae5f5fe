/*
 * Describes one vessel. It covers identity (name, type, IMO, flag, call sign), client and
 * management details with their dates, tonnage and size, status and location, owner and class
 * society, and crew count. It also covers offices and people, plus the database set-up with its
 * version, linked server and database type. Several values come as an id and a text in separate
 * members, such as SsVersionId with SsVersion and DatabaseTypeId with DatabaseType. ClientDetails
 * nests a VesDbCompanyDetailsResponse.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PMSBuilder
{
    [DataContract]
    public class VesDatabaseMaintainerDetailsResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VtgId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string IMO { get; set; }
        [DataMember]
        public string Flag { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public string CallSign { get; set; }
        [DataMember]
        public string Client { get; set; }
        [DataMember]
        public string ManagementType { get; set; }
        [DataMember]
        public string WelnerenId { get; set; }
        /// <summary>
        /// The management dates are nullable, so a vessel without a start, estimated or end date
        /// carries null for it.
        /// </summary>
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public DateTime? ManagementEstimatedStartDate { get; set; }
        [DataMember]
        public DateTime? ManagementEstimatedEndDate { get; set; }
        /// <summary>
        /// Tonnage is a float?, while DeadWeight is an int? and NewDeadWeight a decimal?, so moving
        /// values between them needs explicit conversion.
        /// </summary>
        [DataMember]
        public float? Tonnage { get; set; }
        [DataMember]
        public int? DeadWeight { get; set; }
        [DataMember]
        public decimal? NewDeadWeight { get; set; }
        [DataMember]
        public string Size { get; set; }
        [DataMember]
        public string VesselStatus { get; set; }
        [DataMember]
        public string VesselLocationCode { get; set; }
        [DataMember]
        public string RegisteredOwner { get; set; }
        [DataMember]
        public string PrimaryClassSociety { get; set; }
        [DataMember]
        public string GroupEffectiveClient { get; set; }
        /// <summary>
        /// This is non-nullable, so an omitted count reads as 0, just as ManagementTypeSequence
        /// does.
        /// </summary>
        [DataMember]
        public int OnBoardCrewCount { get; set; }
        [DataMember]
        public string CurrentFleetManager { get; set; }
        [DataMember]
        public string PrimaryAccountContact { get; set; }
        [DataMember]
        public int ManagementTypeSequence { get; set; }
        [DataMember]
        public string TechnicalOffice { get; set; }
        [DataMember]
        public DateTime? LeftManagementDate { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public string TechnicalSuperintendant { get; set; }
        [DataMember]
        public string SsVersionId { get; set; }
        [DataMember]
        public string SsVersion { get; set; }
        [DataMember]
        public string LinkedServerId { get; set; }
        [DataMember]
        public string LinkedServer { get; set; }
        [DataMember]
        public string DatabaseTypeId { get; set; }
        [DataMember]
        public string DatabaseType { get; set; }
        [DataMember]
        public string ClientId { get; set; }
        /// <summary>
        /// This is null when omitted. Its type declares no data members, so even when present it
        /// serializes as an empty element.
        /// </summary>
        [DataMember]
        public VesDbCompanyDetailsResponse ClientDetails { get; set; }
    }
}
