/*
 * Shows the parent accounting companies available to the user in a side list, each wrapped as an
 * AccountingCompanyPreviewWrapperViewModel under the alias Accounting. GetItems runs one search,
 * using the filter text for both company id and vessel name. It packs every result into a single
 * page and picks a selected item, preferring the company held in _selectedCoy. OnRefreshCompleted,
 * registered as the refresh-complete callback, applies that preference again against Items and
 * then clears it, so it is only used once. Geometry and the management-type flag are fixed at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;
using Accounting = EvraTo.Framework.Common.Module.ViewModel.Data.AccountingCompanyPreviewWrapperViewModel;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.VesAccComConsolidatedList
{
    public class VesAccComConsolidatedStartItemsViewModel : SideListViewModel<Accounting>
    {
        #region Local Variables
        /// <summary>
        /// Id of the company to select after a load; null means the first item is selected.
        /// </summary>
        string _selectedCoy;
        string _childCoy;
        string _voucherNumber;
        bool _isManagementype;
        string _geometry;
        #endregion

        #region public section
        /// <summary>
        /// Set only by the constructor; the private setter raises no change notification, and
        /// Geometry below works the same way.
        /// </summary>
        public bool IsManagementype
        {
            get { return _isManagementype; }
            private set { _isManagementype = value; }
        }
        public string Geometry
        {
            get { return _geometry; }
            private set { _geometry = value; }
        }
        #endregion

        #region Navigations
        VesAccComConsolidatedStartItemsFilterViewModel _sideListFilter;
        public VesAccComConsolidatedStartItemsFilterViewModel SideListFilter => _sideListFilter;
        #endregion

        #region Constructors
        public VesAccComConsolidatedStartItemsViewModel(INavigationContext context, string title, string geometry, bool isManagementType)
            : base(context, title)
        {
            Geometry = geometry; IsManagementype = isManagementType;
            // Runs after each refresh so the preferred selection is applied to the final Items.
            OnRefreshComplete = OnRefreshCompleted;
        }
        #endregion

        #region Initialization Override Methods
        protected override async Task<ScrollResult<List<Accounting>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // Clearing first means a failed or empty search leaves nothing selected.
            SelectedItem = null;
            // The same text is sent as both company id and vessel name, and both are empty strings
            // without a filter; the request carries no paging.
            var response = await GetAccCompanyDetailsAsync(new AccountingCompanySearchRequest() { AccountingCompanyId = SideListFilter != null ? SideListFilter.SearchText : string.Empty, VesselName = SideListFilter != null ? SideListFilter.SearchText : string.Empty }, GetCurrentCancellationToken());
            if (response != null && response.Any())
            {
                var data = new PagedResponse<List<Accounting>>();
                data.Result = response.Select(x => GetAccountingCompanyPreviewWrapperVM(x)).ToList();
                // Everything comes back from one call, so it is reported as one page. For example,
                // 12 companies give TotalPages 1, TotalRecords 12 and PageSize 1, while PageNumber
                // keeps its default.
                data.TotalPages = 1;
                data.TotalRecords = response.Count();
                data.PageSize = 1;
                if (data != null && data.Result != null && data.Result.Any())
                {
                    if (_selectedCoy != null)
                    {
                        // Writes the child company and voucher onto each item as the query walks
                        // them, and selects the first item whose AccountingCompanyId equals
                        // _selectedCoy, or null if none matches.
                        SelectedItem = data.Result
                            .Select(x => { x.ChildCoyId = _childCoy; x.SelectedVoucher = _voucherNumber; return x; })
                            .Where(x => x.AccountingCompanyId == _selectedCoy)
                            .FirstOrDefault();
                    }
                    else
                    {
                        SelectedItem = data.Result.FirstOrDefault();
                    }
                }

                return new ScrollResult<List<Accounting>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            // A null or empty response yields the empty result, with SelectedItem still null.
            return ScrollResult<List<Accounting>>.EmptyResult();
        }

        private void OnRefreshCompleted()
        {
            if (_selectedCoy != null)
            {
                // No match leaves SelectedItem null.
                SelectedItem = Items.Where(x => x.AccountingCompanyId == _selectedCoy).FirstOrDefault();
            }
            else { SelectedItem = Items.FirstOrDefault(); }
            // Cleared so that later refreshes fall back to selecting the first item.
            _selectedCoy = null;
        }
        public override void Cleanup()
        {
            // The filter is cleaned before the base cleanup.
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            base.Cleanup();
        }
        #endregion
        #region Service Calls
        private async Task<List<AccountingCompanyPreview>> GetAccCompanyDetailsAsync(AccountingCompanySearchRequest request, CancellationToken token)
        {
            // Starting with an empty list makes a cancelled call return an empty list rather than
            // null; other exceptions propagate once RemoveIsBusy has run.
            List<AccountingCompanyPreview> response = new List<AccountingCompanyPreview>();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSFinanceAPI.GetParentAccCompanysForUser(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            return response;
        }
        #endregion
        #region Private Methods
        private Accounting GetAccountingCompanyPreviewWrapperVM(AccountingCompanyPreview entity)
        {
            return new Accounting(entity, NavigationContext);
        }
        #endregion
    }
}
