/*
 * Asks for a customer group account mapping by its GcmId and GchId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetCustGroupAccMappingRequest
    {
        [DataMember]
        public string GcmId { get; set; }
        [DataMember]
        public string GchId { get; set; }
    }
}
