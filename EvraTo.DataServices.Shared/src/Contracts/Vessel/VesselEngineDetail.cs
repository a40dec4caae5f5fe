/*
 * Engine and generator particulars for one vessel particular: bore, stroke, cylinder, turbocharger
 * and air cooler counts, MCR and NCR with their revolutions, and generator ratings. Every member
 * except ParticularServiceDate and VesselPropellerPitch is a string, so units and number parsing
 * are left to the code on either side.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class VesselEngineDetail
    {
        [DataMember]
        public string VesselParticularId { get; set; }
        [DataMember]
        public string VesselParticularName { get; set; }
        [DataMember]
        public string Bore { get; set; }
        [DataMember]
        public string ComponentRunTimeId { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string MCR { get; set; }
        [DataMember]
        public string MCRevolutionsPerMin { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string NCR { get; set; }
        [DataMember]
        public string NCRRevolutionsPerMin { get; set; }
        [DataMember]
        public string NumberOfCylinders { get; set; }
        [DataMember]
        public string NumberOfTurbochargers { get; set; }
        [DataMember]
        public string StrokeLength { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string NumberOfAirCoolers { get; set; }
        /// <summary>
        /// An id and value pair for one specific particular, carried next to the fixed fields.
        /// </summary>
        [DataMember]
        public string ParticularSpecificId { get; set; }
        [DataMember]
        public string ParticularSpecificValue { get; set; }
        [DataMember]
        public string ParticularSerialNumber { get; set; }
        /// <summary>
        /// The only non-nullable date here, so an unknown service date arrives as DateTime.MinValue
        /// rather than nil.
        /// </summary>
        [DataMember]
        public DateTime ParticularServiceDate { get; set; }
        /// <summary>
        /// Unlike the string measurements around it, the propeller pitch is a nullable decimal.
        /// </summary>
        [DataMember]
        public decimal? VesselPropellerPitch { get; set; }
        [DataMember]
        public string GeneratorRPM { get; set; }
        [DataMember]
        public string GeneratorVoltage { get; set; }
        [DataMember]
        public string GeneratorFrequency { get; set; }
        [DataMember]
        public string GeneratorRatedPowerOfAlternator { get; set; }
    }
}
