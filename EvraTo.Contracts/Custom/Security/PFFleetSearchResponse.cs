/*
 * Wraps PF fleet search hits in the Result list, which stays null unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class PFFleetSearchResponse
    {
        [DataMember]
        public List<PFFleetSearchResult> Result { get; set; }
    }
}
