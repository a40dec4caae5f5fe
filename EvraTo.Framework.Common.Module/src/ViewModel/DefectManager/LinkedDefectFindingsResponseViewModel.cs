/*
 * Wraps a LinkedDefectFindingsResponse entity for binding. Each entity field is exposed as a
 * property whose getter falls back to null or a default when no entity is attached, and whose
 * setter writes through to the entity, marks the wrapper dirty and raises change notification. It
 * also keeps view-only state that is never written to the entity: a KPI colour for the action
 * counts, a composed responsibility text, flags, and the vessel id and name. Three lazily built
 * commands open the linked inspection, open it on its manage-actions view, or hand the row to an
 * owner's OnDeleted callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class LinkedDefectFindingsResponseViewModel : BaseEntityWrapper<LinkedDefectFindingsResponse>
    {
        #region Properties

        #region MasterEntityProperties
        /// <summary>
        /// Every master-entity property below follows the same pattern. The getter returns null, or
        /// the type's default, when Entity is null, so bindings read a blank value instead of
        /// failing before an entity is attached.
        /// </summary>
        public string VmaId
        {
            get
            {
                return Entity != null ? Entity.VmaId : null;
            }

            // With no entity attached the setter does nothing at all, not even a change
            // notification, so a value assigned then is lost.
            set
            {
                if (Entity != null)
                {
                    // The Changing hook receives the value by ref and may rewrite it before it is
                    // compared and stored.
                    this.OnVmaIdChanging(ref value);
                    // Object.Equals treats two nulls as equal and compares strings by content.
                    // Assigning the same text again therefore leaves the entity, the dirty state
                    // and the Changed hook untouched.
                    if (!Object.Equals(Entity.VmaId, value))
                    {
                        Entity.VmaId = value;
                        // Dirty marking comes after the store and before the Changed hook, so the
                        // hook runs with the new value already in the entity.
                        AddConditionalIsDirty();
                        this.OnVmaIdChanged();
                    }
                    // Notification is raised even when nothing changed, for instance when the
                    // Changing hook turned the value back into the stored one, so bound controls
                    // re-read it either way.
                    this.RaisePropertyChanged(() => this.VmaId);
                }
            }
        }

        /// <summary>
        /// InspectionId identifies the inspection that both navigation commands open.
        /// </summary>
        public string InspectionId
        {
            get
            {
                return Entity != null ? Entity.InspectionId : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnInspectionIdChanging(ref value);
                    if (!Object.Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        AddConditionalIsDirty();
                        this.OnInspectionIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.InspectionId);
                }
            }
        }

        /// <summary>
        /// FindingId decides, in View and NavigateManageActions, whether the finding tab is
        /// selected: a null, empty or whitespace id leaves it unselected.
        /// </summary>
        public string FindingId
        {
            get
            {
                return Entity != null ? Entity.FindingId : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnFindingIdChanging(ref value);
                    if (!Object.Equals(Entity.FindingId, value))
                    {
                        Entity.FindingId = value;
                        AddConditionalIsDirty();
                        this.OnFindingIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.FindingId);
                }
            }
        }

        public string VesselReferenceNo
        {
            get
            {
                return Entity != null ? Entity.VesselReferenceNo : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnVesselReferenceNoChanging(ref value);
                    if (!Object.Equals(Entity.VesselReferenceNo, value))
                    {
                        Entity.VesselReferenceNo = value;
                        AddConditionalIsDirty();
                        this.OnVesselReferenceNoChanged();
                    }
                    this.RaisePropertyChanged(() => this.VesselReferenceNo);
                }
            }
        }

        public string InspectionReferenceNo
        {
            get
            {
                return Entity != null ? Entity.InspectionReferenceNo : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnInspectionReferenceNoChanging(ref value);
                    if (!Object.Equals(Entity.InspectionReferenceNo, value))
                    {
                        Entity.InspectionReferenceNo = value;
                        AddConditionalIsDirty();
                        this.OnInspectionReferenceNoChanged();
                    }
                    this.RaisePropertyChanged(() => this.InspectionReferenceNo);
                }
            }
        }

        public string CategoryId
        {
            get
            {
                return Entity != null ? Entity.CategoryId : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnCategoryIdChanging(ref value);
                    if (!Object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                        this.OnCategoryIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.CategoryId);
                }
            }
        }

        public string CategoryName
        {
            get
            {
                return Entity != null ? Entity.CategoryName : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnCategoryNameChanging(ref value);
                    if (!Object.Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                        this.OnCategoryNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.CategoryName);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnDescriptionChanging(ref value);
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        this.OnDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        /// <summary>
        /// AssignedToName is the source for Responsibility only when VlkIdResponsibility is blank.
        /// </summary>
        public string AssignedToName
        {
            get
            {
                return Entity != null ? Entity.AssignedToName : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnAssignedToNameChanging(ref value);
                    if (!Object.Equals(Entity.AssignedToName, value))
                    {
                        Entity.AssignedToName = value;
                        AddConditionalIsDirty();
                        this.OnAssignedToNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.AssignedToName);
                }
            }
        }

        /// <summary>
        /// DueDate is sent as both the from and the to date of the navigation range, so both ends
        /// are the same value; a null due date is passed through as null for both.
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                return Entity != null ? Entity.DueDate : default(DateTime?);
            }

            set
            {
                if (Entity != null)
                {
                    this.OnDueDateChanging(ref value);
                    // For the nullable date, null against null counts as unchanged, while a date
                    // against null counts as a change.
                    if (!Object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        this.OnDueDateChanged();
                    }
                    this.RaisePropertyChanged(() => this.DueDate);
                }
            }
        }

        public string InspectionTypeId
        {
            get
            {
                return Entity != null ? Entity.InspectionTypeId : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnInspectionTypeIdChanging(ref value);
                    if (!Object.Equals(Entity.InspectionTypeId, value))
                    {
                        Entity.InspectionTypeId = value;
                        AddConditionalIsDirty();
                        this.OnInspectionTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.InspectionTypeId);
                }
            }
        }

        public string InspectionTypeName
        {
            get
            {
                return Entity != null ? Entity.InspectionTypeName : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnInspectionTypeNameChanging(ref value);
                    if (!Object.Equals(Entity.InspectionTypeName, value))
                    {
                        Entity.InspectionTypeName = value;
                        AddConditionalIsDirty();
                        this.OnInspectionTypeNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.InspectionTypeName);
                }
            }
        }

        public bool IsRootAndDirectClauseMandatory
        {
            get
            {
                // Without an entity this reads as false.
                return Entity != null ? Entity.IsRootAndDirectClauseMandatory : default(bool);
            }

            set
            {
                if (Entity != null)
                {
                    this.OnIsRootAndDirectClauseMandatoryChanging(ref value);
                    if (!Object.Equals(Entity.IsRootAndDirectClauseMandatory, value))
                    {
                        Entity.IsRootAndDirectClauseMandatory = value;
                        AddConditionalIsDirty();
                        this.OnIsRootAndDirectClauseMandatoryChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsRootAndDirectClauseMandatory);
                }
            }
        }

        /// <summary>
        /// ManageActionCount gates NavigateManageActionsCommand and drives the colour chosen in
        /// SetManageActionColor; without an entity it reads as 0.
        /// </summary>
        public int ManageActionCount
        {
            get
            {
                return Entity != null ? Entity.ManageActionCount : default(int);
            }

            set
            {
                if (Entity != null)
                {
                    this.OnManageActionCountChanging(ref value);
                    if (!Object.Equals(Entity.ManageActionCount, value))
                    {
                        Entity.ManageActionCount = value;
                        AddConditionalIsDirty();
                        this.OnManageActionCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.ManageActionCount);
                }
            }
        }

        /// <summary>
        /// ClearedActionCount is nullable, and a null count never yields the green signal.
        /// </summary>
        public int? ClearedActionCount
        {
            get
            {
                return Entity != null ? Entity.ClearedActionCount : default(int?);
            }

            set
            {
                if (Entity != null)
                {
                    this.OnClearedActionCountChanging(ref value);
                    if (!Object.Equals(Entity.ClearedActionCount, value))
                    {
                        Entity.ClearedActionCount = value;
                        AddConditionalIsDirty();
                        this.OnClearedActionCountChanged();
                    }
                    this.RaisePropertyChanged(() => this.ClearedActionCount);
                }
            }
        }

        /// <summary>
        /// A non-blank VlkIdResponsibility makes SetResponsibilityName take Responsibility from
        /// RankName, RoleName or ThirdPartyPosition instead of AssignedToName.
        /// </summary>
        public string VlkIdResponsibility
        {
            get
            {
                return Entity != null ? Entity.VlkIdResponsibility : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnVlkIdResponsibilityChanging(ref value);
                    if (!Object.Equals(Entity.VlkIdResponsibility, value))
                    {
                        Entity.VlkIdResponsibility = value;
                        AddConditionalIsDirty();
                        this.OnVlkIdResponsibilityChanged();
                    }
                    this.RaisePropertyChanged(() => this.VlkIdResponsibility);
                }
            }
        }

        public string RankId
        {
            get
            {
                return Entity != null ? Entity.RankId : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnRankIdChanging(ref value);
                    if (!Object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        this.OnRankIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.RankId);
                }
            }
        }

        /// <summary>
        /// RankName, RoleName and ThirdPartyPosition are tried in that order by
        /// SetResponsibilityName.
        /// </summary>
        public string RankName
        {
            get
            {
                return Entity != null ? Entity.RankName : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnRankNameChanging(ref value);
                    if (!Object.Equals(Entity.RankName, value))
                    {
                        Entity.RankName = value;
                        AddConditionalIsDirty();
                        this.OnRankNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.RankName);
                }
            }
        }

        public string RoleName
        {
            get
            {
                return Entity != null ? Entity.RoleName : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnRoleNameChanging(ref value);
                    if (!Object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                        this.OnRoleNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.RoleName);
                }
            }
        }

        public string ThirdPartyPosition
        {
            get
            {
                return Entity != null ? Entity.ThirdPartyPosition : null;
            }

            set
            {
                if (Entity != null)
                {
                    this.OnThirdPartyPositionChanging(ref value);
                    if (!Object.Equals(Entity.ThirdPartyPosition, value))
                    {
                        Entity.ThirdPartyPosition = value;
                        AddConditionalIsDirty();
                        this.OnThirdPartyPositionChanged();
                    }
                    this.RaisePropertyChanged(() => this.ThirdPartyPosition);
                }
            }
        }
        #endregion MasterEntityProperties

        /// <summary>
        /// Backing field for the KPI signal computed by SetManageActionColor; it lives only on the
        /// wrapper and is not stored in the entity.
        /// </summary>
        private KPI _manageActionColor;
        public KPI ManageActionColor
        {
            get
            {
                return _manageActionColor;
            }

            set
            {
                this.Set(() => this.ManageActionColor, ref _manageActionColor, value);
            }
        }

        /// <summary>
        /// Public callback an owner assigns to take this row out of its collection. While it is
        /// null, DeleteFindingCommand cannot execute. Cleanup resets it to null.
        /// </summary>
        public Action<LinkedDefectFindingsResponseViewModel> OnDeleted = null;

        /// <summary>
        /// Wrapper-only flag; DeleteFinding does not set it.
        /// </summary>
        private bool _isDeleted;
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                this.Set(() => this.IsDeleted, ref _isDeleted, value);
            }
        }

        /// <summary>
        /// Vessel id used as VesselId and as the menu item identifier in both navigation parameter
        /// sets. It is set by the four-argument constructor or the VesselId property.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Vessel name supplied by the four-argument constructor.
        /// </summary>
        private string _vesselName;

        /// <summary>
        /// Wrapper-only flag, not stored in the entity and not counted as a dirty change.
        /// </summary>
        private bool _isAddButton;
        public bool IsAddButton
        {
            get
            {
                return _isAddButton;
            }
            set
            {
                this.Set(() => this.IsAddButton, ref _isAddButton, value);
            }
        }

        private string _responsibility;
        /// <summary>
        /// Text shown for who is responsible, filled by SetResponsibilityName. Like the other
        /// wrapper-only properties, it is never written to the entity.
        /// </summary>
        public string Responsibility
        {
            get
            {
                return _responsibility;
            }
            set
            {
                this.Set(() => this.Responsibility, ref _responsibility, value);
            }
        }

        #endregion Properties

        #region Commands
        
        /// <summary>
        /// Each command is created on first access and cached, so every binding gets the same
        /// instance until Cleanup clears the field; a later access then builds a new one.
        /// </summary>
        private RelayCommand _viewCommand;
        public RelayCommand ViewCommand
        {
            get
            {
                return _viewCommand ?? (_viewCommand = new RelayCommand(this.View));
            }
        }

        private RelayCommand _navigateManageActionsCommand;
        public RelayCommand NavigateManageActionsCommand
        {
            get
            {
                // The can-execute check passes only while ManageActionCount is above zero.
                return _navigateManageActionsCommand ?? (_navigateManageActionsCommand = new RelayCommand(this.NavigateManageActions, this.CanNavigateManageActions));
            }
        }

        private RelayCommand _deleteFindingCommand;
        public RelayCommand DeleteFindingCommand
        {
            get
            {
                // Deletion is enabled only while OnDeleted is assigned.
                return _deleteFindingCommand ?? (_deleteFindingCommand = new RelayCommand(this.DeleteFinding, this.CanDeleteFinding));
            }
        }

        #endregion Commands

        #region Constructors
        /// <summary>
        /// Builds a wrapper around a fresh, empty entity. Unlike the entity-taking constructors, it
        /// passes true as the base's third argument and runs OnCreated before OnInitialised.
        /// </summary>
        public LinkedDefectFindingsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LinkedDefectFindingsResponse(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true.
        /// </summary>
        public LinkedDefectFindingsResponseViewModel(LinkedDefectFindingsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity, passes false as the base's third argument, and runs only
        /// OnInitialised.
        /// </summary>
        public LinkedDefectFindingsResponseViewModel(LinkedDefectFindingsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        /// <summary>
        /// Chains through the two-argument constructor first, so OnInitialised has already run
        /// while _vesselId and _vesselName were still null; the vessel values are assigned only
        /// afterwards.
        /// </summary>
        public LinkedDefectFindingsResponseViewModel(LinkedDefectFindingsResponse entity, INavigationContext context, string vesselId, string vesselName)
            : this(entity, context)
        {
            this._vesselId = vesselId;
            this._vesselName = vesselName;
        }

        #endregion Constructors        

        #region Functions        

        /// <summary>
        /// Opens the linked inspection. InspectionId and FindingId go to the constructor and again
        /// through the initializer, whose assignments run last and so are the ones kept.
        /// </summary>
        private void View()
        {
            // Both dates come from DueDate, and the filter is a vessel-dashboard menu item keyed
            // by the vessel id. A null _vesselId therefore reaches both the vessel argument and
            // the filter identifier as null.
            InspectionsStartParameters parameter = new InspectionsStartParameters(this.DueDate, this.DueDate, this._vesselId, this.InspectionId, InspectionsFilter.All, new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem { UserMenuItemType = UserMenuItemType.VesselDashVerticalBar, Identifier = this._vesselId })
            {
                InspectionId = this.InspectionId,                
                FindingId = this.FindingId,
                IsFindingTabSelected = (!string.IsNullOrWhiteSpace(this.FindingId)) ? true : false
            };
            // Navigation goes through the inspection part of the module navigation service,
            // reached via VMService.
            this.VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(parameter);
        }

        /// <summary>
        /// Picks the signal from the two counts, tested in order: green when the cleared count is
        /// known and equals a positive action count, no colour when the action count is zero, red
        /// otherwise. For example, 3 and 3 gives green; 0 with any cleared count gives no colour; 3
        /// and 2, 3 and null, or 2 and 5 give red. A negative action count also gives red, since it
        /// is neither positive nor zero.
        /// </summary>
        private void SetManageActionColor()
        {
            // With a null cleared count the lifted equality would be false in any case, so such
            // rows fall through to the later branches.
            if (this.ClearedActionCount != null && this.ManageActionCount > 0
                && this.ManageActionCount == this.ClearedActionCount)
            {
                this.ManageActionColor = KPI.GreenSignal;
            }
            else if (this.ManageActionCount == 0)
            {
                this.ManageActionColor = KPI.NoColor;
            }
            else
            {
                // Red also covers rows whose actions exist but whose cleared count is still null.
                this.ManageActionColor = KPI.RedSignal;
            }
        }

        /// <summary>
        /// Backs the can-execute side of NavigateManageActionsCommand; a row with no actions cannot
        /// open the actions view.
        /// </summary>
        private bool CanNavigateManageActions()
        {
            return this.ManageActionCount > 0;
        }

        /// <summary>
        /// Targets the same inspection as View, but builds the parameters through the parameterless
        /// constructor with every field set in the initializer. It adds IsManageActionsSelected so
        /// the inspection opens on its actions.
        /// </summary>
        private void NavigateManageActions()
        {
            InspectionsStartParameters parameter = new InspectionsStartParameters
            {
                FromDate = this.DueDate,
                ToDate = this.DueDate,
                VesselId = this._vesselId,
                InspectionId = this.InspectionId,                                
                InspectionFilter = InspectionsFilter.All,
                Filter = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem { UserMenuItemType = UserMenuItemType.VesselDashVerticalBar, Identifier = this._vesselId },
                FindingId = this.FindingId,
                IsFindingTabSelected = (!string.IsNullOrWhiteSpace(this.FindingId)) ? true : false,
                IsManageActionsSelected = true
            };
            this.VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(parameter);
        }

        /// <summary>
        /// A finding can be deleted while an owner listens to take it out of its collection.
        /// </summary>
        private bool CanDeleteFinding()
        {
            return this.OnDeleted != null;
        }

        /// <summary>
        /// Hands this wrapper to the owner's callback. The null check repeats CanDeleteFinding, so
        /// a direct Execute with no subscriber does nothing.
        /// </summary>
        private void DeleteFinding()
        {
            if (this.OnDeleted != null)
                this.OnDeleted(this);
        }

        /// <summary>
        /// Composes Responsibility. With a non-blank VlkIdResponsibility, the first non-blank of
        /// RankName, RoleName and ThirdPartyPosition wins, and AssignedToName is ignored even when
        /// filled. Otherwise AssignedToName is used. When every candidate on the chosen branch is
        /// blank, Responsibility keeps its previous value rather than being cleared. For example, a
        /// blank RankName with a filled RoleName yields the role name.
        /// </summary>
        private void SetResponsibilityName()
        {
            if (!string.IsNullOrWhiteSpace(this.VlkIdResponsibility))
            {
                if (!string.IsNullOrWhiteSpace(this.RankName))
                    this.Responsibility = this.RankName;
                else if (!string.IsNullOrWhiteSpace(this.RoleName))
                    this.Responsibility = this.RoleName;
                else if (!string.IsNullOrWhiteSpace(this.ThirdPartyPosition))
                    this.Responsibility = this.ThirdPartyPosition;
            }
            else if (!string.IsNullOrWhiteSpace(this.AssignedToName))
            {
                this.Responsibility = this.AssignedToName;
            }
        }

        /// <summary>
        /// Drops the owner's delete callback and the three cached commands, whose delegates point
        /// back at this instance, before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (this.OnDeleted != null)
                this.OnDeleted = null;

            if (this._viewCommand != null)
                this._viewCommand = null;
            if (this._navigateManageActionsCommand != null)
                this._navigateManageActionsCommand = null;
            if (this._deleteFindingCommand != null)
                this._deleteFindingCommand = null;

            base.Cleanup();
        }

        #endregion Functions
        /// <summary>
        /// Hooks the property setters call in pairs: the Changing hook before the comparison, with
        /// the value by ref, and the Changed hook only after an actual change. A partial method
        /// given no body is removed together with its calls, so an unused hook costs nothing.
        /// </summary>
        partial void OnVmaIdChanging(ref string value);
        partial void OnVmaIdChanged();
        partial void OnInspectionIdChanging(ref string value);
        partial void OnInspectionIdChanged();
        partial void OnFindingIdChanging(ref string value);
        partial void OnFindingIdChanged();
        partial void OnVesselReferenceNoChanging(ref string value);
        partial void OnVesselReferenceNoChanged();
        partial void OnInspectionReferenceNoChanging(ref string value);
        partial void OnInspectionReferenceNoChanged();
        partial void OnCategoryIdChanging(ref string value);
        partial void OnCategoryIdChanged();
        partial void OnCategoryNameChanging(ref string value);
        partial void OnCategoryNameChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnAssignedToNameChanging(ref string value);
        partial void OnAssignedToNameChanged();
        partial void OnDueDateChanging(ref DateTime? value);
        partial void OnDueDateChanged();
        partial void OnInspectionTypeIdChanging(ref string value);
        partial void OnInspectionTypeIdChanged();
        partial void OnInspectionTypeNameChanging(ref string value);
        partial void OnInspectionTypeNameChanged();
        partial void OnIsRootAndDirectClauseMandatoryChanging(ref bool value);
        partial void OnIsRootAndDirectClauseMandatoryChanged();
        partial void OnManageActionCountChanging(ref int value);
        partial void OnManageActionCountChanged();
        partial void OnClearedActionCountChanging(ref int? value);
        partial void OnClearedActionCountChanged();
        partial void OnVlkIdResponsibilityChanging(ref string value);
        partial void OnVlkIdResponsibilityChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        partial void OnRankNameChanging(ref string value);
        partial void OnRankNameChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        partial void OnThirdPartyPositionChanging(ref string value);
        partial void OnThirdPartyPositionChanged();

        /// <summary>
        /// Exposes _vesselId. The setter raises notification on every assignment, with no equality
        /// check and no dirty marking, since the value is not part of the entity.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
