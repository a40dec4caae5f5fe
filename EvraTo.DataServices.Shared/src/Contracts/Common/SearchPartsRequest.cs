/*
 * Serializable parts search criteria: part name, maker's reference and vessel ID as strings, plus
 * a quick-search flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class SearchPartsRequest
    {
        [DataMember]
        public string PartName { get; set; }

        [DataMember]
        public string MakersReference { get; set; }

        [DataMember]
        public string VesselId { get; set; }

        [DataMember]
        public bool IsQuickSearch { get; set; }
    }
}
