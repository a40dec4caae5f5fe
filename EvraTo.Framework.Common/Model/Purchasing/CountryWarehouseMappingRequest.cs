/*
 * Request that ties a CountryId to a DefWarehouseId and adds a third key, PcwId; all three are
 * strings and stay null unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class CountryWarehouseMappingRequest
    {
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string DefWarehouseId { get; set; }
        [DataMember]
        public string PcwId { get; set; }
    }
}
