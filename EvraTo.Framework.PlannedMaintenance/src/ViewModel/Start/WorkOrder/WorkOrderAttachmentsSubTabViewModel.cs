/*
 * Shows two attachment lists on a planned work order tab: documents stored against the work order
 * itself, and manual attachments filed against the job. The constructor stores the work order, job
 * and vessel ids, then starts Refresh without awaiting it. Refresh first loads the work order
 * documents from the vessel service, then creates or reuses the manual attachments collection,
 * points it at the vessel and job, and refreshes it. Each loaded document record is mapped into a
 * DocumentDetail and wrapped in a ReportWorkOrderDocumentDetailViewModel. Cleanup tears down both
 * lists and the selected attachment before the base cleanup.
 */
using System;
using System.Linq;
using System.Threading;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Documents;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    /// <summary>
    /// View model to hold planned work order's attachment list/collection
    /// </summary>
    public class WorkOrderAttachmentsSubTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Filters the work order document query. When it is blank, no documents are requested and
        /// WorkOrderAttachments becomes an empty collection.
        /// </summary>
        private string _workOrderId;
        /// <summary>
        /// Used only as the SourceId of the manual attachments, not in the work order document
        /// query.
        /// </summary>
        private string _jobId;
        private string _vesselId;

        /// <summary>
        /// Replaced as a whole on each load rather than edited in place, so bindings pick up the
        /// new collection through the property change.
        /// </summary>
        private SpecialisedObservableCollection<ReportWorkOrderDocumentDetailViewModel> _workOrderAttachments;
        private DocumentDetailCollectionViewModel _manualAttachments;
        private DocumentViewModel _selectedAttachment;

        /// <summary>
        /// Gets/sets WorkOrderAttachments
        /// </summary>
        public SpecialisedObservableCollection<ReportWorkOrderDocumentDetailViewModel> WorkOrderAttachments
        {
            get { return _workOrderAttachments; }
            set
            {
                Set(() => WorkOrderAttachments, ref _workOrderAttachments, value);
            }
        }

        /// <summary>
        /// Gets/sets ManualAttachments
        /// </summary>
        public DocumentDetailCollectionViewModel ManualAttachments
        {
            get { return _manualAttachments; }
            set
            {
                Set(() => ManualAttachments, ref _manualAttachments, value);
            }
        }

        /// <summary>
        /// Gets/sets SelectedAttachment
        /// </summary>
        public DocumentViewModel SelectedAttachment
        {
            get { return _selectedAttachment; }
            set
            {
                Set(() => SelectedAttachment, ref _selectedAttachment, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WorkOrderAttachmentsSubTabViewModel"/> class.
        /// </summary>
        /// <param name="navigtionContext"></param>
        /// <param name="workOrderId"></param>
        /// <param name="jobId"></param>
        /// <param name="vesselId"></param>
        public WorkOrderAttachmentsSubTabViewModel(INavigationContext navigtionContext, string workOrderId, string jobId, string vesselId)
            : base(navigtionContext, "ATTACHMENTS", true, false)
        {
            _vesselId = vesselId;
            _workOrderId = workOrderId;
            _jobId = jobId;
            // Refresh is async void, so the constructor returns while the documents are still
            // loading.
            Refresh();
        }

        /// <summary>
        /// Design Contructor
        /// </summary>
        public WorkOrderAttachmentsSubTabViewModel() : base(NavigationContext.DesignContext(), "ATTACHMENTS", true, false)
        {
            // Design-time only: empty collections so the tab renders in the designer without
            // calling any service.
            if (IsInDesignMode)
            {
                ManualAttachments = new DocumentDetailCollectionViewModel();
                WorkOrderAttachments = new SpecialisedObservableCollection<ReportWorkOrderDocumentDetailViewModel>();
            }
        }

        /// <summary>
        /// Refresh All
        /// </summary>
        private async void Refresh()
        {
            AddIsBusy();
            // Any token from a previous load is released before a new one is created. The busy
            // count is restored in finally whether the load finishes, is cancelled or throws.
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();

            try
            {
                // Cancellation is caught both here and inside GetWorkOrderAttachments; either way,
                // execution continues to the manual attachments below.
                await GetWorkOrderAttachments(cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // First time, ManualAttachments will be null, so it is created here.
            if (ManualAttachments == null)
            {
                // The manual collection uses the work order manual submodule and category. Its
                // vessel and source ids are filled in below, not in this initializer.
                ManualAttachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters() { DocumentSubModule = SubModule.W_WORKORDER, Category = DocumentCategory.WORK_ORDER_MANUAL, EtxId = "GLAS00000084" });
            }

            if (ManualAttachments != null && ManualAttachments.Parameters != null)
            {
                // Set on every refresh, so a reused collection still queries this tab's vessel and
                // job.
                ManualAttachments.Parameters.VesselId = _vesselId;
                ManualAttachments.Parameters.SourceId = _jobId;
            }

            // Runs only after the work order documents have loaded or the load was cancelled, so
            // the two lists load one after the other.
            ManualAttachments.Refresh();
        }

        /// <summary>
        /// GetWorkOrderAttachments
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async System.Threading.Tasks.Task GetWorkOrderAttachments(System.Threading.CancellationToken cancelToken)
        {
            // Stays null when the id is blank or the call is cancelled, which leads to the
            // empty-collection branch.
            System.Collections.Generic.List<Contracts.Custom.PlannedMaintenance.WorkOrderHistoryDocument> items = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    // IsVesselView comes from the base tab and is passed to the service unchanged.
                    GetDocumentsByPwoIdRequest request = new GetDocumentsByPwoIdRequest() { WorkOrderId = _workOrderId, IsVesselView = base.IsVesselView };
                    items = await VMService.DataService.VesselServiceCoreAPI.GetDocumentsByPwoId(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            // Both a null and an empty result produce an empty collection built with
            // NavigationContext, so the property is not null after a normal return.
            if (items != null && items.Any())
            {
                WorkOrderAttachments = new SpecialisedObservableCollection<ReportWorkOrderDocumentDetailViewModel>(items.Select(x =>
                {
                    // FileDescription becomes Description and TransferToOffice becomes
                    // RequiredToSync. A missing CreatedDate is replaced by DateTime.Now at load
                    // time, so an undated document shows the moment the tab loaded.
                    DocumentDetail documentDetail = new DocumentDetail()
                    {
                        DatId = x.DatId,
                        VesId = x.VesId,
                        DctId = x.DctId,
                        SsmId = x.SsmId,
                        SourceId = x.SourceId,
                        Title = x.Title,
                        Description = x.FileDescription,
                        Originator = x.Originator,
                        RequiredToSync = x.TransferToOffice,
                        EttId=x.EttId,
                        CreatedOn = x.CreatedDate ?? DateTime.Now,
                        ThbId = x.ThbId,
                        CategoryName = x.CategoryName,
                        CloudFileName = x.CloudFileName,
                        CanRequestDocument = x.CanRequestDocument,
                        CloudDocumentStatus = x.CloudDocumentStatus,
                        DocumentType = x.DocumentType,
                        WebAddress = x.WebAddress
                    };

                    // Each document gets its own parameters, with SourceId set to the record's
                    // PwhId and the work order documents submodule and category. This tab's ID and
                    // false are also passed in.
                    ReportWorkOrderDocumentDetailViewModel workOrderDocumentDetailViewModel = new ReportWorkOrderDocumentDetailViewModel(
                        documentDetail,
                        NavigationContext,
                        new AttachmentParameters() { SourceId = x.PwhId, DocumentSubModule = SubModule.SW_WORKORDERDOCUMENTS, Category = DocumentCategory.WORKORDER_DOCUMENT },
                        ID,
                        false);
                    // DocumentDetail has no WorkDoneDate, so it is set on the view model after
                    // construction.
                    workOrderDocumentDetailViewModel.WorkDoneDate = x.WorkDoneDate;
                    return workOrderDocumentDetailViewModel;
                }));
            }
            else
            {
                WorkOrderAttachments = new SpecialisedObservableCollection<ReportWorkOrderDocumentDetailViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Calls on close
        /// </summary>
        public override void Cleanup()
        {
            // Manually dispose
            if (WorkOrderAttachments != null)
            {
                // Each child is cleaned up before its reference is cleared, and all three blocks
                // run before base.Cleanup.
                WorkOrderAttachments.Cleanup();
                WorkOrderAttachments = null;
            }

            // Manually dispose
            if (ManualAttachments != null)
            {
                ManualAttachments.Cleanup();
                ManualAttachments = null;
            }

            // Manually dispose
            if (SelectedAttachment != null)
            {
                SelectedAttachment.Cleanup();
                SelectedAttachment = null;
            }

            base.Cleanup();
        }
    }
}
