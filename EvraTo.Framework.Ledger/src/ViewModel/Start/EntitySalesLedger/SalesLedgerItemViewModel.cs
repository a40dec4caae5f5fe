/*
 * Drives the detail pane of the entity sales ledger screen. When refreshed with an accounting
 * company preview wrapper, it fetches that company's record, copies the base currency and the two
 * cut-off dates onto itself and onto the wrapper, and then hands the parameter on to the base
 * refresh. On initialisation it builds the invoices, grouped and supplier details tabs. Its menus
 * are built lazily on first access: view actions open the purchase or general ledger, and the
 * export menu offers a report only with permission.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.Grouped;
using EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.Invoices;
using EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.InvoicesSupplierDetails;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger
{
    public class SalesLedgerItemViewModel : DetailViewModel
    {
        private SalesLedgerInvoicesTabViewModel _salesLedgerInvoicesTab;
        private SalesLedgerGroupedTabViewModel _salesLedgerGroupedTab;

        /// <summary>
        /// Sales ledger cut-off for the selected company, set by Refresh from the fetched record;
        /// kept apart from the general ledger cut-off below.
        /// </summary>
        private DateTime? _salesLedgerCutOffDate;
        public DateTime? SalesLedgerCutOffDate
        {
            get
            {
                return _salesLedgerCutOffDate;
            }
            set { Set(() => SalesLedgerCutOffDate, ref _salesLedgerCutOffDate, value); }
        }

        private string _functionalCurrency;
        public string FunctionalCurrency
        {
            get
            {
                return _functionalCurrency;
            }
            set { Set(() => FunctionalCurrency, ref _functionalCurrency, value); }
        }

        private SpecialisedObservableCollection<MenuItem> _viewActions;
        public SpecialisedObservableCollection<MenuItem> ViewActions
        {
            // Built on first read; Cleanup sets the field back to null, so the next read builds a
            // fresh collection.
            get { return _viewActions ?? (_viewActions = new SpecialisedObservableCollection<MenuItem>(GetViewActions())); }
        }

        /// <summary>
        /// General ledger cut-off, filled from the same record as SalesLedgerCutOffDate.
        /// </summary>
        private DateTime? _ledgerCutoffDate;
        public DateTime? LedgerCutoffDate
        {
            get
            {
                return _ledgerCutoffDate;
            }
            set { Set(() => LedgerCutoffDate, ref _ledgerCutoffDate, value); }
        }

        private MenuItem _exportActions;

        public MenuItem ExportActions
        {
            // Built once on first read and never reset, so the permission check in
            // GetExportActions runs once per instance.
            get { return _exportActions ?? (_exportActions = GetExportActions()); }
        }
        public SalesLedgerItemViewModel(INavigationContext context) : base(context)
        {

        }

        /// <summary>
        /// Design-time constructor, bound to the design navigation context.
        /// </summary>
        public SalesLedgerItemViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Because this is async void, callers cannot await it; base.Refresh runs only after the
        /// company request finishes, or at once when the parameter is not a wrapper with an Entity.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            var viewModel = parameter as AccountingCompanyPreviewWrapperViewModel;
            if (viewModel != null && viewModel.Entity != null)
            {
                // Load currency for company
                ReleaseCurrentCancelationToken();
                // The previous token is released before a new one is made and passed to the
                // request; a cancelled call is swallowed and leaves result null.
                var cancelToken = CreateCurrentCancelationToken();
                
                AddIsBusy();
                AccountingCompanyPreview result = null;
                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyByCoyId(new GetAccountingCompanyByCoyIdRequest()
                    {
                        AccountingCompanyId = viewModel.AccountingCompanyId,
                        IsCalledFromAP = false
                    }, cancelToken);
                }
                catch (OperationCanceledException)
                {

                }
                RemoveIsBusy();
                // A null result, from cancellation or no record, leaves every property unchanged,
                // but base.Refresh still runs.
                if (result != null)
                {
                    FunctionalCurrency = result.BaseCurrency;
                    SalesLedgerCutOffDate = result.SalesLedgerCutOffDate;
                    LedgerCutoffDate = result.GeneralLedgerCutOffDate;
                    if (viewModel != null)
                    {
                        // The same values are written back onto the wrapper passed in, so the
                        // parameter object itself carries currency, cut-off, chart header and
                        // travel flag.
                        viewModel.FunctionalCurrency = result.BaseCurrency;
                        viewModel.SalesLedgerCutoffDate = result.SalesLedgerCutOffDate;

                        if (viewModel.Entity != null)
                        {
                            // The general ledger cut-off goes onto the wrapper's Entity, and the
                            // change notification is raised from this view model under the
                            // GeneralLedgerCutOffDate name.
                            viewModel.Entity.GeneralLedgerCutOffDate = result.GeneralLedgerCutOffDate;
                            RaisePropertyChanged(() => viewModel.GeneralLedgerCutOffDate);
                        }
                        viewModel.ChartHeaderId = result.ChartHeaderId;
                        viewModel.IsTravelType = result.IsTravelType;
                    }
                }
            }

            // Receives the original parameter whether or not the load succeeded.
            base.Refresh(parameter);
        }

        #region Overrides

        /// <summary>
        /// Tab order is invoices, grouped, supplier details; only the first two are kept in fields.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            _salesLedgerInvoicesTab = new SalesLedgerInvoicesTabViewModel(NavigationContext);
            _salesLedgerGroupedTab = new SalesLedgerGroupedTabViewModel(NavigationContext);
            if (IsInDesignMode)
            {
                return new TabCollectionViewModel(NavigationContext, _salesLedgerInvoicesTab, _salesLedgerGroupedTab, new SalesLedgerInvoicesSupplierDetailsTabViewModel(NavigationContext));
            }

            return new TabCollectionViewModel(NavigationContext, _salesLedgerInvoicesTab, _salesLedgerGroupedTab, new SalesLedgerInvoicesSupplierDetailsTabViewModel(NavigationContext));
        }


        #endregion

        #region Actions 

        /// <summary>
        /// Two small entries sharing one icon, each bound to a private navigation method below.
        /// </summary>
        private List<MenuItem> GetViewActions()
        {
            var actions = new List<MenuItem>();

            actions.Add(new MenuItem
            {
                Command = new RelayCommand(PurchaseLedger),
                Label = "Purchase Ledger",
                ToolTip = "Purchase Ledger",
                DisplaySize = DisplaySize.Small,
                Icon = "LedgerGeometry"
            });
            
            actions.Add(new MenuItem
            {
                Command = new RelayCommand(GeneralLedger),
                Label = "General Ledger",
                ToolTip = "General Ledger",
                DisplaySize = DisplaySize.Small,
                Icon = "LedgerGeometry"
            });
            return actions;
        }

        private void PurchaseLedger()
        {
            VMService.ModuleNavigationService.Ledger.OpenEntityPurchaseLedger();
        }

        private void GeneralLedger()
        {
            // Opens the general ledger navigation with a null argument.
            VMService.ModuleNavigationService.Ledger.TransactionEntityAccountLedgerNavigation(null);
        }

        /// <summary>
        /// Returns a container item whose Items stay empty unless the Ledger module security key
        /// grants permission.
        /// </summary>
        private MenuItem GetExportActions()
        {
            var menuItem = new MenuItem();

            if (VMService.ModuleService.GetSecurityKey("Ledger", "A5C277E8-BE4C-41E7-94D1-E7011F0F5368").Permission)
            {
                menuItem.Items.Add(new MenuItem("Sales Ledger Report", "Sales Ledger Report", "ExcelExportGeometry", new RelayCommand(GetSalesLedgerReportExport))
                {
                    DisplaySize = DisplaySize.Small,
                });
            }
            return menuItem;
        }

        private void GetSalesLedgerReportExport()
        {
            VMService.ModuleNavigationService.Ledger.SLExportReportDialogView(NavigationContext);
        }

        #endregion

        #region - Cleanup -

        /// <summary>
        /// Only the view actions are reset here; the export menu and tabs are left to the base
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_viewActions != null)
            {
                _viewActions = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
