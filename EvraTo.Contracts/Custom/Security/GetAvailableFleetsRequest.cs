/*
 * Asks for the fleets of one FleetType that are available to the user given by UserIdentfier.
 * FleetType defaults to zero.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class GetAvailableFleetsRequest
    {
        [DataMember]
        public FleetType FleetType { get; set; }
        [DataMember]
        public string UserIdentfier { get; set; }
    }
}
