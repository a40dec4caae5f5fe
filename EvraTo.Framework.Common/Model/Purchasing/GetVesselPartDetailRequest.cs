/*
 * Request contract that carries one vessel part id as a string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class GetVesselPartDetailRequest
    {
        [DataMember]
        public string VesselPartId { get; set; }
    }
}
