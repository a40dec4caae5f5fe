/*
 * Lists the accounting companies that the user's role may use for vessel sales invoicing, one page
 * at a time, in a side list driven by a filter view model. Refresh creates or reuses the filter,
 * which calls back into the base refresh whenever its criteria change; the base refresh then loads
 * pages through GetItems. GetItems queries the accounts service using the filter's menu item and
 * search text, wraps each result, and selects either a company requested by id or the first row.
 * If the requested company is not returned, its vessel is looked up and set on the filter's vessel
 * lookup, and the request is cleared so this happens only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselAccountingCompanyList;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing
{
    public class VesselInvoiceOperationStartItemsViewModel : SideListViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        /// <summary>
        /// Created on the first Refresh and reused afterwards; released in Cleanup.
        /// </summary>
        private VesselAccountingCompanyStartItemsFilterViewModel _sideListFilter;

        public VesselAccountingCompanyStartItemsFilterViewModel SideListFilter
        {
            get => _sideListFilter;
            set => Set(() => SideListFilter, ref _sideListFilter, value);
        }

        /// <summary>
        /// Accounting company id to preselect, set when Refresh receives a string; cleared after
        /// one fallback vessel lookup.
        /// </summary>
        private string _selectedCoy;
        /// <summary>
        /// These three values are passed unchanged into every wrapper row or onto the selected row.
        /// </summary>
        private string _voucherNumber;
        private bool _isNegativeAmount;
        private object _parameterFromAP;
        /// <summary>
        /// Design-time constructor: uses the designer navigation context and refreshes with a
        /// default parameter only inside the designer.
        /// </summary>
        public VesselInvoiceOperationStartItemsViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Vessel Sales Invoicing")
        {
            if (IsInDesignMode)
            {
                Refresh(new EntityAccountingCompanyStartParameter()
                {

                });
            }

        }

        public VesselInvoiceOperationStartItemsViewModel(INavigationContext context)
            : base(context, "Vessel Sales Invoicing")
        { }

        public override void Refresh(object parameter)
        {
            // A string is not an EntityAccountingCompanyStartParameter, so a default parameter is
            // built and its search string is set to the id; for example, Refresh("C01") searches
            // for "C01" and later selects the row whose AccountingCompanyId equals "C01".
            var initParam = parameter as EntityAccountingCompanyStartParameter ?? new EntityAccountingCompanyStartParameter();
            if (parameter is string)
            {
                _selectedCoy = Convert.ToString(parameter);
                initParam.Filter.SearchString = _selectedCoy;
            }
            // The filter's callback goes to RefreshMiddleList rather than this override, so a
            // filter change reloads the list without refreshing the filter again.
            if (SideListFilter == null)
                SideListFilter = new VesselAccountingCompanyStartItemsFilterViewModel(NavigationContext, initParam, 
                                             param => RefreshMiddleList(param));
            SideListFilter.Refresh(initParam);
            base.Refresh(initParam);
        }

        /// <summary>
        /// Calls the base refresh directly, skipping this class's Refresh, so the filter is not
        /// rebuilt or re-refreshed from its own callback.
        /// </summary>
        private void RefreshMiddleList(EntityAccountingCompanyStartParameter parameter)
        {
            base.Refresh(parameter);
        }
        protected override async Task<ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // Clearing the selection first makes each load choose its selection again from the new
            // rows.
            SelectedItem = null;
            if (SideListFilter != null && SideListFilter.Filter != null && SideListFilter.Filter.Filter != null)
            {
                // With no menu item, a default of type Management is used and stored on the
                // filter.
                if (SideListFilter.Filter.Filter.MenuItem == null)
                {
                    SideListFilter.Filter.Filter.MenuItem = new UserMenuItem();
                    SideListFilter.Filter.Filter.MenuItem.UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.Management;
                }
                // With vessel management chosen but no vessel identifier yet, an empty page is
                // returned and the service is not called.
                if (SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == DataServices.Shared.Enumerations.Common.UserMenuItemType.VesselManagement && SideListFilter.Filter.Filter.MenuItem.OtherIdentifiers.First().Value == null)
                {                   
                    return ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();
                }
                // The single search text is sent as both the vessel name and the accounting
                // company id criteria.
                var req = new CorePagedRequest<GetActiveAccCompanyByRolePagedRequest>(request, new GetActiveAccCompanyByRolePagedRequest()
                {
                    
                    MenuItem = SideListFilter.Filter.Filter.MenuItem, 
                    SearchRequest=new DataServices.Shared.Contracts.Accounts.AccountingCompanySearchRequest()
                    {
                        VesselName=SideListFilter.SearchText,AccountingCompanyId=SideListFilter.SearchText}});
                PagedResponse<List<DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview>> pagedAccounts = null;
                // A cancelled request is swallowed, so pagedAccounts stays null and control goes
                // to the else branch below.
                try
                {
                    pagedAccounts = await VMService.DataService.AccountsServiceCoreAPI.GetActiveAccCompanyByRolePaged(req, token);
                }
                catch (OperationCanceledException)
                { }
                
                if (pagedAccounts != null && pagedAccounts.Result != null)
                {
                    var items = pagedAccounts.Result.Select(x => new AccountingCompanyPreviewWrapperViewModel(x, NavigationContext, _voucherNumber, _isNegativeAmount)).ToList();
                    //Selection
                    if (SelectedItem == null)
                    {
                        if (items != null)
                        {
                            if (_selectedCoy != null)
                            {
                                SelectedItem = items.Where(x => x.AccountingCompanyId == _selectedCoy).FirstOrDefault();
                            }
                            else
                                SelectedItem = items.FirstOrDefault();
                        }
                    }
                    // The requested company is not on this page: its vessel is set on the filter's
                    // vessel lookup instead, the request is cleared, and this load returns an
                    // empty page.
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
                    if (SelectedItem != null)
                    {
                        SelectedItem.ParameterFromAP = _parameterFromAP;
                    }
                    // Paging figures are copied from the service response so the base class can
                    // request further pages.
                    return new ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>(items, pagedAccounts.TotalPages, pagedAccounts.TotalRecords, pagedAccounts.PageSize, pagedAccounts.PageNumber);
                }
                else
                {
                    // No usable response: a pending preselection still triggers the vessel
                    // fallback; otherwise the selection is cleared and the change is announced.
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
            // Reached when the filter, its Filter or its inner Filter is null.
            return ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Finds vessels for the company using the lookup's current "in management" flag and wraps
        /// the first one, with a null entity when the list is empty; returns null only when the
        /// request was cancelled.
        /// </summary>
        private async Task<BaseScrollItem<VesselLookupWrapper>> GetVesselFromAccoutingCompany(string accoutingCompanyId)
        {

            var vesselFilter = new ManagementVesselFilter();
            vesselFilter.AccountingCompanyId = accoutingCompanyId;
            vesselFilter.IsVesselsCurrentlyInManagement = SideListFilter.VesselLookup.IsVesselsCurrentlyInManagement;
            var token = CreateCurrentCancelationToken();
            // The busy counter is raised before the call and lowered after it; because
            // cancellation is caught, RemoveIsBusy still runs on cancel.
            AddIsBusy();
            List<DataServices.Shared.Contracts.Common.ManagementVesselDetail> items = null;
            try
            {
                items = await VMService.DataService.VesselServiceCoreAPI.GetManagementVesselLookup(vesselFilter, token);
            }
            catch (OperationCanceledException)
            { }
            RemoveIsBusy();
            if (items != null)
            {
                var SelectedItem = new BaseScrollItem<VesselLookupWrapper>();
                SelectedItem.Entity = new VesselLookupWrapper(items.FirstOrDefault());
                return SelectedItem;
            }
            return null;
        }

        /// <summary>
        /// The filter is cleaned up and set to null before the base cleanup, so a later Refresh
        /// builds a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }
            base.Cleanup();
        }

    }
}
