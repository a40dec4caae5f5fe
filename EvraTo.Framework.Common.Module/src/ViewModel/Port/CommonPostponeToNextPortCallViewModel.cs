/*
 * Sends a postpone request that moves a port planning activity to another port call of one vessel.
 * RefreshAsync reads the navigation parameter into private ids and fills in a missing date range.
 * It then loads the vessel's port activities and the vessel header together. The user searches by
 * date and picks a port. Save first runs Validate, which rejects the port call whose PosId was
 * passed in. It then posts the chosen PosId, the PpaId and LfdId and the module, and on success
 * broadcasts a PortPlanningMessenger and closes.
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
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;

namespace EvraTo.Framework.Common.Module.ViewModel.Port
{
    internal class CommonPostponeToNextPortCallViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        private string _vesselId;
        private string _parentId;
        /// <summary>
        /// This id and _ldfId are sent with the postpone request, as null when blank.
        /// </summary>
        private string _ppaId;
        /// <summary>
        /// PosId passed in by the caller. Validate refuses a selected port with the same PosId.
        /// </summary>
        private string _posId;
        private string _ldfId;

        /// <summary>
        /// Not nullable, so it holds the enum's default value until a navigation parameter sets it.
        /// </summary>
        private EvraTo.DataServices.Shared.Enumerations.Vessel.PortPlanningPosponeModules _posponeModule;

        #endregion

        #region Properties

        #region Vessel Header Detail

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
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
                // Set returns true only on a real change, and only then is Save re-evaluated.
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
                // Only Clear and Search are re-evaluated here, and only if they were already
                // created; Save depends on SelectedPort, not on the dates.
                if (_clearCommand != null)
                {
                    _clearCommand.RaiseCanExecuteChanged();
                }
                if (_searchCommand != null)
                {
                    _searchCommand.RaiseCanExecuteChanged();
                }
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
                if (_clearCommand != null)
                {
                    _clearCommand.RaiseCanExecuteChanged();
                }
                if (_searchCommand != null)
                {
                    _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        #endregion       

        #region Clear Command

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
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
                // Search needs both dates, and GetPortsAsync relies on that when it reads both
                // values.
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchEvent, CanSearch));
            }
        }

        #endregion

        #region Save Command

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // A selected port alone enables Save. The check against the current port call
                // happens in Validate when the command runs.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #endregion

        public CommonPostponeToNextPortCallViewModel()
          : base("Postpone to Next Port Call", "Postpone to Next Port Call", null)
        {
        }

        public override void RaiseCommandChanges()
        {
            // Only Save is re-evaluated here; the date setters refresh Search and Clear instead.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            // The port load uses a fresh token, while the header refresh receives only the vessel
            // id and no token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(
                GetPortsAsync(token),
                GetVesselHeaderDetail(_vesselId)
                );
        }

        public override bool Validate()
        {
            bool isValid = true;

            // Example: if the caller passed PosId P and the user selects a row whose PosId is also
            // P, an information alert is shown and the result is false.
            if (_selectedPort != null && _selectedPort.PosId == _posId)
            {
                isValid = false;
                VMService.DialogService.AlertOnUI(MessageType.Information, "Activity is already added to this Port Call.");
            }

            // base.Validate is evaluated first on every call, so its own checks still run when the
            // port check has already failed.
            return base.Validate() && isValid;
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves all earlier values in place.
            if (parameter is CommonViewNavigationParameter)
            {
                CommonViewNavigationParameter param = parameter as CommonViewNavigationParameter;
                if (param != null)
                {
                    _vesselId = param.VesselId;
                    _parentId = param.PopupOrigin;
                    // Missing dates default relative to the current local time, from one month
                    // back to three months ahead. A refresh with this parameter therefore always
                    // has both dates for the port load.
                    FromDate = param.FromDate.HasValue ? param.FromDate.Value : DateTime.Now.AddMonths(-1);
                    ToDate = param.ToDate.HasValue ? param.ToDate.Value : DateTime.Now.AddMonths(3);
                    _posId = param.PosId;
                    _ppaId = param.PpaId;
                    _ldfId = param.LfdId;
                    _posponeModule = param.ModuleName;
                }
            }
        }

        private bool CanSave()
        {
            return SelectedPort != null;
        }

        private void SearchEvent()
        {
            // The returned task is discarded, and the search reuses the token from the last
            // refresh or save.
            var _ = GetPortsAsync(GetCurrentCancellationToken());
        }

        private bool CanSearch()
        {            
            return FromDate.HasValue && ToDate.HasValue;                
        }

        private void Clear()
        {
            // Clearing both dates disables Search until both are set again; the loaded list is
            // left as it is.
            FromDate = null;
            ToDate = null;        
        }

        private bool CanClear()
        {
            return FromDate.HasValue || ToDate.HasValue;
        }

        private async Task GetPortsAsync(CancellationToken token)
        {
            AddIsBusy();

            // The old list and selection are cleaned up before the new load. Clearing SelectedPort
            // disables Save until a new port is picked.
            if (PortActivityList != null)
            {
                PortActivityList.Cleanup();
            }

            if (SelectedPort != null)
            {
                SelectedPort.Cleanup();
                SelectedPort = null;
            }

            List<PortPlanningReport> ports = null;           

            // Both dates must have values here, as .Value throws otherwise. CanSearch gates
            // SearchEvent, and a refresh with a navigation parameter fills in defaults.
            PortPlanningReportRequest request = new PortPlanningReportRequest()
            {
                DateFrom = FromDate.Value,
                DateTo = ToDate.Value,
                VesselId = _vesselId
            };

            try
            {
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

            // A canceled load or an empty result ends with a new empty list.
            if (ports != null && ports.Any())
            {
                PortActivityList = new SpecialisedObservableCollection<PortPlanningReportViewModel>(NavigationContext, ports.Select(port => new PortPlanningReportViewModel(port, NavigationContext)));
            }
            else
            {
                PortActivityList = new SpecialisedObservableCollection<PortPlanningReportViewModel>(NavigationContext);
            }
        }

        private void Save()
        {
            // Validate shows its own alert when it fails, so Save simply stops. A passing save
            // runs without being awaited.
            if (Validate())
            {
                var _ = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;

            // Saving replaces the current token with a fresh one, which later searches then reuse.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                // A selected port without a PosId produces no request. Response then stays null,
                // and the view stays open without a message.
                if (this.SelectedPort != null && !string.IsNullOrWhiteSpace(this.SelectedPort.PosId))
                {
                    PortPlanningPosponeActivityRequest request = new PortPlanningPosponeActivityRequest()
                    {
                        PosId = this.SelectedPort.PosId,
                        PpaId = string.IsNullOrWhiteSpace(_ppaId) ? null : _ppaId,
                        LfdId = string.IsNullOrWhiteSpace(_ldfId) ? null : _ldfId,
                        PosponeModule = this._posponeModule,
                    };

                    response = await VMService.DataService.PortPlanningService.PostponeActivity(request, token);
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

            // A false Result or a cancellation leaves the view open with no message.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Port activity updated successfully.");
                // Recipients of PortPlanningMessenger receive IsPortPlanningActivity set to true
                // before the view closes.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new PortPlanningMessenger() { IsPortPlanningActivity = true });
                CloseAfterSave();
            }
        }        

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once, with this view's NavigationContext and ID,
            // and later refreshes reuse it by changing its VesselId.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;

            // The busy mark wraps RefreshDetail, which receives no cancellation token.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            // Cleanup goes through the properties, so each reset raises change notifications, and
            // nulling SelectedPort also re-evaluates Save. Base cleanup runs last.
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (PortActivityList != null)
            {
                PortActivityList.Cleanup();
                PortActivityList = null;
            }
            if (SelectedPort != null)
            {
                SelectedPort.Cleanup();
                SelectedPort = null;
            }

            base.Cleanup();            
        }

        public string VesselId
        {
            get { return _vesselId; }
            // These setters raise PropertyChanged on every assignment and trigger no reload.
            // RefreshAsync overwrites them from a navigation parameter, and the next validation or
            // save reads the current values.
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string PpaId
        {
            get { return _ppaId; }
            set
            {
                _ppaId = value;
                RaisePropertyChanged(() => PpaId);
            }
        }

        public string PosId
        {
            get { return _posId; }
            // Changing PosId changes which selected port Validate rejects.
            set
            {
                _posId = value;
                RaisePropertyChanged(() => PosId);
            }
        }

        public EvraTo.DataServices.Shared.Enumerations.Vessel.PortPlanningPosponeModules PosponeModule
        {
            get { return _posponeModule; }
            set
            {
                // SaveAsync sends this module unchanged in the postpone request.
                _posponeModule = value;
                RaisePropertyChanged(() => PosponeModule);
            }
        }
    }
}
