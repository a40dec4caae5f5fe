/*
 * Request for billing lines by a list of HBI ids within one company; the list may be null, empty
 * or hold duplicates.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBBillingLinesByHBIIdReq
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public List<string> HBI_ID { get; set; }
    }
}
