/*
 * Subscription contract holding only the DmId identifier.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DocumentManager
{
    [DataContract]
    public class DocManSubscription
    {
        [DataMember]
        public string DmId { get; set; }
    }
}
