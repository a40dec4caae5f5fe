/*
 * Pairs an ATCCode string with an ACCID string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts.V2
{
    [DataContract]
    public class AtcCodeDetail
    {
        [DataMember]
        public string ATCCode { get; set; }
        [DataMember]
        public string ACCID { get; set; }
    }
}
