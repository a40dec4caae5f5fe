/*
 * Filters purpose codes by lists of country ids and purpose code ids, plus an IncludeInActive
 * flag. Omitted lists arrive as null, not empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.ShipCoreSetup
{
    [DataContract]
    public class PurposeCodeRequest
    {
        [DataMember]
        public List<string> CountryId { get; set; }
        [DataMember]
        public bool IncludeInActive { get; set; }
        [DataMember]
        public List<string> PurposeCodeId { get; set; }
    }
}
