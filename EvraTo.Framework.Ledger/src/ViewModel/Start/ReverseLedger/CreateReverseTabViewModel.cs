/*
 * Drives a journal reversal detail screen. Refresh accepts either an awaiting-approval parameter
 * or a ledger entity and turns it into one ledger entity. On first use it initialises the tabs: an
 * entity or a non-entity data entry tab, then attachments, memo and audit. It then loads company
 * settings, authorisation limits and permissions, and uses them to set the save caption, draft
 * visibility and the Approve/Reject action menu. The data entry tab calls back into this class to
 * report busy state, re-query commands, toggle the secondary tabs and re-run Refresh after a save.
 * Approve and Reject are passed to whichever data entry tab matches the company type.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Ledger.ViewModel.Start.DataEntry;
using EvraTo.Framework.Ledger.ViewModel.Start.Memo;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Ledger.ViewModel.Start.ReverseLedger
{
	public class CreateReverseTabViewModel : DetailViewModel
	{
		private bool _isRequireApproval;
		private bool _isCoyInactive;
		/// <summary>
		/// Cleared by RefreshAfterSave before it re-enters Refresh, so the tabs built on the first
		/// refresh are kept rather than built again.
		/// </summary>
		private bool _needInitialise = true;
		/// <summary>
		/// The entity form of the last navigation parameter. IsEntity and most branches of Refresh
		/// read it, so Refresh sets it before anything else.
		/// </summary>
		private LedgerCustomEntity _parameterPassed;
		/// <summary>
		/// Created only when IsEntity is true; otherwise _reversalDataEntryTabViewModel is created
		/// instead and this stays null.
		/// </summary>
		private EntityDataEntryTabViewModel _reversalEntityDataEntryTabViewModel;
		private DataEntryTabViewModel _reversalDataEntryTabViewModel;
		private AttachmentsAndNotesTabViewModel _attachmentsAndNotesTabViewModel;
		private MemoTabViewModel _memoTabViewModel;
		private AuditTabViewModel _auditTabViewModel;
		/// <summary>
		/// The user's highest authorisation level for journal creation in the accounts module.
		/// IsEntityApproveValid compares it with the level it derives, from 1 to 6.
		/// </summary>
		private int _userMaxAuthLimit;
		/// <summary>
		/// Per-level journal limits for the entity company, fetched alongside the user's level. A
		/// null or zero limit counts as not configured.
		/// </summary>
		private AcccompanyextraInfoResponse _authLimitsForCoy;
		private bool _isApproveAndRejectVisible;
		/// <summary>
		/// Built with no company. Refresh points it at a company only for non-entity new reversing
		/// entries. It is handed to the non-entity data entry tab.
		/// </summary>
		private AccCompanyCurrencyRateHelper _accCompanyCurrencyRateHelper = new AccCompanyCurrencyRateHelper(null);
		private LedgerViewModel _lastSelected;
		private SpecialisedObservableCollection<MenuItem> _actions;
		private string _reversalTitle;
		/// <summary>
		/// Set in Refresh from one of three security keys, chosen by consolidated view and company
		/// type. It decides Save As Draft visibility for drafts, copies, new journals and new
		/// reversing entries.
		/// </summary>
		private bool _isSaveAsDraftPermission;

		public bool IsApproveAndRejectVisible
		{
			get { return _isApproveAndRejectVisible; }
			set { Set(() => IsApproveAndRejectVisible, ref _isApproveAndRejectVisible, value); }
		}

		public LedgerViewModel LastSelected
		{
			get { return _lastSelected; }
			set { Set(ref _lastSelected, value); }
		}

		public bool IsEntityAccountingCompany
		{
			// Computed rather than stored, so Refresh raises its change notification by hand after
			// LastSelected changes. It is false when nothing is selected or the company details
			// are missing.
			get { return LastSelected?.Entity.AccoutingCompanyDetails != null && LastSelected.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity ? true : false; }
		}

		public SpecialisedObservableCollection<MenuItem> Actions
		{
			get { return _actions; }
			set { Set(() => Actions, ref _actions, value); }
		}

		public string ReversalTitle
		{
			get { return _reversalTitle; }
			set { Set(() => ReversalTitle, ref _reversalTitle, value); }
		}

		private RelayCommand _approveCommand;
		/// <summary>
		/// Gets the ApproveCommand.
		/// </summary>
		public RelayCommand ApproveCommand
		{
			get
			{
				// Built on first read and reused after that. CanApprove is re-evaluated when
				// RaiseCommandChanges calls RaiseCanExecuteChanged. Cleanup clears the field, so a
				// later read builds a new command.
				return _approveCommand
					?? (_approveCommand = new RelayCommand(
					async () => await Approve(),
					() => CanApprove()));
			}
		}

		private RelayCommand _rejectCommand;
		/// <summary>
		/// Gets the RejectCommand.
		/// </summary>
		public RelayCommand RejectCommand
		{
			get
			{
				// Same lazy pattern as ApproveCommand, with CanReject as the can-execute check.
				return _rejectCommand
					?? (_rejectCommand = new RelayCommand(
					async () => await Reject(),
					() => CanReject()));
			}
		}

		#region Constructors
		public CreateReverseTabViewModel(INavigationContext context) : base(context) { }
		/// <summary>
		/// Design-time constructor. In designer mode it refreshes with an empty entity so bindings
		/// have something to show.
		/// </summary>
		public CreateReverseTabViewModel() : base(NavigationContext.DesignContext())
		{
			if (IsInDesignMode)
			{
				Refresh(new LedgerViewModel(new LedgerCustomEntity(), NavigationContext));
			}
		}
		#endregion

		/// <summary>
		/// Returns null until a parameter has been passed. Otherwise the data entry tab comes
		/// first, followed by attachments, memo and audit. The data entry tab receives the
		/// callbacks that let it drive busy state, command state, tab visibility and
		/// refresh-after-save.
		/// </summary>
		protected override INavigationChildCollection InitialiseItems()
		{
			if (_parameterPassed != null)
			{
				_attachmentsAndNotesTabViewModel = new AttachmentsAndNotesTabViewModel(NavigationContext, IsBusyStatusChanged, RefreshAfterSave);
				_memoTabViewModel = new MemoTabViewModel(NavigationContext, RefreshAfterSave);
				_auditTabViewModel = new AuditTabViewModel(NavigationContext);
				if (IsEntity())
				{
					_reversalEntityDataEntryTabViewModel = new EntityDataEntryTabViewModel(NavigationContext, IsBusyStatusChanged, RaiseCommandChanges, RefreshAfterSave, CheckVisibility);
					return new TabCollectionViewModel(NavigationContext, _reversalEntityDataEntryTabViewModel, _attachmentsAndNotesTabViewModel, _memoTabViewModel, _auditTabViewModel);
				}
				else
				{
					_reversalDataEntryTabViewModel = new DataEntryTabViewModel(NavigationContext, IsBusyStatusChanged, RaiseCommandChanges, RefreshAfterSave, CheckVisibility, _accCompanyCurrencyRateHelper);
					return new TabCollectionViewModel(NavigationContext, _reversalDataEntryTabViewModel, _attachmentsAndNotesTabViewModel, _memoTabViewModel, _auditTabViewModel);
				}
			}

			return null;
		}

		/// <summary>
		/// The order of steps matters. The parameter is normalised first, then tabs and permissions
		/// are set up, then LastSelected is built. Authorisation data, the calling-view switches
		/// and the approval setting follow, and the action menu is built only once
		/// IsApproveAndRejectVisible is final.
		/// </summary>
		public async override void Refresh(object parameter)
		{
			if (parameter is AwaitingApprovalJournalParameterDetails)
			{
				var parameterPassed = parameter as AwaitingApprovalJournalParameterDetails;

				// A voucher from the approval queue becomes a ledger entity marked as coming from
				// the pending approval list. Edit is enabled exactly when the queue did not open
				// it in view mode.
				_parameterPassed = new LedgerCustomEntity()
				{
					AccCompPreview = parameterPassed.AccCompPreview,
					AccoutingCompanyDetails = parameterPassed.AccoutingCompanyDetails,
					VoucherNo = parameterPassed.VoucherNo,
					VoucherCreatorId = parameterPassed.VoucherCreatorId,
					IsConsolidatedGLView = parameterPassed.IsConsolidatedGLView,
					EntryType = parameterPassed.EntryType,
					CallingView = MainGridMenu.RetrievePendingApprovalVouchers,
					IsView = parameterPassed.IsViewMode,
					EnableEdit = !parameterPassed.IsViewMode
				};
			}
			else
			{
				_parameterPassed = parameter as LedgerCustomEntity;

				// For entity companies opened from the pending approval list, the server decides
				// whether the voucher may still be edited. Its answer replaces EnableEdit.
				if (_parameterPassed != null && _parameterPassed.CallingView == MainGridMenu.RetrievePendingApprovalVouchers && _parameterPassed.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
				{
					var isEnableEdit = await VMService.DataService.AccountsServiceCoreAPI.GetCanEditGLUndoneVoucher(new VoucherRequest()
					{
						AccountingCompanyId = _parameterPassed.AccoutingCompanyDetails.CoyId,
						VoucherNumber = _parameterPassed.VoucherNo
					}, GetCurrentCancellationToken());

					_parameterPassed.EnableEdit = isEnableEdit;
				}
			}

			if (_parameterPassed != null)
			{
				if (_needInitialise)
					Initialise();

				// The save-as-draft permission comes from a consolidated-view key, an entity key
				// or a non-entity key, in that order of precedence.
				if (_parameterPassed.IsConsolidatedGLView)
				{
					_isSaveAsDraftPermission = VMService.ModuleService.GetSecurityKey("Ledger", "76DA4AF0-C33D-4075-B1B5-308214BFD26D").Permission;
				}
				else
				{
					_isSaveAsDraftPermission = _parameterPassed.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity ? VMService.ModuleService.GetSecurityKey("Ledger", "E0F34654-80BF-433C-80BF-20F50BD2A06E").Permission : VMService.ModuleService.GetSecurityKey("Ledger", "706D5451-F79F-41F4-8CD5-C111A60BC505").Permission;
				}
			}
			// Rebuilt on every refresh, even from a null parameter. The Entity check further down
			// swaps in an empty entity in that case.
			LastSelected = new LedgerViewModel(_parameterPassed, NavigationContext);
			if (LastSelected != null)
			{
				await GetAccountCompanyAdditionalInfo(LastSelected);
			}
			// Only entity companies with a preview company id need authorisation data. The user's
			// level and the company limits are fetched in parallel under a fresh token, replacing
			// any earlier one. A cancellation is swallowed, leaving the fields as they were.
			if (_parameterPassed?.AccCompPreview != null && _parameterPassed.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity && !string.IsNullOrWhiteSpace(_parameterPassed.AccCompPreview.AccountingCompanyId))
			{
				_isCoyInactive = _parameterPassed.AccCompPreview != null && _parameterPassed.AccCompPreview.IsInactive;
				ReversalTitle = " - Journal Reversing";
				ReleaseCurrentCancelationToken();
				var cancellationtoken = CreateCurrentCancelationToken();
				AddIsBusy();
				try
				{
					await Task.WhenAll(GetEntityAuthorisationDetails(_parameterPassed.AccCompPreview.AccountingCompanyId, cancellationtoken), GetUsersMaxAuthLimitForJournal(cancellationtoken));
				}
				catch (OperationCanceledException) { }
				finally
				{
					RemoveIsBusy();
				}

				// The limits reach the entity tab only when they loaded. Otherwise the tab keeps
				// whatever it last received.
				if (_authLimitsForCoy != null)
				{
					_reversalEntityDataEntryTabViewModel.IsEntityApproveValid(_authLimitsForCoy, _userMaxAuthLimit);
				}
			}
			else
			{
				ReversalTitle = " - Journal Reversal";
			}

			if (LastSelected.Entity == null)
			{
				LastSelected = new LedgerViewModel(new LedgerCustomEntity(), NavigationContext);
			}
			else
			{
				LastSelected.VoucherNumber = LastSelected.Entity.VoucherNo;
				// The calling view sets draft and approve visibility. Only the pending approval
				// list shows Approve/Reject. Rejected and edited vouchers never show Save As
				// Draft; the other listed views follow the permission.
				if (LastSelected.Entity.CallingView == (EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.RetrievePendingApprovalVouchers))
				{
					IsApproveAndRejectVisible = true;
					if (IsEntity())
					{
						_reversalEntityDataEntryTabViewModel.IsSaveAsDraftVisible = false;
					}
					else
					{
						_reversalDataEntryTabViewModel.IsSaveAsDraftVisible = false;
					}
				}
				else if (LastSelected.Entity.CallingView == MainGridMenu.RejectedVoucher)
				{
					IsApproveAndRejectVisible = false;
					if (IsEntity())
					{
						_reversalEntityDataEntryTabViewModel.IsSaveAsDraftVisible = false;
					}
					else
					{
						_reversalDataEntryTabViewModel.IsSaveAsDraftVisible = false;
					}
				}
				else if (LastSelected.Entity.CallingView == MainGridMenu.RetrieveDraftVouchers)
				{
					IsApproveAndRejectVisible = false;
					if (IsEntity())
					{
						_reversalEntityDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
					}
					else
					{
						_reversalDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
					}
				}
				else if (LastSelected.Entity.CallingView == MainGridMenu.EditVoucher)
				{
					IsApproveAndRejectVisible = false;
					if (IsEntity())
					{
						_reversalEntityDataEntryTabViewModel.IsSaveAsDraftVisible = false;
					}
					else
					{
						_reversalDataEntryTabViewModel.IsSaveAsDraftVisible = false;
					}
				}
				else if (LastSelected.Entity.CallingView == MainGridMenu.CopyVoucher)
				{
					IsApproveAndRejectVisible = false;
					if (IsEntity())
					{
						_reversalEntityDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
					}
					else
					{
						_reversalDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
					}
				}
				else if (LastSelected.Entity.CallingView == MainGridMenu.CreateJournalEntry)
				{
					IsApproveAndRejectVisible = false;
					if (IsEntity())
					{
						_reversalEntityDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
					}
					else
					{
						_reversalDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
					}
				}
				else if (LastSelected.Entity.CallingView == MainGridMenu.CreateReversingEntry)
				{
					// Imported lines travel with the entity. Non-entity companies carry the vessel
					// line request and entity companies carry the Excel request.
					if (_parameterPassed.HasImportLines)
					{
						LastSelected.HasImportLines = true;
						if (!IsEntity())
						{
							LastSelected.VesselVoucherLineExcelRequest = _parameterPassed.VesselVoucherLineExcelRequest;
						}
						else
						{
							LastSelected.ExcelRequest = _parameterPassed.ExcelRequest;
						}
					}

					IsApproveAndRejectVisible = false;
					if (IsEntity())
					{
						_reversalEntityDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
					}
					else
					{
						_reversalDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission;
					}
				}

				// Runs after the calling-view switch because it reads LastSelected and pushes
				// company settings into whichever data entry tab exists.
				_isRequireApproval = await GetIsApprovalRequired();

				if (LastSelected != null)
				{
					// "Approve and Post" is used when the voucher is already approved or posted,
					// when approval is not required, or when editing; otherwise "Submit". For
					// example, an unapproved voucher at a company requiring approval, opened from
					// drafts, shows "Submit".
					if (     LastSelected.VoucherStatus == GLVoucherStatus.Approved
						  || LastSelected.VoucherStatus == GLVoucherStatus.Posted
						  || (!_isRequireApproval || LastSelected.Entity.CallingView == MainGridMenu.EditVoucher))
					{
						if (IsEntity())
						{
							_reversalEntityDataEntryTabViewModel.SaveCommandContent = "Approve and Post";
							_reversalEntityDataEntryTabViewModel.IsApproveAndPostVisible = true;
						}
						else
						{
							_reversalDataEntryTabViewModel.SaveCommandContent = "Approve and Post";
						}
					}
					else
					{
						if (IsEntity())
						{
							_reversalEntityDataEntryTabViewModel.SaveCommandContent = "Submit";
						}
						else
						{
							_reversalDataEntryTabViewModel.SaveCommandContent = "Submit";
						}
					}
				}
			}

			// Rebuilt last, because it depends on IsApproveAndRejectVisible as set by the
			// calling-view switch above.
			GetActions();
			RaisePropertyChanged(() => IsEntityAccountingCompany);

			// Currency rates are loaded only for non-entity new reversing entries that have a
			// company id. They are loaded against the preview's base currency, using the current
			// cancellation token.
			if (_parameterPassed?.AccCompPreview != null && !string.IsNullOrWhiteSpace(_parameterPassed.AccCompPreview.AccountingCompanyId) && !IsEntity() && _parameterPassed.EntryType == JournalType.CreateReversingEntry)
			{
				_accCompanyCurrencyRateHelper.setAccCompany(_parameterPassed.AccCompPreview.AccountingCompanyId);                
				await _accCompanyCurrencyRateHelper.GetAccCompanyRatesIfApplicable(_parameterPassed.AccCompPreview.BaseCurrency, GetCurrentCancellationToken());
			}

			// The base receives the built LastSelected view model, not the raw navigation
			// parameter.
			base.Refresh(LastSelected);
		}

		/// <summary>
		/// Stores its result in _authLimitsForCoy rather than returning it, so Refresh can run it
		/// in parallel with GetUsersMaxAuthLimitForJournal.
		/// </summary>
		private async Task GetEntityAuthorisationDetails(string coyId, System.Threading.CancellationToken token)
		{
			_authLimitsForCoy = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAuthorisationDetails(coyId, token);
		}

		/// <summary>
		/// Asks for the user's highest level under the journal creation workflow of the accounts
		/// module and stores it in _userMaxAuthLimit.
		/// </summary>
		private async Task GetUsersMaxAuthLimitForJournal(System.Threading.CancellationToken token)
		{
			_userMaxAuthLimit = await VMService.DataService.SSSharedAPI.GetMaxAuthLevelOfUserByWorkFlow(new GetMaxAuthLevelOfUserByWorkRequest()
			{
				Module = ModuleEnum.Accounts,
				Functionality = WorkFlowFunctionalityEnum.JournalCreation
			}, token);
		}

		public async Task GetAccountCompanyAdditionalInfo(LedgerViewModel parameter)
		{
			if (parameter != null)
			{
				// The true argument is passed straight to the view model's own loader; a null view
				// model is skipped.
				await parameter.GetAccountCompanyAdditionalInfo(true);
			}
		}

		/// <summary>
		/// Loads the company settings under a fresh token, replacing any earlier one, and passes
		/// them to the data entry tab. A cancelled or empty load returns false.
		/// </summary>
		private async Task<bool> GetIsApprovalRequired()
		{
			Contracts.Custom.Accounts.AccCompanyDetail result = null;
			AddIsBusy();
			try
			{
				ReleaseCurrentCancelationToken();
				var token = CreateCurrentCancelationToken();
				result = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanySettingsById( LastSelected.AccountingCompanyID, token);
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}

			if (result != null && LastSelected != null)
			{
				if (_reversalEntityDataEntryTabViewModel != null)
				{
					_reversalEntityDataEntryTabViewModel.AcccompanyEntity = result;
				}

				if (_reversalDataEntryTabViewModel != null)
				{
					// A missing post-fixture flag is treated as false.
					_reversalDataEntryTabViewModel.IsPFDataLoy = result.CoyPostFixtureDataLoy == null ? false : result.CoyPostFixtureDataLoy.Value;
					_reversalDataEntryTabViewModel.AcccompanyEntity = result;
				}


				// True only when all three hold: the voucher type is neither reversing nor
				// auto-reversing, the global approval feature for this company type is on, and the
				// company's CoyReqApproval is true. For example, a normal journal at a vessel
				// company with vessel approval on and CoyReqApproval true gives true. The same
				// voucher typed ReversingEntry gives false.
				return !(LastSelected.VoucherType == JournalType.ReversingEntry.GetDescription() || LastSelected.VoucherType == JournalType.CreateAutoReversingEntry.GetDescription())
						&& (LastSelected.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity ? VMService.ModuleService.GlobalSettings.IsEntityLedgerApprovalAvailable : VMService.ModuleService.GlobalSettings.IsVesselLedgerApprovalAvailable)
						&& result.CoyReqApproval != null 
						&& result.CoyReqApproval.HasValue 
						&& result.CoyReqApproval.Value;
			}

			return false;
		}

		/// <summary>
		/// Reuses the existing collection when there is one, so bindings to Actions keep their
		/// instance. Approve and Reject are added as a pair or not at all.
		/// </summary>
		private void GetActions()
		{
			if (Actions == null)
			{
				Actions = new SpecialisedObservableCollection<MenuItem>();
			}
			else
			{
				Actions.Clear();
			}

			if (IsApproveAndRejectVisible)
			{
				var approveAndReject = new SpecialisedObservableCollection<MenuItem>();
				// Consolidated view has its own key. Otherwise the key depends on whether the
				// selected company is an entity.
				if (_parameterPassed != null && _parameterPassed.IsConsolidatedGLView)
				{
					if (VMService.ModuleService.GetSecurityKey("Ledger", "78C7D0F9-DCE4-4794-9FC6-2FDD9F23D1F9").Permission)
					{
						approveAndReject.Add(new MenuItem
						{
							Command = ApproveCommand,
							Label = "Approve",
							Icon = "AuthorisedGeometry",
							DisplaySize = DisplaySize.IconAndTextAndSmallSquare
						});
						approveAndReject.Add(new MenuItem
						{
							Command = RejectCommand,
							Label = "Reject",
							Icon = "CloseGeometry",
							DisplaySize = DisplaySize.IconAndTextAndSmallSquare
						});
					}
				}
				else
				{
					if ((IsEntityAccountingCompany ? VMService.ModuleService.GetSecurityKey("Ledger", "E738B5A1-9149-40B1-A0C8-7724F344B8D2").Permission
						: VMService.ModuleService.GetSecurityKey("Ledger", "6A47664A-36E3-4150-B39E-E6502954637B").Permission))
					{
						approveAndReject.Add(new MenuItem
						{
							Command = ApproveCommand,
							Label = "Approve",
							Icon = "AuthorisedGeometry",
							DisplaySize = DisplaySize.IconAndTextAndSmallSquare
						});
						approveAndReject.Add(new MenuItem
						{
							Command = RejectCommand,
							Label = "Reject",
							Icon = "CloseGeometry",
							DisplaySize = DisplaySize.IconAndTextAndSmallSquare
						});
					}
				}

				Actions.AddRange(approveAndReject);
			}
		}

		/// <summary>
		/// Unsaved vouchers, with an empty number or "New", hide the attachments, memo and audit
		/// tabs. Saved vouchers show them. Tabs not yet created are skipped.
		/// </summary>
		private void CheckVisibility()
		{
			if (LastSelected != null && (String.IsNullOrEmpty(LastSelected.VoucherNumber) || LastSelected.VoucherNumber == "New"))
			{
				if (_attachmentsAndNotesTabViewModel != null)
					_attachmentsAndNotesTabViewModel.IsVisible = false;
				if (_memoTabViewModel != null)
					_memoTabViewModel.IsVisible = false;
				if (_auditTabViewModel != null)
					_auditTabViewModel.IsVisible = false;
			}
			else
			{
				if (_attachmentsAndNotesTabViewModel != null)
					_attachmentsAndNotesTabViewModel.IsVisible = true;
				if (_memoTabViewModel != null)
					_memoTabViewModel.IsVisible = true;
				if (_auditTabViewModel != null)
					_auditTabViewModel.IsVisible = true;
			}
		}

		/// <summary>
		/// With a navigation parameter in place, Refresh re-runs on the saved entity without
		/// initialising again. Without one, Refresh(null) leaves _parameterPassed null.
		/// </summary>
		private void RefreshAfterSave(LedgerCustomEntity savedData)
		{
			if (Parameter != null)
			{
				LedgerCustomEntity parameter = savedData;
				_needInitialise = false;
				Refresh(parameter);
			}
			else
			{
				Refresh(null);
			}
		}

		private void RaiseCommandChanges()
		{
			// Makes the bound buttons re-query CanApprove and CanReject, for example after the
			// data entry lines or amounts change.
			if (ApproveCommand != null)
			{
				ApproveCommand.RaiseCanExecuteChanged();
			}
			if (RejectCommand != null)
			{
				RejectCommand.RaiseCanExecuteChanged();
			}
		}

		private void IsBusyStatusChanged(GeneralLedgerVoucherHeaderViewModel voucher, bool isBusyStatus)
		{
			// Copies the child tab's voucher status onto the navigation parameter, read as a
			// LedgerViewModel.
			if (voucher != null)
				(Parameter as LedgerViewModel).VoucherStatus = voucher.Status;

			// true maps to AddIsBusy and false to RemoveIsBusy, so the child tabs report the start
			// and end of work in pairs.
			if (isBusyStatus == true)
				AddIsBusy();
			else
				RemoveIsBusy();
		}

		/// <summary>
		/// Passes the action to the data entry tab that matches the company type, since only that
		/// tab was created.
		/// </summary>
		private async Task Approve()
		{
			if (IsEntity())
			{
				await _reversalEntityDataEntryTabViewModel.Approve();
			}
			else
			{
				await _reversalDataEntryTabViewModel.Approve();
			}
		}

		private async Task Reject()
		{
			if (IsEntity())
			{
				await _reversalEntityDataEntryTabViewModel.Reject();
			}
			else
			{
				await _reversalDataEntryTabViewModel.Reject();
			}
		}

		/// <summary>
		/// Reject depends only on the pending-approval visibility, with no limit check.
		/// </summary>
		private bool CanReject()
		{
			return IsApproveAndRejectVisible;
		}

		private bool CanApprove()
		{
			// Non-entity companies need only visibility. Entity companies requiring approval go
			// through the limit check in IsEntityApproveValid. Other entity companies also need
			// the company to be active.
			return !IsEntity() ? IsApproveAndRejectVisible : _isRequireApproval ? IsEntityApproveValid() : IsApproveAndRejectVisible && !_isCoyInactive;
		}

		/// <summary>
		/// Sums AmountUSD over the lines that have a debit account. It then picks the required
		/// level from the highest band the sum falls in, treating a null or zero limit as unset.
		/// Example, with limits 1=1000, 2=5000, 3=20000 and 4 unset: a sum of 7000 gives level 3,
		/// 800 gives level 1, and 25000 gives level 3 because nothing above it is set. When no band
		/// matches, the result is false.
		/// </summary>
		private bool IsEntityApproveValid()
		{
			int? requiredLimit = null;
			if (_authLimitsForCoy != null
				&& _reversalEntityDataEntryTabViewModel != null
				&& _reversalEntityDataEntryTabViewModel.DataEntry != null
				&& _reversalEntityDataEntryTabViewModel.DataEntry.Summary != null)
			{
				decimal debitBalance = _reversalEntityDataEntryTabViewModel.DataEntry
					.Where(x => x.DebitAccount != null && !string.IsNullOrEmpty(x.DebitAccount.AccountId))
					.Sum(x => x.AmountUSD);

				// Level 6 needs limits 5 and 6 both set. Any sum above limit 5 qualifies, and
				// limit 6 is not used as an upper bound.
				if (_authLimitsForCoy.AceJournalLimit6 != null && _authLimitsForCoy.AceJournalLimit6.Value != 0 && _authLimitsForCoy.AceJournalLimit5 != null
					 && _authLimitsForCoy.AceJournalLimit5.Value != 0 && debitBalance > _authLimitsForCoy.AceJournalLimit5)
				{
					requiredLimit = 6;
				}
				else if (_authLimitsForCoy.AceJournalLimit5 != null
						 && _authLimitsForCoy.AceJournalLimit5.Value != 0 && _authLimitsForCoy.AceJournalLimit4 != null
						 && _authLimitsForCoy.AceJournalLimit4.Value != 0 && ((debitBalance > _authLimitsForCoy.AceJournalLimit4
						   && debitBalance <= _authLimitsForCoy.AceJournalLimit5)
						   || (debitBalance > _authLimitsForCoy.AceJournalLimit5
							   && (_authLimitsForCoy.AceJournalLimit6 == null || (_authLimitsForCoy.AceJournalLimit6 != null && _authLimitsForCoy.AceJournalLimit6.Value == 0)))))
				{
					requiredLimit = 5;
				}
				else if (_authLimitsForCoy.AceJournalLimit4 != null
						 && _authLimitsForCoy.AceJournalLimit4.Value != 0 && _authLimitsForCoy.AceJournalLimit3 != null
						 && _authLimitsForCoy.AceJournalLimit3.Value != 0 && ((debitBalance > _authLimitsForCoy.AceJournalLimit3
						   && debitBalance <= _authLimitsForCoy.AceJournalLimit4)
						   || (debitBalance > _authLimitsForCoy.AceJournalLimit4
							   && (_authLimitsForCoy.AceJournalLimit5 == null || (_authLimitsForCoy.AceJournalLimit5 != null && _authLimitsForCoy.AceJournalLimit5.Value == 0)))))
				{
					requiredLimit = 4;
				}
				else if (_authLimitsForCoy.AceJournalLimit3 != null
						 && _authLimitsForCoy.AceJournalLimit3.Value != 0 && _authLimitsForCoy.AceJournalLimit2 != null
						 && _authLimitsForCoy.AceJournalLimit2.Value != 0 && ((debitBalance > _authLimitsForCoy.AceJournalLimit2
						   && debitBalance <= _authLimitsForCoy.AceJournalLimit3)
						   || (debitBalance > _authLimitsForCoy.AceJournalLimit3
							   && (_authLimitsForCoy.AceJournalLimit4 == null || (_authLimitsForCoy.AceJournalLimit4 != null && _authLimitsForCoy.AceJournalLimit4.Value == 0)))))
				{
					requiredLimit = 3;
				}
				else if (_authLimitsForCoy.AceJournalLimit2 != null
						 && _authLimitsForCoy.AceJournalLimit2.Value != 0 && _authLimitsForCoy.AceJournalLimit1 != null
						 && _authLimitsForCoy.AceJournalLimit1.Value != 0 && ((debitBalance > _authLimitsForCoy.AceJournalLimit1
						   && debitBalance <= _authLimitsForCoy.AceJournalLimit2)
						   || (debitBalance > _authLimitsForCoy.AceJournalLimit2
							   && (_authLimitsForCoy.AceJournalLimit3 == null || (_authLimitsForCoy.AceJournalLimit3 != null && _authLimitsForCoy.AceJournalLimit3.Value == 0)))))
				{
					requiredLimit = 2;
				}
				else if (_authLimitsForCoy.AceJournalLimit1 != null
						 && _authLimitsForCoy.AceJournalLimit1.Value != 0 && (debitBalance <= _authLimitsForCoy.AceJournalLimit1
						 || (debitBalance > _authLimitsForCoy.AceJournalLimit1
							 && (_authLimitsForCoy.AceJournalLimit2 == null || (_authLimitsForCoy.AceJournalLimit2 != null && _authLimitsForCoy.AceJournalLimit2.Value == 0)))))
				{
					requiredLimit = 1;
				}
			}

			// The user's level must reach the required level, and the approve buttons must be
			// visible.
			return requiredLimit.HasValue && _userMaxAuthLimit >= requiredLimit && IsApproveAndRejectVisible;
		}

		private bool IsEntity()
		{
			// False when the company details are missing, which sends callers down the non-entity
			// path.
			return _parameterPassed.AccoutingCompanyDetails != null && _parameterPassed.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity;
		}

		public override void Cleanup()
		{
			// Drops references to the commands, selection, limits and tabs. The parameter entity,
			// the entity data entry tab and the rate helper are cleaned up themselves before base
			// cleanup runs.
			_approveCommand = null;
			_rejectCommand = null;
			LastSelected = null;
			if (_authLimitsForCoy != null)
			{
				_authLimitsForCoy = null;
			}
			_reversalDataEntryTabViewModel = null;
			_attachmentsAndNotesTabViewModel = null;
			_memoTabViewModel = null;
			_auditTabViewModel = null;
			_actions = null;

			if (_parameterPassed != null)
			{
				_parameterPassed.Cleanup();
				_parameterPassed = null;
			}
			if (_reversalEntityDataEntryTabViewModel != null)
			{
				_reversalEntityDataEntryTabViewModel.Cleanup();
				_reversalEntityDataEntryTabViewModel = null;
			}
			if (_accCompanyCurrencyRateHelper != null)
			{
				_accCompanyCurrencyRateHelper.Cleanup();
				_accCompanyCurrencyRateHelper = null;
			}

			base.Cleanup();
		}
	}
}
