/*
 * Request for the catalogue detail mapped to one vessel inventory item on a given vessel.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetMappedCatalogueDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselInventoryId { get; set; }
    }
}
