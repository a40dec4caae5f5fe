/*
 * Request carrying the single EinId used to look up auxiliary detail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class GetAuxiliaryDetailByEinIdRequest
    {
        [DataMember]
        public string EinId { get; set; }
    }
}
