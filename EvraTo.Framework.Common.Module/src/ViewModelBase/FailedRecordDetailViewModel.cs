/*
 * Exposes each field of a FailedRecordDetail as a bindable property that reads from and writes to
 * the Entity held by BaseEntityWrapper. Every property follows one pattern: the getter returns the
 * entity's value, or the type's default when Entity is null, and the setter writes through only
 * when Entity is present. A write that changes the value calls AddConditionalIsDirty before
 * RaisePropertyChanged, while a write of an equal value skips the dirty call but still notifies.
 * The constructors differ in whether the caller supplies the entity or a new FailedRecordDetail is
 * created, and in the isStartMarkingDirty flag handed to the base.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Holds no state of its own; every property value lives on the wrapped Entity, so two view
    /// models wrapping the same FailedRecordDetail instance see each other's writes.
    /// </summary>
    public class FailedRecordDetailViewModel : BaseEntityWrapper<FailedRecordDetail>
    {
        /// <summary>
        /// Sets the pattern repeated by every property below; a new property should copy it so that
        /// null handling, dirty marking and notification stay consistent.
        /// </summary>
        public long FailedRecordId
        {
            // A null Entity yields 0 here rather than throwing, so a binding evaluated before an
            // entity is attached still gets a value.
            get { return this.Entity != null ? this.Entity.FailedRecordId : default(long); }
            // With a null Entity the incoming value is dropped silently and no notification is
            // raised, so a bound control may keep showing what the user typed.
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals boxes both longs and compares their values, so writing 42 over
                    // 42 counts as no change and AddConditionalIsDirty is not called.
                    if (!object.Equals(this.Entity.FailedRecordId, value))
                    {
                        this.Entity.FailedRecordId = value;
                        this.AddConditionalIsDirty();
                    }
                    // Sits outside the equality check, so every set on a present entity notifies,
                    // even an unchanged one; moving it inside would stop redundant refreshes but
                    // also skip them where a caller relies on them.
                    this.RaisePropertyChanged(() => this.FailedRecordId);
                }
            }
        }
        /// <summary>
        /// Strings compare by content through object.Equals, so assigning a different string
        /// instance with the same characters does not mark the record dirty, while changing null to
        /// "ABC" does.
        /// </summary>
        public String VesselID
        {
            get { return this.Entity != null ? this.Entity.VesselID : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselID, value))
                    {
                        this.Entity.VesselID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselID);
                }
            }
        }
        public String VesselShortName
        {
            get { return this.Entity != null ? this.Entity.VesselShortName : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselShortName, value))
                    {
                        this.Entity.VesselShortName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselShortName);
                }
            }
        }
        public String VesselName
        {
            get { return this.Entity != null ? this.Entity.VesselName : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
        /// <summary>
        /// Nullable&lt;int&gt; boxes to null when it has no value, so null over null is equal and
        /// unchanged, while null to 0 differs and marks the record dirty.
        /// </summary>
        public Nullable<int> TableID
        {
            get { return this.Entity != null ? this.Entity.TableID : default(Nullable<int>); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TableID, value))
                    {
                        this.Entity.TableID = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TableID);
                }
            }
        }
        public String TableName
        {
            get { return this.Entity != null ? this.Entity.TableName : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TableName, value))
                    {
                        this.Entity.TableName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TableName);
                }
            }
        }
        public String UniqueIdentifierField
        {
            get { return this.Entity != null ? this.Entity.UniqueIdentifierField : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UniqueIdentifierField, value))
                    {
                        this.Entity.UniqueIdentifierField = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UniqueIdentifierField);
                }
            }
        }
        public String UniqueIdentifierValue
        {
            get { return this.Entity != null ? this.Entity.UniqueIdentifierValue : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UniqueIdentifierValue, value))
                    {
                        this.Entity.UniqueIdentifierValue = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UniqueIdentifierValue);
                }
            }
        }
        public String PrimaryKeyValues
        {
            get { return this.Entity != null ? this.Entity.PrimaryKeyValues : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PrimaryKeyValues, value))
                    {
                        this.Entity.PrimaryKeyValues = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PrimaryKeyValues);
                }
            }
        }
        public String ReferenceFailedTable
        {
            get { return this.Entity != null ? this.Entity.ReferenceFailedTable : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReferenceFailedTable, value))
                    {
                        this.Entity.ReferenceFailedTable = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReferenceFailedTable);
                }
            }
        }
        /// <summary>
        /// A null Entity reads as DateTime.MinValue. DateTime equality compares ticks only, so two
        /// values at the same instant with different Kind count as equal and do not mark the record
        /// dirty.
        /// </summary>
        public DateTime FailedDate
        {
            get { return this.Entity != null ? this.Entity.FailedDate : default(DateTime); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FailedDate, value))
                    {
                        this.Entity.FailedDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FailedDate);
                }
            }
        }
        public String ErrorMsg
        {
            get { return this.Entity != null ? this.Entity.ErrorMsg : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ErrorMsg, value))
                    {
                        this.Entity.ErrorMsg = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ErrorMsg);
                }
            }
        }
        public String OperationType
        {
            get { return this.Entity != null ? this.Entity.OperationType : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OperationType, value))
                    {
                        this.Entity.OperationType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OperationType);
                }
            }
        }
        public String FailedRecordStatus
        {
            get { return this.Entity != null ? this.Entity.FailedRecordStatus : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FailedRecordStatus, value))
                    {
                        this.Entity.FailedRecordStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FailedRecordStatus);
                }
            }
        }
        /// <summary>
        /// Nullable like TableID, so a record with no retry count reads as null rather than 0, and
        /// a change from null to 0 counts as an edit.
        /// </summary>
        public Nullable<int> RetryCount
        {
            get { return this.Entity != null ? this.Entity.RetryCount : default(Nullable<int>); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RetryCount, value))
                    {
                        this.Entity.RetryCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RetryCount);
                }
            }
        }
        public String RequestSend
        {
            get { return this.Entity != null ? this.Entity.RequestSend : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequestSend, value))
                    {
                        this.Entity.RequestSend = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RequestSend);
                }
            }
        }
        /// <summary>
        /// A plain int, so a null Entity reads as 0 here, which a consumer cannot tell apart from a
        /// real site 0.
        /// </summary>
        public int SiteId
        {
            get { return this.Entity != null ? this.Entity.SiteId : default(int); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SiteId, value))
                    {
                        this.Entity.SiteId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SiteId);
                }
            }
        }
        /// <summary>
        /// Kept on the entity independently of the FailedRecordStatus text; setting one property
        /// does not update the other, so a caller changing the status must set both to keep them in
        /// step.
        /// </summary>
        public int FailedRecordStatusId
        {
            get { return this.Entity != null ? this.Entity.FailedRecordStatusId : default(int); }
            set
            {
                if (this.Entity != null)
                {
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
        /// Nullable&lt;DateTime&gt; reads as null when Entity is missing, unlike FailedDate, which
        /// falls back to DateTime.MinValue.
        /// </summary>
        public Nullable<DateTime> UpdatedOn
        {
            get { return this.Entity != null ? this.Entity.UpdatedOn : default(Nullable<DateTime>); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UpdatedOn, value))
                    {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }
        public String ActionRequired
        {
            get { return this.Entity != null ? this.Entity.ActionRequired : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ActionRequired, value))
                    {
                        this.Entity.ActionRequired = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ActionRequired);
                }
            }
        }
        public String ChangedBy
        {
            get { return this.Entity != null ? this.Entity.ChangedBy : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChangedBy, value))
                    {
                        this.Entity.ChangedBy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChangedBy);
                }
            }
        }
        /// <summary>
        /// Same nullable handling as UpdatedOn; this setter does not touch ChangedBy or UpdatedOn,
        /// so callers recording an edit must set each audit field themselves.
        /// </summary>
        public Nullable<DateTime> ChangedOn
        {
            get { return this.Entity != null ? this.Entity.ChangedOn : default(Nullable<DateTime>); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ChangedOn, value))
                    {
                        this.Entity.ChangedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ChangedOn);
                }
            }
        }

        #region Constructors

        /// <summary>
        /// Wraps an existing entity and defaults isStartMarkingDirty to true by delegating to the
        /// three-argument overload.
        /// </summary>
        public FailedRecordDetailViewModel(FailedRecordDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument because the caller supplied the entity, in
        /// contrast with the overload that builds a new FailedRecordDetail and passes true there.
        /// </summary>
        public FailedRecordDetailViewModel(FailedRecordDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Used when no entity exists yet; delegates with isStartMarkingDirty set to true, so the
        /// new record goes through the same path as the explicit overload.
        /// </summary>
        public FailedRecordDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh FailedRecordDetail for the base to wrap, so Entity is non-null from the
        /// start and every setter writes through instead of being ignored.
        /// </summary>
        public FailedRecordDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FailedRecordDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Calls the base parameterless constructor with no entity or context; unless the base
        /// assigns one, getters return defaults and setters are no-ops until an entity is supplied.
        /// </summary>
        public FailedRecordDetailViewModel()
        {
        }

        #endregion
    }
}
