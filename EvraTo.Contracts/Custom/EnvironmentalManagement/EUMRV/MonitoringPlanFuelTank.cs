/*
 * Describes one fuel tank in a monitoring plan: the tank and its fuel type, technical description,
 * uncertainty level and source, possible fuel types, monitoring and density methods, and the
 * measuring equipment linked to it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    [DataContract]
    public class MonitoringPlanFuelTank
    {
        /// <summary>
        /// Uses the same MeasuringEquipmentSource link shape as EmissionSourceDetails.
        /// </summary>
        [DataMember]
        public List<MeasuringEquipmentSource> MeasuringEquipment { get; set; }
        /// <summary>
        /// Each of the three list members (density methods, monitoring methods, possible fuel
        /// types) has a nullable int factor here; nothing in this class keeps a list and its factor
        /// consistent.
        /// </summary>
        [DataMember]
        public int? DensityMethodFactor { get; set; }
        [DataMember]
        public int? MonitoringMethodFactor { get; set; }
        [DataMember]
        public int? PossibleFuelTypeFactor { get; set; }
        [DataMember]
        public string TankId { get; set; }
        [DataMember]
        public string TechnicalDescription { get; set; }
        [DataMember]
        public string UncertaintyLevelSource { get; set; }
        [DataMember]
        public string UncertaintyLevelSourceId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string EtfId { get; set; }
        [DataMember]
        public string FuelTypeId { get; set; }
        [DataMember]
        public string FuelType { get; set; }
        [DataMember]
        public string Tank { get; set; }
        [DataMember]
        public decimal? UncertaintyLevel { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string PropertyChanged { get; set; }
        [DataMember]
        public List<string> PossibleFuelTypes { get; set; }
        [DataMember]
        public bool IsChecked { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public List<string> MonitoringMethods { get; set; }
        [DataMember]
        public List<string> DensityMethods { get; set; }
        [DataMember]
        public string Entity { get; set; }
        /// <summary>
        /// A second technical description string, separate from TechnicalDescription; this class
        /// does not copy values between the two.
        /// </summary>
        [DataMember]
        public string TempTechnicalDescription { get; set; }
    }
}
