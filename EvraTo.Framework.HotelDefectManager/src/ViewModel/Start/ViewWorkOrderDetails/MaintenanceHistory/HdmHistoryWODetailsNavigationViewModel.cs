/*
 * Loads and shows one past hotel defect work order for a vessel, with its header, component,
 * vessel header and component path, plus three tabs built from the loaded history record.
 * RefreshAsync copies ids and the vessel from a dictionary parameter into fields.
 * RefreshDetailsAsync then runs five loads at once under one cancellation token. Each load writes
 * its own bound property or field, and a report-form migration may follow. Only after that does
 * InitialiseTabs build the tabs, because they read the loaded history detail. _systemAreaId, set
 * by the component load, is later used by NavigateComponentDetail, and Cleanup releases every
 * child view model.
 */
#region using directives

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Data.PropertyGrid;
using Telerik.Windows.Data;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HotelDefectManager.View.Start;
using EvraTo.Framework.HotelDefectManager.View.Start.ViewWorkOrderDetails.MaintenanceHistory;
using EvraTo.Framework.Resource.Properties;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
#endregion using directives

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.MaintenanceHistory
{
    public class HdmHistoryWODetailsNavigationViewModel : BaseNavigationViewModel
    {
        #region Inherides
        #endregion Inherides

        #region Member Variables
        /// <summary>
        /// Taken from the "WorkOrderId" entry; when blank, the header load is skipped and
        /// HeaderDetails keeps its previous value.
        /// </summary>
        private string _workOrderId;
        /// <summary>
        /// Keys the history detail load, the report-form migration and the attachments tab; when
        /// blank, the history load and migration are both skipped.
        /// </summary>
        private string _workOrderHistoryId;
        private string _vesselId;
        /// <summary>
        /// Supplies VesselName and _vesselId on refresh, its Identifier goes into the history
        /// request, and the whole item is passed on by NavigateComponentDetail.
        /// </summary>
        private UserMenuItem _selectedVessel;
        private string _scheduleTaskId;
        private string _componentId;
        private string _jobId;
        /// <summary>
        /// Filled by GetWorkOrderHistoryDetails and never reset before a reload, so a blank history
        /// id leaves the previous record in place for the migration check and the tabs.
        /// </summary>
        private HDMReportWorkOrder _workOrderHistoryDetail;

        /// <summary>
        /// Set only when the component header load returns data; otherwise it keeps its last value,
        /// or null, for NavigateComponentDetail.
        /// </summary>
        private string _systemAreaId;

        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// At run time only the base title is set and everything else waits for RefreshAsync; the
        /// designer instead gets six sample tabs and a fixed header.
        /// </summary>
        public HdmHistoryWODetailsNavigationViewModel() : base("View WO", "View WO", null)
        {
            if (IsInDesignMode)
            {
                INavigationContext context = Framework.Common.Services.Default.NavigationContext.DesignContext();
                Items = new TabCollectionViewModel(context, true,
                new HdmHistoryWODetailsTabViewModel(),
                new HdmHistoryWOJobDescTabViewModel(),
                new HdmHistoryWOAttachmentTabViewModel(),
                new HdmHistoryWOReportFormTabViewModel(),
                new HdmHistoryWOJobsTabViewModel(),
                new HdmHistoryWOLogsTabViewModel()

                );

                VesselName = "Champion Prince";
                HeaderDetails = new HotelDefectWOHeaderDetailViewModel(new HotelDefectWOHeaderDetail() {
                    StatusDescription = "Work Order",
                    StatusShortCode = "WO",
                    DueDate = DateTime.Now,
                    IntervalValue=2,
                    TypeShortCode="OVH"
                },
                Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }
        #endregion Constructors

        #region Base Properties
        /// <summary>
        /// Replaced as a whole by InitialiseTabs on each refresh, which is why the setter stays
        /// private.
        /// </summary>
        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get { return _items; }
            private set { Set(() => Items, ref _items, value); }
        }

        private string _vesselName;
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        private HotelDefectWOHeaderDetailViewModel _headerDetails;
        public HotelDefectWOHeaderDetailViewModel HeaderDetails
        {
            get { return _headerDetails; }
            set { Set(() => HeaderDetails, ref _headerDetails, value); }
        }

        ComponentSearchResponseViewModel _componentDetails;
        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }


        /// <summary>
        /// Null when the hierarchy call returns nothing or is cancelled; otherwise it is ordered by
        /// Index descending.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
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

        #endregion Base Base Properties

        #region RelayCommands

        /// <summary>
        /// Created on first access and reused until Cleanup drops it; a later access after Cleanup
        /// would create a new one.
        /// </summary>
        private RelayCommand _navigateComponentDetailCommand;
        public RelayCommand NavigateComponentDetailCommand
        {
            get
            {
                return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand =
                    new RelayCommand(NavigateComponentDetail));
            }
        }
        #endregion RelayCommands


        #region Base Methods
        /// <summary>
        /// The dictionary indexer throws if any of the six keys is absent, while a null value
        /// becomes an empty string through Convert.ToString and so counts as blank. A
        /// non-dictionary parameter leaves all fields as they were, so the reload reuses the
        /// earlier ids. Tabs are built only after the details have loaded.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            Dictionary<string, object> param = parameter as Dictionary<string, object>;

            if (param != null)
            {
                _workOrderId =Convert.ToString( param["WorkOrderId"]);
                _workOrderHistoryId = Convert.ToString( param["WorkOrderHistoryId"]);
                _scheduleTaskId =Convert.ToString( param["ScheduleTaskId"]);
                _componentId =Convert.ToString(param["ComponentId"]);
                _jobId = Convert.ToString(param["JobId"]);
                // The as-cast yields null for any other type, in which case VesselName and
                // _vesselId keep their previous values.
                _selectedVessel = param["VesselDetail"] as UserMenuItem;
                if (_selectedVessel != null)
                {
                    VesselName = _selectedVessel.DisplayText;
                    _vesselId = _selectedVessel.Identifier;
                }
            }

            await RefreshDetailsAsync();
            InitialiseTabs();
            RaiseCommandChanges();
        }
      
        /// <summary>
        /// Runs the report-form migration for the current history id; the returned data is not
        /// used, and cancellation is swallowed with the busy mark still removed in finally.
        /// </summary>
        private async Task CheckForExistingPlannedMaintenanceReports(CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
            {
                AddIsBusy();
                try
                {
                    var data = await VMService.DataService.VesselServiceCoreAPI.MigrateWorkHistoryReportForms(_workOrderHistoryId, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Releases the current token and then takes a new one, so the five loads and the migration
        /// share the same token.
        /// </summary>
        private async Task RefreshDetailsAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                // The loads run concurrently and each writes separate state. Any failure other
                // than cancellation leaves through WhenAll and RefreshAsync, so InitialiseTabs is
                // not reached for that refresh.
                await Task.WhenAll(
                         GetWorkOrderHeaderDetails(token),
                         GetWorkOrderHistoryDetails(token),
                         GetVesselHeaderDetail(),
                         GetComponentDetails(token),
                         GetSystemAreaPath(_componentId, token));
                // Waits until WhenAll completes because it needs _workOrderHistoryDetail;
                // migration runs only when both report-form flags are set.
                if (_workOrderHistoryDetail != null && _workOrderHistoryDetail.ReportFormRequired == true && _workOrderHistoryDetail.ReportFormDataMigrationRequired)
                {
                    await CheckForExistingPlannedMaintenanceReports(token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// On a blank id or a cancellation, ComponentDetails and _systemAreaId keep their previous
        /// values instead of being cleared.
        /// </summary>
        private async Task GetComponentDetails(CancellationToken token)
        {
           ComponentSearchResponse componentDetail=null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_componentId))
                {
                    componentDetail = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                                   }
            }
            catch (OperationCanceledException)
            {
            }
            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
                _systemAreaId = componentDetail.SystemAreaId;
            }
        }

        /// <summary>
        /// Creates the vessel header view model once and reuses it, assigning the current vessel id
        /// before each refresh; this load takes no cancellation token.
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
        /// <summary>
        /// The details and job-description tabs take the loaded history record, which may be null,
        /// and the attachments tab takes the vessel and history ids.
        /// </summary>
        private void InitialiseTabs()
        {
            Items = new TabCollectionViewModel(NavigationContext, true,
                new HdmHistoryWODetailsTabViewModel(NavigationContext, true, _workOrderHistoryDetail),
                new HdmHistoryWOJobDescTabViewModel(NavigationContext, true, _workOrderHistoryDetail),
                new HdmHistoryWOAttachmentTabViewModel(NavigationContext, true, _vesselId, _workOrderHistoryId)
                );
        }
        /// <summary>
        /// Opens the component screen using the system area id captured by the last successful
        /// component load.
        /// </summary>
        private void NavigateComponentDetail()
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateAddOrEditComponent(NavigationContext, ID, _systemAreaId, _componentId, null, _selectedVessel, null, true, false, false);
        }

        private async Task GetWorkOrderHistoryDetails(CancellationToken cancelToken)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
                {
                    _workOrderHistoryDetail = await VMService.DataService.VesselHDMService.GetHDMWorkHistoryDetails(
                                                                    new Framework.Common.Model.VesselHDM.GetHDMWorkHistoryDetailsRequest
                                                                    {
                                                                        WorkOrderHistoryId = _workOrderHistoryId,
                                                                        VesselId = _selectedVessel.Identifier,
                                                                        HdwId = null
                                                                    }
                                                                  , cancelToken);
                }
            }
            catch (OperationCanceledException) { }
        }
        /// <summary>
        /// Sends the work order id as HdwId together with the vessel id; a null result or a
        /// cancellation leaves HeaderDetails unchanged.
        /// </summary>
        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            HotelDefectWOHeaderDetail data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselHDMService.GetHMMWOHeaderDetail(
                       new Framework.Common.Model.VesselHDM.GetHMMWOHeaderDetailRequest
                       {
                           VesselId = _vesselId,
                           HdwId = _workOrderId
                       }
                      , cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (data != null)
            {
                HeaderDetails = new HotelDefectWOHeaderDetailViewModel(data, NavigationContext);
            }
        }
        /// <summary>
        /// Requests the path by vessel and component ids without checking either for blanks. A
        /// cancellation leaves the empty starting list, which then sets ComponentHierarchy to null.
        /// </summary>
        private async Task GetSystemAreaPath(string componentCategoryId,  CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(
                    new Framework.Common.Model.VesselDetails.GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = _componentId,
                        SystemAreaId = null
                    }
                   , cancelToken);
            }
            catch (OperationCanceledException) { }
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Wraps each response item, then re-sorts in a second assignment; for example,
                // Index values 1, 2, 3 come out as 3, 2, 1, and change is raised for both
                // assignments.
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        /// <summary>
        /// Children are cleaned before their collections are cleared and the references dropped,
        /// and base.Cleanup runs last, after all of this view model's own state is released.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.CleanupItems();
                Items.Clear();
                Items.Cleanup();
                Items = null;
            }
            if (_workOrderHistoryDetail != null)
            {
                _workOrderHistoryDetail = null;
            }
            if(ComponentDetails!=null)
            {
                ComponentDetails.Cleanup();
                ComponentDetails = null;
            }
            if(VesselHeaderDetail!=null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (ComponentHierarchy !=null)
            {
                ComponentHierarchy.ForEach(x => x.Cleanup());
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }
            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }

        #endregion Base Methods

        #region Design Methods
        #endregion Design Methods

        #region  Base Methods
        #endregion Base Methods

        #region Methods
        #endregion Methods
    }
}
