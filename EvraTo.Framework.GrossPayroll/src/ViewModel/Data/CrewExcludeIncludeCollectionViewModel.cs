/*
 * Loads pages of crew include and exclude details for one pay id from the gross payroll service
 * and shows them in a scrolling list. Each page request is wrapped in a CorePagedRequest together
 * with a PayrollSummaryRequest that carries the pay id. Every returned record is wrapped in a
 * PayrollCrewIncludeExcludeDetailViewModel. Each row receives the period start date, the crew list
 * access flag and the selection-changed callback supplied at construction, so rows on all pages
 * share the same callback.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// View model for get list of crew for exclude include from General tab
    /// </summary>
    public class CrewExcludeIncludeCollectionViewModel : BaseScrollCollection<PayrollCrewIncludeExcludeDetailViewModel>
    {
        #region [Constructors]
        #region [Declaration]
        /// <summary>
        /// Handed to each row as OnSelectedItemsChanged; this collection never invokes it itself.
        /// </summary>
        private System.Action _onSelectedItemsChanged;

        string _payId;

        System.DateTime _periodStartDate;
        /// <summary>
        /// Copied onto each row as HasCrewListAccess; it stays false when the context-only
        /// constructor is used.
        /// </summary>
        bool _hasCrewListAccess;
        #endregion [Declaration]

        /// <summary>
        /// Constructor to initialise the CrewExcludeIncludeCollection view model.
        /// </summary>
        /// <param name="context">The context for this view model.</param>
        public CrewExcludeIncludeCollectionViewModel(INavigationContext context) : base(context, false)
        {
            // This constructor sets no pay id, so GetItems returns an empty result for every page
            // an instance built with it requests.
            AutoPage = true;
        }
        public CrewExcludeIncludeCollectionViewModel(INavigationContext context, string payId, System.DateTime periodStartDate,bool hasCrewListAccess, System.Action onSelectedItemsChanged)
            : base(context, false)
        {
            AutoPage = true;
            _payId = payId;
            _periodStartDate = periodStartDate;
            _hasCrewListAccess = hasCrewListAccess;
            _onSelectedItemsChanged = onSelectedItemsChanged;
        }
        #endregion
        #region Base overrides

        protected override async Task<ScrollResult<List<PayrollCrewIncludeExcludeDetailViewModel>>> GetItems(PagedRequest pageRequest, CancellationToken token)
        {
            if (pageRequest != null && !string.IsNullOrWhiteSpace(_payId))
            {
                PagedResponse<List<PayrollCrewIncludeExcludeDetail>> result = null;
                // Busy state is released in finally; a cancelled call is swallowed and leaves
                // result null, while other exceptions propagate after RemoveIsBusy.
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRLPermanentlyExcludeCrewList(
                        new CorePagedRequest<PayrollSummaryRequest>(pageRequest, new PayrollSummaryRequest()
                        {
                            PayId = _payId
                        }), token);
                }
                catch (System.OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null response, a null list and an empty page all fall through to EmptyResult.
                if (result != null && result.Result != null && result.Result.Any())
                {
                    // Row properties are set in an object initializer right after each row is
                    // constructed; paging totals, page size and page number come from the response
                    // unchanged.
                    var response = new ScrollResult<List<PayrollCrewIncludeExcludeDetailViewModel>>(
                        result.Result.Select(x => new PayrollCrewIncludeExcludeDetailViewModel(x, NavigationContext, false)
                        {
                            PayPeriodStartDate = _periodStartDate,
                            OnSelectedItemsChanged=_onSelectedItemsChanged,
                            HasCrewListAccess= _hasCrewListAccess
                        }).ToList<PayrollCrewIncludeExcludeDetailViewModel>(),
                        result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);

                    return response;
                }
            }
            return ScrollResult<List<PayrollCrewIncludeExcludeDetailViewModel>>.EmptyResult();
        }


        #endregion Base overrides
    }
}
