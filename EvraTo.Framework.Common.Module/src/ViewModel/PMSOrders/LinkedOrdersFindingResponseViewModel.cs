/*
 * Wraps one linked-orders finding row for display. Its entity fields are exposed as
 * change-notifying properties, and two commands open the inspection module for that finding.
 * Entity-backed properties write through to the wrapped entity and mark the wrapper dirty only on
 * a real change. VesselId, VesselName, Responsibility and ManageActionColor live on the view model
 * alone. SetManageActionColor derives a colour from the two action counts, and
 * SetResponsibilityName derives a display name from the rank, role, third-party or assignee
 * fields. Both commands build inspection start parameters from DueDate, the vessel id,
 * InspectionId and FindingId, request navigation, and then call OnNavigate.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
namespace EvraTo.Framework.Common.Module.ViewModel.PMSOrders
{
    public partial class LinkedOrdersFindingResponseViewModel : BaseEntityWrapper<LinkedOrdersFindingResponse>
    {
        /// <summary>
        /// This wraps an entity the caller already has. Unlike the parameterless-entity constructor
        /// below, it passes false as the third base argument and calls neither OnCreated nor
        /// OnInitialised.
        /// </summary>
        public LinkedOrdersFindingResponseViewModel(LinkedOrdersFindingResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #region Actions
        /// <summary>
        /// Both callbacks are plain public delegate fields, so assigning one replaces any earlier
        /// handler.
        /// </summary>
        public Action SelectionChanged;
        /// <summary>
        /// NavigateManageActions and ViewFinding both invoke this after the inspection module has
        /// been asked to open. When no handler is assigned, the null-conditional call skips it.
        /// </summary>
        public Action OnNavigate;
        #endregion
        #region Members
        /// <summary>
        /// This holds the KPI last written by SetManageActionColor. Until that runs, it holds the
        /// enum's default value.
        /// </summary>
        private KPI _manageActionColor;
        /// <summary>
        /// This is read directly by NavigateManageActions and through the VesselId property by
        /// ViewFinding, so both commands see the same value.
        /// </summary>
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// This is written only by SetResponsibilityName, which can leave it unchanged when no
        /// candidate name has visible text.
        /// </summary>
        private string _responsibility;
        /// <summary>
        /// This stays null until NavigateManageActionsCommand is first read, and is then reused for
        /// the life of the view model.
        /// </summary>
        private RelayCommand _navigateManageActionsCommand;
        /// <summary>
        /// This is created lazily like the field above, but it is built without a CanExecute
        /// predicate.
        /// </summary>
        private RelayCommand _viewFindingCommand;
        #endregion
        #region Properties

        /// <summary>
        /// This is passed as InspectionId to the inspection module by both commands.
        /// </summary>
        public String InspectionId
        {
            get { return Entity != null ? Entity.InspectionId : default(String); }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook runs before the comparison and can replace the incoming
                    // value by ref. The equality check and the write below then use the replaced
                    // value.
                    OnInspectionIdChanging(ref value);
                    // object.Equals compares strings by value and treats two nulls as equal, so
                    // assigning null over null neither writes nor marks the wrapper dirty.
                    if (!object.Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        // This runs only inside the changed branch, so only a real change to the
                        // stored value can flag unsaved work.
                        AddConditionalIsDirty();
                        OnInspectionIdChanged();
                    }
                    // The notification goes out even when nothing changed, so the view re-reads a
                    // value the Changing hook may have rewritten.
                    RaisePropertyChanged(() => InspectionId);
                }
            }
        }

        /// <summary>
        /// Both commands derive IsFindingTabSelected from this. A null, empty or whitespace-only id
        /// leaves the finding tab unselected.
        /// </summary>
        public String FindingId
        {
            get { return Entity != null ? Entity.FindingId : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnFindingIdChanging(ref value);
                    if (!object.Equals(Entity.FindingId, value))
                    {
                        Entity.FindingId = value;
                        AddConditionalIsDirty();
                        OnFindingIdChanged();
                    }
                    RaisePropertyChanged(() => FindingId);
                }
            }
        }
        /// <summary>
        /// The colour is not stored on the entity and does not mark the wrapper dirty.
        /// </summary>
        public KPI ManageActionColor
        {
            get { return _manageActionColor; }
            // MvvmLight's Set compares the old and new colour and raises PropertyChanged only when
            // they differ. It never touches the entity or the dirty state.
            set { Set(() => ManageActionColor, ref _manageActionColor, value); }
        }
        /// <summary>
        /// This follows the same write-through pattern as InspectionId, but neither navigation
        /// command reads it.
        /// </summary>
        public String VesselReferenceNo
        {
            get { return Entity != null ? Entity.VesselReferenceNo : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnVesselReferenceNoChanging(ref value);
                    if (!object.Equals(Entity.VesselReferenceNo, value))
                    {
                        Entity.VesselReferenceNo = value;
                        AddConditionalIsDirty();
                        OnVesselReferenceNoChanged();
                    }
                    RaisePropertyChanged(() => VesselReferenceNo);
                }
            }
        }

        public String InspectionReferenceNo
        {
            get { return Entity != null ? Entity.InspectionReferenceNo : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnInspectionReferenceNoChanging(ref value);
                    if (!object.Equals(Entity.InspectionReferenceNo, value))
                    {
                        Entity.InspectionReferenceNo = value;
                        AddConditionalIsDirty();
                        OnInspectionReferenceNoChanged();
                    }
                    RaisePropertyChanged(() => InspectionReferenceNo);
                }
            }
        }

        public String CategoryId
        {
            get { return Entity != null ? Entity.CategoryId : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnCategoryIdChanging(ref value);
                    if (!object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                        OnCategoryIdChanged();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        public String CategoryName
        {
            get { return Entity != null ? Entity.CategoryName : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnCategoryNameChanging(ref value);
                    if (!object.Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                        OnCategoryNameChanged();
                    }
                    RaisePropertyChanged(() => CategoryName);
                }
            }
        }

        /// <summary>
        /// Description is stored on the entity and marks the wrapper dirty on change, like the
        /// other entity-backed text fields.
        /// </summary>
        public String Description
        {
            get { return Entity != null ? Entity.Description : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// When VlkIdResponsibility has no visible text, SetResponsibilityName uses this as the
        /// fallback source for Responsibility.
        /// </summary>
        public String AssignedToName
        {
            get { return Entity != null ? Entity.AssignedToName : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnAssignedToNameChanging(ref value);
                    if (!object.Equals(Entity.AssignedToName, value))
                    {
                        Entity.AssignedToName = value;
                        AddConditionalIsDirty();
                        OnAssignedToNameChanged();
                    }
                    RaisePropertyChanged(() => AssignedToName);
                }
            }
        }

        /// <summary>
        /// Both commands use this value as FromDate and ToDate, so the inspection list is limited
        /// to the finding's due day.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity != null ? Entity.DueDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnDueDateChanging(ref value);
                    if (!object.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                        OnDueDateChanged();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }

        public String InspectionTypeId
        {
            get { return Entity != null ? Entity.InspectionTypeId : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnInspectionTypeIdChanging(ref value);
                    if (!object.Equals(Entity.InspectionTypeId, value))
                    {
                        Entity.InspectionTypeId = value;
                        AddConditionalIsDirty();
                        OnInspectionTypeIdChanged();
                    }
                    RaisePropertyChanged(() => InspectionTypeId);
                }
            }
        }

        public String InspectionTypeName
        {
            get { return Entity != null ? Entity.InspectionTypeName : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnInspectionTypeNameChanging(ref value);
                    if (!object.Equals(Entity.InspectionTypeName, value))
                    {
                        Entity.InspectionTypeName = value;
                        AddConditionalIsDirty();
                        OnInspectionTypeNameChanged();
                    }
                    RaisePropertyChanged(() => InspectionTypeName);
                }
            }
        }
        /// <summary>
        /// This is a non-nullable count, unlike ClearedActionCount. It drives both
        /// CanNavigateManageActions and the colour choice.
        /// </summary>
        public Int32 ManageActionCount
        {
            // With no entity, the count reads as 0, so the actions link is disabled and the colour
            // is black.
            get { return Entity != null ? Entity.ManageActionCount : 0; }
            set
            {
                if (Entity != null)
                {
                    OnManageActionCountChanging(ref value);
                    // object.Equals boxes both ints and compares them by value, so writing the
                    // same count again is not a change.
                    if (!object.Equals(Entity.ManageActionCount, value))
                    {
                        Entity.ManageActionCount = value;
                        AddConditionalIsDirty();
                        OnManageActionCountChanged();
                    }
                    RaisePropertyChanged(() => ManageActionCount);
                }
            }
        }

        /// <summary>
        /// Being nullable, a null here can never equal ManageActionCount in SetManageActionColor.
        /// The colour check therefore tests it for null first.
        /// </summary>
        public Int32? ClearedActionCount
        {
            get { return Entity != null ? Entity.ClearedActionCount : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    OnClearedActionCountChanging(ref value);
                    if (!object.Equals(Entity.ClearedActionCount, value))
                    {
                        Entity.ClearedActionCount = value;
                        AddConditionalIsDirty();
                        OnClearedActionCountChanged();
                    }
                    RaisePropertyChanged(() => ClearedActionCount);
                }
            }
        }

        public String Status
        {
            get { return Entity != null ? Entity.Status : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnStatusChanging(ref value);
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        OnStatusChanged();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// DueClearDate is stored on the entity but is not read by either command or by the colour
        /// and responsibility logic.
        /// </summary>
        public DateTime? DueClearDate
        {
            get { return Entity != null ? Entity.DueClearDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnDueClearDateChanging(ref value);
                    if (!object.Equals(Entity.DueClearDate, value))
                    {
                        Entity.DueClearDate = value;
                        AddConditionalIsDirty();
                        OnDueClearDateChanged();
                    }
                    RaisePropertyChanged(() => DueClearDate);
                }
            }
        }

        /// <summary>
        /// When this has visible text, SetResponsibilityName takes the linked-name branch and
        /// ignores AssignedToName completely.
        /// </summary>
        public String VlkIdResponsibility
        {
            get { return Entity != null ? Entity.VlkIdResponsibility : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdResponsibilityChanging(ref value);
                    if (!object.Equals(Entity.VlkIdResponsibility, value))
                    {
                        Entity.VlkIdResponsibility = value;
                        AddConditionalIsDirty();
                        OnVlkIdResponsibilityChanged();
                    }
                    RaisePropertyChanged(() => VlkIdResponsibility);
                }
            }
        }

        public String RankId
        {
            get { return Entity != null ? Entity.RankId : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnRankIdChanging(ref value);
                    if (!object.Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        OnRankIdChanged();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        /// <summary>
        /// This is the first candidate in the rank, role, third-party order that
        /// SetResponsibilityName uses for Responsibility.
        /// </summary>
        public String RankName
        {
            get { return Entity != null ? Entity.RankName : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnRankNameChanging(ref value);
                    if (!object.Equals(Entity.RankName, value))
                    {
                        Entity.RankName = value;
                        AddConditionalIsDirty();
                        OnRankNameChanged();
                    }
                    RaisePropertyChanged(() => RankName);
                }
            }
        }

        /// <summary>
        /// This is the second candidate, used only when RankName is null, empty or whitespace.
        /// </summary>
        public String RoleName
        {
            get { return Entity != null ? Entity.RoleName : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnRoleNameChanging(ref value);
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                        OnRoleNameChanged();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }

        /// <summary>
        /// This is the last linked candidate. When it is blank too, Responsibility keeps its
        /// previous value.
        /// </summary>
        public String ThirdPartyPosition
        {
            get { return Entity != null ? Entity.ThirdPartyPosition : default(String); }
            set
            {
                if (Entity != null)
                {
                    OnThirdPartyPositionChanging(ref value);
                    if (!object.Equals(Entity.ThirdPartyPosition, value))
                    {
                        Entity.ThirdPartyPosition = value;
                        AddConditionalIsDirty();
                        OnThirdPartyPositionChanged();
                    }
                    RaisePropertyChanged(() => ThirdPartyPosition);
                }
            }
        }
        /// <summary>
        /// VesselId, VesselName and Responsibility are stored on the view model and not on the
        /// entity. Changing them does not mark the wrapper dirty.
        /// </summary>
        public string VesselId
        {
            get => _vesselId;
            // MvvmLight's Set raises a change only for a new value. Nothing here writes the entity
            // or calls AddConditionalIsDirty.
            set => Set(() => VesselId, ref _vesselId, value);
        }
        public string VesselName
        {
            get => _vesselName;
            set => Set(() => VesselName, ref _vesselName, value);
        }
        /// <summary>
        /// This is set by SetResponsibilityName, and it can also be assigned from outside because
        /// the setter is public.
        /// </summary>
        public string Responsibility
        {
            get => _responsibility;
            set => Set(() => Responsibility, ref _responsibility, value);
        }
        /// <summary>
        /// The predicate CanNavigateManageActions reads ManageActionCount each time the command's
        /// CanExecute is evaluated, so a count of 0 disables it.
        /// </summary>
        public RelayCommand NavigateManageActionsCommand => _navigateManageActionsCommand ?? (_navigateManageActionsCommand = new RelayCommand(NavigateManageActions, CanNavigateManageActions));
        /// <summary>
        /// This is built with only an execute delegate, so CanExecute always returns true for it.
        /// </summary>
        public RelayCommand ViewFindingCommand => _viewFindingCommand ?? (_viewFindingCommand = new RelayCommand(ViewFinding));
        #endregion
        #region Construtor

        /// <summary>
        /// Every instance wraps a new, empty entity. OnCreated runs before OnInitialised.
        /// </summary>
        public LinkedOrdersFindingResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LinkedOrdersFindingResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs first, so anything it puts on the fresh entity is in place before
            // OnInitialised runs.
            OnCreated();
            OnInitialised();
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// This reads only ManageActionCount and ClearedActionCount and writes ManageActionColor.
        /// Because that property uses Set, recomputing the same colour raises no notification.
        /// </summary>
        private void SetManageActionColor()
        {
            // Green needs at least one action and every action cleared. A null cleared count never
            // gives green, for example 3 actions with null cleared gives red.
            if (ClearedActionCount != null && ManageActionCount > 0 && ManageActionCount == ClearedActionCount)
            {
                // For example, 4 actions with 4 cleared reach this branch. So does any positive
                // count matched exactly by a non-null cleared count.
                ManageActionColor = KPI.Green;
            }
            else if (ManageActionCount == 0)
            {
                // Having no actions at all gives black, whatever the cleared count is. For
                // example, 0 actions with 0 cleared is black, not green.
                ManageActionColor = KPI.Black;
            }
            else
            {
                // Red covers any partly cleared state, for example 3 actions with 2 cleared, as
                // well as a cleared count that doesn't match.
                ManageActionColor = KPI.Red;
            }
        }

        /// <summary>
        /// This keeps the manage-actions link disabled when the finding has no follow-up actions.
        /// </summary>
        private bool CanNavigateManageActions() => ManageActionCount > 0;
        /// <summary>
        /// This runs only while CanNavigateManageActions allows it, that is, with at least one
        /// action. It opens the existing inspection with the manage-actions view selected.
        /// </summary>
        private void NavigateManageActions()
        {
            // Using the due date for both FromDate and ToDate limits the inspection list to that
            // single day. If the due date is null, both bounds are null.
            var startParameters = new InspectionsStartParameters
            {
                FromDate = DueDate,
                ToDate = DueDate,
                VesselId = _vesselId,
                InspectionId = InspectionId,
                InspectionFilter = InspectionsFilter.This,
                Filter = new UserMenuItem { UserMenuItemType = UserMenuItemType.Vessel, Identifier = _vesselId },
                FindingId = FindingId,
                IsFindingTabSelected = !string.IsNullOrWhiteSpace(FindingId),
                IsManageActionsSelected = true,
            };
            // The parameters carry the vessel both as VesselId and as a vessel-type menu filter,
            // so a null _vesselId leaves both empty.
            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(startParameters);
            // The callback runs after navigation has been requested. It can be null, so it is
            // invoked only if a handler is attached.
            OnNavigate?.Invoke();
        }

        /// <summary>
        /// Unlike NavigateManageActions, this does not set IsManageActionsSelected, so only the
        /// finding tab flag steers the target view.
        /// </summary>
        private void ViewFinding()
        {
            // This uses the same one-day date window and vessel filter as NavigateManageActions.
            // It has no CanExecute, so it is always enabled, even with a null FindingId.
            var startParameters = new InspectionsStartParameters(DueDate, DueDate, VesselId, InspectionId, InspectionsFilter.This, new UserMenuItem { UserMenuItemType = UserMenuItemType.Vessel, Identifier = VesselId }, "", "")
            {
                // The ids are set again after the constructor, so the values set here are the ones
                // that apply.
                InspectionId = InspectionId,
                FindingId = FindingId,
                IsFindingTabSelected = !string.IsNullOrWhiteSpace(FindingId)
            };
            // This uses the same navigation entry point as NavigateManageActions, with parameters
            // built through the constructor instead of only an initialiser.
            VMService.ModuleNavigationService.Inspection.InspectionNavigateStartExisting(startParameters);
            // This mirrors NavigateManageActions: the callback fires after navigation is requested
            // and is skipped when unassigned.
            OnNavigate?.Invoke();

        }
        /// <summary>
        /// When a responsibility link id exists, the name is taken from the first value with
        /// visible text, in the order rank, role, then third-party position. If none has text, the
        /// previous Responsibility is kept. Without the link id, the assigned person's name is used
        /// instead.
        /// </summary>
        private void SetResponsibilityName()
        {
            // Having the link id takes priority over AssignedToName. This is true even when all
            // three linked names are empty.
            if (!string.IsNullOrWhiteSpace(VlkIdResponsibility))
            {
                // IsNullOrWhiteSpace treats a rank of spaces as missing, so for example a RankName
                // of "  " with RoleName "Chief" gives "Chief".
                if (!string.IsNullOrWhiteSpace(RankName))
                {
                    Responsibility = RankName;
                }
                else if (!string.IsNullOrWhiteSpace(RoleName))
                {
                    Responsibility = RoleName;
                }
                else if (!string.IsNullOrWhiteSpace(ThirdPartyPosition))
                {
                    Responsibility = ThirdPartyPosition;
                }
            }
            else if (!string.IsNullOrWhiteSpace(AssignedToName))
            {
                // This branch needs AssignedToName to have visible text. With a blank assignee and
                // no link id, Responsibility is left as it was.
                Responsibility = AssignedToName;
            }
        }
        #endregion
        /// <summary>
        /// Each Changing and Changed pair wraps one entity-backed setter. Changing can rewrite the
        /// value before comparison, and Changed runs only after a differing value is stored. A hook
        /// with no implementing declaration does nothing when called.
        /// </summary>
        partial void OnInspectionIdChanging(ref String value);
        partial void OnInspectionIdChanged();
        partial void OnFindingIdChanging(ref String value);
        partial void OnFindingIdChanged();
        partial void OnVesselReferenceNoChanging(ref String value);
        partial void OnVesselReferenceNoChanged();
        partial void OnInspectionReferenceNoChanging(ref String value);
        partial void OnInspectionReferenceNoChanged();
        partial void OnCategoryIdChanging(ref String value);
        partial void OnCategoryIdChanged();
        partial void OnCategoryNameChanging(ref String value);
        partial void OnCategoryNameChanged();
        partial void OnDescriptionChanging(ref String value);
        partial void OnDescriptionChanged();
        partial void OnAssignedToNameChanging(ref String value);
        partial void OnAssignedToNameChanged();
        partial void OnDueDateChanging(ref DateTime? value);
        partial void OnDueDateChanged();
        partial void OnInspectionTypeIdChanging(ref String value);
        partial void OnInspectionTypeIdChanged();
        partial void OnInspectionTypeNameChanging(ref String value);
        partial void OnInspectionTypeNameChanged();
        /// <summary>
        /// This hook takes a non-nullable Int32 by ref, matching ManageActionCount, so it cannot
        /// pass a null count into the setter.
        /// </summary>
        partial void OnManageActionCountChanging(ref Int32 value);
        partial void OnManageActionCountChanged();
        /// <summary>
        /// This hook takes Int32? by ref, so it can turn a cleared count into null, which then
        /// keeps SetManageActionColor away from green.
        /// </summary>
        partial void OnClearedActionCountChanging(ref Int32? value);
        partial void OnClearedActionCountChanged();
        partial void OnStatusChanging(ref String value);
        partial void OnStatusChanged();
        partial void OnDueClearDateChanging(ref DateTime? value);
        partial void OnDueClearDateChanged();
        /// <summary>
        /// A rewrite made here decides which branch SetResponsibilityName later takes, because that
        /// method reads only the stored VlkIdResponsibility.
        /// </summary>
        partial void OnVlkIdResponsibilityChanging(ref String value);
        partial void OnVlkIdResponsibilityChanged();
        partial void OnRankIdChanging(ref String value);
        partial void OnRankIdChanged();
        partial void OnRankNameChanging(ref String value);
        partial void OnRankNameChanged();
        partial void OnRoleNameChanging(ref String value);
        partial void OnRoleNameChanged();
        partial void OnThirdPartyPositionChanging(ref String value);
        partial void OnThirdPartyPositionChanged();
    }
}
