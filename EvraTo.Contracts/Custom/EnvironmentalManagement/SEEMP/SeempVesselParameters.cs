/*
 * Gathers one vessel's SEEMP parameters: capacity, ballast, draft, trim, speed, pitch, electrical
 * load and efficiency figures, plus lists of per-parameter values and category links. All scalars
 * are nullable, so an unsent figure stays null instead of becoming zero.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP
{
    [DataContract]
    public class SeempVesselParameters
    {
        [DataMember]
        public decimal? MainEngineNCR { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// The numeric members mix float, double, decimal and int, so converting between them, for
        /// example float to decimal, can change the stored digits.
        /// </summary>
        [DataMember]
        public float? GRT { get; set; }
        [DataMember]
        public float? CargoTankCapacity { get; set; }
        [DataMember]
        public float? BulkCarrierCapacity { get; set; }
        [DataMember]
        public float? ContainerCapacity { get; set; }
        [DataMember]
        public float? Ballast { get; set; }
        [DataMember]
        public double? Draft { get; set; }
        [DataMember]
        public decimal? VesselTrim { get; set; }
        [DataMember]
        public float? DesignSpeed { get; set; }
        [DataMember]
        public decimal? ServiceSpeed { get; set; }
        [DataMember]
        public float? PropellerPitch { get; set; }
        [DataMember]
        public int? ElectricalLoad { get; set; }
        [DataMember]
        public decimal? EnergyEfficiencyDesignIndex { get; set; }
        [DataMember]
        public decimal? VcsShipAtBerth { get; set; }
        [DataMember]
        public decimal? VcsEexi { get; set; }
        [DataMember]
        public List<SeempVesParameter> VesselParameters { get; set; }
        [DataMember]
        public List<SeempVesselCategory> SeempVesselCategory { get; set; }
    }
}
