/*
 * Wraps a FailedRecordFilter so screens can bind to search criteria. Every getter reads the
 * matching entity field, or returns the type's default when Entity is null. Every setter does
 * nothing without an entity. Otherwise it compares the old and new values with object.Equals,
 * writes the value and calls AddConditionalIsDirty only when they differ, and then raises
 * PropertyChanged for that property in either case. The two enum-typed criteria use types from the
 * replication enumerations namespace. Four constructors chain into the base wrapper, around either
 * a filter the caller passes or a new one, and the shorter forms fix isStartMarkingDirty to true.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Replication;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds the search criteria for failed records. Setters mark the filter dirty the same way an
    /// edited record is marked, so a screen can tell that the criteria changed.
    /// </summary>
    public class FailedRecordFilterViewModel : BaseEntityWrapper<FailedRecordFilter>
    {
        public bool IsOnHub
        {
            // Reads false when no entity is set, which cannot be told apart from a real false.
            get { return this.Entity != null ? this.Entity.IsOnHub : default(bool); }
            // With no entity the whole setter is skipped, so the assignment is lost and no
            // PropertyChanged is raised, and a bound check box keeps showing false.
            set
            {
                if (this.Entity != null)
                {
                    // Both bools are boxed, so object.Equals compares their values: setting true
                    // over true is not a change and leaves the dirty state as it was.
                    if (!object.Equals(this.Entity.IsOnHub, value))
                    {
                        this.Entity.IsOnHub = value;
                        this.AddConditionalIsDirty();
                    }
                    // This is raised after the comparison even when nothing changed, so bound
                    // controls re-read the value on every assignment. The lambda supplies the
                    // property name for the notification.
                    this.RaisePropertyChanged(() => this.IsOnHub);
                }
            }
        }
        public string SiteId
        {
            // The filter keeps SiteId as a string, while the detail record uses an int. Matching
            // the two needs a conversion somewhere else.
            get { return this.Entity != null ? this.Entity.SiteId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    // Strings compare by content, but null and empty are different values, so a
                    // text box going from null to an empty string marks the filter dirty.
                    if (!object.Equals(this.Entity.SiteId, value))
                    {
                        this.Entity.SiteId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SiteId);
                }
            }
        }
        public Nullable<int> FailedRecordStatusId
        {
            // This id is nullable here, while the detail record's FailedRecordStatusId is a plain
            // int, so the filter can hold no status at all.
            get { return this.Entity != null ? this.Entity.FailedRecordStatusId : default(Nullable<int>); }
            set
            {
                if (this.Entity != null)
                {
                    // A null id and a set id are different values, so clearing a status choice
                    // back to null counts as a change.
                    if (!object.Equals(this.Entity.FailedRecordStatusId, value))
                    {
                        this.Entity.FailedRecordStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FailedRecordStatusId);
                }
            }
        }
        /// <summary>
        /// This is spelled TableId, while the detail record uses TableID, so a binding path must
        /// use this exact casing.
        /// </summary>
        public Nullable<int> TableId
        {
            get { return this.Entity != null ? this.Entity.TableId : default(Nullable<int>); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TableId, value))
                    {
                        this.Entity.TableId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TableId);
                }
            }
        }
        /// <summary>
        /// PrimaryKeyValue is singular here and separate from the detail record's PrimaryKeyValues
        /// string. Nothing in this class relates the two.
        /// </summary>
        public string PrimaryKeyValue
        {
            get { return this.Entity != null ? this.Entity.PrimaryKeyValue : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PrimaryKeyValue, value))
                    {
                        this.Entity.PrimaryKeyValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PrimaryKeyValue);
                }
            }
        }
        /// <summary>
        /// A null FromDate or ToDate leaves that end of the range unset. This wrapper does not
        /// check that FromDate is before ToDate, so any order is stored as given.
        /// </summary>
        public Nullable<DateTime> FromDate
        {
            get { return this.Entity != null ? this.Entity.FromDate : default(Nullable<DateTime>); }
            set
            {
                if (this.Entity != null)
                {
                    // When both sides hold values, ticks alone decide equality, so re-picking the
                    // same instant with a different DateTimeKind is not a change. Null against any
                    // date is a change.
                    if (!object.Equals(this.Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FromDate);
                }
            }
        }
        public Nullable<DateTime> ToDate
        {
            get { return this.Entity != null ? this.Entity.ToDate : default(Nullable<DateTime>); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ToDate, value))
                    {
                        this.Entity.ToDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ToDate);
                }
            }
        }
        public string SqlErrorCode
        {
            get { return this.Entity != null ? this.Entity.SqlErrorCode : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    // The code is kept as text and compared by exact characters, so "0042" and
                    // "42" are different values and switching between them marks the filter dirty.
                    if (!object.Equals(this.Entity.SqlErrorCode, value))
                    {
                        this.Entity.SqlErrorCode = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SqlErrorCode);
                }
            }
        }
        public Nullable<int> FailedRecordTypeId
        {
            get { return this.Entity != null ? this.Entity.FailedRecordTypeId : default(Nullable<int>); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FailedRecordTypeId, value))
                    {
                        this.Entity.FailedRecordTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FailedRecordTypeId);
                }
            }
        }
        /// <summary>
        /// Equality works on the boxed nullable enum. Null and a set member are never equal, and
        /// two boxes holding the same member are equal.
        /// </summary>
        public Nullable<ConflictRetryExceed> ConflictRetryExceed
        {
            get { return this.Entity != null ? this.Entity.ConflictRetryExceed : default(Nullable<ConflictRetryExceed>); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ConflictRetryExceed, value))
                    {
                        this.Entity.ConflictRetryExceed = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ConflictRetryExceed);
                }
            }
        }
        /// <summary>
        /// The property shares its name with its enum type. Inside Nullable&lt;&gt; the name
        /// resolves to the enum, and in this.ConflictPendingOrOther it resolves to the property.
        /// </summary>
        public Nullable<ConflictPendingOrOther> ConflictPendingOrOther
        {
            get { return this.Entity != null ? this.Entity.ConflictPendingOrOther : default(Nullable<ConflictPendingOrOther>); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ConflictPendingOrOther, value))
                    {
                        this.Entity.ConflictPendingOrOther = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ConflictPendingOrOther);
                }
            }
        }

        #region Constructors

        /// <summary>
        /// Wraps a filter the caller supplies and passes isStartMarkingDirty as true.
        /// </summary>
        public FailedRecordFilterViewModel(FailedRecordFilter entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument when the entity comes from the caller. The
        /// constructors that build a new FailedRecordFilter pass true there instead.
        /// </summary>
        public FailedRecordFilterViewModel(FailedRecordFilter entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public FailedRecordFilterViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Hands the base a newly constructed FailedRecordFilter, so the criteria start from that
        /// type's own defaults rather than from an existing filter.
        /// </summary>
        public FailedRecordFilterViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FailedRecordFilter(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no entity here, so whatever the base's parameterless constructor leaves in
        /// Entity decides whether these properties read and write through.
        /// </summary>
        public FailedRecordFilterViewModel()
        {
        }

        #endregion
    }
}
