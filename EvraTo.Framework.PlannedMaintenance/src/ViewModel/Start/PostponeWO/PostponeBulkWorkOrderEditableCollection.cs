/*
 * Loads every work order that can be postponed for one vessel up to the end of a chosen day,
 * fetching pages of 1000 from the vessel PMS data service and wrapping each in a bulk-mode detail
 * view model. A change to SearchDate triggers a reload. Each item reports selection changes and
 * reactivation-flag changes back through callbacks. A selection change copies the collection-wide
 * "add all to reactivation" flag onto that item. A change to any item's flag recomputes the
 * collection-wide flag. Toggling the collection-wide flag pushes it onto the selected items only.
 * Item edits and selection changes are announced through ExternalChange, which Cleanup releases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.PostponeWO
{
#pragma warning disable CA1001 // Types that own disposable fields should be disposable
    public class PostponeBulkWorkOrderEditableCollection : BaseEditableCollection<PostponeWODetailViewModel>
#pragma warning restore CA1001 // Types that own disposable fields should be disposable
    {
        #region Private Fields

        private string _vesselId;
        /// <summary>
        /// Copied onto every loaded item as MaxAllowedDays.
        /// </summary>
        private int _maxAllowedPostponeDays;
        private DateTime? _searchDate;
        private bool _addAllWorkOrdersToReactivationList;
#pragma warning disable CA1051 // Do not declare visible instance fields
        /// <summary>
        /// Raised after an item update and after any item selection change; cleared in Cleanup.
        /// </summary>
        public Action ExternalChange;
#pragma warning restore CA1051 // Do not declare visible instance fields

        #endregion Private Fields

        #region Properties

        public DateTime? SearchDate
        {
            get
            {
                return _searchDate;
            }
            set
            {
                // The reload runs only when Set reports a changed value, so assigning the same
                // date does not refetch.
                if (Set(() => SearchDate, ref _searchDate, value))
                {
                    OnSearchDateChanged();
                }
            }
        }

        public bool AddAllWorkOrdersToReactivationList
        {
            get
            {
                return _addAllWorkOrdersToReactivationList;
            }
            set
            {
                // The setter is the user-facing path that pushes the flag to selected items;
                // UpdateSelectAllWorkOrderToReactivation writes the field directly so recomputing
                // it does not push back.
                if (Set(() => AddAllWorkOrdersToReactivationList, ref _addAllWorkOrdersToReactivationList, value))
                {
                    OnAddAllWorkOrdersToReactivationListChanged();
                }
            }
        }

        #endregion Properties

        #region Constructors

        public PostponeBulkWorkOrderEditableCollection(INavigationContext navigationContext, string vesselId, int maxAllowedPostponeDays) : base(navigationContext)
        {
            _vesselId = vesselId;
            _maxAllowedPostponeDays = maxAllowedPostponeDays;
            // The field is set to the last second of today without going through the setter, so no
            // reload happens during construction; the explicit notification keeps bindings in
            // step.
            _searchDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
            RaisePropertyChanged(() => SearchDate);
        }

        public PostponeBulkWorkOrderEditableCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Pages are requested until the page count reported by the first response is passed, or
        /// until the token is cancelled. For example, TotalPages 3 means pages 1, 2 and 3 are
        /// fetched.
        /// </summary>
        public override async Task RefreshItems(CancellationToken token)
        {
            PostponeBulkWorkOrderRequest request = new PostponeBulkWorkOrderRequest
            {
                VesselId = _vesselId,
                FilterDate = new DateTime(SearchDate.Value.Year, SearchDate.Value.Month, SearchDate.Value.Day, 23, 59, 59)
            };

            List<PostponeWODetail> workOrders = new List<PostponeWODetail>();
            int? totalPages = null;
            PagedRequest pageRequest = new PagedRequest
            {
                PageNumber = 1,
                PageSize = 1000
            };

            AddIsBusy();
            try
            {
                while ((!totalPages.HasValue || pageRequest.PageNumber <= totalPages) && !token.IsCancellationRequested)
                {
                    request.PageNumber = pageRequest.PageNumber;
                    request.PageSize = pageRequest.PageSize;
                    // After the first page, the total record count from that response is sent back
                    // with each later page request.
                    request.TotalRecords = pageRequest.TotalRecords;
                    var result = await VMService.DataService.VesselPMSService.GetWorkOrdersToPostpone(request, token).ConfigureAwait(true);
                    if (result != null && result.Result != null)
                    {
                        workOrders.AddRange(result.Result);
                        // Only the first successful response sets the page count and the record
                        // total.
                        if (!totalPages.HasValue)
                        {
                            totalPages = result.TotalPages;
                            pageRequest.TotalRecords = result.TotalRecords;
                        }
                    }
                    else
                    {
                        // A null result ends the loop, because the next page number is at least 2,
                        // which is greater than 0.
                        totalPages = 0;
                    }
                    pageRequest.PageNumber++;
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Cancellation is swallowed, so pages fetched before it are still added below.
                // Other exceptions propagate after the busy indicator is released.
                RemoveIsBusy();
            }

            if (workOrders != null && workOrders.Any())
            {
                // Every item is created in bulk mode and wired to this collection's selection and
                // reactivation callbacks.
                AddRange(workOrders.Select(x => new PostponeWODetailViewModel(x, NavigationContext)
                {
                    MaxAllowedDays = _maxAllowedPostponeDays,
                    IsBulkPostponeWorkOrder = true,
                    SelectionChanged = OnSelectionChanged,
                    AddToReactivationListChanged = OnAddToReactivationListChanged
                }));
            }
            // The collection-wide flag is recomputed after loading, including when nothing was
            // loaded.
            UpdateSelectAllWorkOrderToReactivation();
        }

        protected override bool ValidateItem(PostponeWODetailViewModel item, IDictionary<string, object> oldValues)
        {
            return item.Validate();
        }

        protected override void UpdateItem(PostponeWODetailViewModel item)
        {
            // Edits are not saved here; an update only notifies the ExternalChange listener.
            RaiseExternalChanges();
        }

        private void OnSearchDateChanged()
        {
            // Clearing the date resets it to the last second of today instead of leaving it null,
            // and the reload still runs.
            if (!SearchDate.HasValue)
            {
                _searchDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                RaisePropertyChanged(() => SearchDate);
            }
            Refresh();
        }

        private void OnSelectionChanged(string pwoId)
        {
            var viewModel = Items.FirstOrDefault(x => x.PwoId == pwoId);
            // The item found by PwoId takes the current collection-wide flag. If no item matches,
            // only ExternalChange is raised.
            viewModel?.SetAddToReactivationFlag(AddAllWorkOrdersToReactivationList);
            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
            ExternalChange?.Invoke();
        }

        private void OnAddAllWorkOrdersToReactivationListChanged()
        {
            if (SelectedItems != null && SelectedItems.Any())
            {
                // The selection is copied first, so setting flags cannot disturb the enumeration.
                SelectedItems.ToList().ForEach(x =>
                {
                    x.SetAddToReactivationFlag(AddAllWorkOrdersToReactivationList);
                });
            }
        }

        private void OnAddToReactivationListChanged()
        {
            UpdateSelectAllWorkOrderToReactivation();
        }

        public void UpdateSelectAllWorkOrderToReactivation()
        {
            // For example, 4 of 5 items flagged gives false and 5 of 5 gives true. An empty
            // collection gives true because 0 equals 0.
            _addAllWorkOrdersToReactivationList = Items.Where(x => x.ShouldAddToReactivationList).Count() == Items.Count;
            RaisePropertyChanged(() => AddAllWorkOrdersToReactivationList);
        }

        public override void Cleanup()
        {
            // The listener is detached before base cleanup so no further change notifications
            // reach it.
            ExternalChange = null;
            base.Cleanup();
        }
        #endregion Methods
    }
}
