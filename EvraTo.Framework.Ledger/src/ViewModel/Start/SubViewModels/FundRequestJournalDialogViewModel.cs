/*
 * Lists fund-request journal rows for one accounting company over a date range and lets the user
 * open a voucher, a fund request or the company's vessel from them. Refresh takes a
 * LedgerCustomEntity, builds the company preview and date validation, and resets the list and
 * dates. RefreshAsync then loads extra company info and runs the first search. A search replaces
 * the list's contents, and selecting a row enables voucher creation. The grid can also be exported
 * to an xlsx file that is opened once saved.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Ledger.Model;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModelWrapper;
using EvraTo.Framework.Ledger.ViewModel.Data;
using ConstantValues = EvraTo.Framework.Ledger.Model.ConstantValues;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class FundRequestJournalDialogViewModel : BaseNavigationViewModel
    {
        #region Private Properties

        private SpecialisedObservableCollection<FrJournalVesDetRes> _journalList;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private AccountingCompanyPreviewWrapperViewModel _accountingCompanyPreview;

        /// <summary>
        /// Holds the ledger context from Refresh; CreateVoucher clones it and NavigateVessel reads
        /// its company preview, so both depend on Refresh having received a LedgerCustomEntity.
        /// </summary>
        private LedgerCustomEntity _legerEntity;


        #endregion

        #region Public Properties

        public SpecialisedObservableCollection<FrJournalVesDetRes> JournalList
        {
            get { return _journalList; }
            set { Set(() => JournalList, ref _journalList, value); }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }
        public AccountingCompanyPreviewWrapperViewModel AccountingCompanyPreview
        {
            get { return _accountingCompanyPreview; }
            set { Set(() => AccountingCompanyPreview, ref _accountingCompanyPreview, value); }
        }
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }
        private RelayCommand<FrJournalVesDetRes> _navigateFundRequestCommand;
        public RelayCommand<FrJournalVesDetRes> NavigateFundRequestCommand
        {
            get { return _navigateFundRequestCommand ?? (_navigateFundRequestCommand = new RelayCommand<FrJournalVesDetRes>(NavigateToFundRequest)); }
        }
        private RelayCommand _createVoucherCommand;
        public RelayCommand CreateVoucherCommand
        {
            get { return _createVoucherCommand ?? (_createVoucherCommand = new RelayCommand(CreateVoucher, CanCreateVoucher)); }
        }

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export));
            }
        }
        private RelayCommand _navigateVesselCommand;
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }
        #endregion

        #region Constructor

        public FundRequestJournalDialogViewModel()
            : base(ConstantValues.FundRequestTitle, ConstantValues.FundRequestTitle, null)
        { }



        #endregion

        #region Overriden Functions

        protected override void Refresh(object parameter)
        {
            // Any other parameter type leaves the preview, entity and validation rules as they
            // were, but the list and dates below are still reset.
            if (parameter != null && parameter is LedgerCustomEntity)
            {
                _legerEntity = parameter as LedgerCustomEntity;

                AccountingCompanyPreview = new AccountingCompanyPreviewWrapperViewModel { Entity = _legerEntity.AccCompPreview };

                AddValidationRules();
            }

            RaiseCommandChanges();

            // A new collection is created on every refresh, so the selection handler is hooked to
            // that new instance each time.
            JournalList = new SpecialisedObservableCollection<FrJournalVesDetRes>(NavigationContext);

            JournalList.OnSelectedItemChanged += SelectedItemChanged;

            // Defaults to the whole calendar year of the local clock: 1 January to 31 December of
            // the current year.
            FromDate = new DateTime(DateTime.Now.Year, 1, 1);
            ToDate = new DateTime(DateTime.Now.Year, 12, 31);

            base.Refresh(parameter);
        }

        public override async Task RefreshAsync(object parameter)
        {
            // The search below still runs when this block is skipped.
            if (AccountingCompanyPreview != null)
            {
                AddIsBusy();

                try
                {
                    await AccountingCompanyPreview.GetAccountCompanyAdditionalInfo();
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // Search runs after the company info load has finished or been cancelled.
            Search();
        }
        private void NavigateVessel()
        {
            // Only the first vessel management's id is used; with none, FirstOrDefault gives null
            // and nothing happens.
            string vesselId = _legerEntity.AccCompPreview.VesselManagements.Select(x => x.VesselId).FirstOrDefault();

            if (vesselId != null)
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(vesselId);
            }
        }
        private void AddValidationRules()
        {
            AddPropertyValidation(() => FromDate, () =>
            {
                // Dates are compared without their time part, so a From later in the day than a To
                // on the same date still passes. Both values must be present for the order check;
                // a missing From gives the second message.
                if (_fromDate.HasValue && _toDate.HasValue && _fromDate.Value.Date > _toDate.Value.Date)
                {
                    return "From Date should be less than or equal to To Date.";
                }

                else if (!_fromDate.HasValue)
                {
                    return "From date is missing.";
                }

                return null;
            });

            AddPropertyValidation(() => ToDate, () =>
            {
                // Mirrors the From rule, so an inverted range marks both fields invalid at once.
                if (_toDate.HasValue && _fromDate.HasValue && _toDate.Value.Date < _fromDate.Value.Date)
                {
                    return "To Date should be greater than or equal to From Date.";
                }

                else if (!_toDate.HasValue)
                {
                    return "To date is missing.";
                }

                return null;
            });
        }
        /// <summary>
        /// The voucher command is not raised here; SelectedItemChanged raises it when the selection
        /// moves.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            if (_navigateFundRequestCommand != null)
            {
                _navigateFundRequestCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        private bool CanSearch()
        {
            return true;
        }
        private void Search()
        {
            if (Validate())
            {
                // The fetch is started but not awaited, so Search returns before the list is
                // filled. It only runs when the date rules pass, which guarantees both dates have
                // values for the request.
                _ = GetFrJournalVesselDetailsAsync();
            }
        }
        private async Task GetFrJournalVesselDetailsAsync()
        {
            var req = new FrJournalVesDetReq
            {
                FromDate = FromDate.Value,
                ToDate = ToDate.Value,
                CoyId = AccountingCompanyPreview.AccountingCompanyDetail.AccountingCompanyId,
            };
            // Stays null when the call is cancelled, which sends the code to the Clear branch
            // below.
            var result = default(System.Collections.Generic.List<FrJournalVesDetRes>);
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSFinanceAPI.GetFrJournalVesselDetails(req, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The list is reset before each load so rows from a previous search are not mixed with
            // the new ones.
            if (JournalList != null)
            {
                JournalList.Reset();
            }
            if (result != null && result.Count > 0)
            {
                JournalList.AddRange(result);
            }
            else
            {
                JournalList.Clear();
            }
        }
        private void CreateVoucher()
        {
            // Changes go to the clone, not to the stored entity, so the dialog's own context is
            // left as it was. The voucher number is cleared so a new journal voucher is created,
            // and the selected row is attached as its fund request detail.
            LedgerCustomEntity entity = (LedgerCustomEntity)_legerEntity.Clone();
            entity.EntryType = JournalType.JournalVoucher;
            entity.VoucherNo = null;
            entity.CallingView = MainGridMenu.CreateJournalEntry;
            entity.FundRequestDetail = JournalList.SelectedItem;

            VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(entity);

            // Called only after navigation to the ledger creation view has been requested.
            CloseAfterSave();
        }
        private bool CanCreateVoucher()
        {
            // Re-queried each time SelectedItemChanged raises the command, so the button follows
            // the grid selection.
            return JournalList != null && JournalList.SelectedItem != null;
        }
        private void SelectedItemChanged(FrJournalVesDetRes item)
        {
            if (_createVoucherCommand != null)
            {
                _createVoucherCommand.RaiseCanExecuteChanged();
            }
        }
        private void NavigateToFundRequest(FrJournalVesDetRes parameter)
        {
            if (parameter != null)
            {
                // Both ReqFrom and ReqTo must have values, because .Value is read on each. The
                // range is widened to whole calendar years: a request from mid-way through one
                // year to part-way through the next gives 1 January of the first year to 31
                // December of the second.
                var listRequest = new Common.Model.Finance.FundReqPeriodListRequest
                {
                    FleetId = parameter.FleetId,
                    FrdStartDate = new DateTime(parameter.ReqFrom.Value.Year, 1, 1),
                    FrdEndDate = new DateTime(parameter.ReqTo.Value.Year, 12, 31),
                    FrdName = parameter.FleetName
                };

                var keyValuePairs = new System.Collections.Generic.Dictionary<string, object>
                {
                    { "FleetID", listRequest },
                    { "FrdID", parameter.FrdId }
                };

                VMService.ModuleNavigationService.AccountMaintenance.NavigateFundRequestStartView(keyValuePairs);
            }
        }
        private async void Export(VGridView gridView)
        {
            // Refused while any busy count is active, which includes a running search or export.
            if (JournalList != null && !IsBusy)
            {
                await ExportAsync(gridView);
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, $"Please wait for all data to be loaded for Export.");

                return;
            }
        }
        private async Task ExportAsync(VGridView dataGrid)
        {
            var fileName = "Fund Requests";
            // The header has two lines: the company id and vessel name, then the range in the
            // current culture's short date format. It reads FromDate.Value and ToDate.Value, so
            // both dates must be set.
            var header = $"FUND REQUESTS - {AccountingCompanyPreview.AccountingCompanyDetail.AccountingCompanyId} - {AccountingCompanyPreview.AccountingCompanyDetail.VesselName}\n {FromDate.Value.ToShortDateString()} To {ToDate.Value.ToShortDateString()}";

            Telerik.Windows.Documents.Spreadsheet.FormatProviders.IWorkbookFormatProvider formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            System.IO.Stream stream = new System.IO.MemoryStream();

            var workbook = Common.Module.Helper.Data.ExportGridHelper.CreateWorkbook(dataGrid, header);
            formatProvider.Export(workbook, stream);
            // The stream is rewound after writing, otherwise the download service would start
            // reading at its end.
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            // The file name is "Fund Requests" plus the provider's first supported extension.
            var response = new EvraTo.Contracts.Custom.Document.ShipSureDocumentDownloadResponse
            {
                ByteStream = stream,
                Identifier = fileName + formatProvider.SupportedExtensions.First()
            };

            string path = null;
            AddIsBusy();
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response,
                             new ProgressIndicator(), new Common.Model.CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, $"Data export failed.");
            }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, $"Data Exported successfully.");
                // Opens the saved file with the application the system associates with its type.
                System.Diagnostics.Process.Start(path);
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Child objects are cleaned up and fields nulled, so the view model must be refreshed
        /// again before further use.
        /// </summary>
        public override void Cleanup()
        {
            if (_journalList != null)
            {
                _journalList.Cleanup();
                _journalList = null;
            }

            if (_accountingCompanyPreview != null)
            {
                _accountingCompanyPreview.Cleanup();
                _accountingCompanyPreview = null;
            }

            if (_searchCommand != null)
            { _searchCommand = null; }

            if (_navigateFundRequestCommand != null)
            { _navigateFundRequestCommand = null; }

            if (_exportCommand != null)
            { _exportCommand = null; }

            _createVoucherCommand = null;

            _legerEntity = null;

            base.Cleanup();
        }


        #endregion
    }
}
