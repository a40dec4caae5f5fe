/*
 * Carries vessel particulars as a data contract: names, identifiers, tonnage and build data,
 * registry and ownership strings, and lists of communications, fleet links and management details.
 * Alongside these sit static properties that belong to the type rather than to any instance.
 * DataContractSerializer never serializes static members, so those never cross the wire with a
 * Vessel.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses.FleetTypes;
using EvraTo.Contracts.DtoClasses.VesselTypes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class Vessel
    {
        /// <summary>
        /// Static, so one value is shared by every Vessel and every caller in the process; setting
        /// it anywhere changes it for all readers, and it is not part of the serialized contract.
        /// </summary>
        public static string EngineType { get; set; }
        public static EngineLogBookSetup EngineLogBookSetup { get; set; }
        /// <summary>
        /// Only the instance members marked [DataMember] are serialized. None sets a Name, so
        /// renaming a property changes its element name.
        /// </summary>
        [DataMember]
        public string Vestype { get; set; }
        public static string DefectWorkOrderStatus { get; set; }
        public static string InsuranceCompany { get; set; }
        [DataMember]
        public DateTime? BuiltDate { get; set; }
        [DataMember]
        public string CallSign { get; set; }
        public static CatalogSource CatalogSource { get; set; }
        [DataMember]
        public string Imonumber { get; set; }
        [DataMember]
        public float? InternationalGrossTonnage { get; set; }
        public static JobStatus JobStatus { get; set; }
        public static PropellerType PropellerType { get; set; }
        [DataMember]
        public decimal? VesNewSumDwt { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        public static WorkOrderIndicationType WorkOrderIndicationType { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public int? SummerDeadWeight { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string PortIdentifier { get; set; }
        [DataMember]
        public string VesselFlag { get; set; }
        [DataMember]
        public string RegisteredOwner { get; set; }
        [DataMember]
        public string BeneficiaryOwner { get; set; }
        [DataMember]
        public string PortOfRegistry { get; set; }
        [DataMember]
        public string ClassificationSociety { get; set; }
        [DataMember]
        public string Client { get; set; }
        [DataMember]
        public string PandIclub { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// The three lists start null because nothing initializes them.
        /// </summary>
        [DataMember]
        public List<VesselCommunication> VesselCommunications { get; set; }
        [DataMember]
        public List<FleetVessel> FleetVessels { get; set; }
        [DataMember]
        public List<EvraTo.DataServices.Shared.Contracts.Vessel.VesselManagementDetail> VesselManagementDetail { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string VesselStatusId { get; set; }
    }
}

