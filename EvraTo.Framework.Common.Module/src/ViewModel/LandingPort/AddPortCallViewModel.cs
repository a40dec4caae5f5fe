/*
 * Drives the screen for adding a port call to a vessel's port plan, or for picking an existing one
 * that matches. RefreshAsync reads the navigation parameter and builds the port lookup and the
 * shared PortCallLocationDetailViewModel that holds the entity being edited. It then loads the
 * vessel header, activity types and trade list in parallel, and those loads write defaults into
 * the shared object. When the port or arrival date changes, GetSimilarActivities asks the service
 * for existing calls that match. Saving either uses the chosen match or stores a new call, then
 * fetches the matching planning report, hands it to OnPortCallSelected and closes. Each server
 * call releases the previous cancellation token before creating a new one.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.VoyageReporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LandingPort
{
    public partial class AddPortCallViewModel : BaseNavigationViewModel
    {
        #region public properties

        /// <summary>
        /// Copied from the navigation parameter in ExtractNavigationParameters; GetPortsAsync calls
        /// it with the first planning report it gets back, just before closing the view.
        /// </summary>
        public Action<PortPlanningReport> OnPortCallSelected;

        #endregion

        #region Private Properties

        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// Trade types for the vessel, filled by GetTradeListAsync; the first entry's Description
        /// becomes the default PosTrade.
        /// </summary>
        private List<Lookup> _tradeList;
        /// <summary>
        /// Navigation start date, used as the initial PosDate1 of a newly created shared object.
        /// </summary>
        private DateTime? _fromDate;
        /// <summary>
        /// Set when GetSimilarActivities finds matches and cleared at the start of every search;
        /// SavePortCall shows it as an alert when matches exist but none is selected.
        /// </summary>
        private string _matchedActivityNote;

        #endregion

        #region Public Properties 

        public string MatchedActivityNote
        {
            get { return _matchedActivityNote; }
            set { Set(() => MatchedActivityNote, ref _matchedActivityNote, value); }
        }

        /// <summary>
        /// Null until a search returns at least one match, and reset to null before each new
        /// search; SavePortCall and SaveAsync branch on this null/non-empty state.
        /// </summary>
        private SpecialisedObservableCollection<PortCallLocationDetail> _similarPortCallList;

        public SpecialisedObservableCollection<PortCallLocationDetail> SimilarPortCallList
        {
            get { return _similarPortCallList; }
            set { Set(() => SimilarPortCallList, ref _similarPortCallList, value); }
        }

        /// <summary>
        /// When set, saving skips creating a record and loads the plan for this existing activity;
        /// every new search clears it.
        /// </summary>
        private PortCallLocationDetail _selectedActivity;

        public PortCallLocationDetail SelectedActivity
        {
            get { return _selectedActivity; }
            set { Set(() => SelectedActivity, ref _selectedActivity, value); }
        }

        private VesselPreviewViewModel _vesselHeaderDetail;

        public VesselPreviewViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Created once per view model; its Entity is what the existence check and the save send to
        /// the service, and its IsDirty flag gates the Save command.
        /// </summary>
        private PortCallLocationDetailViewModel _sharedObject;

        public PortCallLocationDetailViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        /// <summary>
        /// Replaced by the PortCallLocTypeSelectedItem setter when the location type changes while
        /// it holds entries.
        /// </summary>
        private PortLookupControlViewModel _portLookup;

        public PortLookupControlViewModel PortLookup
        {
            get { return _portLookup; }
            set { Set(() => PortLookup, ref _portLookup, value); }
        }

        /// <summary>
        /// Only the activity types whose Type is "Port", as filtered in GetActivityTypeList.
        /// </summary>
        private List<PosActivityType> _activityTypeList;

        public List<PosActivityType> ActivityTypeList
        {
            get { return _activityTypeList; }
            set { Set(() => ActivityTypeList, ref _activityTypeList, value); }
        }

        /// <summary>
        /// Read-only bound exposed through MinDate; it has no setter and raises no change
        /// notification.
        /// </summary>
        private readonly DateTime _minDate = new DateTime(1753, 1, 1);

        public DateTime MinDate
        {
            get { return _minDate; }
        }

        /// <summary>
        /// Location-type choices, the activity types whose Type is "Type"; RefreshAsync replaces it
        /// with an empty list that GetActivityTypeList then fills.
        /// </summary>
        private SpecialisedObservableCollection<PosActivityType> _portCallLocTypeList;

        public SpecialisedObservableCollection<PosActivityType> PortCallLocTypeList
        {
            get { return _portCallLocTypeList; }
            set { Set(() => PortCallLocTypeList, ref _portCallLocTypeList, value); }
        }

        private PosActivityType _portCallLocTypeSelectedItem;

        public PosActivityType PortCallLocTypeSelectedItem
        {
            get
            {
                return _portCallLocTypeSelectedItem;
            }
            set
            {
                // Set returns true only for a new value, so choosing the same item again does
                // nothing. A lookup that already holds entries is discarded and rebuilt, which
                // keeps ports from the old location type out of the new list. The new type's Id
                // then filters the lookup, and its Param1 goes to the shared object.
                if (Set(() => PortCallLocTypeSelectedItem, ref _portCallLocTypeSelectedItem, value))
                {
                    if (PortLookup != null && PortLookup.Any())
                    {
                        PortLookup.Clear();
                        PortLookup = null;
                        PortLookup = new PortLookupControlViewModel(NavigationContext, null, null, PortLocationLookupSelectedItemChanged);
                    }
                    if (PortCallLocTypeSelectedItem != null && PortLookup != null)
                    {
                        PortLookup.PlaIdLocationType = PortCallLocTypeSelectedItem.Id;
                    }
                    if (PortCallLocTypeSelectedItem != null && SharedObject != null)
                    {
                        SharedObject.PortLocType = PortCallLocTypeSelectedItem.Param1;
                    }
                }
            }
        }

        /// <summary>
        /// Save button caption: "Add" by default; GetSimilarActivities switches it to "Update" when
        /// matches are found and back to "Add" when none are.
        /// </summary>
        private string _saveContent;

        public string SaveContent
        {
            get { return _saveContent; }
            set { Set(() => SaveContent, ref _saveContent, value); }
        }

        #endregion

        #region Commands

        private RelayCommand _navigateVesselCommand;

        public RelayCommand NavigateVesselCommand
        {
            // Created on first access and kept until Cleanup clears it.
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        private RelayCommand _saveCommand;

        public RelayCommand SaveCommand
        {
            // Enabled only while CanSavePortCall holds; RaiseCommandChanges re-queries it whenever
            // the shared object reports a property change.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(SavePortCall, CanSavePortCall)); }
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// The order matters. Parameters come first because InitialiseSharedObject copies _vesselId
        /// and _fromDate. The lookup and type list must exist before GetActivityTypeList fills the
        /// list and selects an item. The shared object must exist before the loads write trade and
        /// location type into it.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            SaveContent = "Add";
            SimilarPortCallList = new SpecialisedObservableCollection<PortCallLocationDetail>(NavigationContext);

            ExtractNavigationParameters(parameter);

            InitialiseLookup();

            InitialiseSharedObject();

            // Releases any earlier token, then creates the one shared by the three loads below.
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            // The three loads run concurrently; each one swallows cancellation and still sets its
            // own state, such as an empty vessel header.
            await Task.WhenAll(GetVesselHeaderDetail(cancelToken),
                GetActivityTypeList(cancelToken),
                GetTradeListAsync(cancelToken));

            // Runs only after all three loads finish, so the defaults they write into the shared
            // object come before this call.
            SharedObject.SetStartMarkDirty();
        }

        /// <summary>
        /// Refreshes the Save command's enabled state before the base class handles its own
        /// commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Any other parameter type is ignored, so the fields keep the values from an earlier
        /// refresh.
        /// </summary>
        private void ExtractNavigationParameters(object parameter)
        {
            var navParameter = parameter as CommonViewNavigationParameter;
            if (navParameter != null)
            {
                _vesselId = navParameter.VesselId;
                _parentId = navParameter.ParentId;
                _fromDate = navParameter.FromDate;
                OnPortCallSelected = navParameter.OnPortCallSelected;
            }
        }

        private void InitialiseLookup()
        {
            // An existing lookup is kept across refreshes, but the location-type list is always
            // replaced with an empty one.
            if (PortLookup == null)
            {
                PortLookup = new PortLookupControlViewModel(NavigationContext, null, null, PortLocationLookupSelectedItemChanged);
            }
            PortCallLocTypeList = new SpecialisedObservableCollection<PosActivityType>();
        }

        private void InitialiseSharedObject()
        {
            // Only the first refresh builds the object and attaches its handlers, so handlers are
            // never attached twice. On that first pass _tradeList is normally still null, which
            // leaves PosTrade null until GetTradeListAsync sets it.
            if (SharedObject == null)
            {
                SharedObject = new PortCallLocationDetailViewModel(NavigationContext, showErrorInPopup: false)
                {
                    VesId = _vesselId,
                    PosStatus1 = "EST",
                    PosStatus2 = "EST",
                    PosStatus3 = "EST",
                    PosStatus4 = "EST",
                    PosTrade = _tradeList == null || !_tradeList.Any() ? null : _tradeList.First().Description,
                    IsNoCharter = true,
                    IsPortPlanning = true,
                    PosDate1 = _fromDate
                };
                SharedObject.PropertyChanged += SharedObject_PropertyChanged;
                SharedObject.ActivityDetailChanged += ActivityDetailChanges;
            }
        }

        private void SharedObject_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Save follows the shared object's dirty state.
            RaiseCommandChanges();
        }

        private void ActivityDetailChanges(object sender, EventArgs e)
        {
            // A new port or arrival date looks again for matching port calls.
            var task = GetSimilarActivities();
        }

        /// <summary>
        /// Callback from the port lookup. A cleared selection resets PortId and PortAlertAdded to
        /// null. IsHighAlert is true only when PortAlertAdded is exactly true, so null gives false.
        /// </summary>
        private void PortLocationLookupSelectedItemChanged(PortLookupWrapper selectedPort)
        {
            if (selectedPort != null && selectedPort.Entity != null)
            {
                SharedObject.PortId = selectedPort.Entity.PortIdentifier;
                SharedObject.PortAlertAdded = selectedPort.Entity.PortAlertAdded;
            }
            else
            {
                SharedObject.PortId = null;
                SharedObject.PortAlertAdded = null;
            }
            SharedObject.IsHighAlert = SharedObject.PortAlertAdded == true;
        }

        /// <summary>
        /// With a blank vessel id, a cancelled request or a null result, an empty
        /// VesselPreviewViewModel is built, so the header is never left null after a refresh.
        /// </summary>
        private async Task GetVesselHeaderDetail(CancellationToken cancelToken)
        {
            VesselPreview vesselDetail = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselDetail != null)
            {
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                VesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// The whole block depends on at least one "Port" entry existing; without one,
        /// PortCallLocTypeList stays empty even if "Type" entries came back. The MarinePort entry
        /// is chosen by its key value. Assigning it through the property runs the setter, which
        /// also points the lookup at that location type.
        /// </summary>
        private async Task GetActivityTypeList(CancellationToken token)
        {
            List<PosActivityType> activityTypeList = null;
            AddIsBusy();
            try
            {
                activityTypeList = await VMService.DataService.VesselServiceCoreAPI.GetPosActivityType(PosActivityTypeLookupCode.SearchColumn, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (activityTypeList != null && activityTypeList.Any(obj => obj.Type == "Port"))
            {
                ActivityTypeList = activityTypeList.Where(obj => obj.Type == "Port").ToList();
                PortCallLocTypeList.AddRange(from i in activityTypeList where i.Type == "Type" select i);
                if (PortCallLocTypeList != null && PortCallLocTypeList.Any())
                {
                    var port = PortCallLocTypeList.Where(x => x.Id == PortLocationType.MarinePort.GetKeyValue())
                                                  .FirstOrDefault();
                    if (port != null)
                    {
                        if (SharedObject != null)
                        {
                            SharedObject.PortLocType = port.Param1;
                        }
                        PortCallLocTypeSelectedItem = port;
                    }
                }
            }
        }

        /// <summary>
        /// Cancellation leaves _tradeList at its previous value. PosTrade is filled only while
        /// still null, so a trade already chosen is not overwritten.
        /// </summary>
        private async Task GetTradeListAsync(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    _tradeList = await VMService.DataService.VesselServiceCoreAPI.GetPosTradeTypeForVoyage(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (SharedObject != null && SharedObject.PosTrade == null && _tradeList != null && _tradeList.Any())
            {
                SharedObject.PosTrade = _tradeList.First().Description;
            }
        }

        /// <summary>
        /// Navigates only when the header has both a non-blank Name and Id, which the empty
        /// fallback header from GetVesselHeaderDetail does not.
        /// </summary>
        private void NavigateVessel()
        {
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.Name)
                && !string.IsNullOrWhiteSpace(VesselHeaderDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.Id);
            }
        }

        private bool CanSavePortCall()
        {
            return (SharedObject != null) ? SharedObject.IsDirty : false;
        }

        /// <summary>
        /// There are three cases. If matches exist but none is picked, the user is told to choose
        /// one. If a match is picked, its plan is loaded with activitySelected set. Otherwise a new
        /// call is saved if the shared object validates. The async calls are started without being
        /// awaited.
        /// </summary>
        private void SavePortCall()
        {
            if (SelectedActivity == null && SimilarPortCallList != null
                && SimilarPortCallList.Any())
            {
                VMService.DialogService.Alert(MatchedActivityNote);
                return;
            }
            else if (SelectedActivity != null)
            {
                GetPortsAsync(SelectedActivity.PosId, true);
            }
            else if (SharedObject != null && SharedObject.Validate())
            {
                SaveAsync();
            }
        }
        /// <summary>
        /// Each run first clears the note, the match list and the selection. The service is asked
        /// only when PosDate1 is set and not DateTime.MinValue and a PortId exists. If any of these
        /// is missing, SaveContent keeps its current caption.
        /// </summary>
        private async Task GetSimilarActivities()
        {
            MatchedActivityNote = null;
            if (SimilarPortCallList != null)
            {
                SimilarPortCallList.Cleanup();
                SimilarPortCallList = null;
            }
            if (SelectedActivity != null)
            {
                SelectedActivity = null;
            }
            if (SharedObject != null
                && SharedObject.PosDate1 != null
                && SharedObject.PosDate1 != DateTime.MinValue
                && !string.IsNullOrWhiteSpace(SharedObject.PortId))
            {
                List<PortCallLocationDetail> portResponse = null;
                // This token is shared with the other operations, so starting a search releases
                // the token that any pending load or save was using.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();

                AddIsBusy();
                try
                {
                    portResponse = await VMService.DataService.VesselServiceCoreAPI.CheckForExistingPortCall(SharedObject.Entity, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // For example, if two matches come back and the lookup shows a display name, both
                // get that display name as PortName. The caption becomes "Update" and the method
                // returns before resetting it to "Add".
                if (portResponse != null && portResponse.Any())
                {
                    if (PortLookup != null && PortLookup.SelectedItem != null
                        && !string.IsNullOrWhiteSpace(PortLookup.SelectedItem.DisplayPortNameWithCountryCode))
                    {
                        portResponse.ForEach(x => x.PortName = PortLookup.SelectedItem.DisplayPortNameWithCountryCode);
                    }
                    SaveContent = "Update";
                    SimilarPortCallList = new SpecialisedObservableCollection<PortCallLocationDetail>(NavigationContext, portResponse);
                    MatchedActivityNote = "A port call activity with selected Port Name and ETA(+/-7) already exists. Please select from the activity list.";
                    return;
                }
                SaveContent = "Add";
            }
        }
        /// <summary>
        /// The save counts as successful only with a non-null Result and RecordsAffected above
        /// zero; success then loads the plan for the new PosId.
        /// </summary>
        private async Task SaveAsync()
        {
            UpdateResponse<PortCallLocationDetail> response = null;
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.SavePortCallLocationDetail(SharedObject.Entity, true, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Result != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Port call activity added successfully.");
                await GetPortsAsync(response.Result.PosId);
            }
            else if (SimilarPortCallList == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while adding Port call activity.");
            }
        }

        /// <summary>
        /// DateFrom is PosDate1, or today when it is unset. DateTo is PosDate4, but becomes today
        /// plus six months when PosDate4 is unset or when an existing activity was selected. For
        /// example, a selected match with PosDate4 set still searches six months ahead from today.
        /// </summary>
        private async Task GetPortsAsync(string posId, bool activitySelected = false)
        {
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            List<PortPlanningReport> ports = null;

            var request = new PortPlanningReportRequest()
            {
                VesselId = _vesselId,
                PosId = posId
            };

            // Without a shared object the request keeps its default dates.
            if (SharedObject != null)
            {
                request.DateFrom = SharedObject.PosDate1 == null ? DateTime.Now.Date : SharedObject.PosDate1.Value;
                request.DateTo = SharedObject.PosDate4 == null || activitySelected == true ? DateTime.Now.Date.AddMonths(6) : SharedObject.PosDate4.Value;
            }
            try
            {
                if (request != null)
                {
                    ports = await VMService.DataService.PortPlanningService.GetPortActivitiesByVesselId(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Only the first report is passed on, and the view closes only when one was returned;
            // otherwise it stays open.
            if (ports != null && ports.Any() && ports.FirstOrDefault() != null)
            {
                OnPortCallSelected(ports.FirstOrDefault());
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Releases child view models and lists. Several are cleared through their backing fields,
        /// which skips property-change notifications.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (SimilarPortCallList != null)
            {
                SimilarPortCallList.Cleanup();
                SimilarPortCallList = null;
            }

            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if (_portLookup != null)
            {
                _portLookup.Cleanup();
                _portLookup = null;
            }

            if (_activityTypeList != null)
            {
                _activityTypeList.Clear();
                _activityTypeList = null;
            }

            if (_tradeList != null)
            {
                _tradeList.Clear();
                _tradeList = null;
            }

            if (PortCallLocTypeList != null)
            {
                PortCallLocTypeList.Cleanup();
                PortCallLocTypeList = null;
            }

            // The selected location type is cleared through its field so the setter, which would
            // rebuild the port lookup, does not run.
            if (_portCallLocTypeSelectedItem != null)
            {
                _portCallLocTypeSelectedItem = null;
            }

            _navigateVesselCommand = null;
            _saveCommand = null;

            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Setting this raises a change notification but reloads nothing; the loads read _vesselId
        /// only during RefreshAsync.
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
