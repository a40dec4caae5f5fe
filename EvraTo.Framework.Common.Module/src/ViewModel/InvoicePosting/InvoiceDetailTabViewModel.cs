/*
 * Backs the details tab of an invoice: Refresh loads the user's module rights, then fetches the
 * invoice header with its lines, and from that result derives the discount, the line wrappers, the
 * project fields, the per-line company names and a set of visibility flags. GetModuleRights must
 * run before GetData, because GetData reads the onboard-crew right to decide whether to fetch cash
 * account details. Several loads replace a shared current cancellation token and pair AddIsBusy
 * with RemoveIsBusy. Commands are created lazily. Their CanExecute results depend on state loaded
 * by Refresh, so Refresh re-queries them once it finishes. Cleanup releases the child collection,
 * the recharge view model and the cached commands.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using SharedApiModule = EvraTo.DataServices.Shared.Contracts.Common.Module;
namespace EvraTo.Framework.Common.Module.ViewModel.InvoicePosting
{
	public class InvoiceDetailTabViewModel : TabItemViewModel<InvoiceHeader>
	{
		/// <summary>
		/// Set only by the four-argument constructor; it stays null otherwise, which keeps
		/// IsPortNameVisible false.
		/// </summary>
		private AwaitingApprovalInvoiceTypeEnum? awaitingApprovalInvoiceType;

		public bool IsPortNameVisible => awaitingApprovalInvoiceType.HasValue && (awaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.Invoice || awaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.Ticket);

		/// <summary>
		/// Computed from the header on every read, so callers must raise its change explicitly
		/// after the header is replaced. It falls back to zero when there is no header or no
		/// amount.
		/// </summary>
		public decimal InvoiceAmount
		{
			get
			{
				decimal result;
				if (InvoiceHeader != null && InvoiceHeader.Amount.HasValue)
				{
					decimal? amount = InvoiceHeader.Amount;
					result = amount.Value;
				}
				else
				{
					// All three integer parts are zero and the scale is 2, so the fallback is zero
					// carrying two decimal places (0.00), not a bare 0.
					result = new decimal(0, 0, 0, isNegative: false, 2);
				}
				return result;
			}
		}

		/// <summary>
		/// Same fallback rule as InvoiceAmount, applied to the functional-currency amount; it is
		/// also raised manually after each load.
		/// </summary>
		public decimal InvoiceAmountFunctional
		{
			get
			{
				decimal result;
				if (InvoiceHeader != null && InvoiceHeader.FunctionalAmount.HasValue)
				{
					decimal? functionalAmount = InvoiceHeader.FunctionalAmount;
					result = functionalAmount.Value;
				}
				else
				{
					result = new decimal(0, 0, 0, isNegative: false, 2);
				}
				return result;
			}
		}

		/// <summary>
		/// Has no setter; Refresh writes this field and raises DiscountPercent itself.
		/// </summary>
		private decimal _discountPercent;

		public decimal DiscountPercent => _discountPercent;

		/// <summary>
		/// Filled from the module list in GetModuleRights; the property change is raised there by
		/// hand.
		/// </summary>
		private bool _hasLedgerAccess;

		public bool HasLedgerAccess => _hasLedgerAccess;

		private bool _isApplicableForDiscount;

		public bool IsApplicableForDiscount => _isApplicableForDiscount;

		/// <summary>
		/// Refresh sets this to a fixed text. NavigateToLedger passes it as the voucher id and
		/// prefixes it to the company ID in the navigation call.
		/// </summary>
		private string _gltVoucher;

		public string GltVoucher => _gltVoucher;

		private InvoiceHeader _invoiceHeader;

		/// <summary>
		/// GetData replaces the whole header from the service. If that call is cancelled, the
		/// previously loaded header stays in place.
		/// </summary>
		public InvoiceHeader InvoiceHeader
		{
			get
			{
				return _invoiceHeader;
			}
			set
			{
				Set(() => InvoiceHeader, ref _invoiceHeader, value);
			}
		}

		/// <summary>
		/// Rebuilt on each refresh from the header lines. Each wrapper receives the header's
		/// journal type description.
		/// </summary>
		private SpecialisedObservableCollection<InvoiceDetailWrapper> _invoiceDetails;

		public SpecialisedObservableCollection<InvoiceDetailWrapper> InvoiceDetails
		{
			get
			{
				return _invoiceDetails;
			}
			set
			{
				Set(ref _invoiceDetails, value, "InvoiceDetails");
			}
		}

		/// <summary>
		/// Assigned without a change notification; both runtime constructors create it, and Cleanup
		/// disposes of it.
		/// </summary>
		private InvoiceRechargeRecoveryViewModel _rechargeRecovery;

		public InvoiceRechargeRecoveryViewModel RechargeRecovery
		{
			get
			{
				return _rechargeRecovery;
			}
			set
			{
				_rechargeRecovery = value;
			}
		}

		/// <summary>
		/// GetData sets this true only when the loaded status is Recorded or
		/// In_PostProcessingQueue.
		/// </summary>
		private bool _isPayrunVisible;

		public bool IsPayrunVisible
		{
			get
			{
				return _isPayrunVisible;
			}
			set
			{
				Set(() => IsPayrunVisible, ref _isPayrunVisible, value);
			}
		}

		private bool _isRechargeRecovery;

		public bool IsRechargeRecovery
		{
			get
			{
				return _isRechargeRecovery;
			}
			set
			{
				Set(() => IsRechargeRecovery, ref _isRechargeRecovery, value);
			}
		}

		/// <summary>
		/// Compares the header's description text with the Agent journal type description; Refresh
		/// raises it after each load because it is computed.
		/// </summary>
		public bool IsAgentInvoices => InvoiceHeader != null && InvoiceHeader.JournalTypeDescription == JournalType.Agent.GetDescription();

		private bool _hasProcumentMaintenanceRights;

		public bool HasProcumentMaintenanceRights
		{
			get
			{
				return _hasProcumentMaintenanceRights;
			}
			set
			{
				Set(() => HasProcumentMaintenanceRights, ref _hasProcumentMaintenanceRights, value);
			}
		}

		/// <summary>
		/// Only the three-argument constructor sets this. Together with a non-empty DLoyVoucher it
		/// turns IsDataLoyVoucher on in Refresh.
		/// </summary>
		private bool isPostFixture;

		public bool IsPostFixture
		{
			get
			{
				return isPostFixture;
			}
			set
			{
				Set(() => IsPostFixture, ref isPostFixture, value);
			}
		}

		/// <summary>
		/// Refresh can keep this true or clear it through a security check, but no code here sets
		/// it to true.
		/// </summary>
		private bool _showVChat;

		public bool ShowVChat
		{
			get
			{
				return _showVChat;
			}
			set
			{
				Set(() => ShowVChat, ref _showVChat, value);
			}
		}

		private bool isDataLoyVoucher;

		public bool IsDataLoyVoucher
		{
			get
			{
				return isDataLoyVoucher;
			}
			set
			{
				Set(() => IsDataLoyVoucher, ref isDataLoyVoucher, value);
			}
		}

		private string _projectCode;

		public string ProjectCode
		{
			get
			{
				return _projectCode;
			}
			set
			{
				Set(() => ProjectCode, ref _projectCode, value);
			}
		}

		private string _projectDescription;

		public string ProjectDescription
		{
			get
			{
				return _projectDescription;
			}
			set
			{
				Set(() => ProjectDescription, ref _projectDescription, value);
			}
		}

		/// <summary>
		/// Loaded only for onboard-crew invoices when the user holds that module right. ViewVCA and
		/// CanViewVCA need its OahFromDate.
		/// </summary>
		private CashAccountHeaderDetailsResponse _cashAccountHeaderDetails;

		public CashAccountHeaderDetailsResponse CashAccountHeaderDetails
		{
			get
			{
				return _cashAccountHeaderDetails;
			}
			set
			{
				Set(() => CashAccountHeaderDetails, ref _cashAccountHeaderDetails, value);
			}
		}

		/// <summary>
		/// Set from the module list; it gates both the cash account fetch and ShowViewVcaButton.
		/// </summary>
		private bool _hasOnboardCrewRights;

		/// <summary>
		/// True when the loaded header's AstId equals the Onboard_Crew key value. It drives the VCA
		/// document check and the download button's visibility.
		/// </summary>
		private bool _isOnboardPayrollAstId;

		private bool _showViewVcaButton;

		public bool ShowViewVcaButton
		{
			get
			{
				return _showViewVcaButton;
			}
			set
			{
				Set(() => ShowViewVcaButton, ref _showViewVcaButton, value);
			}
		}

		private bool _isShowPayrollLabel;

		public bool IsShowPayrollLabel
		{
			get
			{
				return _isShowPayrollLabel;
			}
			set
			{
				Set(() => IsShowPayrollLabel, ref _isShowPayrollLabel, value);
			}
		}

		/// <summary>
		/// Callback supplied by the four-argument constructor and invoked by GetData when
		/// IsShowLabels is true. It is null when the other constructors are used, so it is then
		/// skipped.
		/// </summary>
		private Action _showViewPayrollTitle;

		private bool _isNavigateToPayrollActionVisible;

		public bool IsNavigateToPayrollActionVisible
		{
			get
			{
				return _isNavigateToPayrollActionVisible;
			}
			set
			{
				Set(() => IsNavigateToPayrollActionVisible, ref _isNavigateToPayrollActionVisible, value);
			}
		}

		/// <summary>
		/// Set from the module list and combined in Refresh with the payroll key and
		/// IsShowPayrollLabel.
		/// </summary>
		private bool _hasGrossPayrollRights;

		private bool _isShowLabels;

		public bool IsShowLabels
		{
			get
			{
				return _isShowLabels;
			}
			set
			{
				Set(() => IsShowLabels, ref _isShowLabels, value);
			}
		}

		/// <summary>
		/// True when AstId equals the MULTIPO key value; Refresh then fills in the company name on
		/// each line.
		/// </summary>
		private bool _isMultiInvoiceNonPo;

		public bool IsMultiInvoiceNonPo
		{
			get
			{
				return _isMultiInvoiceNonPo;
			}
			set
			{
				Set(() => IsMultiInvoiceNonPo, ref _isMultiInvoiceNonPo, value);
			}
		}

		private bool _isDownloadVcaDocButtonVisible;

		/// <summary>
		/// Result of IsOBCADocumentAvailable; it is the only condition checked by
		/// CanDownloadVCADocument.
		/// </summary>
		private bool _isObcaDocumentAvailable;

		public bool IsDownloadVcaDocButtonVisible
		{
			get
			{
				return _isDownloadVcaDocButtonVisible;
			}
			set
			{
				Set(() => IsDownloadVcaDocButtonVisible, ref _isDownloadVcaDocButtonVisible, value);
			}
		}

		private RelayCommand _downloadDocumentCommand;

		/// <summary>
		/// Each command is built on its first read and cached. RaiseCommandChanges therefore
		/// null-checks them, because a command that was never bound does not exist yet.
		/// </summary>
		public RelayCommand DownloadDocumentCommand => _downloadDocumentCommand ?? (_downloadDocumentCommand = new RelayCommand(DownloadDocument, CanDownloadDocument));

		private RelayCommand<InvoiceHeader> _navigateToOrderCommand;

		public RelayCommand<InvoiceHeader> NavigateToOrderCommand => _navigateToOrderCommand ?? (_navigateToOrderCommand = new RelayCommand<InvoiceHeader>(NavigateOrder));

		private RelayCommand<object> _supplierDetailCommand;

		public RelayCommand<object> SupplierDetailCommand => _supplierDetailCommand ?? (_supplierDetailCommand = new RelayCommand<object>(ViewSupplierDetail));

		private RelayCommand _navigateTransactionCommand;

		public RelayCommand NavigateTransactionCommand => _navigateTransactionCommand ?? (_navigateTransactionCommand = new RelayCommand(NavigateToLedger));

		private RelayCommand<string> _downloadRemAdviceDocCommand;

		public RelayCommand<string> DownloadRemAdviceDocCommand => _downloadRemAdviceDocCommand ?? (_downloadRemAdviceDocCommand = new RelayCommand<string>(GetRemittanceAdviceDocument));

		private RelayCommand _viewVCACommand;

		public RelayCommand ViewVCACommand => _viewVCACommand ?? (_viewVCACommand = new RelayCommand(ViewVCA, CanViewVCA));

		private RelayCommand _navigateToPayrollCommand;

		public RelayCommand NavigateToPayrollCommand => _navigateToPayrollCommand ?? (_navigateToPayrollCommand = new RelayCommand(NavigateToPayroll, CanNavigateToPayroll));

		private RelayCommand _downloadVCADocumentCommand;

		public RelayCommand DownloadVCADocumentCommand => _downloadVCADocumentCommand ?? (_downloadVCADocumentCommand = new RelayCommand(DownloadVCADocument, CanDownloadVCADocument));

		/// <summary>
		/// Design-time constructor: at runtime it returns immediately, so the sample data below is
		/// only ever shown in the designer.
		/// </summary>
		public InvoiceDetailTabViewModel()
			: base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "DETAILS", false)
		{
			if (!base.IsInDesignMode)
			{
				return;
			}
			InvoiceHeader = new InvoiceHeader
			{
				AccountingCompanyID = "TQAH",
				AccountingCompanyName = "Tqah company",
				Amount = new decimal(89767, 0, 0, isNegative: true, 3),
				FunctionalAmount = new decimal(767787, 0, 0, isNegative: true, 3),
				FunctionalCurrency = "USD",
				CreatedByUserName = "Sample User",
				Currency = "GBP",
				DateInvoice = new DateTime(2016, 6, 17),
				DateInvoiceDue = new DateTime(2016, 6, 27),
				DatePaidActual = new DateTime(2016, 6, 25),
				DatePaidLedger = new DateTime(2016, 6, 24),
				DatePostedActual = new DateTime(2016, 6, 28),
				DatePostedLedger = new DateTime(2016, 6, 29),
				DateRecordedActual = new DateTime(2016, 6, 30),
				DateRecordedLedger = new DateTime(2016, 7, 4),
				InvoiceNumber = "7887979",
				PurchaseOrderNumber = "PO876866",
				SupplierAddress = "Addr4 1",
				SupplierName = "Supplier 12",
				SupplierPostCode = "78686",
				SupplierState = "AH",
				SupplierTown = "London",
				SupplierEMail = "supplier@mail.example",
				SupplierFax = "765-8768769-987978",
				SupplierTelephone = "765-8768760-978",
				VoucherNumber = "7686868686",
				VoucherOrigin = "Test",
				Status = "Pending",
				VoucherType = "RTYU",
				Details = new List<InvDetail>
				{
					new InvDetail
					{
						AccountId = "686868686",
						Amount = new decimal(89877879, 0, 0, isNegative: false, 4),
						AmountBase = new decimal(68787697, 0, 0, isNegative: false, 5),
						AuxiliaryCount = 4,
						Currency = "AED",
						Reference = "reference test",
						Text = "Test approval"
					},
					new InvDetail
					{
						AccountId = "532578909",
						Amount = new decimal(89877879, 0, 0, isNegative: true, 4),
						AmountBase = new decimal(68787697, 0, 0, isNegative: true, 5),
						AuxiliaryCount = 2,
						Currency = "AED",
						Reference = "reference test",
						Text = "Test approval"
					}
				}
			};
			// Design data wraps the lines with the INV journal description, whereas Refresh uses
			// the loaded header's own description.
			InvoiceDetails = new SpecialisedObservableCollection<InvoiceDetailWrapper>(from invdet in InvoiceHeader.Details
				select new InvoiceDetailWrapper(invdet, base.NavigationContext, JournalType.INV.GetDescription()));
			// Both amounts are computed properties, so they are raised explicitly once the sample
			// header has been set.
			RaisePropertyChanged(() => InvoiceAmount);
			RaisePropertyChanged(() => InvoiceAmountFunctional);
		}

		public InvoiceDetailTabViewModel(INavigationContext context, bool isforEntity, AwaitingApprovalInvoiceTypeEnum? awaitingApprovalInvoiceType, Action showViewPayrollTitle)
			: base(context, "DETAILS", false)
		{
			RechargeRecovery = new InvoiceRechargeRecoveryViewModel(base.NavigationContext);
			// Recharge recovery applies only when the tab is opened for an entity and the global
			// AccEntityRecharges setting is on.
			IsRechargeRecovery = isforEntity && (base.VMService.ModuleService.GlobalSettings.AccEntityRecharges || base.VMService.ModuleService.GlobalSettings.AccEntityRecharges);
			this.awaitingApprovalInvoiceType = awaitingApprovalInvoiceType;
			_showViewPayrollTitle = showViewPayrollTitle;
		}

		public InvoiceDetailTabViewModel(INavigationContext context, bool isforEntity, bool isPostFixture)
			: base(context, "DETAILS", false)
		{
			RechargeRecovery = new InvoiceRechargeRecoveryViewModel(base.NavigationContext);
			IsRechargeRecovery = isforEntity && (base.VMService.ModuleService.GlobalSettings.AccEntityRecharges || base.VMService.ModuleService.GlobalSettings.AccEntityRecharges);
			IsPostFixture = isPostFixture;
		}

		/// <summary>
		/// Opens a ledger view for the current voucher. The voucherType key is added only for
		/// In_PostProcessingQueue (GTR) or Recorded (GCR), and other statuses send no voucherType.
		/// The second argument concatenates the voucher and the company ID, e.g. "AUTO" and "TQAH"
		/// give "AUTOTQAH".
		/// </summary>
		private void NavigateToLedger()
		{
			if (InvoiceHeader != null)
			{
				Dictionary<string, object> ledgerParameters = new Dictionary<string, object>();
				ledgerParameters.Add("accountingCompanyId", InvoiceHeader.AccountingCompanyID);
				ledgerParameters.Add("voucherId", _gltVoucher);
				ledgerParameters.Add("PayRunNumber", InvoiceHeader.PayRunNumber);
				if (InvoiceHeader.StatusCode == InvoiceStatus.In_PostProcessingQueue)
				{
					ledgerParameters.Add("voucherType", JournalType.GTR.GetKeyValue());
				}
				else if (InvoiceHeader.StatusCode == InvoiceStatus.Recorded)
				{
					ledgerParameters.Add("voucherType", JournalType.GCR.GetKeyValue());
				}
				base.VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(ledgerParameters, _gltVoucher + InvoiceHeader.AccountingCompanyID);
			}
		}

		/// <summary>
		/// An async void override, so callers cannot await it. It skips loading in design mode or
		/// when the parameter is null. Even then, the code after that block still sets the VCA
		/// download visibility, re-checks ShowVChat and re-queries the commands.
		/// </summary>
		public override async void Refresh(InvoiceHeader parameter)
		{
			if (!base.IsInDesignMode && parameter != null)
			{
				// Rights come first because GetData reads _hasOnboardCrewRights when deciding
				// whether to fetch cash account details.
				await GetModuleRights();
				await GetData(parameter);
				if (InvoiceHeader != null)
				{
					if (IsPostFixture && !string.IsNullOrEmpty(InvoiceHeader.DLoyVoucher))
					{
						IsDataLoyVoucher = true;
					}
					decimal? amount = InvoiceHeader.Amount;
					decimal? discountAmount = InvoiceHeader.DiscountAmount;
					if (amount.HasValue && discountAmount.HasValue && discountAmount.Value > 0)
					{
						// The share is discount / amount, taken as a percentage and
						// rounded to two places. For example, amount 200 and discount 10 give 10
						// / 200 = 0.05, shown as 5.00. A zero or negative discount resets the
						// percent and flag below.
						decimal? discountShare = discountAmount / amount;
						_discountPercent = Math.Round(Convert.ToDecimal(discountShare * 100m), 2);
						RaisePropertyChanged(() => DiscountPercent);
						_isApplicableForDiscount = true;
						RaisePropertyChanged(() => IsApplicableForDiscount);
					}
					else
					{
						_discountPercent = 0m;
						RaisePropertyChanged(() => DiscountPercent);
						_isApplicableForDiscount = false;
						RaisePropertyChanged(() => IsApplicableForDiscount);
					}
					// Raised together with the computed amounts and IsAgentInvoices, because none
					// of these has a setter that notifies.
					_gltVoucher = "AUTO";
					RaisePropertyChanged(() => GltVoucher);
					RaisePropertyChanged(() => InvoiceAmount);
					RaisePropertyChanged(() => InvoiceAmountFunctional);
					RaisePropertyChanged(() => IsAgentInvoices);
					// If the header has no lines, the previous InvoiceDetails collection is left
					// as it is.
					if (InvoiceHeader.Details != null)
					{
						InvoiceDetails = new SpecialisedObservableCollection<InvoiceDetailWrapper>(from invdet in InvoiceHeader.Details
							select new InvoiceDetailWrapper(invdet, base.NavigationContext, InvoiceHeader.JournalTypeDescription));
					}
					if (InvoiceHeader != null && InvoiceHeader.ExtraInfoDetails != null && InvoiceHeader.ExtraInfoDetails.Any())
					{
						// Only the first extra-info entry is used for the project code and
						// description.
						InvHDRExtraInfo invoiceExtraInfoDetails = InvoiceHeader.ExtraInfoDetails.Select((InvHDRExtraInfo x) => x).FirstOrDefault();
						ProjectCode = invoiceExtraInfoDetails.ProjectId;
						ProjectDescription = invoiceExtraInfoDetails.ProjectDescription;
					}
				}
				bool hasPayrollControlRights = base.VMService.ModuleService.GetSecurityKey("Invoicing", "5FBE75D2-3286-47BD-99C9-77567E7D20D4").Permission;
				// The VCA button needs both the onboard-crew module right and an onboard-crew
				// invoice source.
				ShowViewVcaButton = _hasOnboardCrewRights && _isOnboardPayrollAstId;
				// Navigation to payroll requires the payroll security key, a gross payroll source
				// and the GrossPayroll module right.
				IsNavigateToPayrollActionVisible = hasPayrollControlRights && IsShowPayrollLabel && _hasGrossPayrollRights;
				// If any line carries its own company ID, the names for every line's ID are looked
				// up in one request.
				if (IsMultiInvoiceNonPo && InvoiceHeader.Details.Any((InvDetail x) => x.IndLineCoyId != null))
				{
					List<string> coyIds = InvoiceHeader.Details.Select((InvDetail x) => x.IndLineCoyId).ToList();
					await GetCoyDetailsByCoyIds(coyIds);
				}
				else if (IsMultiInvoiceNonPo && InvoiceHeader != null && InvoiceHeader.Details.Any((InvDetail x) => x.IndLineCoyId == null))
				{
					foreach (InvDetail invDetail in InvoiceHeader.Details)
					{
						if (invDetail.IndLineCoyId == null)
						{
							invDetail.IndLineCoyId = InvoiceHeader.AccountingCompanyID;
						}
					}
					foreach (InvoiceDetailWrapper detailWrapper in InvoiceDetails)
					{
						detailWrapper.VesselAccountingCompanyName = InvoiceHeader.AccountingCompanyName;
					}
				}
			}
			// Reflects whatever the last GetData decided, including when this refresh skipped
			// loading.
			IsDownloadVcaDocButtonVisible = _isOnboardPayrollAstId;
			// The chat panel stays on only if it was already on and the user holds this key; chat
			// set-up then reads InvoiceHeader and Parameter.
			ShowVChat = ShowVChat && base.VMService.ModuleService.GetSecurityKey(null, "33FCEC99-1DC4-4C0A-94C4-FCC59123C116").Permission;
			if (ShowVChat)
			{
				InitializeChatDetails();
			}
			// Lets bound buttons re-evaluate their CanExecute against the newly loaded header,
			// rights and document flags.
			RaiseCommandChanges();
		}

		/// <summary>
		/// Replaces the current cancellation token and passes that token to every follow-up call in
		/// this load. A cancelled header fetch is swallowed, so the rest of the method works on the
		/// previous header.
		/// </summary>
		private async Task GetData(InvoiceHeader invoiceHeader)
		{
			AddIsBusy();
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();
			try
			{
				InvoiceHeader = await base.VMService.DataService.AccountsServiceCoreAPI.GetInvoiceHeaderWithDetails(invoiceHeader.AccountingCompanyID, invoiceHeader.VoucherNumber, token);
			}
			catch (OperationCanceledException)
			{
			}
			RemoveIsBusy();
			IsPayrunVisible = InvoiceHeader != null && (InvoiceHeader.StatusCode == InvoiceStatus.Recorded || InvoiceHeader.StatusCode == InvoiceStatus.In_PostProcessingQueue);
			// Writes the loaded header's id back onto the tab parameter when it arrived without
			// one.
			if (Parameter != null && Parameter.InvoiceHeaderId == null && InvoiceHeader != null)
			{
				Parameter.InvoiceHeaderId = InvoiceHeader.InvoiceHeaderId;
			}
			_isOnboardPayrollAstId = InvoiceHeader != null && InvoiceHeader.AstId == AccountsSourceType.Onboard_Crew.GetKeyValue();
			if (_isOnboardPayrollAstId && _hasOnboardCrewRights)
			{
				// Uses the company and voucher from the requested header, not from the loaded one.
				await GetCRWOBAccountHeaderDetails(invoiceHeader.AccountingCompanyID, invoiceHeader.VoucherNumber, token);
			}
			if (_isOnboardPayrollAstId)
			{
				_isObcaDocumentAvailable = await IsOBCADocumentAvailable(invoiceHeader.AccountingCompanyID, invoiceHeader.VoucherNumber, token);
			}
			IsShowPayrollLabel = InvoiceHeader != null && InvoiceHeader.AstId == AccountsSourceType.GROSSPAYROLL.GetKeyValue();
			// Labels show for both gross payroll and onboard-crew sources, and in that case the
			// title callback is invoked.
			IsShowLabels = InvoiceHeader != null && (IsShowPayrollLabel || InvoiceHeader.AstId == AccountsSourceType.Onboard_Crew.GetKeyValue());
			if (IsShowLabels && _showViewPayrollTitle != null)
			{
				_showViewPayrollTitle();
			}
			IsMultiInvoiceNonPo = InvoiceHeader != null && InvoiceHeader.AstId == AccountsSourceType.MULTIPO.GetKeyValue();
		}

		/// <summary>
		/// Resolves a company name for each line wrapper by matching its line company ID against
		/// the response. It uses the existing token rather than creating a new one. On cancellation
		/// or an empty response the names stay unchanged. For example, with IDs A and B and a
		/// response naming only A, the second wrapper gets a null name.
		/// </summary>
		private async Task GetCoyDetailsByCoyIds(List<string> coyIds)
		{
			List<CoyDetailsResponse> coyDetails = null;
			CoyDetailsRequest request = new CoyDetailsRequest
			{
				coyIds = coyIds
			};
			AddIsBusy();
			try
			{
				coyDetails = await base.VMService.DataService.AccountServiceOMNI.GetCoyDetailsByCoyIds(request, GetCurrentCancellationToken());
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			if (coyDetails != null && coyDetails.Any())
			{
				foreach (InvoiceDetailWrapper invoiceDetail in InvoiceDetails)
				{
					invoiceDetail.VesselAccountingCompanyName = (from x in coyDetails
						where x.CoyId == invoiceDetail.Entity.IndLineCoyId
						select x.CoyName).FirstOrDefault();
				}
			}
		}

		/// <summary>
		/// Only these four commands have CanExecute predicates; the other commands are always
		/// enabled.
		/// </summary>
		private void RaiseCommandChanges()
		{
			if (_downloadDocumentCommand != null)
			{
				_downloadDocumentCommand.RaiseCanExecuteChanged();
			}
			if (_viewVCACommand != null)
			{
				_viewVCACommand.RaiseCanExecuteChanged();
			}
			if (_downloadVCADocumentCommand != null)
			{
				_downloadVCADocumentCommand.RaiseCanExecuteChanged();
			}
			if (_navigateToPayrollCommand != null)
			{
				_navigateToPayrollCommand.RaiseCanExecuteChanged();
			}
		}

		private bool CanDownloadDocument()
		{
			// Enabling requires a document id, but the download request itself is built from
			// EttId, company and voucher.
			return InvoiceHeader != null && !string.IsNullOrEmpty(InvoiceHeader.InvoiceDocumentId);
		}

		private void DownloadDocument()
		{
			// Started and not awaited, so the command returns at once while the download runs.
			Task task = GetInvoiceDocument(InvoiceHeader);
		}

		/// <summary>
		/// Replaces the current token, asks the document service for a local file path and opens it
		/// with the shell. A blank path or a cancelled request opens nothing.
		/// </summary>
		private async Task GetInvoiceDocument(InvoiceHeader invoice)
		{
			if (invoice != null)
			{
				string path = string.Empty;
				ReleaseCurrentCancelationToken();
				CancellationToken cancelToken = CreateCurrentCancelationToken();
				AddIsBusy();
				try
				{
					path = await base.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest
					{
						EttId = invoice.EttId,
						CoyId = invoice.AccountingCompanyID,
						InhVoucher = invoice.VoucherNumber
					}, null, cancelToken);
					if (!string.IsNullOrWhiteSpace(path))
					{
						Process.Start(path);
					}
				}
				catch (OperationCanceledException)
				{
				}
				RemoveIsBusy();
			}
		}

		private void NavigateOrder(InvoiceHeader selectedPurchaseOrderDetails)
		{
			// Navigates only when both the purchase order number and the company ID are present.
			if (selectedPurchaseOrderDetails != null && !string.IsNullOrEmpty(selectedPurchaseOrderDetails.PurchaseOrderNumber) && !string.IsNullOrEmpty(selectedPurchaseOrderDetails.AccountingCompanyID))
			{
				base.VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedPurchaseOrderDetails.PurchaseOrderNumber, selectedPurchaseOrderDetails.AccountingCompanyID);
			}
		}

		private void ViewSupplierDetail(object parameter)
		{
			// The command parameter is untyped; only a non-blank string is used as the supplier
			// id.
			string supplierId = parameter as string;
			if (!string.IsNullOrWhiteSpace(supplierId))
			{
				base.VMService.ModuleNavigationService.ProcurementMaintenance.ProcurementMaintenanceNavigationNavItem(supplierId);
			}
		}

		/// <summary>
		/// Each flag is true only if the module list contains an entry with exactly that module
		/// name. A null list gives false for all four. On cancellation the flags keep their
		/// previous values.
		/// </summary>
		private async Task GetModuleRights()
		{
			ReleaseCurrentCancelationToken();
			CancellationToken token = CreateCurrentCancelationToken();
			AddIsBusy();
			try
			{
				List<SharedApiModule> moduleList = await base.VMService.ModuleService.GetModules();
				HasProcumentMaintenanceRights = moduleList != null && moduleList.Any((SharedApiModule x) => x.ModuleName == "ProcurementMaintenance");
				_hasLedgerAccess = moduleList != null && moduleList.Any((SharedApiModule x) => x.ModuleName == "Ledger");
				// HasLedgerAccess has no setter, so its change is raised here; the onboard and
				// payroll fields are read internally only.
				RaisePropertyChanged(() => HasLedgerAccess);
				_hasOnboardCrewRights = moduleList != null && moduleList.Any((SharedApiModule x) => x.ModuleName == "OnboardCrewing");
				_hasGrossPayrollRights = moduleList != null && moduleList.Any((SharedApiModule x) => x.ModuleName == "GrossPayroll");
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
		}

		/// <summary>
		/// An async void command handler: blank ids are ignored. The request uses a fixed EtxId,
		/// and the returned path is opened only when it is not blank.
		/// </summary>
		private async void GetRemittanceAdviceDocument(string remittanceDocId)
		{
			if (!string.IsNullOrWhiteSpace(remittanceDocId))
			{
				string path = null;
				AddIsBusy();
				ReleaseCurrentCancelationToken();
				CancellationToken cancelToken = CreateCurrentCancelationToken();
				try
				{
					path = await base.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest
					{
						EttId = remittanceDocId,
						EtxId = "GLAS00000020"
					}, null, cancelToken);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}
				if (!string.IsNullOrWhiteSpace(path))
				{
					Process.Start(path);
				}
			}
		}

		private void InitializeChatDetails()
		{
			// Needs a loaded InvoiceHeader; Refresh calls this only while ShowVChat is still true.
			InitializeChatDetails(MessageCategoryEnum.Accounts, InvoiceHeader.InvoiceHeaderId, base.NavigationContext);
			if (ChatDetails != null)
			{
				// Both id arrays are built from the tab parameter's company ID and voucher number.
				string[] voucherIds = new string[2]
				{
					Parameter.AccountingCompanyID,
					Parameter.VoucherNumber
				};
				string[] invoiceIds = new string[2]
				{
					Parameter.AccountingCompanyID,
					Parameter.VoucherNumber
				};
				ChatDetails.GetRecordLevelFeatures(InvoiceHeader.VesselId, InvoiceHeader.VesselName, voucherIds, invoiceIds, InvoiceHeader.InvoiceHeaderId, false);
			}
		}

		/// <summary>
		/// Opens the vessel cash account view for the month of OahFromDate. The day is reset to 1,
		/// so a from-date on day 17 of a month becomes day 1 of that same month and year.
		/// </summary>
		private void ViewVCA()
		{
			if (InvoiceHeader != null && !string.IsNullOrWhiteSpace(InvoiceHeader.VesselId) && !string.IsNullOrWhiteSpace(InvoiceHeader.Currency) && CashAccountHeaderDetails != null && CashAccountHeaderDetails.OahFromDate.HasValue)
			{
				Dictionary<string, object> navigationParameter = new Dictionary<string, object>
				{
					{ "VesselId", InvoiceHeader.VesselId },
					{ "CurrencyId", InvoiceHeader.Currency },
					{ "IsNavigationFromOverviewScreen", true },
					{
						"TransactionMonth",
						new DateTime(CashAccountHeaderDetails.OahFromDate.Value.Year, CashAccountHeaderDetails.OahFromDate.Value.Month, 1)
					}
				};
				base.VMService.ModuleNavigationService.OnboardCrewing.NavigateVesselCashAccountView(base.NavigationContext, navigationParameter);
			}
		}

		/// <summary>
		/// Uses the same conditions as the guard in ViewVCA, so the button is enabled exactly when
		/// ViewVCA would navigate.
		/// </summary>
		private bool CanViewVCA()
		{
			if (InvoiceHeader != null && !string.IsNullOrWhiteSpace(InvoiceHeader.VesselId) && !string.IsNullOrWhiteSpace(InvoiceHeader.Currency))
			{
				return CashAccountHeaderDetails != null && CashAccountHeaderDetails.OahFromDate.HasValue;
			}
			return false;
		}

		/// <summary>
		/// Runs under the load's token; a cancelled call leaves the previous details in place.
		/// </summary>
		private async Task GetCRWOBAccountHeaderDetails(string coyId, string voucherNumber, CancellationToken token)
		{
			AddIsBusy();
			try
			{
				CashAccountHeaderDetails = await base.VMService.DataService.SSFinanceAPI.GetCashAccountHeaderDetails(coyId, voucherNumber, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
		}

		private bool CanNavigateToPayroll()
		{
			if (InvoiceHeader != null)
			{
				return !string.IsNullOrWhiteSpace(InvoiceHeader.InvoiceHeaderId);
			}
			return false;
		}

		/// <summary>
		/// An async void handler that re-checks the CanNavigateToPayroll conditions, then resolves
		/// client details. A null result, from a blank id, a cancellation or an empty service
		/// reply, means no navigation. FleetId is always sent as an empty string.
		/// </summary>
		private async void NavigateToPayroll()
		{
			if (InvoiceHeader == null || string.IsNullOrWhiteSpace(InvoiceHeader.InvoiceHeaderId))
			{
				return;
			}
			ClientDetailReponse clientDetail = await GetClientDetailToNavigatePayroll(InvoiceHeader.InvoiceHeaderId);
			if (clientDetail != null)
			{
				Dictionary<string, object> navigationParameter = new Dictionary<string, object>
				{
					{ "PayRollPeriodStartDate", clientDetail.PayPeriod },
					{
						"EarningDeductionItem",
						new PayrollSummaryResponseViewModel(new PayrollSummaryResponse
						{
							ClientId = clientDetail.ClientId,
							PayId = clientDetail.PayId
						}, null)
					},
					{ "Status", clientDetail.PrlStatusId },
					{ "FleetId", string.Empty }
				};
				base.VMService.ModuleNavigationService.GrossPayroll.NavigatePayrollStartView(navigationParameter);
			}
		}

		/// <summary>
		/// Uses the current token without replacing it. Returns null for a blank id or when the
		/// call is cancelled.
		/// </summary>
		private async Task<ClientDetailReponse> GetClientDetailToNavigatePayroll(string invoiceHeaderId)
		{
			if (!string.IsNullOrWhiteSpace(invoiceHeaderId))
			{
				CancellationToken token = GetCurrentCancellationToken();
				ClientDetailReponse result = null;
				AddIsBusy();
				try
				{
					result = await base.VMService.DataService.GrossPayrollServiceCoreAPI.GetPrlClientDetailsByInhId(invoiceHeaderId, token);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}
				return result;
			}
			return null;
		}

		private bool CanDownloadVCADocument()
		{
			return _isObcaDocumentAvailable;
		}

		private void DownloadVCADocument()
		{
			// Fire-and-forget like DownloadDocument; the result is reported through a dialog, not
			// a return value.
			Task task = AsyncDownloadVCADocument(InvoiceHeader);
		}

		/// <summary>
		/// The service returns a request id rather than a file. A non-blank id shows a confirmation
		/// message. A blank id, including after cancellation, shows the error message.
		/// </summary>
		private async Task AsyncDownloadVCADocument(InvoiceHeader invoice)
		{
			if (invoice != null)
			{
				string requestId = string.Empty;
				ReleaseCurrentCancelationToken();
				CancellationToken cancelToken = CreateCurrentCancelationToken();
				AddIsBusy();
				try
				{
					requestId = await base.VMService.DataService.AccountsServiceCoreAPI.DownloadCashAccountDocByVoucherAndCoy(new CashAccountHeaderReq
					{
						CoyId = invoice.AccountingCompanyID,
						OahGltVoucher = invoice.VoucherNumber
					}, cancelToken);
				}
				catch (OperationCanceledException)
				{
				}
				finally
				{
					RemoveIsBusy();
				}
				if (!string.IsNullOrWhiteSpace(requestId))
				{
					base.VMService.DialogService.AlertOnUI(MessageType.Message, "Download request sent successfully.");
				}
				else
				{
					base.VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
				}
			}
		}

		/// <summary>
		/// Sends a one-element request list for this company and voucher and reports true only when
		/// the response holds at least one entry. A cancelled call yields false.
		/// </summary>
		private async Task<bool> IsOBCADocumentAvailable(string coyId, string voucherNumber, CancellationToken token)
		{
			List<CashAccountHeaderDocumentRes> cashAccountHeaderRes = null;
			List<CashAccountHeaderReq> request = new List<CashAccountHeaderReq>
			{
				new CashAccountHeaderReq
				{
					CoyId = coyId,
					OahGltVoucher = voucherNumber
				}
			};
			AddIsBusy();
			try
			{
				cashAccountHeaderRes = await base.VMService.DataService.AccountsServiceCoreAPI.GetCashAccountDocByVoucherAndCoy(request, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}
			return cashAccountHeaderRes != null && cashAccountHeaderRes.Any();
		}

		/// <summary>
		/// Writes backing fields directly, so no property-changed notifications are raised. Line
		/// items are cleaned before the collection itself. Reading a cleared command property
		/// afterwards builds a new command.
		/// </summary>
		public override void Cleanup()
		{
			if (_invoiceDetails != null)
			{
				_invoiceDetails.CleanupItems();
				_invoiceDetails.Cleanup();
				_invoiceDetails = null;
			}
			if (_invoiceHeader != null)
			{
				_invoiceHeader = null;
			}
			if (RechargeRecovery != null)
			{
				RechargeRecovery.Cleanup();
				RechargeRecovery = null;
			}
			if (_cashAccountHeaderDetails != null)
			{
				_cashAccountHeaderDetails = null;
			}
			_navigateToOrderCommand = null;
			_downloadDocumentCommand = null;
			_navigateTransactionCommand = null;
			_supplierDetailCommand = null;
			_downloadRemAdviceDocCommand = null;
			_viewVCACommand = null;
			_showViewPayrollTitle = null;
			_navigateToPayrollCommand = null;
		}
	}
}
