/*
 * Holds one consolidated ledger company as an item in a scrolling list and builds the toolbar
 * menus shown for it. Each menu collection is created lazily the first time its property is read,
 * from a builder that adds one item per security key the user holds, and the result is kept in a
 * backing field. Menu commands open ledger or invoicing dialogs through
 * VMService.ModuleNavigationService, and most of their CanExecute predicates read
 * NavigationContext and IsActionsAllowed, so the IsActionsAllowed setter asks the voucher menu
 * items to re-query. Voucher counts set from outside are pushed into already-built menu items by
 * UpdateCount. The two template downloads build an xlsx workbook with a header row and per-column
 * validation, save it through a file dialog and open it; Cleanup empties every built menu
 * collection before the base cleanup.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Data
{
	#region Namespaces

	using System;
	using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Forms;
    using Common;
	using Common.Model;
	using Common.Model.Finance;
	using Common.Services;
	using Common.ViewModel;
	using Common.ViewModel.Menu;
	using DataServices.Shared.Constants.Common;
	using DataServices.Shared.Enumerations;
	using DataServices.Shared.Enumerations.Accounts;
	using GalaSoft.MvvmLight.Command;
	using CommonServiceLocator;
	using Model;
	using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
	using Telerik.Windows.Documents.Spreadsheet.Model;
	using Telerik.Windows.Documents.Spreadsheet.Model.DataValidation;
	using EvraTo.Contracts.Custom.Accounts;
	using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
	using EvraTo.Framework.Resource.Helpers;
	using MenuItem = Common.ViewModel.Menu.MenuItem;
	using AccCompanyHierarchyResponse = EvraTo.Framework.Common.Model.Finance.AccCompanyHierarchyResponse;
	using KPI = EvraTo.Framework.Common.Model.KPI;
	#endregion Namespaces

	/// <summary>
	/// LedgerConsolidatedViewModel Class.
	/// </summary>
	public class LedgerConsolidatedViewModel : BaseScrollItem<LedgerCustomEntity>
	{
		#region Fields
		/// <summary>
		/// Built on the first read of VoucherActions and stays null until then, which is why
		/// Cleanup checks it before use.
		/// </summary>
		private SpecialisedObservableCollection<MenuItem> _voucherActions;
		/// <summary>
		/// Holds the approval, rejected and prepayment items; UpdateCount searches this collection
		/// for every count except drafts.
		/// </summary>
		private SpecialisedObservableCollection<MenuItem> _manageVoucher;
		/// <summary>
		/// Holds the draft vouchers item; UpdateCount searches here only for RetrieveDraftVouchers.
		/// </summary>
		private SpecialisedObservableCollection<MenuItem> _viewsActions;
		/// <summary>
		/// Read by every Can* predicate that gates the voucher, import and previous-year commands.
		/// </summary>
		private bool _isActionsAllowed;
		private SpecialisedObservableCollection<MenuItem> _addActions;
		/// <summary>
		/// Count shown on the awaiting-approval item; its setter mirrors changes into the built
		/// menu.
		/// </summary>
		private int _awaitingApprovalCount;
		private int _rejectedVoucherCount;
		private int _draftVoucherCount;
		/// <summary>
		/// Company hierarchy list; the only collection here that is not a menu, but Cleanup still
		/// clears it.
		/// </summary>
		private SpecialisedObservableCollection<AccCompanyHierarchyResponse> _parentChildCoyList;
		private bool _isChildCoy;
		/// <summary>
		/// Cache written by the VesselId getter; it keeps its last value whenever the preview or
		/// its vessel list is null.
		/// </summary>
		private string _vesselID;
        private SpecialisedObservableCollection<MenuItem> _importActions;
		public List<VesselVoucherDetailLine> ExcelRequest;
        private SpecialisedObservableCollection<MenuItem> _previousYearActions;
		private SpecialisedObservableCollection<MenuItem> _invoiceActions;
		/// <summary>
		/// Count shown on the prepayments item in the manage-voucher menu.
		/// </summary>
		private int _prepaymentsCount;
		#endregion Fields

		#region Properties
		/// <summary>
		/// Gets VoucherActions.
		/// </summary>
		public SpecialisedObservableCollection<MenuItem> VoucherActions => _voucherActions ?? (_voucherActions = new SpecialisedObservableCollection<MenuItem>(GetVoucherActions()));

		/// <summary>
		/// Declare ManageVoucher
		/// </summary>
		public SpecialisedObservableCollection<MenuItem> ManageVoucher => _manageVoucher ?? (_manageVoucher = new SpecialisedObservableCollection<MenuItem>(GetManageVoucher()));

		/// <summary>
		/// Declare ViewActions
		/// </summary>
		public SpecialisedObservableCollection<MenuItem> ViewActions => _viewsActions ?? (_viewsActions = new SpecialisedObservableCollection<MenuItem>(GetViewActions()));

		/// <summary>
		/// Gets a value indicating whether IsActionsAllowed.
		/// </summary>
		public bool IsActionsAllowed
		{
			// Plain read of the flag; the setter below also refreshes the voucher menu.
			get => _isActionsAllowed;
			set
			{
				// Set stores the value and raises change; VoucherActions is then re-raised and
				// each of its items re-queries CanExecute, so buttons enable or disable at once.
				// Reading VoucherActions here builds that menu if it does not yet exist.
				Set(() => IsActionsAllowed, ref _isActionsAllowed, value);
				RaisePropertyChanged(() => VoucherActions);
				VoucherActions.ToList().ForEach(item => item.RaiseCommandChanges());
			}
		}

		/// <summary>
		/// Declare AddActions For Add Vouchers.
		/// </summary>
		public SpecialisedObservableCollection<MenuItem> AddActions => _addActions ?? (_addActions = new SpecialisedObservableCollection<MenuItem>(GetAddActions()));

		/// <summary>
		/// Gets Or Sets the value for the Awaiting Approval Voucher Count
		/// </summary>
		public int AwaitingApprovalCount
		{
			// Reads the stored count; the setter only touches the menu when the value really
			// changes.
			get => _awaitingApprovalCount;
			set
			{
				// Set returns true only when the value differs, so assigning 5 twice updates the
				// menu item once.
				if (Set(() => AwaitingApprovalCount, ref _awaitingApprovalCount, value))
				{
					// Copies the new count onto the item labelled with the pending-approval
					// description inside _manageVoucher.
					UpdateCount(Enumerations.MainGridMenu.RetrievePendingApprovalVouchers, _awaitingApprovalCount);
				}
			}
		}

		/// <summary>
		/// Gets Or Sets the value for the Rejected Voucher Count
		/// </summary>
		public int RejectedVoucherCount
		{
			get => _rejectedVoucherCount;
			set
			{
				// Only a changed value reaches UpdateCount; an equal value leaves the menu
				// untouched.
				if (Set(() => RejectedVoucherCount, ref _rejectedVoucherCount, value))
				{
					// Routed to _manageVoucher, because UpdateCount sends every status other than
					// drafts there.
					UpdateCount(Enumerations.MainGridMenu.RejectedVoucher, _rejectedVoucherCount);
				}
			}
		}

		/// <summary>
		/// Gets Or Sets the value for the Draft Voucher
		/// </summary>
		public int DraftVoucherCount
		{
			get => _draftVoucherCount;
			set
			{
				// Same change-only rule as the other counts.
				if (Set(() => DraftVoucherCount, ref _draftVoucherCount, value))
				{
					// Draft is the one status UpdateCount routes to _viewsActions instead of
					// _manageVoucher.
					UpdateCount(Enumerations.MainGridMenu.RetrieveDraftVouchers, _draftVoucherCount);
				}
			}
		}

		/// <summary>
		/// Gets Or Sets the value for Parent Child Coy List
		/// </summary>
		public SpecialisedObservableCollection<AccCompanyHierarchyResponse> ParentChildCoyList
		{
			get
			{
				return _parentChildCoyList;
			}

			set
			{
				// Set raises the change only when a different collection is assigned.
				Set(() => ParentChildCoyList, ref _parentChildCoyList, value);
			}
		}

		/// <summary>
		/// Gets Or Sets the value for Is Child Coy
		/// </summary>
		public bool IsChildCoy
		{
			get
			{
				return _isChildCoy;
			}

			set
			{
				// Set raises the change only when the flag actually changes.
				Set(() => IsChildCoy, ref _isChildCoy, value);
			}
		}

		/// <summary>
		/// Gets Background color for AccCompanyPreview Status
		/// </summary>
		public KPI FillBrushForStatus
		{
			get
			{
				// Compares the Status text with each enum description; for example "Active" maps
				// to Green, and an empty Status with no preview falls through to White.
				if (Status == AccountingCompanyStatus.Active.GetDescription())
				{
					return KPI.Green;
				}
				else if (Status == AccountingCompanyStatus.Inactive.GetDescription())
				{
					return KPI.Red;
				}
				else if (Status == AccountingCompanyStatus.InReview.GetDescription())
				{
					return KPI.Orange;
				}
				else
				{
					return KPI.White;
				}
			}
		}

		/// <summary>
		/// Gets Status for AccCompanyPreview.
		/// </summary>
		public string Status
		{
			get
			{
				// Both Entity and its preview must exist; otherwise callers get an empty string
				// rather than null.
				if (Entity != null && Entity.AccCompPreview != null)
				{
					return Entity.AccCompPreview.AccountingCompanyStatusDescription;
				}
				else
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Gets Status for AccCompanyPreview.
		/// </summary>
		public string StatusId
		{
			get
			{
				if (Entity != null && Entity.AccCompPreview != null && !string.IsNullOrEmpty(Entity.AccCompPreview.AccountingCompanyStatusId))
				{
					// Converts the stored id to a member name with EnumsHelper, parses that name
					// into AccountingCompanyDisplayStatus and returns the member's description; a
					// null or empty id returns an empty string instead.
					return (((AccountingCompanyDisplayStatus)Enum.Parse(typeof(AccountingCompanyDisplayStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(AccountingCompanyDisplayStatus), Entity.AccCompPreview.AccountingCompanyStatusId))).GetDescription());
				}
				else
				{
					return string.Empty;
				}
			}
		}

		/// <summary>
		/// Gets VesselId for AccCompanyPreview.
		/// </summary>
		public string VesselId
		{
			get
			{
				if (Entity != null && Entity.AccCompPreview != null && Entity.AccCompPreview.VesselManagements != null)
				{
					// A multi-vessel company has no single vessel, so the cache is reset to null.
					if (Entity.AccCompPreview.IsMultiVesselCompany)
					{
						_vesselID = null;
					}
					else
					{
						// A single-vessel company takes the id of the first vessel management
						// entry.
						_vesselID = Entity.AccCompPreview.VesselManagements.FirstOrDefault().VesselId;
					}
				}

				return _vesselID;
			}
		}

        /// <summary>
		/// Gets VouchersView Excel Import Actions.
		/// </summary>
		public SpecialisedObservableCollection<MenuItem> ImportActions
        {
            get
            {
                // Built once from GetImportActions on first read and reused afterwards.
                return _importActions ?? (_importActions = new SpecialisedObservableCollection<MenuItem>(GetImportActions()));
            }
        }

        /// <summary>
        /// Gets Previous Year Options
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> PreviousYearActions => _previousYearActions ?? (_previousYearActions = new SpecialisedObservableCollection<MenuItem>(GetPreviousYearActions()));

	
		/// <summary>
		/// Gets Saporate Menu item for Invoice
		/// </summary>
		public SpecialisedObservableCollection<MenuItem> InvoiceActions => _invoiceActions ?? (_invoiceActions = new SpecialisedObservableCollection<MenuItem>(GetInvoiceActions()));
		
		public int PrepaymentsCount
		{
			get => _prepaymentsCount;
			set
			{
				if (Set(() => PrepaymentsCount, ref _prepaymentsCount, value))
				{
					// Pushes a changed count to the prepayments item in _manageVoucher.
					UpdateCount(Enumerations.MainGridMenu.Prepayments, _prepaymentsCount);
				}
			}
		}
        #endregion Properties
        #region Methods
        /// <summary>
        /// Initializes a new instance of the <see cref="LedgerConsolidatedViewModel"/> class.
        /// </summary>
        /// <param name="entity">Viewmodel Entity</param>
        /// <param name="context">Context of the control.</param>
        public LedgerConsolidatedViewModel(LedgerCustomEntity entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Get view actions.
        /// </summary>
        /// <returns>VouchersView Menu items.</returns>
        private IEnumerable<MenuItem> GetVoucherActions()
        {
            // Items appear in the order the permission checks run: undo, edit, copy, search.
            var actions = new List<MenuItem>();

            // Each item is added only when the Ledger security key lookup reports Permission true.
            if (VMService.ModuleService.GetSecurityKey("Ledger", "7819BFFE-A055-4683-B15B-F62BB06A21BC").Permission)
            {
                // Undo Voucher action.
                actions.Add(new MenuItem
                {
                    Command = new RelayCommand(UndoVoucher, CanUndoVoucher),
                    Label = Enumerations.MainGridMenu.UndoJournalEntry.GetDescription(),
                    DisplaySize = DisplaySize.Medium,
                    Icon = "UndoJournalEntryGeometry"
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Ledger", "8A33455C-2270-4BCB-882A-3249771584B9").Permission)
            {
                // Edit Voucher action.
                actions.Add(new MenuItem
                {
                    Command = new RelayCommand(EditVoucher, CanEditVoucher),
                    Label = Enumerations.MainGridMenu.EditVoucher.GetDescription(),
                    DisplaySize = DisplaySize.Medium,
                    Icon = "EditGeometry"
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Ledger", "3B632E9F-0E74-4C57-A677-7A606054483F").Permission)
            {
                // Copy Voucher action.
                actions.Add(new MenuItem
                {
                    Command = new RelayCommand(CopyVoucher, CanCopyVoucher),
                    Label = Enumerations.MainGridMenu.CopyVoucher.GetDescription(),
                    DisplaySize = DisplaySize.Medium,
                    Icon = "CopyGeometry"
                });
            }

			// Search differs from the others because its command needs a non-blank company id
			// rather than opening the shared voucher dialog.
			if (VMService.ModuleService.GetSecurityKey("Ledger", "399CE629-EE48-4697-9645-3C2F49241DC4").Permission)

			{
				// Search Voucher component action.
				actions.Add(new MenuItem
					{
						Command = new RelayCommand(SearchVoucherTransactionDetails, CanSearchVoucherTransactionDetails),
						Label = Enumerations.MainGridMenu.SearchForVoucher.GetDescription(),
						DisplaySize = DisplaySize.Medium,
						Icon = "SearchGeometry"
					});
			}

			// May be empty when the user holds none of the four keys.
			return actions;
		}

		/// <summary>
		/// Get manage voucher.
		/// </summary>
		/// <returns>VouchersView Menu items.</returns>
		private IEnumerable<MenuItem> GetManageVoucher() 
		{
			var actions = new List<MenuItem>();
			// Approval and rejected items exist only when the global vessel-ledger approval
			// setting is on; the prepayments item below is independent of it.
			if (VMService.ModuleService.GlobalSettings.IsVesselLedgerApprovalAvailable)
			{
				actions = new List<MenuItem>();
				// Count is a snapshot taken at build time; later changes arrive through
				// UpdateCount, which finds this item by its label.
				if (VMService.ModuleService.GetSecurityKey("Ledger", "76D30795-A635-4B9B-A8E4-AA9582DBB7F8").Permission)
				{
					// Pending approval vouchers action.
					actions.Add(new MenuItem
					{
						Command = new RelayCommand(LoadPendingApprovalVouchers, CanLoadPendingApprovalVouchers),
						Label = Enumerations.MainGridMenu.RetrievePendingApprovalVouchers.GetDescription(),
						DisplaySize = DisplaySize.Medium,
						Icon = "AuthorisationPendingGeometry",
						ShowCount = true,
						Count = AwaitingApprovalCount
					});
				}

				if (VMService.ModuleService.GetSecurityKey("Ledger", "8DB458C6-B01B-44E3-891A-755F2F5EA798").Permission)
				{
					// Rejected vouchers item, also carrying its count so the badge can show it.
					actions.Add(new MenuItem
					{
						Command = new RelayCommand(RejectedVoucher, CanRejectVoucher),
						Label = Enumerations.MainGridMenu.RejectedVoucher.GetDescription(),
						DisplaySize = DisplaySize.Medium,
						Icon = "CloseGeometry",
						ShowCount = true,
						Count = RejectedVoucherCount
					});
				}
			}

			// Prepayments is checked after the approval block, so it is always last when present.
			if (VMService.ModuleService.GetSecurityKey("Ledger", "D31A45D9-AA3A-4A6D-86D2-8C39CCC48438").Permission)

			{
				// Like the approval items, this one starts with the current count and is kept
				// current by PrepaymentsCount.
				actions.Add(new MenuItem
				{
					Command = new RelayCommand(NavigatePrepaymentView, CanNavigatePrepaymentView),
					Label = Enumerations.MainGridMenu.Prepayments.GetDescription(),
					DisplaySize = DisplaySize.Medium,
					Icon = "CreateAdvanceGeometry",
					Count = PrepaymentsCount,
					ShowCount = true,
				});
			}

			// Empty when approval is off and the prepayments key is denied.
			return actions;
		}
		/// <summary>
		/// Passes the company id under the key "CoyId" to the consolidated prepayments dialog.
		/// </summary>
		private void NavigatePrepaymentView()
		{
			var response = new Dictionary<string, object>();
			response.Add("CoyId", Entity.AccoutingCompanyDetails.CoyId);
			VMService.ModuleNavigationService.Ledger.PrepamentsConsolidatedDialogView(NavigationContext, response);

		}
		/// <summary>
		/// Always true, so this command does not follow IsActionsAllowed.
		/// </summary>
		private bool CanNavigatePrepaymentView()
		{
			return true;
		}

		/// <summary>
		/// Get all action.
		/// </summary>
		/// <returns>VouchersView Menu items.</returns>
		private IEnumerable<MenuItem> GetViewActions()
        {
            // Builds the list that ViewActions wraps; it holds at most one item.
            var actions = new List<MenuItem>();

            // Either of the two security keys is enough to show the draft vouchers item.
            if (VMService.ModuleService.GetSecurityKey("Ledger", "7B45D5A8-919D-45C4-AD08-867222E81320").Permission 
				|| VMService.ModuleService.GetSecurityKey("Ledger", "76DA4AF0-C33D-4075-B1B5-308214BFD26D").Permission)
            {
                // Get Draft Voucher action.
                actions.Add(new MenuItem
                {
                    Command = new RelayCommand(LoadDraftVouchers, CanLoadDraftVouchers),
                    Label = Enumerations.MainGridMenu.RetrieveDraftVouchers.GetDescription(),
                    DisplaySize = DisplaySize.Medium,
                    Icon = "DraftVouchersGeometry",
                    Count = DraftVoucherCount,
                    ShowCount = true
                });
            }

            // Empty when the user holds neither key, so no draft item is shown.
            return actions;
        }

        /// <summary>
        /// Get Add voucher action.
        /// </summary>
        /// <returns>VouchersView Menu items.</returns>
        private IEnumerable<MenuItem> GetAddActions()
        {
            // The returned collection holds at most one entry: a dropdown wrapping every permitted
            // create action.
            var addactions = new SpecialisedObservableCollection<MenuItem>(NavigationContext);
            var actions = new List<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("Ledger", "F2132B16-F0BA-4BE4-BD84-39F208BE67B0").Permission)
            {
                // Create journal entry action.
                actions.Add(new MenuItem
                {
                    Command = new RelayCommand(CreateNewLedger),
                    Label = Enumerations.MainGridMenu.CreateJournalEntry.GetDescription(),
                    DisplaySize = DisplaySize.Large,
                    Icon = "CreateJournalGeometry"
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Ledger", "A5CFBBDE-E15B-48D0-8120-41ECC0FA97E3").Permission)
            {
                // Create reversing entry action.
                actions.Add(new MenuItem
                {
                    Command = new RelayCommand(CreateNewReverseLedger),
                    Label = Enumerations.MainGridMenu.CreateReversingEntry.GetDescription(),
                    DisplaySize = DisplaySize.Large,
                    Icon = "ReversalJournalGeometry"
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Ledger", "71C7D412-3D6E-4D97-BFEA-810D6B282478").Permission)
            {
                // Create inter vessel journal action.
                actions.Add(new MenuItem
                {
                    Command = new RelayCommand(CreateNewInterVesselLedger),
					Label = Enumerations.MainGridMenu.CreateInterVesselJournal.GetDescription(),
                    DisplaySize = DisplaySize.Large
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Ledger", "BD549579-DF69-44CB-8477-BF7465956C3B").Permission)
            {
                // Create interco voucher action.
                actions.Add(new MenuItem
                {
                    Command = new RelayCommand(CreateInterCompanyLedger),
                    Label = Enumerations.MainGridMenu.IntercoVoucher.GetDescription(),
                    DisplaySize = DisplaySize.Large
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Ledger", "0B70B68D-D069-4EC7-913B-65DF1CF80CDA").Permission)
            {
                // Create interco reversing voucher action.
                actions.Add(new MenuItem
                {
                    Command = new RelayCommand(CreateIntercoReversalLedger),
                    Label = Enumerations.MainGridMenu.IntVoucherReversing.GetDescription(),
                    DisplaySize = DisplaySize.Large
                });
            }

            if (actions.Any())
            {
				// The dropdown is added only when at least one child exists, so a user with no
				// create keys gets an empty collection and no Add button.
				addactions.Add(new MenuItemDropDownButton("Add", "PlusGeometry", actions.ToArray()) { DisplaySize = DisplaySize.Medium });
            }

            // Returns the wrapping collection, not the child list.
            return addactions;
        }

		/// <summary>
		/// Get all previous year action.
		/// </summary>
		/// <returns>VouchersView Menu items.</returns>
		private IEnumerable<MenuItem> GetPreviousYearActions()
		{
			// Same wrapping pattern as GetAddActions, under a "Previous Year" dropdown.
			var prevyearactions = new SpecialisedObservableCollection<MenuItem>(NavigationContext);
			var actions = new List<MenuItem>();

			if (VMService.ModuleService.GetSecurityKey("Ledger", "44280A12-C5EE-4B26-AD1B-FD51F67A43FB").Permission)
			{
				// Unlike the Add dropdown, these children carry predicates that also block
				// inactive companies.
				actions.Add(new MenuItem
				{
					Command = new RelayCommand(CreateNewPreviousYearJournalLedger, CanCreateNewPreviousYearJournalLedger),
					Label = Enumerations.MainGridMenu.CreatePreviousYearJournalEntry.GetDescription(),
					DisplaySize = DisplaySize.Large,
					Icon = "CreateJournalGeometry"
				});
			}

			if (VMService.ModuleService.GetSecurityKey("Ledger", "82DF97E6-FFEC-4CE4-AA72-16A797360B74").Permission)
			{
				
				actions.Add(new MenuItem
				{
					Command = new RelayCommand(CreateNewPreviousYearReversalLedger, CanCreateNewPreviousYearReversalLedger),
					Label = Enumerations.MainGridMenu.CreatePreviousYearReversalEntry.GetDescription(),
					DisplaySize = DisplaySize.Large,
					Icon = "ReversalJournalGeometry",
				});
			}


           

			if (actions.Any())
			{
				// Added only when at least one previous-year key is held.
				prevyearactions.Add(new MenuItemDropDownButton("Previous Year", "PlusGeometry", actions.ToArray()) { DisplaySize = DisplaySize.Medium });
			}

			return prevyearactions;
		}
		
		/// <summary>
        /// Determines whether [is vouchers view can edit voucher].
        /// </summary>
        /// <returns>returns true if an voucherlisting can be edited.</returns>
        private bool CanEditVoucher()
        {
            // Same guard shared by the voucher menu commands; re-queried when IsActionsAllowed
            // changes.
            return NavigationContext != null && IsActionsAllowed;
        }

        /// <summary>
        /// Edit Voucher.
        /// </summary>
        private void EditVoucher()
        {
            // The same consolidated dialog is opened by the undo, edit, copy, draft, rejected and
            // awaiting-approval actions, which differ only in the final text argument.
            if (Entity != null && Entity.AccoutingCompanyDetails != null)
            {
                VMService.ModuleNavigationService.Ledger.ConsolidatedVoucherActionsDialogView(NavigationContext, Entity.AccoutingCompanyDetails, Entity.AccCompPreview, "Edit Voucher");
            }
        }

        /// <summary>
        /// Determines whether [is vouchers view can Load Pending Approval Vouchers].
        /// </summary>
        /// <returns>returns true if pending approval vouchers can be loaded.</returns>
        private bool CanLoadPendingApprovalVouchers()
        {
            // Re-evaluated only when a CanExecute refresh is raised for this item.
            return NavigationContext != null && IsActionsAllowed;
        }

        /// <summary>
        /// Load Vouchers for pending approval view.
        /// </summary>
        private void LoadPendingApprovalVouchers()
        {
            // Silently does nothing when the company details are missing.
            if (Entity != null && Entity.AccoutingCompanyDetails != null)
            {
                VMService.ModuleNavigationService.Ledger.ConsolidatedVoucherActionsDialogView(NavigationContext, Entity.AccoutingCompanyDetails, Entity.AccCompPreview, "Awaiting Approval Vouchers");
            }
        }

        /// <summary>
        /// Determines whether [is Rejected Voucher can be loaded].
        /// </summary>
        /// <returns>returns true if an Rejected Voucher can be loaded.</returns>
        private bool CanRejectVoucher()
        {
            return NavigationContext != null && IsActionsAllowed;
        }

        /// <summary>
        /// Load Rejected Vouchers
        /// </summary>
        private void RejectedVoucher()
        {
            if (Entity != null && Entity.AccoutingCompanyDetails != null)
            {
                VMService.ModuleNavigationService.Ledger.ConsolidatedVoucherActionsDialogView(NavigationContext, Entity.AccoutingCompanyDetails, Entity.AccCompPreview, "Rejected Vouchers");
            }
        }

        /// <summary>
        /// Determines whether [is draft Voucher loaded].
        /// </summary>
        /// <returns>returns true if Draft Voucher can be loaded.</returns>
        private bool CanLoadDraftVouchers()
        {
            // Same guard as the other voucher-list commands.
            return NavigationContext != null && IsActionsAllowed;
        }

        /// <summary>
        /// Load Draft Vouchers view.
        /// </summary>
        private void LoadDraftVouchers()
        {
            if (Entity != null && Entity.AccoutingCompanyDetails != null)
            {
                VMService.ModuleNavigationService.Ledger.ConsolidatedVoucherActionsDialogView(NavigationContext, Entity.AccoutingCompanyDetails, Entity.AccCompPreview, "Draft Vouchers");
            }
        }

        /// <summary>
        /// Determines whether [is vouchers view can Copy voucher].
        /// </summary>
        /// <returns>returns true if an voucher can be copied.</returns>
        private bool CanCopyVoucher()
        {
            return NavigationContext != null && IsActionsAllowed;
        }

        /// <summary>
        /// Copy Voucher containing source action.
        /// </summary>
        private void CopyVoucher()
        {
			if (Entity != null && Entity.AccoutingCompanyDetails != null)
			{
				VMService.ModuleNavigationService.Ledger.ConsolidatedVoucherActionsDialogView(NavigationContext, Entity.AccoutingCompanyDetails, Entity.AccCompPreview, "Copy Voucher");
			}
		}
		

        /// <summary>
        /// Determines whether [is vouchers view Search Voucher Transaction Details].
        /// </summary>
        /// <returns> returns true if voucher search view is seen.</returns>
        private bool CanSearchVoucherTransactionDetails()
        {
            return NavigationContext != null && IsActionsAllowed;
        }

        /// <summary>
        /// Search Voucher containing source action.
        /// </summary>
        private void SearchVoucherTransactionDetails()
        {
            // Needs a non-blank company id because only that id is passed to the search view.
            if (Entity != null && Entity.AccoutingCompanyDetails != null && !string.IsNullOrWhiteSpace(Entity.AccoutingCompanyDetails.CoyId))
            {
                VMService.ModuleNavigationService.Ledger.SearchVoucherConsoTransactionDetail(Entity.AccoutingCompanyDetails.CoyId);
            }
        }

        /// <summary>
        /// Determines whether [is Undo Voucher allowed].
        /// </summary>
        /// <returns>returns true if a voucher can be undone.</returns>
        private bool CanUndoVoucher()
        {
			// Same guard as the other voucher commands.
			return NavigationContext != null && IsActionsAllowed;
		}

        /// <summary>
        /// Undo Voucher containing draft source action.
        /// </summary>
        private void UndoVoucher()
        {
            if (Entity != null && Entity.AccoutingCompanyDetails != null)
            {
                VMService.ModuleNavigationService.Ledger.ConsolidatedVoucherActionsDialogView(NavigationContext, Entity.AccoutingCompanyDetails, Entity.AccCompPreview, "Undo Voucher");
            }
        }

        /// <summary>
        /// Each create method sets EntryType and CallingView on the shared Entity before opening
        /// the company listing, and passes that Entity to the dialog.
        /// </summary>
        private void CreateNewLedger()
        {
            if (Entity != null)
            {
                Entity.EntryType = JournalType.Ledger;
                Entity.CallingView = Enumerations.MainGridMenu.CreateJournalEntry;
                // Navigation comes last so the dialog receives the entity with the new entry type
                // already set.
                VMService.ModuleNavigationService.Ledger.ConsolidatedGLCoyListingDialogView(NavigationContext, Entity);
            }
        }

        private void CreateNewReverseLedger()
        {
            if (Entity != null)
            {
                Entity.EntryType = JournalType.Reversal;
                Entity.CallingView = Enumerations.MainGridMenu.CreateReversingEntry;
                VMService.ModuleNavigationService.Ledger.ConsolidatedGLCoyListingDialogView(NavigationContext, Entity);
            }
        }

        /// <summary>
        /// Inter-vessel entries use IntervesselJournal as their type but reuse CreateJournalEntry
        /// as the calling view.
        /// </summary>
        private void CreateNewInterVesselLedger()
        {
            if (Entity != null)
            {
                Entity.EntryType = JournalType.IntervesselJournal;
                Entity.CallingView = Enumerations.MainGridMenu.CreateJournalEntry;
                VMService.ModuleNavigationService.Ledger.ConsolidatedGLCoyListingDialogView(NavigationContext, Entity);
            }
        }
		/// <summary>
		/// Adds to the usual guard a preview that exists and is not inactive, so previous-year
		/// journals stay disabled for inactive companies.
		/// </summary>
		private bool CanCreateNewPreviousYearJournalLedger()
		{
			var canCreateJournal = false;
			if (NavigationContext != null && IsActionsAllowed && Entity != null && Entity.AccCompPreview != null && !Entity.AccCompPreview.IsInactive)
			{
				canCreateJournal = true;
			}
			return canCreateJournal;
		}

		private void CreateNewPreviousYearJournalLedger()
		{
			if (Entity != null)
			{
				// The previous-year type goes onto the shared entity before the listing dialog
				// opens.
				Entity.EntryType = JournalType.PreviousYearJournal;
				Entity.CallingView = Enumerations.MainGridMenu.CreatePreviousYearJournalEntry;
				VMService.ModuleNavigationService.Ledger.ConsolidatedGLCoyListingDialogView(NavigationContext, Entity);
			}
		}
		/// <summary>
		/// Same conditions as the previous-year journal predicate.
		/// </summary>
		private bool CanCreateNewPreviousYearReversalLedger()
		{
			var canCreateJournal = false;
			if (NavigationContext != null && IsActionsAllowed && Entity != null && Entity.AccCompPreview != null && !Entity.AccCompPreview.IsInactive)
			{
				canCreateJournal = true;
			}
			return canCreateJournal;
		}

		private void CreateNewPreviousYearReversalLedger()
		{
			if (Entity != null)
			{
				// Sets the reversal type and calling view, then opens the same listing dialog.
				Entity.EntryType = JournalType.PreviousYearReversalJournal;
				Entity.CallingView = Enumerations.MainGridMenu.CreatePreviousYearReversalEntry;
				VMService.ModuleNavigationService.Ledger.ConsolidatedGLCoyListingDialogView(NavigationContext, Entity);
			}
		}

		/// <summary>
		/// Update the domain model count for with the corresponding enum type 
		/// For e.g. Pending Approval Vouchers
		/// </summary>
		/// <param name="statusEnum">MainGridMenu</param>
		/// <param name="count">Count updated from the corresponding Controleer</param>
		private void UpdateCount(Enumerations.MainGridMenu statusEnum, int count)
        {
            // Matches menu items by label text. For example, RejectedVoucherCount = 3 gives the
            // RejectedVoucher description, selects _manageVoucher and sets that item's Count to 3.
            var updateForLabel = statusEnum.GetDescription();
			SpecialisedObservableCollection<MenuItem> DropdownMenuItem = null;
			

			// Only drafts live in the view menu; every other status is looked up in the
			// manage-voucher menu.
			if (statusEnum == Enumerations.MainGridMenu.RetrieveDraftVouchers)
			{
				DropdownMenuItem = _viewsActions;
			}
			else
			{
				DropdownMenuItem = _manageVoucher;
			}
			// A menu not yet built is null and is skipped; it picks up the current count when it
			// is built later.
			if (DropdownMenuItem != null && DropdownMenuItem.Any(x => x.Label == updateForLabel))
            {
				// With duplicate labels only the first matching item is updated.
				var menuItem = DropdownMenuItem.FirstOrDefault(x => x.Label == updateForLabel);

                if (menuItem != null)
                {
                    menuItem.Count = count;
                }
            }
        }
        /// <summary>
        /// Calculate menu for import Excel
        /// </summary>
        /// <returns></returns>
        private IEnumerable<MenuItem> GetImportActions()
        {
            // Unlike the other builders, this one returns null rather than an empty list when no
            // import item is permitted.
            List<MenuItem> actions = new List<MenuItem>();
			var importActions = new List<MenuItem>();

			// This key grants the journal and reversing imports and also the standard template
			// download further below.
			if (VMService.ModuleService.GetSecurityKey("Ledger", "B3FD1D86-6126-44CC-AA0F-D4D553E6033A").Permission)
            {
                importActions.Add(new MenuItem
                {
                    Command = new RelayCommand(JournalImport, CanImport),
                    Label = Enumerations.MainGridMenu.CreateJournalEntry.GetDescription()
                });

                importActions.Add(new MenuItem
                {
                    Command = new RelayCommand(ReversingJournalImport, CanImport),
                    Label = Enumerations.MainGridMenu.CreateReversingEntry.GetDescription()
                });
            }

            // This key grants both interco imports and the interco template download.
            if (VMService.ModuleService.GetSecurityKey("Ledger", "E7D9E277-DDFF-415F-968C-536A9D3E950F").Permission)
            {
                importActions.Add(new MenuItem
                {
                    Command = new RelayCommand(IntercoImport, CanIntercoImport),
                    Label = Enumerations.MainGridMenu.IntercoVoucher.GetDescription()
                });

                // The interco reversal import is labelled with the IntercoAccruals description.
                importActions.Add(new MenuItem
                {
                    Command = new RelayCommand(IntercoReversalImport, CanIntercoReversalImport),
                    Label = Enumerations.MainGridMenu.IntercoAccruals.GetDescription()
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Ledger", "B3FD1D86-6126-44CC-AA0F-D4D553E6033A").Permission)
            {
                importActions.Add(new MenuItem
                {
                    Command = new RelayCommand(DownloadImportTemplate, CanDownloadImportTemplate),
                    Label = "Download Import Template"
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Ledger", "E7D9E277-DDFF-415F-968C-536A9D3E950F").Permission)
            {
                importActions.Add(new MenuItem
                {
                    Command = new RelayCommand(DownloadIntercoImportTemplate, CanDownloadIntercoImportTemplate),
                    Label = "Download Interco Import Template"
                });
            }

			// All permitted items are wrapped in a single "Import" dropdown.
			if (importActions.Any())
			{
				actions.Add(new MenuItemDropDownButton("Import", "ImportExcelGeometry", importActions.ToArray())
				{
					DisplaySize = DisplaySize.Medium
				});
				return actions;
			}
			return null;
		}

        #region DownloadEmptyTemplate

        /// <summary>
        /// Determines whether [is vouchers view can download excel import template].
        /// </summary>
        /// <returns>returns true if an voucher can be downloaded.</returns>
        private bool CanDownloadImportTemplate()
        {
            // Also requires the company not to be inactive, so templates cannot be downloaded for
            // inactive companies.
            return NavigationContext != null && IsActionsAllowed && (Entity.AccCompPreview.IsInactive)==false;
        }

        /// <summary>
        /// Download Import template
        /// </summary>
        private void DownloadImportTemplate()
        {
            // The xlsx provider both writes the workbook and supplies the file extension used in
            // the dialog filter.
            IWorkbookFormatProvider provider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "Import File Template";
            // The filter is built from the provider's first supported extension, such as " Excel
            // Files|*.xlsx".
            dlg.Filter = string.Format("{0} Excel Files|*{1}", string.Empty, provider.SupportedExtensions.First());

            // Any result other than Cancel writes the file; Cancel clears the name so nothing is
            // opened afterwards.
            if (dlg.ShowDialog() != DialogResult.Cancel)
            {
                try
                {
                    // The using block closes the stream before the file is opened further down.
                    using (System.IO.Stream output = dlg.OpenFile())
                    {
                        Workbook workbook = new Workbook();
                        Worksheet worksheet = workbook.Worksheets.Add();
                        // Undo history is turned off so the edits made while building the template
                        // are not recorded.
                        workbook.History.IsEnabled = false;
                        AddHeaderRow(workbook, worksheet);
                        provider.Export(workbook, output);
                    }
                }
                catch (Exception ex)
                {
                    // Export errors are logged and the method returns, so a partly written file is
                    // not opened.
                    var logService = ServiceLocator.Current.GetInstance<ILoggerService>();
                    logService.Error("An error occurred exporting.", ex.Message, ex, false);
                    return;
                }
            }
            else
            {
                // An empty name makes the check below skip opening a file.
                dlg.FileName = string.Empty;
            }

            if (dlg != null && !string.IsNullOrEmpty(dlg.FileName))
            {
                // Opens the saved workbook with the shell's associated application.
                Process.Start(dlg.FileName);
            }
        }

        /// <summary>
        /// Adds the header row.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="worksheet">The worksheet.</param>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet)
        {
            // Ledger entity companies get the entity column list; every other company type gets
            // the vessel list.
            var ColumnNameList = Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.LedgerEntity ? SettingsHelper.EntityColumnNameList : SettingsHelper.VesselColumnNameList;

            //height
            worksheet.Rows[0].SetHeight(new RowHeight(PointToPixelConverter(32), true));

            ////style for Column Name
            var gridHeadrRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            // The helper fills in the style's look and returns the style.
            gridHeadrRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeadrRowStyle);

            // Column font, wrap, lock and width are set before header text is written.
            SetFormatForColumn(worksheet, ColumnNameList.Count());
            for (int i = 0; i < ColumnNameList.Count(); i++)
            {
                // Row 0 holds the column names, one per column in list order.
                worksheet.Cells[0, i].SetValue(ColumnNameList[i]);
                worksheet.Cells[0, i].SetStyleName("GridHeaderRowStyle");
            }
            #region DataValidation

            // Validation starts at row 1 so the header row is not validated.
            var Ind = new CellIndex(1, 0);

            var rule = new NumberDataValidationRuleContext(worksheet, Ind);

            rule.InputMessageTitle = "Transaction Date";

            rule.InputMessageContent = "Enter value in date format.";

            rule.ErrorStyle = ErrorStyle.Stop;

            rule.ErrorAlertTitle = "Invalid input";

            rule.ErrorAlertContent = "Enter valid value in date format.";

            var date = new DateDataValidationRule(rule);

            // Rows 1 to 10000 of column 0 accept only dates; ErrorStyle.Stop rejects invalid
            // entries.
            worksheet.Cells[1, 0, 10000, 0].SetDataValidationRule(date);

            // Dates display in the form "05 Mar 2024".
            worksheet.Cells[1, 0, 10000, 0].SetFormat(new CellValueFormat("dd MMM yyyy"));

            // Column 3 holds the amount, limited to at most 9999999999.00.
            var Ind1 = new CellIndex(1, 3);

            var rule1 = new NumberDataValidationRuleContext(worksheet, Ind1);

            rule1.InputMessageTitle = "Orignal Amount";

            rule1.InputMessageContent = "Enter value in decimal format and less than or equal to 9999999999.00.";

            rule1.ErrorStyle = ErrorStyle.Stop;

            rule1.ErrorAlertTitle = "Invalid input";

            rule1.ErrorAlertContent = "Enter valid value.Enter value in decimal format and value cannot be greater than 9999999999.00.";

            rule1.ComparisonOperator = ComparisonOperator.LessThanOrEqualsTo;

            rule1.Argument1 = "9999999999.00";

            var decimalRule = new DecimalDataValidationRule(rule1);

            worksheet.Cells[1, 3, 10000, 3].SetDataValidationRule(decimalRule);

            // Amounts display with two decimals, so 12.5 shows as 12.50.
            worksheet.Cells[1, 3, 10000, 3].SetFormat(new CellValueFormat("0.00"));

            var Ind2 = new CellIndex(0, 0);

            var rule2 = new NumberDataValidationRuleContext(worksheet, Ind2);

            rule2.InputMessageTitle = "Currency";

            rule2.InputMessageContent = "Enter Currency of length 3 char";

            rule2.ErrorStyle = ErrorStyle.Stop;

            rule2.ErrorAlertTitle = "Invalid input";

            rule2.ErrorAlertContent = "Enter Currency of length 3 char.";

            rule2.ComparisonOperator = ComparisonOperator.EqualsTo;

            // Column 4 must be text of exactly three characters, for example "USD".
            rule2.Argument1 = "3";            

            var textLengthRule = new TextLengthDataValidationRule(rule2);

            // The length rule covers rows 1 to 10000 of column 4.
            worksheet.Cells[1, 4, 10000, 4].SetDataValidationRule(textLengthRule);


			// Columns 5 to 13 use the text format "@", so entries such as "007" keep their leading
			// zeros.
			worksheet.Cells[1, 5, 10000, 13].SetFormat(new CellValueFormat("@"));



			#endregion
		}
        
        /// <summary>
        /// Setting the header column of the gridview.
        /// </summary>
        /// <param name="worksheet">worksheet of excel.</param>
        /// <param name="columnCount">column count.</param>
        private void SetFormatForColumn(Worksheet worksheet, int columnCount)
        {
            // One Arial font object is shared by every formatted column.
            ThemableFontFamily font = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));

            for (int i = 0; i < columnCount; i++)
            {
                worksheet.Columns[i].SetFontFamily(font);

                worksheet.Columns[i].SetIsWrapped(true);

                // 8 points become about 10.67 pixels through PointToPixelConverter.
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));

                worksheet.Columns[i].SetIsLocked(true);

                // 60 points become 80 pixels wide.
                worksheet.Columns[i].SetWidth(new ColumnWidth(PointToPixelConverter(60), false));
            }
        }

        /// <summary>
        /// Point to Pixel to converter.
        /// </summary>
        /// <param name="point">Point.</param>
        /// <returns>Converted Pixel.</returns>
        private static double PointToPixelConverter(double point)
        {
            // Converts points to pixels at 96 DPI (96/72 = 1/0.75); for example, 32 points give
            // about 42.67 pixels.
            return point / 0.75;
        }
        #endregion
        #region Import


		/// <summary>
		/// Determines whether [is vouchers view can Import journals].
		/// </summary>
		/// <returns> returns true if journals can be imported.</returns>
		private bool CanImport()
        {
            // Shared by the journal and reversing imports; inactive companies cannot import.
            return NavigationContext != null && IsActionsAllowed && (Entity.AccCompPreview.IsInactive)==false;
        }

        /// <summary>
        /// Update for journal imports from excel.
        /// </summary>
        private void JournalImport()
        {
			// Imports pass a dictionary with the company id, an IsImport flag, the journal type
			// and the entity, instead of setting EntryType on the entity as the create actions do.
			VMService.ModuleNavigationService.Ledger.ConsolidatedGLCoyListingDialogView(NavigationContext, new Dictionary<string, object>() { { "AccountingCompanyId", Entity.AccoutingCompanyDetails.CoyId }, { "IsImport", true }, { "TransactionTypeId", JournalType.Ledger }, { "Entity", Entity } });
		}

		/// <summary>
		/// Update for Reversing journal imports from excel.
		/// </summary>
		private void ReversingJournalImport()
        {
			// Same call as the journal import, with the Reversal type.
			VMService.ModuleNavigationService.Ledger.ConsolidatedGLCoyListingDialogView(NavigationContext, new Dictionary<string, object>() { { "AccountingCompanyId", Entity.AccoutingCompanyDetails.CoyId }, { "IsImport", true }, { "TransactionTypeId", JournalType.Reversal }, { "Entity", Entity } });
		}

		/// <summary>
		/// Determines whether [is vouchers view can Interco Import].
		/// </summary>
		/// <returns> returns true if interco vouchers can be imported.</returns>
		private bool CanIntercoImport()
        {
            // Same conditions as CanImport.
            return NavigationContext != null && IsActionsAllowed && (Entity.AccCompPreview.IsInactive)==false;
        }

        /// <summary>
        /// Update for Interco imports from excel.
        /// </summary>
        private void IntercoImport()
        {
			// Interco import, passing JournalType.Interco.
			VMService.ModuleNavigationService.Ledger.ConsolidatedGLCoyListingDialogView(NavigationContext, new Dictionary<string, object>() { { "AccountingCompanyId", Entity.AccoutingCompanyDetails.CoyId }, { "IsImport", true }, { "TransactionTypeId", JournalType.Interco }, { "Entity", Entity } });
		}

		/// <summary>
		/// Determines whether [is vouchers view can Interco Reversal Import].
		/// </summary>
		/// <returns> returns true if interco reversal vouchers can be imported.</returns>
		private bool CanIntercoReversalImport()
        {
            // Same conditions as CanImport.
            return NavigationContext != null && IsActionsAllowed && (Entity.AccCompPreview.IsInactive)==false;
        }

        /// <summary>
        /// Update for Interco Reversal imports from excel.
        /// </summary>
        private void IntercoReversalImport()
        {
			// Interco reversal import, passing JournalType.IntercoReversal.
			VMService.ModuleNavigationService.Ledger.ConsolidatedGLCoyListingDialogView(NavigationContext, new Dictionary<string, object>() { { "AccountingCompanyId", Entity.AccoutingCompanyDetails.CoyId }, { "IsImport", true }, { "TransactionTypeId", JournalType.IntercoReversal }, { "Entity", Entity } });
		}

		#endregion
		
		#endregion Methods


		/// <summary>
		/// Get invoiceActions for cons.
		/// </summary>
		/// <returns>Vouchersinvoice menu</returns>
		private IEnumerable<MenuItem> GetInvoiceActions()
		{
			// Invoice items are returned as a flat list, not wrapped in a dropdown.
			SpecialisedObservableCollection<MenuItem> invoiceActions = new SpecialisedObservableCollection<MenuItem>();
            if (VMService.ModuleService.GetSecurityKey("Ledger", "C60AD8BA-82CA-456E-AAEF-FCF1213B971A").Permission)
            {
				// No CanExecute predicate is given, so this command does not follow
				// IsActionsAllowed.
				invoiceActions.Add(new MenuItem
				{
					Command = new RelayCommand(CreateNonPOInvoiceOrCreditNote),
					Label = "Create Invoice / Credit",
					Icon = "CreateInvoiceGeometry",
					DisplaySize = DisplaySize.Medium,

				});
			}
			if (VMService.ModuleService.GetSecurityKey("Ledger", "75B43C7D-4BDA-4BAF-94B2-4FCB90F69979").Permission)
			{
				// Guarded by its own security key, separate from the single-invoice item.
				invoiceActions.Add(new MenuItem
				{
					Command = new RelayCommand(CreateMultiInvoiceNonPo),
					Label = "Create Multi Invoice NonPo",
					Icon = "CreateInvoiceGeometry",
					DisplaySize = DisplaySize.Medium,
				});

			}
			return invoiceActions;
		}

		/// <summary>
		/// Create NonPO Invoice Credit Note View.
		/// </summary>
		private void CreateNonPOInvoiceOrCreditNote()
		{
			// Opens invoice registration with a title text and false as the third argument.
			VMService.ModuleNavigationService.Invoicing.InvoicingNavigateRegisterInvoice(NavigationContext, "Register Vessel Invoice / Credit Note", false);
		}

		/// <summary>
		/// Create Multi Invoice NonPO
		/// </summary>
		private void CreateMultiInvoiceNonPo()
		{
			// Same navigation with a different title and two extra arguments, null and true.
			VMService.ModuleNavigationService.Invoicing.InvoicingNavigateRegisterInvoice(NavigationContext, "Create Multi Invoice NonPo", false,null,true);
		}

		private void CreateInterCompanyLedger()
        {
            if (Entity != null)
            {
                // Interco creation follows the same pattern: set the type and calling view on the
                // entity, then open the listing.
                Entity.EntryType = JournalType.Interco;
                Entity.CallingView = Enumerations.MainGridMenu.IntercoVoucher;
                VMService.ModuleNavigationService.Ledger.ConsolidatedGLCoyListingDialogView(NavigationContext, Entity);
            }
        }
        private void CreateIntercoReversalLedger()
        {
            if (Entity != null)
            {
                // The interco reversal uses IntercoAccruals as its calling view.
                Entity.EntryType = JournalType.IntercoReversal;
                Entity.CallingView = Enumerations.MainGridMenu.IntercoAccruals;
                VMService.ModuleNavigationService.Ledger.ConsolidatedGLCoyListingDialogView(NavigationContext, Entity);
            }
        }

        #region DownloadIntercoEmptyTemplate

        /// <summary>
        /// Determines whether [is vouchers view can download Interco excel import template].
        /// </summary>
        /// <returns>returns true if an voucher can be downloaded.</returns>
        private bool CanDownloadIntercoImportTemplate()
        {
            // Same conditions as the standard template predicate.
            return NavigationContext != null && IsActionsAllowed && (Entity.AccCompPreview.IsInactive)==false;
        }

        /// <summary>
        /// Download Interco Import template
        /// </summary>
        private void DownloadIntercoImportTemplate()
        {
            // Same save, export, log and open flow as DownloadImportTemplate, but it builds the
            // interco header row.
            IWorkbookFormatProvider provider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = "Import File Template";
            dlg.Filter = string.Format("{0} Excel Files|*{1}", string.Empty, provider.SupportedExtensions.First());

            // Cancel clears the file name so the open step below is skipped.
            if (dlg.ShowDialog() != DialogResult.Cancel)
            {
                try
                {
                    using (System.IO.Stream output = dlg.OpenFile())
                    {
                        Workbook workbook = new Workbook();
                        Worksheet worksheet = workbook.Worksheets.Add();
                        workbook.History.IsEnabled = false;
                        AddIntercoHeaderRow(workbook, worksheet);
                        provider.Export(workbook, output);
                    }
                }
                catch (Exception ex)
                {
                    // On failure the error is logged and the method returns before trying to open
                    // the file.
                    var logService = ServiceLocator.Current.GetInstance<ILoggerService>();
                    logService.Error("An error occurred exporting.", ex.Message, ex, false);
                    return;
                }
            }
            else
            {
                dlg.FileName = string.Empty;
            }

            if (dlg != null && !string.IsNullOrEmpty(dlg.FileName))
            {
                // Opens the saved interco template with the associated application.
                Process.Start(dlg.FileName);
            }
        }

        /// <summary>
        /// Adds the Interco header row.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="worksheet">The worksheet.</param>
        private void AddIntercoHeaderRow(Workbook workbook, Worksheet worksheet)
        {
            // The interco column list is fixed and does not depend on company type.
            var ColumnNameList = ConstantValues.IntercoColumnNameList;

            //height
            worksheet.Rows[0].SetHeight(new RowHeight(PointToPixelConverter(32), true));

            ////style for Column Name
            var gridHeadrRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            gridHeadrRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeadrRowStyle);

            // Columns are formatted before the header text is written.
            SetFormatForColumn(worksheet, ColumnNameList.Count());
            for (int i = 0; i < ColumnNameList.Count(); i++)
            {
                worksheet.Cells[0, i].SetValue(ColumnNameList[i]);
                worksheet.Cells[0, i].SetStyleName("GridHeaderRowStyle");
            }
            #region DataValidation

            var Ind = new CellIndex(1, 0);

            var rule = new NumberDataValidationRuleContext(worksheet, Ind);

            rule.InputMessageTitle = "Transaction Date";

            rule.InputMessageContent = "Enter value in date format.";

            rule.ErrorStyle = ErrorStyle.Stop;

            rule.ErrorAlertTitle = "Invalid input";

            rule.ErrorAlertContent = "Enter valid value in date format.";

            var date = new DateDataValidationRule(rule);

            // The same date rule as the standard template, applied to column 0, rows 1 to 10000.
            worksheet.Cells[1, 0, 10000, 0].SetDataValidationRule(date);

            worksheet.Cells[1, 0, 10000, 0].SetFormat(new CellValueFormat("dd MMM yyyy"));

            var Ind1 = new CellIndex(1, 3);

            var rule1 = new NumberDataValidationRuleContext(worksheet, Ind1);

            rule1.InputMessageTitle = "Orignal Amount";

            rule1.InputMessageContent = "Enter value in decimal format and less than or equal to 9999999999.00.";

            rule1.ErrorStyle = ErrorStyle.Stop;

            rule1.ErrorAlertTitle = "Invalid input";

            rule1.ErrorAlertContent = "Enter valid value.Enter value in decimal format and value cannot be greater than 9999999999.00.";

            rule1.ComparisonOperator = ComparisonOperator.LessThanOrEqualsTo;

            rule1.Argument1 = "9999999999.00";

            var decimalRule = new DecimalDataValidationRule(rule1);

            // The same two-decimal amount rule on column 3.
            worksheet.Cells[1, 3, 10000, 3].SetDataValidationRule(decimalRule);
            worksheet.Cells[1, 3, 10000, 3].SetFormat(new CellValueFormat("0.00"));

            var Ind2 = new CellIndex(0, 0);

            var rule2 = new NumberDataValidationRuleContext(worksheet, Ind2);

            rule2.InputMessageTitle = "Currency";

            rule2.InputMessageContent = "Enter Currency of length 3 char";

            rule2.ErrorStyle = ErrorStyle.Stop;

            rule2.ErrorAlertTitle = "Invalid input";

            rule2.ErrorAlertContent = "Enter Currency of length 3 char.";

            rule2.ComparisonOperator = ComparisonOperator.EqualsTo;

            rule2.Argument1 = "3";

            var textLengthRule = new TextLengthDataValidationRule(rule2);

            // Three-character currency rule on column 4.
            worksheet.Cells[1, 4, 10000, 4].SetDataValidationRule(textLengthRule);

            // In this template only column 4 gets the text format "@"; later columns keep the
            // default format.
            worksheet.Cells[1, 4, 10000, 4].SetFormat(new CellValueFormat("@"));

            #endregion
        }

        #endregion

        /// <summary>
        /// Cleans up the menu collections.
        /// </summary>
        public override void Cleanup()
        {
            // Each menu is emptied only if it was ever built; its Cleanup runs before Clear.
            if (_voucherActions != null)
            {
                _voucherActions.Cleanup();
                _voucherActions.Clear();
            }

            if (_manageVoucher != null)
            {
                _manageVoucher.Cleanup();
                _manageVoucher.Clear();
            }

            if (_viewsActions != null)
            {
                _viewsActions.Cleanup();
                _viewsActions.Clear();
            }

            if (_addActions != null)
            {
                _addActions.Cleanup();
                _addActions.Clear();
            }

            if (_parentChildCoyList != null)
            {
                // The company hierarchy list is released the same way as the menus.
                _parentChildCoyList.Cleanup();
                _parentChildCoyList.Clear();
            }

            if (_previousYearActions != null)
            {
                _previousYearActions.Cleanup();
                _previousYearActions.Clear();
            }

            if (_invoiceActions != null)
            {
                _invoiceActions.Cleanup();
                _invoiceActions.Clear();
            }

            // Base cleanup runs last, after all owned collections are emptied.
            base.Cleanup();
        }

    }
}
