/*
 * Builds the closable "SUMMARY" tab for a fluid-analysis work-history record. The constructor
 * wraps the work order and its history detail when both are present, then starts a refresh that
 * loads two things at the same time: the jobs this work order triggered, and the landed-item
 * detail for the vessel. Both loaders read only identifiers from WorkOrderDetail, so neither
 * depends on the other's result. Cleanup releases the wrapped work order, the job list and the
 * history detail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.LandingForm;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.LandingForm;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using LandingFormDetail = EvraTo.Contracts.Custom.LandingForm.LandingFormDetail;
using LandingFormDetailViewModel = EvraTo.Framework.Common.Module.ViewModelBase.LandingFormDetailViewModel;
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory;

public class FluidAnalysisSummaryTabViewModel : TabItemViewModel
{
    public ReportWorkOrderViewModel WorkOrderDetail
    {
        get
        {
            return _workOrderDetail;
        }
        set
        {
            Set(() => WorkOrderDetail, ref _workOrderDetail, value);
        }
    }

    public SpecialisedObservableCollection<JobsToTriggerViewModel> TriggeredJobs
    {
        get
        {
            return _triggeredJobs;
        }
        set
        {
            Set(() => TriggeredJobs, ref _triggeredJobs, value);
        }
    }

    public WorkOrderHistoryDetailViewModel WorkOrderHistoryDetail
    {
        get
        {
            return _workOrderHistoryDetail;
        }
        set
        {
            Set(() => WorkOrderHistoryDetail, ref _workOrderHistoryDetail, value);
        }
    }

    public LandingFormDetailViewModel LandingFormDetails
    {
        get
        {
            return _landingFormDetails;
        }
        set
        {
            Set(() => LandingFormDetails, ref _landingFormDetails, value);
        }
    }

    private UserMenuItem _selectedVessel;

    private ReportWorkOrderViewModel _workOrderDetail;

    private SpecialisedObservableCollection<JobsToTriggerViewModel> _triggeredJobs;

    private WorkOrderHistoryDetailViewModel _workOrderHistoryDetail;

    private LandingFormDetailViewModel _landingFormDetails;

    public FluidAnalysisSummaryTabViewModel(INavigationContext navigationContext, bool changeTabOnDirty, WorkOrderHistoryDetail workOrderHistoryDetails, UserMenuItem selectedVessel)
        : base(navigationContext, "SUMMARY", isDesignMode: false, allowClose: true, canChangeTabOnDirty: changeTabOnDirty)
    {
        // Both view models are created only when the record carries a work order. Otherwise both
        // stay null, the loaders make no calls, TriggeredJobs becomes empty and LandingFormDetails
        // stays null.
        if (workOrderHistoryDetails != null && workOrderHistoryDetails.WorkOrderDetail != null)
        {
            WorkOrderDetail = new ReportWorkOrderViewModel(workOrderHistoryDetails.WorkOrderDetail, base.NavigationContext);
            WorkOrderHistoryDetail = new WorkOrderHistoryDetailViewModel(workOrderHistoryDetails, base.NavigationContext);
        }
        _selectedVessel = selectedVessel;
        // The refresh is not awaited; the properties are set later through their setters.
        Task task = RefreshDetails();
    }

    public FluidAnalysisSummaryTabViewModel()
        : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "SUMMARY", isDesignMode: true, allowClose: true)
    {
        if (base.IsInDesignMode)
        {
        }
    }

    private async Task RefreshDetails()
    {
        AddIsBusy();
        ReleaseCurrentCancelationToken();
        CancellationToken cancelToken = CreateCurrentCancelationToken();

        try
        {
            // Both loads share one token and run concurrently. Each one also swallows its own
            // cancellation, so this catch is reached only by a cancellation thrown outside their
            // try blocks.
            await Task.WhenAll(GetTriggeredWorkOrderDetail(cancelToken), GetLandingFormDetail(cancelToken));
        }
        catch (OperationCanceledException)
        {
        }
        finally
        {
            RemoveIsBusy();
        }
    }

    private async Task GetTriggeredWorkOrderDetail(CancellationToken cancelToken)
    {
        List<JobsToTrigger> jobsData = null;
        try
        {
            // Both PwhId and PwoId are required; if either is blank, no call is made and
            // TriggeredJobs falls back to an empty collection.
            if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwhId) && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwoId))
            {
                jobsData = await base.VMService.DataService.VesselPMSService.GetTriggeredWorkOrders(WorkOrderDetail.PwhId, WorkOrderDetail.PwoId, cancelToken);
            }
        }
        catch (OperationCanceledException)
        {
        }

        if (jobsData != null && jobsData.Any())
        {
            // Each job view model receives the tab's selected vessel.
            TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(base.NavigationContext, jobsData.Select((JobsToTrigger x) => new JobsToTriggerViewModel(x, base.NavigationContext)
            {
                SelectedVessel = _selectedVessel
            }));
        }
        else
        {
            // An empty collection rather than null, so TriggeredJobs is always set once this
            // method completes.
            TriggeredJobs = new SpecialisedObservableCollection<JobsToTriggerViewModel>(base.NavigationContext);
        }
    }

    private async Task GetLandingFormDetail(CancellationToken token)
    {
        LandingFormDetail result = null;
        try
        {
            // Both VesId and PwhId are required for the landed-item request.
            if (WorkOrderDetail != null && !string.IsNullOrWhiteSpace(WorkOrderDetail.VesId) && !string.IsNullOrWhiteSpace(WorkOrderDetail.PwhId))
            {
                FluidAnalysisLandedItemsDetailRequest request = new FluidAnalysisLandedItemsDetailRequest
                {
                    VesId = WorkOrderDetail.VesId,
                    PwhId = WorkOrderDetail.PwhId
                };
                result = await base.VMService.DataService.SSMarineWorkBasketAPI.GetFluidAnalysisLandedItemDetail(request, token);
            }
        }
        catch (OperationCanceledException)
        {
        }

        if (result != null)
        {
            LandingFormDetails = new LandingFormDetailViewModel(result, base.NavigationContext);
        }
        else
        {
            // Set to null explicitly, so a value from an earlier load does not remain.
            LandingFormDetails = null;
        }
    }

    public override void Cleanup()
    {
        // WorkOrderDetail is cleared through its property setter, while the other fields are
        // cleared directly. The landing form view model is only dereferenced, not cleaned up.
        if (WorkOrderDetail != null)
        {
            WorkOrderDetail.Cleanup();
            WorkOrderDetail = null;
        }
        if (_triggeredJobs != null)
        {
            _triggeredJobs.Cleanup();
            _triggeredJobs = null;
        }
        if (_workOrderHistoryDetail != null)
        {
            _workOrderHistoryDetail.Cleanup();
            _workOrderHistoryDetail = null;
        }
        if (_landingFormDetails != null)
        {
            _landingFormDetails = null;
        }

        base.Cleanup();
    }
}
