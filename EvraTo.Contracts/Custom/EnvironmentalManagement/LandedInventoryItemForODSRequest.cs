/*
 * Filters for landed inventory items: vessel, drawing position, EnzId, maker, ODS gas type and
 * part name. All of them are strings and may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class LandedInventoryItemForODSRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string DrawingPosition { get; set; }
        [DataMember]
        public string EnzId { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string OdsGasTypeId { get; set; }
        [DataMember]
        public string PartName { get; set; }
    }
}
