/*
 * One mapping row that ties a country to a warehouse, each given as an id and a display name, plus
 * the continent and world region text and the row's own CntWarehouseMapId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class CountryWarehouseMappingDetailsResponse
    {
        [DataMember]
        public string CntWarehouseMapId { get; set; }
        [DataMember]
        public string Continent { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string WarehouseId { get; set; }
        [DataMember]
        public string WarehouseName { get; set; }
        [DataMember]
        public string WorldRegion { get; set; }
    }
}
