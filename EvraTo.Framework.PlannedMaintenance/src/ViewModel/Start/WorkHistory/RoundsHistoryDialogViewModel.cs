/*
 * Loads and shows the history of one work order as a tabbed dialog. RefreshAsync reads a
 * dictionary of ids and the vessel menu item. It then fetches four things in parallel: the work
 * order header, the history detail, the vessel header and the component header. After those finish
 * it loads the ranks, which need the history detail. The tabs are built last because which tabs
 * exist, and the ids they receive, depend on that history detail. Cancelled requests are
 * swallowed, so a cancelled load simply leaves the affected fields empty or unchanged. Cleanup
 * releases every child view model it holds.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    public class RoundsHistoryDialogViewModel : BaseNavigationViewModel
    {
        #region variables

        /// <summary>
        /// The raw refresh parameter. Only a Dictionary&lt;string, object&gt; is read; anything
        /// else leaves the previous ids in place.
        /// </summary>
        private Dictionary<string, object> _parameter;

        private string _vesselId;

        private string _workOrderId;

        private string _workOrderHistoryId;

        private string _scheduleTaskId;

        private string _componentId;

        private string _jobId;

        /// <summary>
        /// Set by GetWorkOrderHistoryDetails, given ranks by GetWorkOrderHistoryRanksByHistoryId,
        /// and then read by InitialiseTabs to choose and feed the tabs.
        /// </summary>
        private WorkOrderHistoryDetail _workOrderHistoryDetail;

        /// <summary>
        /// Filled only after the work order header loads. Until then NavigateComponentDetail does
        /// nothing.
        /// </summary>
        private string _systemAreaId;

        private UserMenuItem _selectedVessel;

        private TabCollectionViewModel _items;

        private WorkOrderHeaderDetailViewModel _headerDetails;

        private ComponentSearchResponseViewModel _componentDetails;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary>
        /// Ordered by Index, descending, after each load, or set to null when the hierarchy comes
        /// back empty.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;

        private RelayCommand _navigateComponentDetailCommand;

        public TabCollectionViewModel Items
        {
            get => _items;
            private set => Set(() => Items, ref _items, value);
        }

        public WorkOrderHeaderDetailViewModel HeaderDetails
        {
            get => _headerDetails;
            set => Set(() => HeaderDetails, ref _headerDetails, value);
        }

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get => _componentDetails;
            set => Set(() => ComponentDetails, ref _componentDetails, value);
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get => _componentHierarchy;
            set => Set(() => ComponentHierarchy, ref _componentHierarchy, value);
        }
        #endregion

        #region command

        /// <summary>
        /// The command is created on first access and cached. Cleanup clears it so it is rebuilt on
        /// the next access.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand => _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail));
        #endregion

        /// <summary>
        /// Outside the designer this constructor only sets the titles. The sample tabs, hierarchy
        /// and header below exist only in design mode.
        /// </summary>
        public RoundsHistoryDialogViewModel()
            : base("View History", "View History", null)
        {
            if (IsInDesignMode)
            {
                var navigationContext = NavigationContext.DesignContext();
                
                Items = new TabCollectionViewModel(navigationContext,
                    new RoundsSummaryTabViewModel(),
                    new RoundsLogsTabViewModel()
                    );

                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>()
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                    {
                        Name = "Main Engine",
                    }, navigationContext),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                    {
                        Name = "Cylinder Units",
                    }, navigationContext),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                    {
                        Name = "Cylinder Cover",
                    }, navigationContext),
                };

                HeaderDetails = new WorkOrderHeaderDetailViewModel(new WorkOrderHeaderDetail()
                {
                    WorkOrderStatus = "Work Order",
                    WorkOrderStatusCode = "WO",
                    DueDate = DateTime.Now,
                    IntervalValue = 2,
                    DueDateIntervalType = "M",
                    JobTypeShortCode = "OVH",
                }, NavigationContext.DesignContext());
            }
        }

        /// <summary>
        /// The order matters. Parameters must be read before any fetch uses the ids, and tabs are
        /// built only after every fetch has finished, because they consume _workOrderHistoryDetail.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);

            await GetHeaderDetails();

            InitialiseTabs();
        }

        /// <summary>
        /// Each of the six keys must be present, because the dictionary indexer throws on a missing
        /// key. A null value becomes an empty string through Convert.ToString. The later blank
        /// checks treat that the same as a missing id.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            this._parameter = parameter as Dictionary<string, object>;
            if (this._parameter != null)
            {
                this._workOrderId = Convert.ToString(this._parameter["WorkOrderId"]);
                this._workOrderHistoryId = Convert.ToString(this._parameter["WorkOrderHistoryId"]);
                this._scheduleTaskId = Convert.ToString(this._parameter["ScheduleTaskId"]);
                this._componentId = Convert.ToString(this._parameter["ComponentId"]);
                this._jobId = Convert.ToString(this._parameter["JobId"]);
                // If VesselDetail is not a UserMenuItem, both _selectedVessel and _vesselId end up
                // null.
                this._selectedVessel = this._parameter["VesselDetail"] as UserMenuItem;
                this._vesselId = this._selectedVessel?.Identifier;
            }
        }

        /// <summary>
        /// The previous token is released before a new one is taken, so each refresh runs with its
        /// own cancellation token. The busy flag is added once and removed in finally, even when
        /// loading is cancelled.
        /// </summary>
        private async Task GetHeaderDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            try
            {
                await Task.WhenAll(
                    GetWorkOrderHeaderDetails(token),
                    GetWorkOrderHistoryDetails(token),
                    GetVesselHeaderDetail(),
                    GetComponentDetails(token));

                // Runs after WhenAll rather than alongside it, because it reads the history id
                // from _workOrderHistoryDetail.
                await GetWorkOrderHistoryRanksByHistoryId(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Requests the component header only for a non-blank component id. On a blank id,
        /// cancellation or a null reply, ComponentDetails keeps its earlier value.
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
            catch (OperationCanceledException)
            {
            }

            if (componentDetail != null)
            {
                ComponentDetails = new ComponentSearchResponseViewModel(componentDetail, NavigationContext);
            }
        }

        /// <summary>
        /// Reuses the vessel header view model across refreshes and only updates its vessel id
        /// before reloading. This call receives no cancellation token.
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
        /// The summary and job description tabs are always added first. Risk assessment and safety
        /// precautions follow only when the assessment is required, then attachments and logs are
        /// always appended. The tab order follows the order of the Add calls.
        /// </summary>
        private void InitialiseTabs()
        {
            Items = new TabCollectionViewModel(NavigationContext,
                new RoundsSummaryTabViewModel(_workOrderHistoryDetail?.WorkOrderDetail, NavigationContext, _selectedVessel),
                new JobDescriptionTabViewModel(NavigationContext, true, _workOrderHistoryDetail));

            string parentHistoryId = null;

            if (_workOrderHistoryDetail != null)
            {
                if (_workOrderHistoryDetail.WorkOrderDetail != null)
                {
                    // Falls back to PwhId when there is no parent history id. For example, with a
                    // null parent and PwhId "P1", parentHistoryId becomes "P1".
                    parentHistoryId = _workOrderHistoryDetail.WorkOrderDetail.ParentWorkOrderHistoryId ?? 
                                      _workOrderHistoryDetail.WorkOrderDetail.PwhId;

                    // Only an explicit true adds the two assessment tabs.
                    if (_workOrderHistoryDetail.WorkOrderDetail.HSEAssessmentRequired == true)
                    {
                        // Add Risk Assessments Tab
                        Items.Add(new RiskAssessmentTabViewModel(
                            NavigationContext,
                            true, 
                            _vesselId,
                            _workOrderHistoryDetail.WorkOrderDetail.IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.WorkOrderHistory) ? _workOrderHistoryDetail.WorkOrderDetail.ParentWorkOrderHistoryId : parentHistoryId));

                        // The same source id is passed as in the risk assessment tab. The
                        // parameter opens safety precautions in view mode.
                        var pmsNavParam = new PMSNavigationParameter
                        {
                            VesselId = _vesselId, 
                            SourceId = _workOrderHistoryDetail.WorkOrderDetail.IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.WorkOrderHistory) ? _workOrderHistoryDetail.WorkOrderDetail.ParentWorkOrderHistoryId : parentHistoryId, 
                            SourceTypeId = EnumsHelper.GetKeyValue(RiskAssessmentSource.WorkOrderHistory), 
                            SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.WorkOrderHistory), 
                            IsInViewMode = true, 
                            SkipDefault = true
                        };

                        Items.Add(new SafetyPrecautionsTabViewModel(NavigationContext, pmsNavParam));
                    }
                }

            }

            // Add Attachments Tab
            Items.Add(new AttachmentsTabViewModel(
                NavigationContext, 
                true, 
                _vesselId,
                _workOrderHistoryDetail?.WorkOrderDetail?.IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.WorkOrderHistory) ? _workOrderHistoryDetail.WorkOrderDetail.ParentWorkOrderHistoryId : parentHistoryId));

            // Add Logs Tab
            Items.Add(new RoundsLogsTabViewModel(_workOrderId, NavigationContext));
        }

        /// <summary>
        /// Navigation needs the system area, component and vessel together. If any is missing, the
        /// command silently does nothing.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if (!String.IsNullOrWhiteSpace(_systemAreaId)
                && !String.IsNullOrWhiteSpace(_componentId)
                && this._selectedVessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(
                    ID,
                    _systemAreaId,
                    _componentId,
                    null,
                    this._selectedVessel,
                    null,
                    true,
                    false,
                    false,
                    null,
                    false
                    );
            }
        }

        /// <summary>
        /// Loads the history detail only for a non-blank id. If the id is blank or the call is
        /// cancelled, the field keeps whatever an earlier refresh stored.
        /// </summary>
        private async Task GetWorkOrderHistoryDetails(CancellationToken cancelToken)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderHistoryId))
                {
                    this._workOrderHistoryDetail = await VMService.DataService.VesselPMSService.GetWorkHistoryDetail(_workOrderHistoryId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Within its parallel branch, this loads the header first and then the system area path,
        /// because the path request needs the header's SystemAreaId.
        /// </summary>
        private async Task GetWorkOrderHeaderDetails(CancellationToken cancelToken)
        {
            WorkOrderHeaderDetail data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_workOrderId))
                {
                    data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_workOrderId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (data != null)
            {
                HeaderDetails = new WorkOrderHeaderDetailViewModel(data, NavigationContext, this._vesselId);

                this._systemAreaId = data.SystemAreaId;
                await GetSystemAreaPath(data.SystemAreaId, cancelToken);
            }
        }

        /// <summary>
        /// Asks for the hierarchy by component when both the vessel id and component id are
        /// non-blank. Otherwise it asks by the given system area id. The two request shapes are
        /// mutually exclusive.
        /// </summary>
        private async Task GetSystemAreaPath(string componentCategoryId, CancellationToken cancelToken)
        {
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId)
                    && !string.IsNullOrWhiteSpace(_componentId))
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest { VesselId = this._vesselId, ComponentId = this._componentId, SystemAreaId = null }, cancelToken);
                }
                else
                {
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest { VesselId = this._vesselId, ComponentId = null, SystemAreaId = componentCategoryId }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // A cancelled request leaves the empty list from the start, so it ends in the null
            // branch, just like an empty reply.
            if (componentHierarchy != null
                && componentHierarchy.Any())
            {
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>(
                    componentHierarchy
                        .Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));

                // We want the root at the bottom in desc order
                ComponentHierarchy = ComponentHierarchy.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                ComponentHierarchy = null;
            }
        }

        private async Task GetWorkOrderHistoryRanksByHistoryId(CancellationToken cancelToken)
        {
            List<WorkOrderRank> workOrderRanks = null;
            // Uses the same parent-then-PwhId fallback as InitialiseTabs. The result is null when
            // the history detail or its WorkOrderDetail is missing.
            string workOrderHistoryId = this._workOrderHistoryDetail?.WorkOrderDetail == null ? null : this._workOrderHistoryDetail.WorkOrderDetail.ParentWorkOrderHistoryId ?? this._workOrderHistoryDetail?.WorkOrderDetail.PwhId;
            try
            {
                if (!string.IsNullOrWhiteSpace(workOrderHistoryId))
                {
                    workOrderRanks = await VMService.DataService.VesselPMSService.GetWorkOrderHistoryRanksByHistoryId(workOrderHistoryId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Ranks are attached to the shared history detail object, so the tabs built afterwards
            // from that object see them. An empty reply leaves the existing ranks untouched.
            if (workOrderRanks != null
                && workOrderRanks.Any()
                && this._workOrderHistoryDetail != null
                && this._workOrderHistoryDetail.WorkOrderDetail != null)
            {
                this._workOrderHistoryDetail.WorkOrderDetail.WorkOrderRanks = workOrderRanks;
            }
        }

        #region cleanup

        /// <summary>
        /// Every child view model is cleaned up before its field is nulled, so repeated calls are
        /// harmless. Each hierarchy item is cleaned up individually before the list is cleared.
        /// </summary>
        public override void Cleanup()
        {
            if (_items != null)
            {
                _items.Cleanup();
                _items = null;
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

            _navigateComponentDetailCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
