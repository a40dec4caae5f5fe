/*
 * Request for voyage codes of one CoyId, optionally narrowed by voyage code and by nullable start
 * and end dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class VoyageCodeMaintainerRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VoyCode { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
    }
}
