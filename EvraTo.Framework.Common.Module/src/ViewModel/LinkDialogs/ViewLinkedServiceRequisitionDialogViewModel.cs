/*
 * Loads a work order's linked service requisitions for a dialog, together with the vessel header,
 * component hierarchy, component details and work order header, and lets the user mark links as
 * deleted and submit the unlink. RefreshAsync first copies identifiers from the navigation
 * parameter into fields, then runs five loads at the same time, each filling its own bindable
 * properties from those fields. Each linked requisition row is given OnDeletedChanged as its
 * callback, which recounts the remaining links, marks the view model dirty and re-evaluates
 * SaveCommand. Save sends only the rows marked deleted that carry a VmaId, and SaveAsync then
 * closes the dialog unless the service call throws.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Document;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.API;
using LinkedModuleDetailRequest = EvraTo.Contracts.Custom.Common.LinkedModuleDetailRequest;
using VesselModuleAssociationTable = EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationTable;
using LinkedOrderRequisitionDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.LinkedOrderRequisitionDetailViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.LinkDialogs
{
    public class ViewLinkedServiceRequisitionDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Identifiers set by ExtractParameter; they decide which service calls the loaders make,
        /// so they must be set before the loads start.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        private string _workOrderId;
        private string _scheduleTaskId;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetails;
        private WorkOrderHeaderDetailViewModel _headerDetails;
        /// <summary>
        /// Stays null when the service returns no links, and GetLinkedRequisition only loads while
        /// it is null.
        /// </summary>
        private SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> _linkedRequisition;
        /// <summary>
        /// Number of linked rows not marked deleted, kept current by SetCount.
        /// </summary>
        private int _linkedCount;
        private bool _isViewMode;
        private RelayCommand _saveCommand;
        #endregion

        #region Properties
        public VesselHeaderDetailViewModel VesselHeaderDetail { get { return _vesselHeaderDetail; } set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); } }
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy { get { return _componentHierarchy; } set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); } }
        public ComponentSearchResponseViewModel ComponentDetails { get { return _componentDetails; } set { Set(() => ComponentDetails, ref _componentDetails, value); } }
        public WorkOrderHeaderDetailViewModel HeaderDetails { get { return _headerDetails; } set { Set(() => HeaderDetails, ref _headerDetails, value); } }
        public SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> LinkedRequisition { get { return _linkedRequisition; } set { Set(() => LinkedRequisition, ref _linkedRequisition, value); } }
        public int LinkedCount { get { return _linkedCount; } set { Set(() => LinkedCount, ref _linkedCount, value); } }
        public bool IsViewMode { get { return _isViewMode; } set { Set(() => IsViewMode, ref _isViewMode, value); } }

        public RelayCommand SaveCommand
        {
            // Created lazily on first access; CanSave is only re-checked when RaiseCommandChanges
            // runs.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        #region Override Functions
        public override async Task RefreshAsync(object parameter)
        {
            // Must run first, because every loader reads the identifier fields, and SetTitle reads
            // IsViewMode.
            ExtractParameter(parameter);

            SetTitle();

            // Cancellation Token
            var token = GetCurrentCancellationToken();

            // One token is shared by four of the loaders; GetVesselHeaderDetail takes none. Those
            // four swallow OperationCanceledException, so cancelling leaves their properties
            // unfilled without faulting this await.
            await Task.WhenAll(GetComponentHierarchy(token)
                             , GetVesselHeaderDetail()
                             , GetComponentDetails(token)
                             , GetLinkedRequisition(token)
                             , GetWorkOrderDetails(token));
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Functions
        private void ExtractParameter(object parameter)
        {
            // A parameter of any other type leaves the fields and IsViewMode as they were, which
            // is null and false on the first refresh.
            if (parameter != null && parameter is CommonViewNavigationParameter)
            {
                var commonParam = (CommonViewNavigationParameter)parameter;
                _vesselId = commonParam.VesselId;
                _componentId = commonParam.ComponentId;
                _workOrderId = commonParam.WorkOrderId;
                _scheduleTaskId = commonParam.ScheduleTaskId;
                IsViewMode = commonParam.IsViewMode;
            }
        }

        private void SetTitle()
        {
            // In view mode the title is not changed here.
            if (IsViewMode == false)
            {
                Title = "Unlink Service Requisition";
            }
        }
        #endregion

        #region API Functions
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            // Starts as an empty list, so missing ids or a cancelled call fall through to the
            // branch that sets ComponentHierarchy to null.
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();

            try
            {
                // Both vessel and component ids are required; if either is blank, no call is made.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null
                    }
                 , cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Reorders by Index from highest to lowest. For example, indexes 0, 1, 2 become 2,
                // 1, 0. The second assignment raises a second change notification.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once and reused on later refreshes; only its vessel
            // id is updated.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;

            // Busy state is paired with RemoveIsBusy in finally, so it is released even if
            // RefreshDetail throws.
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

        private async Task GetComponentDetails(CancellationToken cancelToken)
        {
            ComponentSearchResponse componentDetail = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {

            }

            // Unlike the hierarchy loader, a missing result leaves the previous ComponentDetails
            // in place instead of clearing it.
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }


        }

        private async Task GetWorkOrderDetails(CancellationToken cancelToken)
        {
            WorkOrderHeaderDetail data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    // With a schedule task id, the header comes from VesselServiceCoreAPI. Without
                    // one, the work is treated as unplanned and the header comes from
                    // VesselPMSService.
                    if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
                    {
                        data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, cancelToken);
                    }
                    else
                    {
                        data = await VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(_workOrderId, cancelToken);
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }

            // HeaderDetails keeps its earlier value when nothing was loaded.
            if (data != null)
            {
                HeaderDetails = new WorkOrderHeaderDetailViewModel(data, NavigationContext, _vesselId);
            }
        }

        private async Task GetLinkedRequisition(CancellationToken token)
        {
            // Loads only once per view model: after rows are assigned, later refreshes skip this.
            // If no rows came back, LinkedRequisition stays null and the next refresh asks again.
            if (LinkedRequisition == null && !string.IsNullOrWhiteSpace(_workOrderId))
            {
                List<LinkedOrderRequisitionDetail> linkedOrderRequisitionDetails = null;

                // Uses the same source table, related table and association type that SaveAsync
                // writes, so the rows shown are the ones an unlink can target.
                LinkedModuleDetailRequest request = new LinkedModuleDetailRequest()
                {
                    VesselId = _vesselId,
                    IsSource = false,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.TblWorkRequestHeader),
                    SourceId = _workOrderId,
                    RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.TblRequisitionHeader),
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrderServiceReq),
                };

                try
                {
                    linkedOrderRequisitionDetails = await VMService.DataService.InspectionManagerAPI.GetLinkedOrders(request, token);
                }
                catch (OperationCanceledException)
                {

                }

                if (linkedOrderRequisitionDetails != null && linkedOrderRequisitionDetails.Any())
                {
                    // Each row gets the vessel id and the OnDeletedChanged callback, which keeps
                    // LinkedCount and SaveCommand in step with its deleted flag.
                    LinkedRequisition = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(NavigationContext, linkedOrderRequisitionDetails.Select(x => new LinkedOrderRequisitionDetailViewModel(x, NavigationContext, true)
                    {
                        VesselId = _vesselId,
                        OnDeletedChanged = OnDeletedChanged
                    }));
                }

                // Runs even when nothing was returned, giving a count of 0.
                SetCount();
            }
        }
        #endregion

        #region Fluent Function
        /// <summary>
        /// Called by a row through its OnDeletedChanged callback.
        /// </summary>
        private void OnDeletedChanged()
        {
            AddIsDirty();
            SetCount();
            // Runs last, so CanSave sees the updated rows when the command state is re-checked.
            RaiseCommandChanges();
        }

        private void SetCount()
        {
            // For example, three rows with one marked deleted give a count of 2; a null or empty
            // collection gives 0.
            LinkedCount = LinkedRequisition != null && LinkedRequisition.Any() ? LinkedRequisition.Count(x => !x.IsDeleted) : 0;
        }
        #endregion

        #region CanSave/Save
        private bool CanSave()
        {
            // Save is enabled only when at least one row is marked deleted and has a non-blank
            // VmaId; deleted rows without a VmaId never enable it.
            return (LinkedRequisition != null && LinkedRequisition.Any(x => x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)));
        }

        private void Save()
        {
            // Repeats the CanSave test, because Execute can be called without the command checking
            // CanExecute first.
            if ((LinkedRequisition != null && LinkedRequisition.Any(x => x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId))))
            {
                // The save runs without being awaited so the command handler returns at once;
                // SaveAsync handles its own exceptions and reports failures to the user.
                _ = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest();
            request.SourcePkId = _workOrderId;
            request.ModuleAssociations = new List<VesModuleAssociationDetail>();

            // Collects the same rows CanSave looks for; each entry carries IsDeleted true and its
            // VmaId, along with the order, company and vessel keys.
            LinkedRequisition.Where(x => x.IsDeleted && !string.IsNullOrWhiteSpace(x.VmaId)).ForEach(detail =>
            {
                VesModuleAssociationDetail item = new VesModuleAssociationDetail()
                {
                    AssociationTypeId = EnumsHelper.GetKeyValue(VesselModuleAssociationType.WorkOrderServiceReq),   
                    RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.TblRequisitionHeader),
                    RelatedId = detail.OrderId,
                    SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.TblWorkRequestHeader),
                    VesId = _vesselId,
                    SourceId = _workOrderId,
                    CoyId = detail.CoyId,
                    OrderNo = detail.OrderNumber,
                    IsDeleted = detail.IsDeleted,
                    VmaId = detail.VmaId
                };

                request.ModuleAssociations.Add(item);
            });

            // When nothing was collected, no service call is made and the dialog still closes
            // below.
            if (request.ModuleAssociations != null && request.ModuleAssociations.Any())
            {
                UpdateResponse<bool> response = null;
                AddIsBusy();
                try
                {
                    // Fetches the current cancellation token at save time instead of reusing the
                    // one from RefreshAsync.
                    response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception ex)
                {
                    // Any other failure is shown to the user and returns before CloseAfterSave, so
                    // the dialog stays open with its rows still marked; the finally block still
                    // clears the busy state.
                    VMService.DialogService.AlertOnUI(MessageType.Information, ex.Message);
                    return;
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves response null, so no success message is shown.
                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Service Requisition Unlinked successfully.");
                }
            }

            // The dialog closes whether the call succeeded, returned null or was cancelled, so an
            // unlink that returns null still dismisses the dialog without an alert.
            CloseAfterSave();
        }
        #endregion

        #region Clean Up 
        /// <summary>
        /// Releases the child view models and drops references to them and to the command, then
        /// runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_componentHierarchy != null)
            {
                // The list is cleared before the field is set to null.
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_headerDetails != null)
            {
                _headerDetails.Cleanup();
                _headerDetails = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setter raises a change notification but starts no reload. ExtractParameter writes
        /// the field directly, replacing this value on the next refresh without raising a
        /// notification.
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

        /// <summary>
        /// Same pattern as VesselId: setting it notifies bindings only, and the next
        /// ExtractParameter overwrites it.
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                _componentId = value;
                RaisePropertyChanged(() => ComponentId);
            }
        }
    }
}
