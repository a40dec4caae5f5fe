/*
 * Edits the remark of a reported round work order entry and saves it. RefreshAsync reads
 * identifiers from the navigation parameters. It then loads the work order header, history record,
 * vessel header, component header and component hierarchy at once under one token. The history
 * record is wrapped as WorkOrderDetails, whose property changes re-check SaveCommand, and saving
 * is enabled only while the navigation context is dirty. A successful save sends the work order id
 * to listeners registered under the parent id, shows a confirmation and closes the view. Cleanup
 * detaches the property change handler before releasing the child view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RoundWorkOrder
{
    public partial class HmmRoundsEditRwdNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Variable
        /// <summary>
        /// Holds the dictionary passed to RefreshAsync. It is null for any other parameter type,
        /// and then the id fields keep their earlier values.
        /// </summary>
        private Dictionary<string, object> _parameter;
        private string _vesselId;
        private string _workOrderId;
        private string _workOrderHistoryId;
        private string _scheduleTaskId;
        private string _componentId;
        /// <summary>
        /// Used only as the messenger token after a successful save, so it must match the token the
        /// parent view registered with.
        /// </summary>
        private string _parentId;
        private string _jobId;
        /// <summary>
        /// Copied from the component header response. NavigateComponentDetail needs it to be
        /// non-blank.
        /// </summary>
        private string _systemAreaId;
        private UserMenuItem _selectedVessel;
        #endregion

        public HotelDefectWOHeaderDetailViewModel HeaderDetails { get { return _headerDetails; } set { Set(() => HeaderDetails, ref _headerDetails, value); } }
        private HotelDefectWOHeaderDetailViewModel _headerDetails;

        public ComponentSearchResponseViewModel ComponentDetails { get { return _componentDetails; } set { Set(() => ComponentDetails, ref _componentDetails, value); } }
        private ComponentSearchResponseViewModel _componentDetails;

        public VesselHeaderDetailViewModel VesselHeaderDetail { get { return _vesselHeaderDetail; } set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); } }
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy { get { return _componentHierarchy; } set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); } }
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;

        public HDMReportWorkOrderViewModel WorkOrderDetails { get { return _workOrderDetails; } set { Set(() => WorkOrderDetails, ref _workOrderDetails, value); } }
        private HDMReportWorkOrderViewModel _workOrderDetails;

        public RelayCommand NavigateComponentDetailCommand { get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); } }

        private RelayCommand _navigateComponentDetailCommand;


        /// <summary>
        /// Its enabled state comes from CanReportWorkDone and is refreshed through
        /// RaiseCommandChanges, which every WorkOrderDetails property change triggers.
        /// </summary>
        public RelayCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new RelayCommand(ReportWorkDone, CanReportWorkDone)); } }

        private RelayCommand _saveCommand;

        public HmmRoundsEditRwdNavigationViewModel() : base("Edit Report Work Done", "Edit Report Work Done", null)
        {

        }
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetHeaderDetails();

        }

        /// <summary>
        /// Called on each WorkOrderDetails property change, so the Save button re-checks the dirty
        /// flag while the user edits the remark.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        private void ExtractParameters(object parameter)
        {
            _parameter = parameter as Dictionary<string, object>;

            if (_parameter != null)
            {
                // Convert.ToString turns a null value into an empty string, which the lookups
                // treat as "skip". A missing key throws KeyNotFoundException.
                _workOrderId = Convert.ToString(_parameter["WorkOrderId"]);
                _workOrderHistoryId = Convert.ToString(_parameter["WorkOrderHistoryId"]);
                _componentId = Convert.ToString(_parameter["ComponentId"]);
                _parentId = Convert.ToString(_parameter["ParentId"]);
                // This view reads the vessel from "SelectedVessel". A value of another type yields
                // null for both _selectedVessel and _vesselId.
                _selectedVessel = _parameter["SelectedVessel"] as UserMenuItem;
                _vesselId = _selectedVessel?.Identifier;
            }
        }

        private async Task GetHeaderDetails()
        {
            AddIsBusy();
            // The previous token is released first, so this load gets a fresh token.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            try
            {
                // Each lookup swallows its own cancellation. Any other exception leaves
                // RefreshAsync after the finally block has cleared the busy state.
                await Task.WhenAll(
                    GetWorkOrderHeaderDetails(token),
                    GetWorkOrderHistoryDetails(token),
                    GetVesselHeaderDetail(),
                    GetComponentDetails(token),
                    GetSystemAreaPath(_componentId, token));
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

        }

        private async Task GetComponentDetails(System.Threading.CancellationToken token)
        {
            ComponentSearchResponse componentDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException) { }
            // Stays null on a blank id or cancellation, leaving ComponentDetails and _systemAreaId
            // unchanged.
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
                _systemAreaId = componentDetail.SystemAreaId;
            }
        }
        private async Task GetVesselHeaderDetail()
        {
            // Created once and reused. Only VesselId changes before each reload, and this lookup
            // is not given the shared token.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail =
                    new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }


        private void NavigateComponentDetail()
        {
            // Does nothing until the component header lookup has supplied a system area id and a
            // vessel was passed in.
            if (!string.IsNullOrWhiteSpace(_systemAreaId) &&
                !string.IsNullOrWhiteSpace(_componentId) &&
                _selectedVessel != null)
            {
                VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext, ID,
                       _systemAreaId, _componentId, null, this._selectedVessel,
                       null, true, false, false);
            }
        }


        private async Task GetWorkOrderHistoryDetails(CancellationToken cancelToken)
        {
            // The raw record is kept in a local and exposed only through the WorkOrderDetails
            // wrapper. It stays null on a blank id or cancellation, and then WorkOrderDetails is
            // left unchanged.
            HDMReportWorkOrder _workOrderHistoryDetail = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
                {
                    _workOrderHistoryDetail =
                        await VMService.DataService.VesselHDMService.GetRoundWOHistoryDetail(_workOrderHistoryId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            if (_workOrderHistoryDetail != null)
            {
                WorkOrderDetails = new HDMReportWorkOrderViewModel(_workOrderHistoryDetail, NavigationContext);
                // This subscription is what keeps SaveCommand's enabled state current. Cleanup
                // removes it.
                WorkOrderDetails.PropertyChanged += WorkOrderDetails_PropertyChanged;
                // The remark check is replaced with a delegate that returns true for every remark.
                WorkOrderDetails.ValidateRwdRemarks = () => { return true; };
            }
        }

        private void WorkOrderDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            HotelDefectWOHeaderDetail data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselHDMService
                            .GetHMMWOHeaderDetail(new
                                Common.Model.VesselHDM.GetHMMWOHeaderDetailRequest()
                            {
                                VesselId = _vesselId,
                                HdwId = _workOrderId
                            }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            if (data != null)
            {
                HeaderDetails =
            new HotelDefectWOHeaderDetailViewModel(data, NavigationContext);
            }

        }

        private async Task GetSystemAreaPath(string componentCategoryId, CancellationToken cancelToken)
        {

            // Because the list starts empty, a cancelled request reaches the else branch and sets
            // ComponentHierarchy to null.
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                // The request uses the _componentId field with SystemAreaId null, and is sent even
                // when the component id is blank.
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new Common.Model.VesselDetails.GetComponentHierarchyRequest() { VesselId = _vesselId, ComponentId = _componentId, SystemAreaId = null }, cancelToken);
            }
            catch (OperationCanceledException) { }
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Sorted by Index from highest to lowest. For example, indexes 0, 1, 2 become 2,
                // 1, 0.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        private bool CanReportWorkDone()
        {
            // Save is enabled only when a navigation context exists and reports unsaved changes.
            // With no context it stays disabled.
            return NavigationContext != null && NavigationContext.IsDirty;
        }
        private void ReportWorkDone()
        {
            // Nothing is saved when no history record was loaded or Validate returns false.
            if (WorkOrderDetails != null && WorkOrderDetails.Validate())
            {
                // The save task is discarded rather than awaited, so the command returns at once.
                // The success handling happens inside SaveEditReportWorkDoneAsync.
                _ = SaveEditReportWorkDoneAsync();
            }
        }
        private async Task SaveEditReportWorkDoneAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> result = null;
            try
            {
                // Only the history id and the edited remark are sent, with RefetchAfterSave set to
                // false.
                result = await VMService.DataService.VesselHDMService.
                            UpdateHMMReportedRoundWO(new Common.Model.VesselHDM.UpdateHMMReportedRoundWORequest()
                            {
                                HrwId = _workOrderHistoryId,
                                Remark = WorkOrderDetails.Remark,
                                RefetchAfterSave = false
                            }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // After cancellation result stays null, so nothing is announced and the view stays
            // open. A response with OperationSuccess false is also passed over here without a
            // message.
            if (result != null && result.OperationSuccess)
            {
                // MVVM Light delivers this string only to recipients registered for string
                // messages with _parentId as their token.
                Messenger.Default.Send(_workOrderId, _parentId);
                VMService.DialogService.AlertOnUI(MessageType.INFO, "Report work done edited successfully.");
                CloseAfterSave();
            }
        }

        public override void Cleanup()
        {
            if (_headerDetails != null) { _headerDetails.Cleanup(); _headerDetails = null; }
            if (_componentDetails != null) { _componentDetails.Cleanup(); _componentDetails = null; }
            if (_componentHierarchy != null)
            {
                _componentHierarchy.ForEach(component => component.Cleanup());
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_workOrderDetails != null)
            {
                // The handler is detached before the wrapper is cleaned up, so changes raised
                // during its cleanup no longer reach RaiseCommandChanges. The wrapper's event then
                // also stops referencing this view model.
                _workOrderDetails.PropertyChanged -= WorkOrderDetails_PropertyChanged;
                _workOrderDetails.Cleanup();
                _workOrderDetails = null;
            }
            // Dropping the cached command means a later read of NavigateComponentDetailCommand
            // builds a new RelayCommand.
            _navigateComponentDetailCommand = null;
            base.Cleanup();
        }
    }
}
