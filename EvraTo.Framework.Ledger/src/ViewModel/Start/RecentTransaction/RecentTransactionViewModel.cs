/*
 * Shows the most recent vouchers for the ledger's accounting company on a start-page tab, and lets
 * the user open one or export the grid to an Excel workbook. A messenger broadcast of true, or a
 * direct Refresh call, clears the list and starts GetVouchers. GetVouchers asks one of two
 * services, chosen by company type, for the first page of voucher summaries and wraps each one as
 * a VoucherSummaryViewModel. It then lets the export command re-check whether it can run.
 * NavigateTransactionCommand opens the chosen voucher, and ExportCommand saves the grid through
 * the document download service. Cleanup unregisters both message keys and drops the list and the
 * commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;

namespace EvraTo.Framework.Ledger.ViewModel.Start.RecentTransaction
{
    public class RecentTransactionViewModel : EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel<LedgerViewModel>
    {
        #region Constructors
        /// <summary>
        /// Starts true and is set false the first time GetVouchers gets past its company check;
        /// nothing in this class sets it back to true.
        /// </summary>
        private bool _isInitialLoad = true;
        /// <summary>
        /// Vessel companies listen on the "Refresh" key and all other company types on
        /// "RefreshEntity", so each instance registers exactly one key.
        /// </summary>
        public RecentTransactionViewModel(INavigationContext context, AccountingCompanyType coyType)
            : base(context, "RECENT VOUCHERS", false)
        {
            if(coyType == AccountingCompanyType.Vessel)
                Messenger.Default.Register<bool>(this, "Refresh", RefreshGrid);
            else
                Messenger.Default.Register<bool>(this, "RefreshEntity", RefreshGrid);
        }
        /// <summary>
        /// Chains to the main constructor with a design navigation context and the vessel type, so
        /// this instance registers for "Refresh".
        /// </summary>
        public RecentTransactionViewModel()
            : this(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), AccountingCompanyType.Vessel)
        {
            // Sample rows are filled only in the designer; at run time this constructor leaves
            // Parameter and the list unset.
            if (IsInDesignMode)
            {
                var designLedger = new LedgerViewModel(new LedgerCustomEntity { AccoutingCompanyDetails = new Contracts.Custom.Accounts.AccCompanyDetail { } }, NavigationContext);
                designLedger.CoyIdShortName = "ULFR - Ultimate Freedom";
                Parameter = designLedger;
                RecentTransaction = new List<VoucherSummaryViewModel>();
                RecentTransaction.Add(new VoucherSummaryViewModel(new VoucherSummary { VoucherId = "162932ID", JournalTypeDescription = "Journal Voucher", NumberOfLines = 18, DateEntered = new DateTime(16, 4, 30), CreatedBy = "Doe, Jane" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                RecentTransaction.Add(new VoucherSummaryViewModel(new VoucherSummary { VoucherId = "162933ID", JournalTypeDescription = "Journal Voucher", NumberOfLines = 2, DateEntered = new DateTime(16, 3, 5), CreatedBy = "Doe, Jane" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                RecentTransaction.Add(new VoucherSummaryViewModel(new VoucherSummary { VoucherId = "162934ID", JournalTypeDescription = "Journal Voucher", NumberOfLines = 10, DateEntered = new DateTime(16, 4, 4), CreatedBy = "Doe, Jane" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                RecentTransaction.Add(new VoucherSummaryViewModel(new VoucherSummary { VoucherId = "162935ID", JournalTypeDescription = "Journal Voucher", NumberOfLines = 5, DateEntered = new DateTime(16, 2, 14), CreatedBy = "Doe, Jane" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                RecentTransaction.Add(new VoucherSummaryViewModel(new VoucherSummary { VoucherId = "162936ID", JournalTypeDescription = "Journal Voucher", NumberOfLines = 2, DateEntered = new DateTime(16, 1, 23), CreatedBy = "Doe, Jane" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
            }

        }
        #endregion

        #region Properties
        /// <summary>
        /// Null until a load returns a result, and reset to null by Refresh and Cleanup.
        /// </summary>
        List<VoucherSummaryViewModel> _recentTransaction = null;
        public List<VoucherSummaryViewModel> RecentTransaction
        {
            get
            {
                return _recentTransaction;
            }
            set
            {
                // MvvmLight's Set raises PropertyChanged only when the new reference differs from
                // the stored one.
                Set(() => RecentTransaction, ref _recentTransaction, value);
            }

        }

        public bool IsInitialLoad
        {
            get
            {
                return _isInitialLoad;
            }
            set
            {
                Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }
        }

        private RelayCommand<VoucherSummaryViewModel> _navigateTransactionCommand;
        public RelayCommand<VoucherSummaryViewModel> NavigateTransactionCommand
        {
            get
            {
                // Built lazily on first read and cached; because Cleanup nulls the field, a later
                // read builds a new command.
                return _navigateTransactionCommand ?? (_navigateTransactionCommand = new RelayCommand<VoucherSummaryViewModel>(NavigateToLedger));
            }
        }

        #endregion

        /// <summary>
        /// The parameter argument is not used; GetVouchers reads Parameter. The field is cleared
        /// directly and the change is raised by hand so the grid empties at once, and GetVouchers
        /// is not awaited, so Refresh returns before the new list arrives.
        /// </summary>
        public override void Refresh(LedgerViewModel parameter)
        {
            _recentTransaction = null;
            RaisePropertyChanged(() => RecentTransaction);

            var task = GetVouchers();
        }

        /// <summary>
        /// A false payload is ignored; true reloads for the current Parameter.
        /// </summary>
        private void RefreshGrid(bool isRefreshRequested)
        {
            if (isRefreshRequested)
            {
                Refresh(Parameter);
            }
        }
        /// <summary>
        /// Holds the company id from the last load that finished; ExportAsync uses it in the file
        /// name and the sheet header.
        /// </summary>
        string _accountingCompanyId;
        private async Task GetVouchers()
        {
            // If any link in this chain is null, nothing is requested: the list stays null after
            // Refresh and the export command is not re-checked.
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyId != null)
            {
                if (IsInitialLoad) IsInitialLoad = false;
                // Only page 1, with a page size of 20, is requested.
                var pageRequest = new PagedRequest { PageNumber = 1, PageSize = 20 };
                // If the request is cancelled with this token, the OperationCanceledException is
                // swallowed below and the list keeps its current value, which is null after a
                // Refresh.
                var token = CreateCurrentCancelationToken();
                var searchRequest = new SearchVoucherRequest()
            {
                AccountingCompanyId = Parameter.Entity.AccoutingCompanyDetails.CoyId,
                AccountingCompanyType = Parameter.Entity.AccoutingCompanyDetails.CoyCoyType
            };
                // Paired with RemoveIsBusy in the finally block, so the busy state is cleared even
                // when the call is cancelled or throws.
                AddIsBusy();

                try
                {
                    PagedResponse<List<VoucherSummary>> voucherList = null;
                    // Entity companies are served by SSFinanceAPI with a combined paged request;
                    // every other type, Vessel included, goes to the accounts core API.
                    if (Parameter.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
                    {
                        var searchRequestApi = new SearchVoucherRequestPaged()
                        {
                            SearchVoucherRequest = searchRequest,
                            PagedRequest = pageRequest
                        };
                        voucherList = await VMService.DataService.SSFinanceAPI.GetVouchersSummaryList(searchRequestApi, token);
                    }
                    else
                    {
                        voucherList = await VMService.DataService.AccountsServiceCoreAPI.GetVoucherSummaryListPaged(new CorePagedRequest<SearchVoucherRequest>(pageRequest, searchRequest), token);
                    }

                    // A null response, or one with a null Result, leaves the list unchanged.
                    if (voucherList != null && voucherList.Result != null)
                    {
                        RecentTransaction = new List<VoucherSummaryViewModel>(
                            voucherList.Result.ToList().Select(CreateViewWrapper));
                    }
                }
                catch (OperationCanceledException)
                {
                    //Do Nothing.
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Lets ExportCommand re-run CanExport now that the grid's rows may have changed;
                // it is not reached if the service call throws anything other than a cancellation.
                RaiseExportCommandChanges();
                // Taken from Parameter.AccountingCompanyID, not from the CoyId that was sent in
                // the request.
                _accountingCompanyId = Parameter.AccountingCompanyID;
            }
        }
        private VoucherSummaryViewModel CreateViewWrapper(VoucherSummary entity)
        {
            return new VoucherSummaryViewModel(entity, NavigationContext);
        }
        /// <summary>
        /// Builds a fresh ledger entity for the chosen voucher, carrying over the current company
        /// details and preview. The second argument joins the voucher number, the company id and
        /// the calling-view name, for example "162932ID" + CoyId + "SearchForVoucher".
        /// </summary>
        private void NavigateToLedger(VoucherSummaryViewModel selectedVoucher)
        {
            LedgerCustomEntity _ledgerEntity = new LedgerCustomEntity();
            _ledgerEntity.VoucherNo = selectedVoucher.Entity.VoucherId;
            _ledgerEntity.CallingView = EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.SearchForVoucher;
            _ledgerEntity.AccoutingCompanyDetails = Parameter.Entity.AccoutingCompanyDetails;
            _ledgerEntity.AccCompPreview = Parameter.Entity.AccCompPreview;
            // Looks up the enum item name for the voucher's JournalTypeId and parses it into a
            // JournalType; Enum.Parse throws if the lookup gives null or a name that is not a
            // member.
            _ledgerEntity.EntryType = (JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), selectedVoucher.Entity.JournalTypeId));
            // Bank vouchers open in the bank voucher view; every other journal type opens the
            // vessel account ledger.
            if (_ledgerEntity.EntryType == JournalType.BankVoucher)
            {
                VMService.ModuleNavigationService.Ledger.CreateBankVoucher(_ledgerEntity, _ledgerEntity.VoucherNo + _ledgerEntity.AccoutingCompanyDetails.CoyId + _ledgerEntity.CallingView.ToString());
            }
            else
            {
                VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(_ledgerEntity, _ledgerEntity.VoucherNo + _ledgerEntity.AccoutingCompanyDetails.CoyId + _ledgerEntity.CallingView.ToString());
            }
        }

        #region Export

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export, CanExport));
            }
        }

        /// <summary>
        /// Export is enabled only when a grid is passed and it holds at least one item.
        /// </summary>
        private bool CanExport(VGridView dataGrid)
        {
            return dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        }

        private async void Export(VGridView dataGrid)
        {
            await ExportAsync(dataGrid);
        }

        /// <summary>
        /// Renders the grid into an in-memory xlsx workbook, passes it to the document service, and
        /// on success alerts the user and opens the saved file.
        /// </summary>
        private async Task ExportAsync(VGridView dataGrid)
        {
            // The timestamp makes each export name differ per second, e.g. "RECENT VOUCHERS-ABC
            // 01-02-2024 93007"; the date uses the current culture's short format.
            String fileName = String.Format("{0}-{1} {2}{3}{4}{5}", Title, _accountingCompanyId, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
                DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            // Same prefix as the file name, but without the timestamp.
            String header = String.Format("{0}-{1}", Title, _accountingCompanyId);
            Telerik.Windows.Documents.Spreadsheet.FormatProviders.IWorkbookFormatProvider formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            Stream output = new MemoryStream();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);
            formatProvider.Export(workbook, output);
            // Rewinds the stream so the download service reads the workbook from its first byte.
            output.Seek(0, SeekOrigin.Begin);
            // The identifier is the file name plus the provider's first supported extension.
            var data = new ShipSureDocumentDownloadResponse()
            {
                ByteStream = output,
                Identifier = fileName + formatProvider.SupportedExtensions.First()
            };
            string localFilePath = null;
            AddIsBusy();
            try
            {
                // Any failure here is shown as an info alert instead of being rethrown, and
                // localFilePath stays null.
                localFilePath = await VMService.DataService.DocumentService.ProcessDocumentDownload(data, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.INFO, "Data export failed: " + ex.Message);
            }
            finally
            {
                RemoveIsBusy();
            }
            // The success alert and opening the file happen only when the service returned a path;
            // Process.Start hands that path to the shell's default program for its extension.
            if (!string.IsNullOrWhiteSpace(localFilePath))
            {
                VMService.DialogService.AlertOnUI(MessageType.INFO, "Data Exported Successfully");
                Process.Start(localFilePath);
            }
        }

        /// <summary>
        /// The field is null until ExportCommand has been read, and then there is nobody to notify.
        /// </summary>
        private void RaiseExportCommandChanges()
        {
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        /// <summary>
        /// Both keys are unregistered because the constructor registered only one of them,
        /// depending on company type.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "Refresh", RefreshGrid);
            Messenger.Default.Unregister<bool>(this, "RefreshEntity", RefreshGrid);
            if (_recentTransaction != null)
            {
                _recentTransaction.Clear();
                _recentTransaction = null;
            }
            if (_exportCommand != null)
            {
                _exportCommand = null;
            }
            _navigateTransactionCommand = null;
            base.Cleanup();
        }
    }
}
