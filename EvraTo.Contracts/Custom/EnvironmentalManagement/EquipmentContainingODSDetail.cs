/*
 * Describes one piece of equipment on a vessel, with its installation date, refrigerant and
 * substance, mass, and the work orders mapped to it.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EquipmentContainingODSDetail
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public DateTime? DateOfInstallation { get; set; }
        [DataMember]
        public string RefrigerantTypeId { get; set; }
        [DataMember]
        public string RefrigerantType { get; set; }
        [DataMember]
        public string SubstanceName { get; set; }
        [DataMember]
        public decimal? Mass { get; set; }
        /// <summary>
        /// There is no initializer, so this list is null until a caller assigns it; null and an
        /// empty list are distinct when serialized.
        /// </summary>
        [DataMember]
        public List<ODSEquipmentWorkOrderResponse> MappedWorkOrder { get; set; }
    }
}
