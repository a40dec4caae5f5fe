/*
 * Returns summary data for one component: identity, gas type, maker, model, position and serial
 * number, installation date, substance, mass and a count of mapped work orders.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EquipmentContainingODSDetailResponse
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string OdsGasTypeId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
        /// <summary>
        /// This date is nullable, so a component without an installation date carries null.
        /// </summary>
        [DataMember]
        public DateTime? DateOfInstallation { get; set; }
        [DataMember]
        public string SubstanceName { get; set; }
        [DataMember]
        public decimal? Mass { get; set; }
        /// <summary>
        /// This is a plain int, so it reads 0 both when no work orders are mapped and when the
        /// count was never set.
        /// </summary>
        [DataMember]
        public int MappedWOCount { get; set; }
    }
}
