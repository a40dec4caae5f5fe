/*
 * One fuel type's consumption figures for a voyage entry, as a data contract; each figure is a
 * nullable decimal.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class VoyageFuelConsumptionDetails
    {
        /// <summary>
        /// CalculatedConsumption, Consumption and ExpectedConsumption are stored separately.
        /// Nothing here applies ConsumptionDivisionFactor or derives one figure from another, so
        /// each must be filled on its own.
        /// </summary>
        [DataMember]
        public decimal? CalculatedConsumption { get; set; }
        [DataMember]
        public decimal? Consumption { get; set; }
        [DataMember]
        public decimal? ConsumptionDivisionFactor { get; set; }
        [DataMember]
        public decimal? ExpectedConsumption { get; set; }
        [DataMember]
        public decimal? FuelCapacity { get; set; }
        [DataMember]
        public decimal? FuelROB { get; set; }
        [DataMember]
        public string FuelTypeId { get; set; }
        [DataMember]
        public string FuelTypeName { get; set; }
        [DataMember]
        public string PlaId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public string SpaId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
