/*
 * View model for a screen that loads inter-company balance totals for a settlement cut-off date,
 * shows them in a grid, exports them to an xlsx workbook, and sends settlement or dry-run batch
 * requests. Retrieval runs through RetrieveTotal, which validates the date and then calls
 * GetGroupInterCompanyList; that method first runs UpdateAuxControlAccount and then fetches the
 * totals, wraps each row and computes NetTotalAmount. Changing the cut-off date sets
 * _isSearchRequired, and Export and the settlement command refuse to run until a later retrieval
 * clears it. A settlement request stores the request id the service returns. When the notification
 * service reports a successful queue response with that id after a commit run, the totals are
 * reloaded. Cleanup removes the notification and selection subscriptions.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Enums;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Resource.ViewModel;
using CompanyDetails = EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails;

namespace EvraTo.Framework.Common.Module.ViewModel.InterCompanySettlement
{
    public partial class InterCompanySettlementControlViewModel : BaseViewModel
    {
        /// <summary>
        /// Set whenever the cut-off date changes and cleared only at the end of
        /// GetGroupInterCompanyList; Export and InterCompanySettlementProcess show a warning
        /// instead of acting while it is true.
        /// </summary>
        private bool _isSearchRequired;

        #region Variable Declaration

        /// <summary>
        /// Selects the assigned-company-only mode: it is sent with the totals request, picks the
        /// export file name, hides the Actions menu and forces IsAnyControlPermissionGranted to
        /// false.
        /// </summary>
        bool _showOnlyAssignCoyData = false;

        SpecialisedObservableCollection<MenuItem> _actions;
        /// <summary>
        /// Mode of the last settlement request; RefreshAfterQueuingProcessCompleted reloads totals
        /// only when this is true.
        /// </summary>
        private bool _isCommit = false;
        private DateTime? _settlementCuttOffDate = null;
        private SpecialisedObservableCollection<InterCompanyTotalsResponseWrapperViewModel> _interCompanyBalancesList;
        private List<MenuItem> _contextMenu;
        private bool _isAnyControlPermissionGranted = false;
        private decimal _netTotalAmount;

        private RelayCommand _retrieveTotalCommand;
        private RelayCommand _companyDetailsCommand;
        private RelayCommand<VGridView> _exportCommand;
        private RelayCommand<bool> _interCompanySettlementProcessCommand;
        private RelayCommand _requstStatusCommand;

        /// <summary>
        /// Id returned by ProcessInterCompanySettlementBatch, matched against incoming queue
        /// responses; it is reset to empty before each request, so a cancelled call leaves it
        /// empty.
        /// </summary>
        private string _requestId = "";

        #endregion

        #region Properties

        public bool ShowOnlyAssignCoyData
        {
            get => _showOnlyAssignCoyData;
            set => Set(() => ShowOnlyAssignCoyData, ref _showOnlyAssignCoyData, value);
        }

        public SpecialisedObservableCollection<MenuItem> Actions
        {
            get => _actions;
            set => Set(() => Actions, ref _actions, value);
        }

        public DateTime? SettlementCutOffDate
        {
            get => _settlementCuttOffDate;
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // date again does not force a new search.
                if (Set(() => SettlementCutOffDate, ref _settlementCuttOffDate, value))
                {
                    _isSearchRequired = true;
                }
            }
        }

        public SpecialisedObservableCollection<InterCompanyTotalsResponseWrapperViewModel> InterCompanyBalancesList
        {
            get => _interCompanyBalancesList;
            set => Set(() => InterCompanyBalancesList, ref _interCompanyBalancesList, value);
        }

        /// <summary>
        /// Evaluated on every read, because the getter calls GetSecurityKey each time rather than
        /// caching the permission.
        /// </summary>
        public bool CanRetrieveTotalAndDryRun => VMService.ModuleService.GetSecurityKey("AccountMaintenance", "AD425153-42C0-45BB-9D02-EBD4658BCAD6").Permission;

        public bool CanRunSettlement => VMService.ModuleService.GetSecurityKey("AccountMaintenance", "B880C320-98EA-4F23-B400-529DB2CE707B").Permission;

        /// <summary>
        /// Built on first access; Cleanup clears and nulls the field, so a later read would build a
        /// new menu.
        /// </summary>
        public List<MenuItem> ContextMenu => _contextMenu ?? (_contextMenu = InitialiseContextMenu());

        public bool IsAnyControlPermissionGranted
        {
            get { return this._isAnyControlPermissionGranted; }
            set { Set(() => IsAnyControlPermissionGranted, ref _isAnyControlPermissionGranted, value); }
        }

        public decimal NetTotalAmount
        {
            get { return _netTotalAmount; }
            set => Set(() => NetTotalAmount, ref _netTotalAmount, value);
        }

        /// <summary>
        /// Commands are created lazily; RaiseCommandChanges notifies only those whose backing field
        /// has already been created.
        /// </summary>
        public RelayCommand RetrieveTotalCommand => _retrieveTotalCommand ?? (_retrieveTotalCommand = new RelayCommand(RetrieveTotal));

        public RelayCommand CompanyDetailsCommand => _companyDetailsCommand ?? (_companyDetailsCommand = new RelayCommand(CompanyDetails, CanCompanyDetails));

        public RelayCommand<VGridView> ExportCommand => _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export, CanExport));

        /// <summary>
        /// The bool parameter picks the mode: true is a committing settlement, false a dry run, and
        /// the can-execute check uses the matching permission for each.
        /// </summary>
        public RelayCommand<bool> InterCompanySettlementProcessCommand => _interCompanySettlementProcessCommand ?? (_interCompanySettlementProcessCommand = new RelayCommand<bool>(InterCompanySettlementProcess, CanSettleInterCompanySettlementProcess));

        public RelayCommand RequestStatusCommand => _requstStatusCommand ?? (_requstStatusCommand = new RelayCommand(SettlementRequestStatus));

        #endregion

        #region Constructor

        public InterCompanySettlementControlViewModel(INavigationContext navigationContext, bool showOnlyAssignCoyData) : base(navigationContext)
        {
            if (IsInDesignMode)
            {
                InterCompanyBalancesList = new SpecialisedObservableCollection<InterCompanyTotalsResponseWrapperViewModel>
                {
                    new InterCompanyTotalsResponseWrapperViewModel(){AccountingCompanyId = "NHAG",AccountingCompanyName="Northwind Harbour Agency",CurrencyId="USD",AccountedCompanyAccRecivablePosted=(decimal?)0.00,UnaccountedCompanyAccRecivablePosted=(decimal?)2566.37,AccountedCompanyAccPayableUnposted=(decimal?)0.00,AccountedCompanyAccPayablePosted=(decimal?)48.66,UnaccountedCompanyAccPayableUnposted=(decimal?)4536.90,UnaccountedCompanyAccPayablePosted=(decimal?)788.90 },
                    new InterCompanyTotalsResponseWrapperViewModel(){AccountingCompanyId = "NHAG",AccountingCompanyName="Northwind Harbour Agency",CurrencyId="USD",AccountedCompanyAccRecivablePosted=(decimal?)0.00,UnaccountedCompanyAccRecivablePosted=(decimal?)2566.37,AccountedCompanyAccPayableUnposted=(decimal?)0.00,AccountedCompanyAccPayablePosted=(decimal?)-48.66,UnaccountedCompanyAccPayableUnposted=(decimal?)4536.90,UnaccountedCompanyAccPayablePosted=(decimal?)788.90 },
                    new InterCompanyTotalsResponseWrapperViewModel(){AccountingCompanyId = "NHAG",AccountingCompanyName="Northwind Harbour Agency",CurrencyId="USD",AccountedCompanyAccRecivablePosted=(decimal?)0.00,UnaccountedCompanyAccRecivablePosted=(decimal?)2566.37,AccountedCompanyAccPayableUnposted=(decimal?)0.00,AccountedCompanyAccPayablePosted=(decimal?)48.66,UnaccountedCompanyAccPayableUnposted=(decimal?)4536.90,UnaccountedCompanyAccPayablePosted=(decimal?)788.90 },
                    new InterCompanyTotalsResponseWrapperViewModel(){AccountingCompanyId = "NHAG",AccountingCompanyName="Northwind Harbour Agency",CurrencyId="USD",AccountedCompanyAccRecivablePosted=(decimal?)0.00,UnaccountedCompanyAccRecivablePosted=(decimal?)2566.37,AccountedCompanyAccPayableUnposted=(decimal?)0.00,AccountedCompanyAccPayablePosted=(decimal?)-48.66,UnaccountedCompanyAccPayableUnposted=(decimal?)4536.90,UnaccountedCompanyAccPayablePosted=(decimal?)788.90 },
                    new InterCompanyTotalsResponseWrapperViewModel(){AccountingCompanyId = "NHAG",AccountingCompanyName="Northwind Harbour Agency",CurrencyId="USD",AccountedCompanyAccRecivablePosted=(decimal?)0.00,UnaccountedCompanyAccRecivablePosted=(decimal?)2566.37,AccountedCompanyAccPayableUnposted=(decimal?)0.00,AccountedCompanyAccPayablePosted=(decimal?)-48.66,UnaccountedCompanyAccPayableUnposted=(decimal?)4536.90,UnaccountedCompanyAccPayablePosted=(decimal?)788.90 }
                };
            }
            InterCompanyBalancesList = new SpecialisedObservableCollection<InterCompanyTotalsResponseWrapperViewModel>();
            // True when the user holds either security key and the screen is not in
            // assigned-company-only mode; for example, holding only the dry-run key in full mode
            // still yields true.
            IsAnyControlPermissionGranted = (CanRunSettlement || CanRetrieveTotalAndDryRun) && !showOnlyAssignCoyData;
            // Assigning the date here changes it from null, which sets _isSearchRequired, so
            // export and settlement warn until the first retrieval completes.
            SettlementCutOffDate = DateTime.Now;
            ShowOnlyAssignCoyData = showOnlyAssignCoyData;
            // Registers the rule that Validate checks in RetrieveTotal; without it a missing date
            // would reach the .Value reads in GetGroupInterCompanyList.
            AddValidationRules();
            // The notification service holds a reference to this instance through this handler
            // until Cleanup removes it.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += RefreshAfterQueuingProcessCompleted;

            // In assigned-company-only mode Actions is left null, so no request-status action is
            // offered.
            if (!ShowOnlyAssignCoyData)
            {
                Actions = new SpecialisedObservableCollection<MenuItem>();
                Actions.AddRange(GetActions());
            }
        }

        /// <summary>
        /// Supplies the single action that opens the settlement request status dialog through
        /// RequestStatusCommand.
        /// </summary>
        private IEnumerable<MenuItem> GetActions()
        {
            return new List<MenuItem>
            {
                new MenuItem
                {
                    Label="RequestStatus",
                    ToolTip="RequestStatus",
                    Command=RequestStatusCommand,
                    Icon= new ResourceIcon("RequestRevisionGeometry"),
                    DisplaySize=DisplaySize.Medium
                }
            };
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Ignores null responses, responses for other request ids and failed responses; a matching
        /// dry-run response is accepted but causes no reload.
        /// </summary>
        private void RefreshAfterQueuingProcessCompleted(object sender, CustomQueueResponse response)
        {
            if (response != null && string.Equals(response.ResponseId, _requestId) && response.IsSuccess)
            {
                if (_isCommit)
                {
                    RetrieveTotal();
                }
            }
        }

        /// <summary>
        /// Only entry is Company Details, whose command is enabled when exactly one row is
        /// selected.
        /// </summary>
        List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> returnvalue = new List<MenuItem>();
            returnvalue.Add(new MenuItem { Label = "Company Details", Command = CompanyDetailsCommand, Icon = new ResourceIcon("EntityAccountingCompanyGeometry") });
            return returnvalue;
        }

        private void SettlementRequestStatus()
        {
            VMService.ModuleNavigationService.AccountMaintenance.SettlementRequestDialogView(NavigationContext);
        }
        /// <summary>
        /// Requires exactly one selected row, although CompanyDetails itself opens the dialog with
        /// the first selected item.
        /// </summary>
        private bool CanCompanyDetails()
        {
            return InterCompanyBalancesList != null && InterCompanyBalancesList.Any() && InterCompanyBalancesList.SelectedItems != null && InterCompanyBalancesList.SelectedItems.Count == 1;
        }

        /// <summary>
        /// Enabled only when the grid passed as the command parameter has at least one row.
        /// </summary>
        private bool CanExport(VGridView dataGrid)
        {
            return dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        }

        /// <summary>
        /// Validate runs the registered rules, so a null cut-off date stops here;
        /// GetGroupInterCompanyList is async void, so this returns before the data arrives.
        /// </summary>
        private void RetrieveTotal()
        {
            if (Validate())
            {
                GetGroupInterCompanyList();
            }
        }

        /// <summary>
        /// Blocked while the date has changed since the last retrieval, because the export header
        /// uses the current SettlementCutOffDate while the rows come from the earlier search.
        /// </summary>
        private async void Export(VGridView dataGrid)
        {
            if(_isSearchRequired)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Search parameter are changed, please search again .");
            }
            else
            {
                await ExportAsync(dataGrid);
            }
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            // The short date has slashes and backslashes replaced by dashes since they cannot
            // appear in a file name; hour, minute and second are appended unpadded, so 14:07:09
            // gives the suffix "-14-7-9".
            var fileName = ShowOnlyAssignCoyData ? "Inter-Co Invoices {0}-{1}-{2}" : "InterCompanyBalance_{0}-{1}-{2}";
            fileName = string.Format(fileName, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            // Two-line title; the date uses the "dd MMM yyyy" pattern, and the title ends after
            // the label when no date is set.
            var headerName = $"INTER COMPANY BALANCES \n   Settlement Cut-Off Date   {(SettlementCutOffDate.HasValue ? SettlementCutOffDate.Value.Date.ToString("dd MMM yyyy") : "")}";
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();

            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, headerName, false, false);

            // The totals row is placed three rows above the end of the used range, which depends
            // on the layout ExportGridHelper.CreateWorkbook produces.
            int currentRowIndex = workbook.Worksheets[0].UsedCellRange.RowCount - 3;

            // The style must be registered in the workbook before cells can refer to it by name;
            // SpreadsheetHelper.SetFooterStyle sets its appearance.
            CellStyle cellStyle = workbook.Styles.Add("GridNumericFooterStyle");
            cellStyle = SpreadsheetHelper.SetFooterStyle(cellStyle);

            double result = 0;

            workbook.Worksheets[0].Cells[currentRowIndex, 0].SetValue("Total");
            workbook.Worksheets[0].Cells[currentRowIndex, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            workbook.Worksheets[0].Cells[currentRowIndex, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            workbook.Worksheets[0].Cells[currentRowIndex, 0].SetStyleName("GridNumericFooterStyle");
            workbook.Worksheets[0].Cells[currentRowIndex, 1].SetStyleName("GridNumericFooterStyle");

            // Each footer cell takes the grid aggregate with the matching function name, converts
            // it through its string form to double and rounds to two places, so 2566.374 becomes
            // 2566.37; columns 3 to 5 hold the accounted companies' totals and 6 to 8 the
            // unaccounted ones.
            AggregateResult _funcToAddAccComARPosted = dataGrid.AggregateResults.Where(x => x.FunctionName == "FuncToAddAccComARPosted").FirstOrDefault();
            result = Math.Round(Convert.ToDouble(_funcToAddAccComARPosted.Value.ToString()), 2);
            workbook.Worksheets[0].Cells[currentRowIndex, 3].SetFormat(new CellValueFormat("#,##0.00"));
            workbook.Worksheets[0].Cells[currentRowIndex, 3].SetValue(result);
            workbook.Worksheets[0].Cells[currentRowIndex, 3].SetVerticalAlignment(RadVerticalAlignment.Center);
            workbook.Worksheets[0].Cells[currentRowIndex, 3].SetStyleName("GridNumericFooterStyle");
            workbook.Worksheets[0].Cells[currentRowIndex, 3].SetHorizontalAlignment(RadHorizontalAlignment.Right);

            result = 0;

            // Same pattern for the accounted companies' posted payables in column 4.
            AggregateResult _funcToAddAccComAPPosted = dataGrid.AggregateResults.Where(x => x.FunctionName == "FuncToAddAccComAPPosted").FirstOrDefault();
            result = Math.Round(Convert.ToDouble(_funcToAddAccComAPPosted.Value.ToString()), 2);
            workbook.Worksheets[0].Cells[currentRowIndex, 4].SetFormat(new CellValueFormat("#,##0.00"));
            workbook.Worksheets[0].Cells[currentRowIndex, 4].SetValue(result);
            workbook.Worksheets[0].Cells[currentRowIndex, 4].SetVerticalAlignment(RadVerticalAlignment.Center);
            workbook.Worksheets[0].Cells[currentRowIndex, 4].SetStyleName("GridNumericFooterStyle");
            workbook.Worksheets[0].Cells[currentRowIndex, 4].SetHorizontalAlignment(RadHorizontalAlignment.Right);
            result = 0;

            // Accounted companies' unposted payables go in column 5, the last column under the
            // ACCOUNTED COMPANIES heading.
            AggregateResult _funcToAddAccComAPUnposted = dataGrid.AggregateResults.Where(x => x.FunctionName == "FuncToAddAccComAPUnposted").FirstOrDefault();
            result = Math.Round(Convert.ToDouble(_funcToAddAccComAPUnposted.Value.ToString()), 2);
            workbook.Worksheets[0].Cells[currentRowIndex, 5].SetFormat(new CellValueFormat("#,##0.00"));
            workbook.Worksheets[0].Cells[currentRowIndex, 5].SetValue(result);
            workbook.Worksheets[0].Cells[currentRowIndex, 5].SetVerticalAlignment(RadVerticalAlignment.Center);
            workbook.Worksheets[0].Cells[currentRowIndex, 5].SetStyleName("GridNumericFooterStyle");
            workbook.Worksheets[0].Cells[currentRowIndex, 5].SetHorizontalAlignment(RadHorizontalAlignment.Right);
            result = 0;

            // Columns 6 to 8 repeat the pattern for the unaccounted companies and sit under the
            // UNACCOUNTED COMPANIES heading.
            AggregateResult _funcToAddUnAccComARPosted = dataGrid.AggregateResults.Where(x => x.FunctionName == "FuncToAddUnAccComARPosted").FirstOrDefault();
            result = Math.Round(Convert.ToDouble(_funcToAddUnAccComARPosted.Value.ToString()), 2);
            workbook.Worksheets[0].Cells[currentRowIndex, 6].SetFormat(new CellValueFormat("#,##0.00"));
            workbook.Worksheets[0].Cells[currentRowIndex, 6].SetValue(result);
            workbook.Worksheets[0].Cells[currentRowIndex, 6].SetVerticalAlignment(RadVerticalAlignment.Center);
            workbook.Worksheets[0].Cells[currentRowIndex, 6].SetStyleName("GridNumericFooterStyle");
            workbook.Worksheets[0].Cells[currentRowIndex, 6].SetHorizontalAlignment(RadHorizontalAlignment.Right);
            result = 0;

            AggregateResult _funcToAddUnAccComAPPosted = dataGrid.AggregateResults.Where(x => x.FunctionName == "FuncToAddUnAccComAPPosted").FirstOrDefault();
            result = Math.Round(Convert.ToDouble(_funcToAddUnAccComAPPosted.Value.ToString()), 2);
            workbook.Worksheets[0].Cells[currentRowIndex, 7].SetFormat(new CellValueFormat("#,##0.00"));
            workbook.Worksheets[0].Cells[currentRowIndex, 7].SetValue(result);
            workbook.Worksheets[0].Cells[currentRowIndex, 7].SetVerticalAlignment(RadVerticalAlignment.Center);
            workbook.Worksheets[0].Cells[currentRowIndex, 7].SetStyleName("GridNumericFooterStyle");
            workbook.Worksheets[0].Cells[currentRowIndex, 7].SetHorizontalAlignment(RadHorizontalAlignment.Right);
            result = 0;

            AggregateResult _funcToAddUnAccComAPUnposted = dataGrid.AggregateResults.Where(x => x.FunctionName == "FuncToAddUnAccComAPUnposted").FirstOrDefault();
            result = Math.Round(Convert.ToDouble(_funcToAddUnAccComAPUnposted.Value.ToString()), 2);
            workbook.Worksheets[0].Cells[currentRowIndex, 8].SetFormat(new CellValueFormat("#,##0.00"));
            workbook.Worksheets[0].Cells[currentRowIndex, 8].SetValue(result);
            workbook.Worksheets[0].Cells[currentRowIndex, 8].SetVerticalAlignment(RadVerticalAlignment.Center);
            workbook.Worksheets[0].Cells[currentRowIndex, 8].SetStyleName("GridNumericFooterStyle");
            workbook.Worksheets[0].Cells[currentRowIndex, 8].SetHorizontalAlignment(RadHorizontalAlignment.Right);
            workbook.Worksheets[0].Cells[currentRowIndex, 9].SetStyleName("GridNumericFooterStyle");

            // Inserting a row at index 3 after the totals are written shifts the totals row down
            // along with the data, so the earlier index calculation still holds; the new row
            // carries the group headings.
            workbook.Worksheets[0].Rows.Insert(3);
            workbook.Worksheets[0].Cells[3, 0].SetStyleName("GridHeaderRowStyle");
            workbook.Worksheets[0].Cells[3, 1].SetStyleName("GridHeaderRowStyle");
            workbook.Worksheets[0].Cells[3, 2].SetStyleName("GridHeaderRowStyle");
            // The merged ranges span columns 3 to 5 and 6 to 8, the same columns the footer totals
            // use; columns 0 to 2 and 9 only receive the header style.
            workbook.Worksheets[0].Cells[new CellIndex(3, 3), new CellIndex(3, 5)].Merge();
            workbook.Worksheets[0].Cells[new CellIndex(3, 3), new CellIndex(3, 5)].SetValue("ACCOUNTED COMPANIES");
            workbook.Worksheets[0].Cells[new CellIndex(3, 3), new CellIndex(3, 5)].SetVerticalAlignment(RadVerticalAlignment.Center);
            workbook.Worksheets[0].Cells[new CellIndex(3, 3), new CellIndex(3, 5)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            workbook.Worksheets[0].Cells[new CellIndex(3, 3), new CellIndex(3, 5)].SetStyleName("GridHeaderRowStyle");
            workbook.Worksheets[0].Cells[new CellIndex(3, 6), new CellIndex(3, 8)].Merge();
            workbook.Worksheets[0].Cells[new CellIndex(3, 6), new CellIndex(3, 8)].SetValue("UNACCOUNTED COMPANIES");
            workbook.Worksheets[0].Cells[new CellIndex(3, 6), new CellIndex(3, 8)].SetVerticalAlignment(RadVerticalAlignment.Center);
            workbook.Worksheets[0].Cells[new CellIndex(3, 6), new CellIndex(3, 8)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            workbook.Worksheets[0].Cells[new CellIndex(3, 6), new CellIndex(3, 8)].SetStyleName("GridHeaderRowStyle");
            workbook.Worksheets[0].Cells[3, 9].SetStyleName("GridHeaderRowStyle");

            // The stream is rewound after writing so the download service reads the workbook from
            // its first byte.
            formatProvider.Export(workbook, stream);
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension is the first one the xlsx provider reports, appended to the
            // timestamped name built above.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            // The busy indicator covers only the download call.
            AddIsBusy();
            var downloadPath = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            RemoveIsBusy();
            // An empty or whitespace path means no file was produced, so no message is shown and
            // nothing is opened.
            if (!string.IsNullOrWhiteSpace(downloadPath))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, $"Data exported successfully.");
                // Opens the saved file with the application the operating system associates with
                // it.
                Process.Start(downloadPath);
            }
        }

        private void CompanyDetails()
        {
            // Needs a cut-off date because the dialog is given SettlementCutOffDate.Value together
            // with the first selected row.
            if (InterCompanyBalancesList != null && InterCompanyBalancesList.Any() && InterCompanyBalancesList.SelectedItems != null && SettlementCutOffDate.HasValue)
            {
                VMService.ModuleNavigationService.AccountMaintenance.BalancesSelectedCompanyDialogView(NavigationContext, InterCompanyBalancesList.SelectedItems.FirstOrDefault(), SettlementCutOffDate.Value);
            }
        }

        private bool CanSettleInterCompanySettlementProcess(bool isCommit)
        {
            // For example, with isCommit true the user needs CanRunSettlement, with false
            // CanRetrieveTotalAndDryRun; both also need a date and at least one loaded row.
            return (isCommit ? CanRunSettlement : CanRetrieveTotalAndDryRun) && SettlementCutOffDate.HasValue && InterCompanyBalancesList != null && InterCompanyBalancesList.Any();
        }

        /// <summary>
        /// async void because it is the command handler; the mode is stored in _isCommit for
        /// RefreshAfterQueuingProcessCompleted.
        /// </summary>
        private async void InterCompanySettlementProcess(bool isCommit)
        {
            if(_isSearchRequired)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Search parameter are changed, please search again .");
            }
            else
            {
                _isCommit = isCommit;
                if (isCommit)
                {
                    // A commit asks for confirmation first, and the Closed callback starts the
                    // request without awaiting it only when the user answers Yes.
                    DialogParameters parameters = new DialogParameters
                    {
                        Content = "Are you sure you want to Settle Group Payments?",
                        CancelButtonContent = "No",
                        OkButtonContent = "Yes",
                        Closed = returnValue =>
                        {
                            if (returnValue == true)
                            {
                                var task = ProcessInterCompanySettlementProcess(isCommit);
                            }
                        }
                    };
                    VMService.DialogService.Confirm(parameters);
                }
                else
                {
                    // A dry run is sent without confirmation.
                    await ProcessInterCompanySettlementProcess(isCommit);
                }
            }
        }

        private async Task ProcessInterCompanySettlementProcess(bool isCommit)
        {
            // Any previous token is released before a new one is created for this call; a
            // cancellation is swallowed and leaves _requestId empty, which leads to the failure
            // warning below.
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            // Keeps only the calendar date, so a cut-off of 14:30 is sent as midnight of the same
            // day; the date is non-null because the can-execute check requires it.
            DateTime settleDate = new DateTime(SettlementCutOffDate.Value.Year, SettlementCutOffDate.Value.Month, SettlementCutOffDate.Value.Day);
            _requestId = "";
            try
            {
                _requestId = await VMService.DataService.AccountsServiceCoreAPI.ProcessInterCompanySettlementBatch(settleDate, isCommit, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A non-empty request id means the batch was queued; the message wording depends on
            // commit versus dry run.
            if (!string.IsNullOrWhiteSpace(_requestId))
            {
                if (isCommit)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Inter company settlement request successfully sent for processing.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Inter company dryrun request successfully sent for processing.");
                }
            }
            else
            {
                if (isCommit)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Inter company settlement request failed to sent for processing.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Inter company dryrun request failed to sent for processing.");
                }
            }
        }

        private void AddValidationRules()
        {
            // The rule returns an error message when the date is null and null, meaning valid,
            // otherwise.
            AddPropertyValidation(() => SettlementCutOffDate, () => (SettlementCutOffDate.HasValue == false) ? "Settlement cut-off date is missing." : null);
        }

        /// <summary>
        /// async void, started from RetrieveTotal; the old collection is released first, which
        /// unsubscribes its selection handler and nulls the field without a change notification.
        /// </summary>
        private async void GetGroupInterCompanyList()
        {
            CleanupInterCompanyBalancesCollection();
            AddIsBusy();
            // Runs the auxiliary control account update and waits for it before the totals are
            // requested; it manages its own cancellation token.
            var updateResponse = await UpdateAuxControlAccountInGeneralLedgerTransaction();
            ReleaseCurrentCancelationToken();
            // Strips the time of day as in the settlement request; Validate in RetrieveTotal has
            // already ensured the date is present.
            DateTime settleDate = new DateTime(SettlementCutOffDate.Value.Year, SettlementCutOffDate.Value.Month, SettlementCutOffDate.Value.Day);
            List<InterCompanyTotalsResponse> result = null;
            NetTotalAmount = default(decimal);
            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.GetGroupInterCompanyTotals(new GetGroupInterCompanyTotalsRequest() { CutOffDate = settleDate, ShowOnlyAssignCoyData = _showOnlyAssignCoyData }, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // Each response row is wrapped in its own view model, and the selection
                // subscription keeps command states in step with the grid selection.
                InterCompanyBalancesList = new SpecialisedObservableCollection<InterCompanyTotalsResponseWrapperViewModel>(NavigationContext, result.Select(x => new InterCompanyTotalsResponseWrapperViewModel(x, NavigationContext)));
                InterCompanyBalancesList.OnSelectedItemsChanged += OnSelectedItemChanged;
                // Net total is receivables minus payables with nulls counted as zero; for the
                // design sample row AR is 0.00 + 2566.37 = 2566.37, AP is 48.66 + 0.00 + 788.90 +
                // 4536.90 = 5374.46, so the net is -2808.09.
                decimal apAmounts = result.Sum(x => (x.AccountedCompanyAccPayablePosted.GetValueOrDefault() + x.AccountedCompanyAccPayableUnposted.GetValueOrDefault() + x.UnaccountedCompanyAccPayablePosted.GetValueOrDefault() + x.UnaccountedCompanyAccPayableUnposted.GetValueOrDefault()));
                decimal arAmounts = result.Sum(x => (x.AccountedCompanyAccRecivablePosted.GetValueOrDefault() + x.UnaccountedCompanyAccRecivablePosted.GetValueOrDefault()));
                NetTotalAmount = arAmounts - apAmounts;

                RaiseCommandChanges();
            }
            else
            {
                // The collection field was nulled by the cleanup above, so this notification lets
                // the view see the emptied list.
                RaisePropertyChanged(() => InterCompanyBalancesList);
                RaiseCommandChanges();
            }
            // Cleared on every completed run, including a cancelled or empty one, so export and
            // settlement are allowed again afterwards.
            _isSearchRequired = false;
        }

        /// <summary>
        /// Returns the integer the service gives back, or 0 when the call is cancelled.
        /// </summary>
        private async Task<int> UpdateAuxControlAccountInGeneralLedgerTransaction()
        {
            ReleaseCurrentCancelationToken();
            int result = 0;
            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.UpdateAuxControlAccount(CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            return result;
        }

        /// <summary>
        /// The commands depend on the selected balances, so they re-evaluate on each change.
        /// </summary>
        private void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// RetrieveTotalCommand and RequestStatusCommand are built without a can-execute check, so
        /// only these three need re-evaluation.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_companyDetailsCommand != null)
            {
                _companyDetailsCommand.RaiseCanExecuteChanged();
            }
            if (_interCompanySettlementProcessCommand != null)
            {
                _interCompanySettlementProcessCommand.RaiseCanExecuteChanged();
            }
            if(_exportCommand!=null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Clean up

        /// <summary>
        /// Removes the queue subscription, releases the balances collection, drops the commands so
        /// the lazy properties would create new ones, clears the context menu and then runs the
        /// base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= RefreshAfterQueuingProcessCompleted;
            CleanupInterCompanyBalancesCollection();
            _companyDetailsCommand = null;
            _interCompanySettlementProcessCommand = null;
            _exportCommand = null;
            _retrieveTotalCommand = null;
            _requstStatusCommand = null;
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Unsubscribes before cleaning the collection and writes the backing field directly, so no
        /// property change is raised here.
        /// </summary>
        private void CleanupInterCompanyBalancesCollection()
        {
            if (_interCompanyBalancesList != null)
            {
                _interCompanyBalancesList.OnSelectedItemsChanged -= OnSelectedItemChanged;
                _interCompanyBalancesList.Cleanup();
                _interCompanyBalancesList = null;
            }
        }

        #endregion
    }
}
