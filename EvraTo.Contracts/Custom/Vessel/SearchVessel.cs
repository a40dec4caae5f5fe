/*
 * Holds one row of a vessel search. It carries identity and registration, client and owner,
 * management type and dates, status and location, crew count, fleet, office and superintendent,
 * and size figures.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class SearchVessel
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
        public string CallSign { get; set; }
        [DataMember]
        public string Client { get; set; }
        [DataMember]
        public string ManagementType { get; set; }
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
        /// This is non-nullable, so an omitted count reads 0.
        /// </summary>
        [DataMember]
        public int OnBoardCrewCount { get; set; }
        [DataMember]
        public string CurrentFleetManager { get; set; }
        [DataMember]
        public string PrimaryAccountContact { get; set; }
        /// <summary>
        /// This non-nullable int is carried beside the ManagementType text and reads 0 when
        /// omitted.
        /// </summary>
        [DataMember]
        public int ManagementTypeSequence { get; set; }
        [DataMember]
        public string TechnicalOffice { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public string TechnicalSuperintendant { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string AuxCode { get; set; }
        [DataMember]
        public string VesselStatusId { get; set; }
        /// <summary>
        /// The management and left-management dates are each DateTime?, so any of them may be null
        /// independently.
        /// </summary>
        [DataMember]
        public DateTime? ManagementStartDate { get; set; }
        [DataMember]
        public DateTime? ManagementEstimatedStartDate { get; set; }
        [DataMember]
        public DateTime? ManagementEstimatedEndDate { get; set; }
        /// <summary>
        /// Single? keeps only about seven significant digits. For example, 123456789 is stored as
        /// 123456792, so large tonnage values lose exactness.
        /// </summary>
        [DataMember]
        public Single? Tonnage { get; set; }
        /// <summary>
        /// DeadWeight is a whole-number int?, while NewDeadWeight is decimal? and keeps fractions
        /// such as 0.1 exactly. Both are carried, and neither is derived from the other here.
        /// </summary>
        [DataMember]
        public int? DeadWeight { get; set; }
        [DataMember]
        public decimal? NewDeadWeight { get; set; }
        [DataMember]
        public DateTime? LeftManagementDate { get; set; }
    }
}
