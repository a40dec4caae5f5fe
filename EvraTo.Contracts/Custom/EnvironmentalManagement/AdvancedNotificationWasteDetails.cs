/*
 * Describes one waste line within an advance notification: the waste type, volumes at arrival,
 * retained and planned, the capacity, and whether the waste goes to port.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class AdvancedNotificationWasteDetails
    {
        [DataMember]
        public string MarPol { get; set; }
        [DataMember]
        public string WasteTypeId { get; set; }
        /// <summary>
        /// Volumes and capacity are nullable decimals set separately. Nothing here checks
        /// PlannedQty against MaximumCapacity.
        /// </summary>
        [DataMember]
        public decimal? ArrivalDischargeVol { get; set; }
        [DataMember]
        public bool DischargeToPort { get; set; }
        [DataMember]
        public decimal? DischargedRetained { get; set; }
        [DataMember]
        public string WasteType { get; set; }
        [DataMember]
        public string EndId { get; set; }
        [DataMember]
        public decimal? MaximumCapacity { get; set; }
        [DataMember]
        public decimal? PlannedQty { get; set; }
        /// <summary>
        /// Not nullable and false when omitted. The line stays in the list and carries this flag.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
