/*
 * Search request made of an optional fleet type list, an optional request kind, a fetch-all flag
 * and search text.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class SearchFleetRequest
    {
        [DataMember]
        public List<FleetType> FleetTypes { get; set; }
        /// <summary>
        /// Nullable because the enum's zero member, FleetCode, would otherwise look the same as no
        /// kind chosen.
        /// </summary>
        [DataMember]
        public SearchFleetRequestType? SearchRequestType { get; set; }
        [DataMember]
        public bool IsFetchAll { get; set; }
        [DataMember]
        public string SearchText { get; set; }
    }
}
