/*
 * Describes one RENTEVIA entry plan as serialisable data: the charter, the voyage, the port, the
 * estimated entry date, the from and to tank, category and specification identifiers, the sulphur
 * contents, the change-over hours and a list of equipment details.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA
{
    [DataContract]
    public class RENTEVIADetail
    {
        /// <summary>
        /// Stays null unless it is assigned. Each entry carries its own hours and consumption.
        /// </summary>
        [DataMember]
        public List<RENTEVIAEquipmentDetail> ListOfEquipmentDetail { get; set; }
        [DataMember]
        public string CharterVoyage { get; set; }
        [DataMember]
        public string CharterCompany { get; set; }
        [DataMember]
        public string CharterNumber { get; set; }
        [DataMember]
        public string CharterVessel { get; set; }
        /// <summary>
        /// The from and to identifiers come in pairs for tank, category and specification.
        /// GrdFromTankDescription and GrdToTankDescription at the end are display strings kept
        /// apart from these.
        /// </summary>
        [DataMember]
        public string GrdIdFromTank { get; set; }
        [DataMember]
        public string GrdIdToTank { get; set; }
        [DataMember]
        public string GrdFromCategoryID { get; set; }
        [DataMember]
        public string GrdToCategoryID { get; set; }
        /// <summary>
        /// Non-nullable enum, so an unset value reads as its zero member.
        /// </summary>
        [DataMember]
        public VoyageCharterType CharterType { get; set; }
        [DataMember]
        public string GrdIdFromSpec { get; set; }
        [DataMember]
        public string GrdIdToSpec { get; set; }
        [DataMember]
        public string RenteviaRegionId { get; set; }
        [DataMember]
        public string CharterID { get; set; }
        [DataMember]
        public string ChartererName { get; set; }
        [DataMember]
        public DateTime? EstimatedEntryDate { get; set; }
        [DataMember]
        public string PortID { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string ShipVoyageNo { get; set; }
        /// <summary>
        /// The sulphur fields are nullable, and RequiredSulphur is not computed from the other two
        /// here. Null means not entered, as distinct from 0.
        /// </summary>
        [DataMember]
        public decimal? HSFOSulphurContent { get; set; }
        [DataMember]
        public bool? IsFromChangeOverHour { get; set; }
        [DataMember]
        public decimal? LSFOSulphurContent { get; set; }
        [DataMember]
        public decimal? RequiredSulphur { get; set; }
        /// <summary>
        /// Nullable. IsFromChangeOverHour above is a separate three-state flag beside it.
        /// </summary>
        [DataMember]
        public decimal? ChangeOverHours { get; set; }
        [DataMember]
        public string VesselID { get; set; }
        [DataMember]
        public string RENTEVIADetailID { get; set; }
        [DataMember]
        public string RENTEVIAStatus { get; set; }
        [DataMember]
        public string VoyageNumber { get; set; }
        [DataMember]
        public string GrdFromTankDescription { get; set; }
        [DataMember]
        public string GrdToTankDescription { get; set; }
    }
}
