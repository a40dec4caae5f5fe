/*
 * Returns a vessel name paired with a company identifier as a two-field data contract, and neither
 * field is validated here.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class AssignedVesselResponse
    {

        [DataMember]
        public string VesselName { get; set; }

        [DataMember]
        public string CoyId { get; set; }
    }
}
