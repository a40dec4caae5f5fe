/*
 * Lets the user pick a port call activity for one vessel and link the item ids passed in by the
 * caller to it. RefreshAsync reads the navigation parameter into private state and adjusts the
 * title and save label. It then loads the vessel's port activities for the date range and the
 * vessel header in parallel, under one fresh cancellation token. Changing the dates or the
 * selected port re-evaluates the Clear, Search and Save commands. Save sends the selected ids, the
 * module and the chosen port's PosId; on success it shows an alert, sends a messenger notice and
 * closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    public partial class CommonAddPortCallActivityViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Vessel whose activities and header are loaded. While it is blank, no port search, header
        /// load or save request is built or sent.
        /// </summary>
        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// Module the caller came from. It is null until a navigation parameter supplies it, and
        /// Save builds no request while it is null. Certificates and Defect also switch the title,
        /// button label and success message.
        /// </summary>
        private EvraTo.DataServices.Shared.Enumerations.Vessel.PortPlanningPosponeModules? _selectedModule;
        /// <summary>
        /// Save builds no request while this is null or empty.
        /// </summary>
        private List<string> _selectedIds;      //Used for Certificates and Defect

        #endregion

        #region Properties

        #region Vessel Header Detail

        private VesselPreviewViewModel _vesselHeaderDetail;
        public VesselPreviewViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        #endregion

        #region Port Activity List

        private SpecialisedObservableCollection<PortPlanningReportViewModel> _portActivityList;
        public SpecialisedObservableCollection<PortPlanningReportViewModel> PortActivityList
        {
            get
            {
                return _portActivityList;
            }
            set
            {
                Set(() => PortActivityList, ref _portActivityList, value);
            }
        }

        #endregion

        #region Selected Port

        private PortPlanningReportViewModel _selectedPort;
        public PortPlanningReportViewModel SelectedPort
        {
            get
            {
                return _selectedPort;
            }
            set
            {
                // Set returns true only when the reference changes, so re-selecting the same port
                // does not re-evaluate the commands. Save is enabled exactly while a port is
                // selected.
                if (Set(() => SelectedPort, ref _selectedPort, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        #endregion

        #region From Date

        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
                // Commands are re-evaluated even when the value is unchanged, because this call
                // does not depend on Set's result. Search and Clear both depend on the dates.
                RaiseCommandChanges();
            }
        }

        #endregion

        #region To Date

        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                Set(() => ToDate, ref _toDate, value);
                RaiseCommandChanges();
            }
        }

        #endregion

        #region SaveButtonLabel

        /// <summary>
        /// RefreshAsync replaces this with "Map Activity" for Certificates and Defect; for other
        /// modules this default stays.
        /// </summary>
        private string _saveButtonLabel = "Save Activity";
        public string SaveButtonLabel
        {
            get
            {
                return _saveButtonLabel;
            }
            set
            {
                Set(() => SaveButtonLabel, ref _saveButtonLabel, value);
            }
        }

        #endregion

        #region Clear Command

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                // Created on first read. Clear is enabled while at least one date is set.
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear));
            }
        }

        #endregion

        #region Search Command

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Search needs both dates, which is also what GetRequest requires before it builds
                // a request.
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchEvent, CanSearch));
            }
        }

        #endregion

        #region Navigate Vessel Command

        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                // Has no CanExecute, so it is always enabled; NavigateVessel itself ignores clicks
                // until a header with a name and id is loaded.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        #endregion

        #region Save Command

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #endregion

        public CommonAddPortCallActivityViewModel()
          : base("Add Port Call Activity", "Add Port Call Activity", null)
        {
            // The sample activity and header below exist only so the designer has data; at run
            // time RefreshAsync fills everything.
            if (IsInDesignMode)
            {
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                PortActivityList = new SpecialisedObservableCollection<PortPlanningReportViewModel>(context);
                PortActivityList.Add(new PortPlanningReportViewModel(new PortPlanningReport()
                {
                    ActivityName = "CREW CHANGE",
                    CharterNumber = "03/345/32/23",
                    CharterCompanyCode = "223",
                    CountryCode = "IND",
                    IsKeyHubPort = true,
                    NumberOfAgents = 2,
                    PortName = "Goa"
                }, context));

                SelectedPort = PortActivityList.FirstOrDefault();

                VesselHeaderDetail = new VesselPreviewViewModel();                
            }
        }

        public override void RaiseCommandChanges()
        {
            // Reading SaveCommand creates the command on first use, whereas Search and Clear are
            // notified only once something has created them through their properties.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            if (_clearCommand != null)
            {
                _clearCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Parameters must be read first, because the title, the label and both loads depend on
            // the vessel id, module and dates taken from them.
            ExtractParameters(parameter);
            SetTitle();
            SetSaveButtonLabel();

            // Replacing the token before starting gives both loads the same new token. SearchEvent
            // later reuses it through GetCurrentCancellationToken.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // The list and the header load concurrently, and each load adds and removes its own
            // busy mark.
            await Task.WhenAll(
                GetPortsAsync(token),
                GetVesselHeader(token)
                );            
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves all previous values in place. The dates go through
            // their setters, which re-evaluates the commands. Missing dates stay null, so no ports
            // are requested until the user sets both.
            if (parameter is CommonViewNavigationParameter)
            {
                CommonViewNavigationParameter param = parameter as CommonViewNavigationParameter;
                if (param != null)
                {
                    _vesselId = param.VesselId;
                    _parentId = param.ParentId;
                    FromDate = param.FromDate;
                    ToDate = param.ToDate;
                    _selectedIds = param.SelectedIds;
                    _selectedModule = param.ModuleName;
                }
            }
        }

        private void SetTitle()
        {
            // Only Certificates and Defect change the title; for any other module, or null, the
            // title is left as it was.
            if (_selectedModule == EvraTo.DataServices.Shared.Enumerations.Vessel.PortPlanningPosponeModules.Certificates ||
               _selectedModule == EvraTo.DataServices.Shared.Enumerations.Vessel.PortPlanningPosponeModules.Defect)
            {
                Title = "Map to Port Activity";
            }
        }

        private void SetSaveButtonLabel()
        {
            if (_selectedModule == EvraTo.DataServices.Shared.Enumerations.Vessel.PortPlanningPosponeModules.Certificates ||
               _selectedModule == EvraTo.DataServices.Shared.Enumerations.Vessel.PortPlanningPosponeModules.Defect)
            {
                SaveButtonLabel = "Map Activity";
            }
        }

        private void NavigateVessel()
        {
            // Navigation happens only for a loaded header with a non-blank name and id; otherwise
            // the click does nothing.
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.Id);
            }
        }

        private bool CanSave()
        {
            return SelectedPort != null;
        }

        private void SearchEvent()
        {
            // The returned task is discarded. The search runs under the token created by the last
            // RefreshAsync or SaveAsync rather than a new one.
            var _ = GetPortsAsync(GetCurrentCancellationToken());
        }

        private bool CanSearch()
        {            
            return FromDate.HasValue && ToDate.HasValue;                
        }

        private void Clear()
        {
            // Clearing both dates disables Search and Clear but leaves the loaded list as it is.
            FromDate = null;
            ToDate = null;
        }

        private bool CanClear()
        {
            return FromDate.HasValue || ToDate.HasValue;
        }

        private async Task GetPortsAsync(CancellationToken token)
        {
            // The busy mark is removed in the finally block after the service call, whether the
            // call completes, is canceled or throws.
            AddIsBusy();

            // The old list and selection are cleaned up before loading. Clearing SelectedPort
            // disables Save until a port from the new list is picked.
            ClearListing();

            List<PortPlanningReport> ports = null;           

            PortPlanningReportRequest request = GetRequest();
            try
            {
                // A null request (missing vessel id or date) skips the call. Ports then stays null
                // and an empty list is shown.
                if (request != null)
                {
                    ports = await VMService.DataService.PortPlanningService.GetPortActivitiesByVesselId(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                //The task was canceled, Intentionally eating it as the operation was canceled deliberatly
            }
            finally
            {
                RemoveIsBusy();
            }

            // A canceled load, a skipped request and an empty result all end with a new empty list
            // instead of the collection cleaned up above.
            if (ports != null && ports.Any())
            {
                PortActivityList = new SpecialisedObservableCollection<PortPlanningReportViewModel>(NavigationContext, ports.Select(port => new PortPlanningReportViewModel(port, NavigationContext)));
            }
            else
            {
                PortActivityList = new SpecialisedObservableCollection<PortPlanningReportViewModel>(NavigationContext);
            }
        }

        private void ClearListing()
        {
            // The list is cleaned up, but the reference stays until GetPortsAsync assigns a new
            // collection.
            if (PortActivityList != null)
            {
                PortActivityList.Cleanup();
            }

            if (SelectedPort != null)
            {
                SelectedPort.Cleanup();
                SelectedPort = null;
            }
        }

        private PortPlanningReportRequest GetRequest()
        {
            // A request is built only when the vessel id and both dates are set.
            if (!string.IsNullOrWhiteSpace(_vesselId) && FromDate.HasValue && ToDate.HasValue)
            {
                return new PortPlanningReportRequest()
                {
                    DateFrom = FromDate.Value,
                    DateTo = ToDate.Value,
                    VesselId = _vesselId
                };
            }

            // For example, with a vessel id and FromDate set but ToDate null, this returns null
            // and GetPortsAsync shows an empty list.
            return null;
        }

        private async Task SaveAsync()
        {
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;

            // Saving replaces the cancellation token with its own fresh one, so later searches
            // also run under this token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            PortCallRequest request = GetSaveRequest();
         
            AddIsBusy();
            try
            {
                // A null request skips the call; response then stays null, and nothing is shown or
                // closed.
                if (request != null)
                {
                    response = await VMService.DataService.PortPlanningService.SaveItemInPortPlanning(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                //The task was canceled, Intentionally eating it as the operation was canceled deliberatly
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a response whose Result is true counts as saved. A false result or a
            // cancellation leaves the view open without a message.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, GetSavedMessage());
                // Recipients registered for bool messages with the "OnPortCallsAdded" token are
                // notified before the view closes.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(true, "OnPortCallsAdded");
                CloseAfterSave();
            }
        }

        private string GetSavedMessage()
        {
            if (_selectedModule == EvraTo.DataServices.Shared.Enumerations.Vessel.PortPlanningPosponeModules.Certificates)
            {
                return "Port call activities added succesfully to certificate(s).";
            }
            else if (_selectedModule == EvraTo.DataServices.Shared.Enumerations.Vessel.PortPlanningPosponeModules.Defect)
            {
                return "Port call activities mapped succesfully to defect(s).";
            }

            // Any other module, including null, gets an empty string, so the success alert carries
            // no text in that case.
            return string.Empty;
        }        

        private PortCallRequest GetSaveRequest()
        {
            // Example: with a selected port and a vessel id but an empty _selectedIds list, this
            // returns null and Save does nothing. PosId comes from the chosen report row.
            if (!string.IsNullOrWhiteSpace(_vesselId) && _selectedIds != null && _selectedIds.Any() && _selectedPort != null && _selectedModule != null && _selectedModule.HasValue)
            {
                return new PortCallRequest()
                {
                    SelectedIds = _selectedIds,
                    Module = _selectedModule.Value,
                    PosId = _selectedPort.PosId,
                    VesselId = _vesselId
                };
            }

            return null;
        }

        private async Task GetVesselHeader(CancellationToken token)
        {
            AddIsBusy();

            VesselPreview vesselDetail = null;
            try
            {
                // With a blank vessel id no call is made, and the header falls back to the view
                // model built from NavigationContext alone.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //The task was canceled, Intentionally eating it as the operation was canceled deliberatly
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselDetail != null)
            {
                // A new header view model is created on each load rather than updating the
                // existing one.
                VesselHeaderDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                VesselHeaderDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }

        public override void Cleanup()
        {
            // Fields are used directly, so cleanup raises no property-changed notifications and no
            // command re-evaluation. Base cleanup runs last, after the owned view models are
            // released.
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
           
            base.Cleanup();
        }

        public string VesselId
        {
            get { return _vesselId; }
            // Unlike Set, this raises PropertyChanged on every assignment and reloads nothing. The
            // next refresh, search or save reads the value, and RefreshAsync overwrites it from a
            // navigation parameter.
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public List<string> SelectedIds
        {
            get { return _selectedIds; }
            set
            {
                // As with VesselId, there is no equality check and no reload, and RefreshAsync
                // overwrites the value from a navigation parameter.
                _selectedIds = value;
                RaisePropertyChanged(() => SelectedIds);
            }
        }

        private void Save()
        {
            // The task is not awaited, so the command returns at once while SaveAsync runs.
            var task = SaveAsync();
        }
    }
}
