/*
 * Shows the purchase ledger detail for one accounting company. When refreshed with a selected
 * company wrapper, it fetches that company's record and keeps its base currency, purchase ledger
 * cut-off date and chart header id. It copies those values and the travel flag back onto the
 * wrapper, then passes the wrapper on to the base refresh. Its content is a tab collection, and
 * its toolbar menus are built lazily on first read.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity.Grouped;
using EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity.Invoices;
using EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity.InvoicesSupplierDetails;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity
{
	public class EntityPurchaseLedgerItemViewModel : DetailViewModel
	{
		private DateTime? _purchaseLedgerCutOffDate;

		private string _functionalCurrency;

		private string _chartHeaderId;

		private SpecialisedObservableCollection<MenuItem> _viewActions;

		private MenuItem _exportActions;

		public DateTime? PurchaseLedgerCutOffDate
		{
			get
			{
				return _purchaseLedgerCutOffDate;
			}
			set
			{
				Set(() => PurchaseLedgerCutOffDate, ref _purchaseLedgerCutOffDate, value);
			}
		}

		public string FunctionalCurrency
		{
			get
			{
				return _functionalCurrency;
			}
			set
			{
				Set(() => FunctionalCurrency, ref _functionalCurrency, value);
			}
		}

		/// <summary>
		/// Unlike the other two properties, the setter writes the field directly instead of going
		/// through Set.
		/// </summary>
		public string ChartHeaderId
		{
			get
			{
				return _chartHeaderId;
			}
			set
			{
				_chartHeaderId = value;
			}
		}

		/// <summary>
		/// Built on first read; Cleanup nulls the field, so a read after Cleanup builds a fresh
		/// collection.
		/// </summary>
		public SpecialisedObservableCollection<MenuItem> ViewActions => _viewActions ?? (_viewActions = new SpecialisedObservableCollection<MenuItem>(GetViewActions()));

		/// <summary>
		/// Cached after first read, so the permission check in GetExportActions runs only once per
		/// instance.
		/// </summary>
		public MenuItem ExportActions => _exportActions ?? (_exportActions = GetExportActions());

		public EntityPurchaseLedgerItemViewModel(INavigationContext context)
			: base(context)
		{
		}

		/// <summary>
		/// Parameterless constructor that runs against the design-time navigation context.
		/// </summary>
		public EntityPurchaseLedgerItemViewModel()
			: base(NavigationContext.DesignContext())
		{
		}

		protected override INavigationChildCollection InitialiseItems()
		{
			// Tabs appear in this order: invoices, grouped, supplier details, all sharing this
			// view model's navigation context.
			return new TabCollectionViewModel(base.NavigationContext, new EntityPurchaseLedgerInvoiceTabViewModel(base.NavigationContext), new EntityPurchaseLedgerGroupedTabViewModel(base.NavigationContext), new EntityPurchaseLedgerInvoiceSupplierDetailsTabViewModel(base.NavigationContext));
		}

		/// <summary>
		/// Declared async void, so callers cannot await it; base.Refresh runs only after the fetch
		/// has finished or been cancelled.
		/// </summary>
		public async override void Refresh(object parameter)
		{
			AccountingCompanyPreviewWrapperViewModel viewModel = parameter as AccountingCompanyPreviewWrapperViewModel;
			if (viewModel != null && viewModel.Entity != null)
			{
				ReleaseCurrentCancelationToken();
				// The fresh token goes to the service call; a cancellation surfaces as
				// OperationCanceledException, which is swallowed below and leaves result null.
				System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();
				AddIsBusy();
				EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview result = null;
				try
				{
					GetAccountingCompanyByCoyIdRequest model = new GetAccountingCompanyByCoyIdRequest
					{
						AccountingCompanyId = viewModel.AccountingCompanyId,
						IsCalledFromAP = false
					};
					result = await base.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyByCoyId(model, cancelToken);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					// Running RemoveIsBusy in finally keeps it paired with AddIsBusy whether the
					// call completes, is cancelled or throws.
					RemoveIsBusy();
				}
				// On cancellation the three properties keep their previous values, but
				// base.Refresh below still runs.
				if (result != null)
				{
					FunctionalCurrency = result.BaseCurrency;
					PurchaseLedgerCutOffDate = result.PurchaseLedgerCutOffDate;
					ChartHeaderId = result.ChartHeaderId;
					if (viewModel != null)
					{
						// IsTravelType goes only onto the wrapper; this class keeps no copy of it.
						viewModel.FunctionalCurrency = FunctionalCurrency;
						viewModel.PurchaseLedgerCutOffDate = result.PurchaseLedgerCutOffDate;
						viewModel.ChartHeaderId = result.ChartHeaderId;
						viewModel.IsTravelType = result.IsTravelType;
					}
				}
			}
			// Runs for any parameter; when the parameter is not a company wrapper, the base
			// receives null.
			base.Refresh(viewModel);
		}

		/// <summary>
		/// Two fixed entries, General Ledger then Sales Ledger, each with the same small ledger
		/// icon.
		/// </summary>
		private List<MenuItem> GetViewActions()
		{
			List<MenuItem> result = new List<MenuItem>();
			result.Add(new MenuItem
			{
				Command = new GalaSoft.MvvmLight.Command.RelayCommand(GeneralLedger),
				Label = "General Ledger",
				ToolTip = "General Ledger",
				DisplaySize = DisplaySize.Small,
				Icon = "LedgerGeometry"
			});
			result.Add(new MenuItem
			{
				Command = new GalaSoft.MvvmLight.Command.RelayCommand(SalesLedger),
				Label = "Sales Ledger",
				ToolTip = "Sales Ledger",
				DisplaySize = DisplaySize.Small,
				Icon = "LedgerGeometry"
			});
			return result;
		}

		private void GeneralLedger()
		{
			// Navigates with a null parameter, so nothing about the current company is passed
			// along.
			base.VMService.ModuleNavigationService.Ledger.TransactionEntityAccountLedgerNavigation(null);
		}

		private void SalesLedger()
		{
			base.VMService.ModuleNavigationService.Ledger.NavigateEntitySalesLedger(null);
		}

		private MenuItem GetExportActions()
		{
			MenuItem exportActions = new MenuItem();
			// Without the permission, an empty MenuItem with no children is returned rather than
			// null, so ExportActions is never null.
			if (base.VMService.ModuleService.GetSecurityKey("Ledger", "A59CF462-D19D-4023-9F5E-7345597C67B2").Permission)
			{
				exportActions.Items.Add(new MenuItem("Purchase Ledger Report", "Purchase Ledger Report", "ExcelExportGeometry", new GalaSoft.MvvmLight.Command.RelayCommand(GetPurchaseLedgerReportExport))
				{
					DisplaySize = DisplaySize.Small
				});
			}
			return exportActions;
		}

		private void GetPurchaseLedgerReportExport()
		{
			base.VMService.ModuleNavigationService.Ledger.PLExportReportDialogView(base.NavigationContext);
		}

		/// <summary>
		/// Releases the view actions and clears the cut-off date before the base cleanup.
		/// </summary>
		public override void Cleanup()
		{
			if (_viewActions != null)
			{
				_viewActions.Cleanup();
				_viewActions = null;
			}
			_purchaseLedgerCutOffDate = null;
			base.Cleanup();
		}
	}
}
