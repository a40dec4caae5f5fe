/*
 * Drives the vessel sales ledger consolidated detail screen, holding a search request, two tabs
 * (invoices and grouped), an accounting company hierarchy list and a module-dependent action menu.
 * Initialise makes sure a search request exists before the base initialises. Refresh then loads
 * the user's modules to rebuild the actions and applies the selected menu item to the search
 * request. After loading the company hierarchy, it passes the request, or null, to the base
 * refresh. InitialiseItems builds the tab collection the base shows. Cleanup tears down every
 * child it owns before the base cleans up.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedgerConsolidated
{
    /// <summary>
    /// Detail view model whose children are the two sales ledger consolidated tabs; its state is
    /// driven by the menu item passed to Refresh.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class VesselSalesLedgerConsolidatedItemViewModel: DetailViewModel
    {
        /// <summary>
        /// Created in InitialiseItems; cleaned up and nulled in Cleanup.
        /// </summary>
        private SalesLedgerConsolidatedInvoicesTabViewModel _salesLedgerConsolidatedInvoicesTab;
        private SalesLedgerConsolidatedGroupedTabViewModel _salesLedgerConsolidatedGroupedTab;
        /// <summary>
        /// Backing field for the search request; Refresh writes its AccountingCompanyId,
        /// ChartHeaderId, HeaderIsVisible and AccountingCompany before handing it to the base.
        /// </summary>
        private SalesLedgerConsolidatedViewModel _salesLedgerConsolidatedearchRequest;
        /// <summary>
        /// Filled by ShowCoyDetails; later calls reset it rather than replace it.
        /// </summary>
        private SpecialisedObservableCollection<AccCompanyHierarchyResponse> _parentChildCoyList;
        /// <summary>
        /// True only when the last hierarchy lookup returned at least one row.
        /// </summary>
        private bool _isChildCoy;
        private SpecialisedObservableCollection<MenuItem> _actions;
        /// <summary>
        /// Modules assigned to the user, fetched in Refresh; while null, CheckIfModuleIsAssigned
        /// returns false, so no actions are shown.
        /// </summary>
        private List<Module> _moduleList;
        /// <summary>
        /// Commands are created on first access and set back to null in Cleanup.
        /// </summary>
        private RelayCommand _viewPurchaseLedgerConsolidatedCommand;
        private RelayCommand _viewLedgerConsolidatedCommand;

        public SalesLedgerConsolidatedViewModel SalesLedgerConsolidatedSearchRequest
        {
            get { return _salesLedgerConsolidatedearchRequest; }
            set { Set(() => SalesLedgerConsolidatedSearchRequest, ref _salesLedgerConsolidatedearchRequest, value); }
        }

        /// <summary>
        /// Accounting Company List
        /// </summary>
        public SpecialisedObservableCollection<AccCompanyHierarchyResponse> ParentChildCoyList
        {
            get { return _parentChildCoyList; }
            set { Set(() => ParentChildCoyList, ref _parentChildCoyList, value); }
        }

        public bool IsChildCoy
        {
            get { return _isChildCoy; }
            set { Set(() => IsChildCoy, ref _isChildCoy, value); }
        }

        public SpecialisedObservableCollection<MenuItem> Actions
        {
            get { return _actions; }
            set { Set(() => Actions, ref _actions, value); }
        }

        /// <summary>
        /// View Purchase Ledger Consolidated Report via Command
        /// </summary>
        public RelayCommand ViewPurchaseLedgerConsolidatedCommand => _viewPurchaseLedgerConsolidatedCommand ?? (_viewPurchaseLedgerConsolidatedCommand = new RelayCommand(NavigateToPurchaseLedger, CanNavigateToPurchaseLedger));

        /// <summary>
        /// View General Ledger Consolidated Report via Command
        /// </summary>
        public RelayCommand ViewLedgerConsolidatedCommand => _viewLedgerConsolidatedCommand ?? (_viewLedgerConsolidatedCommand = new RelayCommand(NavigateToLedger, CanNavigateToLedger));

        public VesselSalesLedgerConsolidatedItemViewModel(INavigationContext context)
            : base(context)
        {
        }

        public VesselSalesLedgerConsolidatedItemViewModel()
            : base(NavigationContext.DesignContext())
        {
        }

        /// <summary>
        /// Initialise
        /// </summary>
        public override void Initialise()
        {
            // An existing request is kept; it is only created here when none has been assigned,
            // and before base.Initialise so it already exists while the base runs.
            if (SalesLedgerConsolidatedSearchRequest == null)
            {
                SalesLedgerConsolidatedSearchRequest = new SalesLedgerConsolidatedViewModel(NavigationContext);
            }

            base.Initialise();
        }

        /// <summary>
        /// Refresh
        /// </summary>
        /// <param name="parameter"></param>
        public override async void Refresh(object parameter)
        {
            // Cancellation of the module fetch is swallowed and leaves Actions unchanged; the
            // finally block always removes the busy flag added here.
            try
            {
                AddIsBusy();
                _moduleList = await VMService.ModuleService.GetModules();
                Actions = GetAllActions();
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // With a null parameter, nothing below runs and the base is not refreshed at all.
            if (parameter != null && SalesLedgerConsolidatedSearchRequest != null)
            {
                // The as-cast gives null for any other parameter type, which sends the flow to the
                // else branch below.
                SalesLedgerConsolidatedSearchRequest.SelectedVessel = parameter as UserMenuItemViewModel;

                // The "Parent Company" item is handled like no selection: no company is applied
                // and the base is refreshed with null.
                if (SalesLedgerConsolidatedSearchRequest.SelectedVessel != null && SalesLedgerConsolidatedSearchRequest.SelectedVessel.DisplayText != "Parent Company")
                {
                    // Cleared first, so a vessel without an identifier does not keep the previous
                    // company id.
                    SalesLedgerConsolidatedSearchRequest.AccountingCompanyId = null;

                    if (SalesLedgerConsolidatedSearchRequest.SelectedVessel.Entity != null && !string.IsNullOrWhiteSpace(SalesLedgerConsolidatedSearchRequest.SelectedVessel.Entity.Identifier))
                    {
                        SalesLedgerConsolidatedSearchRequest.AccountingCompanyId = SalesLedgerConsolidatedSearchRequest.SelectedVessel.Entity.Identifier;
                        // The header is shown only when the selected item carries a company
                        // identifier.
                        SalesLedgerConsolidatedSearchRequest.HeaderIsVisible = true;

                        // Awaited, so the hierarchy list is loaded before the request is passed to
                        // the base.
                        await ShowCoyDetails(SalesLedgerConsolidatedSearchRequest.AccountingCompanyId);
                    }
                    else
                    {
                        SalesLedgerConsolidatedSearchRequest.HeaderIsVisible = false;
                    }


                    // A selected vessel with no Entity is not treated as a vessel company.
                    if (SalesLedgerConsolidatedSearchRequest.SelectedVessel.Entity != null && SalesLedgerConsolidatedSearchRequest.SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.VesselCompany)
                    {
                        await SalesLedgerConsolidatedSearchRequest.SelectedAccountingCompanyChanged(SalesLedgerConsolidatedSearchRequest.AccountingCompanyId);
                    }
                    // ChartHeaderId follows the accounting company's ChhId, or becomes null when
                    // there is no company; for example, a company with ChhId "H1" sets
                    // ChartHeaderId to "H1".
                    if (SalesLedgerConsolidatedSearchRequest.AccountingCompany != null)
                    {
                        SalesLedgerConsolidatedSearchRequest.ChartHeaderId = SalesLedgerConsolidatedSearchRequest.AccountingCompany.ChhId;
                    }
                    else
                        SalesLedgerConsolidatedSearchRequest.ChartHeaderId = null;

                    // The base refresh receives the fully populated request.
                    base.Refresh(SalesLedgerConsolidatedSearchRequest);
                }
                else
                {
                    // Clearing AccountingCompany keeps a previous company from carrying over once
                    // no specific vessel is selected.
                    SalesLedgerConsolidatedSearchRequest.AccountingCompany = null;
                    base.Refresh(null);
                }
            }
        }

        /// <summary>
        /// Initialise items
        /// </summary>
        /// <returns></returns>
        protected override INavigationChildCollection InitialiseItems()
        {
            // The invoices tab starts selected and is listed first in the tab collection.
            _salesLedgerConsolidatedInvoicesTab = new SalesLedgerConsolidatedInvoicesTabViewModel(NavigationContext) { IsSelected = true };
            _salesLedgerConsolidatedGroupedTab = new SalesLedgerConsolidatedGroupedTabViewModel(NavigationContext);

            return new TabCollectionViewModel(NavigationContext, _salesLedgerConsolidatedInvoicesTab, _salesLedgerConsolidatedGroupedTab);
        }

        public async Task ShowCoyDetails(string coyId)
        {
            // Resetting the existing collection keeps bound views on the same instance; a new one
            // is only created the first time.
            if (ParentChildCoyList != null)
                ParentChildCoyList.Reset();
            else
                ParentChildCoyList = new SpecialisedObservableCollection<AccCompanyHierarchyResponse>(NavigationContext);

            List<AccCompanyHierarchyResponse> response = new List<AccCompanyHierarchyResponse>();

            // The busy flag is set on the list itself and removed in finally even if the call is
            // cancelled.
            ParentChildCoyList.AddIsBusy();
            try
            {
                // On cancellation the response stays the empty list created above, so IsChildCoy
                // becomes false.
                response = await VMService.DataService.SSFinanceAPI.GetAccCompanyHierarchyDetail(coyId, false, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                ParentChildCoyList.RemoveIsBusy();
            }

            // A null or empty response leaves the list empty after the reset and sets IsChildCoy
            // to false.
            if (response != null && response.Any())
            {
                IsChildCoy = true;
                ParentChildCoyList.AddRange(response);
            }
            else
            {
                IsChildCoy = false;
            }
        }

        /// <summary>
        /// Both actions require the "Ledger" module; without it an empty collection is returned,
        /// never null.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> GetAllActions()
        {
            var actions = new SpecialisedObservableCollection<MenuItem>();

            if (CheckIfModuleIsAssigned("Ledger"))
            {
                actions.Add(new MenuItem() { Command = ViewPurchaseLedgerConsolidatedCommand, Label = "Purchase Ledger Consolidated", ToolTip = "Purchase Ledger Consolidated", DisplaySize = DisplaySize.All, Icon = "LedgerGeometry" });
                actions.Add(new MenuItem() { Command = ViewLedgerConsolidatedCommand, Label = "General Ledger Consolidated", ToolTip = "General Ledger Consolidated", DisplaySize = DisplaySize.All, Icon = "LedgerGeometry" });
            }

            return actions;
        }

        /// <summary>
        /// Returns false for a null name or before the module list has loaded; otherwise it needs
        /// an exact string match on ModuleName.
        /// </summary>
        private bool CheckIfModuleIsAssigned(string ModuleName)
        {
            bool result = false;
            if (ModuleName != null)
            {
                if (_moduleList != null)
                {
                    result = _moduleList.Any(x => x.ModuleName == ModuleName);
                }
            }

            return result;
        }

        #region Open Vessel Consolidated - Purchase Ledger Module
        /// <summary>
        /// Check Can Navigate to Purchase Ledger
        /// </summary>
        /// <returns></returns>
        private bool CanNavigateToPurchaseLedger()
        {
            // Always enabled; the command's availability is controlled by whether GetAllActions
            // adds it.
            return true;
        }

        /// <summary>
        /// Navigation to Purchase Ledger
        /// </summary>
        private void NavigateToPurchaseLedger()
        {
            // Opens the vessel purchase ledger consolidated view in the current navigation
            // context.
            VMService.ModuleNavigationService.Ledger.OpenVesselPurchaseLedgerConsolidated(NavigationContext);
        }
        #endregion

        #region Open Vessel Consolidated - General Ledger Module
        /// <summary>
        /// Check Can Navigate to Ledger
        /// </summary>
        /// <returns></returns>
        private bool CanNavigateToLedger()
        {
            // Always enabled, like the purchase ledger command.
            return true;
        }

        /// <summary>
        /// Navigation to Ledger
        /// </summary>
        private void NavigateToLedger()
        {
            // Opens the vessel general ledger consolidated view in the current navigation context.
            VMService.ModuleNavigationService.Ledger.OpenVesselGeneralLedgerConsolidated(NavigationContext);
        }
        #endregion

        /// <summary>
        /// Each owned child is cleaned up and nulled; the hierarchy list is only reset. Commands
        /// are nulled so any later access recreates them. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_salesLedgerConsolidatedInvoicesTab != null)
            {
                _salesLedgerConsolidatedInvoicesTab.Cleanup();
                _salesLedgerConsolidatedInvoicesTab = null;
            }
            if (_salesLedgerConsolidatedGroupedTab != null)
            {
                _salesLedgerConsolidatedGroupedTab.Cleanup();
                _salesLedgerConsolidatedGroupedTab = null;
            }
            if (_salesLedgerConsolidatedearchRequest != null)
            {
                _salesLedgerConsolidatedearchRequest.Cleanup();
                _salesLedgerConsolidatedearchRequest = null;
            }
            if (_parentChildCoyList != null)
            {
                _parentChildCoyList.Reset();
                _parentChildCoyList = null;
            }
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            _viewPurchaseLedgerConsolidatedCommand = null;
            _viewLedgerConsolidatedCommand = null;
            base.Cleanup();
        }
    }
}
