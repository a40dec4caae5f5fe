/*
 * Serializable snapshot of a vessel's particulars, management entries, engine data and planning
 * flags, sent as a data contract. The nested lists reuse the engine summary and specification
 * types defined alongside it, and the management list type comes from the Crew contracts
 * namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Crew;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselDetails
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string InternationalMaritimeOrganizationNumber { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public int? VesselDeadWeightTonnage { get; set; }
        [DataMember]
        public float? GrossTon { get; set; }
        [DataMember]
        public DateTime? BuiltDate { get; set; }
        /// <summary>
        /// Holds a list despite the singular name, and stays null unless a caller fills it.
        /// </summary>
        [DataMember]
        public List<VesselManagementPreview> ManagementType { get; set; }
        /// <summary>
        /// Non-nullable, so an unset count reads and serializes as 0.
        /// </summary>
        [DataMember]
        public int TotalOnboard { get; set; }
        [DataMember]
        public string VesselManagementStatus { get; set; }
        /// <summary>
        /// Engine data comes in two shapes, summaries here and specifications below, and nothing in
        /// this class keeps the two lists in step.
        /// </summary>
        [DataMember]
        public List<VesselEngineSummary> VesselEngineDetails { get; set; }
        [DataMember]
        public List<VesselEngineSpecification> VesselEnginesSpecification { get; set; }
        [DataMember]
        public bool IsForwardPlanningApplicable { get; set; }
        [DataMember]
        public bool IsOptimiserEnabled { get; set; }
        [DataMember]
        public string VesselGenType { get; set; }
        [DataMember]
        public bool IsFromVesselHistory { get; set; }
        [DataMember]
        public DateTime? VhiDate { get; set; }
    }
}
