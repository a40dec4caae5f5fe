/*
 * Lets the user pick one of a vessel's port calls within a date range and hands the choice back to
 * whoever opened the dialog. RefreshAsync reads the navigation parameter, resets the date window
 * to today through six months ahead, then loads the vessel header and the port activity list in
 * parallel under one shared cancellation token. Changes to SelectedPort, FromDate or ToDate
 * re-evaluate the commands, which enables Select, Clear and Search. Select broadcasts the chosen
 * port through the MVVM Light Messenger under a token built from the parent id, while AddPortCall
 * opens an add-port-call view instead; both then close the dialog.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LandingPort
{
    public class CommonLinkLandingPortDialogViewModel : BaseNavigationViewModel
    {
        #region Action Delegates

        /// <summary>
        /// Filled from the navigation parameter and only passed on to the add-port-call view in
        /// AddPortCall; nothing in this class invokes it.
        /// </summary>
        public Action<PortPlanningReport> OnPortCallSelected;

        #endregion Action Delegates

        #region Parameters

        /// <summary>
        /// Used as the Messenger token in Select and forwarded to the add-port-call view.
        /// </summary>
        private string _parentId;
        private string _vesselId;
        /// <summary>
        /// Chooses which Messenger token Select sends on.
        /// </summary>
        private bool _isReceivePort;

        #endregion Parameters

        #region ViewModel Properties

        private VesselPreviewViewModel _vesselHeaderDetail;

        public VesselPreviewViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        private SpecialisedObservableCollection<PortPlanningReportViewModel> _portActivityList;

        public SpecialisedObservableCollection<PortPlanningReportViewModel> PortActivityList
        {
            get { return _portActivityList; }
            set
            {
                Set(() => PortActivityList, ref _portActivityList, value);
            }
        }

        private PortPlanningReportViewModel _selectedPort;

        public PortPlanningReportViewModel SelectedPort
        {
            get { return _selectedPort; }
            set
            {
                // Set returns true only when the value actually changed, so commands are
                // re-evaluated only then; this is what enables or disables Select.
                if (Set(() => SelectedPort, ref _selectedPort, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private DateTime? _fromDate;

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private DateTime? _toDate;

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        #endregion ViewModel Properties

        #region Command Properties

        private RelayCommand _clearCommand;

        public RelayCommand ClearCommand
        {
            get => _clearCommand ?? (_clearCommand = new RelayCommand(
                Clear,
                CanClear));
        }

        private RelayCommand _searchCommand;

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchEvent, CanSearch)); }
        }

        private RelayCommand _navigateVesselCommand;

        public RelayCommand NavigateVesselCommand
        {
            // Has no can-execute predicate, so the command is always enabled; NavigateVessel does
            // its own checks and does nothing when they fail.
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        private RelayCommand _selectCommand;

        public RelayCommand SelectCommand
        {
            get => _selectCommand ?? (_selectCommand = new RelayCommand(
                Select,
                CanSelect));
        }

        private RelayCommand _addPortCallCommand;

        public RelayCommand AddPortCallCommand
        {
            get => _addPortCallCommand ?? (_addPortCallCommand = new RelayCommand(
                AddPortCall,
                CanAddPortCall));
        }

        #endregion Command Properties

        #region Constructor

        public CommonLinkLandingPortDialogViewModel() : base("Landing Port")
        {
            if (this.IsInDesignMode)
            {
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Must run first, because both loads read _vesselId and no request is made without it.
            ExtractParameters(parameter);
            SetSearchDates();

            ReleaseCurrentCancelationToken();
            // Both loads receive this same token, so they share one cancellation scope.
            var token = CreateCurrentCancelationToken();

            // The two loads run concurrently; each adds to and removes from the busy state
            // independently.
            await Task.WhenAll(GetVesselHeaderDetail(token), GetPortsAsync(token));
        }

        public override void RaiseCommandChanges()
        {
            // Tests the backing fields so that a command nothing has requested yet is not created
            // just to raise an event.
            if (_selectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            if (_clearCommand != null)
            {
                _clearCommand.RaiseCanExecuteChanged();
            }

            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Writes the backing fields directly and raises PropertyChanged by hand, which skips the
        /// setters' RaiseCommandChanges. Every refresh overwrites dates the user entered. AddMonths
        /// clamps to the month's end, so a refresh on 31 August gives a ToDate of 28 or 29
        /// February.
        /// </summary>
        private void SetSearchDates()
        {
            //Default from date: today
            _fromDate = DateTime.Now.Date;
            RaisePropertyChanged(() => FromDate);

            //Default to date: today + 6 months
            _toDate = DateTime.Now.Date.AddMonths(6);
            RaisePropertyChanged(() => ToDate);
        }

        private void Clear()
        {
            // Both go through the setters, so afterwards CanClear and CanSearch are false, and
            // Search stays disabled until both dates are entered again.
            FromDate = null;
            ToDate = null;
        }

        private bool CanClear()
        {
            return FromDate.HasValue || ToDate.HasValue;
        }

        private bool CanSearch()
        {
            return FromDate.HasValue
                && ToDate.HasValue;
        }

        private void SearchEvent()
        {
            // Fire-and-forget: the Task is discarded and the existing current token is reused
            // rather than a new one being created.
            _ = GetPortsAsync(GetCurrentCancellationToken());
        }

        private async Task GetPortsAsync(System.Threading.CancellationToken token)
        {
            // The busy state is raised before the old data is cleared and is released in the
            // finally block even when the call is cancelled.
            AddIsBusy();
            // The old collection is cleaned up but stays assigned until a new one replaces it
            // below.
            if (PortActivityList != null)
                PortActivityList.Cleanup();

            if (SelectedPort != null)
            {
                SelectedPort.Cleanup();
                // Goes through the setter, so Select is disabled while the reload runs.
                SelectedPort = null;
            }
            List<PortPlanningReport> ports = null;
            var request = GetRequest();
            // A cancelled call is swallowed, so ports stays null and the method falls through to
            // assign an empty list.
            try
            {
                // With no vessel id GetRequest returns null, so no service call is made and the
                // result is an empty list.
                if (request != null)
                    ports = await VMService.DataService.PortPlanningService.GetPortActivitiesByVesselId(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // A new collection is always assigned, so after any load PortActivityList is non-null,
            // even after no results or a cancellation.
            if (ports != null && ports.Any())
            {
                PortActivityList = new SpecialisedObservableCollection<PortPlanningReportViewModel>(NavigationContext,
                    ports.Select(port => new PortPlanningReportViewModel(port, NavigationContext)));
            }
            else
            {
                PortActivityList = new SpecialisedObservableCollection<PortPlanningReportViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Returns null when there is no vessel id. Cleared dates fall back to the same defaults
        /// SetSearchDates uses, today and today plus six months.
        /// </summary>
        private PortPlanningReportRequest GetRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                var request = new PortPlanningReportRequest()
                {
                    VesselId = _vesselId,
                    DateFrom = _fromDate ?? DateTime.Now.Date,
                    DateTo = _toDate ?? DateTime.Now.Date.AddMonths(6)
                };

                return request;
            }
            else
                return null;
        }

        /// <summary>
        /// Any other parameter type leaves the fields as they were from the previous refresh.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter)
            {
                var navParameter = parameter as ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter;

                if (navParameter != null)
                {
                    _vesselId = navParameter.VesselId;
                    _parentId = navParameter.ParentId;
                    // Replaces the "Landing Port" title passed to the base constructor with the
                    // caller's popup title.
                    Title = navParameter.PopupTitle;
                    
                    OnPortCallSelected = navParameter.OnPortCallSelected;
                    _isReceivePort = navParameter.IsReceivePort;
                }
            }
        }

        /// <summary>
        /// Same pattern as GetPortsAsync: with no vessel id or after a cancellation,
        /// VesselHeaderDetail becomes an empty VesselPreviewViewModel rather than null.
        /// </summary>
        private async Task GetVesselHeaderDetail(System.Threading.CancellationToken cancelToken)
        {
            EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview vesselDetail = null;
            AddIsBusy();

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, cancelToken);
                }

            }
            catch (OperationCanceledException)
            { }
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

        private void NavigateVessel()
        {
            // Navigates only when the loaded header has both a name and an id, so an empty
            // placeholder header does nothing.
            if (VesselHeaderDetail != null &&
                !string.IsNullOrWhiteSpace(VesselHeaderDetail.Name)
                && !string.IsNullOrWhiteSpace(VesselHeaderDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.Id);
            }
        }

        private bool CanSelect()
        {
            return _selectedPort != null;
        }

        /// <summary>
        /// Sends the selected PortPlanningReportViewModel, not the underlying report. Recipients
        /// must be registered with a matching token. If _parentId is "P1", a receiving port goes to
        /// "P1ReceivingPortUpdate" and any other port to "P1".
        /// </summary>
        private void Select()
        {
            if (_selectedPort != null)
            {
                if (_isReceivePort)
                {
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(_selectedPort, _parentId + "ReceivingPortUpdate");
                }
                else
                {
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(_selectedPort, _parentId);
                }
                CloseAfterSave();
            }
        }

        private bool CanAddPortCall()
        {
            // Availability comes from the Permission flag of a security key looked up for the
            // InventoryLandingForm module; the key string is passed as is.
            return VMService.ModuleService.GetSecurityKey("InventoryLandingForm", "BBD5DB3D-6EFD-4D9C-B6EE-DA7B9863AB44").Permission;
        }

        private void AddPortCall()
        {
            var parameter = new ModuleNavigation.Common.CommonViewNavigationParameter()
            {
                VesselId = _vesselId,
                ParentId = _parentId,
                OnPortCallSelected = OnPortCallSelected
            };

            // Prefers the parent navigation context when one exists, so the add view opens there
            // rather than inside this dialog, which closes right after.
            var navContext = NavigationContext != null && NavigationContext.ParentNavigationContext != null ? NavigationContext.ParentNavigationContext : NavigationContext;
            VMService.ModuleNavigationService.Common.NavigateAddPortCallView(navContext, parameter);
            CloseAfterSave();
        }

        #endregion Constructor

        #region Cleanup

        /// <summary>
        /// Cleans up the owned child view models and nulls the fields directly, without change
        /// notifications. The nulled command fields are recreated lazily if they are accessed
        /// again.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_portActivityList != null)
            {
                _portActivityList.Cleanup();
                _portActivityList = null;
            }

            if (_selectedPort != null)
            {
                _selectedPort.Cleanup();
                _selectedPort = null;
            }

            _navigateVesselCommand = null;
            _selectCommand = null;
            _addPortCallCommand = null;

            base.Cleanup();
        }

        #endregion Cleanup

        /// <summary>
        /// Unlike the date setters, this raises PropertyChanged on every assignment, even an
        /// unchanged one, and does not re-evaluate commands.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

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
