/*
 * Holds one dated health record for a vessel's databases and servers. It covers file names and
 * sizes for the Shipsure and replication data and log files, free disk, and the last in and out
 * change package numbers. It also holds log and archive row counts, unprocessed record counts,
 * overdue job, work order and purchase order figures, product and operating system versions, last
 * backup dates and document resend packages. Apart from the id and LogDate, every value is
 * nullable or a string.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class DatabaseHealthRecordDetail
    {
        /// <summary>
        /// The record id is a plain int, so it reads as 0 when omitted.
        /// </summary>
        [DataMember]
        public int DataBaseHealthRecordId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselShortName { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// LogDate is not nullable, so it takes default(DateTime) when omitted.
        /// </summary>
        [DataMember]
        public DateTime LogDate { get; set; }
        [DataMember]
        public string ShipsureFileName { get; set; }
        /// <summary>
        /// File sizes are decimal MB, whereas the free disk figures are int MB.
        /// </summary>
        [DataMember]
        public decimal? ShipsureFileSizeInMB { get; set; }
        [DataMember]
        public string ShipsureLogFileName { get; set; }
        [DataMember]
        public decimal? ShipsureLogFileSizeInMB { get; set; }
        [DataMember]
        public int? ShipsureFreeDiscSizeInMB { get; set; }
        [DataMember]
        public string ReplicationFileName { get; set; }
        [DataMember]
        public decimal? ReplicationFileSizeInMB { get; set; }
        [DataMember]
        public string ReplicationLogFileName { get; set; }
        [DataMember]
        public decimal? ReplicationLogFileSizeInMB { get; set; }
        [DataMember]
        public int? ReplicationFreeDiscSizeInMB { get; set; }
        /// <summary>
        /// The last change package numbers for the out and in directions are nullable ints.
        /// </summary>
        [DataMember]
        public int? LastChangeOutPackage { get; set; }
        [DataMember]
        public int? LastChangeInPackage { get; set; }
        [DataMember]
        public int? LogTableRecordCount { get; set; }
        [DataMember]
        public int? ArchiveLogTableRecordCount { get; set; }
        [DataMember]
        public int? NotProcessedRecordsLogOutCount { get; set; }
        /// <summary>
        /// IsPPM is a string rather than a bool, so any check on it must compare text.
        /// </summary>
        [DataMember]
        public string IsPPM { get; set; }
        [DataMember]
        public int? OfficeOverDueJobCount { get; set; }
        [DataMember]
        public int? OnBoardOverdueJobCount { get; set; }
        [DataMember]
        public int? PPMWorkOrderCount { get; set; }
        [DataMember]
        public int? OfficePPMWorkOrderCount { get; set; }
        [DataMember]
        public int? PurchaseOrderCount { get; set; }
        [DataMember]
        public DateTime? LastPurchaseOrderDate { get; set; }
        [DataMember]
        public DateTime? OfficeLastPurchaseOrderDate { get; set; }
        [DataMember]
        public string ServerName { get; set; }
        [DataMember]
        public string ProductVersion { get; set; }
        [DataMember]
        public string WindowsVersion { get; set; }
        [DataMember]
        public string ShipsureVersion { get; set; }
        [DataMember]
        public string ReplicatorVersion { get; set; }
        [DataMember]
        public DateTime? ShipsureLastDBBackupDate { get; set; }
        [DataMember]
        public DateTime? ReplicatorLastDBBackupDate { get; set; }
        [DataMember]
        public int? NotProcessedRecordsLogInCount { get; set; }
        [DataMember]
        public string ReplicationServerName { get; set; }
        [DataMember]
        public string ReplicationWindowsVersion { get; set; }
        [DataMember]
        public string InstalledLocationDrive { get; set; }
        [DataMember]
        public string ShipsureDBStatus { get; set; }
        /// <summary>
        /// The document resend package values are single strings, not collections.
        /// </summary>
        [DataMember]
        public string DocResendReqPendingPackages { get; set; }
        [DataMember]
        public string DocResendReqSentPackages { get; set; }
    }
}
