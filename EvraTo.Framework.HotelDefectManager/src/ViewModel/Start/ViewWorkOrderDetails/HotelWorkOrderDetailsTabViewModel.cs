/*
 * Hosts the WORK ORDER DETAILS tab, whose content is a nested tab collection rebuilt each time
 * Refresh receives a work order. Refresh stores the work order and, when both report flags call
 * for it, first awaits a server call that migrates the job layout to a report form; it then calls
 * InitialiseSubTabs. That method discards any previous sub-tabs and creates a general details tab
 * and an attachments tab. It adds a report form tab only for work orders that require a report
 * form. The component and vessel name given to the constructor are carried into those sub-tabs.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails;

public class HotelWorkOrderDetailsTabViewModel : TabItemViewModel<HDMReportWorkOrderViewModel>
{
    /// <summary>
    /// Used only to label the vessel preview handed to the report form tab.
    /// </summary>
    string _vesselName;

    HDMReportWorkOrderViewModel _workOrderDetail;
    ComponentSearchResponseViewModel _componentDetail;
    TabCollectionViewModel _items;

    public TabCollectionViewModel Items
    {
        get => _items;
        private set => Set(() => Items, ref _items, value);
    }

    public HotelWorkOrderDetailsTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, ComponentSearchResponseViewModel componentDetail, bool isSelected, string vesselName)
        : base(navigtionContext, "WORK ORDER DETAILS", canChangeTabOnDirty, isSelected)
    {
        _vesselName = vesselName;
        _componentDetail = componentDetail;
    }

    // Design
    public HotelWorkOrderDetailsTabViewModel()
        : base(Common.Services.Default.NavigationContext.DesignContext(), "WORK ORDER DETAILS")
    {
        if (IsInDesignMode)
        {
            var navigationContext = Common.Services.Default.NavigationContext.DesignContext();

            Items = new TabCollectionViewModel(navigationContext,
                                               true,
                                               new HotelGeneralDetailsSubTabViewModel(),
                                               new HotelWorkOrderAttachmentsSubTabViewModel());
        }
    }

    public override async void Refresh(HDMReportWorkOrderViewModel parameter)
    {
        _workOrderDetail = parameter;
        // A null ReportFormRequired counts as false. The migration is awaited, so the sub-tabs are
        // built only after the old reports have been moved.
        if (_workOrderDetail is not null && (_workOrderDetail.ReportFormRequired ?? false) && _workOrderDetail.ReportFormDataMigrationRequired)
        {
            await CheckForExistingPlannedMaintenanceReports();
        }
        InitialiseSubTabs();
    }

    /// <summary>
    /// The old sub-tabs are cleaned up and cleared before a new collection replaces them, so
    /// repeated refreshes release the earlier tab view models.
    /// </summary>
    private void InitialiseSubTabs()
    {
        if (Items is not null)
        {
            Items.CleanupItems();
            Items.Clear();
            Items = null;
        }
        // The attachments sub-tab receives the work order's HdwId, HjbId and VesId, in that order,
        // as its work order, job and vessel ids.
        Items = new TabCollectionViewModel(NavigationContext, true, 
                      new HotelGeneralDetailsSubTabViewModel(NavigationContext, true, _workOrderDetail, _componentDetail),
                      new HotelWorkOrderAttachmentsSubTabViewModel(NavigationContext, _workOrderDetail.HdwId, _workOrderDetail.HjbId, _workOrderDetail.VesId));

        if (_workOrderDetail is not null && (_workOrderDetail.ReportFormRequired ?? false))
        {
            // The preview carries only the vessel id and the name given to the constructor. The
            // report form tab is bound to the planned job layout identified by PjlId.
            var vesselPreview = new VesselPreviewViewModel(NavigationContext, false)
            {
                Id = _workOrderDetail.VesId,
                Name = _vesselName
            };
            Items.Add(new HotelViewReportFormTabViewModel(NavigationContext, vesselPreview, _workOrderDetail.Entity,
                                                      null, FormParentTable.PlannedJobLayout,
                                                      _workOrderDetail.PjlId,
                                                      DataServices.Shared.Enumerations.Common.FormGroupTable.PlanningJobLayoutGroup,
                                                      true,
                                                      true));
        }
    }

    private async Task CheckForExistingPlannedMaintenanceReports()
    {
        // Does nothing when there is no work order or its PjlId is null, empty or whitespace. The
        // service result is not inspected. A cancellation is swallowed, so Refresh still goes on
        // to build the sub-tabs.
        if (_workOrderDetail is not null && !string.IsNullOrWhiteSpace(_workOrderDetail.PjlId))
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var result = await VMService
                    .DataService
                    .VesselServiceCoreAPI
                    .MigrateJobLayoutToReportForm(_workOrderDetail.PjlId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }
    }

    /// <summary>
    /// Besides the sub-tab collection, this also cleans up the work order passed to Refresh and the
    /// component passed to the constructor, not only objects this tab created.
    /// </summary>
    public override void Cleanup()
    {
        if (Items is not null)
        {
            Items.CleanupItems();
            Items.Clear();
            Items.Cleanup();
            Items = null;
        }

        if (_workOrderDetail is not null)
        {
            _workOrderDetail.Cleanup();
            _workOrderDetail = null;
        }

        if (_componentDetail is not null)
        {
            _componentDetail.Cleanup();
            _componentDetail = null;
        }

        base.Cleanup();
    }
}
