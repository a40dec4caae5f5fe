/*
 * Shows the generated prepayment vouchers of one accounting company, lets the user narrow them by
 * date, open or download a voucher's invoice, and roll a voucher back after a server-side check.
 * Refresh(parameter) is the entry point: it stores the company fields, resets the date range to
 * the last three months and builds a new PrepaymentLineScrollCollectionViewModel. The list then
 * calls back into RaiseSelectedItemsChanged and RaiseCommandChanges, so command enablement follows
 * the selection. A rollback goes through three service calls in order: fetch mapped GL voucher
 * numbers, validate the rollback, then roll back. A successful rollback is broadcast on the
 * "GeneratePrepaymentVoucherToken" string channel, which this tab also listens to so that it
 * refreshes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.PrepaymentConsolidated;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Prepayment;

/// <summary>
/// Company fields are set only by Refresh with a non-null parameter; every command depends on them.
/// </summary>
public class GeneratedPrepaymentsTabViewModel : TabItemViewModel<AccountingCompanyDetail>
{
	private string _coyId;

	private bool _isCoyInactive;

	private string _coyDisplayName;

	private PrepaymentLineScrollCollectionViewModel _prepaymentList;

	private PrepaymentVoucherConsolidatedSideViewModel _sideDetail;

	private DateTime? _fromDate;

	private DateTime? _toDate;

	private AccountingCompanyType _coyType;

	private RelayCommand _searchCommand;

	private RelayCommand _clearCommand;

	private RelayCommand _rollbackVoucherCommand;

	private RelayCommand _refreshCommand;

	private RelayCommand<EntityPrepaymentLineDetailResponseViewModel> _downloadInvoiceDocumentCommand;

	private RelayCommand<EntityPrepaymentLineDetailResponseViewModel> _showInvoiceDetailsCommand;

	public string CoyDisplayName
	{
		get
		{
			return _coyDisplayName;
		}
		set
		{
			Set(() => CoyDisplayName, ref _coyDisplayName, value);
		}
	}

	public PrepaymentLineScrollCollectionViewModel PrepaymentList
	{
		get
		{
			return _prepaymentList;
		}
		set
		{
			Set(() => PrepaymentList, ref _prepaymentList, value);
		}
	}

	public PrepaymentVoucherConsolidatedSideViewModel SideDetail
	{
		get
		{
			return _sideDetail;
		}
		set
		{
			Set(() => SideDetail, ref _sideDetail, value);
		}
	}

	public DateTime? FromDate
	{
		get
		{
			return _fromDate;
		}
		set
		{
			// Raising command changes here re-queries search and rollback enablement whenever the
			// range moves.
			Set(() => FromDate, ref _fromDate, value);
			RaiseCommandChanges();
		}
	}

	public DateTime? ToDate
	{
		get
		{
			return _toDate;
		}
		set
		{
			Set(() => ToDate, ref _toDate, value);
			RaiseCommandChanges();
		}
	}

	public RelayCommand SearchCommand
	{
		get
		{
			// The command is created lazily. Cleanup clears the field, so the next get builds a
			// new command.
			return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
		}
	}

	public RelayCommand ClearCommand
	{
		get
		{
			return _clearCommand ?? (_clearCommand = new RelayCommand(SetDeafultSearchParameter));
		}
	}

	public virtual RelayCommand RollbackVoucherCommand
	{
		get
		{
			// The rollback command validates first and rolls back only if the server raises no
			// objection; see ExecuteValidateVoucher.
			return _rollbackVoucherCommand ?? (_rollbackVoucherCommand = new RelayCommand(ExecuteValidateVoucher, CanExecuteValidateVoucher));
		}
	}

	public virtual RelayCommand RefreshCommand
	{
		get
		{
			return _refreshCommand ?? (_refreshCommand = new RelayCommand(ExecuteRefresh));
		}
	}

	public RelayCommand<EntityPrepaymentLineDetailResponseViewModel> DownloadInvoiceDocumentCommand
	{
		get
		{
			return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<EntityPrepaymentLineDetailResponseViewModel>(DownloadInvoiceDocument));
		}
	}

	public RelayCommand<EntityPrepaymentLineDetailResponseViewModel> ShowInvoiceDetailsCommand
	{
		get
		{
			return _showInvoiceDetailsCommand ?? (_showInvoiceDetailsCommand = new RelayCommand<EntityPrepaymentLineDetailResponseViewModel>(ShowInvoiceDetails));
		}
	}

	public GeneratedPrepaymentsTabViewModel(INavigationContext context)
		: base(context, "GENERATED PREPAYMENT VOUCHERS", false)
	{
		// Cleanup has a matching Unregister. The handler ignores the company id it receives and
		// refreshes with the tab's own Parameter.
		Messenger.Default.Register<string>(this, "GeneratePrepaymentVoucherToken", OnRollbackVoucher);
	}

	private void OnRollbackVoucher(string accountingCompanyId)
	{
		ExecuteRefresh();
	}

	private void ExecuteRefresh()
	{
		Refresh(base.Parameter);
	}

	private void SetDeafultSearchParameter()
	{
		// AddMonths clamps to the month's last day, so 31 May gives a range starting 28 or 29
		// February.
		FromDate = DateTime.Today.AddMonths(-3);
		ToDate = DateTime.Today;
	}

	private bool CanSearch()
	{
		// Empty until Refresh has received a company, so search stays disabled until then.
		return !string.IsNullOrEmpty(_coyId);
	}

	private void Search()
	{
		// Validate applies the rules added in AddValidation. A missing date or an inverted range
		// blocks the search.
		if (Validate())
		{
			// This is built the same way as in Refresh, but with the user's dates instead of the
			// default range.
			PrepaymentList = new PrepaymentLineScrollCollectionViewModel(base.NavigationContext, _coyId, true, FromDate, ToDate)
			{
				RaiseSelectedItemsChanged = RaiseSelectedItemsChanged,
				OnRefreshComplete = RaiseCommandChanges
			};
			PrepaymentList.Refresh();
		}
	}

	private void AddValidation()
	{
		AddPropertyValidation(() => FromDate, () => FromDate.HasValue ? string.Empty : "From date is missing.");
		// Only the date parts are compared, so equal days pass. From 10 Mar with To 9 Mar fails.
		// From 10 Mar 08:00 with To 10 Mar 06:00 passes.
		AddPropertyValidation(() => ToDate, () => !ToDate.HasValue ? "To date is missing." : ((FromDate.HasValue && ToDate.HasValue && ToDate.Value.Date < FromDate.Value.Date) ? "To Year Should be greater than or equal to From Year" : string.Empty));
	}

	private void DownloadInvoiceDocument(EntityPrepaymentLineDetailResponseViewModel selectedItem)
	{
		// The task is not awaited. Cancellation and other failures are caught inside.
		Task task = GetInvoiceDocument(selectedItem);
	}

	private async Task GetInvoiceDocument(EntityPrepaymentLineDetailResponseViewModel selectedItem)
	{
		// A null item or one without CoyId does nothing, and busy is never raised.
		if (selectedItem != null && !string.IsNullOrEmpty(selectedItem.CoyId))
		{
			this.AddIsBusy();
			try
			{
				// The call replaces the view model's current cancellation token before using a
				// fresh one.
				ReleaseCurrentCancelationToken();
				CancellationToken cancelToken = CreateCurrentCancelationToken();
				string path = string.Empty;
				path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest
				{
					EttId = selectedItem.InvoiceDocumentEttId,
					CoyId = selectedItem.CoyId,
					InhVoucher = selectedItem.VoucherNumber
				}, null, cancelToken);
				// A blank path skips Process.Start. An exception from Process.Start falls into the
				// general catch and shows the warning.
				if (!string.IsNullOrWhiteSpace(path))
				{
					Process.Start(path);
				}
			}
			catch (OperationCanceledException)
			{
			}
			catch (Exception)
			{
				VMService.DialogService.AlertOnUI(MessageType.Warning, "Could not download the invoice document.");
			}
			finally
			{
				this.RemoveIsBusy();
			}
		}
	}

	private void ShowInvoiceDetails(EntityPrepaymentLineDetailResponseViewModel selectedInvoice)
	{
		// The invoice dialog needs both CoyId and VoucherNumber; InhId is passed along as is.
		if (selectedInvoice != null && !string.IsNullOrEmpty(selectedInvoice.CoyId) && !string.IsNullOrEmpty(selectedInvoice.VoucherNumber))
		{
			VMService.ModuleNavigationService.Common.InvoiceMainDialogView(base.NavigationContext, selectedInvoice.CoyId, selectedInvoice.VoucherNumber, selectedInvoice.InhId, false, false, null, false);
		}
	}

	private bool CanExecuteValidateVoucher()
	{
		// Rollback needs a loaded, non-empty list, a selected line and an active company. Only
		// then is the permission checked.
		if (PrepaymentList != null && PrepaymentList.Any() && PrepaymentList.SelectedItem != null && !_isCoyInactive)
		{
			// Vessel companies are checked against a different Ledger security key from all other
			// company types.
			if (_coyType == AccountingCompanyType.Vessel)
			{
				return VMService.ModuleService.GetSecurityKey("Ledger", "54F6952C-476B-48D8-9EBF-F046C2CDF943").Permission;
			}
			return VMService.ModuleService.GetSecurityKey("Ledger", "2869BFCA-4FFE-4F3C-ABF6-90515654F3EF").Permission;
		}
		return false;
	}

	private async void ExecuteValidateVoucher()
	{
		// This is checked again because the command can be invoked directly, and the state may
		// change between CanExecute and execution.
		if (!CanExecuteValidateVoucher())
		{
			return;
		}
		// The selected line is captured before the first await, so every later request uses this
		// line even if the selection changes meanwhile.
		EntityPrepaymentDocumentWrapperViewModel selectedItem = PrepaymentList.SelectedItem;
		List<string> voucherNumbers = await VoucherNumberList();
		this.AddIsBusy();
		// A null or empty list, including one from a cancelled lookup, ends in the "no voucher"
		// warning.
		if (voucherNumbers != null && voucherNumbers.Any())
		{
			PrepaymentGLVoucherDetailsRequest prepaymentGLVoucherDetailsRequest = new PrepaymentGLVoucherDetailsRequest();
			prepaymentGLVoucherDetailsRequest.CoyId = selectedItem.CoyId;
			prepaymentGLVoucherDetailsRequest.VoucherNo = selectedItem.VoucherNumber;
			prepaymentGLVoucherDetailsRequest.AccId = selectedItem.AccountCode;
			prepaymentGLVoucherDetailsRequest.GlVoucherNo = voucherNumbers;
			UpdateResponse<string> updateResponse = null;
			ReleaseCurrentCancelationToken();
			CancellationToken cancelToken = CreateCurrentCancelationToken();
			try
			{
				updateResponse = await VMService.DataService.AccountsServiceCoreAPI.ValidatePrepaymentRollback(prepaymentGLVoucherDetailsRequest, cancelToken);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				// Busy is released on every path: here after validation, or in the else branch
				// below.
				this.RemoveIsBusy();
			}
			// A null response means the validation call was cancelled, and the operation stops
			// silently.
			if (updateResponse == null)
			{
				return;
			}
			// A null Result means the server found no objection. A non-null Result is the reason
			// text, shown to the user as is.
			if (updateResponse.Result == null)
			{
				await ExecuteRollback(selectedItem);
			}
			else
			{
				VMService.DialogService.AlertOnUI(MessageType.Warning, updateResponse.Result);
			}
		}
		else
		{
			this.RemoveIsBusy();
			VMService.DialogService.AlertOnUI(MessageType.Warning, "No Prepaymnet voucher found.");
		}
	}

	/// <summary>
	/// This reads PrepaymentList.SelectedItem at call time, so it must run while a selection
	/// exists.
	/// </summary>
	private async Task<List<string>> VoucherNumberList()
	{
		this.AddIsBusy();
		ReleaseCurrentCancelationToken();
		CancellationToken cancelToken = CreateCurrentCancelationToken();
		// The list is pre-initialised so that a cancelled call returns an empty list rather than
		// null.
		List<string> voucherList = new List<string>();
		try
		{
			voucherList = await VMService.DataService.AccountsServiceCoreAPI.GetMappedPrepaymentGLVoucher(new MappedPrepaymentGLVoucherRequest
			{
				IndId = PrepaymentList.SelectedItem.IndId
			}, cancelToken);
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			this.RemoveIsBusy();
		}
		return voucherList;
	}

	private async Task ExecuteRollback(EntityPrepaymentDocumentWrapperViewModel selectedItem)
	{
		this.AddIsBusy();
		RollbackPrepaymentVoucherRequest request = new RollbackPrepaymentVoucherRequest
		{
			IndId = selectedItem.IndId,
			CoyId = selectedItem.CoyId,
			VoucherNo = selectedItem.VoucherNumber
		};
		ReleaseCurrentCancelationToken();
		CancellationToken cancelToken = CreateCurrentCancelationToken();
		// This stays false if the call is cancelled, so cancellation also ends in the failure
		// warning.
		bool res = false;
		try
		{
			res = await VMService.DataService.AccountsServiceCoreAPI.RollbackPrepaymentVoucher(request, cancelToken);
		}
		catch (OperationCanceledException)
		{
		}
		finally
		{
			this.RemoveIsBusy();
		}
		if (res)
		{
			VMService.DialogService.AlertOnUI(MessageType.Success, "Prepayment voucher rollbacked successfully.");
			// Every recipient registered on this token is notified, including this tab's own
			// OnRollbackVoucher handler.
			Messenger.Default.Send(request.CoyId, "GeneratePrepaymentVoucherToken");
			Refresh(base.Parameter);
		}
		else
		{
			VMService.DialogService.AlertOnUI(MessageType.Warning, "Could not rollback the selected Prepaymnet voucher.");
		}
	}

	public override void Refresh(AccountingCompanyDetail parameter)
	{
		// The side panel is replaced with a hidden one on every refresh.
		SideDetail = new PrepaymentVoucherConsolidatedSideViewModel(base.NavigationContext)
		{
			IsVisible = false
		};
		// The previous list is cleaned up before being replaced, even when the parameter is null.
		CleanupPrepaymentList();
		// With a null parameter, the company fields keep their earlier values and no list is
		// built.
		if (parameter != null)
		{
			// This assigns the backing field directly, so no CoyDisplayName change notification is
			// raised here.
			_coyDisplayName = $"{parameter.AccountingCompanyId} - {parameter.AccountingCompanyName}";
			_coyId = parameter.AccountingCompanyId;
			_coyType = parameter.AccountingCompanyType;
			_isCoyInactive = parameter.IsInactive;
			// The default range is set before the list is built, because the list is created with
			// FromDate and ToDate.
			SetDeafultSearchParameter();
			PrepaymentList = new PrepaymentLineScrollCollectionViewModel(base.NavigationContext, parameter.AccountingCompanyId, true, FromDate, ToDate)
			{
				RaiseSelectedItemsChanged = RaiseSelectedItemsChanged,
				OnRefreshComplete = RaiseCommandChanges
			};
			PrepaymentList.Refresh();
		}
		base.Refresh(parameter);
	}

	private void RaiseSelectedItemsChanged(EntityPrepaymentLineDetailResponseViewModel selectedItems)
	{
		// The line is copied into a consolidated response. InvoiceDate, InvoiceAmount,
		// BaseInvoiceAmount and InhDatePost are read with .Value, so each must have a value or
		// this throws.
		ConsolidatedPrepaymentLineDetailResponseViewModel message = new ConsolidatedPrepaymentLineDetailResponseViewModel(new ConsolidatedPrepaymentLineDetailResponse
		{
			IndId = selectedItems.IndId,
			InhId = selectedItems.InhId,
			FipId = selectedItems.FipId,
			CoyId = selectedItems.CoyId,
			VoucherNumber = selectedItems.VoucherNumber,
			SupplierId = selectedItems.SupplierId,
			SupplierName = selectedItems.SupplierName,
			InvoiceDate = selectedItems.InvoiceDate.Value,
			AccountCode = selectedItems.AccountCode,
			AccountDescription = selectedItems.AccountDescription,
			InvoiceAmount = selectedItems.InvoiceAmount.Value,
			CurId = selectedItems.CurId,
			BaseInvoiceAmount = selectedItems.BaseInvoiceAmount.Value,
			BaseCurId = selectedItems.BaseCurId,
			ReferenceNumber = selectedItems.ReferenceNumber,
			Text = selectedItems.Text,
			DocumentIdentifier = selectedItems.DocumentIdentifier,
			InhDatePost = selectedItems.InhDatePost.Value,
			JournalTypeId = selectedItems.JournalTypeId,
			InvoiceDocumentEttId = selectedItems.InvoiceDocumentEttId
		}, base.NavigationContext);
		// The selection message is tagged with this navigation context's ID.
		Messenger.Default.Send(new SelectionMessage<ConsolidatedPrepaymentLineDetailResponseViewModel>(message, base.NavigationContext.ID, null));
		RaiseCommandChanges();
	}

	public void RaiseCommandChanges()
	{
		// The backing fields are checked so that commands never bound by the view are not created
		// just to be notified.
		if (_rollbackVoucherCommand != null)
		{
			_rollbackVoucherCommand.RaiseCanExecuteChanged();
		}
		if (_searchCommand != null)
		{
			SearchCommand.RaiseCanExecuteChanged();
		}
	}

	public override void Initialise()
	{
		// Validation rules are registered before the base initialisation runs.
		AddValidation();
		base.Initialise();
	}

	public override void Cleanup()
	{
		// This must mirror the registration in the constructor; otherwise the messenger keeps
		// delivering rollback notifications to this instance.
		Messenger.Default.Unregister<string>(this, "GeneratePrepaymentVoucherToken", OnRollbackVoucher);
		CleanupPrepaymentList();
		_coyDisplayName = null;
		_rollbackVoucherCommand = null;
		_refreshCommand = null;
		_showInvoiceDetailsCommand = null;
		_downloadInvoiceDocumentCommand = null;
		_searchCommand = null;
		base.Cleanup();
	}

	private void CleanupPrepaymentList()
	{
		if (PrepaymentList != null)
		{
			PrepaymentList.Cleanup();
			// Setting the property rather than the field raises a change notification for the
			// view.
			PrepaymentList = null;
		}
	}
}
