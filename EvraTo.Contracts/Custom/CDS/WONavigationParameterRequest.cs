/*
 * Sends the single PwoId for which navigation parameters are looked up.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CDS
{
    [DataContract]
    public class WONavigationParameterRequest
    {
        [DataMember]
        public string PwoId { get; set; }
    }
}
