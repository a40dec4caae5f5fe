/*
 * Wraps one ControlRoomDetail entity as a bindable row for a control room view. It exposes the
 * entity's fields through pass-through properties and adds warnings, flags and counts that are
 * worked out again from those fields and the current clock on every read. Each entity setter
 * writes through to the entity, calls AddConditionalIsDirty only on a real change, and announces
 * only its own name, so derived members such as the warnings are not announced when their inputs
 * change. The three-argument constructor builds twelve package request tiles and a two-slice disk
 * chart from the entity once, and later entity changes do not rebuild them. ResetArrowFlag needs
 * those tiles to exist, and Cleanup releases the tiles, the selected row's package list and the
 * chart before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase.DatabaseReplication;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Contracts.Custom.Replication;
using System.ComponentModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ControlRoomDetailViewModel : BaseEntityWrapper<ControlRoomDetail>
    {
        // Properties
        public int SiteId
        {
            // When there is no entity, each getter returns its type's default: 0, null or false.
            get
            {
                // The stored SiteId is returned unchanged. The three-argument constructor copies
                // this value into every tile request, so a later change here does not reach those
                // requests.
                return this.Entity != null ? this.Entity.SiteId : 0;
            }
            // Every setter follows the same pattern. With no entity the value is dropped and no
            // notification is raised. The dirty mark is added only when the value actually
            // changes. The property-changed event is raised even when the value is unchanged. The
            // setters below follow this same rule.
            set
            {
                if (this.Entity != null)
                {
                    // Both ints are boxed and compared by value. For example, writing 42 over a
                    // stored 42 leaves the entity untouched and skips the dirty call.
                    if (!object.Equals(this.Entity.SiteId, value))
                    {
                        this.Entity.SiteId = value;
                        // This runs only on the change branch, after the new value is already in
                        // the entity.
                        base.AddConditionalIsDirty();
                    }
                    // The lambda names this property, so listeners hear SiteId and nothing else,
                    // even if another member is derived from it.
                    RaisePropertyChanged(() => this.SiteId);
                }
            }
        }
        /// <summary>
        /// Nothing in this class reads VesselId, so it is a plain pass-through to the entity.
        /// </summary>
        public string VesselId
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // For strings the boxed comparison is ordinal and case-sensitive. Changing
                    // "abc" to "ABC" counts as a change, while a different string instance holding
                    // the same text does not.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        /// <summary>
        /// This is the same pass-through as VesselId. Null and an empty string are different values
        /// to the check below, so replacing null with "" marks the row dirty.
        /// </summary>
        public string VesselName
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        /// <summary>
        /// The address is stored as given, and no format check is made before it reaches the
        /// entity.
        /// </summary>
        public string SiteEmailAddress
        {
            get
            {
                return this.Entity != null ? this.Entity.SiteEmailAddress : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SiteEmailAddress, value))
                    {
                        this.Entity.SiteEmailAddress = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SiteEmailAddress);
                }
            }
        }
        /// <summary>
        /// The three-argument constructor reads this once to set IsLatestShipsureVersion. Writing a
        /// new version here later leaves that flag as it was.
        /// </summary>
        public string ShipsureVersionNumber
        {
            get
            {
                return this.Entity != null ? this.Entity.ShipsureVersionNumber : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ShipsureVersionNumber, value))
                    {
                        this.Entity.ShipsureVersionNumber = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShipsureVersionNumber);
                }
            }
        }
        /// <summary>
        /// This is a plain pass-through, and nothing else in this class reads ShortName.
        /// </summary>
        public string ShortName
        {
            get
            {
                return this.Entity != null ? this.Entity.ShortName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ShortName, value))
                    {
                        this.Entity.ShortName = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShortName);
                }
            }
        }
        /// <summary>
        /// This is a plain pass-through. No derived member here looks at TransportType.
        /// </summary>
        public string TransportType
        {
            get
            {
                return this.Entity != null ? this.Entity.TransportType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TransportType, value))
                    {
                        this.Entity.TransportType = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TransportType);
                }
            }
        }
        /// <summary>
        /// This is a plain int pass-through. Because 0 is both the no-entity default and a storable
        /// value, a reader cannot tell the two apart from this property alone.
        /// </summary>
        public int LimitSize
        {
            get
            {
                return this.Entity != null ? this.Entity.LimitSize : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LimitSize, value))
                    {
                        this.Entity.LimitSize = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LimitSize);
                }
            }
        }
        /// <summary>
        /// This is a pass-through string, and nothing here reads it.
        /// </summary>
        public string VesselProfileName
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselProfileName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselProfileName, value))
                    {
                        this.Entity.VesselProfileName = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselProfileName);
                }
            }
        }

        /// <summary>
        /// This is a pass-through string. TechnicalOffice feeds no warning or tile.
        /// </summary>
        public string TechnicalOffice
        {
            get
            {
                return this.Entity != null ? this.Entity.TechnicalOffice : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TechnicalOffice, value))
                    {
                        this.Entity.TechnicalOffice = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TechnicalOffice);
                }
            }
        }
       

        /// <summary>
        /// This is a plain count pass-through, and it reads 0 with no entity as well as when the
        /// count is zero.
        /// </summary>
        public int EventLogsCount
        {
            get
            {
                return this.Entity != null ? this.Entity.EventLogsCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EventLogsCount, value))
                    {
                        this.Entity.EventLogsCount = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EventLogsCount);
                }
            }
        }
        /// <summary>
        /// This follows the same pattern as EventLogsCount, and nothing in this class reads it.
        /// </summary>
        public int ConflictsCount
        {
            get
            {
                return this.Entity != null ? this.Entity.ConflictsCount : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ConflictsCount, value))
                    {
                        this.Entity.ConflictsCount = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ConflictsCount);
                }
            }
        }
        /// <summary>
        /// The three-argument constructor copies this into the HubDataPackageIn tile's
        /// DisplayPackageNumber as it stands, so null stays null there.
        /// </summary>
        public int? HUBDataPackageNoIn
        {
            get
            {
                // The conditional pairs int? with null, which the language types as int?, so a
                // missing entity and a missing number both read as null.
                return this.Entity != null ? this.Entity.HUBDataPackageNoIn : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HUBDataPackageNoIn, value))
                    {
                        this.Entity.HUBDataPackageNoIn = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HUBDataPackageNoIn);
                }
            }
        }
        /// <summary>
        /// ShowPackagesDataNotReceived and PackagesDataNotReceivedDaysCount both read this date.
        /// When it is null, both fall back to SiteActivatedOnDate.
        /// </summary>
        public DateTime? HUBDataPackageDateIn
        {
            get
            {
                return this.Entity != null ? this.Entity.HUBDataPackageDateIn : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed DateTime values compare by ticks only. The same instant with a
                    // different DateTimeKind counts as unchanged, and the stored Kind stays as it
                    // was.
                    if (!object.Equals(this.Entity.HUBDataPackageDateIn, value))
                    {
                        this.Entity.HUBDataPackageDateIn = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HUBDataPackageDateIn);
                }
            }
        }
        /// <summary>
        /// The three-argument constructor copies this into the HubStatusPackageIn tile's
        /// DisplayPackageNumber.
        /// </summary>
        public int? HUBStatusPackageNoIn
        {
            get
            {
                return this.Entity != null ? this.Entity.HUBStatusPackageNoIn : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HUBStatusPackageNoIn, value))
                    {
                        this.Entity.HUBStatusPackageNoIn = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HUBStatusPackageNoIn);
                }
            }
        }
        /// <summary>
        /// ShowPackagesStatusNotReceived and PackagesStatusNotReceivedDaysCount both read this
        /// date.
        /// </summary>
        public DateTime? HUBStatusPackageDateIn
        {
            get
            {
                return this.Entity != null ? this.Entity.HUBStatusPackageDateIn : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HUBStatusPackageDateIn, value))
                    {
                        this.Entity.HUBStatusPackageDateIn = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HUBStatusPackageDateIn);
                }
            }
        }
        /// <summary>
        /// The three-argument constructor copies this into the HubDataPackageOut tile.
        /// </summary>
        public int? HUBDataPackageNoOut
        {
            get
            {
                return this.Entity != null ? this.Entity.HUBDataPackageNoOut : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HUBDataPackageNoOut, value))
                    {
                        this.Entity.HUBDataPackageNoOut = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HUBDataPackageNoOut);
                }
            }
        }
        /// <summary>
        /// ShowPackagesDataNotSent and PackagesDataNotSentDaysCount both read this date, with the
        /// SiteActivatedOnDate fallback when it is null.
        /// </summary>
        public DateTime? HUBDataPackageDateOut
        {
            get
            {
                return this.Entity != null ? this.Entity.HUBDataPackageDateOut : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HUBDataPackageDateOut, value))
                    {
                        this.Entity.HUBDataPackageDateOut = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HUBDataPackageDateOut);
                }
            }
        }
        /// <summary>
        /// The three-argument constructor copies this into the HubStatusPackageOut tile.
        /// </summary>
        public int? HUBStatusPackageNoOut
        {
            get
            {
                return this.Entity != null ? this.Entity.HUBStatusPackageNoOut : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HUBStatusPackageNoOut, value))
                    {
                        this.Entity.HUBStatusPackageNoOut = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HUBStatusPackageNoOut);
                }
            }
        }
        /// <summary>
        /// ShowPackagesStatusNotSent and PackagesStatusNotSentDaysCount both read this date.
        /// </summary>
        public DateTime? HUBStatusPackageDateOut
        {
            get
            {
                return this.Entity != null ? this.Entity.HUBStatusPackageDateOut : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HUBStatusPackageDateOut, value))
                    {
                        this.Entity.HUBStatusPackageDateOut = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HUBStatusPackageDateOut);
                }
            }
        }
        /// <summary>
        /// Nothing here reads this value. The Shipsure size warning adds the data and log file
        /// sizes instead.
        /// </summary>
        public double ShipsureDatabaseSize
        {
            get
            {
                return this.Entity != null ? this.Entity.ShipsureDatabaseSize : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ShipsureDatabaseSize, value))
                    {
                        this.Entity.ShipsureDatabaseSize = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShipsureDatabaseSize);
                }
            }
        }
        /// <summary>
        /// Nothing here reads this value either. The replication size warning uses
        /// ReplDataFileSizeGB plus ReplLogFileSizeGB.
        /// </summary>
        public double ReplicationDatabaseSize
        {
            get
            {
                return this.Entity != null ? this.Entity.ReplicationDatabaseSize : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReplicationDatabaseSize, value))
                    {
                        this.Entity.ReplicationDatabaseSize = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReplicationDatabaseSize);
                }
            }
        }
        /// <summary>
        /// IsLowShipsureFreeSpace, DiskFreeSpacePercentage and the chart built at construction all
        /// read FreeSpace. The chart keeps the value it saw then.
        /// </summary>
        public double FreeSpace
        {
            get
            {
                return this.Entity != null ? this.Entity.FreeSpace : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    // For doubles the boxed comparison treats NaN as equal to NaN, so writing NaN
                    // over NaN is not a change and no dirty call is made.
                    if (!object.Equals(this.Entity.FreeSpace, value))
                    {
                        this.Entity.FreeSpace = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FreeSpace);
                }
            }
        }
        /// <summary>
        /// Only the sign of this value matters in this class. IsLowShipsureFreeSpace needs it above
        /// zero before it compares free space at all.
        /// </summary>
        public double OtherFileSize
        {
            get
            {
                return this.Entity != null ? this.Entity.OtherFileSize : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OtherFileSize, value))
                    {
                        this.Entity.OtherFileSize = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OtherFileSize);
                }
            }
        }
        /// <summary>
        /// This is the divisor for DiskFreeSpacePercentage and the whole from which the chart's
        /// used slice is taken. At zero or below, the percentage is 0.
        /// </summary>
        public double TotaDiskSpace
        {
            get
            {
                return this.Entity != null ? this.Entity.TotaDiskSpace : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotaDiskSpace, value))
                    {
                        this.Entity.TotaDiskSpace = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotaDiskSpace);
                }
            }
        }
        /// <summary>
        /// This is a pass-through flag, and nothing in this class reads it.
        /// </summary>
        public bool IsVesselLive
        {
            get
            {
                return this.Entity != null ? this.Entity.IsVesselLive : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsVesselLive, value))
                    {
                        this.Entity.IsVesselLive = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsVesselLive);
                }
            }
        }
        /// <summary>
        /// VesselPosition takes its colour from this value. Setting it announces only
        /// IsNextPositionAvailable, so a view bound to VesselPosition is not told to refresh.
        /// </summary>
        public bool IsNextPositionAvailable
        {
            get
            {
                return this.Entity != null ? this.Entity.IsNextPositionAvailable : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsNextPositionAvailable, value))
                    {
                        this.Entity.IsNextPositionAvailable = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsNextPositionAvailable);
                }
            }
        }
        /// <summary>
        /// The three-argument constructor copies this count into the DataPKGNotProcessed tile.
        /// </summary>
        public int? NoOfDataPackageNotProcessed
        {
            get
            {
                return this.Entity != null ? this.Entity.NoOfDataPackageNotProcessed : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NoOfDataPackageNotProcessed, value))
                    {
                        this.Entity.NoOfDataPackageNotProcessed = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NoOfDataPackageNotProcessed);
                }
            }
        }
        /// <summary>
        /// The three-argument constructor copies this count into the StatusPKGNotProcessed tile.
        /// </summary>
        public int? NoOfStatusPackageNotProcessed
        {
            get
            {
                return this.Entity != null ? this.Entity.NoOfStatusPackageNotProcessed : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NoOfStatusPackageNotProcessed, value))
                    {
                        this.Entity.NoOfStatusPackageNotProcessed = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NoOfStatusPackageNotProcessed);
                }
            }
        }
        /// <summary>
        /// The three-argument constructor copies this count into the MissingDataPackage tile.
        /// </summary>
        public int? NoOfDataPackageMissing
        {
            get
            {
                return this.Entity != null ? this.Entity.NoOfDataPackageMissing : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NoOfDataPackageMissing, value))
                    {
                        this.Entity.NoOfDataPackageMissing = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NoOfDataPackageMissing);
                }
            }
        }
        /// <summary>
        /// The three-argument constructor copies this count into the MissingStatusPackage tile.
        /// </summary>
        public int? NoOfStatusPackageMissing
        {
            get
            {
                return this.Entity != null ? this.Entity.NoOfStatusPackageMissing : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NoOfStatusPackageMissing, value))
                    {
                        this.Entity.NoOfStatusPackageMissing = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NoOfStatusPackageMissing);
                }
            }
        }
        /// <summary>
        /// This is a pass-through flag, and no warning here depends on it.
        /// </summary>
        public bool IsSiteActive
        {
            get
            {
                return this.Entity != null ? this.Entity.IsSiteActive : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsSiteActive, value))
                    {
                        this.Entity.IsSiteActive = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsSiteActive);
                }
            }
        }
        /// <summary>
        /// A null date switches off the Shipsure backup-age warning entirely, whatever the day
        /// limit is.
        /// </summary>
        public DateTime? ShipsureLastBackupDate
        {
            get
            {
                return this.Entity != null ? this.Entity.ShipsureLastBackupDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ShipsureLastBackupDate, value))
                    {
                        this.Entity.ShipsureLastBackupDate = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShipsureLastBackupDate);
                }
            }
        }
        /// <summary>
        /// A null date switches off the replication backup-age warning in the same way.
        /// </summary>
        public DateTime? ReplicationLastBackupDate
        {
            get
            {
                return this.Entity != null ? this.Entity.ReplicationLastBackupDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReplicationLastBackupDate, value))
                    {
                        this.Entity.ReplicationLastBackupDate = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReplicationLastBackupDate);
                }
            }
        }
        /// <summary>
        /// Null here can mean either that there is no entity or that the entity has no count.
        /// Nothing in this class reads it.
        /// </summary>
        public int? OnboardOverdueJobs
        {
            get
            {
                return this.Entity != null ? this.Entity.OnboardOverdueJobs : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OnboardOverdueJobs, value))
                    {
                        this.Entity.OnboardOverdueJobs = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OnboardOverdueJobs);
                }
            }
        }
        /// <summary>
        /// This is the same kind of nullable pass-through as OnboardOverdueJobs.
        /// </summary>
        public int? OfficeOverdueJobs
        {
            get
            {
                return this.Entity != null ? this.Entity.OfficeOverdueJobs : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OfficeOverdueJobs, value))
                    {
                        this.Entity.OfficeOverdueJobs = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OfficeOverdueJobs);
                }
            }
        }

        /// <summary>
        /// This is a pass-through date that no derived member reads.
        /// </summary>
        public DateTime? LastMeterReading
        {
            get
            {
                return this.Entity != null ? this.Entity.LastMeterReading : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LastMeterReading, value))
                    {
                        this.Entity.LastMeterReading = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastMeterReading);
                }
            }
        }

        /// <summary>
        /// This is a pass-through date that no derived member reads.
        /// </summary>
        public DateTime? LastPurchorderDate
        {
            get
            {
                return this.Entity != null ? this.Entity.LastPurchorderDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LastPurchorderDate, value))
                    {
                        this.Entity.LastPurchorderDate = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastPurchorderDate);
                }
            }
        }
        /// <summary>
        /// This is the fallback start date for all six package-age flags and all six day counts
        /// whenever their own package date is null.
        /// </summary>
        public DateTime? SiteActivatedOnDate
        {
            get
            {
                // If this is null too, the package-age checks pass null to Convert.ToDateTime,
                // which yields DateTime.MinValue. The matching flag then reads true and the day
                // count becomes very large.
                return this.Entity != null? this.Entity.SiteActivatedOnDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SiteActivatedOnDate, value))
                    {
                        this.Entity.SiteActivatedOnDate = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SiteActivatedOnDate);
                }
            }
        }
        /// <summary>
        /// This is the free-space threshold used by IsLowShipsureFreeSpace. It is a decimal, while
        /// FreeSpace is a double.
        /// </summary>
        public decimal DiskSpaceLessThanInGB
        {
            // With no entity this reads 0, and OtherFileSize also reads 0, so
            // IsLowShipsureFreeSpace is false.
            get
            {
                return this.Entity != null ? this.Entity.DiskSpaceLessThanInGB : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality compares value, not scale. For example, 5.0 written over
                    // 5.00 is not a change, and the stored 5.00 stays.
                    if (!object.Equals(this.Entity.DiskSpaceLessThanInGB, value))
                    {
                        this.Entity.DiskSpaceLessThanInGB = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DiskSpaceLessThanInGB);
                }
            }
        }
        /// <summary>
        /// No property shown here reads this value. The package-received checks use a fixed two
        /// days instead.
        /// </summary>
        public int PackageDiscrepancyStartFromDays
        {
            get
            {
                return this.Entity != null ? this.Entity.PackageDiscrepancyStartFromDays : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PackageDiscrepancyStartFromDays, value))
                    {
                        this.Entity.PackageDiscrepancyStartFromDays = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PackageDiscrepancyStartFromDays);
                }
            }
        }
        /// <summary>
        /// This is the day limit shared by both backup-age checks.
        /// </summary>
        public int DBBackupNotTakenFromDays
        {
            // With no entity this reads 0, but both backup dates then read null, so neither backup
            // warning fires.
            get
            {
                return this.Entity != null ? this.Entity.DBBackupNotTakenFromDays : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DBBackupNotTakenFromDays, value))
                    {
                        this.Entity.DBBackupNotTakenFromDays = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DBBackupNotTakenFromDays);
                }
            }
        }
        /// <summary>
        /// This is the size limit shared by both database size warnings. It is compared against
        /// data plus log size.
        /// </summary>
        public decimal DatabaseSizeMoreThanInGB
        {
            // With no entity this reads 0 and all four file sizes read 0. Since 0 is not greater
            // than 0, both size warnings return null.
            get
            {
                return this.Entity != null ? this.Entity.DatabaseSizeMoreThanInGB : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DatabaseSizeMoreThanInGB, value))
                    {
                        this.Entity.DatabaseSizeMoreThanInGB = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DatabaseSizeMoreThanInGB);
                }
            }
        }
        /// <summary>
        /// This is a pass-through string, and nothing in this class reads it.
        /// </summary>
        public string VesselServerName
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselServerName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselServerName, value))
                    {
                        this.Entity.VesselServerName = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselServerName);
                }
            }
        }
        /// <summary>
        /// This is the processed number. The RecNo property below is the received number, and
        /// LogPkgWarning compares the two.
        /// </summary>
        public int VesselLastDataPackageInNo
        {
            // This reads 0 both when there is no entity and when nothing has been processed.
            // LogPkgWarning treats 0 as the second case.
            get
            {
                return this.Entity != null ? this.Entity.VesselLastDataPackageInNo : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselLastDataPackageInNo, value))
                    {
                        this.Entity.VesselLastDataPackageInNo = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselLastDataPackageInNo);
                }
            }
        }
        /// <summary>
        /// This is the received number. LogPkgWarning returns text only when it is higher than
        /// VesselLastDataPackageInNo.
        /// </summary>
        public int VesselLastDataPackageRecNo
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselLastDataPackageRecNo : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselLastDataPackageRecNo, value))
                    {
                        this.Entity.VesselLastDataPackageRecNo = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselLastDataPackageRecNo);
                }
            }
        }
        /// <summary>
        /// This is the processed status number and StatusPkgWarning's counterpart to
        /// VesselLastDataPackageInNo. 0 means none processed.
        /// </summary>
        public int VesselLastStatusPackageInNo
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselLastStatusPackageInNo : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselLastStatusPackageInNo, value))
                    {
                        this.Entity.VesselLastStatusPackageInNo = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselLastStatusPackageInNo);
                }
            }
        }
        /// <summary>
        /// This is the received status number, compared against VesselLastStatusPackageInNo by
        /// StatusPkgWarning.
        /// </summary>
        public int VesselLastStatusPackageRecNo
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselLastStatusPackageRecNo : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselLastStatusPackageRecNo, value))
                    {
                        this.Entity.VesselLastStatusPackageRecNo = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselLastStatusPackageRecNo);
                }
            }
        }
        /// <summary>
        /// It is added to the log size for ShipsureDBSizeExceedsWarning and printed in its message
        /// with decimal's own formatting, so a stored 8.50 appears as 8.50.
        /// </summary>
        public decimal ShipsureDataFileSizeGB
        {
            get
            {
                return this.Entity != null ? this.Entity.ShipsureDataFileSizeGB : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Because decimal equality ignores scale, writing 8.5 over 8.50 is not a
                    // change, and the warning text keeps showing 8.50.
                    if (!object.Equals(this.Entity.ShipsureDataFileSizeGB, value))
                    {
                        this.Entity.ShipsureDataFileSizeGB = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShipsureDataFileSizeGB);
                }
            }
        }
        /// <summary>
        /// This is the second term of the Shipsure size sum, and the warning prints it as stored.
        /// </summary>
        public decimal ShipsureLogFileSizeGB
        {
            get
            {
                return this.Entity != null ? this.Entity.ShipsureLogFileSizeGB : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ShipsureLogFileSizeGB, value))
                    {
                        this.Entity.ShipsureLogFileSizeGB = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShipsureLogFileSizeGB);
                }
            }
        }
        /// <summary>
        /// This is the first term of the replication size sum in ReplicationDBSizeExceedsWarning.
        /// </summary>
        public decimal ReplDataFileSizeGB
        {
            get
            {
                return this.Entity != null ? this.Entity.ReplDataFileSizeGB : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReplDataFileSizeGB, value))
                    {
                        this.Entity.ReplDataFileSizeGB = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReplDataFileSizeGB);
                }
            }
        }
        /// <summary>
        /// This is the second term of the replication size sum, printed as stored in the warning
        /// text.
        /// </summary>
        public decimal ReplLogFileSizeGB
        {
            get
            {
                return this.Entity != null ? this.Entity.ReplLogFileSizeGB : 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReplLogFileSizeGB, value))
                    {
                        this.Entity.ReplLogFileSizeGB = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReplLogFileSizeGB);
                }
            }
        }
        /// <summary>
        /// This is separate from SiteActivatedOnDate, which the package-age checks fall back to.
        /// </summary>
        public DateTime? ActivatedOn
        {
            get
            {
                // This reads null both with no entity and when the entity holds no value, and
                // nothing in this class reads it.
                return this.Entity != null ? this.Entity.ActivatedOn : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ActivatedOn, value))
                    {
                        this.Entity.ActivatedOn = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ActivatedOn);
                }
            }
        }

        /// <summary>
        /// This is the backing field for IsItemAlreadySelected. It lives on the view model, not the
        /// entity, so it never reaches AddConditionalIsDirty.
        /// </summary>
        private bool isItemAlreadySelected;
        /// <summary>
        /// Nothing in this class creates this list. It arrives through the public
        /// CurrentRowPackageList setter, and Cleanup cleans it up and drops it.
        /// </summary>
        private ControlRoomPackageDetailsCollectionViewModel _currentRowPackageList;
        private bool _isSelected;

        #region SitePackages Management
        /// <summary>
        /// Each of these twelve fields backs one tile. The three-argument constructor creates them
        /// and Cleanup releases them. The other two constructors leave all of them null.
        /// </summary>
        private SitePackagesRequestViewModel _dataPKGNotProcessed;
        private SitePackagesRequestViewModel _statusPKGNotProcessed;
        private SitePackagesRequestViewModel _missingDataPackage;
        private SitePackagesRequestViewModel _missingStatusPackage;
        private SitePackagesRequestViewModel _hubDataPackageIn;
        private SitePackagesRequestViewModel _hubDataPackageOut;
        private SitePackagesRequestViewModel _hubStatusPackageIn;
        private SitePackagesRequestViewModel _hubStatusPackageOut;
        private SitePackagesRequestViewModel _hubDocumentPackageIn;
        private SitePackagesRequestViewModel _hubDocumentPackageOut;
        private SitePackagesRequestViewModel _missingDocumentPackage;
        private SitePackagesRequestViewModel _documentPKGNotProcessed;

        /// <summary>
        /// The three-argument constructor copies this into the HubDocumentPackageOut tile.
        /// </summary>
        public int? HUBDocumentPackageNoOut
        {
            get
            {
                return this.Entity != null ? this.Entity.HUBDocumentPackageNoOut : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HUBDocumentPackageNoOut, value))
                    {
                        this.Entity.HUBDocumentPackageNoOut = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HUBDocumentPackageNoOut);
                }
            }
        }
        /// <summary>
        /// ShowPackagesDocumentNotSent and PackagesDocumentNotSentDaysCount both read this date.
        /// </summary>
        public DateTime? HUBDocumentPackageDateOut
        {
            get
            {
                return this.Entity != null ? this.Entity.HUBDocumentPackageDateOut : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HUBDocumentPackageDateOut, value))
                    {
                        this.Entity.HUBDocumentPackageDateOut = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HUBDocumentPackageDateOut);
                }
            }
        }
        /// <summary>
        /// The three-argument constructor copies this into the HubDocumentPackageIn tile.
        /// </summary>
        public int? HUBDocumentPackageNoIn
        {
            get
            {
                return this.Entity != null ? this.Entity.HUBDocumentPackageNoIn : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HUBDocumentPackageNoIn, value))
                    {
                        this.Entity.HUBDocumentPackageNoIn = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HUBDocumentPackageNoIn);
                }
            }
        }
        /// <summary>
        /// ShowPackagesDocumentNotReceived and PackagesDocumentNotReceivedDaysCount both read this
        /// date.
        /// </summary>
        public DateTime? HUBDocumentPackageDateIn
        {
            get
            {
                return this.Entity != null ? this.Entity.HUBDocumentPackageDateIn : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HUBDocumentPackageDateIn, value))
                    {
                        this.Entity.HUBDocumentPackageDateIn = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HUBDocumentPackageDateIn);
                }
            }
        }
        /// <summary>
        /// The three-argument constructor copies this count into the DocumentPKGNotProcessed tile.
        /// </summary>
        public int? NoOfDocumentPackageNotProcessed
        {
            get
            {
                return this.Entity != null ? this.Entity.NoOfDocumentPackageNotProcessed : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NoOfDocumentPackageNotProcessed, value))
                    {
                        this.Entity.NoOfDocumentPackageNotProcessed = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NoOfDocumentPackageNotProcessed);
                }
            }
        }
        
        /// <summary>
        /// The three-argument constructor copies this count into the MissingDocumentPackage tile.
        /// </summary>
        public int? NoOfDocumentPackageMissing
        {
            get
            {
                return this.Entity != null ? this.Entity.NoOfDocumentPackageMissing : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NoOfDocumentPackageMissing, value))
                    {
                        this.Entity.NoOfDocumentPackageMissing = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NoOfDocumentPackageMissing);
                }
            }
        }
        /// <summary>
        /// Unlike the data and status numbers, this one is nullable. Null, not 0, is its no-entity
        /// value, and DocumentPkgWarning handles the two differently.
        /// </summary>
        public int? VesselLastDocumentPackageInNo
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselLastDocumentPackageInNo : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselLastDocumentPackageInNo, value))
                    {
                        this.Entity.VesselLastDocumentPackageInNo = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselLastDocumentPackageInNo);
                }
            }
        }
        /// <summary>
        /// This is the received document number. DocumentPkgWarning compares it against
        /// VesselLastDocumentPackageInNo using lifted nullable arithmetic.
        /// </summary>
        public int? VesselLastDocumentPackageRecNo
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselLastDocumentPackageRecNo : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselLastDocumentPackageRecNo, value))
                    {
                        this.Entity.VesselLastDocumentPackageRecNo = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselLastDocumentPackageRecNo);
                }
            }
        }
        /// <summary>
        /// This holds the two chart slices, free first and used second. It is null until the
        /// three-argument constructor runs, and null again after Cleanup.
        /// </summary>
        private List<PiechartDetailsViewModel> _vesselFreeDiskSpaceList;
        #endregion
        private bool _isActionsOpen;
        /// <summary>
        /// Only the three-argument constructor sets this. Under the other constructors it stays
        /// false.
        /// </summary>
        private bool _isLatestShipsureVersion;

        /// <summary>
        /// This is view state only. It goes through the base Set helper rather than the entity
        /// pattern, so it never calls AddConditionalIsDirty.
        /// </summary>
        public bool IsActionsOpen
        {
            get { return _isActionsOpen; }
            set { Set(() => IsActionsOpen, ref _isActionsOpen, value); }
        }

        /// <summary>
        /// This is view state kept on the view model, so changing it leaves the entity and its
        /// dirty tracking alone.
        /// </summary>
        public bool IsItemAlreadySelected
        {
            get { return isItemAlreadySelected; }
            set { Set(() => IsItemAlreadySelected, ref isItemAlreadySelected, value); }
        }
        #region Site version details
        /// <summary>
        /// This is stored and announced only. IsLatestShipsureVersion does not look at this date.
        /// </summary>
        public DateTime? LatestVersionUpgradeDate
        {
            get
            {
                return this.Entity != null ? this.Entity.LatestVersionUpgradeDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LatestVersionUpgradeDate, value))
                    {
                        this.Entity.LatestVersionUpgradeDate = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LatestVersionUpgradeDate);
                }
            }
        }
        #endregion

        // Method and functions
        public bool IsLowShipsureFreeSpace
        {
            // Low free space is flagged only when OtherFileSize is positive, so a site that
            // reports no file sizes never shows this warning. FreeSpace is a double and is cast to
            // decimal to compare with the threshold. For example, free space of 4.5 with a
            // threshold of 5 gives true, and exactly 5 gives false.
            get
            {
                // Casting NaN or a double beyond decimal's range throws OverflowException. The &&
                // stops the cast from running when OtherFileSize is not positive.
                return this.OtherFileSize > 0 && (decimal)this.FreeSpace < this.DiskSpaceLessThanInGB;
            }
        }
        /// <summary>
        /// The answer comes from a date and the clock, not a stored flag. It can flip from false to
        /// true while the row is on screen, and no notification is raised when it does.
        /// </summary>
        public bool ShowPackagesDataNotReceived
        {
            get
            {
                // The two-day limit is fixed here and does not use
                // PackageDiscrepancyStartFromDays. When nothing has come in yet, the days are
                // counted from SiteActivatedOnDate. For example, a last package 47 hours ago gives
                // false, and one 48 hours ago gives true. The five properties below follow the
                // same rule, each for its own direction and package type.
                return (DateTime.Now - Convert.ToDateTime(HUBDataPackageDateIn.HasValue? HUBDataPackageDateIn : SiteActivatedOnDate) ).TotalDays >= 2;
            }
        }
        /// <summary>
        /// This is the same check on HUBStatusPackageDateIn. It pairs with
        /// PackagesStatusNotReceivedDaysCount, which rounds the same span.
        /// </summary>
        public bool ShowPackagesStatusNotReceived
        {
            get
            {
                // A date later than DateTime.Now gives a negative span, so the flag reads false.
                // The subtraction uses ticks as they stand, so stored dates are taken to be on the
                // same clock as DateTime.Now.
                return (DateTime.Now - Convert.ToDateTime(HUBStatusPackageDateIn.HasValue ? HUBStatusPackageDateIn : SiteActivatedOnDate)).TotalDays >= 2;
            }
        }
        /// <summary>
        /// This is the incoming document check. It pairs with PackagesDocumentNotReceivedDaysCount.
        /// </summary>
        public bool ShowPackagesDocumentNotReceived
        {
            get
            {
                return (DateTime.Now - Convert.ToDateTime(HUBDocumentPackageDateIn.HasValue ? HUBDocumentPackageDateIn : SiteActivatedOnDate)).TotalDays >= 2;
            }
        }
        /// <summary>
        /// This is the outgoing data check on HUBDataPackageDateOut. It pairs with
        /// PackagesDataNotSentDaysCount.
        /// </summary>
        public bool ShowPackagesDataNotSent
        {
            get
            {
                return (DateTime.Now - Convert.ToDateTime(HUBDataPackageDateOut.HasValue ? HUBDataPackageDateOut : SiteActivatedOnDate)).TotalDays >= 2;
            }
        }
        /// <summary>
        /// This is the outgoing status check on HUBStatusPackageDateOut. It pairs with
        /// PackagesStatusNotSentDaysCount.
        /// </summary>
        public bool ShowPackagesStatusNotSent
        {
            get
            {
                return (DateTime.Now - Convert.ToDateTime(HUBStatusPackageDateOut.HasValue ? HUBStatusPackageDateOut : SiteActivatedOnDate)).TotalDays >= 2;
            }
        }
        /// <summary>
        /// This is the outgoing document check on HUBDocumentPackageDateOut. It pairs with
        /// PackagesDocumentNotSentDaysCount.
        /// </summary>
        public bool ShowPackagesDocumentNotSent
        {
            get
            {
                return (DateTime.Now - Convert.ToDateTime(HUBDocumentPackageDateOut.HasValue ? HUBDocumentPackageDateOut : SiteActivatedOnDate)).TotalDays >= 2;
            }
        }
        /// <summary>
        /// The backup date must be present before the day limit is consulted, so HasValue guards
        /// the Convert call.
        /// </summary>
        public bool ShowShipsureDBbackupNotTaken
        {
            get
            {
                // A site with no recorded backup date raises no warning. The check is inclusive,
                // so with a limit of 7 a backup exactly seven days old is flagged. A limit of 0
                // flags every site that has a backup date.
                return this.ShipsureLastBackupDate.HasValue && (DateTime.Now - Convert.ToDateTime(ShipsureLastBackupDate)).TotalDays >= this.DBBackupNotTakenFromDays;
            }
        }
        /// <summary>
        /// This check shares DBBackupNotTakenFromDays with the Shipsure check, so changing that one
        /// limit moves both warnings.
        /// </summary>
        public bool ShowReplicationDBbackupNotTaken
        {
            get
            {
                // Same rule as the Shipsure backup check, using the same day limit, applied to the
                // replication database.
                return this.ReplicationLastBackupDate.HasValue && (DateTime.Now - Convert.ToDateTime(ReplicationLastBackupDate)).TotalDays >= this.DBBackupNotTakenFromDays;
            }
        }
        /// <summary>
        /// It returns the message text itself rather than a flag, so a view can test for null to
        /// decide whether to show it.
        /// </summary>
        public string ShipsureDBSizeExceedsWarning
        {
            get
            {
                // Data and log file sizes are added together before the comparison, and the
                // comparison is strict. For example, 8 + 3 = 11 against a limit of 10 gives the
                // message, while 7 + 3 = 10 gives null. Null means no warning.
                if ((this.ShipsureDataFileSizeGB + this.ShipsureLogFileSizeGB) > this.DatabaseSizeMoreThanInGB)
                    return "Shipsure database size exceeds. Data file size " + this.ShipsureDataFileSizeGB.ToString() + " GB and log file size " + this.ShipsureLogFileSizeGB.ToString() + " GB.";
                else
                    return null;
            }
        }
        /// <summary>
        /// The message lists both replication file sizes with decimal's own formatting, in the same
        /// layout as the Shipsure message.
        /// </summary>
        public string ReplicationDBSizeExceedsWarning
        {
            get
            {
                // Same rule as the Shipsure size check, with the same limit, applied to the
                // replication files.
                if ((this.ReplDataFileSizeGB + this.ReplLogFileSizeGB)> this.DatabaseSizeMoreThanInGB)
                    return "Replication database size exceeds. Data file size " + this.ReplDataFileSizeGB.ToString() + " GB and log file size " + this.ReplLogFileSizeGB.ToString() + " GB.";
                else
                    return null;
            }
        }
        /// <summary>
        /// Values come through the properties, so a missing entity gives 0 and 0 and the result is
        /// null. For example, processed 0 and received 3 gives the first message naming package 3.
        /// </summary>
        public string LogPkgWarning
        {
            get
            {
                // A warning is returned only when the received number is ahead of the processed
                // number. When processed equals or passes received, the result is null. For
                // example, processed 120 and received 125 gives the second message. Processed 0
                // means nothing has been processed yet, which gives the first message.
                if (VesselLastDataPackageInNo != VesselLastDataPackageRecNo && VesselLastDataPackageRecNo - VesselLastDataPackageInNo > 0)
                    if (VesselLastDataPackageInNo == 0)
                        return "No data package has been processed and last received data package no. " + VesselLastDataPackageRecNo.ToString() + ".";
                    else
                        return "Vessel has last processed data package no. " + VesselLastDataPackageInNo.ToString() + " and last received data package no. " + VesselLastDataPackageRecNo.ToString() + ".";
                else
                    return null;
            }
        }
        /// <summary>
        /// Like LogPkgWarning, it returns null with no entity, since both status numbers then read
        /// 0.
        /// </summary>
        public string StatusPkgWarning
        {
            get
            {
                // Same rule as the data package warning, using the status package numbers.
                if (VesselLastStatusPackageInNo != VesselLastStatusPackageRecNo && VesselLastStatusPackageRecNo - VesselLastStatusPackageInNo > 0)
                    if (VesselLastStatusPackageInNo == 0)
                        return "No status package has been processed and last received status package no. " + VesselLastStatusPackageRecNo.ToString() + ".";
                    else
                        return "Vessel has last processed status package no. " + VesselLastStatusPackageInNo.ToString() + " and last received status package no. " + VesselLastStatusPackageRecNo.ToString() + ".";
                else
                    return null;
            }
        }
        /// <summary>
        /// With no entity both numbers are null, and null != null is false, so the result is null.
        /// With processed null and received 5, the != test is true but the subtraction is null, so
        /// the result is still null.
        /// </summary>
        public string DocumentPkgWarning
        {
            get
            {
                // Same rule as the data package warning, using the document numbers. These are
                // nullable, and if either is null the comparisons are false, so the result is
                // null.
                if (VesselLastDocumentPackageInNo != VesselLastDocumentPackageRecNo && VesselLastDocumentPackageRecNo - VesselLastDocumentPackageInNo > 0)
                    if (VesselLastDocumentPackageInNo == 0)
                        return "No document package has been processed and last received dcouemnt package no. " + VesselLastDocumentPackageRecNo.ToString() + ".";
                    else
                        return "Vessel has last processed document package no. " + VesselLastDocumentPackageInNo.ToString() + " and last received document package no. " + VesselLastDocumentPackageRecNo.ToString() + ".";
                else
                    return null;
            }
        }
        /// <summary>
        /// A date in the future gives a negative count, for example -1 for a date about a day
        /// ahead.
        /// </summary>
        public int PackagesDataNotReceivedDaysCount
        {
            get
            {
                // The elapsed days are rounded to the nearest whole number, with halves going to
                // the even number. For example, 2.5 days gives 2 and 3.5 days gives 4. So this
                // count can read 2 while the matching Show flag is already true at 1.6 days. The
                // same fallback to SiteActivatedOnDate applies when no package date exists.
                return Convert.ToInt32((DateTime.Now - (HUBDataPackageDateIn == null? Convert.ToDateTime(SiteActivatedOnDate): Convert.ToDateTime(HUBDataPackageDateIn))).TotalDays);
            }
        }
        /// <summary>
        /// This is the day count behind ShowPackagesStatusNotReceived, measured from
        /// HUBStatusPackageDateIn or the activation date.
        /// </summary>
        public int PackagesStatusNotReceivedDaysCount
        {
            get
            {
                return Convert.ToInt32( (DateTime.Now - (HUBStatusPackageDateIn == null ? Convert.ToDateTime(SiteActivatedOnDate) : Convert.ToDateTime(HUBStatusPackageDateIn))).TotalDays);
            }
        }
        /// <summary>
        /// This is the day count for incoming document packages, measured from
        /// HUBDocumentPackageDateIn or the activation date.
        /// </summary>
        public int PackagesDocumentNotReceivedDaysCount
        {
            get
            {
                return Convert.ToInt32((DateTime.Now - (HUBDocumentPackageDateIn == null ? Convert.ToDateTime(SiteActivatedOnDate) : Convert.ToDateTime(HUBDocumentPackageDateIn))).TotalDays);
            }
        }
        /// <summary>
        /// This is the day count for outgoing data packages, measured from HUBDataPackageDateOut or
        /// the activation date.
        /// </summary>
        public int PackagesDataNotSentDaysCount
        {
            get
            {
                return Convert.ToInt32((DateTime.Now - (HUBDataPackageDateOut == null ? Convert.ToDateTime(SiteActivatedOnDate) : Convert.ToDateTime(HUBDataPackageDateOut))).TotalDays); 
            }
        }
        /// <summary>
        /// This is the day count for outgoing status packages, measured from
        /// HUBStatusPackageDateOut or the activation date.
        /// </summary>
        public int PackagesStatusNotSentDaysCount
        {
            get
            {
                return Convert.ToInt32((DateTime.Now - (HUBStatusPackageDateOut == null ? Convert.ToDateTime(SiteActivatedOnDate) : Convert.ToDateTime(HUBStatusPackageDateOut))).TotalDays);
            }
        }
        /// <summary>
        /// This is the day count for outgoing document packages. If both dates are null, it
        /// measures from DateTime.MinValue and returns a very large number.
        /// </summary>
        public int PackagesDocumentNotSentDaysCount
        {
            get
            {
                return Convert.ToInt32((DateTime.Now - (HUBDocumentPackageDateOut == null ? Convert.ToDateTime(SiteActivatedOnDate) : Convert.ToDateTime(HUBDocumentPackageDateOut))).TotalDays);
            }
        }
        /// <summary>
        /// The result is not clamped. Free space above the total gives more than 100, for example
        /// 600 of 500 gives 120, and negative free space gives a negative percentage.
        /// </summary>
        public int DiskFreeSpacePercentage
        {
            get
            {
                // A zero or negative total gives 0 and avoids dividing by zero. For example, 45
                // free out of 500 gives 9. The rounding is the same as in the day counts.
                if (this.TotaDiskSpace > 0)
                    return Convert.ToInt32((FreeSpace / TotaDiskSpace) * 100);
                else
                    return 0;
            }
        }
        /// <summary>
        /// The colour is worked out on every read from IsNextPositionAvailable alone. No other
        /// field decides between Green and Red.
        /// </summary>
        public KPI VesselPosition
        {
            get
            {
                // This reads the entity directly, so a missing entity shows Red rather than
                // failing.
                return this.Entity != null && this.Entity.IsNextPositionAvailable ? KPI.Green : KPI.Red;
            }
        }
        #region Constructor
        /// <summary>
        /// This passes the entity, the context and isStartMarkingDirty to the base constructor
        /// along with fixed false and true arguments. It sets nothing else, so the tiles, chart and
        /// version flag stay at their defaults.
        /// </summary>
        public ControlRoomDetailViewModel(ControlRoomDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// This is a shorthand that passes true for isStartMarkingDirty. Like the constructor it
        /// calls, it builds no tiles and no chart.
        /// </summary>
        public ControlRoomDetailViewModel(ControlRoomDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Builds the row for one site and fills the package tiles and the disk chart from the
        /// entity. The entity is read here with no null check, so callers must pass a non-null
        /// entity. The chained constructor runs first, so Entity and NavigationContext are already
        /// set when this body reads them.
        /// </summary>
        public ControlRoomDetailViewModel(INavigationContext context, ControlRoomDetail entity, string latestShipsureVersion)
        : this(entity, context, false)
        {
            // A blank or missing site version counts as latest, so a site that has not reported a
            // version is never flagged as behind. Otherwise the match must be exact and
            // case-sensitive, so "1.2" and "1.2.0" differ.
            this.IsLatestShipsureVersion = this.ShipsureVersionNumber == latestShipsureVersion || string.IsNullOrWhiteSpace(this.ShipsureVersionNumber);
            // Each tile gets its own request. The flags pick which list opens, PackageTypeId is 1
            // for data, 2 for status and 3 for document, and DisplayPackageNumber is the count or
            // number shown on the tile. IsLogPackage is false for every tile built here.
            this.DataPKGNotProcessed = new SitePackagesRequestViewModel(new SitePackagesRequest
            {
                SiteId = this.Entity.SiteId,
                DisplayPackageNumber = this.Entity.NoOfDataPackageNotProcessed,
                IsLogPackage = false,
                IsOutPackage = false,
                IsHub = false,
                IsPackageNotProcessed = true,
                IsMissingPackage = false,
                PackageTypeId = 1
            }, this.NavigationContext);
            // This is the status not-processed tile, with the same flags as the data tile but
            // PackageTypeId 2 and the status count.
            this.StatusPKGNotProcessed = new SitePackagesRequestViewModel(new SitePackagesRequest
            {
                SiteId = this.Entity.SiteId,
                DisplayPackageNumber = this.Entity.NoOfStatusPackageNotProcessed,
                IsLogPackage = false,
                IsOutPackage = false,
                IsHub = false,
                IsPackageNotProcessed = true,
                IsMissingPackage = false,
                PackageTypeId = 2
            }, this.NavigationContext);
            // Missing tiles set IsMissingPackage and clear IsPackageNotProcessed. Not-processed
            // tiles do the reverse, and hub tiles clear both.
            this.MissingDataPackage = new SitePackagesRequestViewModel(new SitePackagesRequest
            {
                SiteId = this.Entity.SiteId,
                DisplayPackageNumber = this.Entity.NoOfDataPackageMissing,
                IsLogPackage = false,
                IsOutPackage = false,
                IsHub = false,
                IsPackageNotProcessed = false,
                IsMissingPackage = true,
                PackageTypeId = 1
            }, this.NavigationContext);
            // This is the status missing tile, with PackageTypeId 2 and its number taken from
            // NoOfStatusPackageMissing.
            this.MissingStatusPackage = new SitePackagesRequestViewModel(new SitePackagesRequest
            {
                SiteId = this.Entity.SiteId,
                DisplayPackageNumber = this.Entity.NoOfStatusPackageMissing,
                IsLogPackage = false,
                IsOutPackage = false,
                IsHub = false,
                IsPackageNotProcessed = false,
                IsMissingPackage = true,
                PackageTypeId = 2
            }, this.NavigationContext);
            // Hub tiles set IsHub. IsOutPackage tells the outgoing tile from the incoming one for
            // the same package type.
            this.HubDataPackageIn = new SitePackagesRequestViewModel(new SitePackagesRequest
            {
                SiteId = this.Entity.SiteId,
                DisplayPackageNumber = this.Entity.HUBDataPackageNoIn,
                IsLogPackage = false,
                IsOutPackage = false,
                IsHub = true,
                IsPackageNotProcessed = false,
                IsMissingPackage = false,
                PackageTypeId = 1
            }, this.NavigationContext);
            // This is the outgoing data hub tile. IsOutPackage is true and the number comes from
            // HUBDataPackageNoOut.
            this.HubDataPackageOut = new SitePackagesRequestViewModel(new SitePackagesRequest
            {
                SiteId = this.Entity.SiteId,
                DisplayPackageNumber = this.Entity.HUBDataPackageNoOut,
                IsLogPackage = false,
                IsOutPackage = true,
                IsHub = true,
                IsPackageNotProcessed = false,
                IsMissingPackage = false,
                PackageTypeId = 1
            }, this.NavigationContext);
            // This is the incoming status hub tile, with PackageTypeId 2 and its number from
            // HUBStatusPackageNoIn.
            this.HubStatusPackageIn = new SitePackagesRequestViewModel(new SitePackagesRequest
            {
                SiteId = this.Entity.SiteId,
                DisplayPackageNumber = this.Entity.HUBStatusPackageNoIn,
                IsLogPackage = false,
                IsOutPackage = false,
                IsHub = true,
                IsPackageNotProcessed = false,
                IsMissingPackage = false,
                PackageTypeId = 2
            }, this.NavigationContext);
            // This is the outgoing status hub tile. IsOutPackage is true and the number comes from
            // HUBStatusPackageNoOut.
            this.HubStatusPackageOut = new SitePackagesRequestViewModel(new SitePackagesRequest
            {
                SiteId = this.Entity.SiteId,
                DisplayPackageNumber = this.Entity.HUBStatusPackageNoOut,
                IsLogPackage = false,
                IsOutPackage = true,
                IsHub = true,
                IsPackageNotProcessed = false,
                IsMissingPackage = false,
                PackageTypeId = 2
            }, this.NavigationContext);
            // This is the incoming document hub tile, with PackageTypeId 3 and its number from
            // HUBDocumentPackageNoIn.
            this.HubDocumentPackageIn = new SitePackagesRequestViewModel(new SitePackagesRequest
            {
                SiteId = this.Entity.SiteId,
                DisplayPackageNumber = this.Entity.HUBDocumentPackageNoIn,
                IsLogPackage = false,
                IsOutPackage = false,
                IsHub = true,
                IsPackageNotProcessed = false,
                IsMissingPackage = false,
                PackageTypeId = 3
            }, this.NavigationContext);
            // This is the outgoing document hub tile. IsOutPackage is true and the number comes
            // from HUBDocumentPackageNoOut.
            this.HubDocumentPackageOut = new SitePackagesRequestViewModel(new SitePackagesRequest
            {
                SiteId = this.Entity.SiteId,
                DisplayPackageNumber = this.Entity.HUBDocumentPackageNoOut,
                IsLogPackage = false,
                IsOutPackage = true,
                IsHub = true,
                IsPackageNotProcessed = false,
                IsMissingPackage = false,
                PackageTypeId = 3
            }, this.NavigationContext);
            // This is the document missing tile, with PackageTypeId 3 and the count from
            // NoOfDocumentPackageMissing.
            this.MissingDocumentPackage = new SitePackagesRequestViewModel(new SitePackagesRequest
            {
                SiteId = this.Entity.SiteId,
                DisplayPackageNumber = this.Entity.NoOfDocumentPackageMissing,
                IsLogPackage = false,
                IsOutPackage = false,
                IsHub = false,
                IsPackageNotProcessed = false,
                IsMissingPackage = true,
                PackageTypeId = 3
            }, this.NavigationContext);
            // This is the document not-processed tile and the last of the twelve, with
            // PackageTypeId 3.
            this.DocumentPKGNotProcessed = new SitePackagesRequestViewModel(new SitePackagesRequest
            {
                SiteId = this.Entity.SiteId,
                DisplayPackageNumber = this.Entity.NoOfDocumentPackageNotProcessed,
                IsLogPackage = false,
                IsOutPackage = false,
                IsHub = false,
                IsPackageNotProcessed = true,
                IsMissingPackage = false,
                PackageTypeId = 3
            }, this.NavigationContext);

            // The chart's second slice is everything that is not free. For example, a total of 500
            // and free space of 45 give 455.
            double otherSpace = this.TotaDiskSpace - this.FreeSpace;
            // Assigning through the property announces VesselFreeDiskSpaceList before the slices
            // are added. List<T> raises no collection events, so the two Add calls are not
            // announced.
            this.VesselFreeDiskSpaceList = new List<PiechartDetailsViewModel>();
            // Free space goes in first as it stands. A zero or negative FreeSpace is charted
            // unchanged.
            this.VesselFreeDiskSpaceList.Add(new PiechartDetailsViewModel {ValueData = FreeSpace, Description = "Free Space" });
            // When used space works out to exactly zero, 100 is charted instead, so the second
            // slice is never zero. FreeSpace is charted as it stands.
            this.VesselFreeDiskSpaceList.Add(new PiechartDetailsViewModel { ValueData = otherSpace==0? 100 : otherSpace, Description = "Other Space" });
        }
        #endregion
        /// <summary>
        /// Call this only before Cleanup. Cleanup sets every tile to null, so this method would
        /// then throw.
        /// </summary>
        public void ResetArrowFlag()
        {
            // One flag is cleared on each of the twelve tiles, in the order they were built.
            // Nothing is skipped and no value is checked first.
            this.DataPKGNotProcessed.ArrowFlag = false;
            this.StatusPKGNotProcessed.ArrowFlag = false;
            this.MissingDataPackage.ArrowFlag = false;
            this.MissingStatusPackage.ArrowFlag = false;
            this.HubDataPackageIn.ArrowFlag = false;
            this.HubDataPackageOut.ArrowFlag = false;
            this.HubStatusPackageIn.ArrowFlag = false;
            this.HubStatusPackageOut.ArrowFlag = false;
            this.HubDocumentPackageIn.ArrowFlag = false;
            this.HubDocumentPackageOut.ArrowFlag = false;
            this.MissingDocumentPackage.ArrowFlag = false;
            this.DocumentPKGNotProcessed.ArrowFlag = false;
        }
        /// <summary>
        /// Each child is cleaned up and then released. The null checks make a second call do
        /// nothing. The base cleanup runs last, after everything this class owns has been released.
        /// </summary>
        public override void Cleanup()
        {
            // The selected row's package list is released first, before any tile.
            if (this.CurrentRowPackageList != null)
            {
                // The child's Cleanup runs while the reference is still held, and only then is the
                // reference dropped.
                this.CurrentRowPackageList.Cleanup();
                // Setting through the property raises a notification, so a bound view sees null
                // rather than a cleaned-up list.
                this.CurrentRowPackageList = null;
            }
            // Each tile block below follows the same order: check, clean up, then set to null
            // through its property, which notifies.
            if (this.DataPKGNotProcessed != null)
            {
                this.DataPKGNotProcessed.Cleanup();
                this.DataPKGNotProcessed = null;
            }
            if (this.StatusPKGNotProcessed != null)
            {
                this.StatusPKGNotProcessed.Cleanup();
                this.StatusPKGNotProcessed = null;
            }
            if (this.MissingDataPackage != null)
            {
                this.MissingDataPackage.Cleanup();
                this.MissingDataPackage = null;
            }
            if (this.MissingStatusPackage != null)
            {
                this.MissingStatusPackage.Cleanup();
                this.MissingStatusPackage = null;
            }
            if (this.HubDataPackageIn != null)
            {
                this.HubDataPackageIn.Cleanup();
                this.HubDataPackageIn = null;
            }
            if (this.HubDataPackageOut != null)
            {
                this.HubDataPackageOut.Cleanup();
                this.HubDataPackageOut = null;
            }
            if (this.HubStatusPackageIn != null)
            {
                this.HubStatusPackageIn.Cleanup();
                this.HubStatusPackageIn = null;
            }
            if (this.HubStatusPackageOut != null)
            {
                this.HubStatusPackageOut.Cleanup();
                this.HubStatusPackageOut = null;
            }
            if (this.HubDocumentPackageIn != null)
            {
                this.HubDocumentPackageIn.Cleanup();
                this.HubDocumentPackageIn = null;
            }
            if (this.HubDocumentPackageOut != null)
            {
                this.HubDocumentPackageOut.Cleanup();
                this.HubDocumentPackageOut = null;
            }
            if (this.MissingDocumentPackage != null)
            {
                this.MissingDocumentPackage.Cleanup();
                this.MissingDocumentPackage = null;
            }
            if (this.DocumentPKGNotProcessed != null)
            {
                this.DocumentPKGNotProcessed.Cleanup();
                this.DocumentPKGNotProcessed = null;
            }
            // The list is emptied before it is dropped, so any view still bound to this instance
            // sees no chart items.
            if (this.VesselFreeDiskSpaceList !=null)
            {
                // Clear empties the list the view may still hold. Setting the property to null
                // then announces the change.
                this.VesselFreeDiskSpaceList.Clear();
                this.VesselFreeDiskSpaceList = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// There is no equality check before assignment, so assigning the same list again still
        /// raises a notification.
        /// </summary>
        public ControlRoomPackageDetailsCollectionViewModel CurrentRowPackageList
        {
            get { return _currentRowPackageList; }
            set
            {
                _currentRowPackageList = value;
                RaisePropertyChanged(() => CurrentRowPackageList);
            }
        }

        /// <summary>
        /// This is a plain backing-field property that notifies on every set. Cleanup assigns null
        /// through it.
        /// </summary>
        public SitePackagesRequestViewModel DataPKGNotProcessed
        {
            get { return _dataPKGNotProcessed; }
            set
            {
                _dataPKGNotProcessed = value;
                RaisePropertyChanged(() => DataPKGNotProcessed);
            }
        }

        /// <summary>
        /// This follows the same pattern as DataPKGNotProcessed and holds the status not-processed
        /// tile.
        /// </summary>
        public SitePackagesRequestViewModel StatusPKGNotProcessed
        {
            get { return _statusPKGNotProcessed; }
            set
            {
                _statusPKGNotProcessed = value;
                RaisePropertyChanged(() => StatusPKGNotProcessed);
            }
        }

        /// <summary>
        /// This holds the data missing tile. Cleanup nulls it through this setter.
        /// </summary>
        public SitePackagesRequestViewModel MissingDataPackage
        {
            get { return _missingDataPackage; }
            set
            {
                _missingDataPackage = value;
                RaisePropertyChanged(() => MissingDataPackage);
            }
        }

        public SitePackagesRequestViewModel MissingStatusPackage
        {
            get { return _missingStatusPackage; }
            set
            {
                _missingStatusPackage = value;
                RaisePropertyChanged(() => MissingStatusPackage);
            }
        }

        /// <summary>
        /// This holds the incoming data hub tile. Like the others, it notifies even when the same
        /// value is assigned.
        /// </summary>
        public SitePackagesRequestViewModel HubDataPackageIn
        {
            get { return _hubDataPackageIn; }
            set
            {
                _hubDataPackageIn = value;
                RaisePropertyChanged(() => HubDataPackageIn);
            }
        }

        public SitePackagesRequestViewModel HubDataPackageOut
        {
            get { return _hubDataPackageOut; }
            set
            {
                _hubDataPackageOut = value;
                RaisePropertyChanged(() => HubDataPackageOut);
            }
        }

        public SitePackagesRequestViewModel HubStatusPackageIn
        {
            get { return _hubStatusPackageIn; }
            set
            {
                _hubStatusPackageIn = value;
                RaisePropertyChanged(() => HubStatusPackageIn);
            }
        }

        public SitePackagesRequestViewModel HubStatusPackageOut
        {
            get { return _hubStatusPackageOut; }
            set
            {
                _hubStatusPackageOut = value;
                RaisePropertyChanged(() => HubStatusPackageOut);
            }
        }

        public SitePackagesRequestViewModel HubDocumentPackageIn
        {
            get { return _hubDocumentPackageIn; }
            set
            {
                _hubDocumentPackageIn = value;
                RaisePropertyChanged(() => HubDocumentPackageIn);
            }
        }

        /// <summary>
        /// This holds the outgoing document hub tile and is created only by the three-argument
        /// constructor.
        /// </summary>
        public SitePackagesRequestViewModel HubDocumentPackageOut
        {
            get { return _hubDocumentPackageOut; }
            set
            {
                _hubDocumentPackageOut = value;
                RaisePropertyChanged(() => HubDocumentPackageOut);
            }
        }

        public SitePackagesRequestViewModel MissingDocumentPackage
        {
            get { return _missingDocumentPackage; }
            set
            {
                _missingDocumentPackage = value;
                RaisePropertyChanged(() => MissingDocumentPackage);
            }
        }

        /// <summary>
        /// This holds the document not-processed tile, the last of the twelve that ResetArrowFlag
        /// touches.
        /// </summary>
        public SitePackagesRequestViewModel DocumentPKGNotProcessed
        {
            get { return _documentPKGNotProcessed; }
            set
            {
                _documentPKGNotProcessed = value;
                RaisePropertyChanged(() => DocumentPKGNotProcessed);
            }
        }

        /// <summary>
        /// Replacing the list raises a notification. Adding to or clearing the existing list does
        /// not, because List&lt;T&gt; raises no collection events.
        /// </summary>
        public List<PiechartDetailsViewModel> VesselFreeDiskSpaceList
        {
            get { return _vesselFreeDiskSpaceList; }
            set
            {
                _vesselFreeDiskSpaceList = value;
                RaisePropertyChanged(() => VesselFreeDiskSpaceList);
            }
        }

        /// <summary>
        /// This notifies on every assignment, even when the value is unchanged. It is not
        /// recomputed when ShipsureVersionNumber changes later.
        /// </summary>
        public bool IsLatestShipsureVersion
        {
            get { return _isLatestShipsureVersion; }
            set
            {
                _isLatestShipsureVersion = value;
                RaisePropertyChanged(() => IsLatestShipsureVersion);
            }
        }
    }
}
