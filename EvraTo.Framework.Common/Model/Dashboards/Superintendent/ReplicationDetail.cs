/*
 * Describes the replication state of one vessel as a data contract. It holds vessel, fleet and
 * office names, transport and profile details, a contact email, the last replicated date with
 * overdue days, and the latest package numbers and dates in both directions, vessel to hub and hub
 * to vessel, for data and status packages.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.Superintendent
{
    [DataContract]
    public class ReplicationDetail
    {
        /// <summary>
        /// Nullable here, while the same-named member of MissingReplicationCountData is not, so
        /// mapping one to the other needs a choice for null.
        /// </summary>
        [DataMember]
        public DateTime? LastReplicatedDate { get; set; }
        [DataMember]
        public int OverdueReplicationDays { get; set; }
        [DataMember]
        public string TransportDesc { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public string TechFleetName { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ShortName { get; set; }
        [DataMember]
        public string TransportType { get; set; }
        [DataMember]
        public string TechnicalOffice { get; set; }
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public string ProfileName { get; set; }
        [DataMember]
        public int SiteReplicationId { get; set; }
        /// <summary>
        /// Package numbers are plain ints and read 0 when missing, while their matching dates are
        /// nullable.
        /// </summary>
        [DataMember]
        public int VesselToHubDataPackageNo { get; set; }
        [DataMember]
        public int VesselToHubStatusPackageNo { get; set; }
        [DataMember]
        public int HubToVesselDataPackageNo { get; set; }
        [DataMember]
        public int HubToVesselStatusPackageNo { get; set; }
        [DataMember]
        public int? HubToVesselLogsCountNoProcessed { get; set; }
        [DataMember]
        public int ProfileSize { get; set; }
        [DataMember]
        public DateTime? VesselToHubDataPackageDate { get; set; }
        [DataMember]
        public DateTime? VesselToHubStatusPackageDate { get; set; }
        [DataMember]
        public DateTime? HubToVesselDataPackageDate { get; set; }
        [DataMember]
        public DateTime? HubToVesselStatusPackageDate { get; set; }
    }
}
