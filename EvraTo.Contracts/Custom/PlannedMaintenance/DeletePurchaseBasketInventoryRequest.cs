/*
 * Asks to delete purchase basket entries on a vessel, identified by the PbtIds list together with
 * PtrIdMain. The list has no initializer and is null until set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class DeletePurchaseBasketInventoryRequest
    {
        [DataMember]
        public List<string> PbtIds { get; set; }
        [DataMember]
        public string PtrIdMain { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
