/*
 * Wraps one ReplicationRoomDetailList entity and exposes each of its fields as a bindable
 * property, so a view can show and edit one row of replication room detail. Each getter reads
 * straight from Entity and, when no entity is wrapped, returns the type's default: 0, false or
 * null. Each setter does nothing while Entity is null. Otherwise it writes the value and calls
 * AddConditionalIsDirty only when the value differs under object Equals, then raises a change
 * notification for that one property whether or not anything changed. The properties keep no
 * copies, so the wrapper and every other holder of the same entity see the same values.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Entity, AddConditionalIsDirty and RaisePropertyChanged come from
    /// BaseEntityWrapper&lt;ReplicationRoomDetailList&gt;. The class declares no constructor, so
    /// attaching an entity is left entirely to the base type.
    /// </summary>
    public class ReplicationRoomDetailListViewModel : BaseEntityWrapper<ReplicationRoomDetailList>
    {
        private bool _isSelected;
        /// <summary>
        /// Display order value; with no entity it reads as 0, which a caller cannot tell apart from
        /// an entity whose index really is 0.
        /// </summary>
        public int DisplayIndex
        {
            get => Entity != null ? Entity.DisplayIndex : 0;
            set
            {
                // The null guard turns a set before any entity is attached into a silent no-op:
                // the value is lost, nothing is marked dirty and no notification is raised.
                if (Entity != null)
                {
                    // Equals(object, object) boxes both ints and compares their values, so setting
                    // 4 over a stored 4 skips both the write and the dirty mark.
                    if (!Equals(Entity.DisplayIndex, value))
                    {
                        Entity.DisplayIndex = value;
                        // Reached only on a real change, so assigning the current value again
                        // never marks the row dirty through this setter.
                        AddConditionalIsDirty();
                    }
                    // Sits outside the inequality check, so bound controls are told to refresh
                    // even when the set left the value unchanged.
                    RaisePropertyChanged(() => DisplayIndex);
                }
            }
        }

        /// <summary>
        /// Plain int passthrough; a missing entity and a stored SiteId of 0 read the same.
        /// </summary>
        public int SiteId
        {
            get => Entity != null ? Entity.SiteId : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SiteId, value))
                    {
                        Entity.SiteId = value;
                        AddConditionalIsDirty();
                    }
                    // The lambda form lets the compiler check the property name, so renaming
                    // SiteId keeps this notification pointing at the right property.
                    RaisePropertyChanged(() => SiteId);
                }
            }
        }

        /// <summary>
        /// With no entity the getter returns null, the same result as an entity whose VesselId is
        /// null.
        /// </summary>
        public string VesselId
        {
            get => Entity != null ? Entity.VesselId : null;
            set
            {
                if (Entity != null)
                {
                    // String Equals compares content ordinally and case-sensitively, so changing
                    // "ab" to "AB" counts as an edit and marks the row dirty; null and the empty
                    // string are also treated as different values.
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// No trimming or validation happens on the way in; whatever string is assigned is stored
        /// as given.
        /// </summary>
        public string VesselName
        {
            get => Entity != null ? Entity.VesselName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// Stored as free text. Because the comparison is exact, two version strings that differ
        /// only in case or spacing are treated as a change.
        /// </summary>
        public string ShipsureVersion
        {
            get => Entity != null ? Entity.ShipsureVersion : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipsureVersion, value))
                    {
                        Entity.ShipsureVersion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureVersion);
                }
            }
        }

        /// <summary>
        /// PackageCount and RecordCount are set independently; neither setter reads or adjusts the
        /// other.
        /// </summary>
        public int PackageCount
        {
            get => Entity != null ? Entity.PackageCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackageCount, value))
                    {
                        Entity.PackageCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageCount);
                }
            }
        }

        /// <summary>
        /// Row count passthrough; no range check, so negative values are stored as given.
        /// </summary>
        public int RecordCount
        {
            get => Entity != null ? Entity.RecordCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecordCount, value))
                    {
                        Entity.RecordCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecordCount);
                }
            }
        }

        /// <summary>
        /// Nullable date; with no entity, or with no value in the entity, the getter returns null.
        /// </summary>
        public DateTime? LastProcessedDate
        {
            get => Entity != null ? Entity.LastProcessedDate : null;
            set
            {
                if (Entity != null)
                {
                    // A DateTime? with no value boxes to null, so null over null is equal and
                    // skipped. Two dates with the same ticks but a different Kind also compare
                    // equal, so changing only the Kind is not written.
                    if (!Equals(Entity.LastProcessedDate, value))
                    {
                        Entity.LastProcessedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastProcessedDate);
                }
            }
        }

        /// <summary>
        /// Decimal passthrough that reads as 0 with no entity, the same as a stored 0.
        /// </summary>
        public decimal LowDiscSpaceInGB
        {
            get => Entity != null ? Entity.LowDiscSpaceInGB : 0;
            set
            {
                if (Entity != null)
                {
                    // Decimal equality compares numeric value, not scale: assigning 2.00m over a
                    // stored 2.0m is not a change, so the stored value keeps its old scale and the
                    // row stays clean.
                    if (!Equals(Entity.LowDiscSpaceInGB, value))
                    {
                        Entity.LowDiscSpaceInGB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LowDiscSpaceInGB);
                }
            }
        }

        /// <summary>
        /// Independent of LastReplicationBackupDate; neither setter checks the order of the two
        /// dates.
        /// </summary>
        public DateTime? LastShipsureBackupDate
        {
            get => Entity != null ? Entity.LastShipsureBackupDate : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastShipsureBackupDate, value))
                    {
                        Entity.LastShipsureBackupDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastShipsureBackupDate);
                }
            }
        }

        /// <summary>
        /// Same nullable-date handling as the other date properties: null over null is not a
        /// change.
        /// </summary>
        public DateTime? LastReplicationBackupDate
        {
            get => Entity != null ? Entity.LastReplicationBackupDate : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastReplicationBackupDate, value))
                    {
                        Entity.LastReplicationBackupDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastReplicationBackupDate);
                }
            }
        }

        /// <summary>
        /// Only this property is notified when AsOfDate changes; no other property here is raised
        /// with it.
        /// </summary>
        public DateTime? AsOfDate
        {
            get => Entity != null ? Entity.AsOfDate : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AsOfDate, value))
                    {
                        Entity.AsOfDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AsOfDate);
                }
            }
        }

        /// <summary>
        /// Data and log sizes for each database are separate fields. No total is derived here, so a
        /// sum shown elsewhere must be recomputed after any of the four changes.
        /// </summary>
        public decimal ShipsureDataFileSizeinGB
        {
            get => Entity != null ? Entity.ShipsureDataFileSizeinGB : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipsureDataFileSizeinGB, value))
                    {
                        Entity.ShipsureDataFileSizeinGB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureDataFileSizeinGB);
                }
            }
        }

        /// <summary>
        /// The log file size is written independently of the data file size; no validation ties the
        /// two.
        /// </summary>
        public decimal ShipsureLogFileSizeinGB
        {
            get => Entity != null ? Entity.ShipsureLogFileSizeinGB : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipsureLogFileSizeinGB, value))
                    {
                        Entity.ShipsureLogFileSizeinGB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureLogFileSizeinGB);
                }
            }
        }

        /// <summary>
        /// Same decimal value-equality rule as the other sizes: 5m and 5.000m count as the same
        /// value.
        /// </summary>
        public decimal ReplicationDataFileSizeinGB
        {
            get => Entity != null ? Entity.ReplicationDataFileSizeinGB : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicationDataFileSizeinGB, value))
                    {
                        Entity.ReplicationDataFileSizeinGB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationDataFileSizeinGB);
                }
            }
        }

        /// <summary>
        /// With no entity the getter returns 0, the same as a stored size of 0.
        /// </summary>
        public decimal ReplicationLogFileSizeinGB
        {
            get => Entity != null ? Entity.ReplicationLogFileSizeinGB : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicationLogFileSizeinGB, value))
                    {
                        Entity.ReplicationLogFileSizeinGB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationLogFileSizeinGB);
                }
            }
        }

        /// <summary>
        /// Nullable date; assigning null over a stored date is a change and marks the row dirty.
        /// </summary>
        public DateTime? ActivatedOnDate
        {
            get => Entity != null ? Entity.ActivatedOnDate : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActivatedOnDate, value))
                    {
                        Entity.ActivatedOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActivatedOnDate);
                }
            }
        }

        /// <summary>
        /// Free-text value; the setter does not check it against any fixed list of transport types.
        /// </summary>
        public string TransportType
        {
            get => Entity != null ? Entity.TransportType : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransportType, value))
                    {
                        Entity.TransportType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransportType);
                }
            }
        }

        /// <summary>
        /// Setting an empty string over a null remark counts as a change, because null and "" are
        /// not equal under Equals.
        /// </summary>
        public string Remarks
        {
            get => Entity != null ? Entity.Remarks : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// OSName and OSVersion are separate strings, and neither setter touches the other.
        /// </summary>
        public string OSName
        {
            get => Entity != null ? Entity.OSName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OSName, value))
                    {
                        Entity.OSName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OSName);
                }
            }
        }

        /// <summary>
        /// Exact string comparison applies, so a version string that differs only in letter case is
        /// stored and marks the row dirty.
        /// </summary>
        public string OSVersion
        {
            get => Entity != null ? Entity.OSVersion : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OSVersion, value))
                    {
                        Entity.OSVersion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OSVersion);
                }
            }
        }

        /// <summary>
        /// Nothing here keeps LastReceivedPackageNo at least as large as LastProcessedPackageNo;
        /// either can be set to any int.
        /// </summary>
        public int LastReceivedPackageNo
        {
            get => Entity != null ? Entity.LastReceivedPackageNo : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastReceivedPackageNo, value))
                    {
                        Entity.LastReceivedPackageNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastReceivedPackageNo);
                }
            }
        }

        /// <summary>
        /// Changing this does not update PackageDifference or raise a notification for it, because
        /// that value is stored rather than computed.
        /// </summary>
        public int LastProcessedPackageNo
        {
            get => Entity != null ? Entity.LastProcessedPackageNo : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastProcessedPackageNo, value))
                    {
                        Entity.LastProcessedPackageNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastProcessedPackageNo);
                }
            }
        }

        /// <summary>
        /// Same nullable-date rule: clearing the date to null over a set value is a change.
        /// </summary>
        public DateTime? LastSentDate
        {
            get => Entity != null ? Entity.LastSentDate : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastSentDate, value))
                    {
                        Entity.LastSentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastSentDate);
                }
            }
        }

        /// <summary>
        /// Stored value, not derived: if received is 120 and processed is 100 but this holds 5, it
        /// still reads 5 until it is set explicitly.
        /// </summary>
        public int PackageDifference
        {
            get => Entity != null ? Entity.PackageDifference : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackageDifference, value))
                    {
                        Entity.PackageDifference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageDifference);
                }
            }
        }

        /// <summary>
        /// DiskSpace and FreeDiskSpace are independent; nothing keeps free space at or below total
        /// disk space.
        /// </summary>
        public decimal DiskSpace
        {
            get => Entity != null ? Entity.DiskSpace : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DiskSpace, value))
                    {
                        Entity.DiskSpace = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DiskSpace);
                }
            }
        }

        /// <summary>
        /// Reads as 0 with no entity, so a view cannot tell a missing entity from a disk with no
        /// free space.
        /// </summary>
        public decimal FreeDiskSpace
        {
            get => Entity != null ? Entity.FreeDiskSpace : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FreeDiskSpace, value))
                    {
                        Entity.FreeDiskSpace = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FreeDiskSpace);
                }
            }
        }

        /// <summary>
        /// String passthrough with no entity returning null.
        /// </summary>
        public string VesselServerName
        {
            get => Entity != null ? Entity.VesselServerName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselServerName, value))
                    {
                        Entity.VesselServerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselServerName);
                }
            }
        }

        /// <summary>
        /// Stored as given; exact comparison means any textual difference counts as a change.
        /// </summary>
        public string DownloadManagerVersion
        {
            get => Entity != null ? Entity.DownloadManagerVersion : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DownloadManagerVersion, value))
                    {
                        Entity.DownloadManagerVersion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DownloadManagerVersion);
                }
            }
        }

        /// <summary>
        /// Null with no entity, the same as an entity with no client name.
        /// </summary>
        public string ClientName
        {
            get => Entity != null ? Entity.ClientName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientName, value))
                    {
                        Entity.ClientName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientName);
                }
            }
        }

        /// <summary>
        /// Nullable install date; the setter does not compare it with the other version dates here.
        /// </summary>
        public DateTime? LatestVersionInstalledDate
        {
            get => Entity != null ? Entity.LatestVersionInstalledDate : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LatestVersionInstalledDate, value))
                    {
                        Entity.LatestVersionInstalledDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LatestVersionInstalledDate);
                }
            }
        }

        /// <summary>
        /// Compared ordinally and case-sensitively like the other strings.
        /// </summary>
        public string ShortName
        {
            get => Entity != null ? Entity.ShortName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShortName, value))
                    {
                        Entity.ShortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShortName);
                }
            }
        }

        /// <summary>
        /// One date holds whichever of start or stop happened last; nothing here records which one
        /// it was.
        /// </summary>
        public DateTime? ClientAppLastStartOrStoppedOn
        {
            get => Entity != null ? Entity.ClientAppLastStartOrStoppedOn : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientAppLastStartOrStoppedOn, value))
                    {
                        Entity.ClientAppLastStartOrStoppedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientAppLastStartOrStoppedOn);
                }
            }
        }

        /// <summary>
        /// A bool getter returns false with no entity, so "not installed" and "no entity" read the
        /// same.
        /// </summary>
        public bool DownloadManagerApplicationInstalled
        {
            get => Entity != null ? Entity.DownloadManagerApplicationInstalled : false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DownloadManagerApplicationInstalled, value))
                    {
                        Entity.DownloadManagerApplicationInstalled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DownloadManagerApplicationInstalled);
                }
            }
        }

        /// <summary>
        /// Stored independently of DownloadManagerApplicationInstalled; nothing stops running being
        /// true while installed is false.
        /// </summary>
        public bool DownloadManagerClientAppRunning
        {
            get => Entity != null ? Entity.DownloadManagerClientAppRunning : false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DownloadManagerClientAppRunning, value))
                    {
                        Entity.DownloadManagerClientAppRunning = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DownloadManagerClientAppRunning);
                }
            }
        }

        /// <summary>
        /// Boxed bool comparison: setting true over true changes nothing but still raises the
        /// notification.
        /// </summary>
        public bool EverConnectedToHub
        {
            get => Entity != null ? Entity.EverConnectedToHub : false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EverConnectedToHub, value))
                    {
                        Entity.EverConnectedToHub = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EverConnectedToHub);
                }
            }
        }

        /// <summary>
        /// String passthrough; null when there is no entity.
        /// </summary>
        public string TechOfficeName
        {
            get => Entity != null ? Entity.TechOfficeName : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechOfficeName, value))
                    {
                        Entity.TechOfficeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechOfficeName);
                }
            }
        }

        /// <summary>
        /// Nullable count: null means no value, and 0 is a distinct value, so setting 0 over null
        /// marks the row dirty.
        /// </summary>
        public int? TotalNoOfReminderSent
        {
            get => Entity != null ? Entity.TotalNoOfReminderSent : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalNoOfReminderSent, value))
                    {
                        Entity.TotalNoOfReminderSent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalNoOfReminderSent);
                }
            }
        }

        /// <summary>
        /// Nullable day count; with no entity it reads null rather than 0, unlike the non-nullable
        /// ints above.
        /// </summary>
        public int? LastReminderSendDays
        {
            get => Entity != null ? Entity.LastReminderSendDays : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastReminderSendDays, value))
                    {
                        Entity.LastReminderSendDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastReminderSendDays);
                }
            }
        }

        /// <summary>
        /// Free-text issue type with no link to SupportIssueId; either can be set alone.
        /// </summary>
        public string SupportIssueType
        {
            get => Entity != null ? Entity.SupportIssueType : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupportIssueType, value))
                    {
                        Entity.SupportIssueType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportIssueType);
                }
            }
        }

        /// <summary>
        /// Changing the remark does not stamp SupportRemarkAddedOn or SupportRemarkAddedBy; callers
        /// must set those separately.
        /// </summary>
        public string SupportRemarks
        {
            get => Entity != null ? Entity.SupportRemarks : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupportRemarks, value))
                    {
                        Entity.SupportRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportRemarks);
                }
            }
        }

        /// <summary>
        /// Nullable date written only when the setter is called; nothing here fills it in when a
        /// remark changes.
        /// </summary>
        public DateTime? SupportRemarkAddedOn
        {
            get => Entity != null ? Entity.SupportRemarkAddedOn : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupportRemarkAddedOn, value))
                    {
                        Entity.SupportRemarkAddedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportRemarkAddedOn);
                }
            }
        }

        /// <summary>
        /// Stored as given; the setter does not fill it in from any current user.
        /// </summary>
        public string SupportRemarkAddedBy
        {
            get => Entity != null ? Entity.SupportRemarkAddedBy : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupportRemarkAddedBy, value))
                    {
                        Entity.SupportRemarkAddedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportRemarkAddedBy);
                }
            }
        }

        /// <summary>
        /// Nullable id, so "no issue" is null rather than 0, and setting 0 over null counts as a
        /// change.
        /// </summary>
        public int? SupportIssueId
        {
            get => Entity != null ? Entity.SupportIssueId : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupportIssueId, value))
                    {
                        Entity.SupportIssueId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupportIssueId);
                }
            }
        }

        /// <summary>
        /// VMSVersionDetails and VMSVersionInstallDate are set separately; changing the version
        /// text leaves the date as it was.
        /// </summary>
        public string VMSVersionDetails
        {
            get => Entity != null ? Entity.VMSVersionDetails : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VMSVersionDetails, value))
                    {
                        Entity.VMSVersionDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VMSVersionDetails);
                }
            }
        }

        /// <summary>
        /// Nullable date; null over null is skipped as equal.
        /// </summary>
        public DateTime? VMSVersionInstallDate
        {
            get => Entity != null ? Entity.VMSVersionInstallDate : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VMSVersionInstallDate, value))
                    {
                        Entity.VMSVersionInstallDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VMSVersionInstallDate);
                }
            }
        }

        /// <summary>
        /// String passthrough with exact comparison.
        /// </summary>
        public string VesselType
        {
            get => Entity != null ? Entity.VesselType : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselType, value))
                    {
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }

        /// <summary>
        /// The four certificate counts are separate nullable ints; no sum across them is checked or
        /// derived.
        /// </summary>
        public int? CertificateExpiredCount
        {
            get => Entity != null ? Entity.CertificateExpiredCount : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertificateExpiredCount, value))
                    {
                        Entity.CertificateExpiredCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateExpiredCount);
                }
            }
        }

        /// <summary>
        /// Null and 0 are distinct here: a missing count reads null, not 0.
        /// </summary>
        public int? CertificateExpiring30DaysCount
        {
            get => Entity != null ? Entity.CertificateExpiring30DaysCount : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertificateExpiring30DaysCount, value))
                    {
                        Entity.CertificateExpiring30DaysCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateExpiring30DaysCount);
                }
            }
        }

        /// <summary>
        /// Nothing keeps the 60-day count at or above the 30-day count; each is stored as given.
        /// </summary>
        public int? CertificateExpiring60DaysCount
        {
            get => Entity != null ? Entity.CertificateExpiring60DaysCount : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertificateExpiring60DaysCount, value))
                    {
                        Entity.CertificateExpiring60DaysCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateExpiring60DaysCount);
                }
            }
        }

        /// <summary>
        /// Last of the certificate counts; like the others, only its own property name is raised on
        /// set.
        /// </summary>
        public int? CertificateValidCount
        {
            get => Entity != null ? Entity.CertificateValidCount : null;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertificateValidCount, value))
                    {
                        Entity.CertificateValidCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateValidCount);
                }
            }
        }
    }
}
