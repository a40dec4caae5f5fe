/*
 * Sends a list of GL transaction ids together with one bool, so the same State value goes with
 * every id in GltIds; the list may arrive null or empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class UpdGlTransactionStateReq
    {
        [DataMember]
        public List<string> GltIds { get; set; }
        [DataMember]
        public bool State { get; set; }
    }
}
