/*
 * Imports a two-sheet Excel workbook of ledger transaction lines and recovery lines, checks them
 * locally and through the accounts service, and then either exports an error workbook or submits
 * the transactions for background processing. Each sheet is converted to a DataTable, its headers
 * are checked against a fixed allowed list, and its non-blank rows are mapped to request objects.
 * Transactions are validated first. Recoveries are then tied to transactions by Coy Id,
 * TempVoucherNo and Rec No, validated, and company-checked in the same way. Messages build up in
 * each line's Errors builder, either on the service's returned error list or on the local
 * requests. Only when no list carries errors are the recoveries attached to their transactions and
 * the transaction list sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Fleet;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServiceContracts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Ledger.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System.Data;
using EvraTo.Framework.Common.ViewModel;
using System.IO;
using GalaSoft.MvvmLight.Threading;

namespace EvraTo.Framework.Ledger.ViewModel.Start
{
    public partial class LedgerViewModel : BaseScrollItem<LedgerCustomEntity>
    {

            /// <summary>
            /// Failures after the busy marker is set are reported through dialogs rather than
            /// thrown to the caller, because the outer catch handles every exception. The awaited
            /// service calls must run in this order: transaction validation, then recovery
            /// validation, then submission.
            /// </summary>
            private async Task RequestSaveJournalForBotLedger(JournalType journalVoucher)
            {
                // The path is read before AddIsBusy and outside the try, so anything thrown here
                // or on the next line leaves the method without the catch's dialogs.
                string file = SharedFunctions.ValidateOpenFileDialog();
                // Only the bare file name, without its folder, is kept. It is sent as FileName
                // with the submission request at the end.
                string importFileName = Path.GetFileName(file);
                // This pairs with the RemoveIsBusy in the outer finally, so every exit from the
                // try, early returns included, clears this marker.
                AddIsBusy();

                // Errors while opening the file, parsing cells, converting values or calling
                // services all end in the catch at the bottom.
                try
                {
                    // File.ReadAllBytes throws an IOException when the file cannot be read. The
                    // catch below turns the sharing case into a specific message.
                    var excelBytes = File.ReadAllBytes(file);
                    // The two request lists stay null until their sheet passes its header check.
                    // The two error lists stay null unless the service reports errors. Later
                    // branches tell these cases apart only by null.
                    List<EntityTransactionVoucherDetailLineRequest> importRequest = null;
                    List<EntityTransactionVoucherDetailLineRequest> validationErrors = null;
                    List<EntityRecoveryDetailLineRequest> importRecoveryRequest = null;
                    List<EntityRecoveryDetailLineRequest> recoveryValidationErrors = null;
                    DataTable data = new DataTable();
                    DataTable recoveryData = new DataTable();
                    // An empty string means no conversion problem. ConvertExcelToDataTable reports
                    // a problem by filling these through its out parameter.
                    string transactionError = "";
                    string recoveryError = "";
                    Workbook workbook = new Workbook();

                    // The stream is closed as soon as the import returns. After that the workbook
                    // is read from memory.
                    using (Stream stream = File.OpenRead(file))
                    {
                        XlsxFormatProvider provider = new XlsxFormatProvider();
                        workbook = provider.Import(stream);
                    }

                    // Sheet 0 holds the transaction lines and sheet 1 holds the recovery lines. A
                    // workbook with fewer than two sheets throws here and is reported through the
                    // outer catch.
                    data = ConvertExcelToDataTable(workbook.Worksheets[0], out transactionError);
                    // The recovery sheet is converted before the transaction table is checked, so
                    // each sheet's error is captured on its own.
                    recoveryData = ConvertExcelToDataTable(workbook.Worksheets[1], out recoveryError);

                    // A conversion error on the transaction sheet skips the whole transaction
                    // block without a message. Recovery processing still runs.
                    if (data != null && string.IsNullOrWhiteSpace(transactionError))
                    {

                        // A sheet with headers but no data rows leaves importRequest null, which
                        // later counts as "no transaction lines".
                        if (data.Columns != null && data.Columns.Count > 0 && data.Rows.Count > 0)
                        {
                            // Column names come from the header row as the converter produced
                            // them, so their exact text is what gets compared.
                            List<string> inputFileColumnNames = data.Columns.Cast<DataColumn>().Select(dc => dc.ColumnName).ToList();
                            // The flag is overwritten for each header, so only the header being
                            // checked decides whether the import stops.
                            bool validColumnNames = false;

                            // Every header must appear in the allowed list. Extra or misspelt
                            // columns abort the import. A column from the list that is absent is
                            // not caught here and would throw on the dr[...] lookup below.
                            foreach (string name in inputFileColumnNames)
                            {
                                // string.Equals is ordinal and case-sensitive, so "coy id" or "Coy
                                // Id " with a trailing space fails against "Coy Id".
                                validColumnNames = ConstantValues.JournalWithTransactionColumnNameList.Any(columnName => columnName.Equals(name));
                                if (!validColumnNames)
                                {
                                    // The return ends the whole method. The recovery sheet is not
                                    // read and no error workbook is produced.
                                    VMService.DialogService.AlertOnUI(MessageType.Error, "Voucher creation has failed due to invalid file format.");
                                    RemoveIsBusy();
                                    return;
                                }
                            }

                            // The list is created only after every header passed, so a null list
                            // here also means the header check did not run.
                            importRequest = new List<EntityTransactionVoucherDetailLineRequest>();

                            // The order of rows in the sheet sets the order of importRequest, and
                            // that order becomes LineNumber later.
                            foreach (DataRow dr in data.Rows)
                            {
                                // Rows where every cell is blank are skipped, so trailing empty
                                // rows in the sheet are not imported.
                                if (dr.ItemArray.Any(x => !string.IsNullOrWhiteSpace(x.ToString())))
                                {

                                    // Every line gets TempVoucherNo "Temp1", so all transactions
                                    // share one voucher key and later matching depends on Coy Id
                                    // and Rec No. Rec No, Trans Date and Orig Amount become null
                                    // when blank, and otherwise go through Convert; a non-numeric
                                    // cell such as "abc" throws and reaches the outer catch.
                                    // Analysis fields become null when blank. Coy Id, accounts,
                                    // Curr, Ref, Text and the recharge fields keep empty strings
                                    // instead.
                                    importRequest.Add(new EntityTransactionVoucherDetailLineRequest
                                    {
                                        CoyId = dr["Coy Id"].ToString(),
                                        TempVoucherNo = "Temp1",
                                        RecNo = string.IsNullOrWhiteSpace(dr["Rec No"].ToString()) ? null : Convert.ToInt32(dr["Rec No"]),
                                        TransDate = string.IsNullOrWhiteSpace(dr["Trans Date"].ToString()) ? null : Convert.ToDateTime(dr["Trans Date"]),
                                        DRAccount = dr["DR Account"].ToString(),
                                        CRAccount = dr["CR Account"].ToString(),
                                        OrigAmount = string.IsNullOrWhiteSpace(dr["Orig Amount"].ToString()) ? null : Convert.ToDecimal(dr["Orig Amount"]),
                                        Curr = dr["Curr"].ToString(),
                                        Ref = dr["Ref"].ToString(),
                                        Text = dr["Text"].ToString(),
                                        Vessel = !string.IsNullOrWhiteSpace(dr["Vessel"].ToString()) ? dr["Vessel"].ToString() : null,
                                        Department = !string.IsNullOrWhiteSpace(dr["Dept"].ToString()) ? dr["Dept"].ToString() : null,
                                        Employee = !string.IsNullOrWhiteSpace(dr["Employee"].ToString()) ? dr["Employee"].ToString() : null,
                                        Project = !string.IsNullOrWhiteSpace(dr["Project"].ToString()) ? dr["Project"].ToString() : null,
                                        Group = !string.IsNullOrWhiteSpace(dr["Group"].ToString()) ? dr["Group"].ToString() : null,
                                        Expense = !string.IsNullOrWhiteSpace(dr["Expense"].ToString()) ? dr["Expense"].ToString() : null,
                                        Aux7 = !string.IsNullOrWhiteSpace(dr["Aux 7"].ToString()) ? dr["Aux 7"].ToString() : null,
                                        Aux8 = !string.IsNullOrWhiteSpace(dr["Aux 8"].ToString()) ? dr["Aux 8"].ToString() : null,
                                        Aux9 = !string.IsNullOrWhiteSpace(dr["Aux 9"].ToString()) ? dr["Aux 9"].ToString() : null,
                                        Hfmc1 = !string.IsNullOrWhiteSpace(dr["HFM C1"].ToString()) ? dr["HFM C1"].ToString() : null,
                                        Hfmc3 = !string.IsNullOrWhiteSpace(dr["HFM C3"].ToString()) ? dr["HFM C3"].ToString() : null,
                                        RechargeType = dr["Recharge Type"].ToString(),
                                        RechargeCompanyId = dr["Recharge Company"].ToString(),

                                    });
                                }
                            }

                        }
                        // Runs only when at least one non-blank transaction row was mapped. The
                        // empty-list case is handled after this block.
                        if (importRequest != null && importRequest.Any())
                        {
                            // Ids are collected in line order and may repeat. Duplicates are
                            // removed when the search request is built.
                            List<string> rechargeCmpIds = new List<string>();
                            try
                            {
                                // LineNumber must be set before the validation call, because the
                                // request list itself is sent to the service.
                                for (int i = 0; i < importRequest.Count; i++)
                                {
                                    // LineNumber is 1-based and counts only the non-blank rows
                                    // kept above, so it can differ from the sheet row number.
                                    importRequest[i].LineNumber = i + 1;

                                    // A line with a Recharge Type but a blank Recharge Company
                                    // adds no id here. If no line adds one, the company check
                                    // below is skipped entirely.
                                    if (!string.IsNullOrWhiteSpace(importRequest[i].RechargeCompanyId))
                                    {
                                        rechargeCmpIds.Add(importRequest[i].RechargeCompanyId);
                                    }
                                }

                                // The whole transaction list goes in one request. The permission
                                // comes from the user's security key under "Ledger" and lets the
                                // service judge control-account lines.
                                var validateEntityTransactionRequest = new ValidateEntityTransactionVoucherDetailsRequest
                                {
                                    DetailAccountRequest = importRequest,
                                    HasControlAccountRights = VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission
                                };

                                // The service receives every line with its LineNumber, so its
                                // answers can be tied back to sheet rows in the order they were
                                // kept.
                                var res = await VMService.DataService.AccountsServiceCoreAPI.ValidateEntityTransactionVoucherDetails(validateEntityTransactionRequest, CreateCurrentCancelationToken());

                                // A failed call answers null; the lines are then not validated,
                                // so nothing is sent.
                                if (res == null)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                                    // This return is inside the outer try, so the outer finally
                                    // still clears the busy marker. The recovery sheet is not
                                    // processed.
                                    return;
                                }

                                // validationErrors stays null when the service reports no errors.
                                // The export branch at the end relies on that null.
                                if (res != null && res.IsError)
                                {
                                    // DetailsList becomes the list that later carries every local
                                    // message as well, and it is the one exported for this sheet.
                                    validationErrors = res.DetailsList;
                                }

                                // Company checks need at least one recharge company id. Without
                                // one, no "Invalid Company." message is added for any line.
                                if (rechargeCmpIds != null && rechargeCmpIds.Any())
                                {

                                    // The same number sets the loop step and the page size of each
                                    // search.
                                    int maxParams = 2000;
                                    List<CompanySearchResponse> searchMultiCompaniesPaged = new List<CompanySearchResponse>();

                                    // The loop steps in chunks of maxParams, but every request
                                    // sends the full distinct id list as page 1. With 4,500 ids,
                                    // for example, the same request is sent three times and its
                                    // results are added three times. The duplicates do not change
                                    // the FirstOrDefault lookup below.
                                    for (int i = 0; i < rechargeCmpIds.Count; i += maxParams)
                                    {
                                        // Recharge companies are searched without AP validity and
                                        // only among activated accounting companies of the three
                                        // listed types. A company of any other type never matches.
                                        SearchMultiCompaniesPagedRequest searchMultiCompaniesRequest = new SearchMultiCompaniesPagedRequest
                                        {
                                            SearchRequest = new MultiCompanySearchRequest
                                            {
                                                FetchAPValid = false,
                                                FetchOnlyActivatedAccountingCompanies = true,
                                                CompanyTypeIds = new List<string>
                                                {
                                                    EnumsHelper.GetKeyValue(CompanyTypeEnum.Company),
                                                    EnumsHelper.GetKeyValue(CompanyTypeEnum.Owner),
                                                    EnumsHelper.GetKeyValue(CompanyTypeEnum.Signatory)
                                                },
                                                CompanyIds = rechargeCmpIds.Distinct().ToList(),
                                            },
                                            PageRequest = new PagedRequest
                                            {
                                                PageNumber = 1,
                                                PageSize = maxParams
                                            }
                                        };

                                        // Each awaited search runs before the next chunk starts,
                                        // so chunks never overlap.
                                        var cmpResponse = await SearchMultiCompaniesPaged(searchMultiCompaniesRequest);
                                        // Results are collected into one list that the per-line
                                        // check below searches.
                                        searchMultiCompaniesPaged.AddRange(cmpResponse.Result);

                                    }



                                    // When no company at all is returned, every line with a
                                    // Recharge Type is marked with "Invalid Company."
                                    if (searchMultiCompaniesPaged != null)
                                    {
                                        // Each request line is checked on its own against the
                                        // collected companies.
                                        foreach (var req in importRequest)
                                        {
                                            // The company check runs only for lines with a
                                            // Recharge Type. The company must exist and list that
                                            // type among its comma-separated assigned types.
                                            if (!string.IsNullOrWhiteSpace(req.RechargeType))
                                            {
                                                // CompanyTypeAssigned is split on commas without
                                                // trimming. "A,B" contains the type "B", but "A, B"
                                                // holds " B" and does not match "B".
                                                var company = searchMultiCompaniesPaged.FirstOrDefault(c => c.CompanyId == req.RechargeCompanyId && c.CompanyTypeAssigned.Split(',').Contains(req.RechargeType));

                                                if (company == null)
                                                {
                                                    // When the service returned errors, the message goes
                                                    // on the matching service error line, because that
                                                    // list is what gets exported. Otherwise it goes on
                                                    // the request line itself.
                                                    if (validationErrors != null && validationErrors.Any())
                                                    {
                                                        foreach (var item in validationErrors)
                                                        {
                                                            // The match uses the transaction key only. Since
                                                            // every TempVoucherNo is "Temp1", all service error
                                                            // lines with the same Coy Id and Rec No receive the
                                                            // message.
                                                            if (item.CoyId == req.CoyId && item.TempVoucherNo == req.TempVoucherNo && item.RecNo == req.RecNo)
                                                            {
                                                                if (item.Errors == null)
                                                                {
                                                                    // Messages are joined with ", " so several failures
                                                                    // read as one cell, e.g. "Invalid Company., Each
                                                                    // transaction line must have the same coy id."
                                                                    item.Errors = new StringBuilder("Invalid Company.");
                                                                }
                                                                else
                                                                {
                                                                    // The separator keeps several messages readable in
                                                                    // one cell when the line already has an error.
                                                                    item.Errors.Append(", Invalid Company.");
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With no service error list, the message goes on
                                                        // the request line, which is then exported by the
                                                        // branch that checks local Errors.
                                                        if (req.Errors == null)
                                                        {
                                                            req.Errors = new StringBuilder("Invalid Company.");
                                                        }
                                                        else
                                                        {
                                                            req.Errors.Append(", Invalid Company.");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // All transaction lines must belong to one company. If not, every
                                // line is flagged, not only the odd ones out.
                                int distinctCoyIdCount = importRequest.Select(x => x.CoyId).Distinct().Count();
                                // Blank Coy Id cells count as their own value. Two lines with "X"
                                // and one blank line give a count of 2 and flag every line.
                                if (distinctCoyIdCount > 1)
                                {
                                    // The target list follows the same rule as the company check,
                                    // so the message lands on whichever list will be exported.
                                    if (validationErrors != null)
                                    {
                                        // Every service error line is flagged, including lines
                                        // that had no earlier error.
                                        validationErrors.ForEach(element =>
                                        {
                                            if (element.Errors == null)
                                            {
                                                element.Errors = new StringBuilder("Each transaction line must have the same coy id.");
                                            }
                                            else
                                            {
                                                element.Errors.Append(", Each transaction line must have the same coy id.");
                                            }
                                        });
                                    }
                                    else
                                    {
                                        // Every request line is flagged, which makes the
                                        // error-export branch at the end run.
                                        importRequest.ForEach(element =>
                                        {
                                            if (element.Errors == null)
                                            {
                                                element.Errors = new StringBuilder("Each transaction line must have the same coy id.");
                                            }
                                            else
                                            {
                                                element.Errors.Append(", Each transaction line must have the same coy id.");
                                            }
                                        });
                                    }

                                }
                            }
                            catch (Exception ex)
                            {
                                // The exception is rethrown unchanged and shown by the outer catch
                                // with its own message.
                                throw;
                            }
                        }


                        // This is true only when the sheet had data rows that were all blank. When
                        // the sheet has no rows, importRequest stays null and no message is shown here.
                        if (importRequest != null && !importRequest.Any())
                        {
                            // Execution continues afterwards, so the recovery sheet is still read.
                            // When nothing else fails, the later check returns without a second
                            // message.
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Selected Excel file does not contain lines to import");
                        }

                    }

                    // The recovery sheet is processed even when the transaction sheet failed or
                    // was empty. Its recoveries then stay unmatched.
                    if (recoveryData != null && string.IsNullOrWhiteSpace(recoveryError))
                    {

                        // Same guard as for transactions: a sheet with headers but no rows leaves
                        // importRecoveryRequest null and skips recovery work.
                        if (recoveryData.Columns != null && recoveryData.Columns.Count > 0 && recoveryData.Rows.Count > 0)
                        {
                            List<string> inputFileColumnNames = recoveryData.Columns.Cast<DataColumn>().Select(dc => dc.ColumnName).ToList();
                            bool validColumnNames = false;

                            foreach (string name in inputFileColumnNames)
                            {
                                // Recovery headers are checked against their own list, because
                                // this sheet uses Account, Amount, Recovery Type and Company
                                // rather than the transaction columns.
                                validColumnNames = ConstantValues.JournalWithRecoveryColumnNameList.Any(columnName => columnName.Equals(name));
                                if (!validColumnNames)
                                {
                                    // The transaction sheet may already have been validated by the
                                    // service, but this return stops everything, so no export or
                                    // submission happens.
                                    VMService.DialogService.AlertOnUI(MessageType.Error, "Voucher creation has failed due to invalid file format.");
                                    RemoveIsBusy();
                                    return;
                                }
                            }

                            // Created only after all recovery headers pass, mirroring the
                            // transaction list.
                            importRecoveryRequest = new List<EntityRecoveryDetailLineRequest>();

                            foreach (DataRow dr in recoveryData.Rows)
                            {
                                // Rows whose cells are all blank are skipped here as well, so
                                // LineNumber counts only kept recovery rows.
                                if (dr.ItemArray.Any(x => !string.IsNullOrWhiteSpace(x.ToString())))
                                {

                                    // The recovery sheet has no currency or date column. CurId is
                                    // filled in below from the matching transaction. Rec No and
                                    // Amount are converted the same way as on the transaction
                                    // sheet, so bad cells throw into the outer catch.
                                    // TempVoucherNo is again fixed to "Temp1" so the key can match
                                    // the transactions.
                                    importRecoveryRequest.Add(new EntityRecoveryDetailLineRequest
                                    {
                                        CoyId = dr["Coy Id"].ToString(),
                                        TempVoucherNo = "Temp1",
                                        RecNo = string.IsNullOrWhiteSpace(dr["Rec No"].ToString()) ? null : Convert.ToInt32(dr["Rec No"]),
                                        AccountId = dr["Account"].ToString(),
                                        AmountInCurrency = string.IsNullOrWhiteSpace(dr["Amount"].ToString()) ? null : Convert.ToDecimal(dr["Amount"]),
                                        RecoveryText = dr["Text"].ToString(),
                                        Vessel = !string.IsNullOrWhiteSpace(dr["Vessel"].ToString()) ? dr["Vessel"].ToString() : null,
                                        Department = !string.IsNullOrWhiteSpace(dr["Dept"].ToString()) ? dr["Dept"].ToString() : null,
                                        Employee = !string.IsNullOrWhiteSpace(dr["Employee"].ToString()) ? dr["Employee"].ToString() : null,
                                        Project = !string.IsNullOrWhiteSpace(dr["Project"].ToString()) ? dr["Project"].ToString() : null,
                                        Group = !string.IsNullOrWhiteSpace(dr["Group"].ToString()) ? dr["Group"].ToString() : null,
                                        Expense = !string.IsNullOrWhiteSpace(dr["Expense"].ToString()) ? dr["Expense"].ToString() : null,
                                        Aux7 = !string.IsNullOrWhiteSpace(dr["Aux 7"].ToString()) ? dr["Aux 7"].ToString() : null,
                                        Aux8 = !string.IsNullOrWhiteSpace(dr["Aux 8"].ToString()) ? dr["Aux 8"].ToString() : null,
                                        Aux9 = !string.IsNullOrWhiteSpace(dr["Aux 9"].ToString()) ? dr["Aux 9"].ToString() : null,
                                        Hfmc1 = !string.IsNullOrWhiteSpace(dr["HFM C1"].ToString()) ? dr["HFM C1"].ToString() : null,
                                        Hfmc3 = !string.IsNullOrWhiteSpace(dr["HFM C3"].ToString()) ? dr["HFM C3"].ToString() : null,
                                        RecoveryType = dr["Recovery Type"].ToString(),
                                        RecoveryCmpId = dr["Company"].ToString()
                                    });

                                }
                            }
                        }
                        // Recovery validation runs only when at least one non-blank recovery row
                        // was mapped.
                        if (importRecoveryRequest != null && importRecoveryRequest.Any())
                        {
                            // When there are no transaction lines, IsValidRecovery keeps its
                            // default value for every recovery.
                            if (importRequest != null && importRequest.Any())
                            {
                                // Matching must finish before the validation call, because it
                                // fills IsValidRecovery, CurId and IsRechargeLineAdded on the
                                // lines that are sent.
                                foreach (var recovery in importRecoveryRequest)
                                {
                                    // A recovery belongs to the transaction with the same Coy Id,
                                    // TempVoucherNo and RecNo. The first match supplies the
                                    // currency.
                                    var matchingTransaction = importRequest.FirstOrDefault(t => t.CoyId == recovery.CoyId && t.TempVoucherNo == recovery.TempVoucherNo && t.RecNo == recovery.RecNo);
                                    // Rec No compares as nullable int. Two blank Rec No values
                                    // match, since both are null.
                                    if (matchingTransaction != null)
                                    {
                                        // Marks the recovery as tied to a transaction for both the
                                        // service and the missing-transaction check below.
                                        recovery.IsValidRecovery = true;
                                        // The currency is copied as text from the transaction's
                                        // Curr cell, blank included.
                                        recovery.CurId = matchingTransaction.Curr;

                                        // The flag is set when either recharge field is filled in,
                                        // so the service can tell that the transaction already
                                        // carries a recharge.
                                        if(!string.IsNullOrEmpty(matchingTransaction.RechargeType) || !string.IsNullOrEmpty(matchingTransaction.RechargeCompanyId))
                                        {
                                            recovery.IsRechargeLineAdded = true;
                                        }
                                    }
                                    else
                                    {
                                        // This value drives the "No transaction line is present"
                                        // messages when the service returns no error list.
                                        recovery.IsValidRecovery = false;
                                    }
                                }
                            }

                            // Filled in the same pass that numbers the recoveries. Duplicates are
                            // removed later in the search request.
                            List<string> recoveryCmpIds = new List<string>();
                            try
                            {
                                // Recovery LineNumber starts again at 1 and is separate from the
                                // transaction numbering.
                                for (int i = 0; i < importRecoveryRequest.Count; i++)
                                {
                                    importRecoveryRequest[i].LineNumber = i + 1;

                                    if (!string.IsNullOrWhiteSpace(importRecoveryRequest[i].RecoveryCmpId))
                                    {
                                        recoveryCmpIds.Add(importRecoveryRequest[i].RecoveryCmpId);
                                    }
                                }

                                // Recoveries carry a second permission for retained-earnings
                                // accounts in addition to the control-account right sent with the
                                // transactions.
                                var validateEntityRecoveryRequest = new ValidateEntityRecoveryDetailsRequest
                                {
                                    DetailRecoveryRequest = importRecoveryRequest,
                                    HasControlAccountRights = VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission,
                                    HasControlRetEarningsAccountsRights = VMService.ModuleService.GetSecurityKey("Ledger", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission
                                };

                                // The request holds the same list objects, so the local matching
                                // results travel with it.
                                var res = await VMService.DataService.AccountsServiceCoreAPI.ValidateEntityRecoveryDetails(validateEntityRecoveryRequest, CreateCurrentCancelationToken());

                                // A failed call answers null; the lines are then not validated,
                                // so nothing is sent.
                                if (res == null)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                                    // Returning here skips the export, so any transaction errors
                                    // found above are not shown. The outer finally still clears
                                    // the busy marker.
                                    return;
                                }

                                if (res != null && res.IsError)
                                {
                                    // When set, this list replaces the local recoveries in the
                                    // export and receives the local messages below.
                                    recoveryValidationErrors = res.DetailsList;
                                }

                                // With no company ids on any recovery, lines that have a Recovery
                                // Type get no company check.
                                if (recoveryCmpIds != null && recoveryCmpIds.Any())
                                {

                                    // Same chunk size and page size as the recharge search.
                                    int maxParams = 2000;
                                    List<CompanySearchResponse> searchMultiCompaniesPaged = new List<CompanySearchResponse>();

                                    for (int i = 0; i < recoveryCmpIds.Count; i += maxParams)
                                    {
                                        // Unlike the recharge search, recovery companies are
                                        // fetched with AP validity set.
                                        SearchMultiCompaniesPagedRequest searchMultiCompaniesRequest = new SearchMultiCompaniesPagedRequest
                                        {
                                            SearchRequest = new MultiCompanySearchRequest
                                            {
                                                FetchAPValid = true,
                                                FetchOnlyActivatedAccountingCompanies = true,
                                                CompanyTypeIds = new List<string>
                                                {
                                                    EnumsHelper.GetKeyValue(CompanyTypeEnum.Company),
                                                    EnumsHelper.GetKeyValue(CompanyTypeEnum.Owner),
                                                    EnumsHelper.GetKeyValue(CompanyTypeEnum.Signatory)
                                                },
                                                CompanyIds = recoveryCmpIds.Distinct().ToList(),
                                            },
                                            PageRequest = new PagedRequest
                                            {
                                                PageNumber = 1,
                                                PageSize = maxParams
                                            }
                                        };

                                        var cmpResponse = await SearchMultiCompaniesPaged(searchMultiCompaniesRequest);
                                        // An empty or null result adds nothing. If every chunk
                                        // comes back empty, the list stays empty and each recovery
                                        // that has a type is flagged.
                                        if (cmpResponse != null && cmpResponse.Result != null && cmpResponse.Result.Any())
                                        {
                                            searchMultiCompaniesPaged.AddRange(cmpResponse.Result);
                                        }

                                    }



                                    // Lines with a blank Recovery Type are not checked against
                                    // companies.
                                    if (searchMultiCompaniesPaged != null)
                                    {
                                        foreach (var req in importRecoveryRequest)
                                        {
                                            if (!string.IsNullOrWhiteSpace(req.RecoveryType))
                                            {
                                                // The same exact split-and-contains rule as for
                                                // recharges: the recovery type must appear among the
                                                // company's comma-separated types.
                                                var company = searchMultiCompaniesPaged.FirstOrDefault(c => c.CompanyId == req.RecoveryCmpId && c.CompanyTypeAssigned.Split(',').Contains(req.RecoveryType));

                                                if (company == null)
                                                {
                                                    // The message target follows the same rule as for
                                                    // transactions, so it lands on the list that is
                                                    // exported.
                                                    if (recoveryValidationErrors != null && recoveryValidationErrors.Any())
                                                    {
                                                        foreach (var item in recoveryValidationErrors)
                                                        {
                                                            // Several recoveries can share a transaction key, so
                                                            // recovery type and company are part of the match.
                                                            // This marks only the recovery that failed.
                                                            if (item.CoyId == req.CoyId && item.TempVoucherNo == req.TempVoucherNo && item.RecNo == req.RecNo && item.RecoveryType == req.RecoveryType && item.RecoveryCmpId == req.RecoveryCmpId)
                                                            {
                                                                if (item.Errors == null)
                                                                {
                                                                    item.Errors = new StringBuilder("Invalid Company.");
                                                                }
                                                                else
                                                                {
                                                                    item.Errors.Append(", Invalid Company.");
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // On the local path, the message goes on the
                                                        // recovery request line itself.
                                                        if (req.Errors == null)
                                                        {
                                                            req.Errors = new StringBuilder("Invalid Company.");
                                                        }
                                                        else
                                                        {
                                                            req.Errors.Append(", Invalid Company.");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                // This check uses the IsValidRecovery value returned by the
                                // service when its error list exists. Otherwise it uses the value
                                // set locally above.
                                if (recoveryValidationErrors != null)
                                {
                                    recoveryValidationErrors.ForEach(element =>
                                    {
                                        // The service list's own IsValidRecovery decides which
                                        // keys count as unmatched here.
                                        if (!element.IsValidRecovery)
                                        {
                                            // Every line with the same key as an unmatched
                                            // recovery is flagged. Lines sharing that key receive
                                            // the message once for each unmatched sibling.
                                            foreach (var de in recoveryValidationErrors)
                                            {
                                                // The key comparison is the same three fields used
                                                // for matching recoveries to transactions.
                                                if(de.CoyId==element.CoyId &&  de.TempVoucherNo== element.TempVoucherNo && de.RecNo==element.RecNo)
                                                {
                                                    if (de.Errors == null)
                                                    {
                                                        // The first message starts the builder. Later ones
                                                        // are appended with ", ".
                                                        de.Errors = new StringBuilder("No transaction line is present to add this recovery.");
                                                    }
                                                    else
                                                    {
                                                        de.Errors.Append(", No transaction line is present to add this recovery.");
                                                    }
                                                }
                                            }
                                        }
                                    });
                                }
                                else
                                {
                                    // The locally set IsValidRecovery decides here. When there
                                    // were no transaction lines it keeps its default, so this
                                    // check depends on that default.
                                    importRecoveryRequest.ForEach(element =>
                                    {
                                        if (!element.IsValidRecovery)
                                        {
                                            // With two unmatched recoveries on one key, each of
                                            // the two ends up holding the message twice, joined by
                                            // ", ".
                                            foreach (var eir in importRecoveryRequest)
                                            {
                                                if (eir.CoyId == element.CoyId && eir.TempVoucherNo == element.TempVoucherNo && eir.RecNo == element.RecNo)
                                                {
                                                    if (eir.Errors == null)
                                                    {
                                                        eir.Errors = new StringBuilder("No transaction line is present to add this recovery.");
                                                    }
                                                    else
                                                    {
                                                        eir.Errors.Append(", No transaction line is present to add this recovery.");
                                                    }
                                                }
                                            }
                                        }
                                    });
                                }
                            }
                            catch (Exception ex)
                            {
                                // Rethrown unchanged so the outer catch shows the message.
                                throw;
                            }
                            
                        }
                    }

                    // Which lists go to the error workbook depends on which validation calls
                    // returned errors. The service's error list replaces the local request list
                    // for that sheet. Local errors added to the request lines are shown only when
                    // the service returned no list for that sheet.
                    if (validationErrors != null && recoveryValidationErrors != null)
                    {
                        // Both service lists go to the export with the original sheet tables.
                        // Nothing is submitted, and the method ends through the outer finally.
                        ConvertMultiDataToExcelAndDownLoad(validationErrors, recoveryValidationErrors, data, recoveryData);
                    }
                    else if (validationErrors != null && recoveryValidationErrors == null)
                    {
                        // Transactions use the service errors and recoveries use the local
                        // requests, so local recovery messages still appear.
                        ConvertMultiDataToExcelAndDownLoad(validationErrors, importRecoveryRequest, data, recoveryData);
                    }
                    else if (validationErrors == null && recoveryValidationErrors != null)
                    {
                        // Transactions use the local requests with their local messages, and
                        // recoveries use the service errors.
                        ConvertMultiDataToExcelAndDownLoad(importRequest, recoveryValidationErrors, data, recoveryData);
                    }
                    else
                    {
                        // Lines can be flagged locally (invalid company, mixed Coy Id, missing
                        // transaction) even when the service reported no errors. Any non-empty
                        // Errors blocks submission and exports the workbook instead.
                        if (importRequest != null && importRequest.Any(x => x.Errors != null && x.Errors.Length > 0) ||
                            importRecoveryRequest != null && importRecoveryRequest.Any(x => x.Errors != null && x.Errors.Length > 0))
                        {
                            // Either list may be null here, for example when one sheet had no
                            // rows. Both are passed as they are.
                            ConvertMultiDataToExcelAndDownLoad(importRequest, importRecoveryRequest, data, recoveryData);
                        }
                        else
                        {
                            //Mapping Transaction to Recovery
                            if (importRequest != null && importRecoveryRequest != null)
                            {
                                // Build a dictionary with key as a combination of CoyId, TempVoucherNo, and RecNo
                                var recoveryLookup = importRecoveryRequest
                                    .GroupBy(x => new { x.CoyId, x.TempVoucherNo, x.RecNo })
                                    .ToDictionary(g => g.Key, g => g.ToList());

                                // Each transaction looks up the recoveries that share its key.
                                // Several transactions with the same key receive the same list
                                // object.
                                foreach (var importReq in importRequest)
                                {
                                    // The member names and order must match the GroupBy key
                                    // exactly, or the anonymous types differ and TryGetValue never
                                    // finds a match.
                                    var key = new
                                    {
                                        importReq.CoyId,
                                        importReq.TempVoucherNo,
                                        importReq.RecNo
                                    };

                                    // A transaction with no matching recoveries keeps whatever
                                    // RecoveryList it already had.
                                    if (recoveryLookup.TryGetValue(key, out var recoveryList))
                                    {
                                        // The list is attached by reference, so those recoveries
                                        // are sent inside the transaction request.
                                        importReq.RecoveryList = recoveryList;
                                    }
                                }
                            }

                            // An empty transaction list was already reported after the header
                            // checks, so it returns without a second message.
                            if (importRequest == null || !importRequest.Any())
                            {
                                if (importRequest == null)
                                {
                                    // A null list means the transaction sheet failed conversion or
                                    // had no data rows. The conversion error is shown when there
                                    // is one.
                                    VMService.DialogService.AlertOnUI(MessageType.Error, string.IsNullOrWhiteSpace(transactionError) ? "Selected Excel file does not contain lines to import" : transactionError);
                                }
                                // Recoveries alone are never submitted. Without transaction lines,
                                // the method stops here.
                                return;
                            }

                            // Stays null unless the service returns an id.
                            string requestId = null;

                            // Only the transaction list is sent. Recoveries reach the service only
                            // through each transaction's RecoveryList, so unmatched recoveries
                            // would be dropped. Those are flagged earlier and stop the submission.
                            var req = new ProcessBotLedgerTemplateRequest
                            {
                                FileName = importFileName,
                                TransactionList = importRequest
                            };

                            // This nests a second busy marker inside the outer one. The inner
                            // finally clears it, and the outer finally clears the first one.
                            AddIsBusy();
                            // Only cancellation is caught here. Other exceptions pass through the
                            // finally to the outer catch.
                            try
                            {
                                // A cancelled request leaves requestId null, which falls through
                                // to the failure message below.
                                requestId = await VMService.DataService.AccountsServiceCoreAPI.ProcessBotLedgerTemplate(req, GetCurrentCancellationToken());
                            }
                            catch (OperationCanceledException ex)
                            {

                            }
                            finally
                            {
                                // Clears the inner busy marker, whatever the outcome of the call.
                                RemoveIsBusy();
                            }

                            // The call returns only a request id. Processing continues in the
                            // background, so success here means the request was accepted, not that
                            // vouchers were created.
                            if (!string.IsNullOrWhiteSpace(requestId))
                            {
                                // Shown only when the service returned a non-blank id.
                                VMService.DialogService.AlertOnUI(MessageType.Success, "File processing request sent successfully.");
                            }
                            else
                            {
                                // Covers both a cancelled call and an empty id from the service.
                                VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                            }

                        }



                    }
                    

                }
                catch (Exception ex)
                {
                    // -2147024864 is the HResult of an IOException raised when another process has
                    // the file open (for example, the workbook is still open in Excel), so that
                    // case gets a specific message instead of the raw exception text.
                    if (ex != null && ex.HResult == -2147024864)
                    {
                        // The "\r\n" splits the message over two lines in the dialog.
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Can not import file, \r\nbecause it is being used by another process.");
                    }
                    else
                    {
                        // Conversion failures, a missing column in a dr[...] lookup, a missing
                        // second sheet and rethrown validation errors all end up here with their
                        // raw message.
                        VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
                    }

                }
                finally
                {
                    // Runs on every path out of the try, including early returns, and clears the
                    // marker set before the try.
                    RemoveIsBusy();
                }
            }       
        
    }
}
