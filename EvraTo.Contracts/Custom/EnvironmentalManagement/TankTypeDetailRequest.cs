/*
 * Requests details for a single tank type, identified by its string id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class TankTypeDetailRequest
    {
        [DataMember]
        public string TankTypeId { get; set; }
    }
}
