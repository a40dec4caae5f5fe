/*
 * Handles the child-vessel selection in a consolidated data entry tab and exports the entry grid
 * to a spreadsheet. On a vessel pick, the handler awaits GetVesselOwer and then GetChartId with
 * one shared cancellation token; these fill the Child* owner, chart and currency properties, which
 * are then compared with the Parent* values, and any mismatch rejects the pick.
 * GetApplicableAuxFlags and GetBulkCurrencyRate are lookup helpers that return empty lists when a
 * fetch is cancelled. Export runs ExportDataEntryListAsync: it switches the thread culture, builds
 * the workbook from the grid, hands the stream to the document service, restores the culture in a
 * finally block and opens the saved file. Every service call is wrapped in an
 * AddIsBusy/RemoveIsBusy pair.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Resource.Utilities.Helpers;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System.Diagnostics;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Constants;
using System.Threading;
using System.Linq.Expressions;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class ConsolidatedDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        #region Events

        /// <summary>
        /// Runs on each lookup selection change, including a null selection; a null selection or
        /// entity is treated as a null company id throughout.
        /// </summary>
        async void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {


            // A null selection yields null, so with ParentCoyId "A" it enters this branch and
            // clears the child; if both ids are null, it falls to the else alert instead.
            if (ParentCoyId != (selectedVessel == null || selectedVessel.Entity == null ? null : selectedVessel.Entity.AccountingCompanyId))
            {
                // While _flag is set, only the backing field is written, with no setter logic or
                // notification, and the flag is reset; the method then returns before any fetch or
                // validation, so this skip applies to one selection only.
                if (_flag)
                {
                    _childCoyId = (selectedVessel == null || selectedVessel.Entity == null || string.IsNullOrWhiteSpace(selectedVessel.Entity.AccountingCompanyId)) ? null : selectedVessel.Entity.AccountingCompanyId;
                    _flag = false;

                    return;
                }
                else
                {
                    // Goes through the ChildCoyId property setter, unlike the _flag path above.
                    ChildCoyId = (selectedVessel == null || selectedVessel.Entity == null || string.IsNullOrWhiteSpace(selectedVessel.Entity.AccountingCompanyId)) ? null : selectedVessel.Entity.AccountingCompanyId;

                }

                // True only when the selection carries a non-blank company id.
                _isInterVesselCoyChanges = (selectedVessel == null || selectedVessel.Entity == null || string.IsNullOrWhiteSpace(selectedVessel.Entity.AccountingCompanyId)) ? false : true;

                if (selectedVessel != null && selectedVessel.Entity != null && !string.IsNullOrWhiteSpace(selectedVessel.Entity.AccountingCompanyId))
                {
                    // The owner fetch completes before the chart fetch starts. Both helpers
                    // swallow OperationCanceledException, so cancellation only shows up through
                    // this token check, which skips validation and the ChildCoyId notification.
                    var token = CreateCurrentCancelationToken();
                    await GetVesselOwer(selectedVessel.Entity.AccountingCompanyId, token);
                    await GetChartId(selectedVessel.Entity.AccountingCompanyId, token);
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }
                // This compares whatever child values are currently held. If a fetch returned
                // nothing, the values from an earlier selection stay in place and are
                // compared instead.
                if (selectedVessel != null && (ChildCHHId != ParentCHHId || ChildWELNERENOwner != ParentWELNERENOwner || ChildCoyCurr != ParentCoyCurr))
                {
                    // Messages accumulate: if only chart and currency differ, the alert shows the
                    // chart line followed by the currency line.
                    string validationMsg = "";
                    if (ChildCHHId != ParentCHHId)
                    {
                        validationMsg = "Chart does not match with child vessel." + Environment.NewLine;
                    }
                    if (ChildWELNERENOwner != ParentWELNERENOwner)
                    {
                        validationMsg += "Owner does not match with child vessel." + Environment.NewLine;
                    }
                    if (ChildCoyCurr != ParentCoyCurr)
                    {
                        validationMsg += "Functional currency does not match with child vessel.";
                    }
                    VMService.DialogService.Alert(validationMsg);
                    // Clearing the lookup rejects the pick, but the child values fetched above
                    // stay as they are.
                    VesselLookup.SelectedItem = null;
                }

                // Raised after validation on the non-_flag path, including when the selection was
                // rejected.
                RaisePropertyChanged(() => ChildCoyId);


            }
            else
            {
                // Reached when the selected vessel's company equals the parent company, including
                // when both are null.
                VMService.DialogService.Alert("Parent And Child Coy id must be different.");
                VesselLookup.SelectedItem = null;                
            }
        }

        /// <summary>
        /// Takes ChartId and FunctionalCur from the first returned company record. A cancelled,
        /// null or empty result leaves the previous ChildCHHId and ChildCoyCurr unchanged.
        /// </summary>
        async Task GetChartId(string accountingCompanyId, CancellationToken token)
        {
            AccountCompanyDetailsRequest request = new AccountCompanyDetailsRequest();
            request.COY_IDs = accountingCompanyId;
            List<EvraTo.Framework.Common.Model.Finance.AccountCompanyRes> result = new List<AccountCompanyRes>();
            // RemoveIsBusy sits in finally so the busy count stays balanced; exceptions other than
            // cancellation still propagate to the caller after it runs.
            AddIsBusy();
            try
            {
                result = await VMService.DataService.AccountServiceOMNI.getAccountCompany(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();

            }
            if (result != null && result.Any())
            {
                this.ChildCHHId = result.Select(x => x.ChartId).FirstOrDefault();
                this.ChildCoyCurr = result.Select(x => x.FunctionalCur).FirstOrDefault();
            }
        }

        /// <summary>
        /// Fetches vessel details for the company and keeps only the first record's owner value.
        /// </summary>
        async Task GetVesselOwer(string accountingCompanyId, CancellationToken token)
        {
            VesselOwnerRequest request = new VesselOwnerRequest();
            request.CoyId = accountingCompanyId;
            List<EvraTo.Framework.Common.Model.Finance.VesselOwnerResponse> result = new List<VesselOwnerResponse>();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.VesselServiceOMNI.GetVesselDetails(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();

            }
            // A non-null but empty result sets ChildWELNERENOwner to null through FirstOrDefault. A
            // null result leaves the previous owner.
            if (result != null)
            {
                this.ChildWELNERENOwner = result.Select(x => x.WELNEREN_Owner).FirstOrDefault();
            }           
        }

        /// <summary>
        /// Starts both fetches before awaiting either, so they run concurrently. Chart details use
        /// the parent's chart id from Parameter, not coyId, while the company-level auxiliaries use
        /// coyId. On cancellation, both lists stay null and an empty list is returned.
        /// </summary>
        async Task<List<ApplicableAccountAuxiliaries>> GetApplicableAuxFlags(string coyId, List<string> accountList,
            CancellationToken token)
        {
            List<EvraTo.Framework.Common.Model.Finance.AccountDetailsResponse> chartAuxs = null;
            List<EvraTo.Framework.Common.Model.Finance.AccountingCompanyAuxListResponse> accCompAuxes = null;

            var chartAuxTask = VMService.DataService.AccountingChartAPI.GetAccountDetails(new AccountDetailsRequest()
            {
                CHH_ID = Parameter.Entity.AccoutingCompanyDetails.ChhId,
                AccountIds = accountList.Distinct().ToList()
            }, token);
            var accountingCompanyAuxTask = VMService.DataService.AccountServiceOMNI.GetCoyAuxDetails(coyId, token);

            try
            {
                // WhenAll ensures both tasks have finished, so reading Result afterwards does not
                // block.
                await Task.WhenAll(chartAuxTask, accountingCompanyAuxTask);
                chartAuxs = chartAuxTask.Result;
                if (accountingCompanyAuxTask.Result != null)
                {
                    // Keeps only company auxiliary rows whose account is in the requested list.
                    accCompAuxes =
                        accountingCompanyAuxTask.Result.Where(y => accountList.Contains(y.AccId)).ToList();
                }
            }
            catch (OperationCanceledException)
            {

            }
            List<ApplicableAccountAuxiliaries> auxlist = new List<ApplicableAccountAuxiliaries>();
            // Left-joins each chart account to its company rows; DefaultIfEmpty supplies a blank
            // row, so the chart flags alone decide for accounts with no company entry. An account
            // with two company rows yields two output rows.
            if (accCompAuxes != null && accCompAuxes.Any() && chartAuxs != null)
                auxlist = (from l in chartAuxs
                           from m in
                               (from m in accCompAuxes

                                where m.AccId == l.ACC_ID
                                select m).DefaultIfEmpty(new AccountingCompanyAuxListResponse() { AccId = l.ACC_ID })
                           select new ApplicableAccountAuxiliaries()
                           {
                               // Each flag is a logical OR of a chart flag and its paired company
                               // flag: chart AuxVessel 1 plus company GroupCompanyAux 0 gives 1 >
                               // 0, so true.
                               AccountCode = l.ACC_ID,
                               ChartCurrencyType = l.CurrType,
                               AuxVessel = Convert.ToBoolean(Convert.ToByte(l.AuxVessel) + Convert.ToByte(m.GroupCompanyAux) > 0 ? 1 : 0),
                               AuxRank = Convert.ToBoolean(Convert.ToByte(l.AuxRank) + Convert.ToByte(m.ProjectAux) > 0 ? 1 : 0),
                               AuxClaims = Convert.ToBoolean(Convert.ToByte(l.AuxClaims) + Convert.ToByte(m.VesselAux) > 0 ? 1 : 0),
                               AuxSeasonal = Convert.ToBoolean(Convert.ToByte(l.AuxSeasonal) + Convert.ToByte(m.DeptAux) > 0 ? 1 : 0),
                               AuxNationality =
                               Convert.ToBoolean(Convert.ToByte(l.AuxNationality) + Convert.ToByte(m.EmpAux) > 0 ? 1 : 0),
                               AuxGeneral1 =
                               Convert.ToBoolean(Convert.ToByte(l.AuxGen1) + Convert.ToByte(m.ExpenseAux) > 0 ? 1 : 0),
                               AuxGeneral3 =
                               Convert.ToBoolean(Convert.ToByte(l.AuxGen3) + Convert.ToByte(m.Aux7) > 0 ? 1 : 0)
                           }).ToList();
            else if (chartAuxs != null && chartAuxs.Any())
                auxlist = chartAuxs.Select(l => new ApplicableAccountAuxiliaries()
                {
                    AccountCode = l.ACC_ID,
                    ChartCurrencyType = l.CurrType,
                    AuxVessel = Convert.ToBoolean(l.AuxVessel),
                    AuxRank = Convert.ToBoolean(l.AuxRank),
                    AuxClaims = Convert.ToBoolean(l.AuxClaims),
                    AuxSeasonal = Convert.ToBoolean(l.AuxSeasonal),
                    AuxNationality = Convert.ToBoolean(l.AuxNationality),
                    AuxGeneral1 = Convert.ToBoolean(l.AuxGen1),
                    AuxGeneral3 = Convert.ToBoolean(l.AuxGen3)
                }).ToList();
            // Empty when chart details are null or empty, even if company auxiliaries exist.
            return auxlist;
        }

        /// <summary>
        /// Builds one rate request per currency and date and fetches them all in a single bulk
        /// call; an empty or null line list sends an empty request.
        /// </summary>
        async Task<List<CurrencyHistoryDetail>> GetBulkCurrencyRate(CancellationToken token, List<VesselVoucherDetailLine> currList, string baseCurr
            , string localCurr)
        {
            List<CurrencyRateRequest> request = new List<CurrencyRateRequest>();
            if (currList != null && currList.Any())
            {
                foreach (var line in currList)
                {
                    // Trans_Date is cast to DateTime, so every line must have a date; a null value
                    // throws here.
                    request.Add(new CurrencyRateRequest()
                    {
                        Currency = line.Curr,
                        TransactionDate = (DateTime)line.Trans_Date
                    });

                    // Every line date also requests the two fixed currency constants and the base
                    // currency, plus the local currency when it is not empty.
                    request.Add(new CurrencyRateRequest()
                    {
                        Currency = EnumsHelper.GetKeyValue((CurrencyConstants.Deb)),
                        TransactionDate = (DateTime)line.Trans_Date
                    });

                    request.Add(new CurrencyRateRequest()
                    {
                        Currency = EnumsHelper.GetKeyValue((CurrencyConstants.Cre)),
                        TransactionDate = (DateTime)line.Trans_Date
                    });

                    request.Add(new CurrencyRateRequest()
                    {
                        Currency = baseCurr,
                        TransactionDate = (DateTime)line.Trans_Date
                    });

                    if (!string.IsNullOrEmpty(localCurr))
                    {
                        request.Add(new CurrencyRateRequest()
                        {
                            Currency = localCurr,
                            TransactionDate = (DateTime)line.Trans_Date
                        });
                    }
                }

            }
            List<EvraTo.Contracts.Custom.Accounts.CurrencyHistoryDetail> rateEntityList = new List<CurrencyHistoryDetail>();
            List<CurrencyRateRequest> distinctrequest = new List<CurrencyRateRequest>();
            // Removes duplicate currency and date pairs. Two USD lines on the same date, with base
            // USD and no local currency, produce eight requests that collapse to at most three.
            distinctrequest = request
                                .GroupBy(o => new { o.Currency, o.TransactionDate })
                                .Select(o => o.FirstOrDefault())
                                .ToList();
            try
            {
                // A cancelled call leaves the initial empty list, so callers get no rates rather
                // than an exception.
                rateEntityList = await VMService.DataService.AccountsServiceCoreAPI.GetBulkEffectiveCurrRateByDate(distinctrequest, token);
            }
            catch (OperationCanceledException)
            {

            }
            return rateEntityList;
        }

        /// <summary>
        /// Recomputes the summary total from rows that have an entity; nothing changes when
        /// DataEntry or its Summary is null.
        /// </summary>
        private void SetRecoveryTotalAmount()
        {
            if (this.DataEntry != null && this.DataEntry.Summary != null)
            {
                this.DataEntry.Summary.RecoveryTotal = this.DataEntry.Where(x => x.Entity != null)
                    .Select(y => y.RecoveryTotal).Sum();
            }
        }

        /// <summary>
        /// async void wrapper for the export. When exporting from a dialog, the dialog closes even
        /// after a failed download, because that failure is caught and reported inside.
        /// </summary>
        private async void ExportDataEntryList()
        {
            await ExportDataEntryListAsync();
            if(_IsExportFromDialog)
            {
                if (NavigationContext != null)
                {
                    NavigationContext.Close();
                }
            }
        }

        private async Task ExportDataEntryListAsync()
        {
            SetCulture();

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            string voucher = string.Empty;
            // A pending export uses the newly assigned voucher number; otherwise it uses the one
            // passed in Parameter, or stays empty if there is no Parameter.
            if (_isExport)
            {
                voucher = _newVoucherNo;
            }
            else
            {
                if (Parameter != null)
                {
                    voucher = Parameter.VoucherNumber;
                }
            }

            // Slashes and backslashes in the short date become dashes, and the time parts are not
            // zero-padded, so 9:05:07 appears as "9-5-7".
            string fileName = string.Format("Voucher_{0}_{1} {2}-{3}-{4}", voucher, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            Stream stream = new MemoryStream();

            // Export the RadGridView to a Workbook using the current culture formatting (language must be set)
            Workbook workbook = CreateWorkbook(_dataGrid);

            // Export runs while the grid's culture is active, so number and date cells follow the
            // grid language.
            formatProvider.Export(workbook, stream);

            // Rewinds the stream so the document service reads the workbook from the start.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();

            response.ByteStream = stream;
            // The extension comes from the provider's first supported extension.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();


            string path = null;
            AddIsBusy();
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator()
                    , new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
                // On any download exception, path stays null, so the success message and file
                // opening below are skipped.
                VMService.DialogService.Alert("Data export failed.");
            }
            finally
            {
                RemoveIsBusy();

                // Restores the culture only after the download call has finished.
                RestoreCulture();
            }

            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Status, "Data exported successfully.");
                // Opens the saved file with its associated application.
                Process.Start(path);
            }
        }

        /// <summary>
        /// Changes the thread culture only when the grid respects its localization language and
        /// that culture differs from the current one; only then is the old culture saved, so
        /// RestoreCulture is otherwise a no-op.
        /// </summary>
        private void SetCulture()
        {
            if (_dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;

                // Get the specific culture from the RadGridViewWPF.Language property
                culture = _dataGrid.Language.GetSpecificCulture();
                if (!Thread.CurrentThread.CurrentCulture.Name.Equals(culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this._cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        private void RestoreCulture()
        {
            if (this._cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = this._cultureToRestore;
                // Clearing the saved culture makes a second RestoreCulture call do nothing.
                this._cultureToRestore = null;
            }
        }

        /// <summary>
        /// Builds a single-sheet workbook from the grid's bound columns in display order.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet sheet = workbook.Worksheets.Add();
            // Turning history off keeps the many cell writes from being recorded as undoable
            // steps.
            workbook.History.IsEnabled = false;
            // Get the columns in the displayed ordered
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            // Drops the leftmost bound column, so it is never exported.
            columns.Remove(columns.FirstOrDefault());
            // The group descriptor count is passed so the width helper can account for the grid's
            // group columns.
            sheet = SpreadsheetHelper.SetWidthOfColumns(sheet, grid.GroupDescriptors.Count, columns);
            SetFormatForColumn(sheet, columns);

            int rowIndex = 0;

            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, sheet, grid.GroupDescriptors.Count, columns);
                // With headers shown, data starts on the second sheet row; otherwise it starts on
                // the first.
                rowIndex = 1;
            }
            // Fill the content, starting with the specified row-index
            AddDataRows(workbook, sheet, rowIndex, 0, grid.Items, columns);
            return workbook;

        }
        #endregion
    }
}
