/*
 * Loads the recent vouchers for one accounting company type and opens a chosen voucher in a ledger
 * view. Refresh stores the company type, empties the list and starts the paged load without
 * waiting for it, and the load fills RecentTransaction with wrappers that share this view model's
 * navigation context. NavigateToLedger looks up the voucher's accounting company by id, builds a
 * LedgerCustomEntity with a company preview, and passes it to the ledger navigation service. Both
 * async paths get a cancellation token from the base class and stop without an alert on
 * OperationCanceledException. The stored company type is read by the load and by
 * IsEntityAccountingCompany.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Ledger;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using System.Threading.Tasks;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    /// <summary>
    /// Lists the first page of up to 20 vouchers entered in roughly the last year and opens a
    /// selected one in its ledger view.
    /// </summary>
    public class RecentVouchersViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Starts true and is switched off by the first load; nothing in this class sets it back to
        /// true.
        /// </summary>
        private bool _isInitialLoad = true;

        public RecentVouchersViewModel() : base("Recent Vouchers", "Recent Vouchers")
        {
            // Sample rows for the designer only; no data service is called in this branch.
            if (IsInDesignMode)
            {
                this.RecentTransaction = new List<VoucherSummaryViewModel>
                {
                    new VoucherSummaryViewModel(new VoucherSummary()
                    {
                        VoucherId = "162932ID",
                        CoyId = "NWND",
                        VesselName = "NORTHWIND",
                        JournalTypeDescription = "Journal Voucher",
                        NumberOfLines = 18,
                        DateEntered = new DateTime(16, 04, 30),
                        CreatedBy = "Doe, Alex",
                        UserRole = "Purchasing Manager"
                    }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                    new VoucherSummaryViewModel(new VoucherSummary()
                    {
                        VoucherId = "162933ID",
                        CoyId = "1707",
                        VesselName = "STILLWATER",
                        JournalTypeDescription = "Journal Voucher",
                        NumberOfLines = 2,
                        DateEntered = new DateTime(16, 03, 05),
                        CreatedBy = "Doe, Alex",
                        UserRole = "Fleet Manager"

                    }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                    new VoucherSummaryViewModel(new VoucherSummary()
                    {
                        VoucherId = "162932ID",
                        CoyId = "2238",
                        VesselName = "MERIDIAN",
                        JournalTypeDescription = "Journal Voucher",
                        NumberOfLines = 18,
                        DateEntered = new DateTime(16, 04, 30),
                        CreatedBy = "Doe, Alex",
                        UserRole = "Buyer"

                    }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                };

            }
        }

        #region Public Data Properties

        private List<VoucherSummaryViewModel> _recentTransaction;
        /// <summary>
        /// The list is always replaced as a whole rather than changed in place, so Set raises a
        /// change notification for each load; null means not loaded yet or no result.
        /// </summary>
        public List<VoucherSummaryViewModel> RecentTransaction
        {
            get => _recentTransaction;
            set => Set(() => this.RecentTransaction, ref _recentTransaction, value);
        }

        /// <summary>
        /// Set only in Refresh and read by both the voucher request and IsEntityAccountingCompany.
        /// </summary>
        private AccountingCompanyType _accountingCompanyType;

        #endregion

        #region Public IsProperties
        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set { Set(() => IsInitialLoad, ref _isInitialLoad, value); }
        }

        /// <summary>
        /// Derived from the stored company type and raises no notification of its own, so Refresh
        /// raises it after the type changes.
        /// </summary>
        public bool IsEntityAccountingCompany
        {
            get { return _accountingCompanyType == AccountingCompanyType.AccountingCompany; }
        }
        #endregion

        #region Commands
        private RelayCommand<VoucherSummaryViewModel> _navigateTransactionCommand;
        /// <summary>
        /// Created on first read; after Cleanup nulls the field, the next read creates a new
        /// command.
        /// </summary>
        public RelayCommand<VoucherSummaryViewModel> NavigateTransactionCommand =>
            _navigateTransactionCommand ?? (_navigateTransactionCommand = new RelayCommand<VoucherSummaryViewModel>(NavigateToLedger));
        #endregion

        /// <summary>
        /// The parameter must be an AccountingCompanyType; any other type makes the cast throw. The
        /// list is cleared first so stale vouchers from another company type are not shown while
        /// loading.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _accountingCompanyType = (AccountingCompanyType)parameter;
            this.RecentTransaction = null;
            // Started without awaiting; GetRecentVouchers handles cancellation and busy state
            // itself.
            _ = GetRecentVouchers();
            // Raised right after the load starts, not after it finishes, because the flag depends
            // only on the stored type.
            RaisePropertyChanged(() => this.IsEntityAccountingCompany);
        }

        /// <summary>
        /// async void: exceptions here are not returned to the command. A voucher with no Entity is
        /// ignored.
        /// </summary>
        private async void NavigateToLedger(VoucherSummaryViewModel selectedVoucher)
        {
            if (selectedVoucher.Entity != null)
            {
                // If this token is cancelled during the company lookup, navigation ends without
                // opening a view.
                var currentTaskToken = this.CreateCurrentCancelationToken();
                LedgerCustomEntity editView = new LedgerCustomEntity();
                editView.VoucherNo = selectedVoucher.Entity.VoucherId;
                // The calling view is fixed, and its name also becomes part of the view key built
                // below.
                editView.CallingView = MainGridMenu.SearchForVoucher;
                try
                {
                    // The company id comes from the wrapper's CoyId, while the voucher number
                    // comes from its Entity.
                    editView.AccoutingCompanyDetails = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(selectedVoucher.CoyId, currentTaskToken);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                // Only allocated-billed and vendor-bill journals set EntryType; the vendor-bill
                // case is set only when the company details were found.
                if (selectedVoucher.Entity.JournalTypeId == EnumsHelper.GetKeyValue(JournalType.AllocatedBilled))
                {
                    // Converts the journal type key to its enum item name, then parses that name
                    // into JournalType.
                    editView.EntryType = (JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), selectedVoucher.Entity.JournalTypeId));
                }
                // If the company lookup returns null, no ledger view is opened.
                if (editView.AccoutingCompanyDetails != null)
                {
                    // Accounting companies need no vessel data; other companies are built from
                    // their vessel management details.
                    if (editView.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.AccountingCompany)
                    {
                        // An accounting company preview carries only the id, base currency, chart
                        // header and name.
                        editView.AccCompPreview = new AccountingCompanyPreview
                        {
                            AccountingCompanyId = editView.AccoutingCompanyDetails.CoyId,
                            BaseCurrency = editView.AccoutingCompanyDetails.CoyCurr,
                            ChartHeaderId = editView.AccoutingCompanyDetails.ChhId,
                            AccountingCompanyName = editView.AccoutingCompanyDetails.CoyCmpName,
                        };
                    }
                    else
                    {
                        // One VesManagementDetail per vessel management entry, each tagged with
                        // the company id and the office type description.
                        var vesManagementList =
                            editView.AccoutingCompanyDetails.VesselManagementDetail.Select(x =>
                                        new VesManagementDetail
                                        {
                                            AccountingCompanyId = editView.AccoutingCompanyDetails.CoyId,
                                            ManagementId = x.WelnerenId,
                                            ManagementTypeDescription = x.VesselManagementOfficeType.VmoDesc
                                        })
                                .ToList();
                        // IsMultiVesselCompany is true only when CoyMultiVessel equals 1, and then
                        // VesselName is "Multi"; for any other value the name comes from the first
                        // vessel management entry, so CoyMultiVessel 0 with one entry named
                        // "MERIDIAN" gives "MERIDIAN".
                        editView.AccCompPreview = new AccountingCompanyPreview
                        {
                            AccountingCompanyId = editView.AccoutingCompanyDetails.CoyId,
                            AccountingCompanyStatusId = editView.AccoutingCompanyDetails.AbsId,
                            AccountingCompanyStatusDescription = editView.AccoutingCompanyDetails.AccountingCompanyStatusCode.AscDesc,
                            BaseCurrency = editView.AccoutingCompanyDetails.CoyCurr,
                            ChartHeaderId = editView.AccoutingCompanyDetails.ChhId,
                            IsMultiVesselCompany = editView.AccoutingCompanyDetails.CoyMultiVessel == 1 ? true : false,
                            VesselManagements = vesManagementList,
                            VesselName = editView.AccoutingCompanyDetails.CoyMultiVessel == 1 ?
                                    "Multi" : editView.AccoutingCompanyDetails.VesselManagementDetail.FirstOrDefault().WelnerenVesselName,
                        };
                    }
                    // Runs after the preview is built; unlike the allocated-billed check above, it
                    // sits inside the company-found branch.
                    if (selectedVoucher.Entity.JournalTypeId == EnumsHelper.GetKeyValue(JournalType.VendorBill))
                    {
                        editView.EntryType = (JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), selectedVoucher.Entity.JournalTypeId));
                    }
                    // The view key joins voucher number, company id and calling view, for example
                    // "162932ID" + "NWND" + "SearchForVoucher".
                    this.VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(editView, editView.VoucherNo + editView.AccoutingCompanyDetails.CoyId + editView.CallingView.ToString());
                }
            }
        }

        private async Task GetRecentVouchers()
        {
            // The flag flips before the request is made, so it is false even if this load is later
            // cancelled or fails.
            if (IsInitialLoad)
                IsInitialLoad = false;

            // Only page 1 with 20 rows is requested; no further pages are fetched here.
            var pageRequest = new PagedRequest()
            {
                PageNumber = 1,
                PageSize = 20
            };
            // Taken before the busy flag is raised so a new Refresh can supersede an older load
            // through the base class token.
            var currentTaskToken = this.CreateCurrentCancelationToken();
            // Paired with RemoveIsBusy in the finally block, so the busy state is cleared on
            // success, on cancellation and on any other exception.
            this.AddIsBusy();
            try
            {
                // Window runs from 365 days before today to tomorrow at midnight, so vouchers
                // entered any time today are included.
                var voucherList = await this.VMService.DataService.AccountsServiceCoreAPI.GetVoucherSummaryListPaged(new Common.Model.Common.CorePagedRequest<SearchVoucherRequest>(pageRequest, new SearchVoucherRequest
                {
                    AccountingCompanyType = _accountingCompanyType,
                    FromDate =  DateTime.Today.AddDays(-365),
                    ToDate = DateTime.Today.AddDays(1)
                }), currentTaskToken);
                // If the result is null the list stays null, as set in Refresh.
                if (voucherList != null && voucherList.Result != null)
                {
                    // Each returned entity is wrapped in the order the service returned it,
                    // keeping at most the 20 rows of the requested page.
                    this.RecentTransaction = new List<VoucherSummaryViewModel>(voucherList.Result.ToList().Select(CreateViewWrapper));
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

        }

        /// <summary>
        /// Every wrapper shares this view model's NavigationContext instead of getting its own.
        /// </summary>
        private VoucherSummaryViewModel CreateViewWrapper(VoucherSummary entity) => new VoucherSummaryViewModel(entity, this.NavigationContext);

        public override void Cleanup()
        {
            // The list is cleared before it is dropped, so anything else holding the same list
            // instance also sees it empty.
            if (RecentTransaction != null)
            {
                RecentTransaction.Clear();
                RecentTransaction = null;
            }
            // Dropping the command means a later read of NavigateTransactionCommand builds a fresh
            // one.
            _navigateTransactionCommand = null;

            // Base cleanup runs last, after this view model has released its own list and command.
            base.Cleanup();
        }
    }
}
