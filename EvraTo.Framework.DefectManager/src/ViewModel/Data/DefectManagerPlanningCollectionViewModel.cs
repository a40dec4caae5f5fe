/*
 * Supplies an auto-paging list of a vessel's due and overdue defects for a planning view, and
 * keeps due and overdue totals in step with its contents. Each page load builds a request from the
 * stored vessel id and filter key, sends it with the page details to the vessel core service, and
 * wraps each returned defect in a view model. Any change to the collection recomputes the two
 * counts. Single or multiple selection changes fire the OnDefectSelectionChanged callback, and a
 * true "OnPortCallsAdded" message reloads the list. SetFilter only stores the key, so it takes
 * effect on the next load, and Cleanup removes the message registration made in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    /// <summary>The defect manager planning collection view model.</summary>
    public class DefectManagerPlanningCollectionViewModel : BaseScrollCollection<DefectWorkBasketResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// Vessel whose defects are loaded; when it is null or whitespace, GetRequest returns null
        /// and no service call is made.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Key set by SetFilter and matched against the key values of DefectPlanningFilter members
        /// in GetRequest; a null, blank or unmatched key leaves the filter at All.
        /// </summary>
        private string _filterId;
        /// <summary>
        /// Both totals are recomputed by UpdateCounts from the loaded items after every collection
        /// change, not taken from the service response.
        /// </summary>
        private int _dueCount;
        private int _overdueCount;
        /// <summary>
        /// Optional callback for the owner; Cleanup sets it to null so the owner is no longer
        /// called afterwards.
        /// </summary>
        public Action OnDefectSelectionChanged;

        #endregion Fields

        #region Properties

        /// <summary>Gets or sets the due count.</summary>
        public int DueCount
        {
            get
            {
                return _dueCount;
            }
            set
            {
                Set(() => DueCount, ref _dueCount, value);
            }
        }

        /// <summary>Gets or sets the over due count.</summary>
        public int OverdueCount
        {
            get
            {
                return _overdueCount;
            }
            set
            {
                Set(() => OverdueCount, ref _overdueCount, value);
            }
        }

        #endregion Properties

        #region Controller

        /// <summary>
        /// Initializes a new instance of the <see cref="DefectManagerPlanningCollectionViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="vesselId">The vessel id.</param>
        public DefectManagerPlanningCollectionViewModel(INavigationContext context, string vesselId) :
            base(context, false)
        {
            // Cleanup must unregister with the same message type, token and handler for this
            // subscription to be removed.
            Messenger.Default.Register<bool>(this, "OnPortCallsAdded", OnPortCallsAdded);
            AutoPage = true;
            _vesselId = vesselId;
        }

        #endregion Controller

        #region Method

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        protected override async Task<ScrollResult<List<DefectWorkBasketResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<DefectWorkBasketResponse>> result = null;
            // The request is built before busy is raised; a null request skips the service call
            // and leads to the empty result below.
            var searchRequest = GetRequest();
            // Busy is added before the try and removed in finally, so it stays balanced when the
            // call throws or is cancelled.
            AddIsBusy();
            try
            {
                if (searchRequest != null)
                {
                    // The incoming paging details and the filter request are sent together in one
                    // CorePagedRequest.
                    var coreRequest = new CorePagedRequest<DefectWorkBasketResquest>(request, searchRequest);
                    // A cancelled load is swallowed, leaving result null, so the method returns an
                    // empty page instead of throwing.
                    result = await VMService.DataService.VesselServiceCoreAPI.GetDueAndOverdueDefects(coreRequest, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A missing or empty result list also yields EmptyResult, so the service's paging
            // values are passed on only when at least one defect came back.
            if (result != null && result.Result != null && result.Result.Any())
            {
                // Each defect is wrapped with the navigation context and false, and is given the
                // stored vessel id here rather than one from the response.
                var data = result.Result.Select(x => new DefectWorkBasketResponseViewModel(x, NavigationContext, false)
                {
                    VesselId=_vesselId
                }).ToList();
                return new ScrollResult<List<DefectWorkBasketResponseViewModel>>(data, result.TotalPages,
                    result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<DefectWorkBasketResponseViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Called when [selected items changed].
        /// </summary>
        /// <param name="selectedItems">The selected items.</param>
        protected override void OnSelectedItemsChanged(IEnumerable<DefectWorkBasketResponseViewModel> selectedItems)
        {
            // Single and multiple selection changes both go to the same callback, so the owner
            // re-checks its action buttons either way.
            RaiseOnDefectSelectionChanged();
        }

        /// <summary>
        /// Called when [selected item changed].
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseOnDefectSelectionChanged();
        }

        /// <summary>
        /// Called when [collection changed].
        /// </summary>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            // Counts are recomputed on every add, remove or reset, including each page appended by
            // auto-paging.
            UpdateCounts();
        }

        /// <summary>
        /// Called when [port calls added].
        /// </summary>
        /// <param name="shouldRefresh">if set to <c>true</c> [should refresh].</param>
        private void OnPortCallsAdded(bool shouldRefresh)
        {
            // A false message is ignored; only true reloads the list.
            if (shouldRefresh)
            {
                Refresh();
            }
        }

        /// <summary>
        /// Gets the request.
        /// </summary>
        /// <returns></returns>
        private DefectWorkBasketResquest GetRequest()
        {
            DefectWorkBasketResquest request = null;

            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // Starts at All so a missing or unrecognised filter key still produces a usable
                // request.
                request = new DefectWorkBasketResquest
                {
                    VesselId = _vesselId,
                    PlanningFilter = DefectPlanningFilter.All 
                };
                if (!string.IsNullOrWhiteSpace(_filterId))
                {
                    // Keys are compared by exact string equality, member by member in this order;
                    // the first match wins, and any difference in casing or spacing falls through
                    // to All.
                    if (_filterId == DefectPlanningFilter.OverDue.GetKeyValue())
                    {
                        request.PlanningFilter = DefectPlanningFilter.OverDue;
                    }
                    else if (_filterId == DefectPlanningFilter.OnSchedule.GetKeyValue())
                    {
                        request.PlanningFilter = DefectPlanningFilter.OnSchedule;
                    }
                    else if (_filterId == DefectPlanningFilter.Due.GetKeyValue())
                    {
                        request.PlanningFilter = DefectPlanningFilter.Due;
                    }
                    else if (_filterId == DefectPlanningFilter.InProgress.GetKeyValue())
                    {
                        request.PlanningFilter = DefectPlanningFilter.InProgress;
                    }
                    else if (_filterId == DefectPlanningFilter.Completed.GetKeyValue())
                    {
                        request.PlanningFilter = DefectPlanningFilter.Completed;
                    }
                    else if (_filterId == DefectPlanningFilter.Awaiting.GetKeyValue())
                    {
                        request.PlanningFilter = DefectPlanningFilter.Awaiting;
                    }
                }
            }

            return request;
        }

        /// <summary>Sets the filter.</summary>
        /// <param name="identifier">The identifier.</param>
        internal void SetFilter(string identifier)
        {
            // Only stores the key; nothing is reloaded here, so a caller wanting filtered results
            // must refresh afterwards.
            _filterId = identifier;
        }

        /// <summary>
        /// Raise defect selection changed event to show/hide action buttons.
        /// </summary>
        private void RaiseOnDefectSelectionChanged()
        {
            // The callback is optional and is cleared in Cleanup, so it may be null here.
            if (OnDefectSelectionChanged != null)
            {
                OnDefectSelectionChanged();
            }
        }

        /// <summary>
        /// Call when items are added\removed from collection to update the count
        /// </summary>
        private void UpdateCounts()
        {
            // Every item whose overdue indicator is hidden counts as due, so the two totals always
            // add up to the item count; for example, 5 loaded items with 2 showing overdue give
            // DueCount 3 and OverdueCount 2.
            DueCount = this.Count(d => !d.IsOverDueVisible);

            OverdueCount = this.Count(d => d.IsOverDueVisible);
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same type, token and handler as the constructor's registration.
            Messenger.Default.Unregister<bool>(this, "OnPortCallsAdded", OnPortCallsAdded);
            OnDefectSelectionChanged = null;
            base.Cleanup();
        }
        #endregion Method
    }
}
