/*
 * Filters seafarer recoveries by a list of company ids and an optional date range, with
 * IsFetchConsumed reading as false when missing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SeafarerRecoveriesSearchRequest
    {
        [DataMember]
        public List<string> CoyIds { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public bool IsFetchConsumed { get; set; }
    }
}
