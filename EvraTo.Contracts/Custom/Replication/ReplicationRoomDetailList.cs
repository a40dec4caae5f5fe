/*
 * Per-site status row: identity and versions, package counts and numbers, database file sizes,
 * disk space, backup and activity dates, download-manager state, support remarks, reminders and
 * certificate counts. Every date is nullable so null means none recorded, while the non-nullable
 * counts, sizes and flags read as 0 or false when omitted.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationRoomDetailList
    {
        [DataMember]
        public int DisplayIndex { get; set; }
        [DataMember]
        public int SiteId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ShipsureVersion { get; set; }
        [DataMember]
        public int PackageCount { get; set; }
        [DataMember]
        public int RecordCount { get; set; }
        [DataMember]
        public DateTime? LastProcessedDate { get; set; }
        /// <summary>
        /// Decimal in GB by its name; not nullable, so a missing value reads as 0 rather than
        /// unknown.
        /// </summary>
        [DataMember]
        public decimal LowDiscSpaceInGB { get; set; }
        [DataMember]
        public DateTime? LastShipsureBackupDate { get; set; }
        [DataMember]
        public DateTime? LastReplicationBackupDate { get; set; }
        [DataMember]
        public DateTime? AsOfDate { get; set; }
        /// <summary>
        /// These four decimal sizes, in GB by their names, cover the data and log files of two
        /// databases; each is 0 when not sent.
        /// </summary>
        [DataMember]
        public decimal ShipsureDataFileSizeinGB { get; set; }
        [DataMember]
        public decimal ShipsureLogFileSizeinGB { get; set; }
        [DataMember]
        public decimal ReplicationDataFileSizeinGB { get; set; }
        [DataMember]
        public decimal ReplicationLogFileSizeinGB { get; set; }
        [DataMember]
        public DateTime? ActivatedOnDate { get; set; }
        [DataMember]
        public string TransportType { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string OSName { get; set; }
        [DataMember]
        public string OSVersion { get; set; }
        /// <summary>
        /// Last received and last processed package numbers are plain ints, so 0 stands both for
        /// none and for unset.
        /// </summary>
        [DataMember]
        public int LastReceivedPackageNo { get; set; }
        [DataMember]
        public int LastProcessedPackageNo { get; set; }
        [DataMember]
        public DateTime? LastSentDate { get; set; }
        /// <summary>
        /// Set by the sender; nothing here computes it from the received and processed package
        /// numbers.
        /// </summary>
        [DataMember]
        public int PackageDifference { get; set; }
        /// <summary>
        /// DiskSpace and FreeDiskSpace are decimals with no unit in their names, unlike
        /// LowDiscSpaceInGB.
        /// </summary>
        [DataMember]
        public decimal DiskSpace { get; set; }
        [DataMember]
        public decimal FreeDiskSpace { get; set; }
        [DataMember]
        public string VesselServerName { get; set; }
        [DataMember]
        public string DownloadManagerVersion { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public DateTime? LatestVersionInstalledDate { get; set; }
        [DataMember]
        public string ShortName { get; set; }
        [DataMember]
        public DateTime? ClientAppLastStartOrStoppedOn { get; set; }
        /// <summary>
        /// These three flags are non-nullable bools, so an omitted flag reads as false, not
        /// unknown.
        /// </summary>
        [DataMember]
        public bool DownloadManagerApplicationInstalled { get; set; }
        [DataMember]
        public bool DownloadManagerClientAppRunning { get; set; }
        [DataMember]
        public bool EverConnectedToHub { get; set; }
        [DataMember]
        public string TechOfficeName { get; set; }
        /// <summary>
        /// Reminder figures are nullable ints; null means no figure rather than zero.
        /// </summary>
        [DataMember]
        public int? TotalNoOfReminderSent { get; set; }
        [DataMember]
        public int? LastReminderSendDays { get; set; }
        [DataMember]
        public string SupportIssueType { get; set; }
        [DataMember]
        public string SupportRemarks { get; set; }
        [DataMember]
        public DateTime? SupportRemarkAddedOn { get; set; }
        [DataMember]
        public string SupportRemarkAddedBy { get; set; }
        /// <summary>
        /// Nullable here, whereas SupportRemarksSearchResponse carries SupportIssueId as a plain
        /// int.
        /// </summary>
        [DataMember]
        public int? SupportIssueId { get; set; }
        [DataMember]
        public string VMSVersionDetails { get; set; }
        [DataMember]
        public DateTime? VMSVersionInstallDate { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        /// <summary>
        /// Four nullable certificate counts, expired, expiring within 30 or 60 days, and valid;
        /// null means no count was supplied.
        /// </summary>
        [DataMember]
        public int? CertificateExpiredCount { get; set; }
        [DataMember]
        public int? CertificateExpiring30DaysCount { get; set; }
        [DataMember]
        public int? CertificateExpiring60DaysCount { get; set; }
        [DataMember]
        public int? CertificateValidCount { get; set; }
    }
}
