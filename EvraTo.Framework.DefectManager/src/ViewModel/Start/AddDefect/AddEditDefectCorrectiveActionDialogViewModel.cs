/*
 * Drives the dialog for adding, editing or viewing one marine corrective action on a vessel
 * defect: its responsibility (rank, role or third-party position), its attachments, and its links
 * to requisitions, findings, work orders, drills and campaigns, and documents. RefreshAsync reads
 * a DefectManagerStartParameter and builds a working MarineCorrectiveActionDetailViewModel, either
 * from the one it carries or as a new Open action. It then loads the vessel header, responsibility
 * lookup, role list, rank lookup and attachments in that order. Each link command opens a picker
 * dialog whose result comes back through Messenger on a token built from this view model's ID, and
 * a matching handler merges the picked items into the action's link collections. Saving validates
 * the action, turns link changes into module association records and hands the action to a
 * callback taken from the start parameter. Cleanup unregisters the same Messenger tokens and
 * releases the child view models.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Common;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Module.ViewModel.DocumentManager;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DrillCampaignMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.Security;
using EvraTo.Framework.Common.Model.Marine.DrillCampaignMaintainer;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.DataServices.Shared.Enumerations.Marine;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;
using ResponsibilitySource = EvraTo.DataServices.Shared.Enumerations.Vessel.ResponsibilitySource;
using VesselOrderSearchResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    /// <summary>
    /// ID, NavigationContext and the busy, dirty and close helpers used throughout come from
    /// BaseNavigationViewModel. ID forms part of every Messenger token registered below, so a
    /// picker result reaches this instance only when the sender uses a token built from the same
    /// ID.
    /// </summary>
    public class AddEditDefectCorrectiveActionDialogViewModel : BaseNavigationViewModel
    {

        #region private fields      

        /// <summary>
        /// Start parameter from the last RefreshAsync call that supplied one. A later call with a
        /// null or differently typed parameter keeps it, so the dialog can be refreshed again with
        /// the same settings. The save commands need its callbacks, and the link dialogs read
        /// component, category, system and DwoId values from it.
        /// </summary>
        private DefectManagerStartParameter _param = null;
        /// <summary>
        /// Stays false until RefreshAsync has finished loading. OnSelectedResponseChanged checks it
        /// so that the responsibility preselected during loading does not wipe the rank, role or
        /// position copied from the existing action.
        /// </summary>
        private bool _initilization = false;
        /// <summary>
        /// Filled from the vessel header after it refreshes, then passed to the link dialogs and to
        /// new link items. It stays null until then, or if the header returns no vessel detail.
        /// </summary>
        private string _vesselName = null;
        /// <summary>
        /// Vessel the action belongs to, taken from the start parameter. It is stamped on every
        /// module association, link item and attachment parameter, and attachments are only set up
        /// when it is non-blank.
        /// </summary>
        private string _vesselId;
        #endregion

        #region Public Properties  

        /// <summary>
        /// Working copy edited by the dialog. RefreshAsync builds it as a new view model, with new
        /// link item objects, so edits land on these objects and reach the caller only through the
        /// save callbacks.
        /// </summary>
        private MarineCorrectiveActionDetailViewModel _marineCorrectiveAction;
        public MarineCorrectiveActionDetailViewModel MarineCorrectiveAction
        {
            get { return _marineCorrectiveAction; }
            set { Set(() => MarineCorrectiveAction, ref _marineCorrectiveAction, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Responsibility types from the vessel attribute lookup, or null when the lookup returns
        /// nothing or is cancelled. Selecting an item decides whether the action uses a rank, a
        /// role or a third-party position.
        /// </summary>
        private SpecialisedObservableCollection<LookupViewModel> _responsibilityList;
        public SpecialisedObservableCollection<LookupViewModel> ResponsibilityList
        {
            get { return _responsibilityList; }
            set { Set(() => ResponsibilityList, ref _responsibilityList, value); }
        }

        /// <summary>
        /// Rank picker, recreated on each refresh by InitilizedRankLookup. Its selection reaches
        /// RankId and RankName through OnSelectedRankChanged.
        /// </summary>
        private RankLookupControlViewModel _rankLookup;
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }

        /// <summary>
        /// All roles, not limited to vessel roles. It keeps its previous value if the loading call
        /// is cancelled.
        /// </summary>
        private List<RoleDetails> _roleList;
        public List<RoleDetails> RoleList
        {
            get { return _roleList; }
            set { Set(() => RoleList, ref _roleList, value); }
        }

        private RoleDetails _selectedRole;
        public RoleDetails SelectedRole
        {
            get { return _selectedRole; }
            set
            {
                // Set returns true only when the value actually changes, so selecting the same
                // role again does not rerun OnSelectedRoleChanged.
                if (Set(() => SelectedRole, ref _selectedRole, value))
                    OnSelectedRoleChanged();
            }
        }

        /// <summary>
        /// Copied straight from the start parameter on each refresh, as is IsViewMode.
        /// </summary>
        private bool _isEditMode;
        public bool IsEditMode
        {
            get { return _isEditMode; }
            set { Set(() => IsEditMode, ref _isEditMode, value); }
        }

        private bool _isViewMode;
        public bool IsViewMode
        {
            get { return _isViewMode; }
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        /// <summary>
        /// Starts true from the constructor, and RefreshAsync only ever turns it off, when the
        /// parameter asks for edit or view. Add mode decides whether the responsibility lookup
        /// preselects Rank or the stored value.
        /// </summary>
        private bool _isAddMode;
        public bool IsAddMode
        {
            get { return _isAddMode; }
            set { Set(() => IsAddMode, ref _isAddMode, value); }
        }

        #region LinkItems
        /// <summary>
        /// Five link targets built by InitialiseLinkMenuItem, each entry bound to one of the link
        /// commands below.
        /// </summary>
        private List<MenuItem> _linkMenu;
        public List<MenuItem> LinkMenu
        {
            get { return _linkMenu; }
            set { Set(() => LinkMenu, ref _linkMenu, value); }
        }
        #endregion

        #endregion

        #region Commands

        /// <summary>
        /// Both save commands are created on first access, and RaiseCommandChanges skips any that
        /// do not exist yet. Each is enabled only when its callback exists on the start parameter
        /// and either the action or the navigation context reports unsaved changes.
        /// </summary>
        private RelayCommand _saveContinueCommand;
        public RelayCommand SaveContinueCommand
        {
            get
            {
                return _saveContinueCommand
                    ?? (_saveContinueCommand = new RelayCommand(SaveContinue, CanSaveContinue));
            }
        }

        private RelayCommand _saveCloseCommand;
        public RelayCommand SaveCloseCommand
        {
            get
            {
                return _saveCloseCommand
                    ?? (_saveCloseCommand = new RelayCommand(SaveClose, CanSaveClose));
            }
        }

        #region LinkCommands

        /// <summary>
        /// The link commands carry no CanExecute predicate, so the commands themselves are always
        /// executable. Each opens a picker whose result returns through Messenger.
        /// </summary>
        private RelayCommand _linkRequisitionCommand;
        public RelayCommand LinkRequisitionCommand
        {
            get
            {
                return _linkRequisitionCommand
                    ?? (_linkRequisitionCommand = new RelayCommand(LinkRequisition));
            }
        }

        private RelayCommand _linkFindingsCommand;
        public RelayCommand LinkFindingsCommand
        {
            get
            {
                return _linkFindingsCommand
                    ?? (_linkFindingsCommand = new RelayCommand(LinkFindings));
            }
        }

        private RelayCommand _linkWorkOrderCommand;
        public RelayCommand LinkWorkOrderCommand
        {
            get
            {
                return _linkWorkOrderCommand
                    ?? (_linkWorkOrderCommand = new RelayCommand(LinkedWorkOrder));
            }
        }

        private RelayCommand _linkDrillsAndCampaignsCommand;
        public RelayCommand LinkDrillsAndCampaignsCommand
        {
            get
            {
                return _linkDrillsAndCampaignsCommand
                    ?? (_linkDrillsAndCampaignsCommand = new RelayCommand(LinkDrillsAndCampaigns));
            }
        }

        private RelayCommand _linkDocumentHierarchyExplorerCommand;
        public RelayCommand LinkDocumentHierarchyExplorerCommand
        {
            get
            {
                return _linkDocumentHierarchyExplorerCommand
                    ?? (_linkDocumentHierarchyExplorerCommand = new RelayCommand(DocumentHierarchyExplorer));
            }
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Registers one Messenger receiver per picker. Each token is this instance's ID plus a
        /// suffix, except findings, which use ID alone, and a picker must send the same list type
        /// on exactly the same token for its handler to run. For example, requisitions arrive on ID
        /// + "LinkRequisition", since nameof yields the method name. Cleanup unregisters the same
        /// five pairs.
        /// </summary>
        public AddEditDefectCorrectiveActionDialogViewModel() : base("Add", "Add")
        {
            // Add is the default mode; RefreshAsync switches it off for edit or view.
            IsAddMode = true;

            Messenger.Default.Register<List<VesselOrderSearchResponseViewModel>>(this, ID + nameof(LinkRequisition), AddRequisitionsToLink);

            Messenger.Default.Register<List<InspectionFindingDetailSearchResponse>>(this, ID, AddFindings);

            Messenger.Default.Register<List<WorkBasketDetailResponse>>(this, ID + "LinkWorkOrders", OnWorkOrderLinked);

            Messenger.Default.Register<List<DrillCampaignVesselSearchDetailViewModel>>(this, ID + "LinkDrills", OnDrillsLinked);

            Messenger.Default.Register<List<DocumentManagerFileContent>>(this, ID + "MapDocumentFile", OnDocumentSelected);
        }

        /// <summary>
        /// Does nothing when no start parameter has ever been received. Otherwise it sets the mode
        /// and title, builds the working action and fills in missing dates. It then loads the
        /// header, link menu, lookups and attachments in sequence, with each await finishing before
        /// the next step starts.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter of another type is ignored rather than replacing the stored one.
            if (parameter != null && parameter is DefectManagerStartParameter)
            {
                _param = (DefectManagerStartParameter)parameter;
            }

            if (_param != null)
            {
                IsViewMode = _param.IsViewMode;
                IsEditMode = _param.IsEditMode;

                // Title starts as Add from the base constructor, and edit or view overrides it.
                // View is checked second, so it wins when both flags are set.
                if (IsEditMode)
                {
                    Title = "Edit";
                    IsAddMode = false;
                }

                if (IsViewMode)
                {
                    Title = "View";
                    IsAddMode = false;
                }

                _vesselId = _param.VesselId;

                // Only an existing MarineCorrectiveActionDetailViewModel is copied. Anything else,
                // including null, falls through to a new Open action.
                if (_param != null && _param.MarineCorrectiveAction != null && _param.MarineCorrectiveAction is MarineCorrectiveActionDetailViewModel)
                {
                    var marineCorrectiveAction = (MarineCorrectiveActionDetailViewModel)_param.MarineCorrectiveAction;

                    if (marineCorrectiveAction != null)
                    {
                        // Builds a fresh detail from the incoming action's scalar fields and
                        // rebuilds every link collection through the Get* helpers. The
                        // responsibility fields are filtered so that only the ones matching
                        // VlkIdResponsibility survive. For example, if VlkIdResponsibility equals
                        // the Rank key, IsRankSelected is true and RankId and RankName are copied,
                        // while RoleId, RoleName and ThirdPartyPosition become null. A null link
                        // collection on the source stays null here.
                        MarineCorrectiveAction = new MarineCorrectiveActionDetailViewModel(new MarineCorrectiveActionDetail()
                        {
                            MacId = marineCorrectiveAction.MacId,
                            ActionTitle = marineCorrectiveAction.ActionTitle,
                            Description = marineCorrectiveAction.Description,
                            DueDate = marineCorrectiveAction.DueDate,
                            CreatedDate = marineCorrectiveAction.CreatedDate,
                            VlkIdResponsibility = marineCorrectiveAction.VlkIdResponsibility,
                            VlkIdStatus = marineCorrectiveAction.VlkIdStatus,
                            Status = marineCorrectiveAction.Status,
                            ClosureComments = marineCorrectiveAction.ClosureComments,
                            ClosureDate = marineCorrectiveAction.ClosureDate,
                            ClosedBy = marineCorrectiveAction.ClosedBy,
                            LinksCount = marineCorrectiveAction.LinksCount,
                        }, NavigationContext, false)
                        {
                            // Hands RaiseCommandChanges to the action as its OnValueChange
                            // callback, so the action can re-query the save commands.
                            OnValueChange = RaiseCommandChanges,
                            IsRankSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.Rank) == marineCorrectiveAction.VlkIdResponsibility,
                            IsRoleSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.Role) == marineCorrectiveAction.VlkIdResponsibility,
                            IsPositionSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.Position) == marineCorrectiveAction.VlkIdResponsibility,

                            RankId = EnumsHelper.GetKeyValue(ResponsibilitySource.Rank) == marineCorrectiveAction.VlkIdResponsibility ? marineCorrectiveAction.RankId : null,
                            RankName = EnumsHelper.GetKeyValue(ResponsibilitySource.Rank) == marineCorrectiveAction.VlkIdResponsibility ? marineCorrectiveAction.RankName : null,

                            RoleId = EnumsHelper.GetKeyValue(ResponsibilitySource.Role) == marineCorrectiveAction.VlkIdResponsibility ? marineCorrectiveAction.RoleId : null,
                            RoleName = EnumsHelper.GetKeyValue(ResponsibilitySource.Role) == marineCorrectiveAction.VlkIdResponsibility ? marineCorrectiveAction.RoleName : null,

                            ThirdPartyPosition = EnumsHelper.GetKeyValue(ResponsibilitySource.Position) == marineCorrectiveAction.VlkIdResponsibility ? marineCorrectiveAction.ThirdPartyPosition : null,
                            LinkedRequisition = marineCorrectiveAction.LinkedRequisition != null ? GetRequitionList(marineCorrectiveAction.LinkedRequisition.ToList()) : null,

                            LinkedFinding = marineCorrectiveAction.LinkedFinding != null ? GetFindingList(marineCorrectiveAction.LinkedFinding.ToList()) : null,

                            LinkedWorkOrder = marineCorrectiveAction.LinkedWorkOrder != null ? GetWorkOrderList(marineCorrectiveAction.LinkedWorkOrder.ToList()) : null,

                            LinkedDrills = marineCorrectiveAction.LinkedDrills != null ? GetDrills(marineCorrectiveAction.LinkedDrills.ToList()) : null,

                            LinkedTechnicalCircular = marineCorrectiveAction.LinkedTechnicalCircular != null ? GetTechnicalCircularList(marineCorrectiveAction.LinkedTechnicalCircular.ToList()) : null,

                            ActionAttachment = marineCorrectiveAction.ActionAttachment != null ? GetActionAttachmentList(marineCorrectiveAction.ActionAttachment.ToList()) : null,
                        };
                    }
                }
                else
                {
                    // New action: the status starts as Open, with both its key and its description
                    // taken from the CorrectiveActionStatus enum through EnumsHelper.
                    MarineCorrectiveAction = new MarineCorrectiveActionDetailViewModel(new MarineCorrectiveActionDetail(), NavigationContext, false)
                    {
                        OnValueChange = RaiseCommandChanges,
                        VlkIdStatus = EnumsHelper.GetKeyValue(CorrectiveActionStatus.Open),
                        Status = EnumsHelper.GetDescription(CorrectiveActionStatus.Open)
                    };
                }

                // Missing created and due dates default to the current local time; existing dates
                // are left alone.
                if (!MarineCorrectiveAction.CreatedDate.HasValue)
                {
                    MarineCorrectiveAction.CreatedDate = DateTime.Now;
                }

                if (!MarineCorrectiveAction.DueDate.HasValue)
                {
                    MarineCorrectiveAction.DueDate = DateTime.Now;
                }

                // The vessel header comes first because the vessel name and company id it yields
                // are read later by the link dialogs and the requisition associations.
                await GetVesselHeaderDetail(_vesselId);

                // The link menu is rebuilt on each refresh, replacing any earlier list.
                InitialiseLinkMenuItem();

                // Must run after MarineCorrectiveAction exists, since in edit or view mode it
                // preselects the stored VlkIdResponsibility. _initilization is still false here,
                // so that selection keeps the copied rank, role and position.
                await GetVesAttributeLookupDetailsAsync(GetCurrentCancellationToken());

                // When the action already has a RoleId, the matching role is selected, which
                // writes its id and name back onto the action.
                await GetRoleList(GetCurrentCancellationToken());

                InitilizedRankLookup();

                // Attachments are created here only when the start parameter brought none.
                InitilizationAttachment();

                // From here on, changing the responsibility type clears the previously chosen
                // rank, role and position.
                _initilization = true;

                if (MarineCorrectiveAction != null)
                {
                    // Called last, after every default and every lookup-driven value above has
                    // been applied to the action.
                    MarineCorrectiveAction.SetStartMarkDirty();
                }
            }
        }

        /// <summary>
        /// Re-queries CanExecute for the save commands that exist, then defers to the base class.
        /// It is the common endpoint for link count changes, attachment collection changes and
        /// action value changes.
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
        #endregion

        #region Helpers

        /// <summary>
        /// Reuses the header view model across refreshes and points it at the given vessel. Busy
        /// state is raised only around the refresh call.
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

            // The vessel name keeps its previous value if the header has no detail.
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                _vesselName = VesselHeaderDetail.VesselDetail.Name;
            }
        }

        /// <summary>
        /// Loads the defect responsibility types. Cancellation is swallowed and leaves result null,
        /// which clears ResponsibilityList. Busy is released in finally, so it stays balanced on
        /// cancellation as well.
        /// </summary>
        private async Task GetVesAttributeLookupDetailsAsync(CancellationToken token)
        {
            List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> result = null;

            AddIsBusy();

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.DefectResponsibilities, token);
            }
            catch (OperationCanceledException)
            {
                // Do Nothing; Task was Cancelled                        
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // Each lookup is copied into a new LookupViewModel that carries
                // OnSelectedResponseChanged as its selection callback.
                ResponsibilityList = new SpecialisedObservableCollection<LookupViewModel>(NavigationContext, result.Select(x => new LookupViewModel(new EvraTo.DataServices.Shared.Contracts.Common.Lookup()
                {
                    Description = x.Description,
                    Identifier = x.Identifier
                }, NavigationContext, OnSelectedResponseChanged)));
            }
            else
            {
                ResponsibilityList = null;
            }

            // Add mode preselects the Rank entry. Other modes select the stored responsibility
            // only when one is set, so an existing action without one starts with nothing
            // selected.
            if (ResponsibilityList != null && ResponsibilityList.Any() && IsAddMode)
            {
                ResponsibilityList.FirstOrDefault(x => x.Identifier == EnumsHelper.GetKeyValue(ResponsibilitySource.Rank)).IsSelected = true;
            }
            else if (ResponsibilityList != null && ResponsibilityList.Any() && !IsAddMode)
            {
                if (MarineCorrectiveAction != null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.VlkIdResponsibility))
                {
                    ResponsibilityList.FirstOrDefault(x => x.Identifier == MarineCorrectiveAction.VlkIdResponsibility).IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Reacts only to a selected item with a non-blank identifier. The flag whose key matches
        /// the identifier becomes true and the other two false, and the identifier is stored as
        /// VlkIdResponsibility. For example, choosing Role sets IsRoleSelected alone and stores the
        /// Role key.
        /// </summary>
        private void OnSelectedResponseChanged(LookupViewModel model)
        {
            if (model != null && !string.IsNullOrWhiteSpace(model.Identifier) && model.IsSelected)
            {
                if (MarineCorrectiveAction != null)
                {
                    MarineCorrectiveAction.IsRankSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.Rank) == model.Identifier;
                    MarineCorrectiveAction.IsRoleSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.Role) == model.Identifier;
                    MarineCorrectiveAction.IsPositionSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.Position) == model.Identifier;
                    MarineCorrectiveAction.VlkIdResponsibility = model.Identifier;

                    // After loading, any responsibility change wipes all three assignments and
                    // resets the rank and role pickers, so a rank chosen under Rank is not saved
                    // alongside a later Role choice. The explicit RaisePropertyChanged calls
                    // notify bindings of the nested id properties through this view model.
                    if (_initilization)
                    {
                        MarineCorrectiveAction.RankId = null;
                        RaisePropertyChanged(() => MarineCorrectiveAction.RankId);
                        MarineCorrectiveAction.RankName = null;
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
        }

        /// <summary>
        /// A new rank lookup is made each time. When the action already has a rank, an item built
        /// from RankId and RankName is preselected, so the picker shows it without a search.
        /// </summary>
        private void InitilizedRankLookup()
        {
            RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged);
            if (MarineCorrectiveAction != null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.RankId))
            {
                RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse()
                {
                    RankId = MarineCorrectiveAction.RankId,
                    RankDescription = MarineCorrectiveAction.RankName
                }, NavigationContext);
            }
        }

        /// <summary>
        /// A null selection is ignored, so clearing the picker does not clear RankId; the
        /// responsibility switch clears it directly instead.
        /// </summary>
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            if (selectedItem != null && MarineCorrectiveAction != null)
            {
                MarineCorrectiveAction.RankId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.RankId : null;
                MarineCorrectiveAction.RankName = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.RankDescription : null;
            }
        }

        /// <summary>
        /// Fetches every role with no name filter and without restricting to vessel roles.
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
            catch (OperationCanceledException)
            {
                // Do Nothing; Task was Cancelled                        
            }

            RemoveIsBusy();

            // Selecting the stored role runs OnSelectedRoleChanged, which writes the same id and
            // the found role's name back. If no role matches, SelectedRole becomes null and the
            // action keeps its values.
            if (RoleList != null && MarineCorrectiveAction != null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.RoleId))
            {
                SelectedRole = RoleList.FirstOrDefault(x => x.RoleIdentifier == MarineCorrectiveAction.RoleId);
            }
        }

        /// <summary>
        /// Copies the picked role's identifier and name. A null selection leaves the action's role
        /// fields unchanged.
        /// </summary>
        private void OnSelectedRoleChanged()
        {
            if (MarineCorrectiveAction != null && _selectedRole != null)
            {
                MarineCorrectiveAction.RoleId = _selectedRole.RoleIdentifier;
                MarineCorrectiveAction.RoleName = _selectedRole.RoleName;
            }
        }

        /// <summary>
        /// Needs the start parameter's continue callback and something dirty: either the action
        /// itself or the navigation context.
        /// </summary>
        private bool CanSaveContinue()
        {
            return _param != null && _param.OnSaveContinueChanged != null
                && ((MarineCorrectiveAction != null && MarineCorrectiveAction.IsDirty) || (NavigationContext != null && NavigationContext.IsDirty));
        }

        /// <summary>
        /// Validation gates the whole save, so on failure nothing is written or closed. Link
        /// changes become module associations before the callback, so the receiver sees them on the
        /// action. Dirty flags are cleared before the dialog closes.
        /// </summary>
        private void SaveContinue()
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.Validate())
            {
                SaveLinksData();

                _param.OnSaveContinueChanged(MarineCorrectiveAction);

                ClearIsDirty();

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Same rule as CanSaveContinue, but tied to the OnSaveChanged callback.
        /// </summary>
        private bool CanSaveClose()
        {
            return _param != null && _param.OnSaveChanged != null
                && ((MarineCorrectiveAction != null && MarineCorrectiveAction.IsDirty) || (NavigationContext != null && NavigationContext.IsDirty));
        }

        /// <summary>
        /// Same sequence as SaveContinue, but passes the action to OnSaveChanged instead. Both
        /// paths close the dialog afterwards.
        /// </summary>
        private void SaveClose()
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.Validate())
            {
                SaveLinksData();

                _param.OnSaveChanged(MarineCorrectiveAction);

                ClearIsDirty();

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Turns link collection changes into VesModuleAssociationDetail records appended to
        /// ModuleAssociations. Every link type follows one rule: a deleted item with a VmaId yields
        /// an association with IsDeleted true, and an undeleted item without a VmaId yields a new
        /// association whose VmaId is null. Items already stored and still linked, and items added
        /// then removed before saving, produce nothing. Links loaded from the start parameter keep
        /// their VmaId through the Get* helpers, while items added from pickers have none.
        /// </summary>
        private void SaveLinksData()
        {
            if (MarineCorrectiveAction != null && _param != null)
            {
                if (MarineCorrectiveAction.ModuleAssociations == null)
                {
                    MarineCorrectiveAction.ModuleAssociations = new List<VesModuleAssociationDetail>();
                }

                if (MarineCorrectiveAction.ModuleAssociations != null)
                {
                    #region Linked Requisitions

                    if (MarineCorrectiveAction.LinkedRequisition != null && MarineCorrectiveAction.LinkedRequisition.Any())
                    {
                        List<LinkedOrderRequisitionDetailViewModel> deletedRequisition = new List<LinkedOrderRequisitionDetailViewModel>();

                        // For example, with A (VmaId set, deleted), B (VmaId set, kept) and C (no
                        // VmaId, kept), the list holds A and C, giving one removal and one
                        // addition.
                        deletedRequisition.AddRange(MarineCorrectiveAction.LinkedRequisition.Where(x => x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                        deletedRequisition.AddRange(MarineCorrectiveAction.LinkedRequisition.Where(x => !x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                        if (deletedRequisition.Any())
                        {
                            deletedRequisition.ForEach(x =>
                            {
                                // Each association names the action table and MacId as source and
                                // the order table and OrderId as the related item. Only
                                // requisition associations also carry the company id, taken from
                                // the vessel header and null when the header has no detail.
                                var modAssLnkOrd = new VesModuleAssociationDetail()
                                {
                                    VmaId = x.VmaId,
                                    CoyId = _vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.CoyId : null,
                                    VesId = _vesselId,
                                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LinkedRequisitionForCorrectiveAction),
                                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveAction),
                                    SourceId = MarineCorrectiveAction.MacId,
                                    RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Order),
                                    RelatedId = x.OrderId,
                                    OrderNo = x.OrderNumber,
                                    IsDeleted = x.IsDeleted,
                                };
                                MarineCorrectiveAction.ModuleAssociations.Add(modAssLnkOrd);
                            });
                        }
                    }

                    #endregion Linked Requisitions

                    #region Linked Findings

                    // Findings follow the same rule, relating the action to each FindingId.
                    if (MarineCorrectiveAction.LinkedFinding != null && MarineCorrectiveAction.LinkedFinding.Any())
                    {
                        List<LinkedInspectionFindingsResponseViewModel> deletedFindings = new List<LinkedInspectionFindingsResponseViewModel>();
                        deletedFindings.AddRange(MarineCorrectiveAction.LinkedFinding.Where(x => x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                        deletedFindings.AddRange(MarineCorrectiveAction.LinkedFinding.Where(x => !x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                        if (deletedFindings.Any())
                        {
                            deletedFindings.ForEach(x =>
                            {
                                var modAssLnkinsFindings = new VesModuleAssociationDetail()
                                {
                                    VmaId = x.VmaId,
                                    VesId = _vesselId,
                                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LinkedFindingForCorrectiveAction),
                                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveAction),
                                    SourceId = MarineCorrectiveAction.MacId,
                                    RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Finding),
                                    RelatedId = x.FindingId,
                                    IsDeleted = x.IsDeleted,
                                };
                                MarineCorrectiveAction.ModuleAssociations.Add(modAssLnkinsFindings);
                            });
                        }
                    }

                    #endregion Linked Findings

                    #region Linked Workorder

                    // Work orders follow the same rule, relating the action to each WorkOrderId.
                    if (MarineCorrectiveAction.LinkedWorkOrder != null && MarineCorrectiveAction.LinkedWorkOrder.Any())
                    {
                        List<LinkedWorkOrderDetailViewModel> deletedWorkOrders = new List<LinkedWorkOrderDetailViewModel>();
                        deletedWorkOrders.AddRange(MarineCorrectiveAction.LinkedWorkOrder.Where(x => x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                        deletedWorkOrders.AddRange(MarineCorrectiveAction.LinkedWorkOrder.Where(x => !x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                        if (deletedWorkOrders.Any())
                        {
                            deletedWorkOrders.ForEach(x =>
                            {
                                var modAssLnkWorkOrders = new VesModuleAssociationDetail()
                                {
                                    VmaId = x.VmaId,
                                    VesId = _vesselId,
                                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LinkedWorkorderForCorrectiveAction),
                                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveAction),
                                    SourceId = MarineCorrectiveAction.MacId,
                                    RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkOrder),
                                    RelatedId = x.WorkOrderId,
                                    IsDeleted = x.IsDeleted,
                                };
                                MarineCorrectiveAction.ModuleAssociations.Add(modAssLnkWorkOrders);
                            });
                        }
                    }

                    #endregion Linked Workorder

                    #region Linked Technical Circular

                    // Documents follow the same rule through DmfId. The related table key for
                    // document manager files comes from the module's own Enumerations type rather
                    // than the shared alias at the top of the file.
                    if (MarineCorrectiveAction.LinkedTechnicalCircular != null && MarineCorrectiveAction.LinkedTechnicalCircular.Any())
                    {
                        List<LinkedDocumentManagerResponseViewModel> deletedTechnicalCircular = new List<LinkedDocumentManagerResponseViewModel>();
                        deletedTechnicalCircular.AddRange(MarineCorrectiveAction.LinkedTechnicalCircular.Where(x => x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                        deletedTechnicalCircular.AddRange(MarineCorrectiveAction.LinkedTechnicalCircular.Where(x => !x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                        if (deletedTechnicalCircular.Any())
                        {
                            deletedTechnicalCircular.ForEach(x =>
                            {
                                var technicalCircular = new VesModuleAssociationDetail()
                                {
                                    VmaId = x.VmaId,
                                    VesId = _vesselId,
                                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LinkedTechnicalCircularForCorrectiveAction),
                                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveAction),
                                    SourceId = MarineCorrectiveAction.MacId,
                                    RelatedTo = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable.DocumentManagerFile),
                                    RelatedId = x.DmfId,
                                    IsDeleted = x.IsDeleted,
                                };
                                MarineCorrectiveAction.ModuleAssociations.Add(technicalCircular);
                            });
                        }
                    }

                    #endregion Linked Technical Circular

                    // Drills and campaigns are handled in a separate method, reached only after
                    // ModuleAssociations has been ensured above.
                    SaveLinkedDrillsAndCampaigns();
                }
            }
        }

        /// <summary>
        /// Applies the same change rule to drills and campaigns, keyed by VdcId. It relies on
        /// ModuleAssociations already existing, which SaveLinksData ensures before calling it.
        /// </summary>
        private void SaveLinkedDrillsAndCampaigns()
        {
            if (MarineCorrectiveAction.LinkedDrills != null && MarineCorrectiveAction.LinkedDrills.Any())
            {
                List<LinkedDrillCampaignResponseViewModel> deletedDrillCampaign = new List<LinkedDrillCampaignResponseViewModel>();
                deletedDrillCampaign.AddRange(MarineCorrectiveAction.LinkedDrills.Where(x => x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                deletedDrillCampaign.AddRange(MarineCorrectiveAction.LinkedDrills.Where(x => !x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)).ToList());
                if (deletedDrillCampaign.Any())
                {
                    deletedDrillCampaign.ForEach(x =>
                    {
                        var drillCampaign = new VesModuleAssociationDetail()
                        {
                            VmaId = x.VmaId,
                            VesId = _vesselId,
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LinkedDrilsAndCampaignForCorrectiveAction),
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveAction),
                            SourceId = MarineCorrectiveAction.MacId,
                            RelatedTo = EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable.DrillAndCampaign),
                            RelatedId = x.VdcId,
                            IsDeleted = x.IsDeleted,
                        };
                        MarineCorrectiveAction.ModuleAssociations.Add(drillCampaign);
                    });
                }
            }
        }

        private void InitialiseLinkMenuItem()
        {
            // A new list replaces the old one on every refresh. The entries appear in the order
            // added, and each Icon is a geometry name passed as a string.
            LinkMenu = new List<MenuItem>();
            LinkMenu.Add(new MenuItem
            {
                Command = LinkRequisitionCommand,
                Label = "Requisition",
                ToolTip = "Requisition",
                Icon = "RequisitionGeometry",
            });

            LinkMenu.Add(new MenuItem
            {
                Command = LinkFindingsCommand,
                Label = "Findings",
                ToolTip = "Findings",
                Icon = "AcceptOptimisedRelieverGeometry",
            });

            LinkMenu.Add(new MenuItem
            {
                Command = LinkWorkOrderCommand,
                Label = "Work Order/ Defect",
                ToolTip = "Work Order/ Defect",
                Icon = "WorkOrderGeometry",
            });

            LinkMenu.Add(new MenuItem
            {
                Command = LinkDrillsAndCampaignsCommand,
                Label = "Drill & Campaign",
                ToolTip = "Drill & Campaign",
                Icon = "DrillGeometry",
            });

            LinkMenu.Add(new MenuItem
            {
                Command = LinkDocumentHierarchyExplorerCommand,
                Label = "Document",
                ToolTip = "Document",
                Icon = "CertificatesGeometry",
            });
        }

        /// <summary>
        /// Opens the requisition picker; its choice comes back through AddRequisitionsToLink.
        /// </summary>
        private void LinkRequisition()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkVesselRequisitionDialog(NavigationContext, GetRequisitionParameters());
        }

        private Dictionary<string, object> GetRequisitionParameters()
        {
            // Keys must match what the requisition dialog reads. LinkedRequisition holds the
            // OrderIds of links that are not deleted, or null when none are active, so the picker
            // knows what is already linked. The association template names the action table as
            // source and orders as related, with the start parameter's DwoId as SourceId when it
            // is set.
            var parameter = new Dictionary<string, object>() 
            {
                { "ParentId", ID },
                { "VesselId", _vesselId },
                { "VesselName", _vesselName },
                { "LinkedRequisition",
                   MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedRequisition != null && MarineCorrectiveAction.LinkedRequisition.Any(x => !x.IsDeleted)
                   ? MarineCorrectiveAction.LinkedRequisition.Where(x => !x.IsDeleted).Select(order => order.OrderId).ToList()
                   : null
                },
                { "IsFinalSave", false },
                { "IsSingleSelect", false},
                { "VesModuleAssociation", new EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail()
                        {
                            SourceId = _param != null && !string.IsNullOrWhiteSpace(_param.DwoId) ? _param.DwoId : null,
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.MarineCorrectiveAction),
                            RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Order),
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.LinkedRequisitionForCorrectiveAction),
                            VesId = _vesselId
                        }
                },
                { "ComponentId", _param != null && !string.IsNullOrWhiteSpace(_param.ComponentId) ? _param.ComponentId : null },
                { "PgrId", _param != null && !string.IsNullOrWhiteSpace(_param.CategoryId) ? _param.CategoryId : null }
            };

            return parameter;
        }

        /// <summary>
        /// Merges picked orders by OrderId. For example, if the list holds A (deleted) and B and
        /// the picker returns A and C, then C is appended, A has IsDeleted cleared, and B is
        /// untouched.
        /// </summary>
        private void AddRequisitionsToLink(List<VesselOrderSearchResponseViewModel> linkedOrders)
        {
            if (linkedOrders != null && linkedOrders.Any())
            {
                if (MarineCorrectiveAction != null)
                {
                    if (MarineCorrectiveAction.LinkedRequisition == null)
                    {
                        MarineCorrectiveAction.LinkedRequisition = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>();
                    }

                    // Guards the AddRange so it runs only when at least one returned order is not
                    // yet in the list; the same filter is repeated inside to pick those orders.
                    if (linkedOrders.Any(newItem => !MarineCorrectiveAction.LinkedRequisition.Any(oldItem => oldItem.OrderId.Equals(newItem.OrdId))))
                    {
                        MarineCorrectiveAction.LinkedRequisition.AddRange(linkedOrders.Where(newItem => !MarineCorrectiveAction.LinkedRequisition.Any(oldItem => oldItem.OrderId.Equals(newItem.OrdId))).Select(x =>
                        {
                            var order = new LinkedOrderRequisitionDetail()
                            {
                                OrderId = x.OrdId,
                                OrderNumber = x.OrderNumber,
                                OrderDate = x.OrderDate,
                                RequestedDate = x.RequestedDate,
                                PurchaseOrderPriority = x.PurchaseOrderPriority,
                                Status = x.PurchaseOrderStatus,
                                OrderType = (PurchaseOrderType)x.PurchaseOrderType,
                                OrderTitle = x.OrderName,
                                CoyId = x.CoyId
                            };

                            // New links get no VmaId, which is how SaveLinksData later recognises
                            // them as additions. Deleting one calls UpdateLinksCount.
                            return new LinkedOrderRequisitionDetailViewModel(order, NavigationContext)
                            {
                                VesselId = _vesselId,
                                OnDeletedChanged = UpdateLinksCount,
                            };
                        }));
                    }

                    // Returned orders that match a soft-deleted link are restored rather than
                    // duplicated. For a stored link this cancels the removal, since a stored,
                    // undeleted link produces no association in SaveLinksData.
                    if (linkedOrders.Any(newItem => MarineCorrectiveAction.LinkedRequisition.Any(oldItem => oldItem.OrderId.Equals(newItem.OrdId) && oldItem.IsDeleted)))
                    {
                        MarineCorrectiveAction.LinkedRequisition.Where(oldItem => linkedOrders.Any(newItem => newItem.OrdId.Equals(oldItem.OrderId) && oldItem.IsDeleted)).ForEach(y => y.IsDeleted = false);
                    }
                }
            }
            // The counts and save commands are refreshed even when nothing was returned.
            UpdateLinksCount();
        }

        /// <summary>
        /// The component falls back to ParentComponentId when ComponentId is blank. Closed
        /// inspections and cleared findings are included in the search, and ExistingIds lists
        /// findings that are already linked and not deleted.
        /// </summary>
        private void LinkFindings()
        {
            CommonViewNavigationParameter parameter = new CommonViewNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = ID,
                ParentSourceId = _param.DwoId,
                IsSingleSelect = false,
                ComponentId = !string.IsNullOrWhiteSpace(_param.ComponentId) ? _param.ComponentId : _param.ParentComponentId,
                SystemAreaId = _param.SystemId,
                ExistingIds = GetExitingFindingIds(),
                PopupOrigin = null,
                ShowClosedInspections = true,
                ShowClearedFindings = true
            };
            VMService.ModuleNavigationService.Common.NavigateCommonLinkFindingWizardView(NavigationContext, parameter);
        }

        /// <summary>
        /// Returns null rather than an empty list when no findings are linked; a list in which
        /// every finding is deleted yields an empty list.
        /// </summary>
        private List<string> GetExitingFindingIds()
        {
            return MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedFinding != null && MarineCorrectiveAction.LinkedFinding.Any()
                 ? MarineCorrectiveAction.LinkedFinding.Where(x => !x.IsDeleted).Select(x => x.FindingId).ToList()
                 : null;
        }

        /// <summary>
        /// Handles each finding one by one. A new FindingId becomes a link whose ManageActionCount
        /// is the converted ActionCount, and a known one is restored from deletion. A null findings
        /// list still creates the collection and refreshes the count.
        /// </summary>
        private void AddFindings(List<InspectionFindingDetailSearchResponse> findings)
        {
            if (MarineCorrectiveAction != null)
            {
                if (MarineCorrectiveAction.LinkedFinding == null)
                {
                    MarineCorrectiveAction.LinkedFinding = new SpecialisedObservableCollection<LinkedInspectionFindingsResponseViewModel>();
                }

                if (findings != null && MarineCorrectiveAction.LinkedFinding != null)
                {
                    foreach (InspectionFindingDetailSearchResponse x in findings)
                    {
                        if (!MarineCorrectiveAction.LinkedFinding.Any(y => y.FindingId == x.FindingId))
                        {
                            var linkedFinding = new LinkedInspectionFindingsResponseViewModel(new LinkedInspectionFindingsResponse()
                            {
                                InspectionId = x.InspectionId,
                                FindingId = x.FindingId,
                                InspectionReferenceNo = x.ChapterRefNo,
                                VesselReferenceNo = x.VesRefNo,
                                CategoryName = x.Type,
                                Description = x.Description,
                                AssignedToName = x.RiskAssessmentCategoryName,
                                DueDate = x.DateDue,
                                InspectionTypeName = x.InspectionType,
                                ManageActionCount = Convert.ToInt32(x.ActionCount),
                                ClearedActionCount = x.ClearedActionCount
                            }, NavigationContext, false)
                            {
                                // Removing a finding from the list in the view calls
                                // UpdateLinksCount through this callback.
                                OnDeleted = UpdateLinksCount,
                                VesselId = _vesselId,
                                VesselName = _vesselName,
                            };

                            MarineCorrectiveAction.LinkedFinding.Add(linkedFinding);
                        }
                        else if (MarineCorrectiveAction.LinkedFinding.Any(y => y.FindingId == x.FindingId))
                        {
                            MarineCorrectiveAction.LinkedFinding.Where(y => y.FindingId == x.FindingId).ForEach(y =>
                            {
                                if (y.FindingId == x.FindingId)
                                {
                                    y.IsDeleted = false;
                                }
                            });
                        }
                    }
                }
                UpdateLinksCount();
            }
        }

        /// <summary>
        /// Opens the work order picker; its choice comes back through OnWorkOrderLinked.
        /// </summary>
        private void LinkedWorkOrder()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkWorkOrdersDialog(NavigationContext, GetWorkOrderParameters());
        }

        private Dictionary<string, object> GetWorkOrderParameters()
        {
            // Sends the WorkOrderIds of links that are not deleted, or null when the list is
            // empty. CategoryId carries the same start parameter value that the requisition dialog
            // receives as PgrId.
            var parameter = new Dictionary<string, object>()
            {
               { "ParentId", ID },
               { "VesselId", _vesselId},
               { "VesselName", _vesselName },
               { "LinkedWorkOrders", MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedWorkOrder != null && MarineCorrectiveAction.LinkedWorkOrder.Any() ? MarineCorrectiveAction.LinkedWorkOrder.Where(x => !x.IsDeleted).Select(order => order.WorkOrderId).ToList() : null },
               { "ComponentId", _param != null && !string.IsNullOrWhiteSpace(_param.ComponentId) ? _param.ComponentId : null },
               { "CategoryId", _param != null && !string.IsNullOrWhiteSpace(_param.CategoryId) ? _param.CategoryId : null },
            };

            return parameter;
        }

        /// <summary>
        /// Creates the work order collection only when none exists, so existing links are never
        /// replaced.
        /// </summary>
        private void InitialiseWorkOrderList()
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedWorkOrder == null)
            {
                MarineCorrectiveAction.LinkedWorkOrder = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Every returned work order is appended as a new link without a VmaId, so SaveLinksData
        /// treats it as an addition.
        /// </summary>
        private void OnWorkOrderLinked(List<WorkBasketDetailResponse> workOrders)
        {
            if (MarineCorrectiveAction != null)
            {
                if (MarineCorrectiveAction.LinkedWorkOrder == null)
                {
                    InitialiseWorkOrderList();
                }

                if (MarineCorrectiveAction.LinkedWorkOrder != null)
                {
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
                        JsaPermitRequired = wo.JsaPermitRequired,
                        MappedJsaId = wo.MappedJsaId,
                        JsaRequired = wo.JsaRequired,
                        RescheduleType = wo.RescheduleType,
                        OnDeletedChanged = UpdateLinksCount,
                        VesselId = _vesselId
                    }).ToList());

                    // SetDetails runs over the whole list, including links that were there before
                    // this call.
                    MarineCorrectiveAction.LinkedWorkOrder.ToList().ForEach(wo => wo.SetDetails());

                    // Marks the dialog dirty and re-queries the commands, so saving can become
                    // available.
                    AddIsDirty();

                    RaiseCommandChanges();
                }
                UpdateLinksCount();
            }
        }

        /// <summary>
        /// Opens the drill and campaign picker; its choice comes back through OnDrillsLinked.
        /// </summary>
        private void LinkDrillsAndCampaigns()
        {
            VMService.ModuleNavigationService.Common.NavigateLinkDrillsAndCampaignsDialog(NavigationContext, GetDrillsAndCampaignsParameters());
        }

        private CommonViewNavigationParameter GetDrillsAndCampaignsParameters()
        {
            // SelectedVessel is built from the stored id and name, so the picker is scoped to this
            // vessel. ExistingIds lists the VdcIds of drills that are not deleted.
            var parameter = new CommonViewNavigationParameter()
            {
                ParentId = ID,
                SelectedVessel = new UserMenuItem() { Identifier = _vesselId, DisplayText = _vesselName },
                ExistingIds = MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedDrills != null && MarineCorrectiveAction.LinkedDrills.Any()
                 ? MarineCorrectiveAction.LinkedDrills.Where(x => !x.IsDeleted).Select(drill => drill.VdcId).ToList()
                 : null
            };

            return parameter;
        }

        private void InitialiseDrillsList()
        {
            if (MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedDrills == null)
            {
                MarineCorrectiveAction.LinkedDrills = new SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Mirrors AddRequisitionsToLink, keyed by VdcId: unseen drills are appended and
        /// soft-deleted ones restored. Unlike requisitions, the new response copies IsDeleted from
        /// the picked drill, and the count is refreshed only when something was returned.
        /// </summary>
        private void OnDrillsLinked(List<DrillCampaignVesselSearchDetailViewModel> drillList)
        {
            if (drillList != null && drillList.Any())
            {
                if (MarineCorrectiveAction != null)
                {
                    if (MarineCorrectiveAction.LinkedDrills == null)
                    {
                        InitialiseDrillsList();
                    }

                    if (drillList.Any(newItem => !MarineCorrectiveAction.LinkedDrills.Any(oldItem => oldItem.VdcId.Equals(newItem.VdcId))))
                    {
                        MarineCorrectiveAction.LinkedDrills.AddRange(drillList.Where(newItem => !MarineCorrectiveAction.LinkedDrills.Any(oldItem => oldItem.VdcId.Equals(newItem.VdcId)))
                                .Select(drill => new LinkedDrillCampaignResponseViewModel(new LinkedDrillCampaignResponse()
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
                                    OnDeletedChanged = UpdateLinksCount,
                                    VesselId = _vesselId,
                                    VesselName = _vesselName,
                                }));
                    }

                    if (drillList.Any(newItem => MarineCorrectiveAction.LinkedDrills.Any(oldItem => oldItem.VdcId.Equals(newItem.VdcId) && oldItem.IsDeleted)))
                    {
                        MarineCorrectiveAction.LinkedDrills.Where(oldItem => drillList.Any(newItem => newItem.VdcId.Equals(oldItem.VdcId) && oldItem.IsDeleted)).ForEach(y => y.IsDeleted = false);
                    }
                    UpdateLinksCount();
                }
            }
        }

        /// <summary>
        /// Rebuilds the drill links loaded with the action. Keeping VmaId is what marks each one as
        /// already stored for SaveLinksData, and each item's deletion now calls this dialog's
        /// UpdateLinksCount. RefreshAsync calls it only with a non-null list.
        /// </summary>
        private SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel> GetDrills(List<LinkedDrillCampaignResponseViewModel> drillList)
        {
            var drillListToReturn = new SpecialisedObservableCollection<LinkedDrillCampaignResponseViewModel>(drillList.Select(drill => new LinkedDrillCampaignResponseViewModel(new LinkedDrillCampaignResponse()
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
                OnDeletedChanged = UpdateLinksCount,
            }));

            return drillListToReturn;
        }

        private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> GetWorkOrderList(List<LinkedWorkOrderDetailViewModel> linkedWorkOrder)
        {
            // Copies each loaded work order into a new view model. VmaId is set both on the detail
            // and on the view model, and IsDeleted is carried over so earlier removals survive a
            // refresh.
            var newList = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(linkedWorkOrder.Select(wo => new LinkedWorkOrderDetailViewModel(new LinkedWorkOrderDetail()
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
                IntervalTypeDescription = wo.IntervalTypeDescription,
            }, NavigationContext)
            {
                VmaId = wo.VmaId,
                JsaPermitRequired = wo.JsaPermitRequired,
                MappedJsaId = wo.MappedJsaId,
                JsaRequired = wo.JsaRequired,
                RescheduleType = wo.RescheduleType,
                IsDeleted = wo.IsDeleted,
                OnDeletedChanged = UpdateLinksCount,
                VesselId = _vesselId
            }));

            return newList;
        }
        private SpecialisedObservableCollection<LinkedInspectionFindingsResponseViewModel> GetFindingList(List<LinkedInspectionFindingsResponseViewModel> linkedInspections)
        {
            // Also copies the finding's own responsibility fields, so the rebuilt links show the
            // same assignment as the loaded ones.
            var newList = new SpecialisedObservableCollection<LinkedInspectionFindingsResponseViewModel>(linkedInspections.Select(x => new LinkedInspectionFindingsResponseViewModel(new LinkedInspectionFindingsResponse()
            {
                VmaId = x.VmaId,
                InspectionId = x.InspectionId,
                FindingId = x.FindingId,
                InspectionReferenceNo = x.InspectionReferenceNo,
                VesselReferenceNo = x.VesselReferenceNo,
                CategoryName = x.CategoryName,
                Description = x.Description,
                AssignedToName = x.AssignedToName,
                DueDate = x.DueDate,
                InspectionTypeName = x.InspectionTypeName,
                ManageActionCount = x.ManageActionCount,
                ClearedActionCount = x.ClearedActionCount,
                VlkIdResponsibility = x.VlkIdResponsibility,
                RankId = x.RankId,
                RankName = x.RankName,
                RoleName = x.RoleName,
                ThirdPartyPosition = x.ThirdPartyPosition
            }, NavigationContext, false)
            {
                IsDeleted = x.IsDeleted,
                VesselId = _vesselId,
                VesselName = _vesselName,
                OnDeleted = UpdateLinksCount
            }));

            return newList;
        }

        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> GetRequitionList(List<LinkedOrderRequisitionDetailViewModel> linkedOrders)
        {
            // Rebuilds the requisition links with their VmaId and IsDeleted, rewiring deletion to
            // this dialog's count update.
            var newList = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(linkedOrders.Select(x => new LinkedOrderRequisitionDetailViewModel(new LinkedOrderRequisitionDetail()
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
                VesselId = _vesselId,
                OnDeletedChanged = UpdateLinksCount
            }));
            return newList;
        }

        private SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel> GetTechnicalCircularList(List<LinkedDocumentManagerResponseViewModel> linkedDocumentManagerResponseViewModels)
        {
            // Rebuilds the document links. VesselId is always replaced with this dialog's vessel
            // rather than copied from the source item.
            var newList = new SpecialisedObservableCollection<LinkedDocumentManagerResponseViewModel>(linkedDocumentManagerResponseViewModels.Select(x => new LinkedDocumentManagerResponseViewModel(new LinkedDocumentManagerResponse()
            {
                VmaId = x.VmaId,
                VesselId = _vesselId,
                FileName = x.FileName,
                DmfId = x.DmfId,
                UpdatedBy = x.UpdatedBy,
                UpdatedOn = x.UpdatedOn
            }, NavigationContext)
            {
                IsDeleted = x.IsDeleted,
                OnDeletedChanged = UpdateLinksCount
            }));

            return newList;
        }

        /// <summary>
        /// Multi-select document explorer; its choice comes back to OnDocumentSelected on ID +
        /// "MapDocumentFile".
        /// </summary>
        private void DocumentHierarchyExplorer()
        {
            CommonViewNavigationParameter param = new CommonViewNavigationParameter()
            {
                ParentId = ID,
                IsMultiSelect = true,
                ExistingIds = GetExitingDocumentIds()
            };

            VMService.ModuleNavigationService.Common.NavigateToDocumentHierarchyExplorerDialogView(NavigationContext, param);
        }

        private List<string> GetExitingDocumentIds()
        {
            // Returns the DmfIds of documents that are not deleted, or null when no documents are
            // linked.
            return MarineCorrectiveAction != null && MarineCorrectiveAction.LinkedTechnicalCircular != null && MarineCorrectiveAction.LinkedTechnicalCircular.Any()
                 ? MarineCorrectiveAction.LinkedTechnicalCircular.Where(x => !x.IsDeleted).Select(x => x.DmfId).ToList()
                 : null;
        }

        /// <summary>
        /// Documents are matched by comparing DmfId with the content Id. New ones are added as
        /// undeleted links and known ones are restored. The count is refreshed only when the list
        /// had content.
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
                        if (!MarineCorrectiveAction.LinkedTechnicalCircular.Any(y => y.DmfId == content.Id))
                        {
                            MarineCorrectiveAction.LinkedTechnicalCircular.Add(new LinkedDocumentManagerResponseViewModel(new LinkedDocumentManagerResponse()
                            {
                                VesselId = _vesselId,
                                FileName = content.Name,
                                DmfId = content.Id,
                                UpdatedBy = content.ModifiedBy,
                                UpdatedOn = content.LastModified
                            }, NavigationContext)
                            {
                                IsDeleted = false,
                                OnDeletedChanged = UpdateLinksCount,
                            });
                        }
                        else if (MarineCorrectiveAction.LinkedTechnicalCircular != null && MarineCorrectiveAction.LinkedTechnicalCircular.Any(y => y.DmfId == content.Id))
                        {
                            MarineCorrectiveAction.LinkedTechnicalCircular.Where(y => y.DmfId == content.Id).ForEach(y => y.IsDeleted = false);
                        }
                    }
                    UpdateLinksCount();
                }
            }
        }

        /// <summary>
        /// Recounts the links on the action, then re-queries the save commands. It is wired as the
        /// delete callback on every link item, so toggling a link updates both the count and save
        /// availability.
        /// </summary>
        private void UpdateLinksCount()
        {
            if (MarineCorrectiveAction != null)
            {
                MarineCorrectiveAction.SetCount();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Attachments are created only when none were supplied and a vessel id is known. SourceId
        /// ties them to the action's MacId, or is null when the action has none. Refresh loads the
        /// collection before the change callback is attached.
        /// </summary>
        private void InitilizationAttachment()
        {
            if (MarineCorrectiveAction != null && !string.IsNullOrWhiteSpace(_vesselId))
            {
                if (MarineCorrectiveAction.ActionAttachment == null)
                { 
                    MarineCorrectiveAction.ActionAttachment = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                    {
                        SourceId = !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId) ? MarineCorrectiveAction.MacId : null,
                        VesselId = _vesselId,
                        DocumentSubModule = SubModule.Defects,
                        Category = DocumentCategory.CorrectiveAction,
                        EtxId = "GLAS00000228",
                    });
                    MarineCorrectiveAction.ActionAttachment.Refresh();
                    MarineCorrectiveAction.ActionAttachment.OnDocumentCollectionChanged = RaiseCommandChanges;
                }
            }
        }

        /// <summary>
        /// Returns null for null or empty input, which lets InitilizationAttachment create a fresh
        /// collection instead. Each incoming document is copied field by field into a new
        /// DocumentDetailViewModel with corrective action parameters, and its file name is set from
        /// FilePath.
        /// </summary>
        private DocumentDetailCollectionViewModel GetActionAttachmentList(List<DocumentDetailViewModel> documentDetailViewModels)
        {
            if (documentDetailViewModels != null && documentDetailViewModels.Any())
            {
                DocumentDetailCollectionViewModel ActionAttachmentList = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = MarineCorrectiveAction != null && !string.IsNullOrWhiteSpace(MarineCorrectiveAction.MacId) ? MarineCorrectiveAction.MacId : null,
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.Defects,
                    Category = DocumentCategory.CorrectiveAction,
                    EtxId = "GLAS00000228",
                });

                ActionAttachmentList.OnDocumentCollectionChanged = RaiseCommandChanges;

                documentDetailViewModels.ForEach(x =>
                {
                    var detail = new DocumentDetailViewModel(new DocumentDetail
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
                        DocumentSubModule = SubModule.Defects,
                        Category = DocumentCategory.CorrectiveAction,
                        EtxId = "GLAS00000228",
                    });
                    detail.SetFileName(x.FilePath);
                    ActionAttachmentList.Add(detail);
                });

                if (ActionAttachmentList != null && ActionAttachmentList.Any())
                {
                    // Counts only undeleted documents: three documents with one deleted give 2.
                    ActionAttachmentList.AttachmentCount = ActionAttachmentList.Count(x => !x.IsDeleted);

                    return ActionAttachmentList;
                }

            }

            return null;
        }

        /// <summary>
        /// Each Unregister must use the same type, token and handler as the matching Register in
        /// the constructor, or that receiver stays registered. Child view models get their own
        /// Cleanup before being dropped. The dropped command fields are rebuilt by their getters if
        /// accessed again, and the base Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<VesselOrderSearchResponseViewModel>>(this, ID + nameof(LinkRequisition), AddRequisitionsToLink);
            Messenger.Default.Unregister<List<InspectionFindingDetailSearchResponse>>(this, ID, AddFindings);
            Messenger.Default.Unregister<List<WorkBasketDetailResponse>>(this, ID + "LinkWorkOrders", OnWorkOrderLinked);
            Messenger.Default.Unregister<List<DocumentManagerFileContent>>(this, ID + "MapDocumentFile", OnDocumentSelected);
            Messenger.Default.Unregister<List<DrillCampaignVesselSearchDetailViewModel>>(this, ID + "LinkDrills", OnDrillsLinked);

            if (_linkDocumentHierarchyExplorerCommand != null)
            {
                _linkDocumentHierarchyExplorerCommand = null;
            }
            if (_linkDrillsAndCampaignsCommand != null)
            {
                _linkDrillsAndCampaignsCommand = null;
            }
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
            base.Cleanup();
        }

        #endregion
    }
}
