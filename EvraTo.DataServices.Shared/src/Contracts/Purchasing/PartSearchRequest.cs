/*
 * Request contract for a part search, filtering by component, vessel, part name and maker
 * reference within an accounting company and order.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class PartSearchRequest
    {
        [DataMember]
        public string ComponentId { get; set; }

        [DataMember]
        public string VesselId { get; set; }

        [DataMember]
        public string PartName { get; set; }

        [DataMember]
        public string MakerReferenceNumber { get; set; }

        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public string OrderNumber { get; set; }

        [DataMember]
        public bool IsComponentMandatory { get; set; }

        /// <summary>
        /// Nullable, so a caller can leave the marketplace icon choice unset instead of giving true
        /// or false.
        /// </summary>
        [DataMember]
        public bool? ShowMarketPlaceIcon { get; set; }
    }
}
