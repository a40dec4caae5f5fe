using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.CrewPoolVesselConfiguration
{
    /// <summary>
    /// Crew Pool vessel tab view model
    /// </summary>
    public class CrewPoolVesselConfigurationVesselTabViewModel : TabItemViewModel<CrewPoolSummaryViewModel>
    {
        #region Private variables
        /// <summary>
        /// The selected planning cell vessel default coordinator
        /// </summary>
        private VesselDefaultMobilisationCellViewModel _selectedCrewVesselDefaultCoordinator;

        /// <summary>
        /// cell summary details
        /// </summary>
        private CrewPoolSummaryViewModel _crewPoolDetailSummary;

        /// <summary>
        /// Planning Cell available vessel collections 
        /// </summary>
        private CrewPoolVesselCollectionsViewModel _vesselList;

        /// <summary>
        /// Planning Cell available vessel collections 
        /// </summary>
        private CrewPoolVesselCollectionsViewModel _userCrewPoolVessel;

        /// <summary>
        /// Cell Details
        /// </summary>
        private CrewPoolDetailViewModel _crewPoolDetails;

        /// <summary>
        /// crew pool type list
        /// </summary>
        private List<Lookup> _crewPoolTypeList;

        /// <summary>
        /// Selected crew pool type
        /// </summary>
        private string _selectedCrewPoolTypeItem;

        /// <summary>
        /// Pool Name for search
        /// </summary>
        private string _searchVesselName;

        /// <summary>
        /// Is Vessel tab selected
        /// </summary>
        private bool _isVesselTabSelected;

        /// <summary>
        /// Is display the Planning Cell details
        /// </summary>
        private bool _isShowPlanningCellDetails;

        /// <summary>
        /// Date and Branch pool summary collection
        /// </summary>
        private SpecialisedObservableCollection<CrewPoolSummaryViewModel> _vesselMobilisationCellCollection;

        /// <summary>
        /// Loard Current displayed rest planning cell users
        /// </summary>
        private List<VesselDefaultMobilisationCellViewModel> _crewPoolUserDetailList = null;
        /// <summary>
        /// user edit permission
        /// </summary>
        public UserEditAccessResponse _cellEditPermission;

        /// <summary>
        /// No permssion to edit message
        /// </summary>
        private string _noPermissionToEditMessage;
        /// <summary>
        /// Enable or disable add vessel to cell based on Planned flag in Cell Details
        /// </summary>
        private bool _isVesselAllocationRestricted;
        #endregion

        #region Public Properties

        /// <summary>
        /// The vessel list.
        /// </summary>
        public CrewPoolVesselCollectionsViewModel VesselList
        {
            get { return _vesselList; }

            set { Set(() => VesselList, ref _vesselList, value); }
        }

        /// <summary>
        /// The User want to add in cell.
        /// </summary>
        public CrewPoolVesselCollectionsViewModel UserCrewPoolVessel
        {
            get { return _userCrewPoolVessel; }

            set { Set(() => UserCrewPoolVessel, ref _userCrewPoolVessel, value); }
        }

        /// <summary>
        /// Gets or sets the crew pool details.
        /// </summary>
        /// <value>
        /// The crew pool details.
        /// </value>
        public CrewPoolDetailViewModel CrewPoolDetails
        {
            get { return _crewPoolDetails; }

            set { Set(() => CrewPoolDetails, ref _crewPoolDetails, value); }
        }

        /// <summary>
        /// Gets or sets the type of the crew pool.
        /// </summary>
        /// <value>
        /// The type of the crew pool.
        /// </value>
        public List<Lookup> CrewPoolTypeList
        {
            get { return _crewPoolTypeList; }

            set { Set(() => CrewPoolTypeList, ref _crewPoolTypeList, value); }
        }

        /// <summary>
        /// Gets or sets the selected crew pool type item.
        /// </summary>
        /// <value>
        /// The selected crew pool type item.
        /// </value>
        public string SelectedCrewPoolTypeItem
        {
            get { return _selectedCrewPoolTypeItem; }

            set { Set(() => SelectedCrewPoolTypeItem, ref _selectedCrewPoolTypeItem, value); }
        }

        /// <summary>
        /// The pool name to search
        /// </summary>
        public string SearchVesselName
        {
            get { return _searchVesselName; }

            set { Set(() => SearchVesselName, ref _searchVesselName, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is vessel tab selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is vessel tab selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsVesselTabSelected
        {
            get { return _isVesselTabSelected; }

            set
            {
                Set(() => IsVesselTabSelected, ref _isVesselTabSelected, value);
                // Leaving the tab raises the alert only for cells that show planning details
                // (planning and SP types) when the user lacks edit access. Other cell types are
                // given edit access in Refresh, so they never alert.
                if (!value && IsShowPlanningCellDetails && CellEditPermission != null && !CellEditPermission.HasEditAccess)
                {
                    VMService.DialogService.Alert(string.Format("Only the users of this Cell have rights to perform operations. Kindly contact its Cell Manager {0} for same.",
                    CellEditPermission.PlanningCellManager));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is show planning cell details.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is show planning cell details; otherwise, <c>false</c>.
        /// </value>
        public bool IsShowPlanningCellDetails
        {
            get { return _isShowPlanningCellDetails; }

            set { Set(() => IsShowPlanningCellDetails, ref _isShowPlanningCellDetails, value); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is queue cell type.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is queue cell type; otherwise, <c>false</c>.
        /// </value>
        public bool IsQueueCellType
        {
            // The cell type is compared as text: the summary's numeric type is turned into a
            // string and checked against the enum's key value.
            get { return _crewPoolDetailSummary != null && _crewPoolDetailSummary.CrewPoolType.ToString() == EnumsHelper.GetKeyValue(CrewPoolType.QCL); }
        }

        /// <summary>
        /// Gets or sets the vessel mobilisation cell collection.
        /// </summary>
        /// <value>
        /// The vessel mobilisation cell collection.
        /// </value>
        public SpecialisedObservableCollection<CrewPoolSummaryViewModel> VesselMobilisationCellCollection
        {
            get { return _vesselMobilisationCellCollection; }

            set { Set(() => VesselMobilisationCellCollection, ref _vesselMobilisationCellCollection, value); }
        }

        /// <summary>
        /// Gets or sets the crew pool user detail list.
        /// </summary>
        /// <value>
        /// The crew pool user detail list.
        /// </value>
        public List<VesselDefaultMobilisationCellViewModel> CrewPoolUserDetailList
        {
            get { return _crewPoolUserDetailList; }

            set { Set(() => CrewPoolUserDetailList, ref _crewPoolUserDetailList, value); }
        }
        /// <summary>
        /// edit permission of user
        /// </summary>
        public UserEditAccessResponse CellEditPermission
        {
            get { return _cellEditPermission; }

            set
            {
                Set(() => CellEditPermission, ref _cellEditPermission, value);
                // The message is only set while the tab is selected and access is denied.
                // Otherwise it is cleared.
                if (IsVesselTabSelected && CellEditPermission != null && !CellEditPermission.HasEditAccess)
                {
                    NoPermissionToEditMessage = string.Format("Only the users of this Cell have rights to perform operations. Kindly contact its Cell Manager {0} for same.",
                        CellEditPermission.PlanningCellManager);
                }
                else
                {
                    NoPermissionToEditMessage = "";
                }
            }
        }

        /// <summary>
        /// gets or sets No Permission To Edit Message
        /// </summary>
        public string NoPermissionToEditMessage
        {
            get { return _noPermissionToEditMessage; }

            set { Set(() => NoPermissionToEditMessage, ref _noPermissionToEditMessage, value); }
        }

        /// <summary>
        /// Enable or disable add vessel to cell based on Planned flag in Cell Details
        /// </summary>
        public bool IsVesselAllocationRestricted
        {
            get { return _isVesselAllocationRestricted; }

            set { Set(() => IsVesselAllocationRestricted, ref _isVesselAllocationRestricted, value); }
        }
        #endregion

        #region Action command
        /// <summary>
        /// The clear command.
        /// </summary>
        private RelayCommand _clearCommand;

        /// <summary>
        /// Gets the clear command.
        /// </summary>
        /// <value>
        /// The clear command.
        /// </value>
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }

        /// <summary>
        /// The search command.
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        /// Gets the search command.
        /// </summary>
        /// <value>
        /// The search command.
        /// </value>
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchVessel)); }
        }

        /// <summary>
        /// The Mobilisation cell command.
        /// </summary>
        private RelayCommand<CrewPoolVesselViewModel> _mobilisationCellDetailsCommand;

        /// <summary>
        /// Gets the Mobilisation cell details command.
        /// </summary>
        /// <value>
        /// The Mobilisation cell details command.
        /// </value>
        public RelayCommand<CrewPoolVesselViewModel> MobilisationCellDetailsCommand
        {
            get { return _mobilisationCellDetailsCommand ?? (_mobilisationCellDetailsCommand = new RelayCommand<CrewPoolVesselViewModel>(GetMobilisationCellDetails)); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CrewPoolVesselConfigurationVesselTabViewModel"/> class.
        /// </summary>
        public CrewPoolVesselConfigurationVesselTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "VESSELS", false)
        {
            // This starts as an empty coordinator so vessels built before any coordinator lookup
            // still get a non-null SelectedCrewPoolUser. GetCrewCoordinator may later replace it
            // or set it to null.
            _selectedCrewVesselDefaultCoordinator = new VesselDefaultMobilisationCellViewModel();
            NoPermissionToEditMessage = "";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewPoolVesselConfigurationVesselTabViewModel"/> class.
        /// For design time
        /// </summary>
        public CrewPoolVesselConfigurationVesselTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "VESSELS", true)
        {
            if (IsInDesignMode)
            {
                Initialise();
                VesselList = new CrewPoolVesselCollectionsViewModel(NavigationContext, true);
                UserCrewPoolVessel = new CrewPoolVesselCollectionsViewModel(NavigationContext, true);
                CrewPoolDetails = new CrewPoolDetailViewModel(new CrewPoolDetail { CrewPoolId = "GLAS00000001", CrewPoolDescription = "MNL_OFFSHORE", SiteName = "EvraTo MANILA", CrewPoolType = 2 }, NavigationContext);
                SelectedCrewPoolTypeItem = EnumsHelper
                   .GetEnumNameFromKeyValue(typeof(CrewPoolType), CrewPoolDetails.Entity.CrewPoolType.ToString());
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Get crew pool details list
        /// </summary>
        /// <returns></returns>
        private async Task GetCrewPoolDetails()
        {
            // Get cancellation token
            var token = GetCurrentCancellationToken();
            //status bar busy indicator
            AddIsBusy();

            CrewPoolDetail cplDetails;

            // check null condition
            if (_crewPoolDetailSummary != null && _crewPoolDetailSummary.CrewPoolDetail != null)
            {
                // The detail is cloned so edits made on this tab do not write through to the
                // summary passed into Refresh.
                cplDetails = _crewPoolDetailSummary.CrewPoolDetail.GetClone<CrewPoolDetail>();

                if (cplDetails != null)
                {
                    // Cell Details
                    CrewPoolDetails = new CrewPoolDetailViewModel(cplDetails, NavigationContext);

                    // clear the crew pool vessel list based on cpl id
                    if (UserCrewPoolVessel != null)
                    {
                        UserCrewPoolVessel.Clear();
                        // The handler is detached before the list is cleared and refilled.
                        // Otherwise loading the cell's existing vessels would mark every item
                        // dirty.
                        UserCrewPoolVessel.CollectionChanged -= UserCrewPoolVessel_CollectionChanged;
                    }

                    // Get Coordinator details
                    await GetCrewCoordinator(token);

                    if (UserCrewPoolVessel != null && CrewPoolDetails != null && CrewPoolDetails.Entity != null && CrewPoolDetails.Entity.CrewPoolVessels != null)
                    {
                        // For rest (RES) cells, each vessel's coordinator is picked in this order:
                        // the user whose team id matches the vessel's CrewCoordinatorPotId, then
                        // the first user with the crew coordinator role, then the first user in
                        // the list. If the list is empty, the row gets null. Every other cell type
                        // gets a new empty coordinator.
                        UserCrewPoolVessel.AddRange(CrewPoolDetails.Entity.CrewPoolVessels.Select(x => new CrewPoolVesselViewModel
                        (x, NavigationContext, UserCrewPoolVessel.SelectionChangeAction, true, default(VesselDefaultMobilisationCellViewModel))
                        {
                            SelectedCrewPoolUser =
                            //Only for Rest Planning Cell
                            CrewPoolDetails.CrewPoolType == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewPoolType.RES))
                            ? CrewPoolUserDetailList != null && CrewPoolUserDetailList.Any()
                            && CrewPoolUserDetailList.Any(z => z.CrewPoolTeamId == x.CrewCoordinatorPotId) ?
                            CrewPoolUserDetailList.Where(a => a.CrewPoolTeamId == x.CrewCoordinatorPotId).FirstOrDefault()
                            : CrewPoolUserDetailList.Any(y => y.MemberRole == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewMemberRole.CrewCoordinator))) ?
                            CrewPoolUserDetailList.Where(y => y.MemberRole == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewMemberRole.CrewCoordinator))).FirstOrDefault()
                            : CrewPoolUserDetailList.FirstOrDefault() : new VesselDefaultMobilisationCellViewModel(),
                            CanDropVessel = true
                        }));
                    }

                    // If Cell is restriced then enable Add Vessel Button else disabled
                    if (CrewPoolDetails != null && CrewPoolDetails.Entity != null)
                    {
                        SelectedCrewPoolTypeItem = EnumsHelper
                        .GetEnumNameFromKeyValue(typeof(CrewPoolType), CrewPoolDetails.Entity.CrewPoolType.ToString());
                    }
                    // The restriction is true only when the nullable flag has a value and that
                    // value is true. A null flag counts as unrestricted.
                    IsVesselAllocationRestricted = CrewPoolDetails != null && CrewPoolDetails.Entity != null &&
                        (CrewPoolDetails.Entity.IsVesselAllocationRestriction.HasValue && CrewPoolDetails.Entity.IsVesselAllocationRestriction.Value) ? true : false;

                    if (UserCrewPoolVessel != null)
                    {
                        // The handler is re-attached only after the initial fill, so only later
                        // user changes trigger dirty marking.
                        UserCrewPoolVessel.CollectionChanged += UserCrewPoolVessel_CollectionChanged;
                    }

                    // Get all vessel
                    await GetAllVessel(token, true);
                }
            }
            // The busy indicator is removed whether or not the summary and its detail were
            // present.
            RemoveIsBusy();
        }

        /// <summary>
        /// Get all vessel
        /// </summary>
        /// <param name="token">token</param>
        /// <returns></returns>
        private async Task GetAllVessel(CancellationToken token, bool isAllVesselSelected)
        {
            List<CrewVesselDetail> data = new List<CrewVesselDetail>();

            //clear vessel list
            if (VesselList != null && VesselList.Any())
            {
                VesselList.Clear();
            }

            // get planning cell all vessel
            // Get all vessels  for cpl type planning cell
            CrewVesselRequest filter = null;

            // The filter depends on the cell type: SP cells ask for CMP-cell vessels, RES cells
            // ask for mobilisation-cell vessels at the summary's site, and QCL cells get a plain
            // filter. For any other type the filter stays null and nothing is fetched.
            if (_crewPoolDetailSummary != null && _crewPoolDetailSummary.CrewPoolType.ToString() == EnumsHelper.GetKeyValue(CrewPoolType.SP))
                filter = new CrewVesselRequest()
                {
                    VesselName = SearchVesselName,
                    IsAllVessels = isAllVesselSelected,
                    IsPlanningCell = false,
                    IsMobilisationCell = false,
                    IsCmpCell = true
                };
            else if (_crewPoolDetailSummary != null && _crewPoolDetailSummary.CrewPoolType.ToString() == EnumsHelper.GetKeyValue(CrewPoolType.RES))
                filter = new CrewVesselRequest()
                {
                    VesselName = SearchVesselName,
                    IsAllVessels = isAllVesselSelected,
                    IsPlanningCell = false,
                    IsMobilisationCell = true,
                    MobilisationCellSiteId = _crewPoolDetailSummary.SiteId
                };
            else if (_crewPoolDetailSummary != null && _crewPoolDetailSummary.CrewPoolType.ToString() == EnumsHelper.GetKeyValue(CrewPoolType.QCL))
                filter = new CrewVesselRequest()
                {
                    VesselName = SearchVesselName,
                    IsAllVessels = isAllVesselSelected,
                    IsPlanningCell = false,
                    IsMobilisationCell = false
                };

            // QCL cells build a filter but never call the service, so their available list stays
            // empty.
            if (filter != null && _crewPoolDetailSummary.CrewPoolType.ToString() != EnumsHelper.GetKeyValue(CrewPoolType.QCL))
            {
                AddIsBusy();
                try
                {
                    // A cancelled request is swallowed and leaves data as the empty list, so the
                    // list is not refilled.
                    data = await VMService.DataService.SSCrewingAPI.GetCrewVesselDetails(filter, token);
                }
                catch (OperationCanceledException) { }
                RemoveIsBusy();
                if (data != null && data.Any() && VesselList != null)
                {
                    VesselList.Clear();
                    // Vessels already in the cell are left out of the available list. A vessel can
                    // only be dropped when it has no pool description, meaning it is not already
                    // in a pool. Every row shares the same default coordinator instance.
                    VesselList.AddRange((data.Select(x => new CrewPoolVesselViewModel(x, NavigationContext, VesselList.SelectionChangeAction, false, default(VesselDefaultMobilisationCellViewModel))
                    {
                        CanDropVessel = string.IsNullOrWhiteSpace(x.CrewPoolDescription),
                        SelectedCrewPoolUser = _selectedCrewVesselDefaultCoordinator,
                        IsPlanningCell = _crewPoolDetailSummary != null && _crewPoolDetailSummary.CrewPoolType.ToString() == EnumsHelper.GetKeyValue(CrewPoolType.PLC)
                    })).Where(x => !(UserCrewPoolVessel.Select(uservessel => uservessel.VesselId)).ToList().Contains(x.VesselId)));
                }
            }

            // IsQueueCellType is computed from the summary, so bindings are told to re-read it
            // after each load.
            RaisePropertyChanged(() => IsQueueCellType);
        }

        /// <summary>
        /// called when vessel type (cruising, lay up etc) combo selection changed 
        /// </summary>
        private async void VesselTypeChanged()
        {
            // create token
            var token = CreateCurrentCancelationToken();

            // Cancellation is caught here because this is an async void handler, and an unhandled
            // exception there would escape to the dispatcher.
            try
            {
                // Get all vessel
                await GetAllVessel(token, true);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Called when [user crew pool vessel added to list].
        /// Marks All Unmarks while Insert
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The NotifyCollectionChangedEventArgs.
        /// </param>
        private void UserCrewPoolVessel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // On the first change to the cell's vessel list, every item in both lists is marked
            // dirty. Once a list reports dirty, later changes do not mark its items again.
            if (UserCrewPoolVessel != null && !UserCrewPoolVessel.IsDirty)
            {
                UserCrewPoolVessel.ToList().ForEach(x => x.AddIsDirty());
            }

            if (VesselList != null && !VesselList.IsDirty)
            {
                VesselList.ToList().ForEach(x => x.AddIsDirty());
            }
        }

        /// <summary>
        /// Get all crew pool user by crew pool id
        /// </summary>
        /// <param name="token">
        /// </param>
        /// <returns>
        /// Task
        /// </returns>
        private async Task GetCrewCoordinator(CancellationToken token)
        {
            // The list is reset before the call so a failed or cancelled request leaves it empty
            // rather than holding the previous cell's users.
            CrewPoolUserDetailList = new List<VesselDefaultMobilisationCellViewModel>();
            List<CrewPoolUserDetail> tempCrewPoolUserDetailslist = null;
            if (_crewPoolDetailSummary != null)
            {
                try
                {
                    // Cancellation leaves the temporary list null, which takes the else branch and
                    // clears the default coordinator.
                    tempCrewPoolUserDetailslist = await VMService.DataService.CrewingDataserviceAPI.GetCrewPoolUserDetailsByCplId(_crewPoolDetailSummary.CrewPoolId, token);
                }
                catch (OperationCanceledException) { }

                if (tempCrewPoolUserDetailslist != null && tempCrewPoolUserDetailslist.Any())
                {
                    List<VesselDefaultMobilisationCellViewModel> listUsers = tempCrewPoolUserDetailslist.Select(x => new VesselDefaultMobilisationCellViewModel
                    {
                        UserDisplayName = x.UserDisplayName,
                        MemberRole = x.MemberRole,
                        CrewPoolTeamId = x.CrewPoolTeamId,
                        CrewPoolId = CrewPoolDetails != null ? CrewPoolDetails.CrewPoolId : ""
                    }).ToList();
                    CrewPoolUserDetailList = listUsers;

                    if (CrewPoolUserDetailList != null && CrewPoolUserDetailList.Any())
                    {
                        // The default coordinator is the first user with the crew coordinator
                        // role, falling back to the first user in the list.
                        _selectedCrewVesselDefaultCoordinator = CrewPoolUserDetailList.Any(y => y.MemberRole == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewMemberRole.CrewCoordinator))) ?
                       CrewPoolUserDetailList.Where(y => y.MemberRole == Convert.ToInt32(EnumsHelper.GetKeyValue(CrewMemberRole.CrewCoordinator))).FirstOrDefault()
                       : CrewPoolUserDetailList.FirstOrDefault();
                    }
                }
                else
                {
                    // With no users returned, available vessels get a null SelectedCrewPoolUser.
                    _selectedCrewVesselDefaultCoordinator = null;
                }
            }
        }

        /// <summary>
        /// Search Vessel
        /// </summary>
        private void SearchVessel()
        {
            if (_crewPoolDetailSummary != null)
            {
                // Search and Clear both re-run the fetch with the current SearchVesselName. Each
                // run cancels the previous request through a new token.
                VesselTypeChanged();
            }
        }

        /// <summary>
        /// Clear
        /// </summary>
        private void Clear()
        {
            if (_crewPoolDetailSummary != null)
            {
                VesselTypeChanged();
            }
        }

        /// <summary>
        /// Gets the Mobilisation cell details.
        /// </summary>
        /// <param name="selectedVessel">The selected vessel.</param>
        private async void GetMobilisationCellDetails(CrewPoolVesselViewModel selectedVessel)
        {
            // A null vessel is ignored, and the previous mobilisation cell collection is kept.
            if (selectedVessel != null)
            {
                // get response output
                List<CrewPoolSummary> TempVesselMobilisationCell = null;
                //mobilisation cell
                VesselMobilisationCellCollection = new SpecialisedObservableCollection<CrewPoolSummaryViewModel>();
                //status bar busy indicator
                VesselMobilisationCellCollection.AddIsBusy();

                try
                {
                    // Only rest (RES) cells that contain the vessel are requested.
                    TempVesselMobilisationCell = await VMService.DataService.CrewingDataserviceAPI
                    .GetVesselMobilisationCells(selectedVessel.VesselId, Convert.ToInt32(EnumsHelper.GetKeyValue(CrewPoolType.RES)), CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }

                VesselMobilisationCellCollection.RemoveIsBusy();

                if (TempVesselMobilisationCell != null && TempVesselMobilisationCell.Any())
                {
                    VesselMobilisationCellCollection.AddRange(TempVesselMobilisationCell.Select(x => new CrewPoolSummaryViewModel(x, NavigationContext, false)).ToList());
                }
            }
        }

        /// <summary>
        /// User has permissions to the cpl
        /// </summary>
        private async Task CheckUserHasPermission()
        {
            // Permission is checked only for a summary with a non-blank pool id. Otherwise
            // CellEditPermission keeps the default set in Refresh.
            if (_crewPoolDetailSummary != null && !string.IsNullOrWhiteSpace(_crewPoolDetailSummary.CrewPoolId))
            {
                AddIsBusy();

                try
                {
                    CellEditPermission = await VMService.DataService.CrewingDataserviceAPI
                        .CheckUserHasEditAccess(null, _crewPoolDetailSummary.CrewPoolId, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (VesselList != null && CellEditPermission != null)
                {
                    // Both lists receive the access flag, because drag and drop between them is
                    // gated on UserHasCellPermission.
                    VesselList.UserHasCellPermission = CellEditPermission.HasEditAccess;
                }

                if(UserCrewPoolVessel != null && CellEditPermission != null)
                {
                    UserCrewPoolVessel.UserHasCellPermission = CellEditPermission.HasEditAccess;
                }
            }
        }
        #endregion

        #region Base Members

        /// <summary>
        /// Retrieves the data
        /// </summary>
        /// <param name="parameter">
        /// The parameter.
        /// </param>
        public async override void Refresh(CrewPoolSummaryViewModel parameter)
        {
            // The summary is stored first, because every loader below reads _crewPoolDetailSummary
            // instead of taking a parameter.
            _crewPoolDetailSummary = parameter;

            // The permission is reset so that access granted for the previously shown cell does
            // not carry over to this one.
            CellEditPermission = new UserEditAccessResponse();

            if (_crewPoolDetailSummary != null)
            {
                //Reset pool vessel search filter
                SearchVesselName = null;

                // reset the collection with pool detail
                if (UserCrewPoolVessel != null)
                {
                    // The handler is detached before clearing, so clearing the lists does not mark
                    // items dirty. VesselList is assumed to exist whenever UserCrewPoolVessel
                    // does, since Initialise creates both.
                    UserCrewPoolVessel.CollectionChanged -= UserCrewPoolVessel_CollectionChanged;

                    VesselList.Clear();
                    UserCrewPoolVessel.Clear();
                }

                // if crew pool summary is available
                if (_crewPoolDetailSummary != null)
                {
                    // Get crew pool details
                    await GetCrewPoolDetails();

                    // If Cell is Planning or Cmp then only data for Coordinator
                    if (_crewPoolDetailSummary != null &&
                        (_crewPoolDetailSummary.CrewPoolType.ToString() == EnumsHelper.GetKeyValue(CrewPoolType.PLC) ||
                        _crewPoolDetailSummary.CrewPoolType.ToString() == EnumsHelper.GetKeyValue(CrewPoolType.SP)))
                    {
                        // Planning and SP cells show planning details and get their edit access
                        // from the service. All other types are editable without a check.
                        IsShowPlanningCellDetails = true;

                        // Get Planning Cell
                        if (VesselList != null && VesselList.Any())
                        {
                            VesselList.GetCrewPoolType(IsShowPlanningCellDetails);
                        }

                        // Get Planning Cell
                        if (UserCrewPoolVessel != null && UserCrewPoolVessel.Any())
                        {
                            UserCrewPoolVessel.GetCrewPoolType(IsShowPlanningCellDetails);
                        }

                        //Check Edit option for the user
                        await CheckUserHasPermission();
                    }
                    else
                    {
                        IsShowPlanningCellDetails = false;

                        // Get Planning Cell
                        if (VesselList != null && VesselList.Any())
                        {
                            VesselList.GetCrewPoolType(IsShowPlanningCellDetails);
                        }

                        // Get Planning Cell
                        if (UserCrewPoolVessel != null && UserCrewPoolVessel.Any())
                        {
                            UserCrewPoolVessel.GetCrewPoolType(IsShowPlanningCellDetails);
                        }

                        if (CellEditPermission != null)
                        {
                            // Access is granted before the lists read it, so both lists allow drag
                            // and drop for non-planning cells.
                            CellEditPermission.HasEditAccess = true;
                            NoPermissionToEditMessage = "";
                        }
                        //Pass AddVesselEnabled to rsetric drag and drop for pool vessel
                        if (VesselList != null)
                        {
                            VesselList.UserHasCellPermission = CellEditPermission != null ? CellEditPermission.HasEditAccess : false;
                        }

                        if (UserCrewPoolVessel != null)
                        {
                            UserCrewPoolVessel.UserHasCellPermission = CellEditPermission != null ? CellEditPermission.HasEditAccess : false;
                        }

                        if (CellEditPermission != null)
                        {
                            CellEditPermission.HasEditAccess = true;
                        }
                    }
                }

                // After a reload, dirty flags from the previous cell are cleared on the items and
                // on the navigation context, so the freshly loaded data does not count as unsaved.
                if (NavigationContext != null && NavigationContext.IsDirty)
                {
                    // clear the viewmodel item
                    UserCrewPoolVessel.ToList().ForEach(x => x.ClearIsDirty());

                    VesselList.ToList().ForEach(x => x.ClearIsDirty());

                    //Remove the details in navigation context if clicked on yes on leaving in dirty tab
                    NavigationContext.ClearIsDirty();
                }

                // Queue cells never open with the vessel tab selected. This setter can show the
                // no-access alert when the value is false.
                IsVesselTabSelected = IsQueueCellType ? false : true;
                base.Refresh(parameter);
            }
        }

        /// <summary>
        /// initialise the control that needed to create it
        /// </summary>
        public override void Initialise()
        {
            VesselList = new CrewPoolVesselCollectionsViewModel(NavigationContext, true);

            UserCrewPoolVessel = new CrewPoolVesselCollectionsViewModel(NavigationContext, true);

            // Each list holds the other as VesselsToRemoveList, so moving a vessel into one list
            // can remove it from the other.
            VesselList.VesselsToRemoveList = UserCrewPoolVessel;

            UserCrewPoolVessel.VesselsToRemoveList = VesselList;

            base.Initialise();
        }

        /// <summary>
        /// Clearing all the instances
        /// </summary>
        public override void Cleanup()
        {
            if (_crewPoolDetailSummary != null)
            {
                _crewPoolDetailSummary.Cleanup();
                _crewPoolDetailSummary = null;
            }

            if (CrewPoolDetails != null)
            {
                CrewPoolDetails.Cleanup();
                CrewPoolDetails = null;
            }

            if (CrewPoolTypeList != null)
            {
                CrewPoolTypeList.Clear();
                CrewPoolTypeList = null;
            }

            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged -= null;
            }

            if (_selectedCrewVesselDefaultCoordinator != null)
            {
                _selectedCrewVesselDefaultCoordinator = null;
            }

            if (VesselList != null)
            {
                VesselList.CleanupItems();

                VesselList.Clear();

                VesselList.Cleanup();

                VesselList = null;
            }

            if (_userCrewPoolVessel != null)
            {
                // The collection-change handler is detached before cleanup so that clearing items
                // cannot fire dirty marking on a disposed view model.
                _userCrewPoolVessel.CollectionChanged -= UserCrewPoolVessel_CollectionChanged;

                _userCrewPoolVessel.Cleanup();

                _userCrewPoolVessel = null;
            }

            if (VesselMobilisationCellCollection != null)
            {
                VesselMobilisationCellCollection.Clear();

                VesselMobilisationCellCollection = null;
            }

            if (CrewPoolUserDetailList != null)
            {
                CrewPoolUserDetailList.Clear();

                CrewPoolUserDetailList = null;
            }

            if (_cellEditPermission != null)
            {
                _cellEditPermission = null;
            }
            
           #region Command
            // Commands are created lazily in their getters. Nulling them lets a later access build
            // fresh ones.
            _clearCommand = null;
            _searchCommand = null;
            _mobilisationCellDetailsCommand = null;
            #endregion

            #region Base

            base.Cleanup();

            #endregion
        }
        #endregion
    }
}
