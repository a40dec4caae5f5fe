/*
 * Presents one linked defect corrective action as a bindable row by wrapping a
 * LinkedDefectCorrectiveActionResponse entity, with each property reading from and writing to that
 * entity. Every setter takes the same path: a partial Changing hook, a value comparison, then, on
 * a real change, the entity write, a conditional dirty mark and a Changed hook, and finally
 * PropertyChanged. ViewDefectDetailsCommand is the class's one action; when run, it reads ID,
 * VesselId, DwoId and MacId and asks the defect manager navigation service to open the defect
 * dialog. Constructors either wrap a caller's entity or build an empty one, passing false or true
 * as the base's third flag, and then run the creation and initialisation hooks in a fixed order.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class LinkedDefectCorrectiveActionResponseViewModel : BaseEntityWrapper<LinkedDefectCorrectiveActionResponse>
    {
        #region Main Properties
        /// <summary>
        /// Entity-backed properties below follow the same rules as elsewhere: type default on a
        /// null entity, writes ignored while it is null, and dirty marking only on a real change.
        /// </summary>
        public string VmaId
        {
            // Reads straight through to the entity with nothing cached on the wrapper, so changes
            // made directly on the entity show on the next read, though without a PropertyChanged
            // from this class.
            get
            {
                return Entity == null ? default : Entity.VmaId;
            }
            set
            {
                // A write made while Entity is null is discarded rather than held for later, so
                // attaching an entity afterwards will not apply it.
                if (Entity != null)
                {
                    // The Changing hook may rewrite value by reference before it is compared, so
                    // any adjustment it makes decides whether the row turns dirty.
                    OnVmaIdChanging(ref value);
                    // The static object.Equals compares strings by ordinal value, so "abc" against
                    // "ABC" counts as a change, and so does null against an empty string, both of
                    // which mark the row dirty.
                    if (!Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        // The entity is written before the dirty mark and the Changed hook, so
                        // both already see the new value when they read the property.
                        AddConditionalIsDirty();
                        OnVmaIdChanged();
                    }
                    // Raised even when the value is unchanged, so a re-assignment still refreshes
                    // bound views.
                    RaisePropertyChanged(() => this.VmaId);
                }
            }
        }
        /// <summary>
        /// Not read by any method of this class; it only carries the entity's value to bindings and
        /// follows the VmaId pattern exactly.
        /// </summary>
        public string VmaSourcePkId
        {
            get
            {
                return Entity == null ? default : Entity.VmaSourcePkId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVmaSourcePkIdChanging(ref value);
                    if (!Equals(Entity.VmaSourcePkId, value))
                    {
                        Entity.VmaSourcePkId = value;
                        AddConditionalIsDirty();
                        OnVmaSourcePkIdChanged();
                    }
                    RaisePropertyChanged(() => this.VmaSourcePkId);
                }
            }
        }
        /// <summary>
        /// Also read by no method here; among the string keys, ViewDefectDetails uses only
        /// VesselId, DwoId and MacId, together with the base ID.
        /// </summary>
        public string VmaRelatedPkId
        {
            get
            {
                return Entity == null ? default : Entity.VmaRelatedPkId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVmaRelatedPkIdChanging(ref value);
                    if (!Equals(Entity.VmaRelatedPkId, value))
                    {
                        Entity.VmaRelatedPkId = value;
                        AddConditionalIsDirty();
                        OnVmaRelatedPkIdChanged();
                    }
                    RaisePropertyChanged(() => this.VmaRelatedPkId);
                }
            }
        }
        /// <summary>
        /// Forwarded as the dialog's VesselId when defect details open; a null or blank value is
        /// passed on as it is, with no check first.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity == null ? default : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        /// <summary>
        /// Passed as the action to preselect when the defect details open, so it must identify this
        /// corrective action within the defect.
        /// </summary>
        public string MacId
        {
            get
            {
                return Entity == null ? default : Entity.MacId;
            }
            set
            {
                if (Entity != null)
                {
                    OnMacIdChanging(ref value);
                    if (!Equals(Entity.MacId, value))
                    {
                        Entity.MacId = value;
                        AddConditionalIsDirty();
                        OnMacIdChanged();
                    }
                    RaisePropertyChanged(() => this.MacId);
                }
            }
        }
        /// <summary>
        /// Display-only in this class; nothing here reads it, so renaming or reformatting it
        /// affects bindings only.
        /// </summary>
        public string ActionTitle
        {
            get
            {
                return Entity == null ? default : Entity.ActionTitle;
            }
            set
            {
                if (Entity != null)
                {
                    OnActionTitleChanging(ref value);
                    if (!Equals(Entity.ActionTitle, value))
                    {
                        Entity.ActionTitle = value;
                        AddConditionalIsDirty();
                        OnActionTitleChanged();
                    }
                    RaisePropertyChanged(() => this.ActionTitle);
                }
            }
        }
        /// <summary>
        /// Used as the defect work order key when opening details; a null value is forwarded
        /// unchanged.
        /// </summary>
        public string DwoId
        {
            get
            {
                return Entity == null ? default : Entity.DwoId;
            }
            set
            {
                if (Entity != null)
                {
                    OnDwoIdChanging(ref value);
                    if (!Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                        OnDwoIdChanged();
                    }
                    RaisePropertyChanged(() => this.DwoId);
                }
            }
        }
        public string DefectName
        {
            get
            {
                return Entity == null ? default : Entity.DefectName;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefectNameChanging(ref value);
                    if (!Equals(Entity.DefectName, value))
                    {
                        Entity.DefectName = value;
                        AddConditionalIsDirty();
                        OnDefectNameChanged();
                    }
                    RaisePropertyChanged(() => this.DefectName);
                }
            }
        }
        /// <summary>
        /// Stored as a string, so values sort and compare as text; for example "10" orders before
        /// "9" in any text-based sort.
        /// </summary>
        public string DefectNumber
        {
            get
            {
                return Entity == null ? default : Entity.DefectNumber;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefectNumberChanging(ref value);
                    if (!Equals(Entity.DefectNumber, value))
                    {
                        Entity.DefectNumber = value;
                        AddConditionalIsDirty();
                        OnDefectNumberChanged();
                    }
                    RaisePropertyChanged(() => this.DefectNumber);
                }
            }
        }
        public string DefectStatus
        {
            get
            {
                return Entity == null ? default : Entity.DefectStatus;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefectStatusChanging(ref value);
                    if (!Equals(Entity.DefectStatus, value))
                    {
                        Entity.DefectStatus = value;
                        AddConditionalIsDirty();
                        OnDefectStatusChanged();
                    }
                    RaisePropertyChanged(() => this.DefectStatus);
                }
            }
        }
        /// <summary>
        /// Held separately from DefectStatus; setting either one never updates the other, so
        /// callers must keep the pair consistent themselves.
        /// </summary>
        public string DefectStatusShortCode
        {
            get
            {
                return Entity == null ? default : Entity.DefectStatusShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    OnDefectStatusShortCodeChanging(ref value);
                    if (!Equals(Entity.DefectStatusShortCode, value))
                    {
                        Entity.DefectStatusShortCode = value;
                        AddConditionalIsDirty();
                        OnDefectStatusShortCodeChanged();
                    }
                    RaisePropertyChanged(() => this.DefectStatusShortCode);
                }
            }
        }
        public string Category
        {
            get
            {
                return Entity == null ? default : Entity.Category;
            }
            set
            {
                if (Entity != null)
                {
                    OnCategoryChanging(ref value);
                    if (!Equals(Entity.Category, value))
                    {
                        Entity.Category = value;
                        AddConditionalIsDirty();
                        OnCategoryChanged();
                    }
                    RaisePropertyChanged(() => this.Category);
                }
            }
        }
        /// <summary>
        /// A free string rather than a date, so no parsing or range check is applied to it, unlike
        /// DefectDueDate.
        /// </summary>
        public string PlannedFor
        {
            get
            {
                return Entity == null ? default : Entity.PlannedFor;
            }
            set
            {
                if (Entity != null)
                {
                    OnPlannedForChanging(ref value);
                    if (!Equals(Entity.PlannedFor, value))
                    {
                        Entity.PlannedFor = value;
                        AddConditionalIsDirty();
                        OnPlannedForChanged();
                    }
                    RaisePropertyChanged(() => this.PlannedFor);
                }
            }
        }
        public DateTime? DefectDueDate
        {
            get
            {
                // Explicit nullable default so a missing entity yields null rather than
                // DateTime.MinValue.
                return Entity == null ? default(DateTime?) : Entity.DefectDueDate;
            }
            // DateTime equality compares ticks only, so writing the same instant with a different
            // DateTimeKind counts as unchanged and adds no dirty mark.
            set
            {
                if (Entity != null)
                {
                    OnDefectDueDateChanging(ref value);
                    // Object.Equals compares nullable dates by value; two nulls count as
                    // unchanged.
                    if (!Equals(Entity.DefectDueDate, value))
                    {
                        Entity.DefectDueDate = value;
                        AddConditionalIsDirty();
                        OnDefectDueDateChanged();
                    }
                    RaisePropertyChanged(() => this.DefectDueDate);
                }
            }
        }

        #endregion
        #region Command
        /// <summary>
        /// Created lazily on first access and then reused, so every binding shares one command
        /// instance.
        /// </summary>
        private RelayCommand _viewDefectDetailsCommand;
        /// <summary>
        /// RelayCommand without a type argument ignores any CommandParameter the view supplies, so
        /// the row's own properties are the only input to ViewDefectDetails.
        /// </summary>
        public RelayCommand ViewDefectDetailsCommand
        {
            get
            {
                // The command has no CanExecute predicate, so it is always enabled, even when
                // DwoId or MacId is null.
                return _viewDefectDetailsCommand ?? (_viewDefectDetailsCommand = new RelayCommand(ViewDefectDetails));
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="LinkedDefectCorrectiveActionResponseViewModel"/> over an existing entity.
        /// </summary>
        public LinkedDefectCorrectiveActionResponseViewModel(LinkedDefectCorrectiveActionResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="LinkedDefectCorrectiveActionResponseViewModel"/> over an existing entity.
        /// </summary>
        public LinkedDefectCorrectiveActionResponseViewModel(LinkedDefectCorrectiveActionResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnCreated runs here as well, even though the entity came from the caller, and it
            // runs before OnInitialised, so creation hooks already see the supplied entity's
            // values.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new empty entity, so Entity is set from the start and property writes apply at
        /// once.
        /// </summary>
        public LinkedDefectCorrectiveActionResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LinkedDefectCorrectiveActionResponse(), context, true, isStartMarkingDirty, true)
        {
            // Creation hooks run before initialisation, in this fixed order.
            OnCreated();
            // Because the empty entity comes from new LinkedDefectCorrectiveActionResponse(), the
            // getters return whatever defaults that type sets, for example null strings and null
            // DefectDueDate when it sets none.
            this.OnInitialised();
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// Opens the defect dialog read-only with the corrective action tab preselected on this
        /// row's MacId, so the user lands on the matching action.
        /// </summary>
        private void ViewDefectDetails()
        {
            // Values are read when the command runs, not when it is created, so edits made to the
            // row before a click are what get sent; ParentId takes the wrapper's ID, while the
            // work order key comes from DwoId.
            AddDefectNavigationViewParameters parameters = new AddDefectNavigationViewParameters()
            {
                ParentId = ID,
                VesselId = VesselId,
                DefectWorkOrderId = DwoId,
                IsViewMode = true,
                IsSelectedCorrectiveActionTab = true,
                SelectedCorrectiveActionId = MacId
            };
            // Navigation uses this wrapper's NavigationContext, so the dialog opens within the
            // same context the row was created with.
            VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectDialog(NavigationContext, parameters);
        }
        #endregion
        /// <summary>
        /// Under C# partial method rules, a hook with no implementing declaration is removed along
        /// with every call to it, so the setter then reduces to compare, store, mark dirty and
        /// notify.
        /// </summary>
        partial void OnVmaIdChanging(ref string value);
        partial void OnVmaIdChanged();
        partial void OnVmaSourcePkIdChanging(ref string value);
        partial void OnVmaSourcePkIdChanged();
        partial void OnVmaRelatedPkIdChanging(ref string value);
        partial void OnVmaRelatedPkIdChanged();
        /// <summary>
        /// A Changing hook that turns value into the stored one suppresses the entity write, the
        /// dirty mark and the Changed call, but PropertyChanged is still raised.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        /// <summary>
        /// Changing hooks take value by reference because they may replace it before the
        /// comparison, while Changed hooks get no argument and must read the property to see the
        /// stored value.
        /// </summary>
        partial void OnMacIdChanging(ref string value);
        partial void OnMacIdChanged();
        partial void OnActionTitleChanging(ref string value);
        partial void OnActionTitleChanged();
        /// <summary>
        /// A DwoId rewritten in this hook is what ViewDefectDetails later sends as
        /// DefectWorkOrderId.
        /// </summary>
        partial void OnDwoIdChanging(ref string value);
        partial void OnDwoIdChanged();
        partial void OnDefectNameChanging(ref string value);
        partial void OnDefectNameChanged();
        partial void OnDefectNumberChanging(ref string value);
        partial void OnDefectNumberChanged();
        partial void OnDefectStatusChanging(ref string value);
        partial void OnDefectStatusChanged();
        partial void OnDefectStatusShortCodeChanging(ref string value);
        partial void OnDefectStatusShortCodeChanged();
        partial void OnCategoryChanging(ref string value);
        partial void OnCategoryChanged();
        partial void OnPlannedForChanging(ref string value);
        partial void OnPlannedForChanged();
        /// <summary>
        /// The hook receives DateTime? by reference, so it can set null to clear the due date
        /// before the comparison decides whether the row turns dirty.
        /// </summary>
        partial void OnDefectDueDateChanging(ref DateTime? value);
        partial void OnDefectDueDateChanged();
    }
}
