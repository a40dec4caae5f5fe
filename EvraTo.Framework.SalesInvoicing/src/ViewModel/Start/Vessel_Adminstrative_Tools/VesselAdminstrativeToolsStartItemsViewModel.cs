/*
 * Backs a paged side list of accounting companies for the vessel administrative tools start
 * screen. Refresh creates the filter view model once, refreshes it, then refreshes the base list;
 * the filter can later reload the list through RefreshMiddleList. GetItems reads the filter's menu
 * item and search text, fetches active accounting companies by role, wraps each result and picks a
 * selected item. When a pending company id matches nothing, GetVesselFromAccoutingCompany finds
 * that company's vessel and puts it in the filter's vessel lookup, and the list comes back empty.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services.Default;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.VesselAccountingCompanyList;
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.Vessel_Adminstrative_Tools
{
    public class VesselAdminstrativeToolsStartItemsViewModel :
        SideListViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        public VesselAdminstrativeToolsStartItemsViewModel(INavigationContext context) :
            base(context, "Vessel Administrative Tools")
        {
        }

        public VesselAdminstrativeToolsStartItemsViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Vessel Administrative Tools")
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// GetItems reads this filter's menu item, search text and vessel lookup, so it must exist
        /// before items are loaded.
        /// </summary>
        VesselAccountingCompanyStartItemsFilterViewModel _sideListFilter;
        public VesselAccountingCompanyStartItemsFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
            set { Set(() => SideListFilter, ref _sideListFilter, value); }
        }

        /// <summary>
        /// Company id to preselect. It is cleared after one vessel lookup, so that fallback runs
        /// only once.
        /// </summary>
        string _selectedCoy;
        object _parameterFromAP;
        string _voucherNumber;
        bool _isNegativeAmount;

        protected override async Task<ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>> GetItems(PagedRequest request, object parameter, System.Threading.CancellationToken token)
        {
            // Clears the selection so each load picks its selection again from the new page.
            SelectedItem = null;
            if (SideListFilter != null && SideListFilter.Filter != null && SideListFilter.Filter.Filter != null)
            {

                // A filter with no menu item falls back to the accounting company group view
                // rather than leaving the request without one.
                if (SideListFilter.Filter.Filter.MenuItem == null)
                {
                    SideListFilter.Filter.Filter.MenuItem = new UserMenuItem();
                    SideListFilter.Filter.Filter.MenuItem.UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.AccountingCompanyGroup;
                }

                // A vessel menu item whose first identifier has no value returns an empty list
                // without calling the service.
                if (SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel && SideListFilter.Filter.Filter.MenuItem.OtherIdentifiers.First().Value == null)
                {
                    return ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();
                }

                // The same search text goes into both vessel name and company id, so one search
                // box can match either field.
                var req = new CorePagedRequest<GetActiveAccCompanyByRolePagedRequest>(request, new GetActiveAccCompanyByRolePagedRequest()
                {
                    MenuItem = SideListFilter.Filter.Filter.MenuItem,
                    SearchRequest = new AccountingCompanySearchRequest()
                    {
                        VesselName = SideListFilter.SearchText,
                        AccountingCompanyId = SideListFilter.SearchText,
                       
                    }
                });
                PagedResponse<List<AccountingCompanyPreview>> pagedAccounts = null;
                // Cancellation is swallowed and leaves pagedAccounts null, so a cancelled load
                // goes to the else branch below.
                try
                {
                    pagedAccounts = await VMService.DataService.AccountsServiceCoreAPI.GetActiveAccCompanyByRolePaged(req, token);
                }
                catch (OperationCanceledException)
                {
                }
                if (pagedAccounts != null && pagedAccounts.Result != null)
                {
                    // The voucher number and negative-amount flag are passed to every wrapper
                    // built from this page.
                    var items = pagedAccounts.Result.Select(x => new AccountingCompanyPreviewWrapperViewModel(x, NavigationContext, _voucherNumber, _isNegativeAmount)).ToList();

                    if (SelectedItem == null && items != null)
                    {
                        // With a pending company id, only a wrapper whose AccountingCompanyId
                        // equals it is selected. For example, with "X" pending and no "X" on the
                        // page, the selection stays null. Without a pending id, the first item is
                        // selected.
                        if (_selectedCoy != null)
                        {
                            SelectedItem = items.Where(x => x.AccountingCompanyId == _selectedCoy).FirstOrDefault();
                        }
                        else
                        {
                            SelectedItem = items.FirstOrDefault();
                        }
                    }

                    // The pending company is not on this page, so its vessel is put into the
                    // filter's vessel lookup and an empty page is returned.
                    if (SelectedItem == null && _selectedCoy != null)
                    {
                        SideListFilter.VesselLookup.SelectedItem = await GetVesselFromAccoutingCompany(_selectedCoy);
                        _selectedCoy = null;

                        if (SelectedItem != null)
                        {
                            SelectedItem.ParameterFromAP = _parameterFromAP;
                        }

                        return ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();
                    }

                    // The parameter is passed on to whichever item ended up selected.
                    if (SelectedItem != null)
                    {
                        SelectedItem.ParameterFromAP = _parameterFromAP;
                    }

                    return new ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>(items, pagedAccounts.TotalPages, pagedAccounts.TotalRecords, pagedAccounts.PageSize, pagedAccounts.PageNumber);
                }
                else
                {
                    // No results, including after a cancelled call: a pending company id still
                    // drives the vessel lookup. Otherwise the selection is cleared and
                    // OnSelectedItemChanged is raised explicitly.
                    if (SelectedItem == null && _selectedCoy != null)
                    {
                        SideListFilter.VesselLookup.SelectedItem = await GetVesselFromAccoutingCompany(_selectedCoy);
                        _selectedCoy = null;

                        if (SelectedItem != null)
                        {
                            SelectedItem.ParameterFromAP = _parameterFromAP;
                        }
                    }
                    else
                    {
                        SelectedItem = null;
                        OnSelectedItemChanged();
                    }
                }
            }

            return ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();
        }

        public override void Refresh(object parameter)
        {
            // A null parameter, or one of another type, is replaced by a default start parameter.
            var param = parameter as EntityAccountingCompanyStartParameter ?? new EntityAccountingCompanyStartParameter();

            if (SideListFilter == null)
            {
                // The filter is built only on the first refresh. Its callback reloads the list
                // through RefreshMiddleList, which skips SideListFilter.Refresh.
                SideListFilter = new VesselAccountingCompanyStartItemsFilterViewModel(NavigationContext, param, (x => RefreshMiddleList(x)));
            }

            // The filter is refreshed before the base list, since GetItems reads the filter's
            // state.
            SideListFilter.Refresh(param);

            base.Refresh(param);
        }

        /// <summary>
        /// Reloads only the base list, for use by the filter's callback.
        /// </summary>
        private void RefreshMiddleList(EntityAccountingCompanyStartParameter parameter)
        {
            base.Refresh(parameter);
        }

        private async Task<BaseScrollItem<VesselLookupWrapper>> GetVesselFromAccoutingCompany(string accoutingCompanyId)
        {
            // The lookup is limited to the given company and keeps the vessel lookup's current
            // in-management setting.
            var vesselFilter = new ManagementVesselFilter()
            {
                AccountingCompanyId = accoutingCompanyId,
                IsVesselsCurrentlyInManagement = SideListFilter.VesselLookup.IsVesselsCurrentlyInManagement
            };

            // Uses its own cancellation token and busy counter. AddIsBusy and RemoveIsBusy are
            // called in pairs around the request.
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            List<ManagementVesselDetail> items = null;
            try
            {
                items = await VMService.DataService.VesselServiceCoreAPI.GetManagementVesselLookup(vesselFilter, token);
            }
            catch (OperationCanceledException)
            {
            }
            RemoveIsBusy();
            if (items != null)
            {
                // Only the first vessel returned is used. An empty list still produces a scroll
                // item, whose wrapper gets null from FirstOrDefault.
                return new BaseScrollItem<VesselLookupWrapper>() { Entity = new VesselLookupWrapper(items.FirstOrDefault()) };
            }

            // A null result here means the call was cancelled.
            return null;
        }

        #region Cleanup

        /// <summary>
        /// The filter is cleaned up and released, and the stored parameter is dropped, before the
        /// base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (SideListFilter != null)
            {
                SideListFilter.Cleanup();
                SideListFilter = null;
            }

            if (_parameterFromAP != null)
            {
                _parameterFromAP = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
