/*
 * Records one backup run for both the Shipsure and replication databases. Each database gets a
 * file name, a size in MB and a created flag, and the run also carries an overall status, a
 * failure reason and its creator.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class DatabaseBackupHistoryDetail
    {
        [DataMember]
        public int BackupNumber { get; set; }
        [DataMember]
        public DateTime? BackupCreatedOn { get; set; }
        [DataMember]
        public string ShipsureBackupFileName { get; set; }
        [DataMember]
        public decimal? ShipsureBackupSizeMB { get; set; }
        /// <summary>
        /// These bool? flags have three states, so a null flag is distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsShipsureBackupCreated { get; set; }
        [DataMember]
        public string ReplicationBackupFileName { get; set; }
        [DataMember]
        public decimal? ReplicationBackupSizeMB { get; set; }
        [DataMember]
        public bool? IsReplicationBackupCreated { get; set; }
        [DataMember]
        public string FinalStatus { get; set; }
        [DataMember]
        public string FailedReason { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
    }
}
