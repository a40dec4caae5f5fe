/*
 * One cylinder's readings within a performance record, carried as a data contract with no logic.
 * Raw readings sit beside *Corrected fields for compression pressure, max pressure, fuel rack, and
 * corrected exhaust and scavenge values. The class stores both and computes neither from the
 * other. Every numeric value is nullable, so an unread field stays null rather than 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class VesPerformanceCylinder
    {
        [DataMember]
        public decimal? CompPressure { get; set; }
        /// <summary>
        /// This is an int?, so a missing cylinder number is null, not 0, which keeps it distinct
        /// from a real number.
        /// </summary>
        [DataMember]
        public int? CylinderNumber { get; set; }
        [DataMember]
        public decimal? ExhaustGasTemperature { get; set; }
        [DataMember]
        public decimal? FuelRack { get; set; }
        [DataMember]
        public decimal? MaxPressure { get; set; }
        [DataMember]
        public decimal? CompPressureCorrected { get; set; }
        [DataMember]
        public bool? Deleted { get; set; }
        [DataMember]
        public decimal? FuelRackCorrected { get; set; }
        [DataMember]
        public decimal? MFIOffset { get; set; }
        [DataMember]
        public decimal? MaxPressureCorrected { get; set; }
        [DataMember]
        public decimal? PFIOffset { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public decimal? TcexhaustCorrected { get; set; }
        /// <summary>
        /// AreaOfDiagram, LengthOfDiagram, MeanEffectivePressure and MeanEffectivePower are all
        /// stored values; nothing here computes one from another.
        /// </summary>
        [DataMember]
        public decimal? AreaOfDiagram { get; set; }
        [DataMember]
        public decimal? CylinderVITIndex { get; set; }
        [DataMember]
        public decimal? IndicativePower { get; set; }
        [DataMember]
        public decimal? IndicativePressure { get; set; }
        [DataMember]
        public decimal? JacketCoolingWaterOutlet { get; set; }
        [DataMember]
        public decimal? LengthOfDiagram { get; set; }
        [DataMember]
        public decimal? MeanEffectivePower { get; set; }
        [DataMember]
        public decimal? MeanEffectivePressure { get; set; }
        [DataMember]
        public string CylinderId { get; set; }
        [DataMember]
        public string PerformanceId { get; set; }
        [DataMember]
        public decimal? TscavengeCorrected { get; set; }
    }
}
