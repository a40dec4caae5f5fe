/*
 * Wraps an EformHistory entity for display and editing in an e-form history list. Most properties
 * pass straight through to the entity. A setter writes the value and calls AddConditionalIsDirty
 * only when the value differs, then raises change notification, and does nothing when there is no
 * entity. The raw template interval, the overdue flag and the already-linked flag live only on
 * this wrapper, so changing them never marks the record dirty. Display strings such as EformName,
 * ReportDate and EformTemplateInterval are rebuilt on each read. LinksCountCommand copies a row
 * into a reduced record and opens the linked-items dialog, and Cleanup drops the cached command
 * before the base cleanup runs.
 */
using System;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EformHistoryViewModel : BaseEntityWrapper<EformHistory>
    {

        /// <summary>
        /// Maps to the entity's IsLocked field, which is separate from the nullable Locked field
        /// further down. Each field is stored and marked dirty on its own.
        /// </summary>
        public bool IsLocked
        {
            // With no entity this reads false rather than throwing.
            get { return Entity != null ? Entity.IsLocked : default(bool); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both bools and compares their values, so writing the
                    // same value skips the dirty mark.
                    if (!object.Equals(Entity.IsLocked, value))
                    {
                        Entity.IsLocked = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound views refresh on every
                    // assignment.
                    RaisePropertyChanged(() => this.IsLocked);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern as IsLocked. String comparison is ordinal and case-sensitive,
        /// so changing only the case of a name counts as a change.
        /// </summary>
        public string LockedBy
        {
            get { return Entity != null ? Entity.LockedBy : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LockedBy, value))
                    {
                        Entity.LockedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LockedBy);
                }
            }
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public EformHistoryViewModel(EformHistory entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public EformHistoryViewModel(EformHistory entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public EformHistoryViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public EformHistoryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EformHistory(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public EformHistoryViewModel()
        {
        }

        /// <summary>
        /// Raw interval text; read back through EformTemplateInterval, which maps "0", null, empty
        /// or whitespace to "Per Event".
        /// </summary>
        private string _eformTemplateInterval;
        /// <summary>
        /// Held only here and never on the entity, so setting it does not mark the record dirty. It
        /// is filled by SetOverDue or by the IsOverDue setter.
        /// </summary>
        private bool _isOverDue;
        /// <summary>
        /// Not read or written by any member of this class.
        /// </summary>
        private bool _isAlreadyLinked;
        /// <summary>
        /// Cached instance behind LinksCountCommand; it is null until the first read and again
        /// after Cleanup.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand<EformHistoryViewModel> _linksCountCommand;

        /// <summary>
        /// Template description plus the key name in brackets when one is set, e.g. "Bunker Report
        /// (ME1)"; a blank key name adds nothing.
        /// </summary>
        public string EformName
        {
            // String concatenation treats a null description as empty, so a missing description
            // with key name ME1 gives " (ME1)".
            get { return this.TemplateDescription + (!string.IsNullOrWhiteSpace(this.KeyName) ? $" ({this.KeyName})" : ""); }
        }

        /// <summary>
        /// Nothing is cached; the text is rebuilt from DateCompleted on every read.
        /// </summary>
        public string ReportDate
        {
            // Formatted with the current culture's month names, e.g. 5 March 2024 gives
            // "05-Mar-2024"; no completion date gives an empty string.
            get { return this.DateCompleted != null ? this.DateCompleted.Value.ToString("dd-MMM-yyyy") : string.Empty; }
        }

        /// <summary>
        /// Backed by the private field rather than the entity's Interval property, so the two can
        /// hold different values.
        /// </summary>
        public string EformTemplateInterval
        {
            // "0" and blank both mean the form has no fixed interval, so either shows as "Per
            // Event"; any other value, e.g. "30", passes through unchanged.
            get { return !(!string.Equals(this._eformTemplateInterval, "0") && !string.IsNullOrWhiteSpace(this._eformTemplateInterval)) ? "Per Event" : this._eformTemplateInterval; }
            // Stores the raw text without raising change notification or marking the record dirty;
            // the "Per Event" mapping happens only on read.
            set { this._eformTemplateInterval = value; }
        }

        public string UpdatedOnStr
        {
            // Uses the same dd-MMM-yyyy format as ReportDate, taken from UpdatedOn. An entity with
            // no update time gives an empty string.
            get { return this.UpdatedOn != null ? this.UpdatedOn.Value.ToString("dd-MMM-yyyy") : string.Empty; }
        }

        /// <summary>
        /// Must be called after NextDueDate changes, because IsOverDue is not recomputed by the
        /// setter. With no due date the previous flag is kept and no change is raised.
        /// </summary>
        public void SetOverDue()
        {
            if (this.NextDueDate != null)
            {
                // Compares dates only, so a form due today is not overdue until tomorrow; uses
                // local time.
                this._isOverDue = this.NextDueDate.Value.Date < DateTime.Now.Date;
                // Writes the field directly instead of going through the IsOverDue setter, so the
                // notification has to be raised here explicitly.
                this.RaisePropertyChanged(() => this.IsOverDue);
            }
        }

        #region storageinfos

        /// <summary>
        /// Each storage setter below writes through to the entity only when the value differs, so
        /// an unchanged value never marks the wrapper dirty. Change notification is still raised
        /// either way, but nothing happens at all while Entity is null.
        /// </summary>
        public DateTime? DateCompleted
        {
            // The null-conditional read yields null when there is no entity, which is the same
            // value an unset date gives.
            get { return this.Entity?.DateCompleted; }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks only, so two equal times that differ only
                    // in Kind count as unchanged and are not written.
                    if (!object.Equals(this.Entity.DateCompleted, value))
                    {
                        this.Entity.DateCompleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DateCompleted);
                }
            }
        }
        
        public DateTime? DateSent
        {
            get { return this.Entity?.DateSent; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DateSent, value))
                    {
                        this.Entity.DateSent = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.DateSent);
                }
            }
        }
        
        /// <summary>
        /// Nullable, so null, false and true are three distinct stored states. Going from null to
        /// false counts as a change and marks the record dirty.
        /// </summary>
        public Boolean? Deleted
        {
            get { return this.Entity?.Deleted; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Deleted, value))
                    {
                        this.Entity.Deleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Deleted);
                }
            }
        }
        
        /// <summary>
        /// Null when there is no entity or no value is stored, whereas IsLocked always reads a
        /// plain bool.
        /// </summary>
        public Boolean? Locked
        {
            get { return this.Entity?.Locked; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Locked, value))
                    {
                        this.Entity.Locked = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Locked);
                }
            }
        }
        
        public DateTime? LockedOn
        {
            get { return this.Entity?.LockedOn; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LockedOn, value))
                    {
                        this.Entity.LockedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LockedOn);
                }
            }
        }
        
        public DateTime? UnlockedOn
        {
            get { return this.Entity?.UnlockedOn; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.UnlockedOn, value))
                    {
                        this.Entity.UnlockedOn = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.UnlockedOn);
                }
            }
        }
        
        /// <summary>
        /// UpdatedOnStr is computed from this value on each read.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get { return this.Entity?.UpdatedOn; }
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
        
        public Boolean? IsApplicableForCopy
        {
            get { return this.Entity?.IsApplicableForCopy; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsApplicableForCopy, value))
                    {
                        this.Entity.IsApplicableForCopy = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsApplicableForCopy);
                }
            }
        }
        
        public Boolean? Deprecated
        {
            get { return this.Entity?.Deprecated; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Deprecated, value))
                    {
                        this.Entity.Deprecated = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Deprecated);
                }
            }
        }

        public DateTime? NextDueDate
        {
            get { return this.Entity?.NextDueDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NextDueDate, value))
                    {
                        this.Entity.NextDueDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.NextDueDate);
                }
            }
        }

        public DateTime? ManagementStartDate
        {
            get { return this.Entity?.ManagementStartDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ManagementStartDate, value))
                    {
                        this.Entity.ManagementStartDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ManagementStartDate);
                }
            }
        }

        /// <summary>
        /// Count of items linked to this e-form history entry.
        /// </summary>
        public int? LinkedCount
        {
            // Null both when there is no entity and when the entity carries no count, so a binding
            // cannot tell these two cases apart.
            get { return this.Entity?.LinkedCount; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed ints are compared by value, so setting the same count again does not
                    // mark the record dirty.
                    if (!object.Equals(this.Entity.LinkedCount, value))
                    {
                        this.Entity.LinkedCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LinkedCount);
                }
            }
        }
        #endregion

        /// <summary>
        /// Created on first access and reused; Cleanup drops it so a later access builds a fresh
        /// one.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<EformHistoryViewModel> LinksCountCommand
        {
            // The command is built without a CanExecute delegate, so it is always enabled. The row
            // to act on arrives as the command parameter.
            get { return this._linksCountCommand ?? (this._linksCountCommand = new GalaSoft.MvvmLight.Command.RelayCommand<EformHistoryViewModel>(this.LinksCountView)); }
        }

        /// <summary>
        /// Builds a detached EformHistory carrying only the fields the linked-items dialog needs,
        /// with the display name and interval already formatted the same way as EformName and
        /// EformTemplateInterval. A null parameter does nothing.
        /// </summary>
        private void LinksCountView(EformHistoryViewModel detail)
        {
            // The interval test here checks for blank before "0", the reverse order of
            // EformTemplateInterval, but both give "Per Event" for the same inputs. It reads the
            // entity's Interval rather than the wrapper's own interval field.
            if (detail != null)
            {
                // Uses the passed row's values, not this instance's, so one command can serve any
                // row it is bound to.
                var eformData = new EformHistory
                {
                    EformHistoryId = detail.EformHistoryId,
                    TemplateDescription = string.IsNullOrWhiteSpace(detail.KeyName) ?  detail.TemplateDescription : detail.TemplateDescription + $" ({detail.KeyName})",
                    DateCompleted = detail.DateCompleted,
                    Interval = !(!string.IsNullOrWhiteSpace(detail.Interval) && !string.Equals(detail.Interval, "0")) ? "Per Event" : detail.Interval,
                    NextDueDate = detail.NextDueDate,
                    UpdatedBy = detail.UpdatedBy,
                    UpdatedOn = detail.UpdatedOn,
                    VesId = detail.VesId
                };
                // Opened with this view model's navigation context even though the data comes from
                // the parameter.
                VMService.ModuleNavigationService.Vessel.NavigateToEformLinkedShowDialog(this.NavigationContext, eformData);
            }
        }

        public override void Cleanup()
        {
            // Clearing the field releases the command and its delegate, which holds a reference to
            // this instance.
            if (this._linksCountCommand != null) this._linksCountCommand = null;
            base.Cleanup();
        }



        /// <summary>
        /// Setting it always raises change, even with the same value, and never touches the entity
        /// or the dirty state.
        /// </summary>
        public bool IsOverDue
        {
            get { return _isOverDue; }
            set
            {
                _isOverDue = value;
                RaisePropertyChanged(() => IsOverDue);
            }
        }

        /// <summary>
        /// Gets or sets whether the record is already linked to the item the link dialog was opened
        /// for.
        /// </summary>
        public bool IsAlreadyLinked
        {
            // A view-only flag like IsOverDue: it has no entity field and causes no dirty mark.
            get { return _isAlreadyLinked; }
            set
            {
                _isAlreadyLinked = value;
                RaisePropertyChanged(() => IsAlreadyLinked);
            }
        }

        /// <summary>
        /// Feeds EformName and the dialog's TemplateDescription; in both, a whitespace-only key
        /// name is treated as absent.
        /// </summary>
        public string KeyName
        {
            get { return Entity != null ? Entity.KeyName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.KeyName, value))
                    {
                        Entity.KeyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.KeyName);
                }
            }
        }

        /// <summary>
        /// Null when there is no entity; EformName then shows only the bracketed key name or an
        /// empty string.
        /// </summary>
        public string TemplateDescription
        {
            get { return Entity != null ? Entity.TemplateDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemplateDescription, value))
                    {
                        Entity.TemplateDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TemplateDescription);
                }
            }
        }

        /// <summary>
        /// The identifier is editable through the same pattern, so assigning a different id marks
        /// the record dirty like any other field.
        /// </summary>
        public string EformHistoryId
        {
            get { return Entity != null ? Entity.EformHistoryId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EformHistoryId, value))
                    {
                        Entity.EformHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EformHistoryId);
                }
            }
        }

        public string EformTemplateId
        {
            get { return Entity != null ? Entity.EformTemplateId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EformTemplateId, value))
                    {
                        Entity.EformTemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EformTemplateId);
                }
            }
        }

        /// <summary>
        /// Kept as raw text that nothing here parses or checks. Any difference in the string,
        /// including whitespace, marks the record dirty.
        /// </summary>
        public string Jsondata
        {
            get { return Entity != null ? Entity.Jsondata : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Jsondata, value))
                    {
                        Entity.Jsondata = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Jsondata);
                }
            }
        }

        /// <summary>
        /// Copied unchanged into the data for the linked-items dialog.
        /// </summary>
        public string UpdatedBy
        {
            get { return Entity != null ? Entity.UpdatedBy : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        /// <summary>
        /// Raw entity value, so "0" stays "0" here; only the display properties and the dialog copy
        /// map it to "Per Event".
        /// </summary>
        public string Interval
        {
            get { return Entity == null ? default(string) : Entity.Interval; }
            set
            {
                if (Entity != null)
                {
                    // Unqualified Equals resolves to the static object.Equals, the same comparison
                    // the other setters use.
                    if (!Equals(Entity.Interval, value))
                    {
                        Entity.Interval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Interval);
                }
            }
        }

        /// <summary>
        /// Carried into the dialog data together with the history id.
        /// </summary>
        public string VesId
        {
            get { return Entity == null ? default(string) : Entity.VesId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
    }
}
