/*
 * Backs the details tab for one hazardous-occurrence action. It loads lookup lists, the action
 * record, its attachments and its links to other modules, keeps the dropdown selections in step
 * with the action view model, and saves the action followed by its attachments and link changes.
 * Refresh stores the ids from the navigation parameter and starts GetTabData without awaiting it.
 * GetTabData builds the rank lookup, the six link collections and the link menu before any data is
 * fetched, because the later load steps write into those objects. GetViewDataAsync then loads the
 * three lookups in parallel, then the action, then the attachments and, for an existing action,
 * the links, after which SetSelectedDropdownValues maps the loaded ids back onto the selections.
 * Saving runs through events: SaveAsync saves the action, its SaveExecuted event leads to
 * SaveAttachmentsAndLinks, and OnSave(true) is raised at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.Defect;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.DocumentManager;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.DrillAndCampaign;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.InspectionFinding;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.Requisition;
using EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.WorkOrder;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Actions
{
    /// <summary>
    /// Represents the view model of the Haz Oc Action details tab item.
    /// </summary>
    public class HazoccActionDetailTabViewModel :
        TabItemViewModel<HazOcsParameter>
    {
        /// <summary>
        /// Invoked with true by SaveAttachmentsAndLinks once attachments and link changes have been
        /// written after a successful action save; it is not invoked when the action save reports
        /// failure.
        /// </summary>
        public Action<bool> OnSave;

        /// <summary>
        /// Raised through RaiseExternalChange whenever the action raises PropertyChanged, the
        /// attachment collection changes or a link collection finishes refreshing; Cleanup sets it
        /// to null.
        /// </summary>
        public Action ExternalChange;

        #region Fields

        /// <summary>
        /// Vessel id copied from the navigation parameter in ExtractParameters; used for the
        /// attachments, for every link request and for the link save.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Id of the action being shown. When blank, no action record or links are fetched, a new
        /// action is built, and the link requests carry a blank source id.
        /// </summary>
        private string _iaeId;

        /// <summary>
        /// Report id copied from the parameter; its only use is as ImrId on a newly created action.
        /// </summary>
        private string _reportId;

        private string _vesselName;

        private bool _isViewMode;

        /// <summary>
        /// Replaced on each load by GetHazoccActionDetail, which also attaches the PropertyChanged
        /// and SaveExecuted handlers that Cleanup later detaches.
        /// </summary>
        private HazoccActionDetailViewModel _action;
        private List<HazOccLookupDetail> _actionTypeLookup;
        private HazOccLookupDetail _selectedActionType;
        private SpecialisedObservableCollection<VesselAttributeLookupResponseViewModel> _responsibilityList;
        /// <summary>
        /// Written only by OnSelectedResponsibilityChanged and exposed read-only through
        /// ShowRankLookup.
        /// </summary>
        private bool _showRankLookup;
        private RankLookupControlViewModel _rankLookup;
        private List<RoleDetails> _roleList;
        private RoleDetails _selectedRole;
        private List<HazOccLookupDetail> _systemAreasLookup;
        private HazOccLookupDetail _selectedSystemArea;
        private bool _isSendForReview;
        /// <summary>
        /// Created once by InitialiseActionAttachments and reused on later refreshes.
        /// </summary>
        private DocumentDetailCollectionViewModel _actionAttachments;

        /// <summary>
        /// Rebuilt on every load from whichever link collections exist.
        /// </summary>
        private List<MenuItem> _linkMenu;

        private LinkedRequisitionCollectionViewModel _linkedRequisitions;
        private LinkedInspectionFindingCollectionViewModel _linkedFindings;
        private LinkedDefectCollectionViewModel _linkedDefects;
        private LinkedWorkOrderCollectionViewModel _linkedWorkOrders;
        private LinkedDrillAndCampaignCollectionViewModel _linkedDrillAndCampaigns;
        private LinkedGuidanceDocumentCollectionViewModel _linkedTechnicalCirculars;

        /// <summary>
        /// Total of non-deleted items across the six link collections, recomputed from zero by
        /// UpdateLinksCount.
        /// </summary>
        private int _linksCount;
        #endregion

        #region Public Properties
        /// <summary>
        /// Set from the parameter. The link collections read it only once, when they are first
        /// created, to decide whether to show the unlink button. The responsibility handler also
        /// reads it to decide whether the rank lookup is visible.
        /// </summary>
        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        /// <summary>
        /// The selection setters and rank callback below write into this object only when it is
        /// non-null, so selections made before the action loads are not copied to it.
        /// </summary>
        public HazoccActionDetailViewModel Action
        {
            get
            {
                return _action;
            }
            set
            {
                Set(() => Action, ref _action, value);
            }
        }

        public List<HazOccLookupDetail> ActionTypeLookup
        {
            get
            {
                return _actionTypeLookup;
            }
            set
            {
                Set(() => ActionTypeLookup, ref _actionTypeLookup, value);
            }
        }

        public HazOccLookupDetail SelectedActionType
        {
            get
            {
                return _selectedActionType;
            }
            set
            {
                // The choice is copied to the action only when the value really changed (Set
                // returns true) and both the action and the new value exist: ShortCode goes into
                // IaeType and Identifier into IadIdActionType. Choosing null leaves the action's
                // type fields as they were.
                if (Set(() => SelectedActionType, ref _selectedActionType, value))
                {
                    if (Action != null && value != null)
                    {
                        Action.IaeType = value.ShortCode;
                        Action.IadIdActionType = value.Identifier;

                        // True only when the chosen identifier equals the key value of
                        // HazOccEvalCodes.SR; choosing any other type turns it off.
                        IsSendForReview = SelectedActionType != null && SelectedActionType.Identifier == EnumsHelper.GetKeyValue(HazOccEvalCodes.SR);
                    }
                }
            }
        }

        public SpecialisedObservableCollection<VesselAttributeLookupResponseViewModel> ResponsibilityList
        {
            get
            {
                return _responsibilityList;
            }
            set
            {
                Set(() => ResponsibilityList, ref _responsibilityList, value);
            }
        }

        /// <summary>
        /// Has no setter; OnSelectedResponsibilityChanged writes the field and raises the change
        /// notification itself.
        /// </summary>
        public bool ShowRankLookup
        {
            get
            {
                return _showRankLookup;
            }
        }

        public RankLookupControlViewModel RankLookup
        {
            get
            {
                return _rankLookup;
            }
            set
            {
                Set(() => RankLookup, ref _rankLookup, value);
            }
        }

        public List<RoleDetails> RoleList
        {
            get
            {
                return _roleList;
            }
            set
            {
                Set(() => RoleList, ref _roleList, value);
            }
        }

        public RoleDetails SelectedRole
        {
            get
            {
                return _selectedRole;
            }
            set
            {
                // OnSelectedRoleChanged copies only a non-null role, so clearing the selection
                // leaves the action's role id and name unchanged.
                if (Set(() => SelectedRole, ref _selectedRole, value))
                {
                    OnSelectedRoleChanged();
                }
            }
        }

        public List<HazOccLookupDetail> SystemAreasLookup
        {
            get
            {
                return _systemAreasLookup;
            }
            set
            {
                Set(() => SystemAreasLookup, ref _systemAreasLookup, value);
            }
        }

        public HazOccLookupDetail SelectedSystemArea
        {
            get
            {
                return _selectedSystemArea;
            }
            set
            {
                if (Set(() => SelectedSystemArea, ref _selectedSystemArea, value))
                {
                    if (Action != null)
                    {
                        // Unlike the action type, clearing the system area writes null into the
                        // action's IadIdSystemArea.
                        Action.IadIdSystemArea = value != null ? value.Identifier : null;
                    }
                }
            }
        }

        public bool IsSendForReview
        {
            get
            {
                return _isSendForReview;
            }
            set
            {
                Set(() => IsSendForReview, ref _isSendForReview, value);
            }
        }

        public DocumentDetailCollectionViewModel ActionAttachments
        {
            get
            {
                return _actionAttachments;
            }
            set
            {
                Set(() => ActionAttachments, ref _actionAttachments, value);
            }
        }


        public List<MenuItem> LinkMenu
        {
            get
            {
                return _linkMenu;
            }
            set
            {
                Set(() => LinkMenu, ref _linkMenu, value);
            }
        }

        public LinkedRequisitionCollectionViewModel LinkedRequisitions
        {
            get
            {
                return _linkedRequisitions;
            }
            set
            {
                Set(() => LinkedRequisitions, ref _linkedRequisitions, value);
            }
        }


        public LinkedInspectionFindingCollectionViewModel LinkedFindings
        {
            get
            {
                return _linkedFindings;
            }
            set
            {
                Set(() => LinkedFindings, ref _linkedFindings, value);
            }
        }

        public LinkedDefectCollectionViewModel LinkedDefects
        {
            get
            {
                return _linkedDefects;
            }
            set
            {
                Set(() => LinkedDefects, ref _linkedDefects, value);
            }
        }

        public LinkedWorkOrderCollectionViewModel LinkedWorkOrders
        {
            get
            {
                return _linkedWorkOrders;
            }
            set
            {
                Set(() => LinkedWorkOrders, ref _linkedWorkOrders, value);
            }
        }

        public LinkedDrillAndCampaignCollectionViewModel LinkedDrillAndCampaigns
        {
            get
            {
                return _linkedDrillAndCampaigns;
            }
            set
            {
                Set(() => LinkedDrillAndCampaigns, ref _linkedDrillAndCampaigns, value);
            }
        }

        public LinkedGuidanceDocumentCollectionViewModel LinkedTechnicalCirculars
        {
            get
            {
                return _linkedTechnicalCirculars;
            }
            set
            {
                Set(() => LinkedTechnicalCirculars, ref _linkedTechnicalCirculars, value);
            }
        }
     
        /// <summary>
        /// Read-only; UpdateLinksCount writes the field and raises the notification.
        /// </summary>
        public int LinksCount
        {
            get
            {
                return _linksCount;
            }
        }
        #endregion

        #region ViewModel Constructor

        /// <summary>
        /// Initializes a new instance of the ViewModel class.
        /// </summary>
        /// <param name="navigationContext">Navigation context injected from container.</param>
        public HazoccActionDetailTabViewModel(INavigationContext navigationContext) :
            base(navigationContext, "DETAILS", true, true)
        {
            // The action type rule is registered at construction, so it applies before any data
            // has been loaded.
            CreateValidations();
        }
        #endregion

        #region Design Constructor

        /// <summary>
        /// For design time initialization only.
        /// </summary>
        public HazoccActionDetailTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", true, true)
        {
        }
        #endregion

        #region Overrides

        /// <summary>
        /// The ids are stored first because GetTabData builds the link collections from them. The
        /// task is kept in a local and not awaited, so Refresh returns before loading finishes and
        /// exceptions from the load are not observed here.
        /// </summary>
        public override void Refresh(HazOcsParameter parameter)
        {
            ExtractParameters(parameter);
            Task task = GetTabData();
        }

        /// <summary>
        /// Combines the base property rules, including the action type rule, with the action's own
        /// Validate and the date check. When no action is loaded, only the base rules count.
        /// Because &amp;&amp; short-circuits, the date dialog in AreDatesValid appears only after
        /// _action.Validate() has passed.
        /// </summary>
        public override bool Validate()
        {
            var isSendOut = true;

            if (_action != null)
            {
                isSendOut = _action.Validate() && AreDatesValid();
            }

            return base.Validate() && isSendOut;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Creates the validations.
        /// </summary>
        private void CreateValidations()
        {
            // The rule returns its message only while no action type is selected; any selection
            // passes.
            AddPropertyValidation(() => SelectedActionType, () =>
            {
                if (SelectedActionType == null)
                    return "Action type cannot be blank.";

                return string.Empty;
            });
        }

        /// <summary>
        /// Extracts the parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParameters(object parameter)
        {
            // A parameter of another type is ignored, and the previous ids and view mode stay in
            // place.
            var hazOcsParameter = parameter as HazOcsParameter;

            if (hazOcsParameter != null)
            {
                _vesselId = hazOcsParameter.VesselId;
                _vesselName = hazOcsParameter.VesselName;
                _reportId = hazOcsParameter.ReportId;
                _iaeId = hazOcsParameter.IaeId;
                IsViewMode = hazOcsParameter.IsInViewMode;
            }
        }

        /// <summary>
        /// The order matters. RankLookup must exist before SetSelectedDropdownValues assigns its
        /// SelectedItem. The link collections must exist before InitialiseLinkMenuItem reads their
        /// commands and before GetLinksData loads them. SetSelectedDropdownValues runs last because
        /// it needs both the lookups and the loaded action.
        /// </summary>
        private async Task GetTabData()
        {
            InitialiseRankLookup();
            InitialiseLinks();
            InitialiseLinkMenuItem();
            await GetViewDataAsync();
            SetSelectedDropdownValues();
        }

        /// <summary>
        /// The null check lets the tab work when no listener has subscribed.
        /// </summary>
        private void RaiseExternalChange()
        {
            if (ExternalChange != null)
            {
                ExternalChange();
            }
        }
        #endregion

        #region Load View Dropdown

        private void InitialiseRankLookup()
        {
            // The callback passed here is the path by which a rank picked in the lookup control
            // reaches the action.
            RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged);
        }

        /// <summary>
        /// Copies the chosen rank's id and description into the action; a null item or null entity
        /// clears both. Does nothing until an action has been loaded.
        /// </summary>
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            if (Action != null)
            {
                if (selectedItem != null && selectedItem.Entity != null)
                {
                    Action.AssignToRankId = selectedItem.Entity.RankId;
                    Action.AssignToRankName = selectedItem.Entity.RankDescription;
                }
                else
                {
                    Action.AssignToRankId = null;
                    Action.AssignToRankName = null;
                }
            }
        }
        private async Task GetViewDataAsync()
        {
            // The busy state is released in the finally block even if one of the awaited steps
            // throws.
            AddIsBusy();

        
            try
            {
                // Replaces the current cancellation token, so the three parallel lookups below
                // share a fresh one.
                ReleaseCurrentCancelationToken();

                var cancelationToken = CreateCurrentCancelationToken();

                // The three lookups do not depend on each other, so they run together. Each
                // swallows its own cancellation and then leaves its list unchanged or sets it to
                // null.
                await Task.WhenAll(GeDropdownData(cancelationToken), GetVesAttributeLookupDetailsAsync(cancelationToken), GetRoleList(cancelationToken));

                // Runs after the lookups. GetHazoccActionDetail takes its own cancellation token.
                await GetHazoccActionDetail();

                // Attachments depend only on _iaeId and _vesselId. The collection is created on
                // first use and refreshed on every load.
                await InitialiseActionAttachments();

                // Links are loaded only for an existing action, because a blank _iaeId has no
                // associations to read.
                if (!string.IsNullOrWhiteSpace(_iaeId))
                {
                    await GetLinksData();
                }
            }
            finally
            {
                RemoveIsBusy();
            }
        }
     
        /// <summary>
        /// Fetches the action-area and action-type lookups in one request and splits the combined
        /// result by LookupCode. For example, 3 ActionType rows and 2 ActionArea rows give lists of
        /// 3 and 2. A cancelled or empty result leaves both ActionTypeLookup and SystemAreasLookup
        /// as they were. A code that is missing from the result leaves only its own list unchanged.
        /// </summary>
        private async Task GeDropdownData(CancellationToken token)
        {
            List<HazOccLookupDetail> hazOccLookupValues = null;

            var request = new HazOccStatLookupRequest()
            {
                HazoccLookupCodeValues = new List<string>() {
                    EnumsHelper.GetKeyValue(HazOccStatCodes.ActionArea),
                    EnumsHelper.GetKeyValue(HazOccStatCodes.ActionType)
                }
            };

            try
            {
                hazOccLookupValues = await VMService.DataService.VesselHazoccService.GetHazoccLookupDetail(request, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (hazOccLookupValues != null && hazOccLookupValues.Any())
            {
                if (hazOccLookupValues != null && hazOccLookupValues.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.ActionType)))
                {
                    ActionTypeLookup = hazOccLookupValues.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.ActionType)).ToList();
                }

                if (hazOccLookupValues != null && hazOccLookupValues.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.ActionArea)))
                {
                    SystemAreasLookup = hazOccLookupValues.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.ActionArea)).ToList();
                }
            }
        }
        /// <summary>
        /// Builds ResponsibilityList from the vessel attribute lookup for the InspectionType code.
        /// Each row is wrapped in a view model whose OnSelected callback is
        /// OnSelectedResponsibilityChanged. An empty, null or cancelled result sets the list to
        /// null, which SetSelectedDropdownValues treats as nothing to select.
        /// </summary>
        private async Task GetVesAttributeLookupDetailsAsync(CancellationToken token)
        {
            var request = new VesselAttributeLookupRequest()
            {
                LookupCode = new List<string>() { EnumsHelper.GetKeyValue(VesselAttributeLookup.InspectionType) }
            };

            List<VesselAttributeLookupResponse> result = null;

            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetVesselAttributeLookup(request, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (result != null && result.Any())
            {
                ResponsibilityList = new SpecialisedObservableCollection<VesselAttributeLookupResponseViewModel>(NavigationContext, result.Select(x => new VesselAttributeLookupResponseViewModel(x, NavigationContext) { OnSelected = OnSelectedResponsibilityChanged }));
            }
            else
            {
                ResponsibilityList = null;
            }
        }

        /// <summary>
        /// Requests every role, with no name filter and LoadOnlyVesselRoles false. On cancellation,
        /// RoleList keeps its previous value.
        /// </summary>
        private async Task GetRoleList(CancellationToken token)
        {
            var request = new GetRoleListRequest()
            {
                RoleName = null,
                LoadOnlyVesselRoles = false
            };

            try
            {
                RoleList = await VMService.DataService.SSSharedAPI.GetAllRoleList(request, token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private void OnSelectedRoleChanged()
        {
            if (Action != null && _selectedRole != null)
            {
                Action.AssignToRoleId = _selectedRole.RoleIdentifier;
                Action.AssignToRoleName = _selectedRole.RoleName;
            }
        }

        /// <summary>
        /// Handles a change to a responsibility item's selection. It has an effect only for a
        /// selected item with a non-blank VlkId while an action is loaded, so deselecting an item
        /// changes nothing. Each of the three flags is true only when VlkId equals that source's
        /// key value, and VlkIdResponsibility takes the chosen id.
        /// </summary>
        private void OnSelectedResponsibilityChanged(VesselAttributeLookupResponseViewModel model)
        {
            if (model != null && !string.IsNullOrWhiteSpace(model.VlkId))
            {
                if (model.IsSelected && Action != null)
                {
                    Action.IsShipStaffSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.ShipStaff) == model.VlkId;
                    Action.IsOfficeSelected = EnumsHelper.GetKeyValue(ResponsibilitySource.OfficeStaff) == model.VlkId;
                    Action.IsThirdPartySelected = EnumsHelper.GetKeyValue(ResponsibilitySource.ThirdParty) == model.VlkId;

                    Action.VlkIdResponsibility = model.VlkId;
                    // Ship staff clears the role and the third-party position, then decides rank
                    // lookup visibility. The lookup is always shown for a new action (blank
                    // IaeId). For a saved action in view mode, it is shown only if a rank is
                    // assigned. In edit mode, it is shown when the action is not closed and
                    // otherwise left as it was.
                    if (_action.IsShipStaffSelected)
                    {
                        _action.AssignToRoleId = null;
                        _action.AssignToThirdPartyPosition = null;

                        if (string.IsNullOrWhiteSpace(_action.IaeId))
                        {
                            _showRankLookup = true;
                        }
                        else
                        {
                            if (IsViewMode)
                            {
                                if (!string.IsNullOrWhiteSpace(_action.AssignToRankId))
                                {
                                    _showRankLookup = true;
                                }
                                else
                                {
                                    _showRankLookup = false;
                                }
                            }
                            else
                            {
                                if (!_action.IsActionClosed)
                                {
                                    _showRankLookup = true;
                                }
                            }
                        }
                        // This is the only place the notification is raised, so ShowRankLookup
                        // changes are reported only from the ship-staff branch.
                        RaisePropertyChanged(() => ShowRankLookup);
                    }
                    else if (_action.IsOfficeSelected)
                    {
                        if (RankLookup != null && RankLookup.SelectedItem != null)
                        {
                            RankLookup.SelectedItem = null;
                        }

                        _action.AssignToThirdPartyPosition = null;
                    }
                    else if (_action.IsThirdPartySelected)
                    {
                        if (RankLookup != null && RankLookup.SelectedItem != null)
                        {
                            RankLookup.SelectedItem = null;
                        }
                        _action.AssignToRankId = null;
                        _action.AssignToRankName = null;
                        _action.AssignToRoleId = null;
                    }
                }
            }
        }
        #endregion

        #region Load Data
        /// <summary>
        /// Method to Retreive the Haz Occ Action details from the backend
        /// </summary>
        private async Task GetHazoccActionDetail()
        {
            HazoccActionDetail actionDetail = null;

            AddIsBusy();

            try
            {
                // Takes a new cancellation token of its own, replacing the one GetViewDataAsync
                // created for the lookups.
                ReleaseCurrentCancelationToken();

                CancellationToken token = CreateCurrentCancelationToken();

                // With a blank _iaeId nothing is fetched, actionDetail stays null, and a new
                // action is built below.
                if (!string.IsNullOrWhiteSpace(_iaeId))
                {
                    actionDetail = await VMService.DataService.VesselHazoccService.GetHazoccActionDetailById(_iaeId, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled fetch also leaves actionDetail null, so it too ends up as a new, empty
            // action.
            if (actionDetail != null)
            {
                Action = new HazoccActionDetailViewModel(actionDetail, NavigationContext, false);
                // An existing action without a responsibility defaults to ship staff, which
                // SetSelectedDropdownValues then matches in ResponsibilityList.
                if (string.IsNullOrWhiteSpace(Action.VlkIdResponsibility))
                {
                    Action.VlkIdResponsibility = EnumsHelper.GetKeyValue(ResponsibilitySource.ShipStaff);
                }
            }
            else
            {
                // A new action is tied to the report through ImrId. Its CreatedDate is local now
                // with an Unspecified kind.
                Action = new HazoccActionDetailViewModel(NavigationContext, false)
                {
                    ImrId = _reportId,
                    CreatedDate = DateTime.SpecifyKind(DateTime.Now, DateTimeKind.Unspecified)
                };
            }

            // Runs after the defaults above are set and before the handlers are attached, so those
            // default writes do not reach Action_PropertyChanged or ExternalChange.
            Action.SetStartMarkDirty();
            Action.PropertyChanged += Action_PropertyChanged;
            Action.SaveExecuted += Action_SaveExecuted;
        }

        /// <summary>
        /// Every action property change is passed on as ExternalChange; the property name is not
        /// inspected.
        /// </summary>
        private void Action_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseExternalChange();
        }

        /// <summary>
        /// A true result starts saving attachments and links without awaiting them. False or
        /// missing event args show an error alert; nothing more is saved and OnSave is not raised.
        /// </summary>
        private void Action_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                Task task = SaveAttachmentsAndLinks();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Action Save failed!");
            }
        }
        #endregion

        #region Relay Property Change Methods
        /// <summary>
        /// Helper method to set the selected dropdown values for Action Type,
        /// Responsibility Party, Rank, Role and System Area based on the value loaded from
        /// backend for the selected Haz Occ Action
        /// </summary>
        private void SetSelectedDropdownValues()
        {
            if (_action != null)
            {
                if (ActionTypeLookup != null && ActionTypeLookup.Any())
                {
                    // Prefers the stored action type id. Failing that, the IaeType short code is
                    // turned into a HazOccEvalCodes member by its description and then into that
                    // member's key value, so it can be matched against ActionTypeLookup by
                    // Identifier. With both fields blank, no selection is made.
                    var actionTypeId = !string.IsNullOrWhiteSpace(_action.IadIdActionType)
                        ? _action.IadIdActionType
                        : !string.IsNullOrWhiteSpace(_action.IaeType)
                        //Get the enum value for the short description and use it to map the selected item
                        ? EnumsHelper.GetKeyValue((HazOccEvalCodes)Enum.Parse(typeof(HazOccEvalCodes), EnumsHelper.GetEnumItemFromDescription(typeof(HazOccEvalCodes), _action.IaeType)))
                        : null;

                    if (!string.IsNullOrWhiteSpace(actionTypeId))
                    {
                        // Writes the backing field rather than the property, so the setter's side
                        // effects (writing back to the action and recomputing IsSendForReview) do
                        // not run during load. An id with no matching entry gives a null
                        // selection.
                        _selectedActionType = ActionTypeLookup.FirstOrDefault(x => x.Identifier == actionTypeId);
                    }
                    // Raised whenever the lookup has entries, even when no id was found to select.
                    RaisePropertyChanged(() => SelectedActionType);
                }

                if (ResponsibilityList != null && ResponsibilityList.Any() && !string.IsNullOrWhiteSpace(_action.VlkIdResponsibility))
                {
                    // Items are matched by VlkId; an id that is not in the list leaves every item
                    // unselected.
                    var responsibility = ResponsibilityList.FirstOrDefault(x => x.VlkId == _action.VlkIdResponsibility);
                    if (responsibility != null)
                    {
                        responsibility.IsSelected = true;
                    }
                }

                if (!string.IsNullOrWhiteSpace(_action.AssignToRankId))
                {
                    // The rank is not searched for. A scroll item is built from the stored id and
                    // name, so the lookup shows the saved rank directly. RankLookup exists because
                    // GetTabData created it before the data load.
                    RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse() { RankId = _action.AssignToRankId, RankDescription = _action.AssignToRankName }, NavigationContext);
                }

                if (RoleList != null && !string.IsNullOrWhiteSpace(Action.AssignToRoleId))
                {
                    // Also writes the backing field, so OnSelectedRoleChanged does not run and the
                    // action's role is not rewritten during load.
                    _selectedRole = RoleList.FirstOrDefault(x => x.RoleIdentifier == Action.AssignToRoleId);
                    RaisePropertyChanged(() => SelectedRole);
                }

                if (SystemAreasLookup != null && SystemAreasLookup.Any() && !string.IsNullOrWhiteSpace(_action.IadIdSystemArea))
                {
                    // Also the backing field, so the setter does not write the same id back into
                    // the action.
                    _selectedSystemArea = SystemAreasLookup.FirstOrDefault(x => x.Identifier == _action.IadIdSystemArea);
                    RaisePropertyChanged(() => SelectedSystemArea);
                }
            }
        }
        #endregion

        #region Action Attachments

        /// <summary>
        /// Created only once, using the _iaeId and _vesselId of the first load; later refreshes
        /// reuse the same collection and only call RefreshItems.
        /// </summary>
        private async Task InitialiseActionAttachments()
        {
            if (ActionAttachments == null)
            {
                ActionAttachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    SourceId = _iaeId,
                    VesselId = _vesselId,
                    DocumentSubModule = SubModule.VesselModulesOfficeAudit,
                    Category = DocumentCategory.OfficeVesselModuleAttachment,
                    EtxId = "METX00000002",
                    IsAuditLog = false,
                    IsFinalSave = false
                });
            }

            await ActionAttachments.RefreshItems();

            // Assigned after RefreshItems completes; from then on, changes to the attachment
            // collection are reported as ExternalChange.
            ActionAttachments.OnDocumentCollectionChanged = RaiseExternalChange;
        }
        #endregion

        #region Module Association

        /// <summary>
        /// Each initialiser creates its collection only while it is still null. A collection
        /// therefore keeps the vessel, action id and view mode captured when it was first created.
        /// </summary>
        private void InitialiseLinks()
        {
            InitialiseLinkedRequisitionList();
            InitialiseLinkedInsectionFindingList();
            InitialiseLinkedDefects();
            InitialiseLinkedWorkOrderList();
            InitialiseLinkedDrillAndCampaignList();
            InitialiseLinkedGuidanceDocumentList();
        }

        /// <summary>
        /// A new list is built on each load, with one entry per existing link collection in the
        /// same order as InitialiseLinks. Each entry's command is taken from its collection.
        /// </summary>
        private void InitialiseLinkMenuItem()
        {
            LinkMenu = new List<MenuItem>();

            if (LinkedRequisitions != null)
            {
                LinkMenu.Add(new MenuItem()
                {
                    Command = LinkedRequisitions.LinkRequisitionCommand,
                    Label = "Requisition",
                    ToolTip = "Requisition",
                    Icon = "RequisitionGeometry"
                });
            }

            if (LinkedFindings != null)
            {
                LinkMenu.Add(new MenuItem()
                {
                    Command = LinkedFindings.LinkFindingsCommand,
                    Label = "Findings",
                    ToolTip = "Findings",
                    Icon = "AcceptOptimisedRelieverGeometry"
                });
            }

            if (LinkedDefects != null)
            {
                LinkMenu.Add(new MenuItem()
                {
                    Command = LinkedDefects.LinkDefectCommand,
                    Label = "Defect",
                    ToolTip = "Defect",
                    Icon = "DefectManagerGeometry"
                });
            }

            if (LinkedWorkOrders != null)
            {
                LinkMenu.Add(new MenuItem()
                {
                    Command = LinkedWorkOrders.LinkWorkOrderCommand,
                    Label = "Work Order",
                    ToolTip = "Work Order",
                    Icon = "WorkOrderGeometry"
                });
            }

            if (LinkedDrillAndCampaigns != null)
            {
                LinkMenu.Add(new MenuItem()
                {
                    Command = LinkedDrillAndCampaigns.LinkDrillsAndCampaignsCommand,
                    Label = "Drill & Campaign",
                    ToolTip = "Drill & Campaign",
                    Icon = "DrillGeometry"
                });
            }

            if (LinkedTechnicalCirculars != null)
            {
                LinkMenu.Add(new MenuItem()
                {
                    Command = LinkedTechnicalCirculars.LinkDocumentHierarchyExplorerCommand,
                    Label = "Document",
                    ToolTip = "Document",
                    Icon = "CertificatesGeometry"
                });
            }
        }

        /// <summary>
        /// The six collections are loaded one after another; a collection that is still null is
        /// skipped.
        /// </summary>
        private async Task GetLinksData()
        {
            if (LinkedRequisitions != null)
            {
                await LinkedRequisitions.GetLinkedRequisitions();
            }

            if (LinkedFindings != null)
            {
                await LinkedFindings.GetLinkedInspectionFindings();
            }

            if (LinkedDefects != null)
            {
                await LinkedDefects.GetLinkedDefects();
            }

            if (LinkedWorkOrders != null)
            {
                await LinkedWorkOrders.GetLinkedWorkOrders();
            }

            if (LinkedDrillAndCampaigns != null)
            {
                await LinkedDrillAndCampaigns.GetLinkedDrillAndCampaigns();
            }

            if (LinkedTechnicalCirculars != null)
            {
                await LinkedTechnicalCirculars.GetLinkedTechnicalCirculars();
            }
        }

        #region Link Requisition

        /// <summary>
        /// All six link initialisers follow this pattern. The parameter names the vessel and hides
        /// the unlink button in view mode. Its LinkedModuleRequest identifies this action as the
        /// source (SourceId = _iaeId, IsSource true) together with the association type and related
        /// table.
        /// </summary>
        private void InitialiseLinkedRequisitionList()
        {
            if (LinkedRequisitions == null)
            {
                LinkRequisitionParameter linkRequisitionParameter = new LinkRequisitionParameter()
                {
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    IsSingleSelect = false,
                    IsFinalSave = false,
                    IsFinalDelete = false,
                    ShowLinkTypeTag = true,
                    ShowUnlinkButton = !IsViewMode,
                    TagText = "Requisition",
                    LinkedModuleRequest = new LinkedModuleDetailRequest()
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazOcc_Requisition),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.HazardousOccurrente),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Order),
                        SourceId = _iaeId,
                        VesselId = _vesselId,
                        IsSource = true
                    }
                };

                // OnRefreshComplete recomputes LinksCount each time this collection finishes
                // loading.
                LinkedRequisitions = new LinkedRequisitionCollectionViewModel(NavigationContext, linkRequisitionParameter)
                {
                    OnRefreshComplete = UpdateLinksCount
                };
            }
        }
        #endregion

        #region Link Inspection Finding
        private void InitialiseLinkedInsectionFindingList()
        {
            if (LinkedFindings == null)
            {
                // Findings also include closed inspections and cleared findings, and several can
                // be selected at once.
                LinkInspectionFindingModuleParameter linkInspectionFindingParameter = new LinkInspectionFindingModuleParameter()
                {
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    ShowClosedInspections = true,
                    ShowClearedFindings = true,
                    IsMultiSelect = true,
                    IsFinalSave = false,
                    IsFinalDelete = false,
                    ShowLinkTypeTag = true,
                    ShowUnlinkButton = !IsViewMode,
                    TagText = "Finding",
                    LinkedModuleRequest = new LinkedModuleDetailRequest()
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazOcc_Finding),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.HazardousOccurrente),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionFinding),
                        SourceId = _iaeId,
                        VesselId = _vesselId,
                        IsSource = true
                    }
                };

                LinkedFindings = new LinkedInspectionFindingCollectionViewModel(NavigationContext, linkInspectionFindingParameter)
                {
                    OnRefreshComplete = UpdateLinksCount
                };
            }
        }
        #endregion

        #region Linked Defect
        private void InitialiseLinkedDefects()
        {
            if (LinkedDefects == null)
            {
                // Unlike the other link parameters, this one carries no vessel id; the vessel id
                // is passed to the collection's constructor instead. CanUnlinkCocDefect is false.
                LinkDefectWorkOrderParameter linkDefectWorkOrderParameter = new LinkDefectWorkOrderParameter()
                {
                    VesselName = _vesselName,
                    CanUnlinkCocDefect = false,
                    IsFinalSave = false,
                    IsFinalDelete = false,
                    ShowLinkTypeTag = true,
                    ShowUnlinkButton = !IsViewMode,
                    TagText = "Defects",
                    LinkedModuleRequest = new LinkedModuleDetailRequest()
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazOcc_Defect),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.HazardousOccurrente),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Defect),
                        SourceId = _iaeId,
                        VesselId = _vesselId,
                        IsSource = true
                    }
                };

                LinkedDefects = new LinkedDefectCollectionViewModel(NavigationContext, _vesselId, linkDefectWorkOrderParameter)
                {
                    OnRefreshComplete = UpdateLinksCount
                };
            }
        }
        #endregion

        #region Linked Work Order

        private void InitialiseLinkedWorkOrderList()
        {
            if (LinkedWorkOrders == null)
            {
                // Work orders allow multiple selection and are related through the WorkOrder
                // table.
                LinkWorkOrderModuleParameter linkWorkOrderParameter = new LinkWorkOrderModuleParameter()
                {
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    IsMultiSelect = true,
                    IsFinalSave = false,
                    IsFinalDelete = false,
                    ShowLinkTypeTag = true,
                    ShowUnlinkButton = !IsViewMode,
                    TagText = "Work Order",
                    LinkedModuleRequest = new LinkedModuleDetailRequest()
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazOcc_WorkOrder),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.HazardousOccurrente),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkOrder),
                        SourceId = _iaeId,
                        VesselId = _vesselId,
                        IsSource = true
                    }
                };

                LinkedWorkOrders = new LinkedWorkOrderCollectionViewModel(NavigationContext, linkWorkOrderParameter)
                {
                    OnRefreshComplete = UpdateLinksCount
                };
            }
        }
        #endregion

        #region Link Drill and Campaign

        private void InitialiseLinkedDrillAndCampaignList()
        {
            if (LinkedDrillAndCampaigns == null)
            {
                // Drills and campaigns allow multiple selection and are related through the
                // DrillAndCampaign table.
                LinkDrillAndCampaignModuleParameter linkDrillAndCampaignModuleParameter = new LinkDrillAndCampaignModuleParameter()
                {
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    IsMultiSelect = true,
                    IsFinalSave = false,
                    IsFinalDelete = false,
                    ShowLinkTypeTag = true,
                    ShowUnlinkButton = !IsViewMode,
                    TagText = "Drill",
                    LinkedModuleRequest = new LinkedModuleDetailRequest()
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazOcc_DrillAndCampaign),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.HazardousOccurrente),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DrillAndCampaign),
                        SourceId = _iaeId,
                        VesselId = _vesselId,
                        IsSource = true
                    }
                };

                LinkedDrillAndCampaigns = new LinkedDrillAndCampaignCollectionViewModel(NavigationContext, linkDrillAndCampaignModuleParameter)
                {
                    OnRefreshComplete = UpdateLinksCount
                };
            }
        }
        #endregion

        #region Link Technical Circular

        private void InitialiseLinkedGuidanceDocumentList()
        {
            if (LinkedTechnicalCirculars == null)
            {
                // Document links are related through the DocumentManager table and allow multiple
                // selection.
                LinkGuidanceDocumentManagerParameter linkTechnicalCircularParameter = new LinkGuidanceDocumentManagerParameter()
                {
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    IsFinalSave = false,
                    IsFinalDelete = false,
                    IsMultiSelect = true,
                    ShowLinkTypeTag = true,
                    ShowUnlinkButton = !IsViewMode,
                    TagText = "Document",
                    LinkedModuleRequest = new LinkedModuleDetailRequest()
                    {
                        AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazOcc_TechnicalCircular),
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.HazardousOccurrente),
                        RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DocumentManager),
                        SourceId = _iaeId,
                        VesselId = _vesselId,
                        IsSource = true
                    }
                };

                LinkedTechnicalCirculars = new LinkedGuidanceDocumentCollectionViewModel(NavigationContext, linkTechnicalCircularParameter)
                {
                    OnRefreshComplete = UpdateLinksCount
                };
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the total from zero on every call. Items flagged IsDeleted are left out; new
        /// unsaved items are counted. For example, 3 requisitions with one flagged deleted plus 2
        /// findings give 2 + 2 = 4. Also raises ExternalChange, so a link refresh counts as an
        /// outward change.
        /// </summary>
        private void UpdateLinksCount()
        {
            _linksCount = 0;
            if (LinkedRequisitions != null && LinkedRequisitions.Any())
            {
                _linksCount += LinkedRequisitions.Count(x => x.IsDeleted != true);
            }

            if (LinkedFindings != null && LinkedFindings.Any())
            {
                _linksCount += LinkedFindings.Count(x => x.IsDeleted != true);
            }

            if (LinkedDefects != null && LinkedDefects.Any())
            {
                _linksCount += LinkedDefects.Count(x => x.IsDeleted != true);
            }

            if (LinkedWorkOrders != null && LinkedWorkOrders.Any())
            {
                _linksCount += LinkedWorkOrders.Count(x => x.IsDeleted != true);
            }

            if (LinkedDrillAndCampaigns != null && LinkedDrillAndCampaigns.Any())
            {
                _linksCount += LinkedDrillAndCampaigns.Count(x => x.IsDeleted != true);
            }

            if (LinkedTechnicalCirculars != null && LinkedTechnicalCirculars.Any())
            {
                _linksCount += LinkedTechnicalCirculars.Count(x => x.IsDeleted != true);
            }

            RaisePropertyChanged(() => LinksCount);
            RaiseExternalChange();
        }
        #endregion

        #region Save

        /// <summary>
        /// True when anything would be written. That is the case when the action is dirty, when an
        /// attachment has no DatId and is not deleted, or when a link item is pending. A pending
        /// link is either saved (non-blank VmaId) but marked deleted, or new (blank VmaId) and not
        /// deleted. A new link removed again before saving (blank VmaId, deleted) does not count.
        /// The link test matches the filter SaveActionLinksAsync uses.
        /// </summary>
        public bool CanSave()
        {
            return (Action != null && Action.IsDirty)
                || (ActionAttachments != null && ActionAttachments.Any(x => string.IsNullOrWhiteSpace(x.DatId) && !x.IsDeleted))
                || (LinkedRequisitions != null && LinkedRequisitions.Any(x => (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted || 
                    string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted)))
                || (LinkedFindings != null && LinkedFindings.Any(x => (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted || 
                    string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted)))
                    || (LinkedDefects != null && LinkedDefects.Any(x => (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted || 
                        string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted)))
                        || (LinkedWorkOrders != null && LinkedWorkOrders.Any(x => (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted || 
                            string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted)))
                            || (LinkedDrillAndCampaigns != null && LinkedDrillAndCampaigns.Any(x => (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted || 
                                string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted)))
                                || (LinkedTechnicalCirculars != null && LinkedTechnicalCirculars.Any(x => (!string.IsNullOrWhiteSpace(x.VmaId) && x.IsDeleted || 
                                    string.IsNullOrWhiteSpace(x.VmaId) && !x.IsDeleted)));
        }

        /// <summary>
        /// Compares calendar dates only, ignoring time. ActionDate on the 10th with DueDate on the
        /// 5th fails; both on the same day passes. On failure it shows a Yes/No confirmation and
        /// returns false at once, so Validate fails. Answering Yes calls SaveAsync directly, which
        /// saves without passing through Validate again. Without a due date the check passes.
        /// </summary>
        private bool AreDatesValid()
        {
            bool result = true;

            var message = ""; //If there is any validation required the message shall be placed here

            if (Action.DueDate != null)
            {
                if (Action.DueDate.HasValue && Action.ActionDate.Value.Date > Action.DueDate.Value.Date)
                {
                    message = "Are you sure you want Due Date before Date of Creation for this action?";
                    result = false;
                }

                if (!result)
                {
                    var parameters = new DialogParameters()
                    {
                        Content = message,
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Closed = (value) =>
                        {
                            if (Equals(value, true))
                            {
                                // The save is started and not awaited; the dialog callback returns
                                // immediately.
                                _ = SaveAsync();
                            }
                        }
                    };

                    VMService.DialogService.Confirm(parameters);
                }
            }

            return result;
        }

        /// <summary>
        /// Saves only the action. Attachments and links follow through the SaveExecuted event
        /// handled by Action_SaveExecuted. Cancellation is swallowed; other exceptions propagate
        /// after the busy state is released.
        /// </summary>
        public async Task SaveAsync()
        {
            AddIsBusy();

            try
            {
                await Action.Save();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Attachments are saved before links, inside one busy scope. Each step swallows its own
        /// cancellation. Any other exception propagates and skips OnSave.
        /// </summary>
        private async Task SaveAttachmentsAndLinks()
        {
            AddIsBusy();

            try
            {
                await SaveAttachmentsAsync();

                await SaveActionLinksAsync();
            }
            finally
            {
                RemoveIsBusy();
            }
          
            // Called with true whether or not any link rows were actually affected.
            if (OnSave  != null)
            {
                OnSave(true);
            }
        }

        /// <summary>
        /// Sets data for attachment save and calls the save for attachments
        /// </summary>
        private async Task SaveAttachmentsAsync()
        {
            // Uploads only when there are attachments and both the vessel id and the action's
            // IaeId are set; nothing is uploaded while the action's IaeId is blank.
            if (ActionAttachments != null && ActionAttachments.Any() && !string.IsNullOrWhiteSpace(_vesselId) && Action != null && !string.IsNullOrWhiteSpace(Action.IaeId))
            {
                try
                {
                    await ActionAttachments.UploadAttachments(_vesselId, Action.IaeId, DocumentCategory.OfficeVesselModuleAttachment);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        private async Task SaveActionLinksAsync()
        {
            // One request carries every pending link change for this action. The ids come from the
            // action's current IaeId rather than the _iaeId captured at load.
            var request = new VesselModuleAssociationRequest { SourcePkId = Action.IaeId, ModuleAssociations = new List<VesModuleAssociationDetail>() };

            if (LinkedRequisitions != null && LinkedRequisitions.Any())
            {
                // Same pending filter as CanSave. New, undeleted items go out with a blank VmaId;
                // saved items flagged deleted go out with their VmaId and IsDeleted true. All
                // other items are not sent.
                var linkedRequisitions = LinkedRequisitions.Where(x => (!x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)) || (x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)))?.ToList();

                if (linkedRequisitions != null && linkedRequisitions.Any())
                {
                    linkedRequisitions.ForEach(x =>
                    {
                        // Requisition rows also carry CoyId and OrderNo, which the other link
                        // types do not send.
                        VesModuleAssociationDetail linkedRequistionModule = new VesModuleAssociationDetail
                        {
                            VmaId = x.VmaId,
                            VesId = _vesselId,
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazOcc_Requisition),
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.HazardousOccurrente),
                            SourceId = Action.IaeId,
                            RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Order),
                            RelatedId = x.OrderId,
                            CoyId = x.CoyId,
                            OrderNo = x.OrderNumber,
                            IsDeleted = x.IsDeleted
                        };
                        request.ModuleAssociations.Add(linkedRequistionModule);
                    });
                }
            }


            if (LinkedFindings != null && LinkedFindings.Any())
            {
                var findings = LinkedFindings.Where(x => (!x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)) || (x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)))?.ToList();

                if (findings != null && findings.Any())
                {
                    findings.ForEach(x =>
                    {
                        VesModuleAssociationDetail linkedRequistionModule = new VesModuleAssociationDetail
                        {
                            VmaId = x.VmaId,
                            VesId = _vesselId,
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazOcc_Finding),
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.HazardousOccurrente),
                            SourceId = Action.IaeId,
                            RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.InspectionFinding),
                            RelatedId = x.FindingId,
                            IsDeleted = x.IsDeleted
                        };
                        request.ModuleAssociations.Add(linkedRequistionModule);
                    });
                }
            }

            if (LinkedDefects != null && LinkedDefects.Any())
            {
                var defectWorkOrders = LinkedDefects.Where(x => (!x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)) || (x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)))?.ToList();

                if (defectWorkOrders != null && defectWorkOrders.Any())
                {
                    defectWorkOrders.ForEach(x =>
                    {
                        VesModuleAssociationDetail linkedRequistionModule = new VesModuleAssociationDetail
                        {
                            VmaId = x.VmaId,
                            VesId = _vesselId,
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazOcc_Defect),
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.HazardousOccurrente),
                            SourceId = Action.IaeId,
                            RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Defect),
                            RelatedId = x.DefectId,
                            IsDeleted = x.IsDeleted
                        };
                        request.ModuleAssociations.Add(linkedRequistionModule);
                    });
                }
            }


            if (LinkedWorkOrders != null && LinkedWorkOrders.Any())
            {
                var workOrders = LinkedWorkOrders.Where(x => (!x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)) || (x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)))?.ToList();

                if (workOrders != null && workOrders.Any())
                {
                    workOrders.ForEach(x =>
                    {
                        VesModuleAssociationDetail linkedRequistionModule = new VesModuleAssociationDetail
                        {
                            VmaId = x.VmaId,
                            VesId = _vesselId,
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazOcc_WorkOrder),
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.HazardousOccurrente),
                            SourceId = Action.IaeId,
                            RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.WorkOrder),
                            RelatedId = x.WorkOrderId,
                            IsDeleted = x.IsDeleted
                        };
                        request.ModuleAssociations.Add(linkedRequistionModule);
                    });
                }
            }

            if (LinkedDrillAndCampaigns != null && LinkedDrillAndCampaigns.Any())
            {
                var drillAndCampaigns = LinkedDrillAndCampaigns.Where(x => (!x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)) || (x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)))?.ToList();

                if (drillAndCampaigns != null && drillAndCampaigns.Any())
                {
                    drillAndCampaigns.ForEach(x =>
                    {
                        VesModuleAssociationDetail linkedRequistionModule = new VesModuleAssociationDetail
                        {
                            VmaId = x.VmaId,
                            VesId = _vesselId,
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazOcc_DrillAndCampaign),
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.HazardousOccurrente),
                            SourceId = Action.IaeId,
                            RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DrillAndCampaign),
                            RelatedId = x.VdcId,
                            IsDeleted = x.IsDeleted
                        };
                        request.ModuleAssociations.Add(linkedRequistionModule);
                    });
                }
            }

            if (LinkedTechnicalCirculars != null && LinkedTechnicalCirculars.Any())
            {
                var linkTechnicalCircular = LinkedTechnicalCirculars.Where(x => (!x.IsDeleted && string.IsNullOrWhiteSpace(x.VmaId)) || (x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)))?.ToList();

                if (linkTechnicalCircular != null && linkTechnicalCircular.Any())
                {
                    linkTechnicalCircular.ForEach(x =>
                    {
                        VesModuleAssociationDetail linkedRequistionModule = new VesModuleAssociationDetail
                        {
                            VmaId = x.VmaId,
                            VesId = _vesselId,
                            AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.HazOcc_TechnicalCircular),
                            SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.HazardousOccurrente),
                            SourceId = Action.IaeId,
                            RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.DocumentManager),
                            RelatedId = x.DmfId,
                            IsDeleted = x.IsDeleted
                        };
                        request.ModuleAssociations.Add(linkedRequistionModule);
                    });
                }
            }

            // The current token is released, and the save is sent with default(CancellationToken),
            // which can never be cancelled.
            ReleaseCurrentCancelationToken();

            CancellationToken token = default(CancellationToken);

            UpdateResponse<bool> response = null;

            try
            {
                // When nothing is pending, no call is made, response stays null and no alert
                // appears.
                if (request != null && request.ModuleAssociations != null && request.ModuleAssociations.Any())
                {
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // The success alert appears only when at least one record was affected.
            if (response != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Links updated successfully for selected action.");
            }
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Handlers are detached before the action is cleaned up and dropped, so a late event
        /// cannot reach this tab through them. Every owned collection is cleaned up or cleared and
        /// then set to null. ExternalChange is reset, and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_action != null)
            {
                _action.PropertyChanged -= Action_PropertyChanged;
                _action.SaveExecuted -= Action_SaveExecuted;
                _action.Cleanup();
                _action = null;
            }

            if (_actionTypeLookup != null)
            {
                _actionTypeLookup.Clear();
                _actionTypeLookup = null;
            }

            if (_selectedActionType != null)
            {
                _selectedActionType = null;
            }

            if (_responsibilityList != null)
            {
                _responsibilityList.Cleanup();
                _responsibilityList = null;
            }

            if (_rankLookup != null)
            {
                _rankLookup.Clear();
                _rankLookup = null;
            }

            if (_roleList != null)
            {
                _roleList.Clear();
                _roleList = null;
            }

            if (_selectedRole != null)
            {
                _selectedRole = null;
            }

            if (_systemAreasLookup != null)
            {
                _systemAreasLookup.Clear();
                _systemAreasLookup = null;
            }

            if (_selectedSystemArea != null)
            {
                _selectedSystemArea = null;
            }

            if (_actionAttachments != null)
            {
                _actionAttachments.Cleanup();
                _actionAttachments = null;
            }

            if (_linkMenu != null)
            {
                _linkMenu.Clear();
                _linkMenu = null;
            }

            if (_linkedRequisitions != null)
            {
                _linkedRequisitions.Cleanup();
                _linkedRequisitions = null;
            }

            if (_linkedFindings != null)
            {
                _linkedFindings.Cleanup();
                _linkedFindings = null;
            }

            if (_linkedDefects != null)
            {
                _linkedDefects.Cleanup();
                _linkedDefects = null;
            }

            if (_linkedWorkOrders != null)
            {
                _linkedWorkOrders.Cleanup();
                _linkedWorkOrders = null;
            }

            if (_linkedDrillAndCampaigns != null)
            {
                _linkedDrillAndCampaigns.Cleanup();
                _linkedDrillAndCampaigns = null;
            }

            if (_linkedTechnicalCirculars != null)
            {
                _linkedTechnicalCirculars.Cleanup();
                _linkedTechnicalCirculars = null;
            }

            ExternalChange = null;

            base.Cleanup();
        }
        #endregion
    }
}
