/*
 * Gathers one site's monitoring snapshot as a data contract. It holds conflict and event-log
 * counts, the last hub data, status and document package numbers and dates in each direction, and
 * the vessel's own last package numbers. It also carries counts of packages not processed or
 * missing, disk and database sizes, backup dates, overdue job counts, and threshold-style values
 * such as DiskSpaceLessThanInGB. No DataMember name is given, so each property is serialized under
 * its own name and renaming one changes the wire name. Counts and dates that may be unknown are
 * nullable, while sizes, thresholds and flags are plain values that default to 0 or false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ControlRoomDetail
    {
        [DataMember]
        public int ConflictsCount { get; set; }
        [DataMember]
        public int EventLogsCount { get; set; }
        /// <summary>
        /// Hub package figures come in number and date pairs for each package kind and direction.
        /// All of them are nullable, so a number may be present while its date is null.
        /// </summary>
        [DataMember]
        public DateTime? HUBDataPackageDateIn { get; set; }
        [DataMember]
        public DateTime? HUBDataPackageDateOut { get; set; }
        [DataMember]
        public int? HUBDataPackageNoIn { get; set; }
        [DataMember]
        public int? HUBDataPackageNoOut { get; set; }
        [DataMember]
        public DateTime? HUBStatusPackageDateIn { get; set; }
        [DataMember]
        public DateTime? HUBStatusPackageDateOut { get; set; }
        [DataMember]
        public int? HUBStatusPackageNoIn { get; set; }
        [DataMember]
        public int? HUBStatusPackageNoOut { get; set; }
        /// <summary>
        /// IsVesselLive and IsSiteActive are plain bools, so an omitted flag reads as false.
        /// </summary>
        [DataMember]
        public bool IsVesselLive { get; set; }
        [DataMember]
        public int LimitSize { get; set; }
        [DataMember]
        public string ShortName { get; set; }
        [DataMember]
        public int SiteId { get; set; }
        [DataMember]
        public string TechnicalOffice { get; set; }
        [DataMember]
        public string TransportType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselProfileName { get; set; }
        [DataMember]
        public string SiteEmailAddress { get; set; }
        [DataMember]
        public string ShipsureVersionNumber { get; set; }
        /// <summary>
        /// The size and space values here are double, while the GB file-size fields further down
        /// are decimal. Moving a value between them needs an explicit cast in C#.
        /// </summary>
        [DataMember]
        public double ShipsureDatabaseSize { get; set; }
        [DataMember]
        public double ReplicationDatabaseSize { get; set; }
        [DataMember]
        public double FreeSpace { get; set; }
        [DataMember]
        public double OtherFileSize { get; set; }
        [DataMember]
        public double TotaDiskSpace { get; set; }
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
        /// <summary>
        /// The not-processed and missing package counts are nullable, so an unknown count stays
        /// distinct from 0.
        /// </summary>
        [DataMember]
        public int? NoOfDataPackageNotProcessed { get; set; }
        [DataMember]
        public int? NoOfStatusPackageNotProcessed { get; set; }
        [DataMember]
        public int? NoOfDataPackageMissing { get; set; }
        [DataMember]
        public int? NoOfStatusPackageMissing { get; set; }
        [DataMember]
        public bool IsSiteActive { get; set; }
        [DataMember]
        public DateTime? ShipsureLastBackupDate { get; set; }
        [DataMember]
        public DateTime? ReplicationLastBackupDate { get; set; }
        [DataMember]
        public int? OnboardOverdueJobs { get; set; }
        [DataMember]
        public int? OfficeOverdueJobs { get; set; }
        [DataMember]
        public DateTime? LastMeterReading { get; set; }
        [DataMember]
        public DateTime? LastPurchorderDate { get; set; }
        [DataMember]
        public DateTime? SiteActivatedOnDate { get; set; }
        /// <summary>
        /// The threshold-style values pair decimal GB amounts with int day counts.
        /// </summary>
        [DataMember]
        public decimal DiskSpaceLessThanInGB { get; set; }
        [DataMember]
        public int PackageDiscrepancyStartFromDays { get; set; }
        [DataMember]
        public int DBBackupNotTakenFromDays { get; set; }
        [DataMember]
        public decimal DatabaseSizeMoreThanInGB { get; set; }
        [DataMember]
        public string VesselServerName { get; set; }
        /// <summary>
        /// The vessel's last in and received numbers for data and status packages are plain ints
        /// that read as 0 when omitted. The document pair below is nullable instead.
        /// </summary>
        [DataMember]
        public int VesselLastDataPackageInNo { get; set; }
        [DataMember]
        public int VesselLastDataPackageRecNo { get; set; }
        [DataMember]
        public int VesselLastStatusPackageInNo { get; set; }
        [DataMember]
        public int VesselLastStatusPackageRecNo { get; set; }
        [DataMember]
        public decimal ShipsureDataFileSizeGB { get; set; }
        [DataMember]
        public decimal ShipsureLogFileSizeGB { get; set; }
        [DataMember]
        public decimal ReplDataFileSizeGB { get; set; }
        [DataMember]
        public decimal ReplLogFileSizeGB { get; set; }
        [DataMember]
        public DateTime? ActivatedOn { get; set; }
        /// <summary>
        /// The document package values follow the same number and date pairing as the data and
        /// status ones.
        /// </summary>
        [DataMember]
        public int? HUBDocumentPackageNoOut { get; set; }
        [DataMember]
        public DateTime? HUBDocumentPackageDateOut { get; set; }
        [DataMember]
        public int? HUBDocumentPackageNoIn { get; set; }
        [DataMember]
        public DateTime? HUBDocumentPackageDateIn { get; set; }
        [DataMember]
        public int? NoOfDocumentPackageNotProcessed { get; set; }
        [DataMember]
        public int? NoOfDocumentPackageMissing { get; set; }
        [DataMember]
        public int? VesselLastDocumentPackageInNo { get; set; }
        [DataMember]
        public int? VesselLastDocumentPackageRecNo { get; set; }
        [DataMember]
        public DateTime? LatestVersionUpgradeDate { get; set; }
    }
}
