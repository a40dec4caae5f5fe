/*
 * One package-tracker row keyed by a non-nullable long PackageTrackerId; the package number, date
 * and run id are nullable, so null means the source supplied no value, and the vessel fields are
 * plain strings.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class PackageTrackerDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ShortName { get; set; }
        [DataMember]
        public int? PackageNumber { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int? RunId { get; set; }
        [DataMember]
        public long PackageTrackerId { get; set; }
    }
}
