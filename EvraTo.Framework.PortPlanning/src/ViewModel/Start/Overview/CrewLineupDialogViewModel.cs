/*
 * Shows a vessel's crew lineup for a port in a dialog, filtered by three toggles (sign-on,
 * sign-off, both), and changing any toggle clears the other two. Refresh reads the navigation
 * parameter dictionary, builds the header once, and creates the lineup loader and the bound list
 * once. It then builds a request from the vessel, port and PosId values with a whole-day date
 * window and asks the loader to reload. When loading completes, a callback copies the items into a
 * snapshot and applies the current toggle. Later toggle changes refilter that snapshot without
 * reloading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PortPlanning.ViewModel.Data;

namespace EvraTo.Framework.PortPlanning.ViewModel.Start.Overview
{
    public class CrewLineupDialogViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Snapshot of the items from the last completed load. Toggle changes filter this list
        /// instead of loading again.
        /// </summary>
        private List<PortCrewLineupDetailViewModel> _bothCrewLineups;

        private string _parentId;
        private string _vesselId;
        private string _portId;
        private string _posId;
        private DateTime? _startDate;
        private DateTime? _endDate;
        private string _activityId;
        private string _portFullName;
        private string _activityName;
        private string _countryName;
        private string _countryId;
        private bool? _hasPortAgent;

        /// <summary>
        /// Loader for the lineup, created on the first refresh. Its completion callback rebuilds
        /// the snapshot.
        /// </summary>
        private PortCrewLineupCollectionViewModel _crewLineup;

        /// <summary>
        /// The list the dialog binds to. It is emptied and refilled on each filter change.
        /// </summary>
        private SpecialisedObservableCollection<PortCrewLineupDetailViewModel> _crewLineupList;

        private bool _isSignOn;
        private bool _isSignOff;
        private bool _isBoth;

        private PortDialogHeaderDetails _headerDetails;

        private RelayCommand _navigateVesselCommand;

        #endregion

        #region Properties

        public SpecialisedObservableCollection<PortCrewLineupDetailViewModel> CrewLineupList
        {
            get => _crewLineupList;
            set => Set(() => CrewLineupList, ref _crewLineupList, value);
        }

        public bool IsSignOn
        {
            get => _isSignOn;
            set
            {
                // Set returns true only on a real change, so assigning the current value again
                // leaves the other flags and the list alone.
                if (Set(() => IsSignOn, ref _isSignOn, value))
                    OnIsSignOnChanged();
            }
        }

        public bool IsSignOff
        {
            get => _isSignOff;
            set
            {
                if (Set(() => IsSignOff, ref _isSignOff, value))
                    OnIsSignOffChanged();
            }
        }

        public bool IsBoth
        {
            get => _isBoth;
            set
            {
                if (Set(() => IsBoth, ref _isBoth, value))
                    OnIsBothChanged();
            }
        }

        public PortDialogHeaderDetails HeaderDetails
        {
            get => _headerDetails;
            set => Set(() => HeaderDetails, ref _headerDetails, value);
        }

        public RelayCommand NavigateVesselCommand =>
            _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));

        #endregion

        #region Constructors

        public CrewLineupDialogViewModel() : base("Crew Lineup", "Crew Lineup", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Parameters must be read before the header and request use them, and the bound list must
        /// exist before RefreshList, because the completion callback skips filling when the list is
        /// null.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            InitialiseHeaderDetails();
            GetHeaders();
            InitialiseCrewLineup();
            InitialiseCrewLineupList();
            RefreshList();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Turning Sign-off either on or off clears the other two flags. Switching it off therefore
        /// leaves all three false, and AddCrewLineup resets the list without adding anything.
        /// </summary>
        private void OnIsSignOffChanged()
        {
            _isBoth = false;
            _isSignOn = false;

            RaisePropertyChanged(() => IsBoth);
            RaisePropertyChanged(() => IsSignOn);

            AddCrewLineup();
        }

        private void OnIsSignOnChanged()
        {
            _isBoth = false;
            _isSignOff = false;

            RaisePropertyChanged(() => IsBoth);
            RaisePropertyChanged(() => IsSignOff);

            AddCrewLineup();
        }

        private void OnIsBothChanged()
        {
            _isSignOff = false;
            _isSignOn = false;

            RaisePropertyChanged(() => IsSignOff);
            RaisePropertyChanged(() => IsSignOn);

            AddCrewLineup();
        }

        /// <summary>
        /// Created on the first refresh, with the completion callback wired in before any load
        /// starts.
        /// </summary>
        private void InitialiseCrewLineup()
        {
            if (_crewLineup is null)
                _crewLineup = new PortCrewLineupCollectionViewModel(NavigationContext)
                {
                    OnRefreshComplete = OnRefreshComplete
                };
        }

        /// <summary>
        /// The snapshot is rebuilt before filtering, so the filter sees the newly loaded items.
        /// </summary>
        private void OnRefreshComplete()
        {
            InitialiseBothCrewLineup();
            AddCrewLineup();
        }

        /// <summary>
        /// A fresh list per load drops earlier items. A null or empty loader leaves the snapshot
        /// empty.
        /// </summary>
        private void InitialiseBothCrewLineup()
        {
            _bothCrewLineups = new List<PortCrewLineupDetailViewModel>();

            if (_crewLineup is not null && _crewLineup.Any())
                _bothCrewLineups.AddRange(_crewLineup.ToList());
        }

        private void AddCrewLineup()
        {
            // With no loaded items or no bound list, the displayed list is not cleared and keeps
            // what it had.
            if (_bothCrewLineups is not null && _bothCrewLineups.Any() && _crewLineupList is not null)
            {
                _crewLineupList.Reset();

                // Both is checked first and shows every item. Sign-off keeps items whose
                // IsSignOnCrew is false, and Sign-on keeps those where it is true.
                if (_isBoth)
                    CrewLineupList.AddRange(_bothCrewLineups.ToList());
                else if (_isSignOff)
                    CrewLineupList.AddRange(
                        _bothCrewLineups.Where(crew => crew.IsSignOnCrew is false).ToList());
                else if (_isSignOn)
                    CrewLineupList.AddRange(
                        _bothCrewLineups.Where(crew => crew.IsSignOnCrew is true).ToList());
            }
        }

        private void InitialiseCrewLineupList()
        {
            if (_crewLineupList is null)
                CrewLineupList = new SpecialisedObservableCollection<PortCrewLineupDetailViewModel>(NavigationContext);
        }

        public void RefreshList()
        {
            // Each refresh builds a new request from the current fields, so dates read by the
            // latest ExtractParameters take effect.
            _crewLineup?.SetParameters(GetRequest());
            _crewLineup?.Refresh();
        }
        
        /// <summary>
        /// Dates are cut to midnight, so the window runs whole days from the start date through
        /// the end of the end date.
        /// </summary>
        private PortCrewLineupRequest GetRequest() =>
            new()
            {
                EndDate = GetToDate(),
                StartDate = GetFromDate(),
                VesselId = _vesselId,
                PosId = _posId,
                PortId = _portId
            };

        /// <summary>
        /// Example: with no end date and a start at 14:00 on some day, the from date is that day at
        /// 00:00 and the to date is the next day at 00:00, a one-day window. With an end date at
        /// 09:15, the to date is 00:00 of the day after it.
        /// </summary>
        private DateTime GetToDate() =>
            _endDate.HasValue ? ConvertToEndOfDay(_endDate.Value) : ConvertToEndOfDay(GetFromDate());

        /// <summary>
        /// Moves to 00:00 of the following day. AddDays throws ArgumentOutOfRangeException if that
        /// would pass DateTime.MaxValue.
        /// </summary>
        private DateTime ConvertToEndOfDay(DateTime date) =>
            date.Date.AddDays(1);
        
        /// <summary>
        /// Without a start date, today's local date from DateTime.Now is used. Any time of day on
        /// the start date is dropped.
        /// </summary>
        private DateTime GetFromDate() =>
            _startDate.HasValue ? _startDate.Value.Date : DateTime.Now.Date;

        private void NavigateVessel()
        {
            // A blank or missing vessel id makes the command do nothing.
            if (!string.IsNullOrWhiteSpace(_vesselId))
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
        }

        private void InitialiseHeaderDetails()
        {
            // The header is created only on the first refresh, with the values read just before by
            // ExtractParameters.
            if (_headerDetails is null)
                HeaderDetails = new PortDialogHeaderDetails(NavigationContext)
                {
                    ActivityId = _activityId,
                    ActivityName = _activityName,
                    CountryId = _countryId,
                    CountryName = _countryName,
                    HasPortAgent = _hasPortAgent,
                    PortFullName = _portFullName,
                    VesselId = _vesselId,
                    PortId = _portId,
                    PosId = _posId
                };
        }

        private void GetHeaders()
        {
            // Asks the header to fetch the vessel details for the ids it was given.
            if (_headerDetails is not null) HeaderDetails.GetVesselDetails();
        }

        /// <summary>
        /// Only a Dictionary&lt;string, object&gt; is read, and every key must be present, or the
        /// indexer throws. A null date value stays null.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            // Any other parameter type is ignored, leaving the fields as they were.
            if (parameter is Dictionary<string, object>)
            {
                var dictionary = parameter as Dictionary<string, object>;

                if (dictionary is not null)
                {
                    _vesselId = Convert.ToString(dictionary["VesselId"]);
                    _parentId = Convert.ToString(dictionary["ParentId"]);
                    _portId = Convert.ToString(dictionary["PortId"]);
                    _posId = Convert.ToString(dictionary["PosId"]);
                    _startDate = dictionary["StartDate"] is null ? null : Convert.ToDateTime(dictionary["StartDate"]);
                    _endDate = dictionary["EndDate"] is null ? null : Convert.ToDateTime(dictionary["EndDate"]);
                    _countryId = Convert.ToString(dictionary["CountryId"]);
                    _countryName = Convert.ToString(dictionary["CountryName"]);
                    _activityId = Convert.ToString(dictionary["ActivityId"]);
                    _activityName = Convert.ToString(dictionary["ActivityName"]);
                    _portFullName = Convert.ToString(dictionary["PortName"]);
                    // Convert.ToBoolean turns a null value into false.
                    _hasPortAgent = Convert.ToBoolean(dictionary["HasPortAgent"]);
                    // Written through the fields, so the handlers don't run before data exists;
                    // the completion callback applies the filter. IsSignOff true gives Sign-off on
                    // and Sign-on off, while false or null gives the reverse. IsBoth is left
                    // unchanged.
                    _isSignOff = Convert.ToBoolean(dictionary["IsSignOff"]);
                    _isSignOn = !_isSignOff;

                    RaisePropertyChanged(() => IsSignOff);
                    RaisePropertyChanged(() => IsSignOn);
                }
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Releases the loader, the bound list and each snapshot item, then nulls the fields. Later
        /// RefreshList and AddCrewLineup calls then find nothing to act on.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewLineup is not null)
            {
                _crewLineup.Cleanup();
                _crewLineup = null;
            }

            if (_crewLineupList is not null)
            {
                _crewLineupList.Cleanup();
                _crewLineupList = null;
            }

            if (_bothCrewLineups is not null)
            {
                if (_bothCrewLineups.Any())
                    _bothCrewLineups.ForEach(crew => crew.Cleanup());

                _bothCrewLineups = null;
            }

            _navigateVesselCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
