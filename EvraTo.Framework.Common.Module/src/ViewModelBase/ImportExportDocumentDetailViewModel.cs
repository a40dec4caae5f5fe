/*
 * Exposes one ImportExportDocumentDetail record to bound views as properties that read and write
 * straight through to Entity, with no second copy of the values kept here. Every setter keeps one
 * order: do nothing while Entity is null, compare old and new with Object.Equals, write and
 * request dirty marking only on a difference, then raise change notification for that property.
 * Value-type properties read 0 or false when Entity is null, and reference or nullable ones read
 * null. The constructors either wrap a supplied entity or create a fresh one.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Contracts.Common.GlobalConstants;

using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Replication;
using Unity;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps an ImportExportDocumentDetail entity for binding. Every property reads from and writes
    /// to Entity. While Entity is null, getters return defaults and setters do nothing, not even
    /// raise change notification.
    /// </summary>
    public class ImportExportDocumentDetailViewModel : BaseEntityWrapper<ImportExportDocumentDetail>
    {
        private bool _isSelected;
        /// <summary>
        /// The setter compares two boxed longs by value. Assigning 5 over 5 skips dirty marking,
        /// and assigning 6 over 5 marks dirty. Both still notify.
        /// </summary>
        public long DocumentId
        {
            // 0 stands in for "no entity", so a bound view cannot tell a missing record from a
            // document with id 0.
            get { return Entity != null ? Entity.DocumentId : 0; }
            set
            {
                // With no entity the assignment is dropped, and the getter still returns 0
                // afterwards.
                if (Entity != null)
                {
                    // Object.Equals handles null on either side, so assigning null over null does
                    // not mark the record dirty.
                    if (!Object.Equals(Entity.DocumentId, value))
                    {
                        // The entity is written before AddConditionalIsDirty runs, so the entity
                        // already holds the new value by then.
                        Entity.DocumentId = value;
                        // Dirty marking runs only on a real change. Re-assigning the same value
                        // leaves the dirty state as it was.
                        this.AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value is unchanged, so the bound
                    // control re-reads the value after every assignment.
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }
        /// <summary>
        /// Strings compare ordinally and case-sensitively here. Changing "abc" to "ABC" marks
        /// dirty, and so does assigning "" over null.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    // The lambda refers to the property symbol itself, so renaming VesselName
                    // through refactoring also renames the notified name.
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        /// <summary>
        /// No trimming, letters-only or length check is applied here, unlike the ShortName rule of
        /// the site record. Any string, including whitespace, is stored as given.
        /// </summary>
        public string VesselShortName
        {
            get { return Entity != null ? Entity.VesselShortName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselShortName, value))
                    {
                        Entity.VesselShortName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselShortName);
                }
            }
        }
        /// <summary>
        /// Stored as the text given. No parse or format check happens on assignment.
        /// </summary>
        public string PrimaryKeyValue
        {
            get { return Entity != null ? Entity.PrimaryKeyValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PrimaryKeyValue, value))
                    {
                        Entity.PrimaryKeyValue = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryKeyValue);
                }
            }
        }
        /// <summary>
        /// Status text is not matched against any fixed set here. Any string, including null, is
        /// accepted.
        /// </summary>
        public string DocumentStatus
        {
            get { return Entity != null ? Entity.DocumentStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentStatus, value))
                    {
                        Entity.DocumentStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentStatus);
                }
            }
        }
        /// <summary>
        /// DateTime equality compares ticks only. A value with the same ticks but a different
        /// DateTimeKind counts as unchanged, so the entity keeps its old Kind and is not marked
        /// dirty, though notification still fires.
        /// </summary>
        public DateTime? CreatedOn
        {
            // The cast gives the conditional a common type. Without it, the null branch cannot be
            // combined with DateTime? in C#.
            get { return Entity != null ? Entity.CreatedOn : null; }
            set
            {
                if (Entity != null)
                {
                    // Nullable values box to null or to the inner value, so Object.Equals compares
                    // the dates by value and not by reference.
                    if (!Object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }
        /// <summary>
        /// Null and 0 are different values here. Assigning 0 over null compares a boxed int with
        /// null, finds them unequal, and marks the record dirty.
        /// </summary>
        public int? DataPackageNo
        {
            get { return Entity != null ? Entity.DataPackageNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DataPackageNo, value))
                    {
                        Entity.DataPackageNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DataPackageNo);
                }
            }
        }
        /// <summary>
        /// Kept apart from DataPackageNo. Setting one never changes or notifies the other.
        /// </summary>
        public int? DocumentPackageNo
        {
            get { return Entity != null ? Entity.DocumentPackageNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentPackageNo, value))
                    {
                        Entity.DocumentPackageNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentPackageNo);
                }
            }
        }
        /// <summary>
        /// Uses the same tick-based comparison as CreatedOn. No ordering against CreatedOn is
        /// enforced.
        /// </summary>
        public DateTime? DocPackageRecDate
        {
            get { return Entity != null ? Entity.DocPackageRecDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocPackageRecDate, value))
                    {
                        Entity.DocPackageRecDate = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocPackageRecDate);
                }
            }
        }
        /// <summary>
        /// The file name is stored as given. Nothing here strips, shortens or validates it.
        /// </summary>
        public string DocFileName
        {
            get { return Entity != null ? Entity.DocFileName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocFileName, value))
                    {
                        Entity.DocFileName = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocFileName);
                }
            }
        }
        /// <summary>
        /// Negative numbers and null are stored as given. No unit or range is applied in this
        /// class.
        /// </summary>
        public int? DocumentSize
        {
            get { return Entity != null ? Entity.DocumentSize : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentSize, value))
                    {
                        Entity.DocumentSize = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentSize);
                }
            }
        }
        /// <summary>
        /// Free text, stored as given and compared case-sensitively.
        /// </summary>
        public string DocumentModule
        {
            get { return Entity != null ? Entity.DocumentModule : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentModule, value))
                    {
                        Entity.DocumentModule = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentModule);
                }
            }
        }
        /// <summary>
        /// Independent of DocumentStatus. Setting one leaves the other and its notification
        /// untouched.
        /// </summary>
        public string DocumentMainStatus
        {
            get { return Entity != null ? Entity.DocumentMainStatus : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentMainStatus, value))
                    {
                        Entity.DocumentMainStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentMainStatus);
                }
            }
        }
        public bool IsValidForIgnore
        {
            // With no entity this reads as false, the same as an entity whose flag is cleared.
            get { return Entity != null ? Entity.IsValidForIgnore : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsValidForIgnore, value))
                    {
                        Entity.IsValidForIgnore = value;
                        // Booleans box by value, so only a real flip from false to true or back
                        // marks dirty.
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsValidForIgnore);
                }
            }
        }

        /// <summary>
        /// The unit is given by the name only. Nothing here converts it or checks that it is not
        /// negative.
        /// </summary>
        public int? PackageSizeInKB
        {
            get { return Entity != null ? Entity.PackageSizeInKB : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PackageSizeInKB, value))
                    {
                        Entity.PackageSizeInKB = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackageSizeInKB);
                }
            }
        }

        /// <summary>
        /// Stored as free text. This record applies no check against the site's connectivity
        /// settings.
        /// </summary>
        public string Connectivity
        {
            get { return Entity != null ? Entity.Connectivity : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Connectivity, value))
                    {
                        Entity.Connectivity = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Connectivity);
                }
            }
        }

        #region Constructors

        /// <summary>
        /// Passes through to the three-argument overload with isStartMarkingDirty set to true.
        /// </summary>
        public ImportExportDocumentDetailViewModel(ImportExportDocumentDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the new-entity overload passes true. The
        /// last base argument is true in both overloads that reach the base.
        /// </summary>
        public ImportExportDocumentDetailViewModel(ImportExportDocumentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ImportExportDocumentDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh ImportExportDocumentDetail, so Entity is non-null from the start and
        /// setters take effect at once.
        /// </summary>
        public ImportExportDocumentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ImportExportDocumentDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes no entity to the base. Every setter here does nothing while Entity is null, and
        /// every getter returns its default.
        /// </summary>
        public ImportExportDocumentDetailViewModel()
        {
        }

        #endregion
    }
}
