/*
 * Stock figures for one vessel inventory item at a location, with its remaining-on-board count.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class LocationPartDetail
    {
        [DataMember]
        public int? RemainingOnBoard { get; set; }
        /// <summary>
        /// The stock values are long? while RemainingOnBoard is int?, so copying a stock value into
        /// it needs an explicit cast.
        /// </summary>
        [DataMember]
        public long? LocationStock { get; set; }
        [DataMember]
        public long? VesselStock { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
        [DataMember]
        public string VesselInventoryName { get; set; }
    }
}
