/*
 * Supplies the entity ledger start screen's side list of accounting companies, fetched for the
 * current user through the accounts service and matched against a filter's search string. Refresh
 * records which company to preselect, creates the filter on first use, then refreshes the filter
 * and the base list. GetItems later uses that stored id to choose the selected item and hands it
 * the routing dictionary. Cleanup releases the filter and the stored dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.Ledger;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using GalaSoft.MvvmLight;
using System.Windows;
using System.Threading;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntityGeneralLedger
{
    public class EntityLedgerStartItemsViewModel : SideListViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        #region variables
        /// <summary>
        /// Created once in Refresh; its callback calls base.Refresh directly, so filter changes
        /// reload the list without re-reading the preselection parameters.
        /// </summary>
        StartItemsFilterViewModel _sideListFilter;
        #endregion

        #region properties
        public StartItemsFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
            set { Set(() => SideListFilter, ref _sideListFilter, value); }
        }
        #endregion

        /// <summary>
        /// Company id to preselect when the list loads; null makes GetItems select the first item
        /// instead.
        /// </summary>
        private string _selectedCoy;
        /// <summary>
        /// Dictionary passed to Refresh, kept so it can be handed to the preselected item.
        /// </summary>
        private object _parameterFromAP;

        #region constructors
        public EntityLedgerStartItemsViewModel(INavigationContext context)
            : base(context, "Entity Accounting Company List")
        {
        }
        public EntityLedgerStartItemsViewModel()
            : this(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }
        #endregion

        #region implemented abstract members of BaseViewModel
        protected override async Task<Common.ViewModel.ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // Any other parameter, or a missing filter, yields an empty result and leaves the
            // selection untouched.
            if (parameter is LedgerStartParameter param && param.Filter != null)
            {
                List<AccountingCompanyPreview> pagedAccounts = null;
                try
                {
                    // The same search string is sent as both the id and the name criteria, and a
                    // cancelled request returns an empty result rather than throwing.
                    pagedAccounts = await this.VMService.DataService.AccountsServiceCoreAPI.GetEntityAccCompanyByUser(new AccountingCompanySearchRequest { AccountingCompanyId = param.Filter.SearchString, 
                        AccountingCompanyName = param.Filter.SearchString }, token);
                }
                catch (OperationCanceledException) { return Common.ViewModel.ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult(); }

                if (pagedAccounts != null && pagedAccounts.Any())
                {
                    var items = pagedAccounts.Select(x => new AccountingCompanyPreviewWrapperViewModel(x, NavigationContext, null, false)).ToList();

                    // Selection is only assigned when none exists, so reloading the list keeps the
                    // current choice.
                    if (SelectedItem == null)
                    {
                        if (_selectedCoy != null)
                        {
                            // If no loaded company has the stored id, SelectedItem stays null and
                            // no dictionary is passed on.
                            SelectedItem = items.Where(x => x.AccountingCompanyId == _selectedCoy).FirstOrDefault();
                            //For Routing from Accounts Payable
                            //> Data Set from Screen
                            if (SelectedItem != null)
                            {
                                SelectedItem.ParameterFromAP = _parameterFromAP;
                            }
                        }
                        else
                        {
                            // The list is non-empty here, so FirstOrDefault always returns an
                            // item.
                            SelectedItem = items.FirstOrDefault();
                            //For Routing from Accounts Payable
                            //> Data Set from Screen
                            SelectedItem.ParameterFromAP = null;
                        }
                    }

                    // All matching companies are returned together in a single result.
                    return new Common.ViewModel.ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>(items, 1, 1, 1, 1);
                }
                else
                {
                    // An empty search clears the selection and raises the change notification
                    // explicitly.
                    SelectedItem = null;
                    OnSelectedItemChanged();
                }
            }
            return Common.ViewModel.ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();
        }


        public override void Refresh(object parameter)
        {
            var param = parameter as LedgerStartParameter ?? new LedgerStartParameter();
            if (SideListFilter == null) { SideListFilter = new StartItemsFilterViewModel(NavigationContext, param, p => base.Refresh(p), false); }

            var selectedItem = new AccountingCompanyPreviewWrapperViewModel();
            // A dictionary must hold a string under "CoyId"; a missing key or a non-string value
            // throws here.
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> test = parameter as Dictionary<string, object>;
                if (test != null)
                {
                    _parameterFromAP = parameter;
                    _selectedCoy = (string)test["CoyId"];
                }
            }
            else
            {
                // A LedgerStartParameter is not a string, so this resets the preselected id to
                // null.
                _selectedCoy = parameter as string;
            }

            SideListFilter.Refresh(param);
            base.Refresh(param);
        }

        public override void Cleanup()
        {
            if (SideListFilter != null)
            {
                SideListFilter.Cleanup();
            }
            // Dropping the dictionary stops it from being passed to items after this view model is
            // cleaned up.
            if (_parameterFromAP != null)
            {
                _parameterFromAP = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
