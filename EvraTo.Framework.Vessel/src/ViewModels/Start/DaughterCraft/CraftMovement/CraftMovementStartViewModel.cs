/*
 * Drives a screen that lists daughter craft, lets the user filter them by assignment type, and
 * shows the selected craft's header, voyage reporting, extra voyage details and movement history.
 * RefreshAsync loads the full list into DaughterVessels, copies it into _allDaughterVessels and
 * counts each assignment type; the four filter commands then refill DaughterVessels from that
 * copy. The collection's OnSelectedItemChanged hook is set to OnSelectedDaughterCraftChange, which
 * records the craft's ids and starts the detail loads. Those loads run under a per-selection
 * cancellation source linked to the page token, so a new selection or a refresh abandons older
 * loads. The map and update commands open dialogs that call back RefreshListOnSave, which reloads
 * the list and reapplies the active filter.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Vessel.ViewModels.Start.Data.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.ModuleNavigation.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModel.Voyage.DigitalVerification;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using VoyageReporting = EvraTo.Contracts.Custom.VesselDashboard.VoyageReporting;

namespace EvraTo.Framework.Vessel.ViewModels.Start.DaughterCraft.CraftMovement
{
    /// <summary>
    /// AddIsBusy, RemoveIsBusy, GetCurrentCancellationToken, ID and NavigationContext are
    /// inherited. Every load here pairs AddIsBusy with RemoveIsBusy in a finally block.
    /// </summary>
    public class CraftMovementStartViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Holds the same item objects as the last non-empty load, in load order. Filters rebuild
        /// DaughterVessels from it, so it must be filled before any filter narrows DaughterVessels.
        /// </summary>
        private SpecialisedObservableCollection<DaughterCraftDetailsResponseViewModel> _allDaughterVessels;
        /// <summary>
        /// CraftId of the selected craft. The header detail load uses it as its VesselId.
        /// </summary>
        private string _craftId;
        /// <summary>
        /// AssignedToId of the selected craft, sent as VesselId to the vessel dashboard call. It is
        /// read when that request is built, so it must be set before the detail loads start.
        /// </summary>
        private string _assignedToId;
        private bool _iscollapseVisible;
        /// <summary>
        /// One source per selection, linked to the page's current token. Cancelling it stops that
        /// selection's voyage loads, and Cleanup cancels and disposes it.
        /// </summary>
        private CancellationTokenSource _detailsCancellation;
        #endregion

        #region Properties
        /// <summary>
        /// Bound visibility of the side panel. Only the constructor and CollapseSide change it.
        /// </summary>
        public bool IsCollapseVisible
        {
            get { return _iscollapseVisible; }
            set { Set(() => IsCollapseVisible, ref _iscollapseVisible, value); }
        }

        private SpecialisedObservableCollection<DaughterCraftDetailsResponseViewModel> _daughterVessels;
        /// <summary>
        /// The list shown to the user: every craft after a load, or the subset matching the active
        /// filter. Filters clear and refill this same object instead of replacing it, so its
        /// OnSelectedItemChanged hook stays in place.
        /// </summary>
        public SpecialisedObservableCollection<DaughterCraftDetailsResponseViewModel> DaughterVessels
        {
            get { return _daughterVessels; }
            set { Set(() => DaughterVessels, ref _daughterVessels, value); }
        }


        private int _allCraftsCount;
        /// <summary>
        /// SetFilterCounts fills the counts from _allDaughterVessels after a non-empty load.
        /// Matching uses exact string equality on AssignmentType, so a craft of any other type
        /// counts only here. For example, 5 crafts with 2 "Vessel", 2 "Workshop" and 1 of another
        /// type give 5, 2, 2 and 0.
        /// </summary>
        public int AllCraftsCount
        {
            get { return _allCraftsCount; }
            set { Set(() => AllCraftsCount, ref _allCraftsCount, value); }
        }

        private int _vesselCraftsCount;
        public int VesselCraftsCount
        {
            get { return _vesselCraftsCount; }
            set { Set(() => VesselCraftsCount, ref _vesselCraftsCount, value); }
        }

        private int _workshopCraftsCount;
        public int WorkshopCraftsCount
        {
            get { return _workshopCraftsCount; }
            set { Set(() => WorkshopCraftsCount, ref _workshopCraftsCount, value); }
        }

        private int _unassignedCraftsCount;
        public int UnassignedCraftsCount
        {
            get { return _unassignedCraftsCount; }
            set { Set(() => UnassignedCraftsCount, ref _unassignedCraftsCount, value); }
        }

        private bool _isAllCraftsFilterSelected;
        /// <summary>
        /// The four filter flags start false. Each filter method writes all four backing fields,
        /// leaving exactly one true, and then raises the notifications itself.
        /// </summary>
        public bool IsAllCraftsFilterSelected
        {
            get { return _isAllCraftsFilterSelected; }
            set { Set(() => IsAllCraftsFilterSelected, ref _isAllCraftsFilterSelected, value); }
        }

        private bool _isVesselCraftsFilterSelected;
        public bool IsVesselCraftsFilterSelected
        {
            get { return _isVesselCraftsFilterSelected; }
            set { Set(() => IsVesselCraftsFilterSelected, ref _isVesselCraftsFilterSelected, value); }
        }


        private bool _isWorkshopCraftsFilterSelected;
        public bool IsWorkshopCraftsFilterSelected
        {
            get { return _isWorkshopCraftsFilterSelected; }
            set { Set(() => IsWorkshopCraftsFilterSelected, ref _isWorkshopCraftsFilterSelected, value); }
        }


        private bool _isUnassignedCraftsFilterSelected;
        public bool IsUnassignedCraftsFilterSelected
        {
            get { return _isUnassignedCraftsFilterSelected; }
            set { Set(() => IsUnassignedCraftsFilterSelected, ref _isUnassignedCraftsFilterSelected, value); }
        }


        private DaughterCraftMovementDetailsCollectionViewModel _craftMovementHistoryList;
        /// <summary>
        /// Replaced by a new collection on every selection and filled with that craft's movement
        /// history.
        /// </summary>
        public DaughterCraftMovementDetailsCollectionViewModel CraftMovementHistoryList
        {
            get { return _craftMovementHistoryList; }
            set { Set(() => CraftMovementHistoryList, ref _craftMovementHistoryList, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Created on the first selection and reused afterwards; only its VesselId changes between
        /// selections.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private VoyageReportingViewModel _voyageReporting;
        /// <summary>
        /// Rebuilt from the vessel dashboard response for the selected craft's assigned vessel, or
        /// null when no data came back. The extra details request is built from it.
        /// </summary>
        public VoyageReportingViewModel VoyageReporting
        {
            get { return _voyageReporting; }
            set { Set(() => VoyageReporting, ref _voyageReporting, value); }
        }

        private VoyageDashboardDetailResponseViewModel _voyageDashboardExtraDetails;
        /// <summary>
        /// Cleared whenever VoyageReporting is replaced, and set again only when the extra details
        /// response has an entry for VoyageReporting.VES_ID.
        /// </summary>
        public VoyageDashboardDetailResponseViewModel VoyageDashboardExtraDetails
        {
            get { return _voyageDashboardExtraDetails; }
            set { Set(() => VoyageDashboardExtraDetails, ref _voyageDashboardExtraDetails, value); }
        }
        #endregion

        #region Relay Commands

        private RelayCommand _mapUnassignedCraftsCommand;
        public RelayCommand MapUnassignedCraftsCommand
        {
            get
            {
                // Created lazily on first read. Its CanExecute depends only on a permission key,
                // and RaiseCommandChanges re-evaluates it.
                return _mapUnassignedCraftsCommand ?? (_mapUnassignedCraftsCommand = new RelayCommand(MapUnassignedCrafts, CanMapUnassignedCrafts));
            }
        }

        private RelayCommand _updateCraftMovementCommand;
        public RelayCommand UpdateCraftMovementCommand
        {
            get
            {
                // Enabled only with permission and a selected craft that is not "Unassigned", so
                // it must be re-evaluated after every selection change.
                return _updateCraftMovementCommand ?? (_updateCraftMovementCommand = new RelayCommand(UpdateCraftMovement, CanUpdateCraftMovement));
            }
        }
        private RelayCommand _collapseSideCommand;
        public RelayCommand CollapseSideCommand
        {
            get
            {
                return _collapseSideCommand ?? (_collapseSideCommand = new RelayCommand(CollapseSide));
            }
        }
        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                // Runs RefreshPage, which resets the filter to All. The after-save refresh keeps
                // the active filter instead.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPage));
            }
        }

        private RelayCommand _allCraftsFilterCommand;
        public RelayCommand AllCraftsFilterCommand
        {
            get
            {
                return _allCraftsFilterCommand ?? (_allCraftsFilterCommand = new RelayCommand(AllCraftsFilter));
            }
        }

        private RelayCommand _vesselCraftsFilterCommand;
        public RelayCommand VesselCraftsFilterCommand
        {
            get
            {
                return _vesselCraftsFilterCommand ?? (_vesselCraftsFilterCommand = new RelayCommand(VesselCraftsFilter));
            }
        }

        private RelayCommand _workshopCraftsFilterCommand;
        public RelayCommand WorkshopCraftsFilterCommand
        {
            get
            {
                return _workshopCraftsFilterCommand ?? (_workshopCraftsFilterCommand = new RelayCommand(WorkshopCraftsFilter));
            }
        }

        private RelayCommand _unassignedCraftsFilterCommand;
        public RelayCommand UnassignedCraftsFilterCommand
        {
            get
            {
                return _unassignedCraftsFilterCommand ?? (_unassignedCraftsFilterCommand = new RelayCommand(UnassignedCraftsFilter));
            }
        }
        #endregion

        #region Constructor
        public CraftMovementStartViewModel()
          : base("Daughter Craft Movements", "Daughter Craft Movements", new ResourceIcon("DaughterCraftGeometry"))
        {
            // Starts expanded, so the first CollapseSide hides the panel.
            IsCollapseVisible = true;
        }
        #endregion

        #region BaseViewModel Overiden Methods
        /// <summary>
        /// Loads the list, then selects the All filter. On the first call all flags are false, so
        /// AllCraftsFilter sets All and refills the list. When All is already active it does
        /// nothing, leaving the freshly loaded full list and its first selection as they are.
        /// Commands are re-evaluated last, once DaughterVessels and its selection exist.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            await RefreshDaughterVessels();
            AllCraftsFilter();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Only these two commands have CanExecute predicates. The null checks skip commands the
        /// view has not read yet, since they are created lazily.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_mapUnassignedCraftsCommand != null) _mapUnassignedCraftsCommand.RaiseCanExecuteChanged();
            if (_updateCraftMovementCommand != null) _updateCraftMovementCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Loads vessel dashboard data for the selected craft's assigned vessel from the current
        /// time onward and turns it into VoyageReporting. Only cancellation is caught, and the busy
        /// counter is released in finally either way.
        /// </summary>
        private async Task GetVesselDashboartalteFenDetail(CancellationToken cancelToken)
        {
            VoyageReporting data = null;

            AddIsBusy();

            VesselDashboardRequest request = new VesselDashboardRequest()
            {
                VesselId = _assignedToId,
                FromDate = DateTime.Now
            };

            try
            {
                // Unassigned crafts can have a blank AssignedToId. In that case no call is made
                // and data stays null.
                if (!string.IsNullOrWhiteSpace(_assignedToId))
                {
                    data = await VMService.DataService.SSMarineAPI.GetVesselDashboartalteFenDetail(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled call changes nothing. Otherwise the voyage details are replaced, and a
            // skipped call or an empty result clears them, so no other craft's data is shown.
            if (cancelToken.IsCancellationRequested)
            {
                return;
            }

            // Cleared here so the previous craft's extra details never appear beside new voyage
            // data. GetVoyageDashboardExtraInfoDetails sets it again later.
            VoyageDashboardExtraDetails = null;
            if (data != null)
            {
                VoyageReporting = new VoyageReportingViewModel(data, this.NavigationContext, request.VesselId);
            }
            else
            {
                VoyageReporting = null;
            }
        }

        /// <summary>
        /// Builds a one-element request from VoyageReporting, or an empty list when VoyageReporting
        /// is null. It calls the voyage core API only when that element has a non-blank vesId. With
        /// no call, a cancelled call or an empty response, nothing changes, so
        /// VoyageDashboardExtraDetails stays null from the earlier step.
        /// </summary>
        private async Task GetVoyageDashboardExtraInfoDetails(CancellationToken cancelToken)
        {
            List<VoyageDashboardDetailRequest> request = new List<VoyageDashboardDetailRequest>();
            if (VoyageReporting != null)
            {
                VoyageDashboardDetailRequest req = new VoyageDashboardDetailRequest()
                {
                    vesId = VoyageReporting.VES_ID,
                    posId = VoyageReporting.POS_ID,
                    plaId = VoyageReporting.PLA_ID,
                    fromDate = VoyageReporting.FromDate
                };
                request.Add(req);
            }

            List<VoyageDashboardDetailResponse> response = null;

            AddIsBusy();
            try
            {
                if (request.Any(x => !string.IsNullOrWhiteSpace(x.vesId)))
                {
                    response = await VMService.DataService.VoyageCoreAPI.GetVoyageDashboardExtraInfoDetails
                        (request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any() && !cancelToken.IsCancellationRequested)
            {

                foreach (VoyageDashboardDetailResponse item in response)
                {
                    // Each response entry is matched on vesId against the current VoyageReporting.
                    // If several entries match, the last one wins; with no match the property
                    // stays null.
                    if (item.vesId == VoyageReporting.VES_ID)
                    {
                        VoyageDashboardExtraDetails = new VoyageDashboardDetailResponseViewModel(item, NavigationContext, false);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the voyage loads, this takes no token, so a newer selection does not stop it.
        /// VesselId is set before the await, so the refresh uses the craft id current at call time.
        /// </summary>
        private async Task GetVesselHeaderDetailAsync()
        {
            // Built with the base ID on the first selection and reused for later ones.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _craftId;

            // As in the other loads, the busy pair is closed in a finally block.
            AddIsBusy();
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Runs in two stages: the header and vessel dashboard loads in parallel, then the extra
        /// voyage details.
        /// </summary>
        private async Task GetVesselHeaderAndCurrentLocationDetailsAsync()
        {
            // A new selection cancels the detail loads of the previous one.
            if (_detailsCancellation != null)
            {
                _detailsCancellation.Cancel();
            }
            _detailsCancellation = CancellationTokenSource.CreateLinkedTokenSource(GetCurrentCancellationToken());
            CancellationToken token = _detailsCancellation.Token;

            // Both loads start before either is awaited. The header load ignores the token, so
            // WhenAll still waits for it after a cancellation.
            await Task.WhenAll(new Task[]
            {
                 GetVesselHeaderDetailAsync(),
                 GetVesselDashboartalteFenDetail(token),
            });

            // This runs after the parallel step because its request is built from VoyageReporting.
            // It is skipped when a newer selection or a refresh cancelled this one.
            if (token.IsCancellationRequested)
            {
                return;
            }
            await GetVoyageDashboardExtraInfoDetails(token);
        }

        /// <summary>
        /// Starts the detail loads without awaiting them, so the selection handler returns at once
        /// while the loads continue.
        /// </summary>
        private void GetVesselHeaderAndCurrentLocationDetails()
        {
            Task item = GetVesselHeaderAndCurrentLocationDetailsAsync();
        }


        /// <summary>
        /// A null selection is ignored, so the ids and details stay those of the last non-null
        /// selection.
        /// </summary>
        private void OnSelectedDaughterCraftChange(DaughterCraftDetailsResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                // The ids are stored before the loads start because both load paths read these
                // fields before their first await.
                _craftId = selectedItem.CraftId;
                _assignedToId = selectedItem.AssignedToId;
                GetVesselHeaderAndCurrentLocationDetails();

                DaughterCraftMovementRequest request1 = new DaughterCraftMovementRequest()
                {

                    CraftId = _craftId

                };

                // A fresh history collection per selection, so rows of the previous craft are not
                // mixed with the new ones.
                CraftMovementHistoryList = new DaughterCraftMovementDetailsCollectionViewModel(NavigationContext);
                CraftMovementHistoryList.RefreshCollection(request1);

                // Re-evaluates UpdateCraftMovementCommand, whose CanExecute reads the new
                // selection's AssignmentType.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Reapplies whichever filter is active after a reload. It skips the guard the filter
        /// commands use, because that guard would ignore the filter already selected. For example,
        /// with Workshop active the reload shows every craft, and this narrows the list back to
        /// "Workshop" crafts and selects the first. With no flag set, nothing happens.
        /// </summary>
        private void SetFilterAfterSave()
        {
            if (_isAllCraftsFilterSelected)
            {
                if (_allDaughterVessels != null && _allDaughterVessels.Any() && DaughterVessels != null)
                {
                    DaughterVessels.Clear();
                    DaughterVessels.AddRange(_allDaughterVessels);
                    DaughterVessels.SelectedItem = DaughterVessels.FirstOrDefault();
                }
            }
            else if (_isVesselCraftsFilterSelected)
            {
                if (_allDaughterVessels != null && _allDaughterVessels.Any())
                {
                    DaughterVessels.Clear();
                    DaughterVessels.AddRange(_allDaughterVessels.Where(x => x.AssignmentType == "Vessel"));
                    DaughterVessels.SelectedItem = DaughterVessels.FirstOrDefault();
                }
            }
            else if (_isWorkshopCraftsFilterSelected)
            {
                if (_allDaughterVessels != null && _allDaughterVessels.Any())
                {
                    DaughterVessels.Clear();
                    DaughterVessels.AddRange(_allDaughterVessels.Where(x => x.AssignmentType == "Workshop"));
                    DaughterVessels.SelectedItem = DaughterVessels.FirstOrDefault();
                }
            }
            else if (_isUnassignedCraftsFilterSelected)
            {
                if (_allDaughterVessels != null && _allDaughterVessels.Any())
                {
                    DaughterVessels.Clear();
                    DaughterVessels.AddRange(_allDaughterVessels.Where(x => x.AssignmentType == "Unassigned"));
                    DaughterVessels.SelectedItem = DaughterVessels.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Choosing the filter that is already active does nothing, so repeated clicks do not
        /// rebuild the list or reset the selection.
        /// </summary>
        private void AllCraftsFilter()
        {
            if (!_isAllCraftsFilterSelected)
            {
                _isAllCraftsFilterSelected = true;
                _isVesselCraftsFilterSelected = false;
                _isWorkshopCraftsFilterSelected = false;
                _isUnassignedCraftsFilterSelected = false;

                // The backing fields are written first and all four notifications raised
                // afterwards, so any binding that reacts sees exactly one flag true.
                RaiseFilterPropertyChange();

                // When nothing has loaded or DaughterVessels is null, only the flags change, and
                // the next load fills the list.
                if (_allDaughterVessels != null && _allDaughterVessels.Any() && DaughterVessels != null)
                {
                    DaughterVessels.Clear();
                    DaughterVessels.AddRange(_allDaughterVessels);
                    // Selects the first matching craft, or null when no craft matches.
                    DaughterVessels.SelectedItem = DaughterVessels.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Keeps crafts whose AssignmentType equals "Vessel" exactly, case included.
        /// </summary>
        private void VesselCraftsFilter()
        {
            if (!_isVesselCraftsFilterSelected)
            {
                _isAllCraftsFilterSelected = false;
                _isVesselCraftsFilterSelected = true;
                _isWorkshopCraftsFilterSelected = false;
                _isUnassignedCraftsFilterSelected = false;

                RaiseFilterPropertyChange();

                if (_allDaughterVessels != null && _allDaughterVessels.Any() && DaughterVessels != null)
                {
                    DaughterVessels.Clear();
                    DaughterVessels.AddRange(_allDaughterVessels.Where(x => x.AssignmentType == "Vessel"));
                    DaughterVessels.SelectedItem = DaughterVessels.FirstOrDefault();
                }
            }
        }

        private void WorkshopCraftsFilter()
        {
            if (!_isWorkshopCraftsFilterSelected)
            {
                _isAllCraftsFilterSelected = false;
                _isVesselCraftsFilterSelected = false;
                _isWorkshopCraftsFilterSelected = true;
                _isUnassignedCraftsFilterSelected = false;

                RaiseFilterPropertyChange();

                if (_allDaughterVessels != null && _allDaughterVessels.Any() && DaughterVessels != null)
                {
                    DaughterVessels.Clear();
                    DaughterVessels.AddRange(_allDaughterVessels.Where(x => x.AssignmentType == "Workshop"));
                    DaughterVessels.SelectedItem = DaughterVessels.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Unassigned crafts can be shown and selected, but UpdateCraftMovementCommand stays
        /// disabled for them.
        /// </summary>
        private void UnassignedCraftsFilter()
        {
            if (!_isUnassignedCraftsFilterSelected)
            {
                _isAllCraftsFilterSelected = false;
                _isVesselCraftsFilterSelected = false;
                _isWorkshopCraftsFilterSelected = false;
                _isUnassignedCraftsFilterSelected = true;

                RaiseFilterPropertyChange();

                if (_allDaughterVessels != null && _allDaughterVessels.Any() && DaughterVessels != null)
                {
                    DaughterVessels.Clear();
                    DaughterVessels.AddRange(_allDaughterVessels.Where(x => x.AssignmentType == "Unassigned"));
                    DaughterVessels.SelectedItem = DaughterVessels.FirstOrDefault();
                }
            }
        }

        private void RaiseFilterPropertyChange()
        {
            RaisePropertyChanged(() => IsAllCraftsFilterSelected);
            RaisePropertyChanged(() => IsVesselCraftsFilterSelected);
            RaisePropertyChanged(() => IsWorkshopCraftsFilterSelected);
            RaisePropertyChanged(() => IsUnassignedCraftsFilterSelected);
        }

        /// <summary>
        /// The reload is not awaited. Its synchronous part sets DaughterVessels to null before
        /// AllCraftsFilter runs. Unless the data call finishes synchronously, AllCraftsFilter
        /// therefore only switches the flags to All, and the full list comes from the load itself.
        /// </summary>
        private void RefreshPage()
        {
            Task item = RefreshDaughterVessels();

            AllCraftsFilter();
        }

        private async Task RefreshDaughterVessels()
        {
            // A refresh first drops the current cancellation token, so work started under it is
            // cancelled before the new load begins. The detail loads in
            // GetVesselHeaderAndCurrentLocationDetailsAsync take a token linked to the current
            // one, so they are cancelled together with the list load that started them.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            await GetAllDaughterCraftList(token);
        }

        /// <summary>
        /// Drops the old list before the call, so the view does not show stale crafts while
        /// loading.
        /// </summary>
        private async Task GetAllDaughterCraftList(CancellationToken token)
        {

            if (DaughterVessels != null)
            {
                DaughterVessels.Clear();
                DaughterVessels = null;
            }
            List<DaughterCraftDetailsResponse> response = null;

            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSMarineDaughterCraftAPI.GetAllDaughterCraftList(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // On success, the collection is built with its selection hook, the first craft is
            // selected, the filter copy is made and the counts are set, in that order, since the
            // counts read the copy.
            if (response != null && response.Any())
            {

                DaughterVessels = new SpecialisedObservableCollection<DaughterCraftDetailsResponseViewModel>
             (NavigationContext, response.Select(x => new DaughterCraftDetailsResponseViewModel(x, NavigationContext, false)))
                {
                    OnSelectedItemChanged = new Action<DaughterCraftDetailsResponseViewModel>(
                        OnSelectedDaughterCraftChange)
                };

                DaughterVessels.SelectedItem = DaughterVessels.FirstOrDefault();
                AddAllDaughterVesselsForFilter();
                SetFilterCounts();

            } else
            {
                // A cancelled call or an empty result leaves an empty collection rather than null.
                // In this branch _allDaughterVessels and the counts keep their previous values.
                DaughterVessels = new SpecialisedObservableCollection<DaughterCraftDetailsResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Copies references, so both collections share the same item objects. It is called right
        /// after a load, while DaughterVessels still holds every craft.
        /// </summary>
        private void AddAllDaughterVesselsForFilter()
        {
            _allDaughterVessels = new SpecialisedObservableCollection<DaughterCraftDetailsResponseViewModel>(NavigationContext);
            if (DaughterVessels != null && DaughterVessels.Any())
            {
                foreach (DaughterCraftDetailsResponseViewModel item in DaughterVessels)
                {
                    _allDaughterVessels.Add(item);
                }
            }
        }

        private void SetFilterCounts()
        {
            if (_allDaughterVessels != null && _allDaughterVessels.Any())
            {
                AllCraftsCount = _allDaughterVessels.Count();
                VesselCraftsCount = _allDaughterVessels.Where(x => x.AssignmentType == "Vessel").Count();
                WorkshopCraftsCount = _allDaughterVessels.Where(x => x.AssignmentType == "Workshop").Count();
                UnassignedCraftsCount = _allDaughterVessels.Where(x => x.AssignmentType == "Unassigned").Count();
            }
        }

        /// <summary>
        /// Depends only on the permission looked up under the "DaughterCraft" module, not on the
        /// selection.
        /// </summary>
        private bool CanMapUnassignedCrafts()
        {
            EvraTo.DataServices.Shared.Contracts.Common.ControlPermission model = VMService.ModuleService.
              GetSecurityKey("DaughterCraft", "8B2E6586-218F-4B7F-A8DA-AE4ED41FBA7B");

            return model.Permission;
        }

        /// <summary>
        /// Awaits the reload before reapplying the filter, because SetFilterAfterSave needs the new
        /// _allDaughterVessels.
        /// </summary>
        private async Task RefreshListOnSaveAsync()
        {
            await RefreshDaughterVessels();
            SetFilterAfterSave();
        }

        /// <summary>
        /// Passed to the dialogs as OnSaveRefresh. It starts the async reload and returns without
        /// waiting for it.
        /// </summary>
        private void RefreshListOnSave()
        {
            Task item = RefreshListOnSaveAsync();
        }

        /// <summary>
        /// Opens the mapping dialog with no craft id; only the save callback links it back to this
        /// list.
        /// </summary>
        private void MapUnassignedCrafts()
        {
            VesselListParameter parameter = new VesselListParameter()
            {
                OnSaveRefresh = RefreshListOnSave
            };

            VMService.ModuleNavigationService.Vessel.NavigateToMapUnassignedCraftsDialog(NavigationContext, parameter);
        }

        private void CollapseSide()
        {
            IsCollapseVisible = !IsCollapseVisible;
        }

        /// <summary>
        /// For example, with permission, a selected "Workshop" craft enables the command, while an
        /// "Unassigned" craft or no selection disables it.
        /// </summary>
        private bool CanUpdateCraftMovement()
        {
            EvraTo.DataServices.Shared.Contracts.Common.ControlPermission model = VMService.ModuleService.
                GetSecurityKey("DaughterCraft", "1364959A-A565-42A1-8DDC-DD5055029A97");

            bool isPermissible = (model.Permission && DaughterVessels != null && DaughterVessels.SelectedItem != null && DaughterVessels.SelectedItem.AssignmentType != "Unassigned");

            return isPermissible;
        }

        /// <summary>
        /// Passes the selected craft's CraftId as VesselId, or null when nothing is selected.
        /// </summary>
        private void UpdateCraftMovement()
        {
            VesselListParameter parameter = new VesselListParameter()
            {
                OnSaveRefresh = RefreshListOnSave,
                VesselId = DaughterVessels != null && DaughterVessels.SelectedItem != null ? DaughterVessels.SelectedItem.CraftId : null
            };

            VMService.ModuleNavigationService.Vessel.NavigateToUpdateCraftMovementDialog(NavigationContext, parameter);
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Cleans up each child view model and collection before dropping it. It writes the backing
        /// fields directly, so no change notifications are raised during teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_daughterVessels != null)
            {
                _daughterVessels.Cleanup();
                _daughterVessels = null;
            }

            if (_allDaughterVessels != null)
            {
                _allDaughterVessels.Cleanup();
                _allDaughterVessels = null;
            }
            if (_craftMovementHistoryList != null)
            {
                _craftMovementHistoryList.Cleanup();
                _craftMovementHistoryList = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_voyageReporting != null)
            {
                _voyageReporting.Cleanup();
                _voyageReporting = null;
            }
            if (_voyageDashboardExtraDetails != null)
            {
                _voyageDashboardExtraDetails.Cleanup();
                _voyageDashboardExtraDetails = null;
            }


            // Cancels first, so pending voyage loads of the last selection see the cancellation
            // and return before the source is disposed.
            if (_detailsCancellation != null)
            {
                _detailsCancellation.Cancel();
                _detailsCancellation.Dispose();
                _detailsCancellation = null;
            }

            _mapUnassignedCraftsCommand = null;
            _updateCraftMovementCommand = null;

            _allCraftsFilterCommand = null;
            _vesselCraftsFilterCommand = null;
            _workshopCraftsFilterCommand = null;
            _unassignedCraftsFilterCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
