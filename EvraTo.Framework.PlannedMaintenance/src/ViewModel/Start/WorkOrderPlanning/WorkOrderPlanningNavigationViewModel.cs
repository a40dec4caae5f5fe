/*
 * Loads a vessel's not-planned and on-hold maintenance work orders and groups them into one detail
 * view model per responsible crew rank. RefreshAsync takes the vessel id from its parameter and
 * creates or resets a filter view for the current calendar month. It then loads the vessel header
 * and the department list together before fetching work orders. The fetch pages through the server
 * 600 rows at a time, building each request from the filter view's priority and type checkboxes,
 * its date range and the selected department. A new load starts when the filter's apply action
 * fires or DepId changes, and a cancelled load leaves the shown ranks untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrderPlanning
{
    /// <summary>
    /// Navigation view model for work order planning.
    /// </summary>
    public class WorkOrderPlanningNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Set from the RefreshAsync parameter and kept between calls. The header, the filter's
        /// menu item and every work order request read it.
        /// </summary>
        private string _vesselId;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Rebuilt after each completed load, with one item per distinct responsible rank id in the
        /// fetched work orders.
        /// </summary>
        private SpecialisedObservableCollection<WorkOrderPlanningRankDetailViewModel> _crewRanks;
        private WorkOrderPlanningFilterViewModel _workBasketFilterView;
        /// <summary>
        /// Holds the record total that the server reports on the first page of a load, or 0 when a
        /// load returns no rows.
        /// </summary>
        private int _totalWorkOrders;
        private SpecialisedObservableCollection<Lookup> _departments;
        /// <summary>
        /// Sent as the only entry of the request's department list. Setting it to a new value
        /// starts a reload.
        /// </summary>
        private string _depId;

        #endregion Private Fields

        #region Properties 

        /// <summary>
        /// Gets or sets the <see cref="VesselHeaderDetailViewModel"/>.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// Gets or sets the crew ranks.
        /// </summary>
        public SpecialisedObservableCollection<WorkOrderPlanningRankDetailViewModel> CrewRanks
        {
            get => _crewRanks;
            set => Set(() => CrewRanks, ref _crewRanks, value);
        }

        /// <summary>
        /// Gets or sets the search bar view model.
        /// </summary>
        public WorkOrderPlanningFilterViewModel WorkBasketFilterView
        {
            get => _workBasketFilterView;
            set => Set(() => WorkBasketFilterView, ref _workBasketFilterView, value);
        }

        /// <summary>
        /// Gets or sets the total work orders.
        /// </summary>
        public int TotalWorkOrders
        {
            get => _totalWorkOrders;
            set => Set(() => TotalWorkOrders, ref _totalWorkOrders, value);
        }

        /// <summary>
        /// Gets or sets the departments.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> Departments
        {
            get => _departments;
            set => Set(() => Departments, ref _departments, value);
        }

        /// <summary>
        /// Gets or sets the idenifier of an department. 
        /// </summary>
        public string DepId
        {
            get => _depId;
            set
            {
                // A department change reloads the orders only when the value really changes. The
                // reload cancels any earlier load and is not awaited.
                if (Set(() => DepId, ref _depId, value))
                {
                    RefreshWorkOrders(WorkBasketFilterView?.Filter);
                }
            }
        }
        #endregion Properties 

        #region Constructors 

        /// <summary>
        /// Initializes an instance of the <see cref="WorkOrderPlanningNavigationViewModel"/> class.
        /// </summary>
        public WorkOrderPlanningNavigationViewModel() : base("Work Order Planning", "Work order planning", new ResourceIcon("PlannedMaintenanceGeometry"))
        {
            // Execute only when in design mode.
            if (IsInDesignMode)
            {
                // Design-mode sample data: one rank holding a single overdue job, so the designer
                // has something to render without a data service.
                TotalWorkOrders = 1;

                //Crew Rank
                CrewRanks = new SpecialisedObservableCollection<WorkOrderPlanningRankDetailViewModel>();

                CrewRanks.Add(new WorkOrderPlanningRankDetailViewModel(NavigationContext.DesignContext(), new DataServices.Shared.Contracts.Vessel.VesselPreview(),
                    new List<Contracts.Custom.PlannedMaintenance.WorkBasketDetailResponse>()
                    {
                        new Contracts.Custom.PlannedMaintenance.WorkBasketDetailResponse()
                        {
                            JobName = "Work Order Planning Job 1",
                            ComponentName = "Main Engine",
                            ResponsibleRankId = "ENGRNG",
                            ResponsibleRankShortCode = "ENGRNG",
                            ResponsibleRankDescription = "Engineering",
                            DueDate = DateTime.Now.AddDays(-1),
                            EstimatedManHours = 4,
                            FrequencyType = "Hours",
                            FrequencyTypeShortCode = "H",
                            LeftHours = -150,
                            Frequency = 4000,
                            Type = "Check"
                        }
                    }));
            }
        }

        #endregion Constructors 

        #region Methods 
        /// <summary>
        /// Steps run in a fixed order. It reads the vessel id, prepares and initialises the filter
        /// view, loads the header and departments in parallel, and then loads work orders. The work
        /// orders come last so the rank view models can receive the vessel entity that the header
        /// load provides.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a string/object dictionary leaves _vesselId at its previous
            // value, so a refresh with no parameter reloads the same vessel.
            Dictionary<string, object> crewPlannerParameter = parameter as Dictionary<string, object>;

            if (crewPlannerParameter != null)
            {
                // The dictionary indexer throws KeyNotFoundException if the "VesselId" key is
                // absent. A value that is not a string gives null, and null skips every load
                // below.
                _vesselId = crewPlannerParameter["VesselId"] as string;
            }

            if (WorkBasketFilterView == null)
            {
                // On the first refresh the range is the whole current month. DaysInMonth supplies
                // the last day, so a 30-day month runs from day 1 to day 30, and a leap-year
                // February ends on day 29.
                PlannedMaintenanceStartParameter paramter = new PlannedMaintenanceStartParameter()
                {
                    MenuItem = new UserMenuItem()
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    },
                    StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1),
                    EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month))
                };

                // The filter view is created and subscribed only once, so ApplyFilterAction gets a
                // single handler. Cleanup removes that handler.
                WorkBasketFilterView = new WorkOrderPlanningFilterViewModel(paramter, NavigationContext, ID);

                // Subscribe to the apply filter action, to respond when a user clicks 'Apply' in the search/filter popup.
                WorkBasketFilterView.ApplyFilterAction += RefreshWorkOrders;
            }
            else
            {
                // Re-set the new vessel when coming in from another vessel context.
                if (WorkBasketFilterView.Filter != null)
                {
                    // Each later refresh replaces the vessel and resets the range to the current
                    // month, so dates the user chose earlier are dropped.
                    WorkBasketFilterView.Filter.MenuItem = new UserMenuItem()
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };
                    WorkBasketFilterView.Filter.StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                    WorkBasketFilterView.Filter.EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
                }
            }

            if (WorkBasketFilterView != null)
            {
                AddIsBusy();
                // Initialise is awaited before any load starts, so the loads below begin only
                // after it finishes. The busy count is raised around it.
                await WorkBasketFilterView.Initialise();
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // The previous token is released before a new current token is made for this
                // refresh.
                ReleaseCurrentCancelationToken();

                CancellationToken cancelToken = CreateCurrentCancelationToken();

                // Get the vessel header detail.
                // Fetch the work basket detail.
                await Task.WhenAll(GetVesselHeaderDetail(),GetDepartments(cancelToken)).ConfigureAwait(true);

                await GetWorkOrderDetails(cancelToken).ConfigureAwait(true);
            }
        }

        /// <summary>
        /// Departments load only once, while the collection is null. A cancelled or empty fetch
        /// still stores an empty collection, so later refreshes do not retry.
        /// </summary>
        private async Task GetDepartments(CancellationToken cancelToken)
        {
            if (Departments == null)
            {
                DepartmentFilter deptFilter = new DepartmentFilter()
                {
                    IsUsedInMarine = true
                };

                List<Lookup> departments = null;

                // The busy count is decremented in finally, so it is balanced even when the call
                // is cancelled or throws.
                AddIsBusy();

                try
                {
                    departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                    // Ignore if cancelled.
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (departments != null && departments.Any())
                {
                    Departments = new SpecialisedObservableCollection<Lookup>(NavigationContext, departments);
                }
                else
                {
                    Departments = new SpecialisedObservableCollection<Lookup>(NavigationContext);
                }
            }
        }

        /// <summary>
        /// The fetch is fire-and-forget. Any exception other than cancellation is not observed
        /// here. Creating the new current token cancels any earlier load, so a slower, older
        /// response does not overwrite this one.
        /// </summary>
        private void RefreshWorkOrders(object parameter)
        {
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            Task workOrders = GetWorkOrderDetails(cancelToken);
        }

        /// <summary>
        /// The header view model is created on first use and reused afterwards. Only its VesselId
        /// changes between refreshes.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            // Set the vessel ID.
            VesselHeaderDetail.VesselId = _vesselId;

            // Get the vessel name from the header detail.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();

            // The vessel name is copied into the filter view only when the header refresh produced
            // vessel details.
            if (WorkBasketFilterView != null && VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                WorkBasketFilterView.VesselName = VesselHeaderDetail.VesselDetail.Name;
            }

        }

        /// <summary>
        /// Fetches every page for the current filters and then rebuilds CrewRanks. Only the first
        /// page sets the page count and the totals. With 1300 records the server reports 3 pages,
        /// so pages 1, 2 and 3 are requested and page 4 ends the loop.
        /// </summary>
        private async Task GetWorkOrderDetails(CancellationToken cancelToken)
        {
            List<Contracts.Custom.PlannedMaintenance.WorkBasketDetailResponse> workBasketList = new List<Contracts.Custom.PlannedMaintenance.WorkBasketDetailResponse>();

            AddIsBusy();

            int? totalPages;
            try
            {
                // The request is built once and reused for every page. Only its page number and
                // size change inside the loop.
                Contracts.Custom.PlannedMaintenance.WorkBasketDetailRequest request = GetFilters();
                totalPages = null;

                PagedRequest pageRequest = new PagedRequest()
                {
                    PageNumber = 1,
                    PageSize = 600
                };

                // A null totalPages forces the first request. After that, the loop stops past the
                // last page or as soon as the token is cancelled, including between pages.
                while ((!totalPages.HasValue || pageRequest.PageNumber <= totalPages) && !cancelToken.IsCancellationRequested)
                {
                    request.PageNumber = pageRequest.PageNumber;
                    request.PageSize = pageRequest.PageSize;

                    var result = await VMService.DataService.SSMarineWorkBasketAPI.GetVesselWorkBasketDetail(request, cancelToken).ConfigureAwait(true);

                    if (result != null && result.Result != null)
                    {
                        workBasketList.AddRange(result.Result.ToList());

                        if (!totalPages.HasValue)
                        {
                            totalPages = result.TotalPages;
                            pageRequest.TotalRecords = result.TotalRecords;
                            TotalWorkOrders = result.TotalRecords;
                        }
                    }
                    else
                    {
                        // A null response or null result sets the page count to 0, which ends the
                        // loop. Rows already collected are kept.
                        totalPages = 0;
                    }
                    pageRequest.PageNumber++;
                }
            }
            catch (OperationCanceledException)
            {
                // Ignore if cancelled.
            }
            finally
            {
                RemoveIsBusy();
            }

            // A superseded or cancelled load returns here without touching CrewRanks, so its
            // partial rows are never shown.
            if (cancelToken.IsCancellationRequested)
            {
                return;
            }

            if (CrewRanks == null)
            {
                CrewRanks = new SpecialisedObservableCollection<WorkOrderPlanningRankDetailViewModel>(NavigationContext);
            }

            // CleanupItems runs while the collection still holds the old rank view models, and
            // only then are they removed.
            CrewRanks.CleanupItems();
            CrewRanks.Clear();

            if (workBasketList != null && workBasketList.Any())
            {
                // GroupBy keeps the order in which each rank id first appears. Rows with ranks A,
                // B, A give two groups: A with two orders, then B with one. A null rank id forms
                // its own group.
                var groupedWorkOrders = workBasketList.GroupBy(x => x.ResponsibleRankId);

                if (groupedWorkOrders != null && groupedWorkOrders.Any())
                {
                    // Each rank receives the vessel entity when header details are loaded, and
                    // null otherwise.
                    CrewRanks.AddRange(groupedWorkOrders.Select(x =>
                                               new WorkOrderPlanningRankDetailViewModel(NavigationContext,
                                                       VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Entity : null,
                                                       x.ToList())));
                }
            }
            else
            {
                // An empty result resets the total to 0. A
                // non-empty load keeps the total reported by the server, not the count of rows
                // actually fetched.
                TotalWorkOrders = 0;
            }

        }

        /// <summary>
        /// Gets the filters.
        /// </summary>
        /// <returns></returns>
        private Contracts.Custom.PlannedMaintenance.WorkBasketDetailRequest GetFilters()
        {
            // Requires WorkBasketFilterView with its DepartmentFilter and Filter set.
            // StartDate.Value and EndDate.Value throw InvalidOperationException if either date is
            // null.
            int criticality = 0;
            bool crit = false;
            bool nonCrit = false;

            List<string> selectedTypes = null;

            // The priority and type groups are found by label among the filter items. A missing
            // group leaves that part of the request at its default.
            MenuItemMultiSelection priorityFilter = WorkBasketFilterView.DepartmentFilter.Items
                .Where(x => x is MenuItemMultiSelection && x.Label == EvraTo.Framework.PlannedMaintenance.Constant.PriorityFilterName).FirstOrDefault() as MenuItemMultiSelection;

            if (priorityFilter != null && priorityFilter.Items != null && priorityFilter.Items.Any())
            {
                foreach (var item in priorityFilter.Items)
                {
                    if (item is MenuItemCheckbox<WorkBasketPriority> menuItem)
                    {
                        if (menuItem.Entity == WorkBasketPriority.Critical)
                        {
                            crit = item.IsChecked;
                        }
                        else if (menuItem.Entity == WorkBasketPriority.NonCritical)
                        {
                            nonCrit = item.IsChecked;
                        }
                    }
                }
            }

            MenuItemMultiSelection typeFilter = WorkBasketFilterView.DepartmentFilter.Items
                .Where(x => x is MenuItemMultiSelection && x.Label == EvraTo.Framework.PlannedMaintenance.Constant.TypeFilterName).FirstOrDefault() as MenuItemMultiSelection;

            if (typeFilter != null && typeFilter.Items != null && typeFilter.Items.Any())
            {
                // When every type is checked, selectedTypes stays null and no type restriction is
                // sent. Some checked gives their identifiers, so 2 of 5 checked sends 2 ids. None
                // checked sends an empty list.
                if (typeFilter.Items.Count() != typeFilter.Items.Where(x => x.IsChecked).Count())
                {
                    // Each checked item is cast to MenuItemCheckbox<Lookup>. Any other item type
                    // throws InvalidCastException here.
                    selectedTypes = typeFilter.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<Lookup>)y).Entity.Identifier).ToList();
                }
            }

            // Both priorities checked gives -1, only critical gives 1, and every other combination
            // leaves 0.
            if (crit && nonCrit)
            {
                criticality = -1;
            }
            else if (crit)
            {
                criticality = 1;
            }
            else if (nonCrit)
            {
                criticality = 0;
            }

            // The request always asks for due, previous-month-overdue and current-month-overdue
            // jobs. It is limited to the NotPlanned and OnHold statuses and to the single selected
            // department.
            var watch = new Contracts.Custom.PlannedMaintenance.WorkBasketDetailRequest()
            {
                VesselId = _vesselId,
                FromDate = WorkBasketFilterView.Filter.StartDate.Value,
                ToDate = WorkBasketFilterView.Filter.EndDate.Value,
                ShowDue = true,
                ShowPreviousMonthsOverdue = true,
                ShowCurrentMonthOverdue = true,
                WorkOrderStatusIds = new List<string>() { JobStatus.NotPlanned.GetKeyValue(), JobStatus.OnHold.GetKeyValue() },
                DepartmentIds = new List<string>() { DepId },
                JobTypeIds = selectedTypes,
                ResponsibilityIds = null,
                OfficeApproval = -1,
                Criticality = criticality
            };

            return watch;
        }

        /// <summary>
        /// Cleanup.
        /// </summary> 
        public override void Cleanup()
        {
            // Each child is cleaned up and its field nulled, so a second Cleanup call skips it.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_crewRanks != null)
            {
                _crewRanks.Cleanup();
                _crewRanks = null;
            }

            if (_workBasketFilterView != null)
            {
                // Unsubscribe to the apply filter action.
                WorkBasketFilterView.ApplyFilterAction -= RefreshWorkOrders;

                _workBasketFilterView.Cleanup();
                _workBasketFilterView = null;
            }

            if (_departments != null)
            {
                _departments.Cleanup();
                _departments = null;
            }

            // The base cleanup runs last, after every child this class owns has been released.
            base.Cleanup();
        }

        #endregion Methods 
    }
}
