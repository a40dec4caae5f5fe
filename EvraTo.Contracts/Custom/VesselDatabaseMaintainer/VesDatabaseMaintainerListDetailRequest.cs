/*
 * Request that carries only a free-text search string for listing vessel database maintainer
 * entries.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VesselDatabaseMaintainer
{
    [DataContract]
    public class VesDatabaseMaintainerListDetailRequest
    {
        [DataMember]
        public string SearchText { get; set; }
    }
}
