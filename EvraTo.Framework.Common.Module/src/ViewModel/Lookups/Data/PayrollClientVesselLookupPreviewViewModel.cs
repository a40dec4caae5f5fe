/*
 * Pages a client's vessels for a payroll lookup into a scrolling list of detail view models. The
 * search text, client id and timesheet flag are plain settable fields that raise no change notice.
 * Each page fetch copies them into a new filter, so new values take effect on the next fetch.
 * Selection changes go out through OnSelectedItemChange.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Threading.Tasks;
using System.Threading;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class PayrollClientVesselLookupPreviewViewModel : BaseScrollCollection<ClientVesselLookupDetailViewModel>
    {
        public Action OnSelectedItemChange;

        private string _clientId;
        public string ClientId
        {
            get => _clientId; set => _clientId = value;
        }
        private bool _checkTimesheetApplicableFlag;
        public bool  CheckTimesheetApplicableFlag
        {
            get =>_checkTimesheetApplicableFlag; set => _checkTimesheetApplicableFlag = value;
        }

        private string _searchText;
        public string SearchText
        {
            get => _searchText; set => _searchText = value;
        }

        /// <summary>
        /// In design mode the list loads at once through Refresh. Otherwise, loading waits for the
        /// caller.
        /// </summary>
        public PayrollClientVesselLookupPreviewViewModel(INavigationContext context) : base(context, false)
        {
            if (IsInDesignMode)
                Refresh();
        }
        protected override async Task<ScrollResult<List<ClientVesselLookupDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {

            // Null, empty or whitespace-only search text returns an empty result without calling
            // the service, even when a client id is set.
            if (!string.IsNullOrWhiteSpace(_searchText))
            {

                var filter = new PayrollClientVesselSearchFilter();
                filter.SearchText = _searchText;
                filter.ClientId = _clientId;
                filter.CheckTimesheetApplicable = _checkTimesheetApplicableFlag;
                EvraTo.DataServices.Shared.PagedResponse<List<ClientVesselLookupDetail>> items = null;

                // No busy marker is set around this call. A cancellation leaves items null, so the
                // method ends in an empty result.
                try
                {
                    items = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientVessels(filter, request, token);
                }
                catch (OperationCanceledException)
                {
                }


                // An empty page is handled like no response and yields EmptyResult.
                if (items != null && items.Result != null && items.Result.Any())
                {
                    var vms = items.Result.Select(x => new ClientVesselLookupDetailViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<ClientVesselLookupDetailViewModel>>(vms, items.TotalPages, items.TotalRecords, items.PageSize, items.PageNumber);
                }

            }
            return ScrollResult<List<ClientVesselLookupDetailViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
                OnSelectedItemChange();
        }

    }
}
