/*
 * Loads the details of one hotel work order's work-done record and exposes that record, its
 * related jobs and a history tab built from them. Two entry points fetch the same
 * HDMReportWorkOrder shape through GetHDMWorkHistoryDetails: one uses the work order id alone, the
 * other a specific work-order-history id. RefreshLastReportWorkDoneDetails stores the history id
 * it gets back, so a later RefreshWorkOrderHistoryDetails reloads that same record. Both methods
 * end by replacing WorkOrderDetail and rebuilding History from it, and both use the base view
 * model's token and busy handling.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Windows;
using EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.NonCBMJobs;
using EvraTo.Framework.Common.Model.VesselHDM;
using EvraTo.Contracts.Custom.HotelDefectManager;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Vessel;
using WorkOrderDetail = EvraTo.Contracts.Custom.PlannedMaintenance.WorkOrderDetail;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails;

public class HotelWorkOrderDetailsViewModel : BaseViewModel
{
    /// <summary>
    /// Visible by default; the constructor hides it when the work order is a previous one.
    /// </summary>
    private bool _isOrderQuantityVisible = true;
    public bool IsOrderQuantityVisible
    {
        get => _isOrderQuantityVisible;
        set => Set(() => IsOrderQuantityVisible, ref _isOrderQuantityVisible, value);
    }

    private string _workOrderId;
    private string _workOrderHistoryId;
    private string _vesselId;
    private bool _showReportForms;
    private SpecialisedObservableCollection<HDMRelatedJobDetailViewModel> _relatedJobs;
    private HDMReportWorkOrderViewModel _workOrderDetail;
    private BaseViewModel _history;

    /// <summary>
    /// Read-only. It is set once in the constructor, which raises the change notification itself
    /// because the property has no setter.
    /// </summary>
    public bool ShowReportForms { get => _showReportForms; }
    public SpecialisedObservableCollection<HDMRelatedJobDetailViewModel> RelatedJobs
    {
        get => _relatedJobs;
        set => Set(() => RelatedJobs, ref _relatedJobs, value);
    }

    public HDMReportWorkOrderViewModel WorkOrderDetail
    {
        get => _workOrderDetail;
        set => Set(() => WorkOrderDetail, ref _workOrderDetail, value);
    }
    public BaseViewModel History
    {
        get => _history;
        set => Set(() => History, ref _history, value);
    }

    public HotelWorkOrderDetailsViewModel(INavigationContext context, string workOrderId, string workOrderHistoryId, string vesselId, bool showReportForms, bool isPrevoiusWorkOrder = false)
        : base(context)
    {
        _workOrderId = workOrderId;
        _workOrderHistoryId = workOrderHistoryId;
        _vesselId = vesselId;
        _showReportForms = showReportForms;
        RaisePropertyChanged(() => ShowReportForms);
        if (isPrevoiusWorkOrder)
        {
            IsOrderQuantityVisible = false;
        }
    }

    public HotelWorkOrderDetailsViewModel()
        : base(Common.Services.Default.NavigationContext.DesignContext())
    {
        if (IsInDesignMode)
        {
            var navigationContext = Common.Services.Default.NavigationContext.DesignContext();

            History = new HotelNonCBMHistoryTabViewModel();
        }
    }

    /// <summary>
    /// Queries with the work order id and a null history id. The call is skipped when the work
    /// order id is blank. That case, a cancellation and a null reply all leave data null, and an
    /// empty HDMReportWorkOrderViewModel is used instead, so WorkOrderDetail is non-null once this
    /// returns.
    /// </summary>
    public async Task RefreshLastReportWorkDoneDetails()
    {
        AddIsBusy();
        ReleaseCurrentCancelationToken();
        var token = CreateCurrentCancelationToken();

        HDMReportWorkOrder data = null;
        try
        {
            if (!string.IsNullOrWhiteSpace(_workOrderId))
            {
                data = await VMService.DataService.VesselHDMService.GetHDMWorkHistoryDetails(new()
                {
                    VesselId = _vesselId,
                    HdwId = _workOrderId,
                    WorkOrderHistoryId = null
                }, token);
            }
        }
        catch (OperationCanceledException)
        { }
        finally
        {
            RemoveIsBusy();
        }

        if (data is not null)
        {
            WorkOrderDetail = new HDMReportWorkOrderViewModel(data, NavigationContext);
            // The returned HrwId becomes the history id used by any later history-based refresh.
            _workOrderHistoryId = WorkOrderDetail.HrwId;
            SetRelatedJobs(data.RelatedJobs);
        }
        else
        {
            WorkOrderDetail = new HDMReportWorkOrderViewModel(NavigationContext);
        }

        // History is cleared, then rebuilt from the new detail and the current RelatedJobs. The
        // two boolean flags passed here are false and true, while RefreshWorkOrderHistoryDetails
        // passes true and true.
        History = null;
        if (WorkOrderDetail is not null)
        {
            History = new HotelNonCBMHistoryTabViewModel(NavigationContext, WorkOrderDetail, RelatedJobs,false,true);
        }
    }

    /// <summary>
    /// Works like RefreshLastReportWorkDoneDetails but is keyed the other way: the history id is
    /// set and HdwId is null. Nothing is queried when the history id is blank, and this method
    /// leaves _workOrderHistoryId unchanged.
    /// </summary>
    public async Task RefreshWorkOrderHistoryDetails()
    {
        AddIsBusy();
        ReleaseCurrentCancelationToken();
        var token = CreateCurrentCancelationToken();

        HDMReportWorkOrder data = null;
        try
        {
            if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
            {
                data = await VMService.DataService.VesselHDMService.GetHDMWorkHistoryDetails(new()
                {
                    VesselId = _vesselId,
                    WorkOrderHistoryId = _workOrderHistoryId,
                    HdwId = null
                }, token);
            }
        }
        catch (OperationCanceledException)
        { }
        finally
        {
            RemoveIsBusy();
        }

        if (data is not null)
        {
            WorkOrderDetail = new HDMReportWorkOrderViewModel(data, NavigationContext);
            SetRelatedJobs(data.RelatedJobs);
        }
        else
        {
            WorkOrderDetail = new HDMReportWorkOrderViewModel(NavigationContext);
        }

        History = null;
        if (WorkOrderDetail is not null)
        {
            History = new HotelNonCBMHistoryTabViewModel(NavigationContext, WorkOrderDetail, RelatedJobs, true, true);
        }
    }
    /// <summary>
    /// Asks the replication service for the transfer-to-office status only in vessel view. Outside
    /// vessel view, or when the call is cancelled, it returns null.
    /// </summary>
    private async Task<int?> GetVesselAttachmentProfile(CancellationToken token)
    {
        int? status = null;
        if (IsVesselView)
        {
            AddIsBusy();
            try
            {
                status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        return status;
    }

    /// <summary>
    /// Replaces RelatedJobs only when the reply holds at least one job. A null or empty list leaves
    /// the previous collection in place, and that collection may itself be null.
    /// </summary>
    private void SetRelatedJobs(List<HDMRelatedJobDetail> relatedJobs)
    {
        if (relatedJobs is not null && relatedJobs.Any())
        {
            RelatedJobs = new SpecialisedObservableCollection<HDMRelatedJobDetailViewModel>(NavigationContext,
                relatedJobs.Select(x => new HDMRelatedJobDetailViewModel(x, NavigationContext)));
        }
    }

    public override void Cleanup()
    {
        if (WorkOrderDetail is not null)
        {
            WorkOrderDetail.Cleanup();
            WorkOrderDetail = null;
        }

        if (RelatedJobs is not null)
        {
            RelatedJobs.Cleanup();
            RelatedJobs = null;
        }

        if (History is not null)
        {
            History = null;
        }

        base.Cleanup();
    }
}
