/*
 * Filters a fleet search by name, fleet type and an active flag.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class FleetSearchRequest
    {
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public FleetType FleetType { get; set; }
        /// <summary>
        /// Nullable, so a caller can send no active-state value. FleetType is not nullable and
        /// defaults to the enum's zero value.
        /// </summary>
        [DataMember]
        public bool? IsActive { get; set; }
    }
}
