/*
 * Request data contract carrying only the CoyId used to look up vessel owners.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesselOwnerRequest
    {
        [DataMember]
        public string CoyId { get; set; }
    }
}
