/*
 * Shows a paged side list of accounting companies, narrowed by a vessel or fleet tree selection
 * and by a search text. Refresh reads the start parameter, builds the side-list filter once and
 * remembers an accounting company to preselect. GetItems then asks the accounts service for
 * companies matching the filter's menu item and preselects that company or the first row. If the
 * remembered company is not among the results, it instead looks up that company's vessel and puts
 * it into the filter's vessel lookup. The vessel tree is built in Initialise, and a selection in
 * it refreshes the list; Cleanup unhooks its events before releasing it.
 */
using GalaSoft.MvvmLight;
using CommonServiceLocator;
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselCashAccountMapping
{
    public class VesselCashAccountMappingItemsViewModel : SideListViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        #region Properties

        public Action ApplyFilterAction;
        private string _geometry;
        public string Geometry
        {
            get { return _geometry; }
            set { Set(() => Geometry, ref _geometry, value); }
        }

        private bool _isNegativeAmount;
        private bool _isHideEnteringMgmtNodes;
        public bool IsHideEnteringMgmtNodes
        {
            get { return _isHideEnteringMgmtNodes; }
            set { Set(() => IsHideEnteringMgmtNodes, ref _isHideEnteringMgmtNodes, value); }
        }

        private object _parameterFromAP;
        private string _payrunNumber;
        private string _selectedCoy;
        private ManagementVesselDetail _vesselDetails;
        private string _voucherNumber;
        private bool _isVesselsOpen;
        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set { if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value)) OnIsVesselsOpenChanged(); }
        }
        private MenuItem _reportActions;
        public MenuItem ReportActions
        {
            get { return _reportActions; }
            set { Set(() => ReportActions, ref _reportActions, value); }
        }

        private UserMenuItem _selectedMenuItem;
        public UserMenuItem SelectedMenuItem
        {
            get { return _selectedMenuItem; }
            set { Set(() => SelectedMenuItem, ref _selectedMenuItem, value); }
        }

        private VesselCashAccountMappingItemsFilterViewModel _sideListFilter;
        public VesselCashAccountMappingItemsFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
            set { Set(() => SideListFilter, ref _sideListFilter, value); }
        }

        private VesselFilters _vessels;
        public VesselFilters Vessels
        {
            get { return _vessels; }
            set { Set(() => Vessels, ref _vessels, value); }
        }
        #endregion

        #region Constructors and Destructors

        public VesselCashAccountMappingItemsViewModel(INavigationContext context, string title) : base(context, title) { }

        #endregion

        #region Command and Action Methods

        protected override MenuItem CreateActions()
        {
            return new MenuItem();
        }

        protected override async Task<ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // Selection is cleared up front, so the preselection below always starts from an empty
            // selection on each fetch.
            SelectedItem = null;

            // Without a full filter chain there is nothing to query, and the method falls through
            // to an empty result.
            if (SideListFilter != null && SideListFilter.Filter != null && SideListFilter.Filter.Filter != null)
            {
                // When no tree node has been chosen yet, the query defaults to a fleet-management
                // menu item.
                if (SideListFilter.Filter.Filter.MenuItem == null)
                {
                    SideListFilter.Filter.Filter.MenuItem = new UserMenuItem();
                    SideListFilter.Filter.Filter.MenuItem.UserMenuItemType = DataServices.Shared.Enumerations.Common.UserMenuItemType.FleetManagement;
                }

                // A vessel node whose first identifier value is null is treated as "all vessels"
                // and yields an empty list rather than every company.
                if (SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel && SideListFilter.Filter.Filter.MenuItem.OtherIdentifiers.First().Value == null)
                {
                    return ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();   //don't get all when all vessels is selected
                }

                // The one search text is sent as both vessel name and accounting company id, so
                // typing either can match a row.
                var req = new CorePagedRequest<GetActiveAccCompanyByRolePagedRequest>(request, new GetActiveAccCompanyByRolePagedRequest()
                {
                    MenuItem = SideListFilter.Filter.Filter.MenuItem,
                    SearchRequest = new AccountingCompanySearchRequest()
                    {
                        VesselName = SideListFilter.SearchText,
                        AccountingCompanyId = SideListFilter.SearchText
                    }
                });

                PagedResponse<List<AccountingCompanyPreview>> pagedAccounts = null;
                // A cancelled call leaves pagedAccounts null, which sends control to the else
                // branch below.
                try
                {
                    pagedAccounts = await VMService.DataService.AccountsServiceCoreAPI.GetActiveAccCompanyByRolePaged(req, token);
                }
                catch (OperationCanceledException) { }

                if (pagedAccounts != null && pagedAccounts.Result != null)
                {

                    var items = pagedAccounts.Result.Select(x => new AccountingCompanyPreviewWrapperViewModel(x, NavigationContext, _voucherNumber,_isNegativeAmount)).ToList();

                    if (SelectedItem == null && items != null)
                    {
                        // A remembered company id wins over the first row: with _selectedCoy "A2"
                        // and rows A1, A2, A2 is selected; with no id, A1 is.
                        if(_selectedCoy != null)
                            SelectedItem = items.Where(x => x.AccountingCompanyId == _selectedCoy).FirstOrDefault();
                        else
                            SelectedItem = items.FirstOrDefault();
                    }

                    // The remembered company was not in the returned rows, so its vessel is put
                    // into the filter's vessel lookup instead. The id is then cleared so the next
                    // fetch does not repeat this step, and this fetch returns no rows.
                    if (SelectedItem == null && _selectedCoy != null)
                    {
                        SideListFilter.VesselLookup.SelectedItem = await GetVesselFromAccoutingCompany(_selectedCoy);
                        _selectedCoy = null;

                        if (SelectedItem != null)
                            SelectedItem.ParameterFromAP = _parameterFromAP;

                        return ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>.EmptyResult();
                    }

                    // The parameter handed in from outside travels on to whichever row ended up
                    // selected.
                    if (SelectedItem != null)
                        SelectedItem.ParameterFromAP = _parameterFromAP;

                    // Paging figures are copied from the service response so the list knows how
                    // many pages and records exist.
                    return new ScrollResult<List<AccountingCompanyPreviewWrapperViewModel>>(items, pagedAccounts.TotalPages, pagedAccounts.TotalRecords, pagedAccounts.PageSize, pagedAccounts.PageNumber);
                }
                else
                {
                    // No response arrived, because of cancellation or a null result. A pending
                    // company id still drives the vessel lookup; otherwise the selection is
                    // cleared and the change is raised by hand.
                    if (SelectedItem == null && _selectedCoy != null)
                    {
                        SideListFilter.VesselLookup.SelectedItem = await GetVesselFromAccoutingCompany(_selectedCoy);
                        _selectedCoy = null;

                        if (SelectedItem != null)
                            SelectedItem.ParameterFromAP = _parameterFromAP;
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

        public override void Initialise()
        {
            // The busy indicator brackets the vessel tree setup.
            AddIsBusy();

            // This runs before Vessels is created, so on a first Initialise OnIsVesselsOpenChanged
            // finds _vessels null and does nothing.
            IsVesselsOpen = true;

            // The tree only offers category and vessel nodes.
            Vessels = new VesselFilters(NavigationContext, true, new DataServices.Shared.Enumerations.Common.UserMenuItemType[] { DataServices.Shared.Enumerations.Common.UserMenuItemType.Category, DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel });
            // The Initialised handler is attached before Initialise runs, so it is in place for
            // that call.
            Vessels.Initialised += VesselTreeInitialised;
            Vessels.IsVesselWithoutCoyRequired = 1;

            Vessels.Initialise();
            // ValueChanged is attached only after Initialise has returned, so only changes raised
            // after that point reach VesselsOnValueChanged.
            Vessels.ValueChanged += VesselsOnValueChanged;

            RemoveIsBusy();
            base.Initialise();
        }

        public override void Refresh(object parameter)
        {
            // Any parameter that is not the start-parameter type is replaced by a default one for
            // the filter, while the raw parameter is still inspected below.
            EntityAccountingCompanyStartParameter p = parameter as EntityAccountingCompanyStartParameter ?? new EntityAccountingCompanyStartParameter();
            // The filter is built only once per instance. Its callback runs the base list refresh.
            if (SideListFilter == null)
                SideListFilter = new VesselCashAccountMappingItemsFilterViewModel(NavigationContext, p,
                    (e) => base.Refresh(e));

            if(parameter != null)
            {
                // A vessel detail or a plain string both name an accounting company for GetItems
                // to preselect; other parameter types leave _selectedCoy unchanged.
                if (parameter is ManagementVesselDetail)
                {
                    _vesselDetails = (ManagementVesselDetail)parameter;
                    _selectedCoy = _vesselDetails.AccountingCompanyId;
                }
                else if (parameter is string)
                {
                    _selectedCoy = (string)parameter;
                }
            }

            // The filter is refreshed with the start parameter before the base list refresh is
            // called.
            SideListFilter.Refresh(p);
                       
            base.Refresh(parameter);

        }

        /// <summary>
        /// Looks up the management vessel belonging to an accounting company and wraps it as a
        /// vessel lookup entry. It returns null when the call is cancelled or yields no list.
        /// </summary>
        private async Task<BaseScrollItem<VesselLookupWrapper>> GetVesselFromAccoutingCompany(string accoutingCompanyId)
        {
            var vesselFilter = new ManagementVesselFilter
            {
                AccountingCompanyId = accoutingCompanyId,
                IsVesselsCurrentlyInManagement = SideListFilter.VesselLookup.IsVesselsCurrentlyInManagement
            };

            CancellationToken token = CreateCurrentCancelationToken();

            List<ManagementVesselDetail> items = null;
            AddIsBusy();
            try
            {
                items = await VMService.DataService.VesselServiceCoreAPI.GetManagementVesselLookup(vesselFilter, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // An empty but non-null list still returns an entry, wrapping the null that
            // FirstOrDefault gives.
            if (items != null)
            {
                return new BaseScrollItem<VesselLookupWrapper>()
                {
                    Entity = new VesselLookupWrapper(items.FirstOrDefault())

                };
            }

            return null;
        }


        /// <summary>
        /// Reports whether the module service lists a module named "AccountMaintenance", returning
        /// false on cancellation or a null module list.
        /// </summary>
        private async Task<bool> IsUserHasModuleAccess()
        {
            bool _hasMaintenanceRights = false;

            // Any current cancellation token is released before a new one is created for this
            // check.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                var moduleList = await VMService.ModuleService.GetModules();
                _hasMaintenanceRights = moduleList != null && moduleList.Any(x => x.ModuleName == "AccountMaintenance");
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return _hasMaintenanceRights;
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Initialises the vessel tree lazily when the panel is opened, skipping a tree that is
        /// missing or already initialised.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null)
            {
                if (!_vessels.IsInitialised)
                    _vessels.Initialise();

            }
        }

        /// <summary>
        /// Reloads the list and then notifies whoever set ApplyFilterAction, if anyone did.
        /// </summary>
        private void RaiseFilterChange()
        {
            Refresh();
            if (ApplyFilterAction != null) ApplyFilterAction();
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // The task is started without awaiting it, so the event handler returns at once while
            // the extra tree node loads.
            var initialiseTask = VesselTreeInitialisedAsync();
        }

        /// <summary>
        /// Reacts only when the tree has a selected node with an entity. That entity becomes
        /// SelectedMenuItem, and a refresh follows.
        /// </summary>
        private void VesselsOnValueChanged(object sender, Common.Events.EventArgs<Common.Model.IFilterItem> eventArgs)
        {
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null)
            {
                SelectedMenuItem = Vessels.SelectedItem.Entity;
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Adds the extra vessel tree node through the shared helper, keeping the busy indicator up
        /// meanwhile and ignoring cancellation.
        /// </summary>
        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            try
            { 
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels); 
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        #endregion

        #region Lifetime
        /// <summary>
        /// Drops held references and releases child view models.
        /// </summary>
        public override void Cleanup()
        {
            if (_parameterFromAP != null)
                _parameterFromAP = null;

            if (_vesselDetails != null)
                _vesselDetails = null;

            if (ReportActions != null)
            {
                // ReportActions is cleaned up before its reference is dropped.
                ReportActions.Cleanup();
                ReportActions = null;
            }

            if (SelectedMenuItem != null)
            {
                SelectedMenuItem = null;
            }

            if (SideListFilter != null)
            {
                SideListFilter.Cleanup();
                SideListFilter = null;
            }
            
            if (Vessels != null)
            {
                // Both tree handlers are detached before the tree is cleaned up, so tree events
                // can no longer call into this view model.
                Vessels.Initialised -= VesselTreeInitialised;
                Vessels.ValueChanged -= VesselsOnValueChanged;
                Vessels.Cleanup();
                Vessels = null;
            }
           
            // The base cleanup runs last, after every child has been released.
            base.Cleanup();
        }

        #endregion

    }
}
