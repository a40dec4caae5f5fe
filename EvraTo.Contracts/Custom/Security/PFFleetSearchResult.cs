/*
 * Holds one fleet search hit: identifier, name, active flag and last updater. UpdatedOn is
 * nullable, so a fleet with no update time can report null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class PFFleetSearchResult
    {
        [DataMember]
        public string FleetIdentifier { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
    }
}
