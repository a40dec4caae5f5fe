/*
 * Loads pages of allotment details for one pay id from the gross payroll service and shows them in
 * a scrolling list, wrapping each returned record in a CrewPostAllotmentDetailsViewModel. The base
 * scroll collection calls GetItems with a page request, and the pay id given to the constructor is
 * the only filter sent with it. An instance built with the context-only constructor has no pay id,
 * so every page it asks for comes back empty.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using System.Threading.Tasks;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class AllotmentDetailsForPostCollection : BaseScrollCollection<CrewPostAllotmentDetailsViewModel>
    {
        string _payId;
        public AllotmentDetailsForPostCollection(INavigationContext context, string payId)
            : base(context, false)
        {
            _payId = payId;
            // AutoPage is switched on only in this constructor; the context-only constructor
            // leaves it at the base default.
            AutoPage = true;
        }
        public AllotmentDetailsForPostCollection(INavigationContext context)
            : base(context, false)
        {
        }
        #region [Methods]

        protected override async Task<ScrollResult<List<CrewPostAllotmentDetailsViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {

            if (request != null && !string.IsNullOrWhiteSpace(_payId))
            {
                PagedResponse<List<CrewPostAllotmentDetails>> result = null;
                // Busy state is released in finally, so it is cleared after success, after
                // cancellation and before any other exception propagates.
                AddIsBusy();
                try
                {

                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAllotmentDetailsForPost(request, _payId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled call leaves result null; that and a page with no records both fall
                // through to EmptyResult.
                if (result != null && result.Result != null && result.Result.Any())
                {
                    // Total pages, record count, page size and page number are passed through from
                    // the response unchanged.
                    var response = new ScrollResult<List<CrewPostAllotmentDetailsViewModel>>(
                        result.Result.Select(x => new CrewPostAllotmentDetailsViewModel(x, NavigationContext, false)).ToList(),
                        result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);

                    return response;
                }
            }

            return ScrollResult<List<CrewPostAllotmentDetailsViewModel>>.EmptyResult();
        }
        #endregion [Methods]
    }
}
