/*
 * Describes one fleet and serves as the fleet part of SaveOfficeFleetRequest. It carries the fleet
 * identifier, name, type and active flag, plus the owning department, office and user as ids with
 * their display names, and who last changed the fleet and when.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class FleetDetail
    {
        [DataMember]
        public bool IsActive { get; set; }
        /// <summary>
        /// Nullable, unlike FleetSearchRequest.FleetType, so a fleet with no type set serializes as
        /// null.
        /// </summary>
        [DataMember]
        public FleetType? FleetType { get; set; }
        [DataMember]
        public string FleetIdentifier { get; set; }
        [DataMember]
        public string FleetName { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string UserName { get; set; }
    }
}
