/*
 * Exports imported invoice headers, detail lines and recovery lines that carry validation errors
 * to an xlsx workbook, and provides async lookup helpers for the entity invoice import.
 * ConvertMultiDataToExcelAndDownLoad copies each source DataTable's columns, refills them from the
 * keyed response models, and adds an Error column when any row has errors. It then writes the
 * three tables through PrepareWorksheet onto the sheets Invoices, InvoiceDetails and Recovery, and
 * hands the stream to the document download service. Each lookup helper wraps one service call in
 * AddIsBusy/RemoveIsBusy, ignores cancellation, and returns an empty list instead of null so
 * callers can enumerate the result directly.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Unity;
using System.Collections.Generic;
using System.ComponentModel;
using System;
using System.Threading.Tasks;
using System.Data;
using static EvraTo.Framework.Common.Constant;
using System.Windows.Input;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel;
using EvraTo.Framework.Common.Services;
using CommonServiceLocator;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Resource.Translate;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.Document;
using System.Diagnostics;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using System.Text.RegularExpressions;
using CurrencyHistoryDetail = EvraTo.Contracts.Custom.Accounts.CurrencyHistoryDetail;
using System.IO;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.SalesOrder;
using System.Linq;
using CurrencyConstants = EvraTo.DataServices.Shared.Enumerations.Accounts.CurrencyConstants;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.Custom.InvoicingDocument;
using EvraTo.Framework.Resource.Helpers.Spreadsheet;
using EvraTo.Contracts.Custom;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement
{
    public partial class EntityInvoiceManagementDetailViewModel : DetailViewModel
    {
        /// <summary>
        /// Runs as async void, so callers cannot await it and exceptions never reach them; failures
        /// inside the try block are only logged. Each key tuple carries invoice number, company id
        /// and, for lines and recoveries, a record number. These values fill the first columns of
        /// the detail and recovery rows.
        /// </summary>
        public async void ConvertMultiDataToExcelAndDownLoad(List<System.Collections.Generic.KeyValuePair<Tuple<string, string, string>, InvoiceHeaderEditEntityResponseViewModel>> headerData, List<KeyValuePair<Tuple<string, string, int>, InvoiceDetailEditEntityResponseViewModel>> lineData, List<KeyValuePair<Tuple<string, string, int>, RecoveryEditEntityResponseViewModel>> recoveryData, DataTable headerDataTable, DataTable lineDataTable, DataTable recoveryDataTable)
        {
            // Copy takes both schema and rows, and Clear then drops the rows, leaving an empty
            // table with the caller's column set. Every column name assigned below must already
            // exist there, or the DataRow indexer throws.
            DataTable headerErrorTable = headerDataTable.Copy();
            headerErrorTable.Clear();

            // The Error column is added only when at least one header has non-blank Errors text.
            // The per-row check further down writes to it only under the same condition, so it
            // never touches a column that was not added.
            if (headerData != null && headerData.Any(x => x.Value.Errors != null && !string.IsNullOrWhiteSpace(x.Value.Errors.ToString())))
            {
                headerErrorTable.Columns.Add("Error", typeof(string));
            }

            DataTable lineErrorTable = lineDataTable.Copy();
            lineErrorTable.Clear();

            if (lineData != null && lineData.Any(x => x.Value.Errors != null && !string.IsNullOrWhiteSpace(x.Value.Errors.ToString())))
            {
                lineErrorTable.Columns.Add("Error", typeof(string));
            }

            DataTable recoveryErrorTable = recoveryDataTable.Copy();
            recoveryErrorTable.Clear();

            if (recoveryData.Any(x => x.Value.Errors != null && !string.IsNullOrWhiteSpace(x.Value.Errors.ToString())))
            {
                recoveryErrorTable.Columns.Add("Error", typeof(string));
            }

            // Header rows are built from the model's own fields rather than from the key tuple.
            foreach (var kv in headerData)
            {
                var key = kv.Key;
                var item = kv.Value;
                var dr = headerErrorTable.NewRow();
                dr["Invoice No"] = item.InhSupInv;
                dr["Coy Id"] = item.CoyId;
                dr["Cmp Id"] = item.CmpId;
                dr["Invoice Type"] = item.InvoiceType;
                dr["Project"] = item.ProjectCode;
                dr["Currency"] = item.CurId;
                dr["Amount"] = item.InhTotalCurr;
                dr["Department"] = item.DepId;
                dr["Invoice Date"] = item.InhDateSupInv;
                dr["Payment Term"] = item.CrDays;
                dr["Description"] = item.InhText;
                dr["ATC Code"] = item.AtcCode;
                dr["Net Value"] = item.NetValue;
                dr["KID No"] = item.InhKidNumber;

                // A row with blank or null Errors leaves its Error cell unset (DBNull), which
                // PrepareWorksheet later writes as empty text.
                if (item.Errors != null && !string.IsNullOrWhiteSpace(item.Errors.ToString()))
                {
                    dr["Error"] = item.Errors;
                }

                headerErrorTable.Rows.Add(dr);
            }

            // Detail rows take invoice number, company id and record number from the key tuple,
            // and the remaining fields from the model.
            foreach (var kv in lineData)
            {
                var key = kv.Key;
                var item = kv.Value;
                var dr = lineErrorTable.NewRow();
                dr["Invoice No"] = key.Item1;
                dr["Coy Id"] = key.Item2;
                dr["Rec No"] = key.Item3;
                dr["Acc Id"] = item.AccId;
                dr["Amount"] = item.IndAmountCurr;
                dr["Text"] = item.IndText1;
                dr["Recharge Company"] = item.IndRechargeCode;
                dr["Recharge Type"] = item.IndRechargeType;
                dr["Vessel"] = item.IndVessel;
                dr["Dept"] = item.IndAuxGen1;
                dr["Employee"] = item.IndAuxgen2;
                dr["Project"] = item.IndAuxgen3;
                dr["Group"] = item.IndAuxVessel;
                dr["Expense"] = item.IndSeasonal;
                dr["Aux 7"] = item.IndNationality;
                dr["Aux 8"] = item.IndRank;
                dr["Aux 9"] = item.AuoShortCode;
                dr["HFM C1"] = item.IndHfmc1;
                dr["HFM C3"] = item.IndHfmc3;

                if (item.Errors != null && !string.IsNullOrWhiteSpace(item.Errors.ToString()))
                {
                    dr["Error"] = item.Errors;
                }

                lineErrorTable.Rows.Add(dr);
            }

            // Recovery rows follow the detail-row layout but use the recovery text, type and
            // company fields in place of the recharge fields.
            foreach (var kv in recoveryData)
            {
                var key = kv.Key;
                var item = kv.Value;
                var dr = recoveryErrorTable.NewRow();
                dr["Invoice No"] = key.Item1;
                dr["Coy Id"] = key.Item2;
                dr["Rec No"] = key.Item3;
                dr["Acc Id"] = item.AccId;
                dr["Amount"] = item.IndAmountCurr;
                dr["Recovery Text"] = item.IndText2;
                dr["Recovery Type"] = item.RecoveryType;
                dr["Recovery Company"] = item.IdrRecoverFromCmpId;
                dr["Vessel"] = item.IndVessel;
                dr["Dept"] = item.IndAuxGen1;
                dr["Employee"] = item.IndAuxgen2;
                dr["Project"] = item.IndAuxgen3;
                dr["Group"] = item.IndAuxVessel;
                dr["Expense"] = item.IndSeasonal;
                dr["Aux 7"] = item.IndNationality;
                dr["Aux 8"] = item.IndRank;
                dr["Aux 9"] = item.AuoShortCode;
                dr["HFM C1"] = item.IndHfmc1;
                dr["HFM C3"] = item.IndHfmc3;

                if (item.Errors != null && !string.IsNullOrWhiteSpace(item.Errors.ToString()))
                {
                    dr["Error"] = item.Errors;
                }

                recoveryErrorTable.Rows.Add(dr);
            }

            var formatProvider = new XlsxFormatProvider();
            try {
                using (var stream = new MemoryStream())
                {
                    var workbookOutput = new Workbook();
                    // Turning off undo history stops the many cell writes below from being
                    // recorded, since the workbook is only built for export.
                    workbookOutput.History.IsEnabled = false;

                    // The named style must exist before PrepareWorksheet runs, because that method
                    // applies it to header cells by the name "GridHeaderRowStyle".
                    CellStyle cellStyle = workbookOutput.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                    cellStyle = cellStyle.SetGridHeaderRowStyle();

                    Worksheet headerWorksheet = workbookOutput.Worksheets.Add();
                    headerWorksheet.Name = "Invoices";

                    Worksheet detailLineWorksheet = workbookOutput.Worksheets.Add();
                    detailLineWorksheet.Name = "InvoiceDetails";

                    Worksheet recoveryWorksheet = workbookOutput.Worksheets.Add();
                    recoveryWorksheet.Name = "Recovery";

                    // initialize for Sheet 1: Invoice
                    PrepareWorksheet(workbookOutput, headerWorksheet, NonPoInvoiceHeaderImportColumnList, headerErrorTable);

                    // initialize for Sheet 2: Invoice Details
                    PrepareWorksheet(workbookOutput, detailLineWorksheet, NonPoInvoiceDetailLineImportColumnList, lineErrorTable);

                    // initialize for Sheet 3: Recovery
                    PrepareWorksheet(workbookOutput, recoveryWorksheet, NonPoInvoiceRecoveryLineImportColumnList, recoveryErrorTable);

                    // Export leaves the stream position at its end. The seek back to zero lets the
                    // download service read the whole file from the first byte.
                    formatProvider.Export(workbookOutput, stream);
                    stream.Seek(0, SeekOrigin.Begin);

                    var response = new ShipSureDocumentDownloadResponse();
                    response.ByteStream = stream;
                    // The file name is the fixed text plus the provider's first supported
                    // extension, giving an xlsx name.
                    response.Identifier = "Import File Template With Errors" + formatProvider.SupportedExtensions.First();
                    var path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new EvraTo.Framework.Common.Model.CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
                    // A non-empty path means the download service saved the file. The user is then
                    // told, and the file is opened through the shell with Process.Start.
                    if (!string.IsNullOrEmpty(path))
                    {
                        VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Info, "Data exported successfully");
                        Process.Start(path);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from building, exporting or downloading is logged here and not
                // rethrown.
                ServiceLocator.Current.GetInstance<ILoggerService>().Error("An error occurred exporting.", ex.Message, ex, false, "");
            }
            finally {
                  // Runs on success, failure and logging alike, so one busy mark is released in
                  // every case.
                  RemoveIsBusy();
            }
        }

        /// <summary>
        /// Row 0 holds the headers from columnList plus an extra "Error" header at index
        /// columnList.Count. Data starts at row 1 and is written by column position, not by name,
        /// so the table's column order decides which header each value falls under. For example,
        /// with 14 names in the list and a table whose Error column was appended, table column 14
        /// lands under the "Error" header.
        /// </summary>
        private void PrepareWorksheet(Workbook workbook, Worksheet worksheet, List<string> columnList, DataTable table)
        {
            // The header row height is given as 32 points and converted to pixels, since the row
            // height is set in pixels.
            worksheet.Rows[0].SetHeight(new RowHeight(PointToPixelConverter(32), true));
            // Sets formats for the first columnList.Count columns. The Error column is sized
            // separately below, at 200 pixels wide.
            SetFormatForColumn(worksheet, columnList.Count);

            // nominate names for every column
            for (int i = 0; i < columnList.Count; i++)
            {
                worksheet.Cells[0, i].SetValue(columnList[i]);
                worksheet.Cells[0, i].SetStyleName("GridHeaderRowStyle");

            }
            worksheet.Cells[0, columnList.Count].SetValue("Error");
            worksheet.Cells[0, columnList.Count].SetStyleName("GridHeaderRowStyle");
            worksheet.Columns[columnList.Count].SetWidth(new ColumnWidth(200, true));

            for (int row = 0; row < table.Rows.Count; row++)
            {
                for (int col = 0; col < table.Columns.Count; col++)
                {
                    var cellValue = table.Rows[row][col];
                    // Unset DataRow cells hold DBNull.Value, not null. DBNull.ToString() returns
                    // an empty string, so those cells still end up blank through the branch below.
                    if (cellValue == null)
                    {
                        worksheet.Cells[row + 1, col].SetValue(string.Empty);
                        continue;
                    }

                    // Every value is written as its ToString text, so numbers and dates appear in
                    // the sheet as text in the current culture's format.
                    worksheet.Cells[row + 1, col].SetValue(cellValue.ToString());
                }
            }
        }
        /// <summary>
        /// Skips the call only when request is null; an empty list is still sent to the service.
        /// Cancellation leaves response null, which becomes an empty list.
        /// </summary>
        private async Task<List<RechargeDetailsFromChartHeaderResponse>> GetRechargeDetailsFromChartHdrs(CancellationToken token, List<string> request)
        {
            List<RechargeDetailsFromChartHeaderResponse> response = null;
            if (request != null)
            {
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.AccountsServiceCoreAPI.GetRechargeDetailsFromChartHdrs(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return response ?? new List<RechargeDetailsFromChartHeaderResponse>();
        }

        private async Task<List<FNAttributeLookupCodeDetails>> GetAsyncCrewSpecificAccountType(CancellationToken token)
        {
            // The lookup is fixed to the crew-specific account type code, so the method takes only
            // the cancellation token.
            List<FinanceAttributeLookupCode> financeAttributeLookupCodes =
                new List<FinanceAttributeLookupCode>() { FinanceAttributeLookupCode.CrewSpecificAccountType };
            List<FNAttributeLookupCodeDetails> result = null;
            if (financeAttributeLookupCodes != null)
            {
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetFinanceAttributeByLookupCode(new EvraTo.Framework.Common.Model.Accounts.GetFinanceAttributeByLookupCodeRequest() { LookupCodeList = financeAttributeLookupCodes }, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }

            return result ?? new List<FNAttributeLookupCodeDetails>();
        }

        /// <summary>
        /// A null or empty coyIds skips the service call entirely and returns an empty list without
        /// toggling the busy state.
        /// </summary>
        private async Task<List<AccountingCompanyPreview>> GetAccCompanyByUser(CancellationToken token, List<string> coyIds)
        {
            List<AccountingCompanyPreview> result = null;
            if (coyIds != null && coyIds.Any())
            {
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAccCompanyByUserV2(new AccountingCompanySearchRequestV2() { AccountingCompanyIds = coyIds }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return result ?? new List<AccountingCompanyPreview>();
        }

        /// <summary>
        /// Splits companyIds into batches of at most 1800 and runs one paged search per batch,
        /// merging the results in batch order. For example, 4000 ids give batches starting at 0,
        /// 1800 and 3600, of sizes 1800, 1800 and 400. An empty list runs no search and returns an
        /// empty list.
        /// </summary>
        private async Task<List<CompanySearchResponse>> SearchMultiCompany(CancellationToken token, List<string> companyIds, MultiCompanySearchRequest request)
        {
            var maxParams = 1800;
            List<CompanySearchResponse> searchMultiCompaniesPaged = new List<CompanySearchResponse>();
            // One request object is reused for all batches. Its CompanyIds and PageRequest are
            // overwritten before each call, and the caller's MultiCompanySearchRequest is changed
            // as well.
            SearchMultiCompaniesPagedRequest searchMultiCompaniesRequest = new SearchMultiCompaniesPagedRequest();
            searchMultiCompaniesRequest.SearchRequest = request;
            for (int i = 0; i < companyIds.Count; i += maxParams)
            {
                var companyToSearch = companyIds.Skip(i).Take(maxParams).ToList();
                searchMultiCompaniesRequest.SearchRequest.CompanyIds = companyToSearch;
                // Each batch asks only for page 1, with a page size equal to the batch limit.
                searchMultiCompaniesRequest.PageRequest = new EvraTo.DataServices.Shared.Contracts.PagedRequest
                {
                    PageNumber = 1,
                    PageSize = maxParams
                };
                var cmpResponse = await SearchMultiCompaniesPaged(token, searchMultiCompaniesRequest);
                // A cancelled or failed batch returns a PagedResponse whose Result may be null.
                // That batch then adds nothing, and the loop moves on to the next one.
                if (cmpResponse.Result != null && cmpResponse.Result.Any())
                {
                    searchMultiCompaniesPaged.AddRange(cmpResponse.Result);
                }
            }
            return searchMultiCompaniesPaged;
        }

        /// <summary>
        /// Calls the maintainer service once, marking the view busy for its duration. On
        /// cancellation it returns a new empty PagedResponse instead of null.
        /// </summary>
        private async Task<PagedResponse<List<CompanySearchResponse>>> SearchMultiCompaniesPaged(CancellationToken token, SearchMultiCompaniesPagedRequest request)
        {
            PagedResponse<List<CompanySearchResponse>> companyDetails = null;
            AddIsBusy();
            try
            {
                companyDetails = await VMService.DataService.ShipsureMaintainerService.SearchMultiCompaniesPaged(request, token);

            }

            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            return companyDetails ?? new PagedResponse<List<CompanySearchResponse>>();

        }

        /// <summary>
        /// The project lookups are passed to the sales order service unchanged. A null or empty
        /// list skips the call and returns an empty list.
        /// </summary>
        private async Task<List<EntityProjectLookupSearchResponse>> GetEntityProjectByCoyAndCode(CancellationToken token, List<Lookup> projectCode)
        {
            List<EntityProjectLookupSearchResponse> result = null;
            var request = projectCode;
            if (request != null && request.Any())
            {
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.SalesOrderServiceCoreAPI.GetEntityProjectByCoyAndCode(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return result ?? new List<EntityProjectLookupSearchResponse>();
        }

        /// <summary>
        /// Looks up the currencies allowed for the given companies. A null or empty list, or a
        /// cancelled call, yields an empty list.
        /// </summary>
        private async Task<List<CmpCurrDetail>> GetSupplierCurrencyList(CancellationToken token, List<string> companyIds)
        {
            List<CmpCurrDetail> currencyList = null;
            var request = companyIds;
            if (request != null && request.Any())
            {
                AddIsBusy();
                try
                {
                    currencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return currencyList ?? new List<CmpCurrDetail>();
        }

        /// <summary>
        /// Loads departments filtered to those valid for AP invoices. This lookup has no input to
        /// check, so it always calls the service.
        /// </summary>
        private async Task<List<Lookup>> GetDepartmentList(CancellationToken token)
        {
            List<Lookup> result = null;

            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter() { IsValidAPInvoice = true }, false, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }


            return result ?? new List<Lookup>();
        }

        /// <summary>
        /// Wraps the supplier and company pairs in one validation request. The returned list holds
        /// the service's verdicts, and a null or empty input returns an empty list without a call.
        /// </summary>
        private async Task<List<WithholdingCompany>> IsCompanyValidForWithholdingTax(CancellationToken token, List<WithholdingCompany> company)
        {
            List<WithholdingCompany> result = null;
            if (company != null && company.Any())
            {
                var request = new WithholdingValidationRequest()
                { WithholdingSuppliersAndCoy = company };
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.IsValidForWithholdingTax(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return result ?? new List<WithholdingCompany>();
        }
        /// <summary>
        ///     Awaitable function for Get submitted Attributes
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        async Task GetAttributes(CancellationToken token)
        {
            AddIsBusy();
            List<DataServices.Shared.Contracts.Common.TableAttribute> result = null;
            try
            {
                // Reads the attribute definitions of the "InvoiceHdr" table. On cancellation,
                // result stays null and the field below is left unchanged.
                result = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("InvoiceHdr", token);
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
                AttributeManager<InvoiceHeaderAttribute> attributeManager = result == null ? null : new AttributeManager<InvoiceHeaderAttribute>(result);
                // Caches the CreatedInInvoiceApproval attribute value in _createdInInvoiceApproval
                // for later use by this view model.
                _createdInInvoiceApproval = attributeManager.GetAttributeValue(InvoiceHeaderAttribute.CreatedInInvoiceApproval);
            }
        }
        
        /// <summary>
        /// Get 2USD and HCUR Values
        /// </summary>
        /// <param name="token"></param>
        /// <param name="currencyList"></param>
        /// <returns></returns>
        private async Task<List<CurrencyHistoryDetail>> GetBulkCurrencyRate(CancellationToken token, List<string> currencyList)
        {
            List<DataServices.Shared.Contracts.Common.CurrencyRateRequest> request = new List<DataServices.Shared.Contracts.Common.CurrencyRateRequest>();
            List<CurrencyHistoryDetail> rateEntityList = null;
            if (currencyList != null && currencyList.Any())
            {
                // currList refers to the same list object as currencyList, so the caller's list
                // also gains the USD and host currency codes. Distinct then ensures one rate
                // request per code, even if those codes were already present.
                var currList = currencyList;
                currList.Add(CurrencyConstants.BaseCurrencyUSD.GetKeyValue());
                currList.Add(CurrencyConstants.HostCurrency.GetKeyValue());
                foreach (var curr in currList.Distinct())
                {
                    // Every request uses the current local time, so the rates returned are those
                    // in effect at the moment of the call.
                    request.Add(new DataServices.Shared.Contracts.Common.CurrencyRateRequest() { Currency = curr, TransactionDate = DateTime.Now });
                }

                AddIsBusy();
                try
                {
                    rateEntityList = await VMService.DataService.AccountsServiceCoreAPI.GetBulkEffectiveCurrRateByDate(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Null or empty input skips the request and yields an empty list. The USD and host
            // rates are then absent too.
            return rateEntityList ?? new List<CurrencyHistoryDetail>();

        }
    }
}
