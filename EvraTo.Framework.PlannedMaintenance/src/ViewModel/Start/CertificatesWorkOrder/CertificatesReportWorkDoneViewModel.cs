/*
 * Runs a page for reporting work done on a certificate work order, or for editing an earlier
 * report when a work order history id is passed in. RefreshAsync copies the navigation parameters
 * into the private id fields and points the attachment list at the current vessel and history
 * record. It then loads the vessel header, the work order, the component details and the component
 * breadcrumb in parallel, and loads supporting ship work orders only afterwards. Save validates
 * the work order and saves it. When the work order reports a successful save, the parent page is
 * messaged, dirty attachments are uploaded against the saved history id, and the page closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Document;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CertificatesWorkOrder
{
    public class CertificatesReportWorkDoneViewModel : BaseNavigationViewModel
    {
        #region Data Members

        /// <summary>
        /// Used as the Messenger token when a successful save is announced, so only a recipient
        /// registered under this id receives it.
        /// </summary>
        private string _parentId = string.Empty;
        private string _vesselId = string.Empty;
        private string _workOrderId = string.Empty;
        /// <summary>
        /// A non-empty value switches the page into edit mode and makes the work order load from
        /// history rather than from the open work order.
        /// </summary>
        private string _workOrderHistoryId = string.Empty;

        private string _componentId = string.Empty;
        /// <summary>
        /// Filled only from the loaded component detail; NavigateComponentDetail does nothing while
        /// it is empty.
        /// </summary>
        private string _systemAreaId = string.Empty;
        private UserMenuItem _selectedVessel = null;

        private bool _isInEditMode = false;

        private CertificateReportWorkOrderViewModel _workOrderDetails = null;
        private VesselHeaderDetailViewModel _vesselHeaderDetail = null;

        private ComponentSearchResponseViewModel _componentDetails = null;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy = null;

        private DocumentDetailCollectionViewModel _attachments = null;
        private string _officeJobDescription = null;

        private SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel> _supportingSWO = null;
        /// <summary>
        /// Written only in GetSupportingWorkOrders, which raises HasSupportingSWO itself because
        /// the property has no setter.
        /// </summary>
        private bool _hasSupportingSWO = false;

        private RelayCommand _saveCommand = null;
        private RelayCommand _navigateComponentDetailCommand = null;

        #endregion

        #region Properties

        public CertificateReportWorkOrderViewModel WorkOrderDetails
        {
            get { return _workOrderDetails; }
            set { Set(() => WorkOrderDetails, ref _workOrderDetails, value); }
        }

        /// <summary>
        /// Gets and sets the Vessel header detail
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }


        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }

        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => this.Attachments, ref _attachments, value); }
        }
        /// <summary>
        /// Gets and sets edit mode for Certificate report work done view
        /// </summary>
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set { Set(() => IsInEditMode, ref _isInEditMode, value); }
        }
        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        public SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel> SupportingSWO
        {
            get { return _supportingSWO; }
            set { Set(() => SupportingSWO, ref _supportingSWO, value); }
        }

        public bool HasSupportingSWO
        {
            get { return _hasSupportingSWO; }
        }

        public RelayCommand SaveCommand
        {
            // Built lazily on first access; Cleanup nulls the field, so a later access builds a
            // fresh command. Its enabled state comes from CanReportWorkDone.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(ReportWorkDone, CanReportWorkDone)); }
        }

        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
            }
        }

        #endregion

        #region Constructor

        public CertificatesReportWorkDoneViewModel()
            : base("Issue Details", "Issue Details")
        {
            // Only the designer gets a sample work order; at run time WorkOrderDetails stays null
            // until GetWorkOrderDetails runs.
            if (IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                WorkOrderDetails = new CertificateReportWorkOrderViewModel(new EvraTo.Contracts.Custom.PlannedMaintenance.CertificateReportWorkOrder()
                {
                    DueDate = new DateTime(2018, 10, 10),
                    WorkDoneDate = new DateTime(2018, 10, 11)
                }, navigationContext);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Expects a dictionary holding the SelectedVessel, ParentId, WorkOrderId, ComponentId and
        /// WorkOrderHistoryId keys; the indexer throws if any key is absent. Anything that is not a
        /// dictionary leaves the previous ids in place. For example, an empty WorkOrderHistoryId
        /// gives a new report, while a non-empty one retitles the page and turns on edit mode.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            var navParam = parameter as Dictionary<string, object>;

            if (navParam != null)
            {
                _selectedVessel = navParam["SelectedVessel"] as UserMenuItem;
                _parentId = Convert.ToString(navParam["ParentId"]);
                _workOrderId = Convert.ToString(navParam["WorkOrderId"]);
                _componentId = Convert.ToString(navParam["ComponentId"]);
                _workOrderHistoryId = Convert.ToString(navParam["WorkOrderHistoryId"]);
                if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
                {
                    this.Title = "Edit Issue Details";
                    IsInEditMode = true;
                }
                if (_selectedVessel != null)
                {
                    _vesselId = _selectedVessel.Identifier;
                }

            }

            // Created only once per instance. The collection-changed handler re-evaluates Save, so
            // adding or removing an attachment can enable the command.
            if (Attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new EvraTo.Framework.Common.ModuleNavigation.Common.AttachmentParameters());
                Attachments.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            // Parameters are set again on every refresh so they follow the current vessel and
            // history id; for a new report SourceId stays empty until the save returns a history
            // id.
            if (Attachments != null && Attachments.Parameters != null)
            {
                Attachments.Parameters.VesselId = _vesselId;
                Attachments.Parameters.SourceId = _workOrderHistoryId;
                Attachments.Parameters.DocumentSubModule = SubModule.SWO;
                Attachments.Parameters.Category = DocumentCategory.CertificateDetail;
                Attachments.Parameters.EtxId = "GLAS00000086";
            }

            Attachments.Refresh();

            // A new token is created for this refresh and passed to the work order, component and
            // breadcrumb loads; the vessel header load takes none.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                // The second batch waits for the first because GetSupportingWorkOrders reads
                // ReschedulePorRequestId from the loaded work order. Cancellation is swallowed,
                // and the busy count is always decremented.
                await Task.WhenAll(GetVesselHeaderDetail(), GetWorkOrderDetails(cancelToken), GetComponentDetails(cancelToken), GetComponentHierarchy(cancelToken));
                await Task.WhenAll(GetSupportingWorkOrders());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void RaiseCommandChanges()
        {
            // Re-evaluates CanReportWorkDone so the Save button follows the dirty state of the
            // work order and attachments.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Blocks closing until the work order has loaded and while it is busy, for example
            // during a save.
            return WorkOrderDetails != null && !WorkOrderDetails.IsBusy;
        }

        #region Component Detail

        /// <summary>
        /// Does nothing when there is no component id. If the call is cancelled or returns null,
        /// both ComponentDetails and the system area id keep their previous values.
        /// </summary>
        private async Task GetComponentDetails(CancellationToken token)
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

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
                _systemAreaId = componentDetail.SystemAreaId;
            }
        }

        #endregion

        #region Component Breadcrumb

        /// <summary>
        /// Needs both a vessel id and a component id. An empty or null result sets
        /// ComponentHierarchy to null, so the breadcrumb has nothing to show.
        /// </summary>
        private async Task GetComponentHierarchy(CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null
                    },cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                // Sorts by descending Index; for example, indexes 0, 1, 2 become 2, 1, 0. The
                // property is assigned twice, so two change notifications are raised.
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        #endregion

        /// <summary>
        /// With a history id it fetches the saved report, otherwise the open work order's report
        /// details. Without a vessel id, or when nothing comes back, an empty work order view model
        /// is used instead.
        /// </summary>
        private async Task GetWorkOrderDetails(CancellationToken cancelToken)
        {
            CertificateReportWorkOrder workOrderDetail = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
                    {
                        workOrderDetail = await VMService.DataService.VesselServiceCoreAPI.GetCertficateWorkOrderHistory(new GetCertficateWorkOrderHistoryRequest
                        {
                            VesselId = this._vesselId,
                            WorkOrderHistoryId = this._workOrderHistoryId,
                        }, cancelToken);
                    }
                    else
                    {
                        workOrderDetail = await VMService.DataService.VesselServiceCoreAPI.GetCertficateWODetailForReport(new GetCertficateWODetailForReportRequest
                        {
                            VesselId = this._vesselId,
                            WorkOrderId = this._workOrderId,
                        }, cancelToken);
                    }

                }
            }
            catch (OperationCanceledException) { }

            if (workOrderDetail != null)
            {
                WorkOrderDetails = new CertificateReportWorkOrderViewModel(workOrderDetail, NavigationContext);
                // Office text is the guideline template, a line break, then the job description.
                OfficeJobDescription = workOrderDetail.GuidelineTemplate + "<br/>";

                // Plain text such as "Check valve" is converted to HTML by SharedFunctions. A
                // description already starting with the DOCTYPE marker is appended unchanged. So
                // is an empty one, and a null description appends nothing.
                if (!string.IsNullOrWhiteSpace(workOrderDetail.JobDescription) && !workOrderDetail.JobDescription.StartsWith("<!DOCTYPE html"))
                {
                    OfficeJobDescription += SharedFunctions.GetJobDescriptionInHtmlFormat(workOrderDetail.JobDescription);
                }
                else // old SWO data scenario, where contains html code
                {
                    OfficeJobDescription += workOrderDetail.JobDescription;
                }
            }
            else
            {
                WorkOrderDetails = new CertificateReportWorkOrderViewModel(NavigationContext);
            }

            if (WorkOrderDetails != null)
            {
                // Handlers are attached to whichever instance was just created; Cleanup detaches
                // them from the current one.
                WorkOrderDetails.PropertyChanged += WorkOrderDetails_PropertyChanged;
                WorkOrderDetails.SaveExecuted += WorkOrderDetails_SaveExecuted;
            }
        }

        /// <summary>
        /// Reuses an existing header view model and only updates its vessel id. It keeps its own
        /// busy increment so the header counts toward the page's busy state.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        #region Save

        /// <summary>
        /// The save outcome is not returned here; it arrives through the work order's SaveExecuted
        /// event.
        /// </summary>
        private async Task ReportWorkDoneAsync()
        {
            AddIsBusy();
            try
            {
                await WorkOrderDetails.Save();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Stops silently when the work order is missing or fails validation. Otherwise it copies
        /// the component's active flag and any supporting work order ids into the work order, then
        /// starts the save without waiting for it.
        /// </summary>
        private void ReportWorkDone()
        {
            bool isSaveValid = true;

            isSaveValid = WorkOrderDetails != null && WorkOrderDetails.Validate();

            if (isSaveValid)
            {
                if (ComponentDetails != null)
                {
                    WorkOrderDetails.IsComponentActiveWhileRWD = ComponentDetails.IsActive;
                }

                if (SupportingSWO != null && SupportingSWO.Any())
                {
                    // Replaces the entity's list only when there are supporting work orders; with
                    // none loaded, the existing value is left as it is.
                    WorkOrderDetails.Entity.SupportingWorkOrderIds = SupportingSWO.Select(x => x.WorkOrderId).ToList();
                }

                var task = ReportWorkDoneAsync();
            }
        }

        private void WorkOrderDetails_SaveExecuted(object sender, EventArgs<bool> e)
        {
            // Reacts only to a successful save, that is when Data is true. A failed save leaves
            // the page open with its attachments not uploaded.
            if (e != null && e.Data)
            {
                Messenger.Default.Send(true, _parentId);
                // Uses the history id the save just produced, which is what links new attachments
                // to the report.
                var task = SaveAttachments(WorkOrderDetails.WorkOrderHistoryId);
            }
        }

        #endregion

        private void WorkOrderDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// True if the work order is dirty or any attachment is dirty or new. For example, an
        /// untouched work order with one new attachment still enables Save.
        /// </summary>
        private bool CanReportWorkDone()
        {
            return (WorkOrderDetails != null && WorkOrderDetails.IsDirty)
                || (Attachments != null && Attachments.Any(x => x.IsDirty || x.IsNew));
        }

        #region Attachments Tile

        /// <summary>
        /// Uploads only attachments flagged IsDirty, after stamping each with the vessel and
        /// history id. With an empty history id no upload happens, but the page still closes.
        /// </summary>
        private async Task SaveAttachments(string workOrderHistoryId)
        {
            if (!string.IsNullOrWhiteSpace(workOrderHistoryId))
            {
                AddIsBusy();
                try
                {
                    if (Attachments != null && Attachments.Any(x => x.IsDirty))
                    {
                        Attachments.Where(x => x.IsDirty).ToList().ForEach(y => { y.VesId = _vesselId; y.SourceId = workOrderHistoryId; });
                        await Attachments.UploadAttachments(_vesselId, workOrderHistoryId, DocumentCategory.CertificateDetail);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // Clears the busy state entirely, not by one step, before the page closes.
                    ClearIsBusy();
                }
            }

            CloseAfterSave();
        }
        #endregion

        #region Component Navigation

        private void NavigateComponentDetail()
        {
            // All three values must be present. The system area id exists only after
            // GetComponentDetails has loaded a component, so navigation is a no-op before then.
            if (!string.IsNullOrWhiteSpace(_systemAreaId)
                && !string.IsNullOrWhiteSpace(_componentId)
                && _selectedVessel!=null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, _systemAreaId, _componentId, null, _selectedVessel, null, true, false, false);
            }
        }
        #endregion

        #region Supporting SWO

        /// <summary>
        /// Runs its own busy increment and its own cancellation token, separate from the one
        /// RefreshAsync passed to the first batch of loads.
        /// </summary>
        private async Task GetSupportingWorkOrders()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            List<UnplannedWorkOrderDetail> supportingSWO = null;
            try
            {
                // Only work orders carrying a reschedule request id have supporting work orders to
                // fetch; the vessel id is taken from the selected vessel.
                if (WorkOrderDetails != null && !string.IsNullOrWhiteSpace(WorkOrderDetails.ReschedulePorRequestId))
                {
                    supportingSWO = await VMService.DataService.VesselServiceCoreAPI.GetSupportingShipsWODetail(new GetSupportingShipsWODetailRequest()
                    {
                        VesselId = _selectedVessel.Identifier,
                        PorRequestId = WorkOrderDetails.ReschedulePorRequestId
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (supportingSWO != null && supportingSWO.Any())
            {
                // On success, each loaded item is wrapped in a view model. Otherwise an empty
                // collection is assigned, so SupportingSWO is non-null after this method runs.
                SupportingSWO = new SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel>(NavigationContext, supportingSWO.Select(x => new UnplannedWorkOrderDetailViewModel(x, NavigationContext)));
            }
            else
            {
                SupportingSWO = new SpecialisedObservableCollection<UnplannedWorkOrderDetailViewModel>(NavigationContext);
            }

            // With the collection always assigned above, this is true exactly when at least one
            // supporting work order was loaded.
            _hasSupportingSWO = SupportingSWO != null && SupportingSWO.Any();

            //Raise the property changed materially, if the service execution is cancelled
            RaisePropertyChanged(() => HasSupportingSWO);
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Event handlers are removed before each child is cleaned up so no handler runs against a
        /// released work order. Each child is then nulled, and the command fields are reset so new
        /// commands are built if the page is used again.
        /// </summary>
        public override void Cleanup()
        {
            if (WorkOrderDetails != null)
            {
                WorkOrderDetails.PropertyChanged -= WorkOrderDetails_PropertyChanged;
                WorkOrderDetails.SaveExecuted -= WorkOrderDetails_SaveExecuted;
                WorkOrderDetails.Cleanup();
                WorkOrderDetails = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (ComponentDetails != null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }

            if (ComponentHierarchy != null)
            {
                // Each breadcrumb entry is cleaned up before the list is emptied and dropped.
                ComponentHierarchy.ForEach(component => component.Cleanup());
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }
            if (Attachments != null)
            {
                Attachments.Cleanup();
                Attachments = null;
            }

            if (SupportingSWO != null)
            {
                SupportingSWO.Cleanup();
                SupportingSWO = null;
            }

            _saveCommand = null;
            _navigateComponentDetailCommand = null;
            base.Cleanup();
        }

        #endregion

        #endregion
    }
}
