/*
 * Lookup that searches the payroll clients returned for the current user, optionally limited to
 * single-vessel clients. Each search sends the typed text and the current IsSingleVesselSearch
 * value. The service returns a plain list, and that list is wrapped as one page of view models.
 * Cancellation or no matches yields an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Lookups;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Lookups
{
    public class PayrollClientLookupControlViewModel : BaseLookupViewModel<PayrollClientLookupResponseViewModel>
    {
        private bool _isSingleVesselSearch;
        /// <summary>
        /// This flag is read at each search, so changing it affects the next GetItems call.
        /// </summary>
        public bool IsSingleVesselSearch
        {
            get => _isSingleVesselSearch;
            set => Set(() => IsSingleVesselSearch, ref _isSingleVesselSearch, value);
        }

        public PayrollClientLookupControlViewModel(INavigationContext navigationContext, Action<PayrollClientLookupResponseViewModel> selectionAction)
        : base(navigationContext, selectionAction, false)
        {        
        }

        /// <summary>
        /// Same as the two-argument constructor, but it also sets the single-vessel flag, which
        /// raises a property change.
        /// </summary>
        public PayrollClientLookupControlViewModel(INavigationContext navigationContext, Action<PayrollClientLookupResponseViewModel> selectionAction, bool isSingleVesselSearch)
        : base(navigationContext, selectionAction, false)
        {            
            IsSingleVesselSearch = isSingleVesselSearch;
        }

        protected override async Task<ScrollResult<List<PayrollClientLookupResponseViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            PayrollClientLookupSearchRequest searchRequest = new PayrollClientLookupSearchRequest()
            {
                IsQuickSearch = true,
                SearchText = searchText,
                IsSingleVesselClientSearch = IsSingleVesselSearch
            };
            List<PayrollClientLookupResponse> clientList = null;
            // RemoveIsBusy in finally clears the busy state even if the call fails or is
            // cancelled.
            AddIsBusy();
            // Cancellation is swallowed and leaves clientList null, which leads to the empty
            // result.
            try
            {
                clientList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientByUser(searchRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null or empty list returns EmptyResult. Otherwise, for example, 3 clients give
            // TotalPages 1, TotalRecords 3 and PageSize 1, with PageNumber left at its default.
            if (clientList != null && clientList.Any())
            {
                PagedResponse<List<PayrollClientLookupResponseViewModel>> data = new PagedResponse<List<PayrollClientLookupResponseViewModel>>();
                data.Result = clientList.Select(x => new PayrollClientLookupResponseViewModel(x, NavigationContext, false)).ToList();
                data.TotalPages = 1;
                data.TotalRecords = clientList.Count();
                data.PageSize = 1;
                return new ScrollResult<List<PayrollClientLookupResponseViewModel>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            return ScrollResult<List<PayrollClientLookupResponseViewModel>>.EmptyResult();
        }
    }
}
