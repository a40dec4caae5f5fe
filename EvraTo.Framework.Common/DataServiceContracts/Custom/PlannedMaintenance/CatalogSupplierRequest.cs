/*
 * Request contract for catalogue suppliers, sending a catalogue id, item ids, CoyId, port, vessel
 * and expected delivery date.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CatalogSupplierRequest
    {
        [DataMember]
        public string CatId { get; set; }
        [DataMember]
        public List<string> CatalogItemIds { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// This DateTime is not nullable, so an unset value arrives as DateTime.MinValue, not null.
        /// </summary>
        [DataMember]
        public DateTime OrderExpectedDeliveryDate { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
