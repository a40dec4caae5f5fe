/*
 * Loads the crew of one lineup for a vessel and shows either its on-signers or its off-signers,
 * alongside the vessel and port header details. RefreshAsync reads the vessel, parent and lineup
 * ids from a PortPlanningStartParameter and makes sure the bound collection exists. It then runs
 * the crew fetch and the vessel header refresh in parallel, and finally sets the title. The full
 * fetch result is kept in _allCrew, and CrewList is rebuilt from it as a filtered projection. That
 * rebuild happens when the fetch completes and again whenever IsOnSignersSelected changes, so
 * toggling the filter never calls the service again.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.CrewLineup
{
    public class LineupCrewListViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        #region Declaration
        private string _vesselId;
        private string _parentId;
        private string _lnpId;
        /// <summary>
        /// Unfiltered result of the last successful fetch; CrewList only ever holds a filtered,
        /// wrapped subset of these entries.
        /// </summary>
        private List<CompletedCrewLineupDetail> _allCrew;
        private PortPlanningHeaderDetails _portHeader;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Starts true, so the first fill after a refresh shows on-signers until the user switches.
        /// </summary>
        bool _isOnSignersSelected = true;
        private SpecialisedObservableCollection<CompletedCrewLineupDetailViewModel> _crewList;
        private string _lineupName;
        private RelayCommand _navigateVesselCommand;
        #endregion

        #region Details to bind in MarineVesselDetailControl

        public PortPlanningHeaderDetails PortHeader
        {
            get { return _portHeader; }
            set { Set(() => PortHeader, ref _portHeader, value); }
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        #endregion

        #region Crew List Properties

        public SpecialisedObservableCollection<CompletedCrewLineupDetailViewModel> CrewList
        {
            get { return _crewList; }
            set
            {
                Set(() => CrewList, ref _crewList, value);
            }
        }
        public bool IsOnSignersSelected
        {
            get { return _isOnSignersSelected; }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // value again does not rebuild the list.
                if (Set(() => IsOnSignersSelected, ref _isOnSignersSelected, value))
                {
                    OnIsOnSignersSelectedChanged();
                }
            }
        }
        public string LineupName
        {
            get
            {
                return _lineupName;
            }
            set
            {
                Set(() => LineupName, ref _lineupName, value);
            }
        }

        public RelayCommand NavigateVesselCommand
        {
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        #endregion
        public LineupCrewListViewModel() : base("Crew Lineup", "Crew Lineup Dialog", null)
        {
            // Design-time sample data only: one crew row and a lineup name so the designer has
            // something to render.
            if (IsInDesignMode)
            {
                INavigationContext designContext = Common.Services.Default.NavigationContext.DesignContext();
                CrewList = new SpecialisedObservableCollection<CompletedCrewLineupDetailViewModel>(designContext);
                LineupName = "Change Marine lineup";
                CrewList.Add(new CompletedCrewLineupDetailViewModel(new CompletedCrewLineupDetail() { CrewName = "Alex Sample", DepartmentName = "Information Technology", LnpName = LineupName, NationalityShortCode = "IND", PCN = "PI-295", RankName = "Developer", SignOffDate = DateTime.Now.AddMonths(3), SignOnDate = DateTime.Now, RankShortCode = "DEV" }, designContext));
            }
        }
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            // Must run before the fetch, because SetCrewList only fills an existing _crewList and
            // silently skips when it is null.
            InitialiseCrewList();
            ReleaseCurrentCancelationToken();
            // Only the crew fetch receives this token; the vessel header refresh runs without it.
            var cancelToken = CreateCurrentCancelationToken();
            await Task.WhenAll(
                    GetCrewListByLnpIdAsync(cancelToken),
                    GetVesselHeaderDetail(_vesselId)
                );
            // Runs after both tasks so that _allCrew holds the fetched crew before the name is
            // taken from it.
            SetTitle();
        }
        #region Private Methods
        private void ExtractParameters(object parameter)
        {
            if (parameter is PortPlanningStartParameter)
            {
                var parameterDictionary = parameter as PortPlanningStartParameter;
                if (parameterDictionary != null)
                {
                    _vesselId = parameterDictionary.VesselId;
                    _parentId = parameterDictionary.ParentId;
                    _lnpId = parameterDictionary.LnpId;
                    PortHeader = parameterDictionary.PortHeaderDetails;
                }
            }
        }

        private void SetTitle()
        {
            // Takes the lineup name of the first entry with a non-blank LnpName. For names "", " "
            // and "Lineup A", LineupName becomes "Lineup A"; with no such entry it becomes null
            // and Title keeps its previous value.
            LineupName = _allCrew != null && _allCrew.Any(c => !string.IsNullOrWhiteSpace(c.LnpName)) ? _allCrew.FirstOrDefault(c => !string.IsNullOrWhiteSpace(c.LnpName)).LnpName : null;
            if (!string.IsNullOrWhiteSpace(_lineupName))
            {
                Title = LineupName;
            }
        }

        /// <summary>
        /// Holds the busy indicator only around the service call. A cancellation is swallowed, and
        /// SetCrewList still runs. The list then shows whatever _allCrew already held, which is the
        /// previous fetch's data if the request was cancelled or could not be built.
        /// </summary>
        private async Task GetCrewListByLnpIdAsync(System.Threading.CancellationToken cancelToken)
        {
            AddIsBusy();
            var request = GetRequest();
            try
            {
                if (request != null)
                {
                    _allCrew = await VMService.DataService.PortPlanningService.GetCrewListByLnpId(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            SetCrewList();
        }

        private CompletedCrewLineupRequest GetRequest()
        {
            // Both the vessel id and the lineup id are required; if either is blank no request is
            // made and _allCrew is left untouched.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_lnpId))
            {
                return new CompletedCrewLineupRequest
                {
                    LnpId = _lnpId,
                    VesselId = _vesselId
                };
            }
            return null;
        }

        private void InitialiseCrewList()
        {
            if (_crewList == null)
            {
                CrewList = new SpecialisedObservableCollection<CompletedCrewLineupDetailViewModel>(NavigationContext);
            }
        }

        private void CleanupCrewList()
        {
            if (_crewList != null)
            {
                // Item view models are cleaned up before being removed, so rows dropped by a
                // filter change or refetch release their resources.
                _crewList.CleanupItems();
                _crewList.Clear();
            }
        }
        private void SetCrewList()
        {
            CleanupCrewList();
            if (_allCrew != null && _allCrew.Any() && _crewList != null)
            {
                // For example, with five crew of whom three have IsOnSigner true and the filter
                // set to true, three rows are added, each carrying the current vessel id.
                _crewList.AddRange(_allCrew.Where(c => c.IsOnSigner == _isOnSignersSelected).Select(c => new CompletedCrewLineupDetailViewModel(c, NavigationContext, false) { VesselId = _vesselId }));
            }
        }

        private void OnIsOnSignersSelectedChanged()
        {
            SetCrewList();
        }

        /// <summary>
        /// The header view model is created once and reused across refreshes; only its vessel id is
        /// updated before each reload.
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
        }
        private void NavigateVessel()
        {
            // Navigation happens only when the header has loaded a vessel with a non-blank name
            // and id.
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.VesselDetail.Id);
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Fields are nulled after cleanup, so a later RefreshAsync recreates CrewList in
        /// InitialiseCrewList and the header in GetVesselHeaderDetail.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewList != null)
            {
                _crewList.Cleanup();
                _crewList = null;
            }
            if (_allCrew != null)
            {
                _allCrew.Clear();
                _allCrew = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            _navigateVesselCommand = null;
            base.Cleanup();

        }
        #endregion
    }
}
