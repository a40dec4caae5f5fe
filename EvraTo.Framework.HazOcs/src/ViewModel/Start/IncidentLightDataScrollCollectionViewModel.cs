/*
 * Fetches pages of per-vessel incident summaries from the vessel hazardous-occurrence data
 * service, using the filter given at construction, and turns each record into a row view model.
 * The base scroll collection drives paging by calling GetItems, which clears the current rows,
 * awaits the service call and wraps the response in a ScrollResult. The callbacks set on this
 * collection are copied into each new row, and VesCount is updated from each successful response.
 * Selection changes are forwarded to OnSelectedItemChange, and Cleanup drops the filter before the
 * base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start
{
    /// <summary>
    /// Paged list of per-vessel incident summaries; each row gets the category drill-down callbacks
    /// set on this collection.
    /// </summary>
    public class IncidentLightDataScrollCollectionViewModel : BaseScrollCollection<IncidentDataLightViewModel>
    {
        /// <summary>
        /// Called from OnSelectedItemChanged only when it is set, so leaving it null is allowed.
        /// </summary>
        public Action OnSelectedItemChange;
        /// <summary>
        /// Read only by DetailMethod, which calls it directly.
        /// </summary>
        public Action<LandingPageDetails> DetailsAction;
        /// <summary>
        /// This and the following category callbacks are copied into each row when a page loads;
        /// any left null are copied to the rows as null.
        /// </summary>
        public Action<LandingPageDetails> AccAllAction;
        public Action<LandingPageDetails> AccLTIAction;
        public Action<LandingPageDetails> AccFaAction;
        public Action<LandingPageDetails> TotalIncidentAction;
        public Action<LandingPageDetails> NMAction;
        public Action<LandingPageDetails> SacAction;
        public Action<LandingPageDetails> UnsAction;
        public Action<LandingPageDetails> MyReviewAction;
        public Action<LandingPageDetails> MyActionAction;

        /// <summary>
        /// The eight category flags are bindable state that this class stores but never reads. Each
        /// setter raises a change notification through Set.
        /// </summary>
        private bool _isAccFatSelected;

        private bool _isAccLTISelected;

        private bool _isAccFACSelected;

        private bool _isIncSerSelected;

        private bool _isIncModSelected;

        private bool _isNMSelected;

        private bool _isSAFSelected;

        private bool _isUNSSelected;

        /// <summary>
        /// The same filter object goes with every fetch, so changes made to it take effect on the
        /// next page request.
        /// </summary>
        private IncidentFilter _incidentFilter;

        private int _vesCount;

        public bool IsAccFatSelected
        {
            get => _isAccFatSelected;
            set => Set(() => IsAccFatSelected, ref _isAccFatSelected, value);
        }

        public bool IsAccLTISelected
        {
            get => _isAccLTISelected;
            set => Set(() => IsAccLTISelected, ref _isAccLTISelected, value);
        }

        public bool IsAccFACSelected
        {
            get => _isAccFACSelected;
            set => Set(() => IsAccFACSelected, ref _isAccFACSelected, value);
        }

        public bool IsIncSerSelected
        {
            get => _isIncSerSelected;
            set => Set(() => IsIncSerSelected, ref _isIncSerSelected, value);
        }

        public bool IsIncModSelected
        {
            get => _isIncModSelected;
            set => Set(() => IsIncModSelected, ref _isIncModSelected, value);
        }

        public bool IsNMSelected
        {
            get => _isNMSelected;
            set => Set(() => IsNMSelected, ref _isNMSelected, value);
        }

        public bool IsSAFSelected
        {
            get => _isSAFSelected;
            set => Set(() => IsSAFSelected, ref _isSAFSelected, value);
        }

        public bool IsUNSSelected
        {
            get => _isUNSSelected;
            set => Set(() => IsUNSSelected, ref _isUNSSelected, value);
        }

        public IncidentFilter IncidentFilter
        {
            get => _incidentFilter;
            set => Set(() => IncidentFilter, ref _incidentFilter, value);
        }

        public int VesCount
        {
            get => _vesCount;
            set => Set(() => VesCount, ref _vesCount, value);
        }

        /// <summary>
        /// The filter is stored as given, and a null filter is passed on to the service unchanged.
        /// </summary>
        public IncidentLightDataScrollCollectionViewModel(IncidentFilter filter) : base(false)
        {
            IncidentFilter = filter;
        }

        /// <summary>
        /// Existing items are cleared before each fetch, so the list only shows the current page. A
        /// cancelled request returns an empty result rather than throwing.
        /// </summary>
        protected override async Task<ScrollResult<List<IncidentDataLightViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // This stays null when the call is cancelled, which sends the method to the empty
            // result at the end.
            PagedResponse<List<IncidentDataLight>> result = null;
            // The service call is cancelled through this token, not through the token parameter.
            var cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();

            if (this.Items != null && this.Items.Any())
            {
                this.Items.Clear();
            }

            try
            {
                // The paging request from the base collection goes with the filter on each call.
                result = await VMService.DataService.VesselHazoccService.GetIncidentDataLightPaged(request, IncidentFilter, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Running this in finally keeps it paired with the AddIsBusy call above.
                // Exceptions other than cancellation still propagate, but only after busy is
                // cleared.
                RemoveIsBusy();
            }

            if (result != null && result.Result != null)
            {
                // The callbacks are copied when rows are created, so actions assigned later do not
                // reach rows already loaded.
                var vms = result.Result.Select(x => new IncidentDataLightViewModel(x, NavigationContext)
                {
                    AccAllActionCommand = AccAllAction,
                    AccLTIActionCommand = AccLTIAction,
                    AccFaActionCommand = AccFaAction,
                    TotalIncidentActionCommand = TotalIncidentAction,
                    NMActionCommand = NMAction,
                    SacActionCommand = SacAction,
                    UnsActionCommand = UnsAction,
                    MyReviewsCommand = MyReviewAction,
                    MyActionsCommand = MyActionAction
                }).ToList();
                // VesCount is the server's total record count across all pages, not the number of
                // rows on this page.
                VesCount = result.TotalRecords;
                // Example: if the server reports 45 records in pages of 20, page 2 returns 20
                // rows, VesCount becomes 45, and the result carries 3 pages.
                return new ScrollResult<List<IncidentDataLightViewModel>>(vms, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            // Reached on cancellation or when the response has no Result. In that case VesCount
            // keeps its previous value, and the rows cleared above stay empty.
            return ScrollResult<List<IncidentDataLightViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }

        }

        /// <summary>
        /// DetailsAction must be set before this is called; it is invoked without a null check.
        /// </summary>
        protected void DetailMethod(LandingPageDetails detail)
        {
            DetailsAction(detail);
        }

        /// <summary>
        /// After Cleanup, IncidentFilter is null, while the callback fields stay assigned.
        /// </summary>
        public override void Cleanup()
        {
            if (IncidentFilter != null)
            {
                IncidentFilter = null;
            }

            base.Cleanup();
        }
    }
}
