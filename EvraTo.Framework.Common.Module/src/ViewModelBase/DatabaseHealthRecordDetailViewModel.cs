/*
 * Exposes each field of one DatabaseHealthRecordDetail as a bindable property whose getter reads
 * straight from the wrapped Entity and whose setter writes straight back into it, so the view
 * model holds no copy of its own. Every setter runs the same three steps in a fixed order: compare
 * the old and new values with the static two-argument Equals, write the field and call
 * AddConditionalIsDirty only on a difference, then raise the change notification. The constructors
 * lead to two base calls. One wraps an entity supplied by the caller and the other wraps a newly
 * created DatabaseHealthRecordDetail. Callers that omit isStartMarkingDirty get true.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one ship's DatabaseHealthRecordDetail for binding. Every property follows the same
    /// rules. With no Entity, the getter returns the type's default (null, 0, or default DateTime)
    /// and the setter discards the value without raising any notification. With an Entity,
    /// AddConditionalIsDirty runs only when the stored value actually differs. RaisePropertyChanged
    /// runs on every set, even an unchanged one, so bound controls re-read the value either way.
    /// </summary>
    public class DatabaseHealthRecordDetailViewModel : BaseEntityWrapper<DatabaseHealthRecordDetail>
    {
        #region Properties
        /// <summary>
        /// With no Entity this reads 0, which cannot be told apart from a real id of 0.
        /// </summary>
        public int DataBaseHealthRecordId
        {
            // Each read goes through to the entity and nothing is cached. A change made directly
            // on the Entity object shows up here on the next read, but this class raises no
            // notification for it.
            get { return Entity != null ? Entity.DataBaseHealthRecordId : 0; }
            // Equals boxes both ints and compares their values, so setting the same id again does
            // not reach AddConditionalIsDirty.
            set
            {
                // After a discarded set the property still reads 0. For example, assigning 42
                // while Entity is null and then reading DataBaseHealthRecordId gives 0, not 42.
                if (Entity != null)
                {
                    // For example, setting the id to 7 when it is already 7 skips the write.
                    // Setting it to 8 when it is 7 writes the field and marks the record dirty.
                    if (!Equals(Entity.DataBaseHealthRecordId, value))
                    {
                        // The field is written before AddConditionalIsDirty and the notification
                        // run, so the getter already returns the new value by the time either call
                        // happens.
                        Entity.DataBaseHealthRecordId = value;
                        AddConditionalIsDirty();
                    }
                    // This is outside the inequality check on purpose: an identical set still
                    // notifies. Only the dirty tracking is skipped.
                    RaisePropertyChanged(() => DataBaseHealthRecordId);
                }
            }
        }
        /// <summary>
        /// String properties compare with Equals, which is ordinal and case-sensitive. Changing
        /// "abc" to "ABC" counts as a change, and null to "" also counts as a change.
        /// </summary>
        public string VesselId
        {
            // A null from this getter can mean there is no Entity, or that the entity holds a null
            // VesselId. The two cases look the same to a caller.
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    // Equals(null, null) is true, so clearing a VesselId that is already null does
                    // not mark dirty. Equals(null, "X") is false, so the first real value does.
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
        /// VesselShortName, VesselName and VesselId are independent fields. Setting one never
        /// updates or checks the others, so all three can disagree.
        /// </summary>
        public string VesselShortName
        {
            get { return Entity != null ? Entity.VesselShortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselShortName, value))
                    {
                        Entity.VesselShortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselShortName);
                }
            }
        }
        /// <summary>
        /// Same pattern as VesselShortName, with its own entity field and its own notification
        /// name.
        /// </summary>
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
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
        /// LogDate is non-nullable. With no Entity it reads DateTime.MinValue rather than null, so
        /// a missing record and a genuine minimum date look the same to a binding.
        /// </summary>
        public DateTime LogDate
        {
            get { return Entity == null ? default(DateTime) : Entity.LogDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind. A Utc value and a
                    // Local value with the same ticks are treated as unchanged, so the dirty check
                    // is skipped.
                    if (!Equals(Entity.LogDate, value))
                    {
                        // Because equal ticks skip this write, a set that differs only in Kind
                        // leaves the old Kind stored. A stored Utc value stays Utc after a Local
                        // value with the same ticks is assigned.
                        Entity.LogDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogDate);
                }
            }
        }
        /// <summary>
        /// The file name and ShipsureFileSizeInMB are separate properties. Changing the name leaves
        /// the size as it was, so replacing a file means setting both.
        /// </summary>
        public string ShipsureFileName
        {
            get { return Entity != null ? Entity.ShipsureFileName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipsureFileName, value))
                    {
                        Entity.ShipsureFileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureFileName);
                }
            }
        }
        /// <summary>
        /// Sizes are decimal? and null means "not reported". With no Entity it also reads null, so
        /// the two cases cannot be told apart here.
        /// </summary>
        public decimal? ShipsureFileSizeInMB
        {
            // default(decimal?) is null, not 0m.
            get { return Entity == null ? default(decimal?) : Entity.ShipsureFileSizeInMB; }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimal Equals compares numeric value, not scale. For example, 12.5
                    // and 12.50 are equal, so rewriting a size with different trailing zeros does
                    // not reach AddConditionalIsDirty.
                    if (!Equals(Entity.ShipsureFileSizeInMB, value))
                    {
                        // Because equal values skip this write, the entity keeps the old scale. A
                        // stored 12.50 stays 12.50 after 12.5 is assigned, and shows that way when
                        // formatted.
                        Entity.ShipsureFileSizeInMB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureFileSizeInMB);
                }
            }
        }
        /// <summary>
        /// Pairs with ShipsureLogFileSizeInMB the same way the data file name pairs with its size.
        /// Neither property changes when the other is set.
        /// </summary>
        public string ShipsureLogFileName
        {
            get { return Entity != null ? Entity.ShipsureLogFileName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipsureLogFileName, value))
                    {
                        Entity.ShipsureLogFileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureLogFileName);
                }
            }
        }
        /// <summary>
        /// Null and zero are different values here. Going from null to 0m writes and marks dirty,
        /// while going from 0m to 0.00m only notifies.
        /// </summary>
        public decimal? ShipsureLogFileSizeInMB
        {
            get { return Entity == null ? default(decimal?) : Entity.ShipsureLogFileSizeInMB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipsureLogFileSizeInMB, value))
                    {
                        Entity.ShipsureLogFileSizeInMB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureLogFileSizeInMB);
                }
            }
        }
        /// <summary>
        /// Free disk space is an int? in MB, unlike the decimal? file sizes. Any fractional part
        /// must be dropped or rounded before it is assigned here.
        /// </summary>
        public int? ShipsureFreeDiscSizeInMB
        {
            // The stored int? is returned as is. No unit conversion or clamping happens, so a
            // negative value passes through unchanged.
            get { return Entity == null ? default(int?) : Entity.ShipsureFreeDiscSizeInMB; }
            set
            {
                if (Entity != null)
                {
                    // For nullable values, Equals(null, null) is true and Equals(null, 0) is
                    // false. So clearing a count that was 0 marks a change, but clearing one that
                    // was already null does not.
                    if (!Equals(Entity.ShipsureFreeDiscSizeInMB, value))
                    {
                        Entity.ShipsureFreeDiscSizeInMB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureFreeDiscSizeInMB);
                }
            }
        }
        /// <summary>
        /// The Replication name, size and free-space properties mirror the Shipsure ones but use
        /// their own entity fields. Nothing copies or compares values between the two sets.
        /// </summary>
        public string ReplicationFileName
        {
            get { return Entity != null ? Entity.ReplicationFileName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicationFileName, value))
                    {
                        Entity.ReplicationFileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationFileName);
                }
            }
        }
        /// <summary>
        /// Uses the same decimal comparison as ShipsureFileSizeInMB, which ignores scale, so
        /// trailing zeros alone never mark dirty.
        /// </summary>
        public decimal? ReplicationFileSizeInMB
        {
            get { return Entity == null ? default(decimal?) : Entity.ReplicationFileSizeInMB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicationFileSizeInMB, value))
                    {
                        Entity.ReplicationFileSizeInMB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationFileSizeInMB);
                }
            }
        }
        /// <summary>
        /// Independent of ReplicationFileName. Each setter touches only its own field.
        /// </summary>
        public string ReplicationLogFileName
        {
            get { return Entity != null ? Entity.ReplicationLogFileName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicationLogFileName, value))
                    {
                        Entity.ReplicationLogFileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationLogFileName);
                }
            }
        }
        /// <summary>
        /// As with the other sizes, null stays distinct from 0m, and only a numeric difference
        /// reaches AddConditionalIsDirty.
        /// </summary>
        public decimal? ReplicationLogFileSizeInMB
        {
            get { return Entity == null ? default(decimal?) : Entity.ReplicationLogFileSizeInMB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicationLogFileSizeInMB, value))
                    {
                        Entity.ReplicationLogFileSizeInMB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationLogFileSizeInMB);
                }
            }
        }
        /// <summary>
        /// For example, setting 2048 over 2048 only notifies. Setting 2048 over null writes the
        /// field and marks dirty.
        /// </summary>
        public int? ReplicationFreeDiscSizeInMB
        {
            get { return Entity == null ? default(int?) : Entity.ReplicationFreeDiscSizeInMB; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicationFreeDiscSizeInMB, value))
                    {
                        Entity.ReplicationFreeDiscSizeInMB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationFreeDiscSizeInMB);
                }
            }
        }
        /// <summary>
        /// Package numbers are held as plain int? values. Nothing here checks ordering or that they
        /// increase, so any int, including a negative one, is stored as given.
        /// </summary>
        public int? LastChangeOutPackage
        {
            // With no Entity this reads null, the same as an entity that has no package number
            // recorded.
            get { return Entity == null ? default(int?) : Entity.LastChangeOutPackage; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastChangeOutPackage, value))
                    {
                        Entity.LastChangeOutPackage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastChangeOutPackage);
                }
            }
        }
        /// <summary>
        /// Compared and stored separately from LastChangeOutPackage. No relation between the in and
        /// out numbers is enforced, so in may be larger, smaller or null on its own.
        /// </summary>
        public int? LastChangeInPackage
        {
            get { return Entity == null ? default(int?) : Entity.LastChangeInPackage; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastChangeInPackage, value))
                    {
                        Entity.LastChangeInPackage = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastChangeInPackage);
                }
            }
        }
        /// <summary>
        /// LogTableRecordCount and ArchiveLogTableRecordCount are never summed or cross-checked.
        /// Each setter writes only its own field.
        /// </summary>
        public int? LogTableRecordCount
        {
            get { return Entity == null ? default(int?) : Entity.LogTableRecordCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LogTableRecordCount, value))
                    {
                        Entity.LogTableRecordCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogTableRecordCount);
                }
            }
        }
        /// <summary>
        /// Moving records between the live and archive counts takes two separate sets. Each one
        /// marks dirty on its own when its value differs.
        /// </summary>
        public int? ArchiveLogTableRecordCount
        {
            get { return Entity == null ? default(int?) : Entity.ArchiveLogTableRecordCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ArchiveLogTableRecordCount, value))
                    {
                        Entity.ArchiveLogTableRecordCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ArchiveLogTableRecordCount);
                }
            }
        }
        /// <summary>
        /// The out counterpart of NotProcessedRecordsLogInCount further down. They are two fields
        /// with no logic shared between them.
        /// </summary>
        public int? NotProcessedRecordsLogOutCount
        {
            get { return Entity == null ? default(int?) : Entity.NotProcessedRecordsLogOutCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NotProcessedRecordsLogOutCount, value))
                    {
                        Entity.NotProcessedRecordsLogOutCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NotProcessedRecordsLogOutCount);
                }
            }
        }
        /// <summary>
        /// IsPPM is a string, not a bool. Comparison is ordinal on the text, so "Y", "y" and "Yes"
        /// all count as different values, and no conversion happens here.
        /// </summary>
        public string IsPPM
        {
            // The raw string is returned, so any code that reads it must interpret the text
            // itself.
            get { return Entity != null ? Entity.IsPPM : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPPM, value))
                    {
                        Entity.IsPPM = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsPPM);
                }
            }
        }
        /// <summary>
        /// All the job and order counts accept any int? without a range check. Zero and null stay
        /// distinct, so zero is a real reported count and null is an absent one.
        /// </summary>
        public int? OfficeOverDueJobCount
        {
            // A change from null to 0 writes and marks dirty, because the boxed null and the boxed
            // 0 are not equal.
            get { return Entity == null ? default(int?) : Entity.OfficeOverDueJobCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeOverDueJobCount, value))
                    {
                        Entity.OfficeOverDueJobCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeOverDueJobCount);
                }
            }
        }
        /// <summary>
        /// This name spells Overdue with a lowercase d, unlike OfficeOverDueJobCount. C# names are
        /// case-sensitive, so each must be written exactly as declared.
        /// </summary>
        public int? OnBoardOverdueJobCount
        {
            get { return Entity == null ? default(int?) : Entity.OnBoardOverdueJobCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OnBoardOverdueJobCount, value))
                    {
                        Entity.OnBoardOverdueJobCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OnBoardOverdueJobCount);
                }
            }
        }
        /// <summary>
        /// PPMWorkOrderCount and OfficePPMWorkOrderCount are separate fields. Neither setter
        /// updates the other.
        /// </summary>
        public int? PPMWorkOrderCount
        {
            get { return Entity == null ? default(int?) : Entity.PPMWorkOrderCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PPMWorkOrderCount, value))
                    {
                        Entity.PPMWorkOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PPMWorkOrderCount);
                }
            }
        }
        /// <summary>
        /// Stored as given, with no check against PPMWorkOrderCount or IsPPM.
        /// </summary>
        public int? OfficePPMWorkOrderCount
        {
            get { return Entity == null ? default(int?) : Entity.OfficePPMWorkOrderCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficePPMWorkOrderCount, value))
                    {
                        Entity.OfficePPMWorkOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficePPMWorkOrderCount);
                }
            }
        }
        /// <summary>
        /// Not tied to LastPurchaseOrderDate. Setting a count of 0 does not clear the date, and
        /// clearing the date does not change the count.
        /// </summary>
        public int? PurchaseOrderCount
        {
            get { return Entity == null ? default(int?) : Entity.PurchaseOrderCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PurchaseOrderCount, value))
                    {
                        Entity.PurchaseOrderCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PurchaseOrderCount);
                }
            }
        }
        /// <summary>
        /// Nullable dates keep null as "no purchase order recorded". With no Entity they also read
        /// null.
        /// </summary>
        public DateTime? LastPurchaseOrderDate
        {
            // default(DateTime?) is null here, unlike LogDate, which falls back to
            // DateTime.MinValue.
            get { return Entity == null ? default(DateTime?) : Entity.LastPurchaseOrderDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastPurchaseOrderDate, value))
                    {
                        Entity.LastPurchaseOrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastPurchaseOrderDate);
                }
            }
        }
        /// <summary>
        /// Compared by ticks like the other dates. A move from null to a date marks dirty, and
        /// setting the same date again only notifies.
        /// </summary>
        public DateTime? OfficeLastPurchaseOrderDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.OfficeLastPurchaseOrderDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeLastPurchaseOrderDate, value))
                    {
                        Entity.OfficeLastPurchaseOrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OfficeLastPurchaseOrderDate);
                }
            }
        }
        /// <summary>
        /// Text is stored exactly as given. A trailing space makes a value differ from the stored
        /// one, and nothing here trims it.
        /// </summary>
        public string ServerName
        {
            get { return Entity != null ? Entity.ServerName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServerName, value))
                    {
                        Entity.ServerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ServerName);
                }
            }
        }
        /// <summary>
        /// Version strings are compared as plain text, not parsed as versions, so "10.0" and
        /// "10.00" count as a change.
        /// </summary>
        public string ProductVersion
        {
            get { return Entity != null ? Entity.ProductVersion : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProductVersion, value))
                    {
                        Entity.ProductVersion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProductVersion);
                }
            }
        }
        /// <summary>
        /// Separate from ReplicationWindowsVersion. Each property reads and writes only its own
        /// field.
        /// </summary>
        public string WindowsVersion
        {
            get { return Entity != null ? Entity.WindowsVersion : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WindowsVersion, value))
                    {
                        Entity.WindowsVersion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WindowsVersion);
                }
            }
        }
        /// <summary>
        /// Also compared as raw text, with no version parsing and no check against ProductVersion.
        /// </summary>
        public string ShipsureVersion
        {
            get { return Entity != null ? Entity.ShipsureVersion : null; }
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
        /// Independent of ShipsureVersion. Setting one never affects the other.
        /// </summary>
        public string ReplicatorVersion
        {
            get { return Entity != null ? Entity.ReplicatorVersion : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicatorVersion, value))
                    {
                        Entity.ReplicatorVersion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicatorVersion);
                }
            }
        }
        /// <summary>
        /// Backup dates share the DateTime equality rule above. Only the tick value decides whether
        /// AddConditionalIsDirty runs.
        /// </summary>
        public DateTime? ShipsureLastDBBackupDate
        {
            // A null read can mean there is no Entity or that no backup date is recorded. The
            // getter gives no way to tell them apart.
            get { return Entity == null ? default(DateTime?) : Entity.ShipsureLastDBBackupDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipsureLastDBBackupDate, value))
                    {
                        Entity.ShipsureLastDBBackupDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureLastDBBackupDate);
                }
            }
        }
        /// <summary>
        /// Follows the same tick-based comparison as ShipsureLastDBBackupDate, and the two dates
        /// are never compared with each other.
        /// </summary>
        public DateTime? ReplicatorLastDBBackupDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ReplicatorLastDBBackupDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicatorLastDBBackupDate, value))
                    {
                        Entity.ReplicatorLastDBBackupDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicatorLastDBBackupDate);
                }
            }
        }
        /// <summary>
        /// Declared apart from NotProcessedRecordsLogOutCount but follows the identical setter
        /// steps, so null and 0 remain different values.
        /// </summary>
        public int? NotProcessedRecordsLogInCount
        {
            get { return Entity == null ? default(int?) : Entity.NotProcessedRecordsLogInCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NotProcessedRecordsLogInCount, value))
                    {
                        Entity.NotProcessedRecordsLogInCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NotProcessedRecordsLogInCount);
                }
            }
        }
        /// <summary>
        /// Separate from ServerName. Both may hold the same text, and nothing here requires them to
        /// differ or to match.
        /// </summary>
        public string ReplicationServerName
        {
            get { return Entity != null ? Entity.ReplicationServerName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicationServerName, value))
                    {
                        Entity.ReplicationServerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationServerName);
                }
            }
        }
        public string ReplicationWindowsVersion
        {
            get { return Entity != null ? Entity.ReplicationWindowsVersion : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReplicationWindowsVersion, value))
                    {
                        Entity.ReplicationWindowsVersion = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReplicationWindowsVersion);
                }
            }
        }
        /// <summary>
        /// Stored as raw text with no path normalisation, so "C:" and "C:\" count as different
        /// values and a switch between them marks dirty.
        /// </summary>
        public string InstalledLocationDrive
        {
            get { return Entity != null ? Entity.InstalledLocationDrive : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InstalledLocationDrive, value))
                    {
                        Entity.InstalledLocationDrive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InstalledLocationDrive);
                }
            }
        }
        /// <summary>
        /// Free text. No list of allowed statuses is checked here, so any string, including an
        /// empty one, is stored.
        /// </summary>
        public string ShipsureDBStatus
        {
            get { return Entity != null ? Entity.ShipsureDBStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShipsureDBStatus, value))
                    {
                        Entity.ShipsureDBStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShipsureDBStatus);
                }
            }
        }
        /// <summary>
        /// These package fields are stored as one opaque string. Nothing here splits or checks the
        /// contents, so any list format is compared as whole text.
        /// </summary>
        public string DocResendReqPendingPackages
        {
            // An empty string and null are different here. Going from null to "" writes the field
            // and marks dirty.
            get { return Entity != null ? Entity.DocResendReqPendingPackages : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocResendReqPendingPackages, value))
                    {
                        Entity.DocResendReqPendingPackages = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocResendReqPendingPackages);
                }
            }
        }
        /// <summary>
        /// The pending and sent lists are separate strings. Moving a package from one to the other
        /// takes two sets, and each marks dirty on its own.
        /// </summary>
        public string DocResendReqSentPackages
        {
            get { return Entity != null ? Entity.DocResendReqSentPackages : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocResendReqSentPackages, value))
                    {
                        Entity.DocResendReqSentPackages = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocResendReqSentPackages);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Wraps the caller's entity with isStartMarkingDirty set to true. Use the three-argument
        /// overload to pass false.
        /// </summary>
        public DatabaseHealthRecordDetailViewModel(DatabaseHealthRecordDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes the caller's entity to the base with false as the third argument, where the
        /// context-only overloads pass true. The fifth argument is true in every overload here.
        /// </summary>
        public DatabaseHealthRecordDetailViewModel(DatabaseHealthRecordDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Delegates to the two-argument context overload with isStartMarkingDirty set to true.
        /// </summary>
        public DatabaseHealthRecordDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new DatabaseHealthRecordDetail for the base instead of taking one from the
        /// caller, so the wrapper starts around a fresh object. The third base argument is true
        /// here.
        /// </summary>
        public DatabaseHealthRecordDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DatabaseHealthRecordDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Calls only BaseEntityWrapper's parameterless constructor and supplies no entity or
        /// context. The properties then behave according to whatever Entity that leaves in place.
        /// </summary>
        public DatabaseHealthRecordDetailViewModel()
        {
        }

        #endregion
    }
}
