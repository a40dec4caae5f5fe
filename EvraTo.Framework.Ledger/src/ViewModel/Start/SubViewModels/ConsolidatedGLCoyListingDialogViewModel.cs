/*
 * Drives a dialog where the user picks one company from a parent-and-child company hierarchy, then
 * either opens a new ledger voucher for it or imports voucher lines from an Excel sheet. Refresh
 * receives either a ledger entity or an import dictionary and loads the hierarchy for the given
 * company id. Each change of selection starts a background load of that company's ledger entity,
 * which CreateVoucher awaits before acting. In the entity flow the loaded entity is cloned and a
 * ledger is opened by journal type and calling menu. In the import flow the first worksheet
 * becomes a DataTable, its lines are compressed and validated by the server, and either a voucher
 * opens with the validated lines or a workbook listing the errors is downloaded.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Formatting.FormatStrings;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.DataValidation;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Constants.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    /// <summary>
    /// State splits across two flows: _journalType and _mainGridMenu come from a ledger entity
    /// passed to Refresh, while _import and jrnType come from an import dictionary. CreateVoucher
    /// checks _import first to choose between them.
    /// </summary>
    public class ConsolidatedGLCoyListingDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Keeps the entity passed to Refresh; only its company preview, EntryType and CallingView
        /// are read.
        /// </summary>
        private LedgerCustomEntity _legerEntity;
        /// <summary>
        /// Built by GetLedgerEntityAsync for the current selection and cloned before every
        /// navigation, so this cached copy is never handed to a ledger directly; its ChhId is also
        /// read for previous-year journals.
        /// </summary>
        private LedgerCustomEntity _selectedCoylegerEntity;
        /// <summary>
        /// Set only by an entity Refresh; while it is null, every journal type comparison in
        /// CreateVoucher is false and its final branch runs.
        /// </summary>
        private JournalType? _journalType;
        private MainGridMenu _mainGridMenu;
        /// <summary>
        /// Set only by a dictionary Refresh; when true, CreateVoucher runs the Excel import instead
        /// of navigating.
        /// </summary>
        private bool _import;
        /// <summary>
        /// Journal type of the import flow, used to choose the interco or vessel importer and the
        /// ledger that importer opens.
        /// </summary>
        private JournalType jrnType;
        private RelayCommand _createVoucherCommand;
        /// <summary>
        /// Latest background entity load, replaced on each selection change and awaited by
        /// CreateVoucher.
        /// </summary>
        private Task _ledgerEntityTask;

        public ConsolidatedGLCoyListingDialogViewModel()
           : base(ConstantValues.ConsolidatedGLCoyListingTitle, ConstantValues.ConsolidatedGLCoyListingTitle, null)
        {
        }

        /// <summary>
        /// async void because it overrides a void method, so callers cannot await the hierarchy
        /// load.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter == null)
                return;

            // A LedgerCustomEntity brings the journal type and calling menu that CreateVoucher
            // later matches in pairs.
            if (parameter != null && parameter is LedgerCustomEntity)
            {
                _legerEntity = parameter as LedgerCustomEntity;
                if (_legerEntity != null && _legerEntity.AccCompPreview != null && !string.IsNullOrWhiteSpace(_legerEntity.AccCompPreview.AccountingCompanyId))
                {
                    this._journalType = _legerEntity.EntryType;
                    _mainGridMenu = _legerEntity.CallingView;
                    // The company list loads only when the entity carries a company preview.
                    await GetParentChildCoyListAsync(_legerEntity.AccCompPreview.AccountingCompanyId);
                }
            }

            // The import dictionary must hold IsImport (any value Convert.ToBoolean accepts),
            // TransactionTypeId (boxed so that it unboxes to JournalType) and AccountingCompanyId;
            // a missing key throws.
            if(parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                _import = Convert.ToBoolean(param["IsImport"]);
                jrnType = (JournalType) param["TransactionTypeId"];
                await GetParentChildCoyListAsync(param["AccountingCompanyId"].ToString());
            }
        }

        private List<AccCompanyHierarchyResponse> _parentChildCoyList;
        /// <summary>
        /// Bound list of the hierarchy; it is replaced as a whole rather than edited, so the setter
        /// raises the change.
        /// </summary>
        public List<AccCompanyHierarchyResponse> ParentChildCoyList
        {
            get { return _parentChildCoyList; }
            set { Set(() => ParentChildCoyList, ref _parentChildCoyList, value); }
        }

        private AccCompanyHierarchyResponse _selectedAccountingCompanyId;
        /// <summary>
        /// Holds the whole hierarchy row, of which only CoyId is read.
        /// </summary>
        public AccCompanyHierarchyResponse SelectedAccountingCompanyId
        {
            get
            {
                return _selectedAccountingCompanyId;
            }
            set
            {
                Set(() => SelectedAccountingCompanyId, ref _selectedAccountingCompanyId, value);
                // The ledger entity loads in the background, and CreateVoucher awaits that load
                // before using _selectedCoylegerEntity. The command's enablement depends only on
                // CoyId.
                _selectedCoylegerEntity = null;
                // The load restarts on every assignment, even when Set finds the value unchanged
                // and raises nothing.
                _ledgerEntityTask = GetLedgerEntityAsync();
                // Re-evaluates CanCreateVoucher, so the button follows the new selection at once,
                // before the entity load finishes.
                RaiseCommandChanges();

            }
        }

        /// <summary>
        /// Culture saved for RestoreCulture to put back on the current thread; null means there is
        /// nothing to restore.
        /// </summary>
        private CultureInfo _cultureToRestore;

        /// <summary>
        /// Clears the list first so the view empties while the request runs. On cancellation the
        /// empty list stays; other exceptions leave the method after the finally has dropped the
        /// busy count.
        /// </summary>
        private async Task GetParentChildCoyListAsync(string coyId)
        {
            ParentChildCoyList = new List<AccCompanyHierarchyResponse>();
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                ParentChildCoyList = await VMService.DataService.SSFinanceAPI
                          .GetAccCompanyHierarchyDetail(
                          coyId, true, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Each item is labelled as CoyId, a dash and VesselName; for example C01 and Alpha
            // become "C01 - Alpha". A null response skips labelling.
            if (ParentChildCoyList != null && ParentChildCoyList.Any())
            {
                ParentChildCoyList.ForEach(item => item.DisplayText = item.CoyId + " - " + item.VesselName);
            }

        }

        /// <summary>
        /// Runs the preview search and the detail fetch one after the other, then stores an entity
        /// only if the selection still has the company this call started with. Example: select A,
        /// then B before A's calls return; when A's load ends, B's id no longer matches A's, so A's
        /// result is dropped.
        /// </summary>
        private async Task GetLedgerEntityAsync()
        {
            if (SelectedAccountingCompanyId != null && !string.IsNullOrWhiteSpace(SelectedAccountingCompanyId.CoyId))
            {
                AccountingCompanySearchRequest accountingCompanyRequest = new AccountingCompanySearchRequest()
                {
                    AccountingCompanyId = SelectedAccountingCompanyId.CoyId
                };
                if (accountingCompanyRequest != null)
                {
                    List<AccountingCompanyPreview> accPreview = await GetAccCompanyDetailsAsync(accountingCompanyRequest);
                    AccCompanyDetail acccompnayDetail = await GetAccountingCompanyDetailsAsync(SelectedAccountingCompanyId.CoyId);
                    // With no preview, the entity stays empty.
                    if (accPreview != null && accPreview.Any() &&
                        SelectedAccountingCompanyId != null &&
                        SelectedAccountingCompanyId.CoyId == accountingCompanyRequest.AccountingCompanyId)
                    {
                        // Only the first preview is used; the detail may be null when its fetch
                        // was cancelled.
                        _selectedCoylegerEntity = new LedgerCustomEntity()
                        {
                            AccCompPreview = accPreview.FirstOrDefault(),
                            AccoutingCompanyDetails = acccompnayDetail
                        };
                    }
                }

            }

        }

        /// <summary>
        /// Searches active companies by role for one company id, using a vessel-type menu item
        /// whose identifier is that id and a default paged request. Returns an empty list, never
        /// null, when the call is cancelled or finds nothing; other exceptions propagate after the
        /// busy count is dropped.
        /// </summary>
        private async Task<List<AccountingCompanyPreview>> GetAccCompanyDetailsAsync(AccountingCompanySearchRequest request)
        { 
            List<AccountingCompanyPreview> response = new List<AccountingCompanyPreview>();
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                UserMenuItem userMenuItem = new UserMenuItem();
                userMenuItem.UserMenuItemType = UserMenuItemType.Vessel;
                userMenuItem.DisplayText = null;
                userMenuItem.Identifier = request.AccountingCompanyId;

                CorePagedRequest<GetActiveAccCompanyByRolePagedRequest> req = new CorePagedRequest<GetActiveAccCompanyByRolePagedRequest>(new PagedRequest(),
                       new GetActiveAccCompanyByRolePagedRequest
                       {
                           MenuItem = userMenuItem,
                           SearchRequest = request
                       });
                var details = await VMService.DataService.AccountsServiceCoreAPI
                    .GetActiveAccCompanyByRolePaged(req, token);
                if (details != null && details.Result != null && details.Result.Any())
                    response = details.Result.Select(x => x).ToList();
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            return response;
        }

        /// <summary>
        /// Returns the company record, or null when the request is cancelled.
        /// </summary>
        private async Task<AccCompanyDetail> GetAccountingCompanyDetailsAsync(string coyId)
        {
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                return await VMService.DataService.AccountsServiceCoreAPI
                   .GetAccountingCompanyById(coyId, token);

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            return null;
        }

        /// <summary>
        /// Created lazily, so the getter never returns null and RaiseCommandChanges can rely on it;
        /// Cleanup drops it, so a later read builds a fresh command.
        /// </summary>
        public RelayCommand CreateVoucherCommand
        {
            get
            {
                if (_createVoucherCommand == null)
                    _createVoucherCommand = new RelayCommand(CreateVoucher, CanCreateVoucher);
                return _createVoucherCommand;
            }
        }

        /// <summary>
        /// Depends only on a selected company with a non-blank CoyId, not on whether its ledger
        /// entity has loaded, which is why CreateVoucher awaits the load itself.
        /// </summary>
        private bool CanCreateVoucher()
        {
            return SelectedAccountingCompanyId != null && !string.IsNullOrWhiteSpace(SelectedAccountingCompanyId.CoyId);
        }

        /// <summary>
        /// async void as a command handler. It first waits for the latest entity load and ignores
        /// any failure of it; a failed or cancelled load leaves _selectedCoylegerEntity null.
        /// </summary>
        private async void CreateVoucher()
        {
            if (_ledgerEntityTask != null)
            {
                try
                {
                    await _ledgerEntityTask;
                }
                catch (Exception)
                { }
            }
            // Interco journal types go to the interco importer and all other types to the vessel
            // importer; the dialog closes after either, whatever the import's outcome.
            if (_import)
            {
                if(jrnType == JournalType.IntercoVoucher || jrnType == JournalType.IntercoAccruals)
                {
                    await RequestSaveIntercoJournal(jrnType, SelectedAccountingCompanyId.CoyId);
                }
                else
                {
                    await RequestSaveJournal(jrnType, SelectedAccountingCompanyId.CoyId);
                }
                CloseAfterSave();
                return;
            }
            // When no entity was loaded for the selection, the entity flow does nothing and the
            // dialog stays open.
            if (_selectedCoylegerEntity != null)
            {
                // Cloned so the cached entity keeps its values if another voucher is created from
                // the same selection.
                var newEntity = (LedgerCustomEntity)_selectedCoylegerEntity.Clone();
                newEntity.IsConsolidatedGLView = true;
                // && binds tighter than ||, so this reads as (previous-year journal from its menu)
                // or (previous-year reversal from its menu).
                if (_journalType == JournalType.CreatePreviousYearJournal &&
                    _mainGridMenu == MainGridMenu.CreatePreviousYearJournalEntry ||
                    _journalType == JournalType.CreatePreviousYearReversal &&
                    _mainGridMenu == MainGridMenu.CreatePreviousYearReversalEntry)
                {
                    newEntity.EntryType = _journalType;
                    newEntity.VoucherNo = null;
                    newEntity.CallingView = _mainGridMenu;
                    // Awaited because it fetches the retained-earnings account before navigating;
                    // a blank ChhId is passed as null.
                    await OpenNewPreviousYearJournal(
                        newEntity,
                        _selectedCoylegerEntity.AccoutingCompanyDetails == null || string.IsNullOrWhiteSpace(_selectedCoylegerEntity.AccoutingCompanyDetails.ChhId) ?
                        null : _selectedCoylegerEntity.AccoutingCompanyDetails.ChhId);
                }
                else if (_journalType == JournalType.ReversingEntry && _mainGridMenu == MainGridMenu.CreateReversingEntry)
                {
                    newEntity.IsReversalEntry = true;
                    newEntity.EntryType = JournalType.ReversingEntry;
                    newEntity.VoucherNo = null;
                    newEntity.CallingView = MainGridMenu.CreateReversingEntry;
                    // Reversing entries open through the reversal ledger and are flagged with
                    // IsReversalEntry; the interco and fallback branches use the vessel ledger.
                    VMService.ModuleNavigationService.Ledger.CreateReversalAccountLedger(newEntity);
                }
                else if (_journalType == JournalType.IntercoVoucher && _mainGridMenu == MainGridMenu.IntercoVoucher)
                {
                    newEntity.EntryType = JournalType.IntercoVoucher;
                    newEntity.VoucherNo = null;
                    newEntity.CallingView = MainGridMenu.IntercoVoucher;
                    VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(newEntity);
                }
                else if (_journalType == JournalType.IntercoAccruals && _mainGridMenu == MainGridMenu.IntercoAccruals)
                {
                    newEntity.EntryType = JournalType.IntercoAccruals;
                    newEntity.VoucherNo = null;
                    newEntity.CallingView = MainGridMenu.IntercoAccruals;
                    VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(newEntity);
                }
                else
                {
                    newEntity.EntryType = _journalType;
                    newEntity.VoucherNo = null;
                    newEntity.CallingView = _mainGridMenu;
                    VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(newEntity);
                }
                // Runs after every branch, including when OpenNewPreviousYearJournal only showed
                // its alert.
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Navigation for previous-year entries requires a retained-earnings account on the
        /// company's chart header. A cancelled request leaves the account null and so shows the
        /// same alert as a missing account; an EntryType other than the two previous-year types
        /// opens nothing.
        /// </summary>
        private async Task OpenNewPreviousYearJournal(LedgerCustomEntity ledgerCustomEntity, string chartHeaderId)
        {
            string retainedEarningAccount = null;

            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                retainedEarningAccount = await VMService.DataService.AccountsServiceCoreAPI
                                                     .GetRetainedEarningsAccount(chartHeaderId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (string.IsNullOrWhiteSpace(retainedEarningAccount))
            {
                VMService.DialogService.Alert("The Retained-Earnings account has not been specified for the accounting company.");
            }
            else
            {
                if (ledgerCustomEntity.EntryType == JournalType.CreatePreviousYearJournal)
                {
                    VMService.ModuleNavigationService.Ledger.CreateVesselPreviousYearJournalLedger(ledgerCustomEntity);
                }
                else if (ledgerCustomEntity.EntryType == JournalType.CreatePreviousYearReversal)
                {
                    VMService.ModuleNavigationService.Ledger.CreateVesselPreviousYearReversalLedger(ledgerCustomEntity);
                }
            }
        }

        /// <summary>
        /// Refreshes the voucher button's enabled state before the base class raises its own
        /// commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (CreateVoucherCommand != null)
            {
                CreateVoucherCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Vessel import: asks for a file, reads its first worksheet, checks every column header
        /// against the configured vessel column list, turns each non-blank row into a request line
        /// and has the server validate the lines for SelectedAccountingCompanyId.
        /// </summary>
        private async Task RequestSaveJournal(JournalType journalType, string coyId)
        {
            // Takes the path from the shared file dialog helper; a path that cannot be opened
            // fails at File.OpenRead and lands in the outer catch.
            string file = SharedFunctions.ValidateOpenFileDialog();
            AddIsBusy();
            try
            {
                Workbook workbook = new Workbook();
                using (Stream stream = File.OpenRead(file))
                {
                    var provider = new XlsxFormatProvider();
                    // Import returns a new workbook, replacing the empty one created above.
                    workbook = provider.Import(stream);
                }

                List<VesselVoucherDetailLineRequest> importRequest = null;
                List<VesselVoucherDetailLineRequest> validationErrors = null;
                string error;
                // ConvertExcelToDataTable returns its table even on error, so data holds whatever
                // columns and rows were read before the failure.
                DataTable data = ConvertExcelToDataTable(workbook.Worksheets[0], out error);
                if (data == null && !string.IsNullOrEmpty(error))
                    return;

                // A sheet with no columns, or with headers but no data rows, ends the import
                // without a message.
                if (data.Columns == null || data.Columns.Count == 0 || data.Rows.Count == 0)
                    return;

                var inputFileColumnNames = data.Columns.Cast<DataColumn>().Select(dc => dc.ColumnName).ToList();
                // Only checks that each file column is a known name. A known column left out of
                // the file passes here, but the row lookups below then throw and the outer catch
                // shows the exception message.
                foreach (var name in inputFileColumnNames)
                {
                    if (!SettingsHelper.VesselColumnNameList.Any(columnName => columnName.Equals(name)))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Voucher creation has failed due to invalid file format.");
                        RemoveIsBusy();
                        return;
                    }
                }

                importRequest = new List<VesselVoucherDetailLineRequest>();
                foreach (DataRow dr in data.Rows)
                {
                    // A row is kept when at least one of its cells has non-whitespace text; fully
                    // blank rows are skipped.
                    if (!dr.ItemArray.Any(x => !string.IsNullOrWhiteSpace(x.ToString())))
                        continue;

                    var item = new VesselVoucherDetailLineRequest();
                    // Dates and amounts are parsed from the cell's displayed text with Convert in
                    // the current culture, and text that does not parse throws to the outer catch.
                    // A blank Ref becomes an empty string, blank optional columns become null, and
                    // DR, CR, Curr and Text keep their text as read.
                    item.TransactionDate = string.IsNullOrWhiteSpace(dr["Trans Date"].ToString()) ? null : Convert.ToDateTime(dr["Trans Date"]);
                    item.DrAccount = dr["DR Account"].ToString();
                    item.CrAccount = dr["CR Account"].ToString();
                    item.OrigAmount = string.IsNullOrWhiteSpace(dr["Orig Amount"].ToString()) ? null : Convert.ToDecimal(dr["Orig Amount"]);
                    item.Curr = dr["Curr"].ToString();
                    item.Ref = !string.IsNullOrWhiteSpace(dr["Ref"].ToString()) ? dr["Ref"].ToString() : string.Empty;
                    item.Text = dr["Text"].ToString();
                    item.Claims = !string.IsNullOrWhiteSpace(dr["Claims"].ToString()) ? dr["Claims"].ToString() : null;
                    item.Seasonal = !string.IsNullOrWhiteSpace(dr["Seasonal"].ToString()) ? dr["Seasonal"].ToString() : null;
                    item.Nationality = !string.IsNullOrWhiteSpace(dr["Nationality"].ToString()) ? dr["Nationality"].ToString() : null;
                    item.Rank = !string.IsNullOrWhiteSpace(dr["Rank"].ToString()) ? dr["Rank"].ToString() : null;
                    item.Vessel = !string.IsNullOrWhiteSpace(dr["Vessel"].ToString()) ? dr["Vessel"].ToString() : null;
                    item.General1 = !string.IsNullOrWhiteSpace(dr["General 1"].ToString()) ? dr["General 1"].ToString() : null;
                    item.General3 = !string.IsNullOrWhiteSpace(dr["General 3"].ToString()) ? dr["General 3"].ToString() : null;
                    importRequest.Add(item);
                }

                // Reached when every data row was blank.
                if (importRequest == null || !importRequest.Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Selected Excel file does not contain lines to import");
                    return;
                }

                try
                {
                    // Numbers lines from 1 in file order after blank rows are skipped, so a number
                    // counts only kept rows; the server's answers are matched back by this number.
                    for (int i = 0; i < importRequest.Count; i++)
                    {
                        importRequest[i].LineNumber = i + 1;
                    }

                    // Null properties are left out of the JSON, which CompressToMemoryStream then
                    // deflates and Base64-encodes.
                    string serializeJSON = JsonConvert.SerializeObject(importRequest, Formatting.Indented,
                        new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                    string detailAccountRequest = CompressToMemoryStream(serializeJSON);

                    ValidateVesselVoucherDetailsResponse res = null;
                    CancellationToken token = CreateCurrentCancelationToken();
                    AddIsBusy();
                    try
                    {
                        // Any exception, cancellation included, leaves res null; the check below
                        // tells the two apart by this token.
                        res = await VMService.DataService.SSFinanceAPI.ValidateVesselVoucherDetails(
                            new ValidateVesselVoucherDetailsRequest
                            {
                                AccountingCompanyId = SelectedAccountingCompanyId.CoyId,
                                DetailAccountRequest = detailAccountRequest
                            },
                            token);
                    }
                    catch (Exception)
                    { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (res != null && res.IsError)
                    {
                        // The balance message appears only when the server sends both the
                        // difference and the company currency; for example a difference of 12.50
                        // with USD reads "off by amount 12.50 USD".
                        if (res.BalanceDifference.HasValue && !string.IsNullOrEmpty(res.CoyCurrency))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning,
                                string.Format("The voucher could not be imported as the functional balance is off by amount {0} {1}.", res.BalanceDifference.Value, res.CoyCurrency));
                        }
                        // Error lines are kept for the error workbook, not for a voucher.
                        validationErrors = res.DetailsList;
                    }
                    else if (res != null && res.DetailsList != null && res.DetailsList.Any())
                    {
                        var uniqueLineNum = res.DetailsList.Select(x => x.LineNumber).ToList();
                        importRequest.RemoveAll(x => uniqueLineNum.Any(y => y == x.LineNumber));
                        importRequest.AddRange(res.DetailsList);
                        importRequest = importRequest.OrderBy(x => x.LineNumber).ToList();
                    }
                    else
                    {
                        // Any response that is not an error and has no detail lines ends the
                        // import. A failed call answers null and is reported; a cancelled call
                        // ends silently.
                        if (res == null && !token.IsCancellationRequested)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Voucher creation has failed as the lines could not be validated.");
                        }
                        return;
                    }
                }
                catch (Exception)
                { }

                // Any exception in the validation block above is ignored, so flow arrives here
                // with whatever validationErrors and importRequest held at that point. When error
                // lines exist, the error workbook is downloaded and no voucher opens.
                if (validationErrors != null)
                {
                    ConvertDataToExcelAndDownLoad(validationErrors, data);
                }
                else if (importRequest != null && importRequest.Any())
                {
                    // Clones the selected company's loaded entity and clears VoucherNo on the
                    // copy, as every navigation in this class does.
                    var newEntity = (LedgerCustomEntity)_selectedCoylegerEntity.Clone();
                    newEntity.VoucherNo = null;
                    // Maps each line to the ledger's line type, turning the Errors text into a
                    // StringBuilder; LineNumber is carried, so the order set above is kept.
                    newEntity.VesselVoucherLineExcelRequest = importRequest.Select(x => new VesselVoucherDetailLine
                    {
                        Claims = x.Claims,
                        CR_Account = x.CrAccount,
                        DR_Account = x.DrAccount,
                        Curr = x.Curr,
                        Trans_Date = x.TransactionDate,
                        Orig_Amount = x.OrigAmount,
                        Text = x.Text,
                        Ref = x.Ref,
                        Errors = new StringBuilder(x.Errors),
                        General1 = x.General1,
                        General3 = x.General3,
                        LineNumber = x.LineNumber,
                        Nationality = x.Nationality,
                        Rank = x.Rank,
                        Seasonal = x.Seasonal,
                        Vessel = x.Vessel
                    }).ToList();
                    newEntity.HasImportLines = true;

                    // Only JournalEntry and ReversingEntry open a ledger here; any other type
                    // builds the entity and opens nothing.
                    if (journalType == JournalType.JournalEntry)
                    {
                        newEntity.EntryType = JournalType.JournalEntry;
                        newEntity.CallingView = MainGridMenu.CreateJournalEntry;
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountConsolidatedLedger(newEntity);
                    }
                    else if (journalType == JournalType.ReversingEntry)
                    {
                        newEntity.EntryType = JournalType.ReversingEntry;
                        newEntity.CallingView = MainGridMenu.CreateReversingEntry;
                        VMService.ModuleNavigationService.Ledger.CreateReversalAccountConsolidatedLedger(newEntity);
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Selected Excel file does not contain lines to import");
                }
            }
            catch (Exception ex)
            {
                // The HResult compared here is the one the code pairs with a file held by another
                // process; every other failure shows its own message.
                if (ex != null && ex.HResult == -2147024864)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Can not import file, \r\nbecause it is being used by another process.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, ex.Message);
                }
            }
            finally
            {
                // Drops the busy count taken at the start; early returns inside the try pass
                // through here too.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Interco import follows the same steps as RequestSaveJournal, but checks headers against
        /// the interco column list, wraps the account columns as account objects, sends the journal
        /// type to the server and shows no balance-difference message.
        /// </summary>
        private async Task RequestSaveIntercoJournal(JournalType journalType, string coyId)
        {
            string file = SharedFunctions.ValidateOpenFileDialog();
            AddIsBusy();
            try
            {
                Workbook workbook = new Workbook();
                using (Stream stream = File.OpenRead(file))
                {
                    var provider = new XlsxFormatProvider();
                    workbook = provider.Import(stream);
                }

                List<GeneralLedgerIntercoVoucherDetail> importRequest = null;
                List<GeneralLedgerIntercoVoucherDetail> validationErrors = null;
                string error;
                DataTable data = ConvertExcelToDataTable(workbook.Worksheets[0], out error);
                if (data == null && !string.IsNullOrEmpty(error))
                    return;

                if (data.Columns == null || data.Columns.Count == 0 || data.Rows.Count == 0)
                    return;

                var inputFileColumnNames = data.Columns.Cast<DataColumn>().Select(dc => dc.ColumnName).ToList();
                foreach (var name in inputFileColumnNames)
                {
                    if (!ConstantValues.IntercoColumnNameList.Any(columnName => columnName.Equals(name)))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Voucher creation has failed due to invalid file format.");
                        RemoveIsBusy();
                        return;
                    }
                }

                importRequest = new List<GeneralLedgerIntercoVoucherDetail>();
                foreach (DataRow dr in data.Rows)
                {
                    if (!dr.ItemArray.Any(x => !string.IsNullOrWhiteSpace(x.ToString())))
                        continue;

                    var item = new GeneralLedgerIntercoVoucherDetail();
                    item.TransactionDate = string.IsNullOrWhiteSpace(dr["Trans Date"].ToString()) ? null : Convert.ToDateTime(dr["Trans Date"]);
                    // A blank DR or CR cell gives a null account rather than an account with an
                    // empty id.
                    item.DebitAccount = string.IsNullOrWhiteSpace(dr["DR Account"].ToString())
                        ? null
                        : new GeneralLedgerVoucherAccount { AccountId = dr["DR Account"].ToString() };
                    item.CreditAccount = string.IsNullOrWhiteSpace(dr["CR Account"].ToString())
                        ? null
                        : new GeneralLedgerVoucherAccount { AccountId = dr["CR Account"].ToString() };
                    item.Amount = string.IsNullOrWhiteSpace(dr["Orig Amount"].ToString()) ? null : Convert.ToDecimal(dr["Orig Amount"]);
                    item.CurrencyId = dr["Curr"].ToString();
                    item.Reference = !string.IsNullOrWhiteSpace(dr["Ref"].ToString()) ? dr["Ref"].ToString() : string.Empty;
                    item.Remarks = dr["Text"].ToString();
                    // Inter Company and Inter Company Account are read as text, whether blank or
                    // not.
                    item.IntercoCoyId = dr["Inter Company"].ToString();
                    item.IntercoAccountId = dr["Inter Company Account"].ToString();
                    importRequest.Add(item);
                }

                if (importRequest == null || !importRequest.Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Selected Excel file does not contain lines to import");
                    return;
                }

                try
                {
                    for (int i = 0; i < importRequest.Count; i++)
                    {
                        importRequest[i].LineNumber = i + 1;
                    }

                    string serializeJSON = JsonConvert.SerializeObject(importRequest, Formatting.Indented,
                        new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                    string detailAccountRequest = CompressToMemoryStream(serializeJSON);

                    ValidateInterCoVoucherImportDetailsResponse res = null;
                    CancellationToken token = CreateCurrentCancelationToken();
                    AddIsBusy();
                    try
                    {
                        res = await VMService.DataService.SSFinanceAPI.ValidateInterCoImportVoucherDetails(
                            new ValidateInterCoVoucherImportDetailsRequest
                            {
                                AccountingCompanyId = SelectedAccountingCompanyId.CoyId,
                                VoucherDetails = detailAccountRequest,
                                JournalType = EnumsHelper.GetKeyValue<JournalType>(journalType)
                            },
                            token);
                    }
                    catch (Exception)
                    { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (res != null && res.IsError)
                    {
                        validationErrors = res.DetailsList;
                    }
                    else if (res != null && res.DetailsList != null && res.DetailsList.Any())
                    {
                        // LineNumber is nullable on these lines and is read with .Value, so each
                        // server line must carry a number.
                        var uniqueLineNum = res.DetailsList.Select(x => x.LineNumber.Value).ToList();
                        importRequest.RemoveAll(x => uniqueLineNum.Any(y => y == x.LineNumber));
                        importRequest.AddRange(res.DetailsList);
                        importRequest = importRequest.OrderBy(x => x.LineNumber).ToList();
                    }
                    else
                    {
                        // A null response or an empty detail list ends the import. A failed call
                        // answers null and is reported; a cancelled call ends silently.
                        if (res == null && !token.IsCancellationRequested)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Voucher creation has failed as the lines could not be validated.");
                        }
                        return;
                    }
                }
                catch (Exception)
                { }

                if (validationErrors != null)
                {
                    ConvertInterCoDataToExcelAndDownLoad(validationErrors, data);
                }
                else if (importRequest != null && importRequest.Any())
                {
                    var newEntity = (LedgerCustomEntity)_selectedCoylegerEntity.Clone();
                    newEntity.VoucherNo = null;
                    // Rebuilds each line as a new object carrying the file's values together with
                    // fields the server filled in, such as the extra amounts, account and company
                    // names and InterCoChhId.
                    newEntity.GeneralLedgerIntercoVoucherDetail = importRequest.Select(x => new GeneralLedgerIntercoVoucherDetail
                    {
                        Amount = x.Amount,
                        AmountEuro = x.AmountEuro,
                        AmountLocal = x.AmountLocal,
                        AmountUSD = x.AmountUSD,
                        AmountBase = x.AmountBase,
                        BalancingIntercoAccountId = x.BalancingIntercoAccountId,
                        BalancingIntercoAccountName = x.BalancingIntercoAccountName,
                        DebitAccount = x.DebitAccount,
                        CreditAccount = x.CreditAccount,
                        IntercoAccountId = x.IntercoAccountId,
                        IntercoAccountName = x.IntercoAccountName,
                        MainIntercoAccountName = x.MainIntercoAccountName,
                        MainIntercoAccountId = x.MainIntercoAccountId,
                        IntercoCoyId = x.IntercoCoyId,
                        IntercoCoyName = x.IntercoCoyName,
                        InterCoChhId = x.InterCoChhId,
                        CurrencyId = x.CurrencyId,
                        RecordNo = x.RecordNo,
                        Reference = x.Reference,
                        Remarks = x.Remarks,
                        TransactionDate = x.TransactionDate,
                        VoucherJournalType = x.VoucherJournalType,
                        LineNumber = x.LineNumber
                    }).ToList();
                    newEntity.HasImportLines = true;

                    // Both interco types open the vessel ledger and differ only in EntryType and
                    // CallingView; any other type opens nothing.
                    if (journalType == JournalType.IntercoVoucher)
                    {
                        newEntity.EntryType = JournalType.IntercoVoucher;
                        newEntity.CallingView = MainGridMenu.IntercoVoucher;
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(newEntity);
                    }
                    else if (journalType == JournalType.IntercoAccruals)
                    {
                        newEntity.EntryType = JournalType.IntercoAccruals;
                        newEntity.CallingView = MainGridMenu.IntercoAccruals;
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(newEntity);
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Selected Excel file does not contain lines to import");
                }
            }
            catch (Exception ex)
            {
                if (ex != null && ex.HResult == -2147024864)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Can not import file, \r\nbecause it is being used by another process.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, ex.Message);
                }
            }
            finally
            {
                RemoveIsBusy();
            }
        }


        /// <summary>
        /// Puts back the saved culture once and clears it, so a second call does nothing.
        /// </summary>
        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }


        /// <summary>
        /// Builds a vessel template's header row and input rules: a 32 pt header row with the
        /// header style, column formatting and the configured names, then validation on data rows 1
        /// to 10000. Column 0 takes dates shown as dd MMM yyyy, column 3 decimals shown as 0.00
        /// below 9999999999.00, column 4 text of exactly three characters, and columns 5 to 13 are
        /// formatted as text.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet)
        {

            var columnList = SettingsHelper.VesselColumnNameList;


            worksheet.Rows[0].SetHeight(new RowHeight((PointToPixelConverter(32)), true));

            // Style names belong to a workbook, so the style is added to this workbook before
            // cells refer to it by name.
            CellStyle style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            style = SpreadsheetHelper.SetGridHeaderRowStyle(style);

            SetFormatForColumn(worksheet, columnList.Count());

            for (int i = 0; i < columnList.Count; i++)
            {
                worksheet.Cells[0, i].SetValue(columnList[i]);
                worksheet.Cells[0, i].SetStyleName("GridHeaderRowStyle");
            }
            CellIndex cellIndex = new CellIndex(1, 0);
            NumberDataValidationRuleContext ruleContext = new NumberDataValidationRuleContext(worksheet, cellIndex);

            ruleContext.InputMessageTitle = "Transaction Date";
            ruleContext.InputMessageContent = "Enter value in date format.";
            ruleContext.ErrorStyle = ErrorStyle.Stop;
            ruleContext.ErrorAlertTitle = "Invalid input";
            ruleContext.ErrorAlertContent = "Enter valid value in date format.";

            // The date rule takes its messages and stop style from the number rule context built
            // above.
            DateDataValidationRule validationRule = new DateDataValidationRule(ruleContext);
            worksheet.Cells[1, 0, 10000, 0].SetDataValidationRule(validationRule);
            worksheet.Cells[1, 0, 10000, 0].SetFormat(new CellValueFormat("dd MMM yyyy"));

            CellIndex cellIndex1 = new CellIndex(1, 3);
            NumberDataValidationRuleContext ruleContext1 = new NumberDataValidationRuleContext(worksheet, cellIndex1);

            ruleContext1.InputMessageTitle = "Orignal Amount";
            ruleContext1.InputMessageContent = "Enter value in decimal format and less than or equal to 9999999999.00.";
            ruleContext1.ErrorStyle = ErrorStyle.Stop;
            ruleContext1.ErrorAlertTitle = "Invalid input";
            ruleContext1.ErrorAlertContent = "Enter valid value.Enter value in decimal format and value cannot be greater than 9999999999.00.";

            ruleContext1.ComparisonOperator = ComparisonOperator.LessThan;
            ruleContext1.Argument1 = "9999999999.00";

            DecimalDataValidationRule validationRule1 = new DecimalDataValidationRule(ruleContext1);
            worksheet.Cells[1, 3, 10000, 3].SetDataValidationRule(validationRule1);
            worksheet.Cells[1, 3, 10000, 3].SetFormat(new CellValueFormat("0.00"));

            CellIndex cellIndex2 = new CellIndex(0, 0);
            NumberDataValidationRuleContext ruleContext2 = new NumberDataValidationRuleContext(worksheet, cellIndex2);

            ruleContext2.InputMessageTitle = "Currency";
            ruleContext2.InputMessageContent = "Enter Currency of length 3 char";
            ruleContext2.ErrorStyle = ErrorStyle.Stop;
            ruleContext2.ErrorAlertTitle = "Invalid input";
            ruleContext2.ErrorAlertContent = "Enter Currency of length 3 char.";
            ruleContext2.ComparisonOperator = ComparisonOperator.EqualsTo;
            ruleContext2.Argument1 = "3";

            TextLengthDataValidationRule validationRule2 = new TextLengthDataValidationRule(ruleContext2);
            worksheet.Cells[1, 4, 10000, 4].SetDataValidationRule(validationRule2);
            // "@" is the text format, so entries in these columns stay as typed rather than being
            // turned into numbers or dates.
            worksheet.Cells[1, 5, 10000, 13].SetFormat(new CellValueFormat("@"));

        }


        /// <summary>
        /// Sets each column from 0 to columnCount - 1 to Arial, wrapped text, 8 pt (about 10.67
        /// px), locked, and 60 pt wide (80 px).
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, int columnCount)
        {
            var fontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));
            for (int i = 0; i < columnCount; i++)
            {
                worksheet.Columns[i].SetFontFamily(fontFamily);
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[i].SetIsLocked(true);
                worksheet.Columns[i].SetWidth(new ColumnWidth((PointToPixelConverter(60)), false));
            }
        }

        /// <summary>
        /// Converts points to pixels at 96 pixels per inch: a point is 1/72 inch, so pixels =
        /// points / 0.75. Example: 32 pt gives 42.67 px.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// Reads the sheet into a DataTable of strings, where row 0 gives the column names and each
        /// later row gives a data row. Indices start at 0 and run for the used range's column and
        /// row counts, so a used range of 4 columns by 6 rows gives 4 columns and data rows 1 to 5.
        /// Errors go to errorsInImport, yet the table built so far is still returned; a repeated
        /// header name, for example, throws when added and leaves the earlier columns.
        /// </summary>
        private DataTable ConvertExcelToDataTable(Worksheet worksheet, out string errorsInImport)
        {
            DataTable dt = new DataTable();
            var fileFailedError = "Can not import file \r\n" +
                              "because it is being used by another process.";

            var failMessage = "Import failed";

            errorsInImport = null;

            try
            {
                if (worksheet != null && worksheet.Rows != null && worksheet.Rows.Count > 0)
                {
                    var columnNumber = worksheet.UsedCellRange.ColumnCount;
                    for (int j = 0; j < worksheet.UsedCellRange.ColumnCount; j++)
                    {
                        CellSelection cell = worksheet.Cells[0, j];
                        string columnName = cell.GetValue().Value.RawValue.ToString();
                        dt.Columns.Add(columnName);

                    }
                    for (int i = 1; i < worksheet.UsedCellRange.RowCount; i++)
                    {
                        object[] values = new object[worksheet.UsedCellRange.ColumnCount];
                        for (int j = 0; j < worksheet.UsedCellRange.ColumnCount; j++)
                        {
                            CellSelection cell = worksheet.Cells[i, j];
                            ICellValue cellValue = cell.GetValue().Value;
                            CellValueFormat format1 = cell.GetFormat().Value;
                            CellValueFormatResult formatResult1 = format1.GetFormatResult(cellValue);
                            // InfosText is the text the cell's format produces, so a date cell
                            // arrives as its displayed text, which the importers then parse back
                            // with Convert.
                            var actVal = formatResult1.InfosText;
                            values[j] = actVal;
                        }
                        dt.Rows.Add(values);
                    }
                }
                else
                {
                    // An empty sheet is turned into an exception so that it shares the catch
                    // below, which then replaces this message with the generic failure text.
                    errorsInImport = "Can not read file";
                    throw new FileNotFoundException(errorsInImport);
                }
            }
            catch (Exception e)
            {
                if (e != null && e.HResult == -2147024864)
                {
                    errorsInImport = fileFailedError;
                }
                else
                {
                    errorsInImport = failMessage;
                }
            }
            return dt;
        }

        /// <summary>
        /// Builds a workbook listing the failed vessel lines and downloads it. The error table
        /// copies the import table's columns, drops its rows and adds an Error column, and each
        /// server line fills one row. The sheet's header comes from the configured vessel column
        /// list plus Error, while cell values are written in the error table's column order.
        /// </summary>
        public async void ConvertDataToExcelAndDownLoad(object validationErrors, DataTable data)
        {
            var errorTable = new DataTable();
            errorTable = data.Copy();
            errorTable.Clear();
            errorTable.Columns.Add("Error", typeof(string));
            // validationErrors is cast with as and must be a List of
            // VesselVoucherDetailLineRequest, because a null cast result cannot be enumerated;
            // this loop runs outside the try.
            foreach (VesselVoucherDetailLineRequest row in validationErrors as List<VesselVoucherDetailLineRequest>)
            {
                var newOrder = errorTable.NewRow();
                newOrder["Trans Date"] = row.TransactionDate;
                newOrder["DR Account"] = row.DrAccount;
                newOrder["CR Account"] = row.CrAccount;
                newOrder["Orig Amount"] = row.OrigAmount;
                newOrder["Curr"] = row.Curr;
                newOrder["Ref"] = row.Ref;
                newOrder["Text"] = row.Text;
                newOrder["Claims"] = row.Claims;
                newOrder["Seasonal"] = row.Seasonal;
                newOrder["Nationality"] = row.Nationality;
                newOrder["Rank"] = row.Rank;
                newOrder["Vessel"] = row.Vessel;
                newOrder["General 1"] = row.General1;
                newOrder["General 3"] = row.General3;
                newOrder["Error"] = row.Errors;

                errorTable.Rows.Add(newOrder);
            }


            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    Workbook workbookOutput = new Workbook();
                    Worksheet worksheet = workbookOutput.Worksheets.Add();
                    // Undo history is turned off, since this workbook is only built and exported.
                    workbookOutput.History.IsEnabled = false;

                    var columnList = SettingsHelper.VesselColumnNameList;

                    worksheet.Rows[0].SetHeight(new RowHeight((PointToPixelConverter(32)), true));

                    CellStyle style = workbookOutput.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                    style = SpreadsheetHelper.SetGridHeaderRowStyle(style);

                    SetFormatForColumn(worksheet, columnList.Count());

                    for (int i = 0; i < columnList.Count; i++)
                    {
                        worksheet.Cells[0, i].SetValue(columnList[i]);
                        worksheet.Cells[0, i].SetStyleName("GridHeaderRowStyle");
                    }
                    // Error takes the column after the last configured name and gets a width of
                    // 200.
                    worksheet.Cells[0, columnList.Count].SetValue("Error");
                    worksheet.Cells[0, columnList.Count].SetStyleName("GridHeaderRowStyle");
                    worksheet.Columns[columnList.Count].SetWidth(new ColumnWidth(200, true));

                    for (int i = 0; i < errorTable.Rows.Count; i++)
                    {
                        for (int j = 0; j < errorTable.Columns.Count; j++)
                        {
                            // Every value is written as text, and empty cells come out as empty
                            // strings because DBNull converts to an empty string.
                            worksheet.Cells[i + 1, j].SetValue(errorTable.Rows[i].ItemArray[j].ToString());
                        }
                    }
                    formatProvider.Export(workbookOutput, stream);
                    // Rewinds the stream so the download reads the export from its start.
                    stream.Seek(0, SeekOrigin.Begin);

                    // The file name is the fixed text plus the provider's first supported
                    // extension, the xlsx one.
                    var request = new ShipSureDocumentDownloadResponse
                    {
                        ByteStream = stream,
                        Identifier = ("Import File Template With Errors" + formatProvider.SupportedExtensions.First())
                    };
                    // Open
                    string destinationPath = await VMService.DataService.DocumentService
                      .ProcessDocumentDownload(request,
                      new ProgressIndicator(), new CustomQueueRequest()
                      {
                          HideDownloadedDocumentOnUI = false
                      });


                    RemoveIsBusy();
                    RestoreCulture();
                    // Only a non-empty destination path counts as a finished download and leads to
                    // the success alert.
                    if (!string.IsNullOrEmpty(destinationPath))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully");
                        // Hands the saved path to Process.Start to open the file.
                        Process.Start(destinationPath);
                    }
                }
            }
            catch (Exception ex)
            {
                // Export and download failures are logged rather than shown to the user.
                ServiceLocator.Current.GetInstance<ILoggerService>().Error(
                    "An error occurred exporting.", ex.Message, ex);
            }
            finally
            {
                // Make sure busy is removed
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Interco counterpart of ConvertDataToExcelAndDownLoad: it uses the interco column list,
        /// writes account ids or empty text for a missing account, and adds the two inter-company
        /// columns.
        /// </summary>
        public async void ConvertInterCoDataToExcelAndDownLoad(object validationErrors, DataTable data)
        {
            var errorTable = new DataTable();
            errorTable = data.Copy();
            errorTable.Clear();
            errorTable.Columns.Add("Error", typeof(string));
            foreach (GeneralLedgerIntercoVoucherDetail row in validationErrors as List<GeneralLedgerIntercoVoucherDetail>)
            {
                var newOrder = errorTable.NewRow();
                newOrder["Trans Date"] = row.TransactionDate;
                newOrder["DR Account"] = row.DebitAccount != null ? row.DebitAccount.AccountId : string.Empty;
                newOrder["CR Account"] = row.CreditAccount != null ? row.CreditAccount.AccountId : string.Empty;
                newOrder["Orig Amount"] = row.Amount;
                newOrder["Curr"] = row.CurrencyId;
                newOrder["Ref"] = row.Reference;
                newOrder["Text"] = row.Remarks;
                newOrder["Inter Company"] = row.IntercoCoyId;
                newOrder["Inter Company Account"] = row.IntercoAccountId;
                newOrder["Error"] = row.Errors;

                errorTable.Rows.Add(newOrder);
            }


            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    Workbook workbookOutput = new Workbook();
                    Worksheet worksheet = workbookOutput.Worksheets.Add();
                    workbookOutput.History.IsEnabled = false;

                    var columnList = EvraTo.Framework.Ledger.Model.ConstantValues.IntercoColumnNameList;

                    worksheet.Rows[0].SetHeight(new RowHeight((PointToPixelConverter(32)), true));

                    CellStyle style = workbookOutput.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                    style = SpreadsheetHelper.SetGridHeaderRowStyle(style);

                    SetFormatForColumn(worksheet, columnList.Count());

                    for (int i = 0; i < columnList.Count; i++)
                    {
                        worksheet.Cells[0, i].SetValue(columnList[i]);
                        worksheet.Cells[0, i].SetStyleName("GridHeaderRowStyle");
                    }
                    worksheet.Cells[0, columnList.Count].SetValue("Error");
                    worksheet.Cells[0, columnList.Count].SetStyleName("GridHeaderRowStyle");
                    worksheet.Columns[columnList.Count].SetWidth(new ColumnWidth(200, true));

                    for (int i = 0; i < errorTable.Rows.Count; i++)
                    {
                        for (int j = 0; j < errorTable.Columns.Count; j++)
                        {
                            worksheet.Cells[i + 1, j].SetValue(errorTable.Rows[i].ItemArray[j].ToString());
                        }
                    }
                    formatProvider.Export(workbookOutput, stream);
                    stream.Seek(0, SeekOrigin.Begin);

                    var request = new ShipSureDocumentDownloadResponse
                    {
                        ByteStream = stream,
                        Identifier = ("Import File Template With Errors" + formatProvider.SupportedExtensions.First())
                    };
                    // Open
                    string destinationPath = await VMService.DataService.DocumentService
                      .ProcessDocumentDownload(request,
                      new ProgressIndicator(), new CustomQueueRequest()
                      {
                          HideDownloadedDocumentOnUI = false
                      });


                    RemoveIsBusy();
                    RestoreCulture();
                    if (!string.IsNullOrEmpty(destinationPath))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully");
                        Process.Start(destinationPath);
                    }
                }
            }
            catch (Exception ex)
            {
                ServiceLocator.Current.GetInstance<ILoggerService>().Error(
                    "An error occurred exporting.", ex.Message, ex);
            }
            finally
            {
                // Make sure busy is removed
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Clears the backing fields directly, so no property-change notifications are raised, and
        /// drops the command so a later read of CreateVoucherCommand creates a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (_parentChildCoyList != null)
            {
                _parentChildCoyList.Clear();
                _parentChildCoyList = null;
            }

            _selectedAccountingCompanyId = null;
            _createVoucherCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Encodes the text as UTF-8, deflates it at the fastest level and returns the bytes as
        /// Base64; the output is raw deflate with no gzip or zlib header.
        /// </summary>
        private string CompressToMemoryStream(string uncompressedString)
        {
            byte[] compressedBytes;

            using (var uncompressedStream = new MemoryStream(Encoding.UTF8.GetBytes(uncompressedString)))
            {
                using (var compressedStream = new MemoryStream())
                {
                    // leaveOpen keeps compressedStream usable after the compressor is disposed,
                    // and that disposal flushes the last deflate block, so ToArray must run after
                    // this using ends.
                    using (var compressorStream = new DeflateStream(compressedStream, CompressionLevel.Fastest, true))
                    {
                        uncompressedStream.CopyTo(compressorStream);
                    }

                    compressedBytes = compressedStream.ToArray();
                }
            }

            return Convert.ToBase64String(compressedBytes);
        }
    }
}
