/*
 * Drives a dialog that adds, edits or views one corrective action of an inspection finding.
 * RefreshAsync takes an InspectionNavigationParameter and builds a working copy of the passed
 * action, or a new Open one. It then loads the vessel header, lookups, link collections and
 * attachments before it snapshots the dirty state. Five picker dialogs answer through messenger
 * tokens prefixed with this dialog's ID, and their handlers add or restore items in the action's
 * link collections. On save, SaveLinksData turns link changes into association records on the
 * validated action, and one of the parameter's callbacks receives it before the dialog closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.PMSWorkBasket;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Inspection.ViewModel.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CorrectiveActionResponsibilitySource = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ResponsibilitySource;
using CorrectiveActionStatus = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CorrectiveActionStatus;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using LinkedDefectWorkOrderDetailViewModel = EvraTo.Framework.Common.Module.ViewModelBase.LinkedDefectWorkOrderDetailViewModel;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;
using VesselOrderSearchResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings
{
    /// <summary>
    /// Starts in add mode with the title given to the base constructor, and RefreshAsync switches
    /// the title and mode flags to Edit or View when the parameter asks for them. The picker
    /// subscriptions are made once, in the constructor, and released in Cleanup. They therefore
    /// last as long as the instance, not one refresh.
    /// </summary>
    public class AddEditInspectionFindingActionDialogViewModel : BaseNavigationViewModel
    {
        #region Declaration
        /// <summary>
        /// The last navigation parameter received. RefreshAsync reads it, and it is read again at
        /// save time for the two callbacks, by both Can-save checks, and by SaveLinksData, which
        /// does nothing while it is null.
        /// </summary>
        private InspectionNavigationParameter _param;
        /// <summary>
        /// Cleared at the start of each refresh and set near its end. OnSelectedResponseChanged
        /// reads it to decide whether a change of responsibility source should also wipe the stored
        /// rank, role and third-party position.
        /// </summary>
        private bool _initilization;
        /// <summary>
        /// Filled from the vessel header after it loads, and also written onto drill links as
        /// VesselName. It keeps its earlier value, or null, when the header has no vessel detail.
        /// </summary>
        private string _vesselName;
        /// <summary>
        /// Copied from the parameter on every refresh. It is the vessel key in every server
        /// request, picker parameter, link item and association record built here.
        /// InitilizationAttachment does nothing while it is blank.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Backing field of the working copy. Cleanup releases and nulls it directly, so no
        /// property-change notification is raised for it then.
        /// </summary>
        private InspectionFindingActionDetailViewModel _marineCorrectiveAction;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// The finding taken from the parameter. Nothing in this class reads it apart from the
        /// Detail property.
        /// </summary>
        private InspectionFindingDetail _detail;
        private string _inspectionTypeName;
        /// <summary>
        /// One wrapper per responsibility-source lookup, each reporting selection changes to
        /// OnSelectedResponseChanged. It is null after a cancelled request or an empty or null
        /// answer.
        /// </summary>
        private SpecialisedObservableCollection<LookupViewModel> _responsibilityList;
        /// <summary>
        /// Rebuilt on each refresh by InitilizedRankLookup. Its selection callback writes the
        /// chosen rank's id and description onto the action.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModel.Lookups.RankLookupControlViewModel _rankLookup;
        /// <summary>
        /// Every role returned by the shared API. GetRoleList also uses it to turn the action's
        /// stored RoleId back into SelectedRole.
        /// </summary>
        private List<RoleDetails> _roleList;
        private RoleDetails _selectedRole;
        /// <summary>
        /// IsEditMode and IsViewMode come straight from the parameter. IsAddMode starts true in the
        /// constructor and is cleared when either of the other two is set, so a parameter with
        /// neither flag keeps add mode.
        /// </summary>
        private bool _isEditMode;
        private bool _isViewMode;
        private bool _isAddMode;
        /// <summary>
        /// The five link menu entries, rebuilt on every refresh. Each entry's command opens one
        /// picker dialog.
        /// </summary>
        private List<MenuItem> _linkMenu;
        /// <summary>
        /// Corrective action types from the maintainer service. SetSelectedActionType resolves the
        /// action's stored ActionTypeId against this list, so it must be loaded before that call.
        /// </summary>
        private List<InspectionMaintainerAttributeDetail> _actionTypes;
        private InspectionMaintainerAttributeDetail _selectedActionType;
        #endregion

        #region Properties
        /// <summary>
        /// The working copy the dialog edits and the very object the save callbacks receive. Set
        /// raises a property change when the instance is replaced, which each refresh does.
        /// </summary>
        public InspectionFindingActionDetailViewModel MarineCorrectiveAction
        {
            get
            {
                return _marineCorrectiveAction;
            }

            set
            {
                Set(() => MarineCorrectiveAction, ref _marineCorrectiveAction, value);
            }
        }
        /// <summary>
        /// Loaded for the parameter's vessel. Its vessel detail supplies the vessel name and the
        /// company id written on requisition association records.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        public InspectionFindingDetail Detail
        {
            get
            {
                return _detail;
            }

            set
            {
                Set(() => Detail, ref _detail, value);
            }
        }
        /// <summary>
        /// Taken from the parameter's InspectionType on every refresh. Nothing else in this class
        /// reads it.
        /// </summary>
        public string InspectionTypeName
        {
            get { return _inspectionTypeName; }
            set
            {
                Set(() => InspectionTypeName, ref _inspectionTypeName, value);
            }
        }
        public SpecialisedObservableCollection<LookupViewModel> ResponsibilityList
        {
            get { return _responsibilityList; }
            set
            {
                Set(() => ResponsibilityList, ref _responsibilityList, value);
            }
        }
        public EvraTo.Framework.Common.Module.ViewModel.Lookups.RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }
        public List<RoleDetails> RoleList
        {
            get { return _roleList; }
            set { Set(() => RoleList, ref _roleList, value); }
        }
        /// <summary>
        /// Set returns true only when the value really changes. Selecting the same role again
        /// therefore does not run OnSelectedRoleChanged a second time.
        /// </summary>
        public RoleDetails SelectedRole
        {
            get { return _selectedRole; }
            set
            {
                if (Set(() => SelectedRole, ref _selectedRole, value))
                {
                    OnSelectedRoleChanged();
                }
            }
        }
        public bool IsEditMode
        {
            get { return _isEditMode; }
            set { Set(() => IsEditMode, ref _isEditMode, value); }
        }
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }
        public bool IsAddMode
        {
            get { return _isAddMode; }
            set { Set(() => IsAddMode, ref _isAddMode, value); }
        }
        public List<MenuItem> LinkMenu
        {
            get { return _linkMenu; }
            set { Set(() => LinkMenu, ref _linkMenu, value); }
        }
        public List<InspectionMaintainerAttributeDetail> ActionTypes
        {
            get { return _actionTypes; }
            set
            {
                Set(() => ActionTypes, ref _actionTypes, value);
            }
        }
        /// <summary>
        /// Bound to the action type choice and checked by the single property rule that
        /// CreateValidations adds.
        /// </summary>
        public InspectionMaintainerAttributeDetail SelectedActionType
        {
            get { return _selectedActionType; }
            set
            {
                if (Set(() => SelectedActionType, ref _selectedActionType, value))
                {
                    // The selection is copied into the action's type id and description, which are
                    // what is saved. A null selection leaves the old values in place and only
                    // fails validation.
                    if (MarineCorrectiveAction != null && value != null)
                    {
                        MarineCorrectiveAction.ActionTypeId = value.IalId;
                        MarineCorrectiveAction.ActionType = value.Description;
                    }
                }
            }
        }
        #endregion

        #region Command Declarations
        /// <summary>
        /// Each command field is created lazily by its getter and stays null until a binding or
        /// code first reads it. That is why RaiseCommandChanges tests the save commands for null
        /// before raising on them.
        /// </summary>
        private RelayCommand _saveContinueCommand;
        private RelayCommand _saveCloseCommand;
        private RelayCommand _linkRequisitionCommand;
        private RelayCommand _linkWorkOrderCommand;
        private RelayCommand _linkDrillsAndCampaignsCommand;
        private RelayCommand _linkDocumentHierarchyExplorerCommand;
        private RelayCommand _linkDefectCommand;

        /// <summary>
        /// Runs SaveContinue. CanSaveContinue is re-queried whenever RaiseCommandChanges runs,
        /// which the action's OnValueChange, link soft-delete toggles, attachment changes and
        /// picker answers all trigger.
        /// </summary>
        public RelayCommand SaveContinueCommand
        {
            get
            {
                return _saveContinueCommand ?? (_saveContinueCommand = new RelayCommand(() => SaveContinue(), () => CanSaveContinue()));
            }
        }
        public RelayCommand SaveCloseCommand
        {
            get
            {
                return _saveCloseCommand ?? (_saveCloseCommand = new RelayCommand(() => SaveClose(), () => CanSaveClose()));
            }
        }
        public RelayCommand LinkRequisitionCommand
        {
            get
            {
                // The link commands have no CanExecute predicate. They stay enabled in every mode,
                // view mode included.
                return _linkRequisitionCommand ?? (_linkRequisitionCommand = new RelayCommand(() => LinkRequisition()));
            }
        }
        public RelayCommand LinkWorkOrderCommand
        {
            get
            {
                return _linkWorkOrderCommand ?? (_linkWorkOrderCommand = new RelayCommand(() => LinkedWorkOrder()));
            }
        }
        public RelayCommand LinkDrillsAndCampaignsCommand
        {
            get
            {
                return _linkDrillsAndCampaignsCommand ?? (_linkDrillsAndCampaignsCommand = new RelayCommand(() => LinkDrillsAndCampaigns()));
            }
        }

        public RelayCommand LinkDocumentHierarchyExplorerCommand
        {
            get
            {
                return _linkDocumentHierarchyExplorerCommand ?? (_linkDocumentHierarchyExplorerCommand = new RelayCommand(() => DocumentHierarchyExplorer()));
            }
        }
        public RelayCommand LinkDefectCommand
        {
            get
            {
                return _linkDefectCommand ?? (_linkDefectCommand = new RelayCommand(() => LinkDefect()));
            }
        }
        #endregion
        #region "Constructor"
        /// <summary>
        /// ID comes from the base view model and is read here before any refresh. Cleanup builds
        /// the same token strings from it, so the five subscriptions can only be removed while ID
        /// keeps the value it has now.
        /// </summary>
        public AddEditInspectionFindingActionDialogViewModel()
            : base("Add", "Add")
        {
            IsAddMode = true;
            // Each token is prefixed with this dialog's ID, and each picker is given that ID as
            // ParentId. Results therefore reach only the dialog that opened the picker, even when
            // several dialogs are open at once. Cleanup unregisters the same five token and
            // handler pairs.
            Messenger.Default.Register<List<VesselOrderSearchResponseViewModel>>(this, ID + "LinkRequisition", AddRequisitionsToLink);
            Messenger.Default.Register<List<DefectWorkBasketResponseViewModel>>(this, ID + "LinkDefect", OnDefectLinked);
            Messenger.Default.Register<List<WorkBasketDetailResponse>>(this, ID + "LinkWorkOrders", OnWorkOrderLinked);
            Messenger.Default.Register<List<DrillCampaignVesselSearchDetailViewModel>>(this, ID + "LinkDrills", OnDrillsLinked);
            Messenger.Default.Register<List<DocumentManagerFileContent>>(this, ID + "MapDocumentFile", OnDocumentSelected);
            // Adds the action type rule once per instance, and later refreshes do not add it
            // again.
            CreateValidations();
        }
        #endregion
        #region Refresh
        /// <summary>
        /// Loads or reloads the whole dialog. After the working copy is built, each later step is
        /// awaited in turn, and the order matters because each one reads what an earlier one set.
        /// The responsibility and role steps need the copied action and the mode flags,
        /// SetSelectedActionType needs ActionTypes, and the dirty snapshot has to come last.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            // A call without a navigation parameter reuses the last one, which allows a repeated
            // refresh.
            if (parameter != null && parameter is InspectionNavigationParameter)
            {
                _param = (InspectionNavigationParameter)parameter;
            }
            // With no parameter, either passed now or kept from an earlier call, the method
            // returns without loading anything.
            if (_param != null)
            {
                // Reset on each refresh, so a reload again keeps the stored responsible party
                // while the lookups re-select it.
                _initilization = false;
                // The mode flags are applied before the copy is built, because
                // GetVesAttributeLookupDetailsAsync later branches on IsAddMode.
                IsViewMode = _param.IsViewMode;
                IsEditMode = _param.IsEditMode;
                InspectionTypeName = _param.InspectionType;
                Detail = _param.Detail;
                if (IsEditMode)
                {
                    Title = "Edit";
                    IsAddMode = false;
                }
                // View is checked after Edit, so a parameter flagged as both ends up titled View.
                if (IsViewMode)
                {
                    Title = "View";
                    IsAddMode = false;
                }
                // Read before the action is built, because the copy helpers below stamp _vesselId
                // onto attachments and onto most link items.
                _vesselId = _param.VesselId;
                // Only a shared object of the action view model type is copied. Anything else, or
                // none at all, leads to the new-action branch.
                if (_param != null && _param.SharedObject != null && _param.SharedObject is InspectionFindingActionDetailViewModel)
                {
                    InspectionFindingActionDetailViewModel item = (InspectionFindingActionDetailViewModel)_param.SharedObject;
                    if (item != null)
                    {
                        // The dialog edits a fresh copy built from the caller's item, so changes
                        // stay out of the caller's object until a save callback hands
                        // MarineCorrectiveAction back. The link and attachment collections are
                        // rebuilt item by item for the same reason.
                        MarineCorrectiveAction = new InspectionFindingActionDetailViewModel(new MarineCorrectiveActionDetail()
                        {
                            MacId = item.MacId,
                            ActionTitle = item.ActionTitle,
                            Description = item.Description,
                            DueDate = item.DueDate,
                            CreatedDate = item.CreatedDate,
                            VlkIdResponsibility = item.VlkIdResponsibility,
                            VlkIdStatus = item.VlkIdStatus,
                            Status = item.Status,
                            ClosureComments = item.ClosureComments,
                            ClosureDate = item.ClosureDate,
                            ClosedBy = item.ClosedBy,
                            LinksCount = item.LinksCount,
                            ActionTypeId = item.ActionTypeId
                        }, this.NavigationContext, false)
                        {
                            // Every value change on the action re-evaluates the two save commands.
                            OnValueChange = new Action(RaiseCommandChanges),
                            IsRankSelected = CorrectiveActionResponsibilitySource.Rank.GetKeyValue() == item.VlkIdResponsibility,
                            IsRoleSelected = CorrectiveActionResponsibilitySource.Role.GetKeyValue() == item.VlkIdResponsibility,
                            IsPositionSelected = CorrectiveActionResponsibilitySource.ThirdParty.GetKeyValue() == item.VlkIdResponsibility,
                            RankId = CorrectiveActionResponsibilitySource.Rank.GetKeyValue() == item.VlkIdResponsibility ? item.RankId : null,
                            RankName = CorrectiveActionResponsibilitySource.Rank.GetKeyValue() == item.VlkIdResponsibility ? item.RankName : null,

                            RoleId = CorrectiveActionResponsibilitySource.Role.GetKeyValue() == item.VlkIdResponsibility ? item.RoleId : null,
                            RoleName = CorrectiveActionResponsibilitySource.Role.GetKeyValue() == item.VlkIdResponsibility ? item.RoleName : null,

                            ThirdPartyPosition = CorrectiveActionResponsibilitySource.ThirdParty.GetKeyValue() == item.VlkIdResponsibility ? item.ThirdPartyPosition : null,
                            LinkedRequisition = item.LinkedRequisition != null ? GetRequitionList(item.LinkedRequisition.ToList()) : null,
                            LinkedDefects = item.LinkedDefects != null ? GetDefectsList(item.LinkedDefects.ToList()) : null,
                            LinkedWorkOrder = item.LinkedWorkOrder != null ? GetWorkOrderList(item.LinkedWorkOrder.ToList()) : null,

                            LinkedDrills = item.LinkedDrills != null ? GetDrills(item.LinkedDrills.ToList()) : null,

                            LinkedTechnicalCircular = item.LinkedTechnicalCircular != null ? GetTechnicalCircularList(item.LinkedTechnicalCircular.ToList()) : null,

                            ActionAttachment = item.ActionAttachment != null ? GetActionAttachmentList(item.ActionAttachment.ToList(), item.MacId) : null
                        };
                    }
                    item = null;
                }
                else
                {
                    // A new action starts with Open status. It has no MacId until it is saved
                    // elsewhere, so every link loader skips the server.
                    MarineCorrectiveAction = new InspectionFindingActionDetailViewModel(new MarineCorrectiveActionDetail(), this.NavigationContext, false)
                    {
                        OnValueChange = new Action(RaiseCommandChanges),
                        VlkIdStatus = CorrectiveActionStatus.Open.GetKeyValue(),
                        Status = CorrectiveActionStatus.Open.GetDescription()
                    };
                }
                // A new action, or one with no dates, starts with both created and due dates set
                // to the current time.
                if (!MarineCorrectiveAction.CreatedDate.HasValue)
                {
                    MarineCorrectiveAction.CreatedDate = DateTime.Now;
                }
                if (!MarineCorrectiveAction.DueDate.HasValue)
                {
                    MarineCorrectiveAction.DueDate = DateTime.Now;
                }
                // Awaited first, so _vesselName and the header's vessel detail are in place before
                // the lookups and link loaders run.
                await GetVesselHeaderDetail(_vesselId);
                // The menu holds only commands. The pickers read vessel and link state when a
                // command runs, not at this point.
                InitialiseLinkMenuItem();
                // Each loader from here on catches only OperationCanceledException. Any other
                // exception leaves RefreshAsync at that step, before _initilization is set and
                // before the dirty snapshot is taken.
                await GetVesAttributeLookupDetailsAsync(GetCurrentCancellationToken());
                await GetRoleList(GetCurrentCancellationToken());
                await GetActionTypes(GetCurrentCancellationToken());
                // Built after the role list and before the links, from the RankId and RankName
                // already on the copy.
                InitilizedRankLookup();
                await LoadLinksData();
                // The copy step leaves ActionAttachment null when the caller's item had no
                // attachments, and in that case this call supplies an empty collection.
                InitilizationAttachment();
                // Set only after the responsibility list, rank lookup and role list have been
                // loaded. Selecting the saved responsibility during loading calls
                // OnSelectedResponseChanged, and while this flag is false that handler leaves the
                // stored rank, role and third-party position alone. If the flag were set earlier,
                // opening an existing action would wipe its responsible party.
                _initilization = true;
                // Runs after GetActionTypes has filled ActionTypes, because the match is made
                // against that list. If the stored ActionTypeId is not in the list, the result is
                // null and the "Action type cannot be blank." validation fails.
                SetSelectedActionType();
                if (MarineCorrectiveAction != null)
                {
                    // Taken as the clean starting point only after every loader has filled in the
                    // action. Otherwise the defaults, lookups and link collections added above
                    // would count as user edits, and CanSaveClose and CanSaveContinue, which test
                    // IsDirty, would enable saving right away.
                    MarineCorrectiveAction.SetStartMarkDirty();
                }
            }
        }
        #endregion
        /// <summary>
        /// Makes the match only when the action has a type id and the list is loaded. Otherwise
        /// SelectedActionType keeps whatever value it had. For a new action that is null, so saving
        /// fails with the blank action type message until the user picks one.
        /// </summary>
        private void SetSelectedActionType()
        {
            if (MarineCorrectiveAction != null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.ActionTypeId) && ActionTypes != null)
            {
                // Assigning the property runs its setter. The setter writes the matched item's
                // IalId and Description back onto the action, so the stored description is
                // replaced by the one in the list.
                SelectedActionType = ActionTypes.FirstOrDefault(x => x.IalId == MarineCorrectiveAction.ActionTypeId);
            }
        }
        /// <summary>
        /// Puts one extra busy mark around the five link loaders, on top of the marks most of them
        /// take themselves.
        /// </summary>
        private async Task LoadLinksData()
        {
            AddIsBusy();
            try
            {
                CancellationToken token = GetCurrentCancellationToken();
                // All five loaders run at once on one token. Each one fetches only when its
                // collection is still null and the action has a MacId. So a new action, or one
                // whose links came in through the shared object, makes no server call for those
                // links. Cancellation is swallowed, and UpdateLinksCount still runs with whatever
                // arrived.
                await Task.WhenAll(GetLinkedRequisition(token), GetLinkedWorkOrderList(token), GetLinkedDrills(token), GetLinkedTechnicalCircularList(token), GetLinkedDefectDetails(token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Recounts the links and re-queries the save commands once the loaders are done, after
            // a cancellation too.
            UpdateLinksCount();
        }
        /// <summary>
        /// Re-queries CanExecute on the two save commands, skipping any command that has not been
        /// created yet, and then calls the base implementation.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCloseCommand != null)
            {
                _saveCloseCommand.RaiseCanExecuteChanged();
            }
            if (_saveContinueCommand != null)
            {
                _saveContinueCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Example: a new action whose own Validate passes but which has no action type picked
        /// returns false and shows the action type message. With no action at all, the dialog's
        /// rules decide alone.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            if (MarineCorrectiveAction != null)
            {
                isValid = MarineCorrectiveAction.Validate();
            }
            // The action's own validation and the dialog's rules are both evaluated, so all errors
            // show at once. Saving needs both to pass.
            return base.Validate() && isValid;
        }
        /// <summary>
        /// Asks the maintainer service for one attribute group and replaces ActionTypes with the
        /// answer.
        /// </summary>
        private async Task GetActionTypes(CancellationToken token)
        {
            AddIsBusy();
            List<InspectionMaintainerAttributeDetail> correctiveActionTypes = null;
            // Only the corrective action type attribute is requested.
            List<InspectionMaintainerAttribute> lookupCodes = new List<InspectionMaintainerAttribute> {InspectionMaintainerAttribute.CorrectiveActionType };
            try
            {
                // Only cancellation is caught. Any other exception propagates out to RefreshAsync
                // after the finally block has removed the busy mark.
                correctiveActionTypes = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttribute(lookupCodes, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // A failed or cancelled request leaves the previous ActionTypes in place.
            if (correctiveActionTypes != null)
            {
                ActionTypes = correctiveActionTypes;
            }
        }

        /// <summary>
        /// A property rule returns an empty string for a valid value and a message otherwise. This
        /// dialog has just this one rule.
        /// </summary>
        private void CreateValidations()
        {
            // Action type is required for both save commands, because Validate runs these property
            // rules through base.Validate.
            AddPropertyValidation(() => SelectedActionType, () =>
            {
                if (SelectedActionType == null)
                {
                    return "Action type cannot be blank.";
                }
                return string.Empty;
            });
        }
        /// <summary>
        /// The header view model is created once and reused by later refreshes, and only its
        /// VesselId is replaced before it reloads.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
            // The vessel name is kept for the requisition, work order, drill and defect pickers.
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                _vesselName = VesselHeaderDetail.VesselDetail.Name;
            }
        }
        /// <summary>
        /// Loads the responsibility sources and wraps them for the view. It then selects a starting
        /// source: Rank for a new action, or the stored source for an existing action in edit or
        /// view mode.
        /// </summary>
        private async Task GetVesAttributeLookupDetailsAsync(CancellationToken token)
        {
            List<Lookup> lookups = null;
            AddIsBusy();
            try
            {
                // Only cancellation is caught. A null or empty answer falls through to the branch
                // below that leaves no choices.
                lookups = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.CorrectiveActionResponsibilitySource, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (lookups != null && lookups.Any())
            {
                // Each lookup is copied into a new Lookup before it is wrapped, and every wrapper
                // reports selection changes to OnSelectedResponseChanged.
                ResponsibilityList = new SpecialisedObservableCollection<LookupViewModel>(NavigationContext, lookups.Select(x => new LookupViewModel(new Lookup() { Description = x.Description, Identifier = x.Identifier }, NavigationContext, OnSelectedResponseChanged)));
            }
            else
            {
                // An empty or failed lookup leaves no responsibility choices.
                ResponsibilityList = null;
            }
            // A new action defaults to Rank. An existing action re-selects its stored source,
            // which triggers OnSelectedResponseChanged while initialisation is still in progress.
            if (ResponsibilityList != null && ResponsibilityList.Any() && IsAddMode)
            {
                // Example: in add mode, selecting the Rank wrapper runs OnSelectedResponseChanged
                // with _initilization still false. That sets IsRankSelected true, IsRoleSelected
                // and IsPositionSelected false and VlkIdResponsibility to the Rank key, and clears
                // nothing.
                ResponsibilityList.FirstOrDefault(x => x.Identifier == CorrectiveActionResponsibilitySource.Rank.GetKeyValue()).IsSelected = true;
            }
            else if (ResponsibilityList != null && ResponsibilityList.Any() && !IsAddMode && MarineCorrectiveAction != null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.VlkIdResponsibility))
            {
                // The stored key picks the wrapper. A blank stored key selects none, and the flags
                // copied from the caller's item stay as they were.
                ResponsibilityList.FirstOrDefault(x => x.Identifier == MarineCorrectiveAction.VlkIdResponsibility).IsSelected = true;
            }
        }
        /// <summary>
        /// Selection callback passed to every responsibility wrapper. It keeps the three
        /// Is...Selected flags and VlkIdResponsibility in step with the selected source. An
        /// identifier that matches none of the three source keys sets all three flags false but is
        /// still stored as VlkIdResponsibility.
        /// </summary>
        private void OnSelectedResponseChanged(LookupViewModel model)
        {
            // Reacts only to an item being selected. Deselecting the previous item calls this
            // handler too, and is ignored.
            if (model != null && !string.IsNullOrWhiteSpace(model.Identifier) && model.IsSelected && MarineCorrectiveAction != null)
            {
                // Each flag is its own comparison of the identifier with one source key.
                MarineCorrectiveAction.IsRankSelected = CorrectiveActionResponsibilitySource.Rank.GetKeyValue() == model.Identifier;
                MarineCorrectiveAction.IsRoleSelected = CorrectiveActionResponsibilitySource.Role.GetKeyValue() == model.Identifier;
                MarineCorrectiveAction.IsPositionSelected = CorrectiveActionResponsibilitySource.ThirdParty.GetKeyValue() == model.Identifier;
                MarineCorrectiveAction.VlkIdResponsibility = model.Identifier;
                // During initial loading the saved responsible party must survive. After loading,
                // switching the source clears rank, role and position, so only the newly chosen
                // source can hold a value.
                if (_initilization)
                {
                    // Example: after loading, switching from Role to Rank clears RankId, RankName
                    // and the rank lookup's selection, then RoleId, RoleName and SelectedRole,
                    // then ThirdPartyPosition. The action is left with the Rank source and no rank
                    // until the user picks one.
                    MarineCorrectiveAction.RankId = null;
                    // Raised from this view model with the nested property, so views bound through
                    // MarineCorrectiveAction refresh the cleared value.
                    RaisePropertyChanged(() => MarineCorrectiveAction.RankId);
                    MarineCorrectiveAction.RankName = null;
                    // Clearing the lookup selection keeps the rank control in step with the
                    // cleared RankId.
                    if (RankLookup != null && RankLookup.SelectedItem != null)
                    {
                        RankLookup.SelectedItem = null;
                    }
                    MarineCorrectiveAction.RoleId = null;
                    RaisePropertyChanged(() => MarineCorrectiveAction.RoleId);
                    MarineCorrectiveAction.RoleName = null;
                    if (SelectedRole != null)
                    {
                        SelectedRole = null;
                    }
                    MarineCorrectiveAction.ThirdPartyPosition = null;
                    RaisePropertyChanged(() => MarineCorrectiveAction.ThirdPartyPosition);
                }
            }
        }
        /// <summary>
        /// Creates a fresh rank lookup on every call, wired to OnSelectedRankChanged.
        /// </summary>
        private void InitilizedRankLookup()
        {
            #region Lookup
            RankLookup = new EvraTo.Framework.Common.Module.ViewModel.Lookups.RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged);
            // Without a stored RankId the lookup starts with nothing selected.
            if (MarineCorrectiveAction != null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.RankId))
            {
                // A placeholder item built from the stored rank id and name, so the lookup shows
                // the current rank without a search.
                RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse()
                {
                    RankId = MarineCorrectiveAction.RankId,
                    RankDescription = MarineCorrectiveAction.RankName
                }, NavigationContext);
            }
            #endregion
        }
        /// <summary>
        /// Selection callback of the rank lookup. It copies the chosen rank's id and description
        /// onto the action.
        /// </summary>
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            // A null selection leaves the stored rank unchanged. Rank is cleared only through a
            // responsibility change.
            if (selectedItem != null && MarineCorrectiveAction != null)
            {
                // A selection whose Entity is null sets both RankId and RankName to null.
                MarineCorrectiveAction.RankId = selectedItem == null || selectedItem.Entity == null ? null : selectedItem.Entity.RankId;
                MarineCorrectiveAction.RankName = selectedItem == null || selectedItem.Entity == null ? null : selectedItem.Entity.RankDescription;
            }
        }
        /// <summary>
        /// Loads every role, with no name filter and not limited to vessel roles, and then resolves
        /// the action's stored role against them.
        /// </summary>
        private async Task GetRoleList(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                RoleList = await VMService.DataService.SSSharedAPI.GetAllRoleList(new GetRoleListRequest()
                {
                    RoleName = null,
                    LoadOnlyVesselRoles = false
                }, token);
            }
            catch (OperationCanceledException) { }
            // Outside a finally block. An exception other than cancellation skips this call.
            RemoveIsBusy();
            // A stored RoleId that is missing from the list gives a null SelectedRole. Since
            // OnSelectedRoleChanged ignores null, RoleId and RoleName keep their copied values.
            if (RoleList != null && MarineCorrectiveAction != null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.RoleId))
            {
                // Resolves the stored RoleId against the loaded roles. Setting SelectedRole copies
                // the role id and name back through OnSelectedRoleChanged.
                SelectedRole = RoleList.FirstOrDefault(x => x.RoleIdentifier == MarineCorrectiveAction.RoleId);
            }
        }
        /// <summary>
        /// Reads the backing field, which Set has already updated by the time this runs.
        /// </summary>
        private void OnSelectedRoleChanged()
        {
            // A null role is ignored, so clearing the selection does not clear RoleId.
            // OnSelectedResponseChanged clears it itself.
            if (MarineCorrectiveAction != null && _selectedRole != null)
            {
                MarineCorrectiveAction.RoleId = _selectedRole.RoleIdentifier;
                MarineCorrectiveAction.RoleName = _selectedRole.RoleName;
            }
        }
        /// <summary>
        /// Example: an existing action opened and left unchanged has IsDirty false after
        /// SetStartMarkDirty, so the command stays disabled unless the navigation context is dirty.
        /// Once an edit makes IsDirty true and OnValueChange fires, RaiseCommandChanges re-queries
        /// this check and the command enables.
        /// </summary>
        private bool CanSaveContinue()
        {
            // Enabled when a save-and-continue callback exists and either the action itself has
            // edits or the navigation context is dirty for any reason.
            return _param != null && _param.OnSaveContinueChanged != null && ((MarineCorrectiveAction != null && MarineCorrectiveAction.IsDirty) || (NavigationContext != null && NavigationContext.IsDirty));
        }
        /// <summary>
        /// Like SaveClose, this ends by closing the dialog. The two differ only in which callback
        /// of the parameter receives the action.
        /// </summary>
        private void SaveContinue()
        {
            if (Validate())
            {
                // Associations are built before the callback runs, so the caller receives them on
                // MarineCorrectiveAction. The dirty state is cleared before the dialog closes, so
                // the close happens on a clean state.
                SaveLinksData();
                // The callback receives the working copy itself, with ModuleAssociations already
                // filled by SaveLinksData.
                _param.OnSaveContinueChanged(MarineCorrectiveAction);
                ClearIsDirty();
                CloseAfterSave();
            }
        }
        private bool CanSaveClose()
        {
            // Same rule as CanSaveContinue, but it needs the OnSaveChanged callback instead.
            return _param != null && _param.OnSaveChanged != null && ((MarineCorrectiveAction != null && MarineCorrectiveAction.IsDirty) || (NavigationContext != null && NavigationContext.IsDirty));
        }
        private void SaveClose()
        {
            if (Validate())
            {
                // Same sequence as SaveContinue but reports through OnSaveChanged. Validation
                // failure leaves the dialog open and nothing is sent.
                SaveLinksData();
                _param.OnSaveChanged(MarineCorrectiveAction);
                ClearIsDirty();
                CloseAfterSave();
            }
        }
        /// <summary>
        /// Rebuilt on every refresh with five entries in a fixed order. Each entry uses the lazily
        /// created command of its picker.
        /// </summary>
        private void InitialiseLinkMenuItem()
        {
            LinkMenu = new List<MenuItem>();
            LinkMenu.Add(new MenuItem() { Command = LinkRequisitionCommand, Label = "Requisition", ToolTip = "Requisition", Icon = "RequisitionGeometry" });
            LinkMenu.Add(new MenuItem() { Command = LinkDefectCommand, Label = "Defect", ToolTip = "Defect", Icon = "DefectManagerGeometry" });
            LinkMenu.Add(new MenuItem() { Command = LinkWorkOrderCommand, Label = "Work Order", ToolTip = "Work Order", Icon = "WorkOrderGeometry" });
            LinkMenu.Add(new MenuItem() { Command = LinkDrillsAndCampaignsCommand, Label = "Drill & Campaign", ToolTip = "Drill & Campaign", Icon = "DrillGeometry" });
            LinkMenu.Add(new MenuItem() { Command = LinkDocumentHierarchyExplorerCommand, Label = "Document", ToolTip = "Document", Icon = "CertificatesGeometry" });
        }
        private void InitilizationAttachment()
        {
            // An attachment collection is created only when none came with the action and a vessel
            // is known. SourceId is null for an action that has not been saved yet.
            if (MarineCorrectiveAction != null && !string.IsNullOrWhiteSpace(_vesselId) && MarineCorrectiveAction.ActionAttachment == null)
            {
                // Same attachment parameters that GetActionAttachmentList uses, so a new
                // collection and a copied one share submodule, category, vessel and EtxId.
                MarineCorrectiveAction.ActionAttachment = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId) ? MarineCorrectiveAction.MacId : null,
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.InspectionManager,
                    Category = DocumentCategory.Communication,
                    EtxId = "GLAS00000231"
                });
                MarineCorrectiveAction.ActionAttachment.Refresh();
                // The handler is attached after Refresh, so the initial refresh does not
                // re-evaluate the save commands.
                MarineCorrectiveAction.ActionAttachment.OnDocumentCollectionChanged = new Action(RaiseCommandChanges);
            }
        }
        private DocumentDetailCollectionViewModel GetActionAttachmentList(List<DocumentDetailViewModel> documentDetailViewModels, string macId)
        {
            // Returns null for an empty or null list, so InitilizationAttachment later builds an
            // empty collection.
            if (documentDetailViewModels != null && documentDetailViewModels.Any())
            {
                // Here the change callback is attached before the copies are added.
                // InitilizationAttachment attaches it only after its refresh.
                DocumentDetailCollectionViewModel ActionAttachmentList = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = !string.IsNullOrWhiteSpace(macId) ? macId : null,
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.InspectionManager,
                    Category = DocumentCategory.Communication,
                    EtxId = "GLAS00000231"
                });
                ActionAttachmentList.OnDocumentCollectionChanged = new Action(RaiseCommandChanges);
                documentDetailViewModels.ForEach(x =>
                {
                    // Each attachment is rebuilt from its fields, so edits in the dialog do not
                    // reach the caller's attachment objects.
                    DocumentDetailViewModel cloneAttachment = new DocumentDetailViewModel(new Contracts.Custom.Document.DocumentDetail()
                    {
                        EttId = x.EttId,
                        DatId = x.DatId,
                        VesId = x.VesId,
                        SsmId = x.SsmId,
                        DctId = x.DctId,
                        SourceId = x.SourceId,
                        FilePath = x.FilePath,
                        UniqueIdentifier = x.UniqueIdentifier,
                        IsDeleted = x.IsDeleted,
                        Title = x.Title,
                        Description = x.Description,
                        CreatedOn = x.CreatedOn,
                        CategoryName = x.CategoryName,
                        WebAddress = x.WebAddress,
                        DocumentType = x.DocumentType,
                        CloudDocumentStatus = x.CloudDocumentStatus,
                        RequiredToSync = x.RequiredToSync,
                        CanRequestDocument = x.CanRequestDocument,
                        CloudFileName = x.CloudFileName,
                        DmfId = x.DmfId,
                        EtxId = x.EtxId,
                        IsNewDocument = x.IsNewDocument,
                        Originator = x.Originator,
                        ReplicateToVessel = x.ReplicateToVessel,
                        ThbId = x.ThbId
                    }, NavigationContext, new AttachmentParameters()
                    {
                        SourceId = x.SourceId,
                        VesselId = _vesselId,
                        DocumentSubModule = SubModule.InspectionManager,
                        Category = DocumentCategory.Communication,
                        EtxId = "GLAS00000231"
                    });
                    cloneAttachment.SetFileName(x.FilePath);
                    ActionAttachmentList.Add(cloneAttachment);
                });
                // Example: three copied attachments, one of them with IsDeleted true, give
                // AttachmentCount 2, while the collection still holds all three.
                if (ActionAttachmentList != null && ActionAttachmentList.Any())
                {
                    // Only attachments that are not soft-deleted are counted.
                    ActionAttachmentList.AttachmentCount = ActionAttachmentList.Count(x => !x.IsDeleted);
                    return ActionAttachmentList;
                }
            }
            return null;
        }
        #region Linked Requisition
        /// <summary>
        /// Opens the requisition picker. Its answer arrives later through the LinkRequisition token
        /// and is merged by AddRequisitionsToLink.
        /// </summary>
        private void LinkRequisition()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
        }
        /// <summary>
        /// The association descriptor uses the same source table, related table and association
        /// type as GetLinkedRequisition and SaveLinkRequition. The picker therefore works on the
        /// same kind of link this dialog reads and writes.
        /// </summary>
        private Dictionary<string, object> GetRequisitionParameters()
        {
            VesModuleAssociationDetail vesModuleAssociation = new VesModuleAssociationDetail()
            {
                SourceName = VesselModuleAssociationTable.InspectionManager.GetKeyValue(),
                RelatedTo = VesselModuleAssociationTable.Requisition.GetKeyValue(),
                AssociationTypeId = VesselModuleAssociationType.InspectionRequisition.GetKeyValue(),
                VesId = _vesselId
            };
            // Already-linked orders that are not deleted are passed so the picker can mark them.
            // The value is null when none are live. IsFinalSave is false because links are saved
            // only through SaveLinksData.
            return new Dictionary<string, object>
            {
                {"ParentId", ID },
                {"VesselId", _vesselId },
                {"VesselName",_vesselName},
                {"LinkedRequisition",MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedRequisition != null && MarineCorrectiveAction.LinkedRequisition.Any(x => !x.IsDeleted) ? MarineCorrectiveAction.LinkedRequisition.Where(x => !x.IsDeleted).Select(order => order.OrderId).ToList() : null },
                {"IsFinalSave",false },
                {"IsSingleSelect",false },
                {"VesModuleAssociation",vesModuleAssociation }
            };
        }
        /// <summary>
        /// Merges picked orders into the requisition links, matching OrdId against OrderId.
        /// Example: the links hold A live and B soft-deleted, and the picker returns B and C. C is
        /// added with no VmaId, B is made live again, and A is untouched. On save, C becomes an
        /// addition and B produces a record only if it has no VmaId.
        /// </summary>
        private void AddRequisitionsToLink(List<VesselOrderSearchResponseViewModel> linkedOrders)
        {
            if (linkedOrders != null && linkedOrders.Any() && MarineCorrectiveAction != null)
            {
                if (MarineCorrectiveAction.LinkedRequisition == null)
                {
                    // Created on demand for an action that has no requisition collection yet, such
                    // as a new one.
                    MarineCorrectiveAction.LinkedRequisition = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>();
                }
                // Only orders whose OrdId is not already in the collection are added, so picking a
                // linked order again does not duplicate it.
                if (linkedOrders.Any(newItem => !MarineCorrectiveAction.LinkedRequisition.Any(oldItem => oldItem.OrderId.Equals(newItem.OrdId))))
                {
                    MarineCorrectiveAction.LinkedRequisition.AddRange(linkedOrders.Where(newItem => !MarineCorrectiveAction.LinkedRequisition.Any(oldItem => oldItem.OrderId.Equals(newItem.OrdId))).Select(x =>
                        new LinkedOrderRequisitionDetailViewModel(new LinkedOrderRequisitionDetail()
                        {
                            OrderId = x.OrdId,
                            OrderNumber = x.OrderNumber,
                            OrderDate = x.OrderDate,
                            RequestedDate = x.RequestedDate,
                            PurchaseOrderPriority = x.PurchaseOrderPriority,
                            Status = x.PurchaseOrderStatus,
                            OrderType = x.PurchaseOrderType.Value,
                            OrderTitle = x.OrderName,
                            CoyId = x.CoyId
                        }, NavigationContext)
                        {
                            // Each new link reports its own soft-delete toggles back to
                            // UpdateLinksCount.
                            VesselId = _vesselId,
                            OnDeletedChanged = new Action(UpdateLinksCount)
                        }));
                }
                // An order picked again after it was soft-deleted is restored by clearing
                // IsDeleted, not added a second time. Its existing VmaId then keeps the save step
                // from writing any record for it.
                if (linkedOrders.Any(newItem => MarineCorrectiveAction.LinkedRequisition.Any(oldItem => oldItem.OrderId.Equals(newItem.OrdId) && oldItem.IsDeleted)))
                {
                    MarineCorrectiveAction.LinkedRequisition.Where(oldItem => linkedOrders.Any(newItem => newItem.OrdId.Equals(oldItem.OrderId) && oldItem.IsDeleted)).ForEach(y => y.IsDeleted = false);
                }
            }
            // Runs even for a null or empty answer, so counts and save commands are refreshed
            // after every picker reply.
            UpdateLinksCount();
        }
        /// <summary>
        /// Fetches saved requisition links only for an action that has a MacId and no collection
        /// yet. A collection copied from the caller is kept as it is.
        /// </summary>
        private async Task GetLinkedRequisition(CancellationToken token)
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedRequisition == null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
            {
                if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedRequisition == null)
                {
                    // Created before the request. After a cancellation or an empty answer it
                    // exists but is empty, and later picks append to it.
                    MarineCorrectiveAction.LinkedRequisition = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>();
                }
                // Asks for links that name this action's MacId under the inspection manager source
                // and the requisition table. SaveLinkRequition writes records with the same keys.
                EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest request = new EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest()
                {
                    VesselId = _vesselId,
                    IsSource = false,
                    SourceName = VesselModuleAssociationTable.InspectionManager.GetKeyValue(),
                    SourceId = MarineCorrectiveAction.MacId,
                    RelatedToName = VesselModuleAssociationTable.Requisition.GetKeyValue(),
                    AssociationTypeId = VesselModuleAssociationType.InspectionRequisition.GetKeyValue()
                };
                List<LinkedOrderRequisitionDetail> linkedOrderRequisitionDetails = null;
                AddIsBusy();
                try
                {
                    linkedOrderRequisitionDetails = await VMService.DataService.InspectionManagerAPI.GetLinkedOrders(request, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
                // Fetched links are wrapped as returned, VmaId included, so the save step treats
                // them as already saved unless they are deleted.
                if (linkedOrderRequisitionDetails != null && linkedOrderRequisitionDetails.Any() && MarineCorrectiveAction.LinkedRequisition != null)
                {
                    MarineCorrectiveAction.LinkedRequisition.AddRange(linkedOrderRequisitionDetails.Select(x => new LinkedOrderRequisitionDetailViewModel(x, NavigationContext)
                    {
                        VesselId = _vesselId,
                        OnDeletedChanged = new Action(UpdateLinksCount)
                    }));
                }
            }
        }
        /// <summary>
        /// A copy of the caller's requisition links. VmaId and IsDeleted are kept so the save step
        /// can still tell saved links from new ones.
        /// </summary>
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> GetRequitionList(List<LinkedOrderRequisitionDetailViewModel> linkedOrders)
        {
            // Each copied item keeps its own VesselId. The other copy helpers set this dialog's
            // vessel instead.
            SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> requisitionList = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(linkedOrders.Select(x =>
                new LinkedOrderRequisitionDetailViewModel(new LinkedOrderRequisitionDetail()
                {
                    VmaId = x.VmaId,
                    OrderId = x.OrderId,
                    OrderNumber = x.OrderNumber,
                    OrderDate = x.OrderDate,
                    RequestedDate = x.RequestedDate,
                    PurchaseOrderPriority = x.PurchaseOrderPriority,
                    Status = x.Status,
                    OrderType = x.OrderType,
                    OrderTitle = x.OrderTitle,
                    CoyId = x.CoyId
                }, NavigationContext)
                {
                    IsDeleted = x.IsDeleted,
                    VesselId = x.VesselId,
                    OnDeletedChanged = new Action(UpdateLinksCount)
                }));
            return requisitionList;
        }
        #endregion
        #region Linked WorkOrder
        /// <summary>
        /// Opens the work order picker. Its answer arrives through the LinkWorkOrders token at
        /// OnWorkOrderLinked.
        /// </summary>
        private void LinkedWorkOrder()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkWorkOrdersDialog(NavigationContext, GetWorkOrderParameters());
        }
        /// <summary>
        /// Unlike the requisition parameters there is no association descriptor or final-save flag.
        /// When links exist but all are deleted, the id list is empty rather than null.
        /// </summary>
        private Dictionary<string, object> GetWorkOrderParameters()
        {

            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                {"ParentId", ID },
                {"VesselId", _vesselId },
                {"VesselName",_vesselName},
                {"LinkedWorkOrders",MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedWorkOrder != null && MarineCorrectiveAction.LinkedWorkOrder.Any() ? MarineCorrectiveAction.LinkedWorkOrder.Where(x => !x.IsDeleted).Select(order => order.WorkOrderId).ToList() : null }

            };
            return parameters;
        }
        /// <summary>
        /// Maps each picked work basket entry onto a new work order link, with different field
        /// names on the two sides: JobName becomes WorkOrderName, ComponentId becomes PtrId,
        /// SystemAreaId becomes PgrId and ScheduleTaskId becomes PstId. New links have no VmaId, so
        /// each one left live becomes an addition on save.
        /// </summary>
        private void OnWorkOrderLinked(List<WorkBasketDetailResponse> workOrders)
        {
            if (MarineCorrectiveAction != null)
            {
                if (MarineCorrectiveAction.LinkedWorkOrder == null)
                {
                    if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedWorkOrder == null)
                    {
                        MarineCorrectiveAction.LinkedWorkOrder = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);
                    }
                }
                if (MarineCorrectiveAction.LinkedWorkOrder != null)
                {
                    // Every received work order is appended and then given its details. The dialog
                    // is marked dirty here explicitly, unlike the other link handlers, which rely
                    // on UpdateLinksCount.
                    MarineCorrectiveAction.LinkedWorkOrder.AddRange(workOrders.Select(wo => new LinkedWorkOrderDetailViewModel(new LinkedWorkOrderDetail()
                    {
                        WorkOrderName = wo.JobName,
                        JobTypeShortCode = wo.Type,
                        ComponentName = wo.ComponentName,
                        ResponsibilityRankDescription = wo.ResponsibleRankDescription,
                        StatusShortCode = wo.Status,
                        DueDate = wo.DueDate,
                        DwoId = wo.DwoId,
                        IndicationTypeId = wo.WorkOrderIndicationTypeId,
                        IntervalTypeId = wo.JobIntervalTypeId,
                        IntervalTypeShortCode = wo.FrequencyTypeShortCode,
                        IntervalValue = wo.Frequency,
                        JobId = wo.JobId,
                        JobTypeDescription = wo.JobTypeDescription,
                        JobTypeId = wo.JobTypeId,
                        ParentPtrId = wo.ParentPtrId,
                        PgrId = wo.SystemAreaId,
                        PstId = wo.ScheduleTaskId,
                        PtrId = wo.ComponentId,
                        RescheduleCount = wo.RescheduleCount,
                        ResponsibilityRankShortCode = wo.ResponsibleRankShortCode,
                        StatusDescription = wo.WorkOrderStatusDescription,
                        StatusId = wo.WorkOrderStatusId,
                        WorkOrderId = wo.WorkOrderId,
                        IntervalTypeDescription = wo.FrequencyType
                    }, NavigationContext)
                    {
                        // The JSA and reschedule fields go on the view model, not on the detail
                        // object.
                        JsaPermitRequired = wo.JsaPermitRequired,
                        MappedJsaId = wo.MappedJsaId,
                        JsaRequired = wo.JsaRequired,
                        RescheduleType = wo.RescheduleType,
                        OnDeletedChanged = new Action(UpdateLinksCount),
                        VesselId = _vesselId
                    }).ToList());
                    // ToList takes a snapshot, so SetDetails runs over a fixed list, including
                    // items that were already present.
                    MarineCorrectiveAction.LinkedWorkOrder.ToList().ForEach(wo => wo.SetDetails());
                    AddIsDirty();
                    RaiseCommandChanges();
                }
                // Recounting here depends on an action being present. The requisition, drill and
                // defect handlers call UpdateLinksCount in every case.
                UpdateLinksCount();
            }
        }
        /// <summary>
        /// Same guard as GetLinkedRequisition: only a saved action without a work order collection
        /// makes the request.
        /// </summary>
        private async Task GetLinkedWorkOrderList(CancellationToken token)
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedWorkOrder == null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
            {
                if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedWorkOrder == null)
                {
                    MarineCorrectiveAction.LinkedWorkOrder = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);
                }
                // Links inspection manager records to the job assignment table. SaveLinkWorkOrder
                // writes the same pair of tables and the same association type.
                EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest request = new EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest()
                {
                    AssociationTypeId = VesselModuleAssociationType.InspectionWorkOrder.GetKeyValue(),
                    RelatedToName = VesselModuleAssociationTable.JobAssignment.GetKeyValue(),
                    SourceId = MarineCorrectiveAction.MacId,
                    SourceName = VesselModuleAssociationTable.InspectionManager.GetKeyValue(),
                    VesselId = _vesselId,
                };
                List<LinkedWorkOrderDetail> result = null;
                AddIsBusy();
                try
                {
                    if (!string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
                    {
                        result = await VMService.DataService.VesselPMSService.GetLinkedWorkOrders(request, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
                if (result != null && result.Any() && MarineCorrectiveAction.LinkedWorkOrder != null)
                {
                    MarineCorrectiveAction.LinkedWorkOrder.AddRange(result.Select(wo => new LinkedWorkOrderDetailViewModel(wo, NavigationContext)
                    {
                        OnDeletedChanged = new Action(UpdateLinksCount),
                        VesselId = _vesselId
                    }));
                }
            }
        }
        /// <summary>
        /// A copy of the caller's work order links. VmaId and IsDeleted are kept for the
        /// change-only save.
        /// </summary>
        private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> GetWorkOrderList(List<LinkedWorkOrderDetailViewModel> linkedWorkOrder)
        {
            // Rebuilds each link with its VmaId and IsDeleted. The JSA, reschedule and delete
            // fields are set on the view model, and the vessel is this dialog's.
            SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> workOrderList = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(linkedWorkOrder.Select(wo => new LinkedWorkOrderDetailViewModel(new LinkedWorkOrderDetail()
            {
                VmaId = wo.VmaId,
                WorkOrderName = wo.WorkOrderName,
                ComponentName = wo.ComponentName,
                JobTypeShortCode = wo.JobTypeShortCode,
                DueDate = wo.DueDate,
                ResponsibilityRankDescription = wo.ResponsibilityRankDescription,
                StatusShortCode = wo.StatusShortCode,
                WorkOrderId = wo.WorkOrderId,
                DwoId = wo.DwoId,
                PstId = wo.PstId,
                PtrId = wo.PtrId,
                IndicationTypeId = wo.IndicationTypeId,
                IntervalTypeId = wo.IntervalTypeId,
                IntervalTypeShortCode = wo.IntervalTypeShortCode,
                IntervalValue = wo.IntervalValue,
                JobId = wo.JobId,
                JobTypeDescription = wo.JobTypeDescription,
                JobTypeId = wo.JobTypeId,
                ParentPtrId = wo.ParentPtrId,
                PgrId = wo.PgrId,
                RescheduleCount = wo.RescheduleCount,
                ResponsibilityRankShortCode = wo.ResponsibilityRankShortCode,
                StatusDescription = wo.StatusDescription,
                StatusId = wo.StatusId,
                IntervalTypeDescription = wo.IntervalTypeDescription
            }, NavigationContext)
            {
                JsaPermitRequired = wo.JsaPermitRequired,
                MappedJsaId = wo.MappedJsaId,
                JsaRequired = wo.JsaRequired,
                RescheduleType = wo.RescheduleType,
                IsDeleted = wo.IsDeleted,
                OnDeletedChanged = new Action(UpdateLinksCount),
                VesselId = _vesselId
            }));
            return workOrderList;
        }
        #endregion
        #region Link Drills And Campaigns
        /// <summary>
        /// Opens the drill and campaign picker. Its answer arrives through the LinkDrills token at
        /// OnDrillsLinked.
        /// </summary>
        private void LinkDrillsAndCampaigns()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkDrillsAndCampaignsDialog(NavigationContext, GetDrillsAndCampaignsParameters());
        }
        /// <summary>
        /// ExistingIds holds the VdcIds of live drills. As with work orders, it is an empty list
        /// rather than null when every linked drill is deleted.
        /// </summary>
        private EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter GetDrillsAndCampaignsParameters()
        {
            EvraTo.Framework.Common.ModuleNavigation.Common.CommonViewNavigationParameter parameters = new CommonViewNavigationParameter()
            {
                ParentId = ID,
                SelectedVessel = new UserMenuItem()
                {
                    Identifier = _vesselId,
                    DisplayText = _vesselName
                },
                ExistingIds = MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedDrills != null && MarineCorrectiveAction.LinkedDrills.Any() ? MarineCorrectiveAction.LinkedDrills.Where(x => !x.IsDeleted).Select(drill => drill.VdcId).ToList() : null
            };
            return parameters;
        }
        /// <summary>
        /// Example: the links hold D1 live and D2 soft-deleted, and the picker returns D2 and D3.
        /// D3 is added with no VmaId, D2 is made live again, and D1 is untouched. On save, D3
        /// becomes an addition, and D2 yields a record only if it has no VmaId.
        /// </summary>
        private void OnDrillsLinked(List<DrillCampaignVesselSearchDetailViewModel> drillList)
        {
            if (drillList != null && drillList.Any() && MarineCorrectiveAction != null)
            {
                if (MarineCorrectiveAction.LinkedDrills == null)
                {
                    MarineCorrectiveAction.LinkedDrills = new SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>(NavigationContext);
                }
                // Same add-or-restore rule as requisitions, matched on VdcId.
                if (drillList.Any(newItem => !MarineCorrectiveAction.LinkedDrills.Any(oldItem => oldItem.VdcId.Equals(newItem.VdcId))))
                {
                    MarineCorrectiveAction.LinkedDrills.AddRange(drillList.Where(newItem => !MarineCorrectiveAction.LinkedDrills.Any(oldItem => oldItem.VdcId.Equals(newItem.VdcId))).Select(drill =>
                        new LinkedDrillCampaignResponseViewModel(new LinkedDrillCampaignResponse()
                        {
                            VdcId = drill.VdcId,
                            Title = drill.Title,
                            IntervalValue = drill.IntervalValue,
                            IntervalType = drill.IntervalType,
                            IntervalTypeShortCode = drill.IntervalTypeShortCode,
                            Responsibility = drill.Responsibility,
                            Status = drill.Status,
                            IntervalTypeCodeDesc = drill.IntervalTypeCodeDesc,
                            CategoryName = drill.CategoryName,
                            IsDeleted = drill.IsDeleted
                        }, NavigationContext)
                        {
                            // A new drill takes IsDeleted from the picker result. A result flagged
                            // deleted is therefore added as a deleted link, and saving writes
                            // nothing for it.
                            Category = drill.Category,
                            GroupName = drill.GroupName,
                            GroupId = drill.GroupId,
                            RefNo = drill.RefNo,
                            CurrentdueDate = drill.CurrentdueDate,
                            RescheduledDate = drill.RescheduledDate,
                            ReqRescheduledDate = drill.ReqRescheduledDate,
                            ResponsibilityShortCode = drill.ResponsibilityShortCode,
                            IsStanding = drill.IsStanding,
                            VdcDescription = drill.VdcDescription,
                            IsCritical = drill.IsCritical,
                            DueDateBeforeResc = drill.DueDateBeforeResc,
                            LastDoneDate = drill.LastDoneDate,
                            DcdId = drill.DcdId,
                            Remark = drill.Remark,
                            TypeName = drill.TypeName,
                            Reason = drill.Reason,
                            ReasonToDelete = drill.ReasonToDelete,
                            CategoryDeleted = drill.CategoryDeleted,
                            GroupDeleted = drill.GroupDeleted,
                            TypeDeleted = drill.TypeDeleted,
                            MappingDeleted = drill.MappingDeleted,
                            DcdDeleted = drill.DcdDeleted,
                            OnDeletedChanged = new Action(UpdateLinksCount),
                            VesselId = _vesselId,
                            VesselName = _vesselName
                        }));
                }
                // A re-picked drill that was soft-deleted is restored, not duplicated.
                if (drillList.Any(newItem => MarineCorrectiveAction.LinkedDrills.Any(oldItem => oldItem.VdcId.Equals(newItem.VdcId) && oldItem.IsDeleted)))
                {
                    MarineCorrectiveAction.LinkedDrills.Where(oldItem => drillList.Any(newItem => newItem.VdcId.Equals(oldItem.VdcId) && oldItem.IsDeleted)).ForEach(y => y.IsDeleted = false);
                }
            }
            UpdateLinksCount();
        }
        /// <summary>
        /// Unlike the other loaders, the request names the action through LinkedPkIds and
        /// LinkedTable rather than through a SourceId.
        /// </summary>
        private async Task GetLinkedDrills(CancellationToken token)
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedDrills == null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
            {
                // Created before the request, so the collection exists, empty, after a
                // cancellation or an empty answer.
                MarineCorrectiveAction.LinkedDrills = new SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>(NavigationContext);
                List<LinkedDrillCampaignResponse> result = null;
                LinkedDrillCampaignRequest request = new LinkedDrillCampaignRequest()
                {
                    VesselId = _vesselId,
                    LinkedPkIds = new List<string>() { MarineCorrectiveAction.MacId },
                    VlkIdAssociationType = VesselModuleAssociationType.InspectionDrill.GetKeyValue(),
                    LinkedTable = VesselModuleAssociationTable.InspectionManager.GetKeyValue()
                };
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.SSDrillCampaignMaintainerAPI.GetLinkedDrillCampaignDetails(request, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
                if (result != null && result.Any() && MarineCorrectiveAction.LinkedDrills != null)
                {
                    // The collection is emptied before the server result is added, so only the
                    // fetched drills remain.
                    MarineCorrectiveAction.LinkedDrills.Cleanup();
                    MarineCorrectiveAction.LinkedDrills.AddRange(result.Select(drill => new LinkedDrillCampaignResponseViewModel(drill, NavigationContext)
                    {
                        OnDeletedChanged = new Action(UpdateLinksCount),
                        VesselId = _vesselId
                    }));
                }
            }
        }
        /// <summary>
        /// A copy of the caller's drill links. VmaId and IsDeleted are kept for the change-only
        /// save.
        /// </summary>
        private SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel> GetDrills(List<LinkedDrillCampaignResponseViewModel> drillList)
        {
            SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel> drills = new SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>(drillList.Select(drill =>
                new LinkedDrillCampaignResponseViewModel(new LinkedDrillCampaignResponse()
                {
                    VmaId = drill.VmaId,
                    VdcId = drill.VdcId,
                    Title = drill.Title,
                    IntervalValue = drill.IntervalValue,
                    IntervalType = drill.IntervalType,
                    IntervalTypeShortCode = drill.IntervalTypeShortCode,
                    Responsibility = drill.Responsibility,
                    Status = drill.Status,
                    IntervalTypeCodeDesc = drill.IntervalTypeCodeDesc,
                    CategoryName = drill.CategoryName,
                    IsDeleted = drill.IsDeleted
                }, NavigationContext, false)
                {
                    Category = drill.Category,
                    GroupName = drill.GroupName,
                    GroupId = drill.GroupId,
                    RefNo = drill.RefNo,
                    CurrentdueDate = drill.CurrentdueDate,
                    RescheduledDate = drill.RescheduledDate,
                    ReqRescheduledDate = drill.ReqRescheduledDate,
                    ResponsibilityShortCode = drill.ResponsibilityShortCode,
                    IsStanding = drill.IsStanding,
                    VdcDescription = drill.VdcDescription,
                    IsCritical = drill.IsCritical,
                    DueDateBeforeResc = drill.DueDateBeforeResc,
                    LastDoneDate = drill.LastDoneDate,
                    DcdId = drill.DcdId,
                    Remark = drill.Remark,
                    TypeName = drill.TypeName,
                    Reason = drill.Reason,
                    ReasonToDelete = drill.ReasonToDelete,
                    CategoryDeleted = drill.CategoryDeleted,
                    GroupDeleted = drill.GroupDeleted,
                    TypeDeleted = drill.TypeDeleted,
                    MappingDeleted = drill.MappingDeleted,
                    DcdDeleted = drill.DcdDeleted,
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    OnDeletedChanged = new Action(UpdateLinksCount)
                }));
            return drills;
        }
        #endregion
        #region Document Hierarchy Explorer
        /// <summary>
        /// Opens the document explorer in multi-select mode. Its selections arrive through the
        /// MapDocumentFile token at OnDocumentSelected.
        /// </summary>
        private void DocumentHierarchyExplorer()
        {
            VMService.ModuleNavigationService.Common.NavigateToDocumentHierarchyExplorerDialogView(NavigationContext, new CommonViewNavigationParameter()
            {
                ParentId = ID,
                IsMultiSelect = true,
                ExistingIds = GetExitingDocumentIds()
            });
        }
        private List<string> GetExitingDocumentIds()
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedTechnicalCircular != null && MarineCorrectiveAction.LinkedTechnicalCircular.Any())
            {
                // The DmfIds of live documents are passed, so soft-deleted ones can be chosen
                // again and restored.
                return MarineCorrectiveAction.LinkedTechnicalCircular.Where(x => !x.IsDeleted).Select(x => x.DmfId).ToList();
            }
            return null;
        }
        /// <summary>
        /// Creates the document collection even for an empty selection, but recounts only when
        /// something was picked. Example: the links hold F1 soft-deleted, and the explorer returns
        /// F1 and F2. F2 is added live with no VmaId, and F1 is made live again.
        /// </summary>
        private void OnDocumentSelected(List<DocumentManagerFileContent> contentList)
        {
            if (MarineCorrectiveAction != null)
            {
                if (MarineCorrectiveAction.LinkedTechnicalCircular == null)
                {
                    MarineCorrectiveAction.LinkedTechnicalCircular = new SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>();
                }
                if (contentList != null && contentList.Any() && MarineCorrectiveAction.LinkedTechnicalCircular != null)
                {
                    foreach (DocumentManagerFileContent content in contentList)
                    {
                        // Documents are matched on DmfId. A new one is added, and an existing one,
                        // even if soft-deleted, is marked live again.
                        if (!MarineCorrectiveAction.LinkedTechnicalCircular.Any(y => y.DmfId == content.Id))
                        {
                            // The picked file's Id becomes DmfId, its Name becomes the file name,
                            // and its modified-by and last-modified values become the update
                            // fields.
                            MarineCorrectiveAction.LinkedTechnicalCircular.Add(new LinkedDocumentManagerResponseViewModel(new Framework.Common.Model.DocumentManager.LinkedDocumentManagerResponse
                            {
                                VesselId = _vesselId,
                                FileName = content.Name,
                                DmfId = content.Id,
                                UpdatedBy = content.ModifiedBy,
                                UpdatedOn = content.LastModified,
                            }, NavigationContext)
                            {
                                IsDeleted = false,
                                OnDeletedChanged = new Action(UpdateLinksCount)
                            });
                        }
                        else if (MarineCorrectiveAction.LinkedTechnicalCircular.Any(y => y.DmfId == content.Id))
                        {
                            MarineCorrectiveAction.LinkedTechnicalCircular.Where(y => y.DmfId == content.Id).ForEach(y => y.IsDeleted = false);
                        }
                    }
                    UpdateLinksCount();
                }
            }
        }
        /// <summary>
        /// This loader takes no busy mark of its own and catches only cancellation. It assigns a
        /// new collection instead of filling one made up front.
        /// </summary>
        private async Task GetLinkedTechnicalCircularList(CancellationToken token)
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedTechnicalCircular == null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId))
            {
                Framework.Common.Model.DocumentManager.LinkedDocumentManagerRequest request = new Framework.Common.Model.DocumentManager.LinkedDocumentManagerRequest()
                {
                    VesselId = _vesselId,
                    LinkedPkIds = new List<string>() { MarineCorrectiveAction.MacId },
                    VlkIdAssociationType = VesselModuleAssociationType.InspectionDocument.GetKeyValue(),
                    LinkedTable = VesselModuleAssociationTable.InspectionManager.GetKeyValue()
                };
                List<Framework.Common.Model.DocumentManager.LinkedDocumentManagerResponse> responses = null;
                try
                {
                    responses = await VMService.DataService.DocumentManagerAPI.GetLinkedDocumentManagerDetails(request, token);
                }
                catch (OperationCanceledException) { }
                // The collection is created only when links came back. With no links it stays
                // null, and a later link pick creates it then.
                if (responses != null && responses.Any())
                {
                    MarineCorrectiveAction.LinkedTechnicalCircular = new SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>(NavigationContext);
                    MarineCorrectiveAction.LinkedTechnicalCircular.AddRange(responses.Select(x => new LinkedDocumentManagerResponseViewModel(x, NavigationContext)
                    {
                        OnDeletedChanged = new Action(UpdateLinksCount)
                    }));
                }
            }
        }
        /// <summary>
        /// A copy of the caller's document links. The vessel id is forced to this dialog's vessel.
        /// </summary>
        private SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel> GetTechnicalCircularList(List<LinkedDocumentManagerResponseViewModel> linkedDocumentManagerResponseViewModels)
        {
            SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel> technicalCircularList = new SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>(linkedDocumentManagerResponseViewModels.Select(x =>
            new LinkedDocumentManagerResponseViewModel(new Framework.Common.Model.DocumentManager.LinkedDocumentManagerResponse()
            {
                VmaId = x.VmaId,
                VesselId = _vesselId,
                FileName = x.FileName,
                DmfId = x.DmfId,
                UpdatedBy = x.UpdatedBy,
                UpdatedOn = x.UpdatedOn
            }, NavigationContext) { IsDeleted = x.IsDeleted, OnDeletedChanged = new Action(UpdateLinksCount) }));
            return technicalCircularList;
        }
        #endregion
        #region Link Defect
        /// <summary>
        /// SourceId is the action's MacId, which is blank for an action that has not been saved.
        /// DefectIds lists the live linked defects, and it is an empty list when all of them are
        /// deleted.
        /// </summary>
        private void LinkDefect()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                {"ParentId", ID },
                {"VesselId", _vesselId },
                {"VesselName",_vesselName },
                {"SourceId",MarineCorrectiveAction.MacId},
                {"DefectIds",MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedDefects != null && MarineCorrectiveAction.LinkedDefects.Any() ? MarineCorrectiveAction.LinkedDefects.Where(x => !x.IsDeleted).Select(defect => defect.DefectId).ToList() : null }
            };
            VMService.ModuleNavigationService.Common.NavigateLinkVesselDefectsDialog(NavigationContext, parameters);
        }
        /// <summary>
        /// Picked defects are matched on DwoId against each link's DefectId. Example: the links
        /// hold X soft-deleted, and the picker returns X and Y. Y is added with no VmaId, and X is
        /// made live again.
        /// </summary>
        private void OnDefectLinked(List<DefectWorkBasketResponseViewModel> defects)
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedDefects == null)
            {
                if (MarineCorrectiveAction.LinkedDefects == null)
                {
                    MarineCorrectiveAction.LinkedDefects = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(NavigationContext);
                }
            }
            // In each new link, the id, number, name and dates come from the result's Entity.
            // Status, category, component, responsibility and planned-for come from the result
            // view model itself.
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedDefects != null)
            {
                // Only defects whose DwoId is not already linked are added. The next statement
                // then restores any re-picked defect that had been soft-deleted.
                MarineCorrectiveAction.LinkedDefects.AddRange(defects.Where(newItem => !MarineCorrectiveAction.LinkedDefects.Any(oldItem => oldItem.DefectId.Equals(newItem.DwoId))).Select(defect =>
                    new LinkedDefectWorkOrderDetailViewModel(new LinkedDefectWorkOrderDetail()
                    {
                        CurrentDueDate = defect.Entity.EstimatedCompleteDate,
                        DateCompleted = defect.Entity.ActualCompleteDate,
                        DefectId = defect.Entity.DwoId,
                        DefectNo = defect.Entity.DefectNumber,
                        DefectStatus = defect.Status,
                        DefectTitle = defect.Entity.DefectName,
                        DalIdCocStatus =defect.StatusId,
                        ComponentName = defect.ComponentName,
                        Responsibility = defect.Responsibility,
                        DefectCategory = defect.Category,
                        PlannedFor = defect.SiteTypeDescription
                    }, NavigationContext)
                    {
                        OnDeletedChanged = new Action(UpdateLinksCount),
                        VesselId = _vesselId
                    }));
                // Clears IsDeleted on existing defect links that were picked again.
                MarineCorrectiveAction.LinkedDefects.Where(oldItem => defects.Any(newItem => oldItem.DefectId.Equals(newItem.DwoId) && oldItem.IsDeleted)).ForEach(oldItem => oldItem.IsDeleted = false);
            }
            UpdateLinksCount();
        }
        /// <summary>
        /// Asks for defect work orders linked to this action through SourceIds with IsSource false.
        /// SaveLinkedDefects writes the same source, related table and association type.
        /// </summary>
        private async Task GetLinkedDefectDetails(CancellationToken token)
        {
            if (MarineCorrectiveAction != null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId) && MarineCorrectiveAction.LinkedDefects == null)
            {
                if (MarineCorrectiveAction.LinkedDefects == null)
                {
                    MarineCorrectiveAction.LinkedDefects = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(NavigationContext);
                }
                AddIsBusy();
                // Starts as an empty list. If the call is cancelled, nothing is added and the
                // empty collection created above stays.
                List<LinkedDefectWorkOrderDetail> response = new List<LinkedDefectWorkOrderDetail>();
                EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest request = new EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest()
                {
                    VesselId = _vesselId,
                    SourceName = VesselModuleAssociationTable.InspectionManager.GetKeyValue(),
                    RelatedToName = VesselModuleAssociationTable.PmsWorkBasket.GetKeyValue(),
                    AssociationTypeId = VesselModuleAssociationType.InspectionWorkBasket.GetKeyValue(),
                    SourceIds = new List<string> { MarineCorrectiveAction.MacId },
                    IsSource = false
                };
                try
                {
                    response = await VMService.DataService.SSMarineAPI.GetLinkedDefectWorkOrders(request, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
                if (response != null && response.Any())
                {
                    MarineCorrectiveAction.LinkedDefects.AddRange(response.Select(defect => new LinkedDefectWorkOrderDetailViewModel(defect, NavigationContext)
                    {
                        VesselId = _vesselId,
                        OnDeletedChanged = new Action(UpdateLinksCount)
                    }));
                }
            }
        }

        /// <summary>
        /// A copy of the caller's defect links. VmaId and IsDeleted are kept for the change-only
        /// save.
        /// </summary>
        private SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> GetDefectsList(List<LinkedDefectWorkOrderDetailViewModel> linkedDefectWorkOrderDetailViewModels)
        {
            // Only the listed fields are copied. DateCompleted and DalIdCocStatus, which
            // OnDefectLinked fills for new picks, are not among them.
            SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> defectsList = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(linkedDefectWorkOrderDetailViewModels.Select(x =>
            new LinkedDefectWorkOrderDetailViewModel(new LinkedDefectWorkOrderDetail()
            {
                VmaId = x.VmaId,
                DefectId = x.DefectId,
                DefectNo = x.DefectNo,
                DefectTitle = x.DefectTitle,
                DefectCategory = x.DefectCategory,
                ComponentName = x.ComponentName,
                PlannedFor = x.PlannedFor,
                CurrentDueDate = x.CurrentDueDate,
                Responsibility = x.Responsibility,
                DefectStatus = x.DefectStatus
            }, NavigationContext) { IsDeleted = x.IsDeleted, OnDeletedChanged = new Action(UpdateLinksCount), VesselId = _vesselId }));
            return defectsList;
        }
        #endregion
        /// <summary>
        /// Called by every link item when its IsDeleted flag changes, and after each picker result.
        /// It recounts the links and re-evaluates the save commands.
        /// </summary>
        private void UpdateLinksCount()
        {
            if (MarineCorrectiveAction != null)
            {
                MarineCorrectiveAction.SetCount();
            }
            // Runs even without an action, so the save commands are re-queried in every case.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Does nothing without a navigation parameter. Records are appended to any existing
        /// ModuleAssociations list, which is created here only when it is missing.
        /// </summary>
        private void SaveLinksData()
        {
            if (MarineCorrectiveAction != null && _param != null)
            {
                // Any records already on the action stay, and this save's records are appended
                // after them.
                if (MarineCorrectiveAction.ModuleAssociations == null)
                {
                    MarineCorrectiveAction.ModuleAssociations = new List<EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail>();
                }
                if (MarineCorrectiveAction.ModuleAssociations != null)
                {
                    // One pass per link type. Each pass adds only its own records, so the order of
                    // these calls does not change the result.
                    SaveLinkRequition();
                    SaveLinkWorkOrder();
                    SaveLinkedDrillsAndCampaigns();
                    SaveLinkedTechnicalDocuments();
                    SaveLinkedDefects();
                }
            }
        }
        private void SaveLinkedDefects()
        {
            if (MarineCorrectiveAction.LinkedDefects != null && MarineCorrectiveAction.LinkedDefects.Any())
            {
                List<LinkedDefectWorkOrderDetailViewModel> defectsList = new List<LinkedDefectWorkOrderDetailViewModel>();
                // Only changes become association records. A link that has a VmaId and is now
                // deleted becomes a removal, and a link without a VmaId that is not deleted
                // becomes an addition. Saved links left as they are, and new links removed before
                // saving, produce nothing. Example: saved-and-kept, saved-then-deleted and
                // newly-added links give 2 records, not 3.
                defectsList.AddRange(MarineCorrectiveAction.LinkedDefects.Where(x => x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                defectsList.AddRange(MarineCorrectiveAction.LinkedDefects.Where(x => !x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                if (defectsList.Any())
                {
                    defectsList.ForEach(x =>
                    {
                        // VmaId is blank for an addition and names the saved record for a removal.
                        // IsDeleted carries which of the two the record is.
                        EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail moduleAssociation = new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail()
                        {
                            VmaId = x.VmaId,
                            VesId = _vesselId,
                            AssociationTypeId = VesselModuleAssociationType.InspectionWorkBasket.GetKeyValue(),
                            SourceName = VesselModuleAssociationTable.InspectionManager.GetKeyValue(),
                            SourceId = MarineCorrectiveAction.MacId,
                            RelatedTo = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.PmsWorkBasket.GetKeyValue(),
                            RelatedId = x.DefectId,
                            IsDeleted = x.IsDeleted
                        };
                        MarineCorrectiveAction.ModuleAssociations.Add(moduleAssociation);
                    });
                }
            }
        }
        private void SaveLinkedTechnicalDocuments()
        {
            if (MarineCorrectiveAction.LinkedTechnicalCircular != null && MarineCorrectiveAction.LinkedTechnicalCircular.Any())
            {
                List<LinkedDocumentManagerResponseViewModel> technicalList = new List<LinkedDocumentManagerResponseViewModel>();
                // Same change-only rule as the other link types: deleted links with a VmaId, plus
                // links without a VmaId that are not deleted.
                technicalList.AddRange(MarineCorrectiveAction.LinkedTechnicalCircular.Where(x => x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                technicalList.AddRange(MarineCorrectiveAction.LinkedTechnicalCircular.Where(x => !x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                if (technicalList.Any())
                {
                    technicalList.ForEach(x =>
                    {
                        // RelatedId is the document's DmfId, set against the document table.
                        EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail moduleAssociation = new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail()
                        {
                            VmaId = x.VmaId,
                            VesId = _vesselId,
                            AssociationTypeId = VesselModuleAssociationType.InspectionDocument.GetKeyValue(),
                            SourceName = VesselModuleAssociationTable.InspectionManager.GetKeyValue(),
                            SourceId = MarineCorrectiveAction.MacId,
                            RelatedTo = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable.Document.GetKeyValue(),
                            RelatedId = x.DmfId,
                            IsDeleted = x.IsDeleted
                        };
                        MarineCorrectiveAction.ModuleAssociations.Add(moduleAssociation);
                    });
                }
            }
        }
        private void SaveLinkRequition()
        {
            if (MarineCorrectiveAction.LinkedRequisition != null && MarineCorrectiveAction.LinkedRequisition.Any())
            {
                List<LinkedOrderRequisitionDetailViewModel> orderList = new List<LinkedOrderRequisitionDetailViewModel>();
                // Same change-only rule. Requisitions are the only association here that also
                // carries the vessel's company id and the order number.
                orderList.AddRange(MarineCorrectiveAction.LinkedRequisition.Where(x => x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                orderList.AddRange(MarineCorrectiveAction.LinkedRequisition.Where(x => !x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                if (orderList.Any())
                {
                    orderList.ForEach(x =>
                    {
                        // CoyId comes from the loaded vessel header and is null when the header
                        // has no vessel detail.
                        EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail moduleAssociation = new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail()
                        {
                            VmaId = x.VmaId,
                            CoyId = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.CoyId : null,
                            VesId = _vesselId,
                            AssociationTypeId = VesselModuleAssociationType.InspectionRequisition.GetKeyValue(),
                            SourceName = VesselModuleAssociationTable.InspectionManager.GetKeyValue(),
                            SourceId = MarineCorrectiveAction.MacId,
                            RelatedTo = VesselModuleAssociationTable.Requisition.GetKeyValue(),
                            RelatedId = x.OrderId,
                            OrderNo = x.OrderNumber,
                            IsDeleted = x.IsDeleted
                        };
                        MarineCorrectiveAction.ModuleAssociations.Add(moduleAssociation);
                    });
                }
            }
        }
        private void SaveLinkWorkOrder()
        {
            if (MarineCorrectiveAction.LinkedWorkOrder != null && MarineCorrectiveAction.LinkedWorkOrder.Any())
            {
                List<LinkedWorkOrderDetailViewModel> orderList = new List<LinkedWorkOrderDetailViewModel>();
                // Same change-only rule, keyed on WorkOrderId against the job assignment table.
                orderList.AddRange(MarineCorrectiveAction.LinkedWorkOrder.Where(x => x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                orderList.AddRange(MarineCorrectiveAction.LinkedWorkOrder.Where(x => !x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                if (orderList.Any())
                {
                    orderList.ForEach(x =>
                    {
                        // RelatedId is the link's WorkOrderId.
                        EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail moduleAssociation = new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail()
                        {
                            VmaId = x.VmaId,
                            VesId = _vesselId,
                            AssociationTypeId = VesselModuleAssociationType.InspectionWorkOrder.GetKeyValue(),
                            SourceName = VesselModuleAssociationTable.InspectionManager.GetKeyValue(),
                            SourceId = MarineCorrectiveAction.MacId,
                            RelatedTo = VesselModuleAssociationTable.JobAssignment.GetKeyValue(),
                            RelatedId = x.WorkOrderId,
                            IsDeleted = x.IsDeleted
                        };
                        MarineCorrectiveAction.ModuleAssociations.Add(moduleAssociation);
                    });
                }
            }
        }
        private void SaveLinkedDrillsAndCampaigns()
        {
            if (MarineCorrectiveAction.LinkedDrills != null && MarineCorrectiveAction.LinkedDrills.Any())
            {
                List<LinkedDrillCampaignResponseViewModel> drillList = new List<LinkedDrillCampaignResponseViewModel>();
                // Same change-only rule, keyed on VdcId against the drills and campaigns table.
                drillList.AddRange(MarineCorrectiveAction.LinkedDrills.Where(x => x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                drillList.AddRange(MarineCorrectiveAction.LinkedDrills.Where(x => !x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                if (drillList.Any())
                {
                    drillList.ForEach(x =>
                    {
                        // RelatedTo here comes from the enumeration in the view model data
                        // namespace. It is a different type from the VesselModuleAssociationTable
                        // used for SourceName.
                        EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail moduleAssociation = new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail()
                        {
                            VmaId = x.VmaId,
                            VesId = _vesselId,
                            AssociationTypeId = VesselModuleAssociationType.InspectionDrill.GetKeyValue(),
                            SourceName = VesselModuleAssociationTable.InspectionManager.GetKeyValue(),
                            SourceId = MarineCorrectiveAction.MacId,
                            RelatedTo = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable.DrillsAndCampaigns.GetKeyValue(),
                            RelatedId = x.VdcId,
                            IsDeleted = x.IsDeleted
                        };
                        MarineCorrectiveAction.ModuleAssociations.Add(moduleAssociation);
                    });
                }
            }
        }
        #region Cleanup
        /// <summary>
        /// Unregisters the same five messenger tokens registered in the constructor, so a closed
        /// dialog no longer receives picker results. Then it releases the owned child view models.
        /// </summary>
        public override void Cleanup()
        {
            // Each call passes the same message type, token and handler as its registration in the
            // constructor, which is what lets the messenger find and remove it.
            Messenger.Default.Unregister<List<VesselOrderSearchResponseViewModel>>(this, ID + "LinkRequisition", AddRequisitionsToLink);
            Messenger.Default.Unregister<List<WorkBasketDetailResponse>>(this, ID + "LinkWorkOrders", OnWorkOrderLinked);
            Messenger.Default.Unregister<List<DocumentManagerFileContent>>(this, ID + "MapDocumentFile", OnDocumentSelected);
            Messenger.Default.Unregister<List<DrillCampaignVesselSearchDetailViewModel>>(this, ID + "LinkDrills", OnDrillsLinked);
            Messenger.Default.Unregister<List<DefectWorkBasketResponseViewModel>>(this, ID + "LinkDefect", OnDefectLinked);
            // Backing fields are cleared directly. None of these steps raises a property-change
            // notification, and none runs the SelectedRole or SelectedActionType setter logic.
            if (_marineCorrectiveAction != null)
            {
                _marineCorrectiveAction.Cleanup();
                _marineCorrectiveAction = null;
            }
            if (_responsibilityList != null)
            {
                _responsibilityList.Cleanup();
                _responsibilityList = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_rankLookup != null)
            {
                _rankLookup.Cleanup();
                _rankLookup = null;
            }
            if (_selectedRole != null)
            {
                _selectedRole = null;
            }
            // Once the save commands are nulled, any later RaiseCommandChanges skips them because
            // of its null checks.
            if (_saveCloseCommand != null)
            {
                _saveCloseCommand = null;
            }
            if (_saveContinueCommand != null)
            {
                _saveContinueCommand = null;
            }
            if (_linkMenu != null)
            {
                _linkMenu.Clear();
                _linkMenu = null;
            }
            if (_linkRequisitionCommand != null)
            {
                _linkRequisitionCommand = null;
            }
            if (_linkWorkOrderCommand != null)
            {
                _linkWorkOrderCommand = null;
            }
            if (_linkDrillsAndCampaignsCommand != null)
            {
                _linkDrillsAndCampaignsCommand = null;
            }
            if (_linkDocumentHierarchyExplorerCommand != null)
            {
                _linkDocumentHierarchyExplorerCommand = null;
            }
            if (_linkDefectCommand != null)
            {
                _linkDefectCommand = null;
            }
            // The base cleanup runs last, after this class has released its own members.
            base.Cleanup();
        }
        #endregion
    }
}
