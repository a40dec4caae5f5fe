/*
 * Handles picking a child vessel for an inter-company entry and exporting the data-entry grid to a
 * spreadsheet. It also has helpers that merge auxiliary flags and batch currency-rate requests.
 * Choosing a vessel stores its accounting company as the child company, loads that company's
 * owner, chart and functional currency, and compares them with the parent's before keeping the
 * choice. The two lookups used by that handler wrap their service calls in AddIsBusy/RemoveIsBusy,
 * and the fetch helpers swallow OperationCanceledException, leaving empty or unchanged results.
 * Export switches the thread culture to the grid's language, builds an xlsx workbook from the
 * grid's bound columns, passes the stream to the document service and then restores the culture.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Notification;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Enums;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Resource.Icons;
using EvraTo.Framework.Resource.Messages;
using EvraTo.Framework.Resource.Resources;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    /// <summary>
    /// This class inherits from <see cref="TabItemViewModel{TParameter}"/>. It handles general ledger contract details.
    /// </summary>
    public partial class DataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// Runs when the vessel lookup selection changes, and selectedVessel is null when the
        /// selection is cleared. Company ids are compared as strings, so a null selection passes
        /// this first check whenever ParentCoyId is set.
        /// </summary>
        private async void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {
            if (ParentCoyId != selectedVessel?.Entity?.AccountingCompanyId)
            {
                // While _flag is set, the next selection only fills the _childCoyId backing field.
                // It runs no lookups, no validation and no change notification, and it clears the
                // flag so later selections take the full path.
                if (_flag)
                {
                    _childCoyId = !(selectedVessel == null || selectedVessel.Entity == null || string.IsNullOrWhiteSpace(selectedVessel.Entity.AccountingCompanyId)) ? selectedVessel.Entity.AccountingCompanyId : null;
                    _flag = false;
                    return;
                }

                // A null selection, a missing entity or a blank company id all give a null
                // ChildCoyId.
                ChildCoyId = !(selectedVessel == null || selectedVessel.Entity == null || string.IsNullOrWhiteSpace(selectedVessel.Entity.AccountingCompanyId)) ? selectedVessel.Entity.AccountingCompanyId : null;

                // Marks an inter-vessel company change only when the selection carries a non-blank
                // company id.
                _isInterVesselCoyChanges = (!(selectedVessel == null || selectedVessel.Entity == null || string.IsNullOrWhiteSpace(selectedVessel.Entity.AccountingCompanyId)) ? true : false);

                if (selectedVessel != null && selectedVessel.Entity != null && !string.IsNullOrWhiteSpace(selectedVessel.Entity.AccountingCompanyId))
                {
                    // Both lookups share this token and run one after the other, with the owner
                    // lookup finishing before the chart lookup starts.
                    var token = CreateCurrentCancelationToken();
                    await GetVesselOwer(selectedVessel.Entity.AccountingCompanyId, token);
                    await GetChartId(selectedVessel.Entity.AccountingCompanyId, token);
                    // If the token was cancelled, the handler returns without validating, alerting
                    // or raising the ChildCoyId notification.
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }

                // A chart or currency mismatch is a hard stop that clears the selection; an owner
                // mismatch only asks for confirmation. If a lookup was empty, the child values from
                // the previous selection stay and are compared.
                if (selectedVessel != null && (ChildCHHId != ParentCHHId || ChildCoyCurr != ParentCoyCurr))
                {
                    // If both checks fail, the message has two lines, with the chart line first.
                    var validationMsg = "";
                    if (ChildCHHId != ParentCHHId)
                    {
                        validationMsg = "Chart does not match with child vessel." + Environment.NewLine;
                    }
                    if (ChildCoyCurr != ParentCoyCurr)
                    {
                        validationMsg += "Functional currency does not match with child vessel.";
                    }
                    VMService.DialogService.Alert(validationMsg);
                    // Clearing the lookup selection rejects the vessel after the alert.
                    VesselLookup.SelectedItem = null;
                }
                else if (selectedVessel != null && ChildWELNERENOwner != ParentWELNERENOwner)
                {
                    // Only an explicit "no" (false) clears the selection. A null answer keeps the
                    // vessel, just as "yes" does.
                    VMService.DialogService.Confirm("Owner of the parent coy and child coy are different. Are you sure you want to continue?", async canProceed =>
                    {
                        if (canProceed.HasValue && !canProceed.Value)
                        {
                            VesselLookup.SelectedItem = null;
                        }
                    });
                }

                // Raised on every path through this branch that is not cut short, including after
                // a mismatch cleared the selection.
                RaisePropertyChanged(() => ChildCoyId);
            }
            else
            {
                // Reached when the vessel belongs to the parent company itself, and also when both
                // ids are null.
                VMService.DialogService.Alert("Parent And Child Coy id must be different.");
                VesselLookup.SelectedItem = null;
            }
        }

        /// <summary>
        /// Loads the company's chart id and functional currency into ChildCHHId and ChildCoyCurr,
        /// taking both from the first returned row. After a cancellation the list stays empty, so
        /// both keep their earlier values. Other exceptions propagate once the busy count is
        /// released.
        /// </summary>
        private async Task GetChartId(string accountingCompanyId, CancellationToken token)
        {
            AccountCompanyDetailsRequest request = new AccountCompanyDetailsRequest();
            request.COY_IDs = accountingCompanyId;
            List<AccountCompanyRes> result = new List<AccountCompanyRes>();

            // Paired with RemoveIsBusy in finally, so the busy count stays balanced even when the
            // service call throws.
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
                ChildCHHId = result.Select(x => x.ChartId).FirstOrDefault();
                ChildCoyCurr = result.Select(x => x.FunctionalCur).FirstOrDefault();
            }
        }

        /// <summary>
        /// Loads the owner of the company into ChildWELNERENOwner. Unlike GetChartId, only a null
        /// response skips the assignment. An empty list, including the one left after a
        /// cancellation, sets the owner to the default value of its type.
        /// </summary>
        private async Task GetVesselOwer(string accountingCompanyId, CancellationToken token)
        {
            VesselOwnerRequest request = new VesselOwnerRequest();
            request.CoyId = accountingCompanyId;
            List<VesselOwnerResponse> result = new List<VesselOwnerResponse>();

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
            if (result != null)
            {
                ChildWELNERENOwner = result.Select(x => x.WELNEREN_Owner).FirstOrDefault();
            }
        }

        /// <summary>
        /// Helper Method to Get applicable Account Aux
        /// </summary>
        /// <param name="coyId">The accounting company id</param>
        /// <param name="accountList">The List of accounts</param>
        /// <param name="token">The cancellation token</param>
        /// <returns>List Of applicable Account Auxiliaries</returns>
        private async Task<List<ApplicableAccountAuxiliaries>> GetApplicableAuxFlags(string coyId, List<string> accountList, CancellationToken token)
        {
            List<AccountDetailsResponse> chartAuxs = null;
            List<AccountingCompanyAuxListResponse> accCompAuxes = null;
            // Both service calls start before either is awaited, so they run at the same time. The
            // chart request uses the parent entity's chart id, while the company request uses
            // coyId.
            var accountingChartDetails = VMService.DataService.AccountingChartAPI.GetAccountDetails(new AccountDetailsRequest
            {
                CHH_ID = Parameter.Entity.AccoutingCompanyDetails.ChhId,
                AccountIds = accountList.Distinct().ToList(),

            }, token);
            var accountingCompDetails = VMService.DataService.AccountServiceOMNI.GetCoyAuxDetails(coyId, token);
            try
            {
                // If this throws OperationCanceledException, chartAuxs stays null and the method
                // returns an empty list.
                await Task.WhenAll(accountingChartDetails, accountingCompDetails);
                chartAuxs = accountingChartDetails.Result;
                // Keeps only company rows for the requested accounts.
                if (accountingCompDetails.Result != null)
                    accCompAuxes = accountingCompDetails.Result.Where(y => accountList.Contains(y.AccId)).ToList();


            }
            catch (OperationCanceledException) { }

            List<ApplicableAccountAuxiliaries> auxlist = new List<ApplicableAccountAuxiliaries>();
            // A left join on account id. Each chart row pairs with every company row of the same
            // account, so two company rows for one account give two entries. An account with no
            // company row gets a placeholder carrying only AccId, so its chart flags alone decide.
            // When no company rows match at all, the else branch copies the chart flags unchanged.
            if (accCompAuxes != null && accCompAuxes.Any() && chartAuxs != null)
                auxlist = (from l in chartAuxs
                           from m in accCompAuxes.Where(m => m.AccId == l.ACC_ID).DefaultIfEmpty(new AccountingCompanyAuxListResponse { AccId = l.ACC_ID })
                           select new ApplicableAccountAuxiliaries
                           {
                               // Each flag is an OR of the chart flag and its paired company flag,
                               // computed as a byte sum above 0. For example, chart AuxVessel 0
                               // plus company GroupCompanyAux 1 gives 1, so true; only 0 plus 0
                               // gives false. The pairs are fixed as written, such as AuxRank with
                               // ProjectAux and AuxGeneral3 with Aux7.
                               AccountCode = l.ACC_ID,
                               ChartCurrencyType = l.CurrType,
                               AuxVessel = Convert.ToBoolean(Convert.ToByte(l.AuxVessel) + Convert.ToByte(m.GroupCompanyAux) > 0 ? 1 : 0),
                               AuxRank = Convert.ToBoolean(Convert.ToByte(l.AuxRank) + Convert.ToByte(m.ProjectAux) > 0 ? 1 : 0),
                               AuxClaims = Convert.ToBoolean(Convert.ToByte(l.AuxClaims) + Convert.ToByte(m.VesselAux) > 0 ? 1 : 0),
                               AuxSeasonal = Convert.ToBoolean(Convert.ToByte(l.AuxSeasonal) + Convert.ToByte(m.DeptAux) > 0 ? 1 : 0),
                               AuxNationality = Convert.ToBoolean(Convert.ToByte(l.AuxNationality) + Convert.ToByte(m.EmpAux) > 0 ? 1 : 0),
                               AuxGeneral1 = Convert.ToBoolean(Convert.ToByte(l.AuxGen1) + Convert.ToByte(m.ExpenseAux) > 0 ? 1 : 0),
                               AuxGeneral3 = Convert.ToBoolean(Convert.ToByte(l.AuxGen3) + Convert.ToByte(m.Aux7) > 0 ? 1 : 0),
                           }).ToList();
            else if (chartAuxs != null && chartAuxs.Any())
                auxlist = chartAuxs.Select(l => new ApplicableAccountAuxiliaries
                {
                    AccountCode = l.ACC_ID,
                    ChartCurrencyType = l.CurrType,
                    AuxVessel = Convert.ToBoolean(l.AuxVessel),
                    AuxRank = Convert.ToBoolean(l.AuxRank),
                    AuxClaims = Convert.ToBoolean(l.AuxClaims),
                    AuxSeasonal = Convert.ToBoolean(l.AuxSeasonal),
                    AuxNationality = Convert.ToBoolean(l.AuxNationality),
                    AuxGeneral1 = Convert.ToBoolean(l.AuxGen1),
                    AuxGeneral3 = Convert.ToBoolean(l.AuxGen3),
                }).ToList();
            // Empty when the chart lookup returned nothing or was cancelled.
            return auxlist;
        }

        /// <summary>
        /// Helper Method to Get Bulk Rates
        /// </summary>
        /// <param name="token">The cancellation token</param>
        /// <param name="currList">The voucher lines whose currencies and dates are looked up</param>
        /// <param name="baseCurr">The base currency</param>
        /// <param name="localCurr">The local currency</param>
        /// <returns>List Of Currency Rates</returns>
        private async Task<List<CurrencyHistoryDetail>> GetBulkCurrencyRate(CancellationToken token, List<VesselVoucherDetailLine> currList, string baseCurr, string localCurr)
        {
            var request = new List<CurrencyRateRequest>();
            if (currList != null && currList.Any())
            {
                // Every line needs a Trans_Date, because reading .Value on a null date throws
                // InvalidOperationException.
                foreach (var line in currList)
                {
                    request.Add(new CurrencyRateRequest
                    {
                        Currency = line.Curr,
                        TransactionDate = line.Trans_Date.Value
                    });
                    // For each line date, it requests the line currency, the TC and BC constant
                    // currencies, the base currency and, when given, the local currency. That is 4
                    // or 5 requests per line.
                    request.Add(new CurrencyRateRequest
                    {
                        Currency = CurrencyConstants.TC.GetKeyValue(),
                        TransactionDate = line.Trans_Date.Value
                    });
                    request.Add(new CurrencyRateRequest
                    {
                        Currency = CurrencyConstants.BC.GetKeyValue(),
                        TransactionDate = line.Trans_Date.Value
                    });
                    request.Add(new CurrencyRateRequest
                    {
                        Currency = baseCurr,
                        TransactionDate = line.Trans_Date.Value
                    });
                    if (!string.IsNullOrEmpty(localCurr)) { request.Add(new CurrencyRateRequest { Currency = localCurr, TransactionDate = line.Trans_Date.Value }); }
                }
            }

            var rateEntityList = new List<CurrencyHistoryDetail>();
            var distinctrequest = new List<CurrencyRateRequest>();
            // Keeps one request per currency and date. For example, two EUR lines on the same
            // date, with base and local currency EUR, give 10 requests. These collapse to EUR plus
            // the two constant currencies, or fewer if those keys equal EUR. A null or empty
            // currList still sends an empty list to the service.
            distinctrequest = request.GroupBy(o => new { o.Currency, o.TransactionDate }).Select(o => o.FirstOrDefault()).ToList();
            // Cancellation returns an empty list, but other exceptions propagate.
            try
            { rateEntityList = await VMService.DataService.AccountsServiceCoreAPI.GetBulkEffectiveCurrRateByDate(distinctrequest, token); }
            catch (OperationCanceledException) { }

            return rateEntityList;
        }

        /// <summary>
        /// Rebuilds the summary's recovery total from rows that have an entity, so an empty
        /// collection gives 0. It does nothing when the collection or its summary is null.
        /// </summary>
        private void SetRecoveryTotalAmount()
        {
            if (DataEntry != null && DataEntry.Summary != null)
            {
                DataEntry.Summary.RecoveryTotal = DataEntry.Where(x => x.Entity != null).Sum(y => y.RecoveryTotal);
            }
        }
        #region Export
        /// <summary>
        /// A method to Export
        /// </summary>
        private async void ExportDataEntryList()
        {
            // Closes the dialog's navigation context only after the export task ends. It closes
            // even when the download failed, because that failure is caught and alerted inside the
            // export.
            await ExportDataEntryListAsync();

            if (_IsExportFromDialog)
            {
                if (NavigationContext != null)
                    NavigationContext.Close();
            }

        }
        /// <summary>
        /// A method to Export
        /// </summary>
        private async Task ExportDataEntryListAsync()
        {
            // Switches culture first, so the date in the file name and the workbook's cell
            // formatting both follow the grid's language.
            SetCulture();

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            // Uses _newVoucherNo when _isExport is set, otherwise the parameter's voucher number,
            // and stays empty if Parameter is null.
            var voucher = string.Empty;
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
            // For voucher V1 at 14:05:09 this gives "Voucher_V1_<date> 14-5-9". Time parts are not
            // zero-padded, and slashes and backslashes in the short date become dashes so the name
            // holds no path separators.
            string fileName = string.Format("Voucher_{0}_{1} {2}-{3}-{4}", voucher, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            Stream stream = new MemoryStream();
            var workbook = CreateWorkbook(_dataGrid);
            formatProvider.Export(workbook, stream);
            // Rewinds the stream so the downloader reads the exported bytes from the start.
            stream.Seek(0, SeekOrigin.Begin);
            // The identifier ends with the provider's first supported extension.
            var response = new ShipSureDocumentDownloadResponse
            {
                ByteStream = stream,
                Identifier = fileName + formatProvider.SupportedExtensions.First()
            };
            string path = null;
            AddIsBusy();
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response,
                                                                                           new ProgressIndicator(),
                                                                                           new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
                // Any failure in the download leaves path null, so no success message shows and no
                // file is opened.
                VMService.DialogService.Alert("Data export failed.");
            }
            finally
            {
                RemoveIsBusy();
                // Restores the culture here, so it returns even when the download throws.
                RestoreCulture();
            }
            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");
                // Opens the saved file by passing its path to Process.Start.
                Process.Start(path);
            }
        }
        /// <summary>
        /// A method to Export
        /// </summary>
        private void SetCulture()
        {
            // Swaps the culture only when the grid respects its localization language and the
            // culture names differ, ignoring case. _cultureToRestore is set only when a swap
            // happens, so otherwise RestoreCulture does nothing.
            if (_dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;
                culture = _dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }
        /// <summary>
        /// A method to Export
        /// </summary>
        private void RestoreCulture()
        {
            // Clearing the field afterwards means a repeated call leaves the culture unchanged.
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }
        /// <summary>
        /// A method to Export
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            var workbook = new Workbook();
            var sheet = workbook.Worksheets.Add();


            // Workaround for an issue with some column types and the Disable cells mode.
            workbook.History.IsEnabled = false;

            // Takes bound columns in display order and drops the first one displayed, so it is not
            // exported. With no bound columns, Remove(null) just returns false.
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            columns.Remove(columns.FirstOrDefault());
            // Passes the group descriptor count along with the columns when setting widths, and
            // later to AddHeaderRow.
            sheet = sheet.SetWidthOfColumns((grid.GroupDescriptors.Count), columns);
            SetFormatForColumn(sheet, columns);
            int columnOffset = 0;

            // Writes a header row only when the grid shows headers, and AddDataRows then gets 1
            // instead of 0 as its offset.
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, sheet, grid.GroupDescriptors.Count, columns);
                columnOffset = 1;
            }

            // Data rows come from grid.Items and use the same filtered column list as the header.
            AddDataRows(workbook, sheet, columnOffset, 0, grid.Items, columns);

            return workbook;
        }

    }
    #endregion
}
