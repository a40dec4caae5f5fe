/*
 * Loads and shows the two attachment lists of one hotel work order. The first list holds documents
 * attached to its work-done history records, fetched by work order id; the second holds manual
 * attachments kept against its job id. The constructor registers for two messenger tokens and
 * starts a first load, and each later upload message reruns the same Refresh. Refresh awaits the
 * history-document load, then creates the manual attachment collection if needed, points it at the
 * current vessel and job, and refreshes it. ViewFileCommand opens the selected attachment, and
 * Cleanup unregisters from the messenger and tears down both lists, the selection and the command.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.HotelDefectManager.ViewModel.Data.Documents;
using EvraTo.Framework.Common.Services;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Model.VesselHDM;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails;

public class HotelWorkOrderAttachmentsSubTabViewModel : TabItemViewModel
{
    /// <summary>
    /// These ids are set once in the constructor. The work order id drives the history-document
    /// query, the job id becomes the manual attachments' SourceId, and the vessel id is passed to
    /// both.
    /// </summary>
    string _workOrderId;
    string _jobId;
    string _vesselId;
    SpecialisedObservableCollection<HotelReportWorkOrderDocumentDetailViewModel> _workOrderAttachments;
    DocumentDetailCollectionViewModel _manualAttachments;
    HotelDocumentViewModel _selectedAttachment;
    RelayCommand _viewFileCommand;

    public SpecialisedObservableCollection<HotelReportWorkOrderDocumentDetailViewModel> WorkOrderAttachments
    {
        get => _workOrderAttachments;
        set => Set(() => WorkOrderAttachments, ref _workOrderAttachments, value);
    }

    public DocumentDetailCollectionViewModel ManualAttachments
    {
        get => _manualAttachments;
        set => Set(() => ManualAttachments, ref _manualAttachments, value);
    }

    public HotelDocumentViewModel SelectedAttachment
    {
        get => _selectedAttachment;
        set => Set(() => SelectedAttachment, ref _selectedAttachment, value);
    }

    /// <summary>
    /// The command is created on first access and reused. CanViewFile keeps it disabled until there
    /// is a selected attachment and that attachment reports it can be viewed.
    /// </summary>
    public RelayCommand ViewFileCommand => _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));

    public HotelWorkOrderAttachmentsSubTabViewModel(INavigationContext navigtionContext, string workOrderId, string jobId, string vesselId)
        : base(navigtionContext, "ATTACHMENTS")
    {
        _vesselId = vesselId;
        _workOrderId = workOrderId;
        _jobId = jobId;
        // The defect and report-work-done screens announce their uploads to the work order on these tokens.
        Messenger.Default.Register<string>(this, "HdmAttachmentUploaded", uploaded => Refresh());
        Messenger.Default.Register<string>(this, "HdmReportAttachmentUploaded", uploaded => Refresh());
        // Refresh is async void, so the constructor returns before the first load finishes. The
        // message payload is ignored, so any upload reloads both lists in full.
        Refresh();
    }

    // Design
    public HotelWorkOrderAttachmentsSubTabViewModel()
        : base(Common.Services.Default.NavigationContext.DesignContext(), "ATTACHMENTS")
    {
        if (IsInDesignMode)
        {
            ManualAttachments = new DocumentDetailCollectionViewModel();
            WorkOrderAttachments = new SpecialisedObservableCollection<HotelReportWorkOrderDocumentDetailViewModel>();
        }
    }

    /// <summary>
    /// The steps run in a fixed order: history documents first, awaited under the busy indicator,
    /// then the manual list. A cancellation is swallowed here as well as inside
    /// GetWorkOrderAttachments. Because of that, RemoveIsBusy runs in the finally block and the
    /// manual list is still refreshed.
    /// </summary>
    private async void Refresh()
    {
        AddIsBusy();

        // A new token is created for each refresh and handed to the history query.
        ReleaseCurrentCancelationToken();
        var cancelToken = CreateCurrentCancelationToken();

        try
        {
            await GetWorkOrderAttachments(cancelToken);
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
        }

        // The manual collection is built on the first refresh and reused afterwards. Later
        // refreshes only update its parameters.
        if (ManualAttachments is null)
        {
            ManualAttachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
            {
                DocumentSubModule = DataServices.Shared.Enumerations.Common.SubModule.HDMWorkOrder,
                Category = DocumentCategory.HDMWorkOrderAttachments,
                EtxId = "GLAS00000084"

            });
        }

        // The vessel and job ids are reapplied before ManualAttachments.Refresh, so the reload
        // that follows uses this tab's vessel and job.
        if (ManualAttachments is not null && ManualAttachments.Parameters is not null)
        {
            ManualAttachments.Parameters.VesselId = _vesselId;
            ManualAttachments.Parameters.SourceId = _jobId;
        }

        ManualAttachments.Refresh();
    }

    /// <summary>
    /// Replaces WorkOrderAttachments with a new collection rather than editing the existing one. No
    /// query is made when the work order id is null, empty or whitespace, and a cancelled query
    /// leaves items null. Both of those cases, like an empty reply, produce an empty collection.
    /// </summary>
    private async Task GetWorkOrderAttachments(CancellationToken cancelToken)
    {
        List<HMMWorkOrderHistoryDocument> items = null;
        try
        {
            if (!string.IsNullOrWhiteSpace(_workOrderId))
            {
                items = await VMService.DataService.VesselHDMService.GetWorkOrderDocumentsByHdwId(new()
                {
                    VesselId = _vesselId,
                    WorkOrderId = _workOrderId
                }, cancelToken);
            }
        }
        catch (OperationCanceledException)
        { }


        if (items is not null && items.Any())
        {
            // Each history document becomes a detail view model whose own parameters point at its
            // work-done history record (SourceId = WorkOrderHistoryId, HDMWorkOrderHistory
            // sub-module), not at the work order. It also carries WorkDoneDate, and a missing
            // CreatedDate is shown as the current time.
            WorkOrderAttachments = new(items.Select(x => new HotelReportWorkOrderDocumentDetailViewModel(new DocumentDetail
            {
                DatId = x.DatId,
                VesId= x.VesId,
                DctId = x.DctId,
                SsmId = x.SsmId,
                SourceId = x.SourceId,
                Title = x.Title,
                Description = x.FileDescription,
                Originator = x.Originator,
                RequiredToSync = x.TransferToOffice,
                EttId = x.EttId,
                CreatedOn = x.CreatedDate ?? DateTime.Now,
                ThbId = x.ThbId,
                CategoryName = x.CategoryName,
                CloudFileName = x.CloudFileName
            }, NavigationContext, new AttachmentParameters()
            {
                SourceId = x.WorkOrderHistoryId,
                DocumentSubModule = DataServices.Shared.Enumerations.Common.SubModule.HDMWorkOrderHistory,
                Category = DocumentCategory.WorkOrderAttachment
                
            }, ID)
            { 
                WorkDoneDate =x.WorkDoneDate
            }));
        }
        else
        {
            WorkOrderAttachments = new(NavigationContext);
        }
    }

    private bool CanViewFile()
    {
        return SelectedAttachment is not null && SelectedAttachment.CanViewFile();
    }

    private void ViewFile()
    {
        SelectedAttachment.ViewFile();
    }

    /// <summary>
    /// Unregistering every string message for this instance first stops upload notifications from
    /// calling Refresh after cleanup. Dropping the command means a later access to ViewFileCommand
    /// would build a new one.
    /// </summary>
    public override void Cleanup()
    {
        Messenger.Default.Unregister<string>(this);
        if (WorkOrderAttachments is not null)
        {
            WorkOrderAttachments.Cleanup();
            WorkOrderAttachments = null;
        }

        if (ManualAttachments is not null)
        {
            ManualAttachments.Cleanup();
            ManualAttachments = null;
        }

        if (SelectedAttachment is not null)
        {
            SelectedAttachment.Cleanup();
            SelectedAttachment = null;
        }

        if (_viewFileCommand != null)
        {
            _viewFileCommand = null;
        }

        base.Cleanup();
    }
}
