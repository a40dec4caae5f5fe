/*
 * Backs a dialog that shows one certificate work-order history record together with its component,
 * vessel header, component hierarchy and attachments. RefreshAsync reads ids from a dictionary
 * parameter into fields, points the attachment list at the history record, and then runs four
 * loads at the same time. Each load reads those fields and fills its own bindable property. The
 * component load also stores the system area id that component-detail navigation needs, and the
 * loaded work order decides whether the reschedule command is enabled. Cleanup releases the child
 * view models and drops the cached commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    public class CertificatesHistoryDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Keeps the last dictionary passed to RefreshAsync. If a later call passes something that
        /// is not a dictionary, the ids below keep their earlier values.
        /// </summary>
        private Dictionary<string, object> _parameter;
        private string _vesselId;
        private string _workOrderId;
        private string _workOrderHistoryId;
        private string _componentId;
        private string _jobId;
        /// <summary>
        /// Filled only by GetComponentDetails from the loaded component. Until then it stays null,
        /// and NavigateComponentDetail does nothing.
        /// </summary>
        private string _systemAreaId;
        /// <summary>
        /// The vessel menu item from the parameter. It supplies _vesselId and is passed on as-is
        /// when navigating to the component editor.
        /// </summary>
        private UserMenuItem _selectedVessel;
        private CertificateReportWorkOrderViewModel _workOrderDetails;
        private ComponentSearchResponseViewModel _componentDetails;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private DocumentDetailCollectionViewModel _attachments;
        private string _officeJobDescription;

        private RelayCommand _navigateComponentDetailCommand;
        private RelayCommand _rescheduleWorkOrderCommand;
        #endregion

        #region Properties
        public CertificateReportWorkOrderViewModel WorkOrderDetails
        {
            get { return _workOrderDetails; }
            set
            {
                Set(() => WorkOrderDetails, ref _workOrderDetails, value);
            }
        }
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set
            {
                Set(() => ComponentDetails, ref _componentDetails, value);
            }
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get
            {
                return _componentHierarchy;
            }
            set
            {
                Set(() => ComponentHierarchy, ref _componentHierarchy, value);
            }
        }
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => this.Attachments, ref _attachments, value); }
        }
        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set
            {
                Set(() => OfficeJobDescription, ref _officeJobDescription, value);
            }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                // Created on first access and cached. It has no can-execute check, so the command
                // is always enabled, and NavigateComponentDetail decides whether anything happens.
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        public RelayCommand RescheduleWorkOrderCommand
        {
            get
            {
                // Enabled only while the loaded work order reports a reschedule.
                // RaiseCommandChanges re-evaluates this after each refresh, because
                // WorkOrderDetails changes asynchronously.
                return _rescheduleWorkOrderCommand ?? (_rescheduleWorkOrderCommand = new RelayCommand(NavigateRescheduleHistory, CanNavigateRescheduleHistory));
            }
        }
        #endregion

        #region ctor
        public CertificatesHistoryDialogViewModel() : base("View History", "View History")
        {
            // In the designer, the dialog gets a sample work order so bindings have something to
            // show. At runtime all data comes from RefreshAsync.
            if (IsInDesignMode)
            {
                INavigationContext c = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                WorkOrderDetails = new CertificateReportWorkOrderViewModel(new CertificateReportWorkOrder
                {
                    DueDate = new DateTime(2018, 10, 10),
                    WorkDoneDate = new DateTime(2018, 10, 11),
                    Remarks = "Test"
                }, c);
            }
        }
        #endregion

        public async override Task RefreshAsync(object parameter)
        {
            // Must run first, because the attachment setup and all four loads read the id fields
            // it sets.
            ExtractParameters(parameter);

            #region Attachments
            // The attachment list is created once and reused on later refreshes. Only its
            // parameters are updated and reloaded.
            if (Attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters());
            }

            if (Attachments != null && Attachments.Parameters != null)
            {
                Attachments.Parameters.VesselId = _vesselId;
                // Attachments are keyed by the history record id, not the work order id, so each
                // history entry shows its own documents.
                Attachments.Parameters.SourceId = _workOrderHistoryId;
                Attachments.Parameters.DocumentSubModule = SubModule.WorkHistory;
                Attachments.Parameters.Category = DocumentCategory.WorkOrder;
                Attachments.Parameters.EtxId = "GLAS00000086";
            }
            Attachments.Refresh();
            #endregion
            // This busy marker covers all four loads and is removed in finally, so it is cleared
            // even when a load throws.
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            // Release is called before get, so the loads below receive the token obtained for this
            // call.
            CancellationToken cancelToken = GetCurrentCancellationToken();

            try
            {
                // parallel
                await Task.WhenAll(new[]
                {
                    GetWorkOrderHistoryDetails(cancelToken),
                    GetVesselHeaderDetail(),
                    GetComponentDetails(cancelToken),
                    GetComponentHierarchy(cancelToken),
                });
            }
            catch (OperationCanceledException)
            {
                // Do Nothing, this is Ok, previous refresh canceled
                // http://msdn.microsoft.com/en-us/library/hh524395.aspx
            }
            finally
            {
                RemoveIsBusy();
            }

            // Runs only when the loads finish without a non-cancellation exception. Such an
            // exception leaves RefreshAsync after the finally block, and the command state is then
            // not refreshed.
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            if (RescheduleWorkOrderCommand != null)
            {
                this.RescheduleWorkOrderCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #region Extract parameter
        /// <summary>
        /// The dictionary must contain all four keys, because the indexer throws
        /// KeyNotFoundException for a missing one. Convert.ToString turns a null value into an
        /// empty string, and _vesselId becomes null when VesselDetail is not a UserMenuItem.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            _parameter = parameter as Dictionary<string, object>;
            if (_parameter != null)
            {
                _workOrderId = Convert.ToString(_parameter["WorkOrderId"]);
                _workOrderHistoryId = Convert.ToString(_parameter["WorkOrderHistoryId"]);
                _componentId = Convert.ToString(_parameter["ComponentId"]);
                _selectedVessel = _parameter["VesselDetail"] as UserMenuItem;
                _vesselId = _selectedVessel?.Identifier;
            }
        }
        #endregion

        #region GetData
        private async Task GetComponentDetails(CancellationToken token)
        {
            ComponentSearchResponse componentDetail = null;
            try
            {
                // A blank component id skips the call, so ComponentDetails and _systemAreaId keep
                // whatever the previous refresh set.
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
            }
            catch (OperationCanceledException) { }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
                _systemAreaId = componentDetail.SystemAreaId;
            }
        }

        /// <summary>
        /// Get Vessel detail
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            // The header view model is created once. Later refreshes only change its vessel id and
            // reload it.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            // This load takes no cancellation token. It adds its own busy marker, removed in
            // finally, on top of the one RefreshAsync holds.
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
        /// Get Work Order details
        /// </summary>
        private async Task GetWorkOrderHistoryDetails(CancellationToken cancelToken)
        {
            CertificateReportWorkOrder result = null;
            try
            {
                // Without a history id no request is sent, and WorkOrderDetails keeps its earlier
                // value, which also keeps the reschedule command state as it was.
                if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetCertficateWorkOrderHistory(new GetCertficateWorkOrderHistoryRequest()
                    {
                        VesselId = _vesselId,
                        WorkOrderHistoryId = _workOrderHistoryId,
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (result != null)
            {
                WorkOrderDetails = new CertificateReportWorkOrderViewModel(result, NavigationContext);
                // The guideline text and the job description are joined on separate lines before
                // the HTML conversion. A null part is concatenated as an empty string, so for
                // example a null template gives a leading blank line followed by the description.
                OfficeJobDescription = result.GuidelineTemplate + Environment.NewLine + result.JobDescription;
                OfficeJobDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(OfficeJobDescription);
            }
        }

        /// <summary>
        /// Get Component Hierarchy
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                // Both ids are required. If either is blank, the empty list remains and the
                // property is set to null below.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI
                        .GetComponentHierarchy(new GetComponentHierarchyRequest()
                        {
                            VesselId = _vesselId,
                            ComponentId = _componentId,
                            SystemAreaId = null
                        }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (componentHierarchy != null &&
                componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy
                    .Select(x => new ComponentHierarchyResponseViewModel(x, base.NavigationContext)));
                // The list is reversed by Index, for example entries with Index 0, 1, 2 display as
                // 2, 1, 0. This assignment replaces the list built on the line before.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                // A null result, an empty result or a cancellation all clear the hierarchy rather
                // than keeping stale entries.
                ComponentHierarchy = null;
            }
        }
        #endregion

        #region Navigations
        private void NavigateComponentDetail()
        {
            // All three values come from earlier loads or parameters. If any is missing, for
            // example before GetComponentDetails has filled _systemAreaId, the command silently
            // does nothing.
            if (!string.IsNullOrWhiteSpace(_systemAreaId) &&
                !string.IsNullOrWhiteSpace(_componentId) &&
                _selectedVessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID,
                    _systemAreaId, _componentId, null, _selectedVessel);
            }
        }

        private bool CanNavigateRescheduleHistory()
        {
            return WorkOrderDetails != null && WorkOrderDetails.HasRescheduled;
        }

        private void NavigateRescheduleHistory()
        {
            // Dereferences WorkOrderDetails without a check and relies on
            // CanNavigateRescheduleHistory having kept the command disabled while it is null.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRescheduleDetail(NavigationContext,
                WorkOrderDetails.WorkOrderId, WorkOrderDetails.WorkOrderHistoryId);
        }
        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // Backing fields are cleared directly, so no property-change notifications are raised
            // during teardown.
            if (_workOrderDetails != null)
            {
                _workOrderDetails.Cleanup();
                _workOrderDetails = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }

            if (_componentHierarchy != null)
            {
                // Each hierarchy entry is cleaned up individually before the list is emptied and
                // dropped.
                _componentHierarchy.ForEach(component => component.Cleanup());
                _componentHierarchy.Clear();
                _componentHierarchy = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_attachments != null)
            {
                _attachments.Cleanup();
                _attachments = null;
            }

            // Dropping the cached commands makes the getters build new ones if this instance is
            // refreshed again.
            _navigateComponentDetailCommand = null;
            _rescheduleWorkOrderCommand = null;

            // Child view models are released before the base cleanup runs.
            base.Cleanup();
        }
        #endregion
    }
}
