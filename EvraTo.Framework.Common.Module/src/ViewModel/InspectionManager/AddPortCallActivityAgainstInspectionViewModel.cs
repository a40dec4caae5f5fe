/*
 * Links inspection planning rows handed over by the opening view to one port call, picked from the
 * vessel's port activities within a date range. RefreshAsync copies the navigation parameter into
 * fields. It then loads the port list and the vessel header together under one fresh cancellation
 * token. The date properties and SelectedPort re-evaluate whether their commands are enabled.
 * Search reloads the ports and Clear empties both dates. Save builds one port planning activity
 * per inspection row against the selected port and posts them all. On success it notifies
 * listeners and closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.ViewModel;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;
namespace EvraTo.Framework.Common.Module.ViewModel.InspectionManager
{
    public class AddPortCallActivityAgainstInspectionViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set from the navigation parameter or the VesselId property; GetVesselHeader skips its
        /// service call when this is blank.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Taken from PopupOrigin and used as the Messenger token after a successful save, so the
        /// boolean goes to receivers registered under that token.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Filled by an `as` cast from the parameter's SharedObject, so a payload of another type
        /// leaves it null and keeps Save disabled.
        /// </summary>
        private SpecialisedObservableCollection<InspectionOverviewPlanningResponseViewModel> _neverDoneList;
        private VesselPreviewViewModel _vesselHeaderDetail;
        private SpecialisedObservableCollection<PortPlanningReportViewModel> _portActivityList;
        private PortPlanningReportViewModel _selectedPort;
        private RelayCommand _clearCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _navigateVesselCommand;
        private RelayCommand _saveCommand;
        /// <summary>
        /// Both dates start null, so Search and Clear start disabled until a date arrives.
        /// </summary>
        private DateTime? _fromDate = null;
        private DateTime? _toDate = null;
        public SpecialisedObservableCollection<InspectionOverviewPlanningResponseViewModel> NeverDoneList { get => _neverDoneList; set => Set(() => NeverDoneList, ref _neverDoneList, value); }
        public VesselPreviewViewModel VesselHeaderDetail { get => _vesselHeaderDetail; set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        public SpecialisedObservableCollection<PortPlanningReportViewModel> PortActivityList { get => _portActivityList; set => Set(() => PortActivityList, ref _portActivityList, value); }
        public PortPlanningReportViewModel SelectedPort
        {
            get => _selectedPort;
            set
            {
                // Set returns true only when the value actually changed, so Save's enabled state
                // is re-evaluated only on a real selection change.
                if (Set(() => SelectedPort, ref _selectedPort, value))
                    RaiseCommandChanges();
            }
        }
        public DateTime? FromDate
        {
            get => _fromDate;
            set
            {
                Set(() => FromDate, ref _fromDate, value);
                // The commands are created lazily by their getters, so when a date is assigned
                // before a view has bound them, there is no command to notify yet.
                if (_clearCommand != null) { _clearCommand.RaiseCanExecuteChanged(); }
                if (_searchCommand != null) { _searchCommand.RaiseCanExecuteChanged(); }
            }
        }
        public DateTime? ToDate
        {
            get => _toDate;
            set
            {
                Set(() => ToDate, ref _toDate, value);
                if (_clearCommand != null) { _clearCommand.RaiseCanExecuteChanged(); }
                if (_searchCommand != null) { _searchCommand.RaiseCanExecuteChanged(); }
            }
        }

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear, CanClear)); }
        }
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchEvent, CanSearch)); }
        }
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        public override void RaiseCommandChanges()
        {
            // Goes through the property getter, which creates the command on first use, so the
            // check never finds null.
            if (SaveCommand != null) { SaveCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // PopupOrigin, SharedObject and the two dates all come from this one parameter.
                var param = parameter as CommonViewNavigationParameter;
                _vesselId = param.VesselId;
                _parentId = param.PopupOrigin;
                NeverDoneList = param.SharedObject as SpecialisedObservableCollection<InspectionOverviewPlanningResponseViewModel>;
                FromDate = param.FromDate;
                ToDate = param.ToDate;
                // The previous token is released before a new one is created, and both loads below
                // share the new token.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // The two loads run concurrently, and each adds and removes its own busy marker.
                await Task.WhenAll(GetPortsAsync(token), GetVesselHeader(token));
            }
        }
        private void NavigateVessel()
        {
            // Navigation happens only when the header has both a name and an id.
            if (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.Name) && !string.IsNullOrWhiteSpace(VesselHeaderDetail.Id))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(VesselHeaderDetail.Id);
            }
        }
        /// <summary>
        /// For example, three inspection rows with no port selected gives false; once a port is
        /// selected it gives true.
        /// </summary>
        private bool CanSave() => NeverDoneList != null && NeverDoneList.Any() && SelectedPort != null;
        private void SearchEvent()
        {
            // Reuses the current token rather than creating one, and the task is not awaited.
            Task task = GetPortsAsync(GetCurrentCancellationToken());
        }
        private bool CanSearch() => FromDate.HasValue && ToDate.HasValue;
        private void Clear()
        {
            // Each assignment runs the date setter, so after both are null, Clear and Search both
            // report disabled.
            FromDate = null;
            ToDate = null;
        }
        private bool CanClear() => FromDate.HasValue || ToDate.HasValue;
        private async System.Threading.Tasks.Task GetPortsAsync(CancellationToken token)
        {
            // The old list and selection are cleaned up before loading, and nulling SelectedPort
            // disables Save until a new port is picked.
            AddIsBusy();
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
            // No request is built when either date is null; SearchCommand is gated by CanSearch,
            // but RefreshAsync calls this directly with whatever dates the navigation parameter
            // carried.
            PortPlanningReportRequest request = FromDate.HasValue && ToDate.HasValue ? new PortPlanningReportRequest() { DateFrom = FromDate.Value, DateTo = ToDate.Value, VesselId = _vesselId } : null;
            try
            {
                if (request != null)
                {
                    ports = await VMService.DataService.PortPlanningService.GetPortActivitiesByVesselId(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // The list is always replaced by a new collection, empty when nothing came back, so
            // after a load it is never null.
            if (ports != null && ports.Any())
            {
                PortActivityList = new SpecialisedObservableCollection<PortPlanningReportViewModel>(NavigationContext, ports.Select(port => new PortPlanningReportViewModel(port, NavigationContext)));
            }
            else
            {
                PortActivityList = new SpecialisedObservableCollection<PortPlanningReportViewModel>(NavigationContext);
            }
        }
        /// <summary>
        /// Each row is mapped by whether it has an InspectionId. A row with id "I1" becomes a
        /// VisitInspection related to "I1" in the vessel inspection table. A row with a blank id
        /// becomes a VisitList related to its InspectionTypeId in the inspection type table.
        /// FromDate is the row's NextDueDate, and every activity points at the selected port's
        /// PosId.
        /// </summary>
        private void Save()
        {
            List<PortPlanningActivityDetail> portPlanningList = new List<PortPlanningActivityDetail>();
            NeverDoneList.ToList().ForEach(y =>
            {
                PortPlanningActivityDetail portActivity = new PortPlanningActivityDetail
                {
                    AssociationTypeId = string.IsNullOrWhiteSpace(y.InspectionId) ? VesselModuleAssociationType.VisitList.GetKeyValue() : VesselModuleAssociationType.VisitInspection.GetKeyValue(),
                    PosId = SelectedPort.PosId,
                    FromDate = y.NextDueDate,
                    StatusId = PortPlanningStatus.Active.GetKeyValue(),
                    Title = y.InspectionType,
                    VesselId = _vesselId,
                    VlkIdModule = VesselModules.PSCChemical.GetKeyValue(),
                    ModuleAssociationDetail = new VesModuleAssociationDetail
                    {
                        AssociationTypeId = string.IsNullOrWhiteSpace(y.InspectionId) ? VesselModuleAssociationType.VisitList.GetKeyValue() : VesselModuleAssociationType.VisitInspection.GetKeyValue(),
                        RelatedId = !string.IsNullOrWhiteSpace(y.InspectionId) ? y.InspectionId : y.InspectionTypeId,
                        RelatedTo = !string.IsNullOrWhiteSpace(y.InspectionId) ? VesselModuleAssociationTable.Rel_Vessel_Inspection.GetKeyValue() : VesselModuleAssociationTable.Rel_Vessel_InspectionType.GetKeyValue(),
                        SourceName = VesselModuleAssociationTable.Rel_Vessel_PortPlanning.GetKeyValue(),
                        VesId = _vesselId
                    }

                };
                portPlanningList.Add(portActivity);
            });
            // The save runs without being awaited, so Save returns before the request completes.
            Task task = SaveAsync(portPlanningList);
        }
        private async Task SaveAsync(List<PortPlanningActivityDetail> portPlanningList)
        {
            UpdateResponse<bool> response = null;
            // Takes a fresh token of its own rather than the one the loads used.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.PortPlanningService.SavePortActivities(portPlanningList, true, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // A null response, which is what a cancellation leaves, or a false result shows
            // nothing and leaves the popup open.
            if (response != null && response.Result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Port activity added successfully.");
                // First notifies port planning listeners for the module and port, then sends true
                // to the opener's token, and only then closes.
                Messenger.Default.Send(new PortPlanningMessenger { VlkIdModule = VesselModules.PSCChemical.GetKeyValue(), PosId = SelectedPort.PosId });
                Messenger.Default.Send(true, _parentId);
                CloseAfterSave();
            }
        }
        /// <summary>
        /// Always assigns a header. When the id is blank, the call is cancelled or nothing is
        /// returned, it assigns an empty view model built from the navigation context.
        /// </summary>
        private async Task GetVesselHeader(CancellationToken token)
        {
            AddIsBusy();
            VesselPreview vesselDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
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
        /// Child view models are cleaned up and released before the base cleanup. Nulling
        /// SelectedPort also re-raises Save's enabled state.
        /// </summary>
        public override void Cleanup()
        {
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

        /// <summary>
        /// Assigning this only stores the id and raises the change; it does not reload the ports or
        /// the header.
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
