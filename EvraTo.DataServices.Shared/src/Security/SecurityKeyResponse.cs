/*
 * Returns a single Permission flag, which is false when the member is absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Security
{
    [DataContract]
    public class SecurityKeyResponse
    {
        [DataMember]
        public bool Permission { get; set; }
    }
}
