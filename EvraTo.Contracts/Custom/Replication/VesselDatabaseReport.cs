/*
 * Storage figures for two databases as doubles: data file, log file, other and free sizes plus
 * total disk size for each. No unit appears in the names, and nothing here checks that the parts
 * add up to the total.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class VesselDatabaseReport
    {
        [DataMember]
        public double ShipsureDataFileSize { get; set; }
        [DataMember]
        public double ShipsureLogFileSize { get; set; }
        [DataMember]
        public double ShipsureOtherSize { get; set; }
        [DataMember]
        public double ShipsureFreeSize { get; set; }
        [DataMember]
        public double ShipsureDiskTotalSize { get; set; }
        [DataMember]
        public double ReplicationDataFileSize { get; set; }
        [DataMember]
        public double ReplicationLogFileSize { get; set; }
        [DataMember]
        public double ReplicationOtherSize { get; set; }
        [DataMember]
        public double ReplicationFreeSize { get; set; }
        [DataMember]
        public double ReplicationDiskTotalSize { get; set; }
    }
}
