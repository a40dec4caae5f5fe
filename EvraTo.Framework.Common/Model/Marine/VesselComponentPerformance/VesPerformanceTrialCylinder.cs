/*
 * Carries one cylinder's readings from a performance trial as a data contract.
 * VesselPerformanceTrialLoadPointDetail holds a list of these, and the LpdId, PtrId and VcpId
 * strings also appear on the parent types.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    [DataContract]
    public class VesPerformanceTrialCylinder
    {
        [DataMember]
        public decimal? CompPressure { get; set; }
        /// <summary>
        /// Every number here is nullable, so a member the sender leaves out deserializes to null
        /// rather than 0.
        /// </summary>
        [DataMember]
        public int? CylinderNumber { get; set; }
        [DataMember]
        public decimal? ExhaustGasTemperature { get; set; }
        [DataMember]
        public decimal? FuelRack { get; set; }
        [DataMember]
        public decimal? MFIOffset { get; set; }
        [DataMember]
        public decimal? MaxPressure { get; set; }
        [DataMember]
        public decimal? PFIOffset { get; set; }
        [DataMember]
        public decimal? CylinderHeadOutletFwtemp { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public decimal? VITIndex { get; set; }
        [DataMember]
        public bool? Deleted { get; set; }
        [DataMember]
        public string LpdId { get; set; }
        [DataMember]
        public string VcpId { get; set; }
    }
}
