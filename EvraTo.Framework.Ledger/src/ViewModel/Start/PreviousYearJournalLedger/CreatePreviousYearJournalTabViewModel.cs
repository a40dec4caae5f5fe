/*
 * Drives a detail screen for creating or reviewing a previous-year ledger journal, with entity
 * companies and vessel companies handled separately. Refresh resolves the journal either from a
 * ready entity or from a navigation dictionary that triggers a company lookup. It then builds the
 * tab set once and fills shared state: company-inactive flag, approval requirement, authorisation
 * bands and the user's maximum level. It finally hands LastSelected to the base. Approve and
 * Reject commands read that shared state and forward the work to whichever data entry tab exists.
 * The child tabs call back through delegates to report busy status, refresh after a save, re-check
 * commands and toggle tab visibility.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Ledger.ViewModel.Start.DataEntry;
using EvraTo.Framework.Ledger.ViewModel.Start.Memo;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
using EvraTo.DataServices.Shared.Enumerations;
using System.Threading;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System.Windows;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PreviousYearJournalLedger
{
	/// <summary>
	/// Detail view model whose child tabs are built from the company type of the journal passed to
	/// Refresh, so Refresh must set _parameterPassed before any tab exists.
	/// </summary>
	public class CreatePreviousYearJournalTabViewModel : DetailViewModel
	{
		#region private variables

		/// <summary>
		/// Result of GetIsApprovalRequired, recomputed on every Refresh; CanApprove uses it to
		/// decide whether entity authorisation bands apply.
		/// </summary>
		private bool _isRequireApproval;
		/// <summary>
		/// The journal currently shown; IsEntity and InitialiseItems read it, and Refresh resets it
		/// to null first.
		/// </summary>
		private LedgerCustomEntity _parameterPassed;
		/// <summary>
		/// Only one of this and _dataEntryTabViewModel is created, depending on whether the company
		/// is an entity.
		/// </summary>
		private EntityDataEntryTabViewModel _entityDataEntryTabViewModel;
		private DataEntryTabViewModel _dataEntryTabViewModel;
		private AttachmentsAndNotesTabViewModel _attachmentsAndNotesTabViewModel;
		private MemoTabViewModel _memoTabViewModel;
		private AuditTabViewModel _auditTabViewModel;
		private LedgerViewModel _lastSelected;
		private SpecialisedObservableCollection<MenuItem> _actions;
		private bool _isApproveAndRejectVisible;
		private bool _isSaveAsDraftPermission = false;
		/// <summary>
		/// Set from the company preview's IsInactive flag; blocks both approve and reject.
		/// </summary>
		private bool _isCoyInactive = false;
		/// <summary>
		/// User's highest approval level for accounting journals, compared against the band chosen
		/// in IsEntityApproveValid.
		/// </summary>
		private int _userMaxAuthLimit;
		/// <summary>
		/// Journal limit bands of the selected entity company; null until the lookup in Refresh
		/// completes.
		/// </summary>
		private AcccompanyextraInfoResponse _authLimitsForCoy;
		private RelayCommand _approveCommand;
		private RelayCommand _rejectCommand;

		#endregion


		#region public properties

		public LedgerViewModel LastSelected
		{
			get
			{
				return _lastSelected;
			}
			set
			{
				Set(ref _lastSelected, value);
			}
		}

		public bool IsEntityAccountingCompany
		{
			get
			{
				// Reads LastSelected rather than _parameterPassed, so it follows whatever view
				// model Refresh last assigned.
				return LastSelected != null && LastSelected.Entity.AccoutingCompanyDetails != null && LastSelected.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity;
			}
		}

		public SpecialisedObservableCollection<MenuItem> Actions
		{
			get
			{
				return _actions;
			}
			set
			{
				Set(() => Actions, ref _actions, value);
			}
		}

		public bool IsApproveAndRejectVisible
		{
			get
			{
				return _isApproveAndRejectVisible;
			}
			set
			{
				Set(() => IsApproveAndRejectVisible, ref _isApproveAndRejectVisible, value);
			}
		}

		public RelayCommand ApproveCommand
		{
			get
			{
				// Created lazily and reused until Cleanup nulls it; CanApprove is re-queried when
				// RaiseCommandChanges fires.
				return _approveCommand ?? (_approveCommand = new RelayCommand(async () => await Approve(), CanApprove));
			}
		}

		public RelayCommand RejectCommand
		{
			get
			{
				return _rejectCommand ?? (_rejectCommand = new RelayCommand(async () => await Reject(), CanReject));
			}
		}

		#endregion

		private bool _needInitialise = true;
		private AccCompanyCurrencyRateHelper _accCompanyCurrencyRateHelper = new AccCompanyCurrencyRateHelper();

		/// <summary>
		/// Runtime constructor; no data is loaded until Refresh is called.
		/// </summary>
		public CreatePreviousYearJournalTabViewModel(INavigationContext context) : base(context)
		{

		}

		//constructor to handle design view mode
		public CreatePreviousYearJournalTabViewModel() : base(NavigationContext.DesignContext())
		{
			// Only in the designer does this constructor load placeholder data.
			if (IsInDesignMode)
			{
				Refresh(new LedgerViewModel(new LedgerCustomEntity(), NavigationContext));

			}

		}


		#region private methods

		/// <summary>
		/// Returns null when no journal is loaded; otherwise an entity tab or a standard data entry
		/// tab, plus attachments, memo and audit tabs in that order.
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
					// The entity tab gets RaiseCommandChanges so that edits which change the
					// voucher total can re-evaluate Approve and Reject.
					_entityDataEntryTabViewModel = new EntityDataEntryTabViewModel(NavigationContext, IsBusyStatusChanged, RaiseCommandChanges, RefreshAfterSave, CheckVisibility);
					return new TabCollectionViewModel(NavigationContext, _entityDataEntryTabViewModel, _attachmentsAndNotesTabViewModel, _memoTabViewModel, _auditTabViewModel);
				}
				else
				{
					// The standard tab shares _accCompanyCurrencyRateHelper, which Refresh later
					// loads for account-set journals.
					_dataEntryTabViewModel = new DataEntryTabViewModel(NavigationContext, IsBusyStatusChanged, null, RefreshAfterSave, CheckVisibility, _accCompanyCurrencyRateHelper);
					return new TabCollectionViewModel(NavigationContext, _dataEntryTabViewModel, _attachmentsAndNotesTabViewModel, _memoTabViewModel, _auditTabViewModel);
				}

			}

			return null;
		}

		/// <summary>
		/// async void, so callers cannot await it; later steps depend on fields set by earlier
		/// awaited steps in this method.
		/// </summary>
		public async override void Refresh(object parameter)
		{
			_parameterPassed = null;

			//direct instance is return for entity and without refresh while navigating between orders and journals
			if (parameter is LedgerCustomEntity)
			{
				_parameterPassed = parameter as LedgerCustomEntity;
			}
			else
			{
				//Used to actual create
				//Used with Context Menu of Ledger List to Approve and Post
				//Refreshed from the save action
				_parameterPassed = await GetRequiredData(parameter as Dictionary<string, object>);
			}

			// Without company details nothing further runs, leaving the screen as it was.
			if (_parameterPassed != null && _parameterPassed.AccoutingCompanyDetails != null)
			{

				// RefreshAfterSave clears this flag, so refreshing with saved data keeps the
				// existing tabs instead of rebuilding them.
				if (_needInitialise)
				{
					Initialise();
				}

				// The save-as-draft permission below is read from a different security key for
				// vessel and entity companies.
				_isCoyInactive = _parameterPassed.AccCompPreview != null && _parameterPassed.AccCompPreview.IsInactive;
				//permissions
				_isSaveAsDraftPermission = _parameterPassed.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity ?
					VMService.ModuleService.GetSecurityKey("Ledger", "706D5451-F79F-41F4-8CD5-C111A60BC505").Permission : VMService.ModuleService.GetSecurityKey("Ledger", "E0F34654-80BF-433C-80BF-20F50BD2A06E").Permission;




				// A new LedgerViewModel is built on every Refresh, replacing any previous
				// selection.
				LastSelected = new LedgerViewModel(_parameterPassed, NavigationContext);
				// Null EntryType leaves VoucherType null; otherwise the enum's description text is
				// shown.
				LastSelected.VoucherType = _parameterPassed.EntryType == null ? null : _parameterPassed.EntryType.Value.GetDescription();

				#region For Entity

				// Entity companies with an id need authorisation bands and the user's limit before
				// approval rules can be evaluated.
				if (_parameterPassed.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity && !string.IsNullOrWhiteSpace(_parameterPassed.AccCompPreview.AccountingCompanyId))
				{
					// Cancels any lookup still running from an earlier Refresh before issuing a
					// new token.
					ReleaseCurrentCancelationToken();
					CancellationToken token = CreateCurrentCancelationToken();
					AddIsBusy();
					try
					{

						// Both lookups run in parallel and each writes its own field; a
						// cancellation leaves whichever field was not yet written at its old
						// value.
						await Task.WhenAll(new Task[]{
						// Get Authorisation details for selected accounting company 
						GetEntityAuthorisationDetails(_parameterPassed.AccCompPreview.AccountingCompanyId, token),
						// Get Logged user's maximum authorisation limit for Entity Approval in Journals
						GetUsersMaxAuthLimitForJournal(token)
						});


					}
					catch (OperationCanceledException)
					{

					}
					finally
					{
						RemoveIsBusy();
					}
					// Authorisation bands are passed to the entity tab only when the lookup
					// returned data.
					if (_authLimitsForCoy != null)
					{
						_entityDataEntryTabViewModel.IsEntityApproveValid(_authLimitsForCoy, _userMaxAuthLimit);
					}
					
				}

				#endregion

				// A missing entity falls back to an empty journal so bindings have an object.
				if (LastSelected.Entity == null)
				{
					LastSelected = new LedgerViewModel(new LedgerCustomEntity(), NavigationContext);
				}
				else
				{
					LastSelected.VoucherNumber = LastSelected.Entity.VoucherNo;
					bool isEntity = IsEntity();
					//At the Creation time:
					//Save And Approve Post scenarios
					if (LastSelected.Entity.CallingView == MainGridMenu.CreatePreviousYearJournalEntry)
					{
						IsApproveAndRejectVisible = false;

						if (isEntity)
							_entityDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission ? false : false;
						else
						{
							_dataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission ? false : false;
							_dataEntryTabViewModel.SaveCommandContent = "Approve and Post";
						}
					}
					else if (LastSelected.Entity.CallingView == MainGridMenu.RetrievePendingApprovalVouchers && isEntity)
					{
						IsApproveAndRejectVisible = true;
						_entityDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission ? false : false;
					}
					else if (LastSelected.Entity.CallingView == MainGridMenu.RejectedVoucher && isEntity)
					{
						IsApproveAndRejectVisible = false;

						_entityDataEntryTabViewModel.IsSaveAsDraftVisible = _isSaveAsDraftPermission ? false : false;
					}

					//To get Entity Specific Settings
					_isRequireApproval = await GetIsApprovalRequired();

					if (isEntity)
					{
						// Entity vouchers that are rejected or draft, or edited when approval is
						// required, offer "Approve and Post"; all others offer "Submit".
						if ((LastSelected != null && (LastSelected.VoucherStatus == GLVoucherStatus.Rejected || LastSelected.VoucherStatus == GLVoucherStatus.Draft)) || (_isRequireApproval && LastSelected.Entity.CallingView == MainGridMenu.EditVoucher))
						{
							_entityDataEntryTabViewModel.SaveCommandContent = "Approve and Post";
							_entityDataEntryTabViewModel.IsApproveAndPostVisible = true;

						}
						else
							_entityDataEntryTabViewModel.SaveCommandContent = "Submit";
					}
				}



				// Runs after IsApproveAndRejectVisible is final, because the action menu is built
				// from it.
				GetActions();

				//Retrieve Account Set Group if available
				if (_parameterPassed.AccCompPreview != null && !String.IsNullOrWhiteSpace(_parameterPassed.AccCompPreview.AccountingCompanyId) && !IsEntity() && _parameterPassed.EntryType == JournalType.AccountSet)
				{
					// Only vessel companies posting account-set journals load company currency
					// rates for the shared helper.
					_accCompanyCurrencyRateHelper.setAccCompany(_parameterPassed.AccCompPreview.AccountingCompanyId);
					await _accCompanyCurrencyRateHelper.GetAccCompanyRatesIfApplicable(_parameterPassed.AccCompPreview.BaseCurrency, GetCurrentCancellationToken());
				}

				// Passed to the base last, after every field and tab flag above has been set.
				base.Refresh(LastSelected);


			}
		}

		/// <summary>
		/// All settings should be there already
		/// </summary>
		/// <returns></returns>
		private async Task<bool> GetIsApprovalRequired()
		{
			// Returns true only when the global approval setting for the company type is on and
			// the company itself requires approval; a failed or cancelled lookup yields false.
			EvraTo.Contracts.Custom.Accounts.AccCompanyDetail acc = null;

			AddIsBusy();
			try
			{
				// Replaces the shared cancellation token, which also cancels any Refresh lookup
				// still using the old one.
				ReleaseCurrentCancelationToken();
				var token = CreateCurrentCancelationToken();
				acc = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanySettingsById(LastSelected.AccountingCompanyID, token);
			}
			catch (OperationCanceledException)
			{

			}
			finally
			{
				RemoveIsBusy();
			}

			if (acc != null && LastSelected != null)
			{
				// Each data entry tab receives the fetched settings; the standard tab also gets
				// the post-fixture flag, with null read as false.
				if (_entityDataEntryTabViewModel != null)
				{
					_entityDataEntryTabViewModel.AcccompanyEntity = acc;
				}

				if (_dataEntryTabViewModel != null)
				{
					_dataEntryTabViewModel.IsPFDataLoy = acc.CoyPostFixtureDataLoy == null ? false : acc.CoyPostFixtureDataLoy.Value;
					_dataEntryTabViewModel.AcccompanyEntity = acc;
					
				}

				// Vessel companies check the vessel ledger approval setting, entities the entity
				// one; a null CoyReqApproval counts as not required.
				return (LastSelected.Entity.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity ? VMService.ModuleService.GlobalSettings.IsVesselLedgerApprovalAvailable : VMService.ModuleService.GlobalSettings.IsEntityLedgerApprovalAvailable)
					&& (acc.CoyReqApproval != null && acc.CoyReqApproval.Value);
			}

			return false;
		}

		/// <summary>
		/// Builds a journal from navigation arguments; the accountingCompanyId key must always be
		/// present, and voucherId too unless the period-end flag is given, or the indexer throws
		/// KeyNotFoundException.
		/// </summary>
		public async Task<LedgerCustomEntity> GetRequiredData(Dictionary<string, object> dictionary)
		{
			LedgerCustomEntity ledgerDetail = new LedgerCustomEntity();

			// The period-end flag means a new account-set journal is being created rather than an
			// existing voucher opened.
			if (dictionary.ContainsKey("NavigatedFromPeriodEndProcessOverview"))
			{
				ledgerDetail.CallingView = MainGridMenu.CreatePreviousYearJournalEntry;
				ledgerDetail.EntryType = JournalType.AccountSet;
			}
			else
			{
				ledgerDetail.VoucherNo = dictionary["voucherId"].ToString();
				ledgerDetail.CallingView = MainGridMenu.SearchForVoucher;
			}


			AddIsBusy();
			// Uses a fresh token but does not release the previous one first, unlike the lookups
			// in Refresh.
			CancellationToken token = CreateCurrentCancelationToken();
			try
			{
				ledgerDetail.AccoutingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(dictionary["accountingCompanyId"].ToString(), token);
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}

			// A cancelled company lookup leaves the details and preview null. Refresh then skips
			// the rest of its work.
			if (ledgerDetail.AccoutingCompanyDetails != null)
			{
				// Entity companies get a simple preview; vessel companies also get management
				// details, status and vessel name.
				if (ledgerDetail.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
				{
					ledgerDetail.AccCompPreview = new AccountingCompanyPreview()
					{
						AccountingCompanyId = ledgerDetail.AccoutingCompanyDetails.CoyId,
						AccountingCompanyName = ledgerDetail.AccoutingCompanyDetails.CoyCmpName,
						BaseCurrency = ledgerDetail.AccoutingCompanyDetails.CoyCurr,
						ChartHeaderId = ledgerDetail.AccoutingCompanyDetails.ChhId
					};
				}
				else
				{
					// One management entry per vessel management detail on the company.
					var vesManagementList = ledgerDetail.AccoutingCompanyDetails.VesselManagementDetail.Select(x => new VesManagementDetail()
					{
						AccountingCompanyId = ledgerDetail.AccoutingCompanyDetails.CoyId,
						ManagementId = x.WelnerenId,
						ManagementTypeDescription = x.VesselManagementOfficeType.VmoDesc
					}).ToList();

					// VesselName is "Multi" when CoyMultiVessel is 1, else the first management
					// entry's vessel name.
					ledgerDetail.AccCompPreview = new AccountingCompanyPreview()
					{
						AccountingCompanyId = ledgerDetail.AccoutingCompanyDetails.CoyId,
						AccountingCompanyStatusId = ledgerDetail.AccoutingCompanyDetails.AbsId,
						AccountingCompanyStatusDescription = ledgerDetail.AccoutingCompanyDetails.AccountingCompanyStatusCode.AscDesc,
						BaseCurrency = ledgerDetail.AccoutingCompanyDetails.CoyCurr,
						ChartHeaderId = ledgerDetail.AccoutingCompanyDetails.ChhId,
						IsMultiVesselCompany = ledgerDetail.AccoutingCompanyDetails.CoyMultiVessel == 1,
						VesselManagements = vesManagementList,
						VesselName = ledgerDetail.AccoutingCompanyDetails.CoyMultiVessel == 1 ? "Multi" : ledgerDetail.AccoutingCompanyDetails.VesselManagementDetail.FirstOrDefault().WelnerenVesselName
					};
				}
			}
			return ledgerDetail;
		}

		/// <summary>
		/// Rebuilds the action menu in place so any bound view keeps the same collection instance.
		/// </summary>
		private void GetActions()
		{
			if (Actions == null)
			{
				Actions = new SpecialisedObservableCollection<MenuItem>();
			}
			else
			{
				Actions.Clear(); //from the grid cell
			}

			// Approve and Reject are added together, only when visible and when the user holds the
			// permission key for the company type.
			if (IsApproveAndRejectVisible)
			{
				SpecialisedObservableCollection<MenuItem> menu = new SpecialisedObservableCollection<MenuItem>();

				if (IsEntityAccountingCompany ? VMService.ModuleService.GetSecurityKey("Ledger", "E738B5A1-9149-40B1-A0C8-7724F344B8D2").Permission : VMService.ModuleService.GetSecurityKey("Ledger", "6A47664A-36E3-4150-B39E-E6502954637B").Permission)
				{
					menu.Add(new MenuItem()
					{
						Command = ApproveCommand,
						Label = "Approve",
						Icon = "AuthorisedGeometry",
						DisplaySize = DisplaySize.TabletAndPC,
					});

					menu.Add(new MenuItem()
					{
						Command = RejectCommand,
						Label = "Reject",
						Icon = "CloseGeometry",
						DisplaySize = DisplaySize.TabletAndPC,
					});
				}

				Actions.AddRange(menu);
			}
		}

		/// <summary>
		/// Passed to the data entry tabs; hides attachments, memo and audit for an unsaved voucher,
		/// meaning an empty number or "New", and shows them otherwise.
		/// </summary>
		private void CheckVisibility()
		{
			if (LastSelected != null && (String.IsNullOrEmpty(LastSelected.VoucherNumber) || LastSelected.VoucherNumber.Equals("New")))
			{
				if (_attachmentsAndNotesTabViewModel != null)
				{
					_attachmentsAndNotesTabViewModel.IsVisible = false;
				}
				if (_memoTabViewModel != null)
				{
					_memoTabViewModel.IsVisible = false;
				}
				if (_auditTabViewModel != null)
				{
					_auditTabViewModel.IsVisible = false;
				}

			}
			else
			{
				if (_attachmentsAndNotesTabViewModel != null)
				{
					_attachmentsAndNotesTabViewModel.IsVisible = true;
				}
				if (_memoTabViewModel != null)
				{
					_memoTabViewModel.IsVisible = true;
				}
				if (_auditTabViewModel != null)
				{
					_auditTabViewModel.IsVisible = true;
				}

			}
		}

		/// <summary>
		/// Passed to child tabs as the after-save callback; with a parent Parameter it refreshes
		/// from the saved journal directly and keeps the existing tabs.
		/// </summary>
		private void RefreshAfterSave(LedgerCustomEntity savedData)
		{
			if (Parameter != null)
			{
				//Refresh of master grid
				var item = Parameter as LedgerViewModel;
				var parameter = savedData;
				_needInitialise = false;
				Refresh(parameter);
			}
			else
			{
				// With no Parameter, Refresh receives null and so goes down the dictionary lookup
				// path.
				Refresh(null);
			}
		}

		/// <summary>
		/// Child tabs report busy changes here; each true must be matched by a false to balance
		/// AddIsBusy and RemoveIsBusy.
		/// </summary>
		private void IsBusyStatusChanged(GeneralLedgerVoucherHeaderViewModel voucher, bool isBusyStatus)
		{
			// Copies the voucher's status onto the parent LedgerViewModel so the list reflects it.
			if (voucher != null)
			{
				(Parameter as LedgerViewModel).VoucherStatus = voucher.Status;
			}

			if (isBusyStatus)
			{
				AddIsBusy();
			}
			else
			{
				RemoveIsBusy();
			}
		}

		/// <summary>
		/// Re-checks CanApprove because the command can be invoked directly, then forwards to
		/// whichever data entry tab exists.
		/// </summary>
		private async Task Approve()
		{
			if (CanApprove())
			{
				if (IsEntity())
				{
					await _entityDataEntryTabViewModel.Approve();
				}
				else
				{
					await _dataEntryTabViewModel.Approve();
				}
			}
		}

		/// <summary>
		/// For entities, rejection is skipped while the entity tab is busy; the standard tab is
		/// called without that check.
		/// </summary>
		private async Task Reject()
		{
			if (IsEntity())
			{
				if (_entityDataEntryTabViewModel != null && !_entityDataEntryTabViewModel.IsBusy)
				{
					await _entityDataEntryTabViewModel.Reject();
				}
			}
			else
			{
				await _dataEntryTabViewModel.Reject();
			}

		}

		/// <summary>
		/// Reject follows only visibility and the company-inactive flag, with no authorisation band
		/// check.
		/// </summary>
		private bool CanReject()
		{
			return IsApproveAndRejectVisible && !_isCoyInactive;
		}

		private bool CanApprove()
		{

			// An inactive company cannot approve, as it cannot reject. A vessel company uses only
			// the visibility flag here.
			if (!_isCoyInactive && IsEntity())
			{
				// When approval is required, entity approval also depends on the authorisation
				// bands. Otherwise it only needs an entity data entry tab that is not busy. A
				// vessel company, or any inactive company, falls through to the approve/reject
				// visibility flag, which an inactive company never passes.
				return _isRequireApproval ? IsEntityApproveValid() && _entityDataEntryTabViewModel != null && !_entityDataEntryTabViewModel.IsBusy : _entityDataEntryTabViewModel != null && !_entityDataEntryTabViewModel.IsBusy;
			}
			else
			{
				return IsApproveAndRejectVisible && !_isCoyInactive;
			}


		}

		/// <summary>
		/// Sums AmountUSD over lines that have a debit account, then picks the highest configured
		/// band the value falls in; null or zero limits count as unset. Example: limit1 1000,
		/// limit2 5000, rest unset. A value of 3000 gives level 2; 8000 also gives level 2, since
		/// limit3 is unset; 500 gives level 1. A user with level 2 or more may then approve, if
		/// visible and active.
		/// </summary>
		private bool IsEntityApproveValid()
		{
			int? voucherValueLevel = null;
			if (_authLimitsForCoy != null && _entityDataEntryTabViewModel != null &&
				_entityDataEntryTabViewModel.DataEntry != null && _entityDataEntryTabViewModel.DataEntry.Summary != null)
			{
				// No qualifying lines give 0, which lands in level 1 when limit1 is set.
				decimal voucherValue = _entityDataEntryTabViewModel.DataEntry.Where(x => x.DebitAccount != null && !String.IsNullOrEmpty(x.DebitAccount.AccountId)).Sum(x => x.AmountUSD);
				if (_authLimitsForCoy.AceJournalLimit6 != null && _authLimitsForCoy.AceJournalLimit6.Value != 0 && _authLimitsForCoy.AceJournalLimit5 != null && _authLimitsForCoy.AceJournalLimit5.Value != 0 && voucherValue > _authLimitsForCoy.AceJournalLimit5.Value)
				{
					voucherValueLevel = 6;
				}
				else if (_authLimitsForCoy.AceJournalLimit5 != null && _authLimitsForCoy.AceJournalLimit5.Value != 0 && _authLimitsForCoy.AceJournalLimit4 != null && _authLimitsForCoy.AceJournalLimit4.Value != 0 && ((voucherValue > _authLimitsForCoy.AceJournalLimit4.Value && voucherValue <= _authLimitsForCoy.AceJournalLimit5.Value) || (voucherValue > _authLimitsForCoy.AceJournalLimit5.Value && (_authLimitsForCoy.AceJournalLimit6 == null || (_authLimitsForCoy.AceJournalLimit6 != null && _authLimitsForCoy.AceJournalLimit6.Value == 0)))))
				{
					voucherValueLevel = 5;
				}
				else if (_authLimitsForCoy.AceJournalLimit4 != null && _authLimitsForCoy.AceJournalLimit4.Value != 0 && _authLimitsForCoy.AceJournalLimit3 != null && _authLimitsForCoy.AceJournalLimit3.Value != 0 && ((voucherValue > _authLimitsForCoy.AceJournalLimit3.Value && voucherValue <= _authLimitsForCoy.AceJournalLimit4.Value) || (voucherValue > _authLimitsForCoy.AceJournalLimit4.Value && (_authLimitsForCoy.AceJournalLimit5 == null || (_authLimitsForCoy.AceJournalLimit5 != null && _authLimitsForCoy.AceJournalLimit5.Value == 0)))))
				{
					voucherValueLevel = 4;
				}
				else if (_authLimitsForCoy.AceJournalLimit3 != null && _authLimitsForCoy.AceJournalLimit3.Value != 0 && _authLimitsForCoy.AceJournalLimit2 != null && _authLimitsForCoy.AceJournalLimit2.Value != 0 && ((voucherValue > _authLimitsForCoy.AceJournalLimit2.Value && voucherValue <= _authLimitsForCoy.AceJournalLimit3.Value) || (voucherValue > _authLimitsForCoy.AceJournalLimit3.Value && (_authLimitsForCoy.AceJournalLimit4 == null || (_authLimitsForCoy.AceJournalLimit4 != null && _authLimitsForCoy.AceJournalLimit4.Value == 0)))))
				{
					voucherValueLevel = 3;
				}
				else if (_authLimitsForCoy.AceJournalLimit2 != null && _authLimitsForCoy.AceJournalLimit2.Value != 0 && _authLimitsForCoy.AceJournalLimit1 != null && _authLimitsForCoy.AceJournalLimit1.Value != 0 && ((voucherValue > _authLimitsForCoy.AceJournalLimit1.Value && voucherValue <= _authLimitsForCoy.AceJournalLimit2.Value) || (voucherValue > _authLimitsForCoy.AceJournalLimit2.Value && (_authLimitsForCoy.AceJournalLimit3 == null || (_authLimitsForCoy.AceJournalLimit3 != null && _authLimitsForCoy.AceJournalLimit3.Value == 0)))))
				{
					voucherValueLevel = 2;
				}
				else if (_authLimitsForCoy.AceJournalLimit1 != null && _authLimitsForCoy.AceJournalLimit1.Value != 0 && (voucherValue <= _authLimitsForCoy.AceJournalLimit1.Value || (voucherValue > _authLimitsForCoy.AceJournalLimit1.Value && (_authLimitsForCoy.AceJournalLimit2 == null || (_authLimitsForCoy.AceJournalLimit2 != null && _authLimitsForCoy.AceJournalLimit2.Value == 0)))))
				{
					voucherValueLevel = 1;
				}
			}

			return voucherValueLevel != null && _userMaxAuthLimit >= voucherValueLevel && IsApproveAndRejectVisible && !_isCoyInactive;
		}

		/// <summary>
		/// Stores the result in _authLimitsForCoy for IsEntityApproveValid and the entity tab.
		/// </summary>
		private async Task GetEntityAuthorisationDetails(string coyId, CancellationToken token)
		{
			_authLimitsForCoy = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAuthorisationDetails(coyId, token);
		}

		/// <summary>
		/// Stores the user's maximum approval level for accounting journal workflows.
		/// </summary>
		private async Task GetUsersMaxAuthLimitForJournal(CancellationToken token)
		{
			_userMaxAuthLimit = await VMService.DataService.SSSharedAPI.GetMaxAuthLevelOfUserByWorkFlow(new GetMaxAuthLevelOfUserByWorkRequest() { Module = ModuleEnum.Accounting, Functionality = WorkFlowFunctionalityEnum.Accounting_Journals }, token);
		}

		/// <summary>
		/// Invoked by the entity tab so command buttons re-query CanApprove and CanReject.
		/// </summary>
		private void RaiseCommandChanges()
		{

			if (_approveCommand != null)
			{
				_approveCommand.RaiseCanExecuteChanged();
			}
			if (_rejectCommand != null)
			{
				_rejectCommand.RaiseCanExecuteChanged();
			}
		}

		/// <summary>
		/// Decides by the journal passed to Refresh, unlike IsEntityAccountingCompany, which reads
		/// LastSelected.
		/// </summary>
		private bool IsEntity()
		{
			return _parameterPassed != null && _parameterPassed.AccoutingCompanyDetails != null && _parameterPassed.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity;
		}

		#region MVVM Base Methods

		/// <summary>
		/// Method to cleanup class level objects
		/// </summary>
		public override void Cleanup()
		{
			// Nulling the commands makes their getters build new ones if the view binds again.
			_approveCommand = null;
			_rejectCommand = null;
			if (_authLimitsForCoy != null)
			{
				_authLimitsForCoy = null;
			}
			if (_dataEntryTabViewModel != null)
			{
				_dataEntryTabViewModel.Cleanup();
				_dataEntryTabViewModel = null;
			}
			if (_attachmentsAndNotesTabViewModel != null)
			{
				_attachmentsAndNotesTabViewModel.Cleanup();
				_attachmentsAndNotesTabViewModel = null;
			}
			if (_memoTabViewModel != null)
			{
				_memoTabViewModel.Cleanup();
				_memoTabViewModel = null;
			}
			if (_auditTabViewModel != null)
			{
				_auditTabViewModel.Cleanup();
				_auditTabViewModel = null;
			}
			if (_lastSelected != null)
			{
				_lastSelected.Cleanup();
				_lastSelected = null;
			}

			if (_parameterPassed != null)
			{
				_parameterPassed.Cleanup();
				_parameterPassed = null;
			}

			if (_entityDataEntryTabViewModel != null)
			{
				_entityDataEntryTabViewModel.Cleanup();
				_entityDataEntryTabViewModel = null;
			}
			// The currency helper is cleaned up and nulled here and is not recreated by this
			// class.
			if (_accCompanyCurrencyRateHelper != null)
			{
				_accCompanyCurrencyRateHelper.Cleanup();
				_accCompanyCurrencyRateHelper = null;
			}
			_actions = null;


			base.Cleanup();
		}

		#endregion


		#endregion
	}
}
