/*
 * Reads a three-sheet supplier invoice workbook, builds one view model per non-blank row and pairs
 * each with a key of invoice number, coy id and either supplier id or Rec No, which is how
 * headers, detail lines and recovery lines find one another. Rows collect messages in their Errors
 * text; whenever any row has one, the rows and the three source tables go to
 * ConvertMultiDataToExcelAndDownLoad. Two rounds of concurrent lookups feed the master-data
 * checks, the second needing the accounting companies from the first. Only a fully valid file is
 * folded into one entity tree, checked for a duplicate invoice number and sent to the service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows.Input;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model.Styles;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Accounts.V2;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement
{
    public partial class EntityInvoiceManagementDetailViewModel : DetailViewModel
    {
        /// <summary>
        /// Imports a three-sheet supplier invoice workbook, checks it in two passes and either
        /// returns an annotated copy to the user or sends the invoice for processing. The first
        /// pass checks only the sheet's own fields. The second checks those fields against master
        /// data fetched from the services. Every failure is reported through a dialog or the
        /// annotated workbook, and no exception leaves this method.
        /// </summary>
        private async Task SaveNonPoInvoiceImport()
        {
            // The chosen path is the only input to the whole import. Everything read later, both
            // the raw bytes and the parsed workbook, comes from this one path, and only its file
            // name part is carried forward into the processing request sent at the very end.
            string file = SharedFunctions.ValidateOpenFileDialog();
            // A null, empty or whitespace path ends the method at once, with no dialog and no busy
            // state, so nothing below runs and no service is called.
            if (string.IsNullOrWhiteSpace(file))
            {
                return;
            }
            // Path.GetFileName keeps the name and extension without the folder. This value is not
            // used in validation at all; it only travels as FileName in the
            // ProcessBotNonPoInvoiceRequest built after every check has passed.
            string importFileName = Path.GetFileName(file);
            // One try wraps everything from the first file read to the final dialog. A failed
            // read, an unparsable workbook, a missing sheet, a cell that cannot be converted or a
            // failing service call all land in the catch at the bottom and are shown as a single
            // error dialog, with no annotated workbook.
            try
            {
                byte[] data = File.ReadAllBytes(file);
                // This limit and the text of the 500-line message further down must be changed
                // together.
                int maxDetailLineLimit = 500;
                // The three tables live for the whole method because every call to
                // ConvertMultiDataToExcelAndDownLoad passes them back next to the keyed row lists,
                // whether the errors come from the first pass, the second pass or the service.
                DataTable headerDataTable = new DataTable();
                DataTable detailLineDataTable = new DataTable();
                DataTable detailLineRecoveryDataTable = new DataTable();
                // Each error string is filled by ConvertExcelToDataTable through its out
                // parameter. A non-blank value does not raise a dialog by itself: it makes the
                // matching sheet be skipped entirely, so a failed header sheet ends in the
                // single-invoice message, a failed detail sheet in the missing-details message,
                // and a failed recovery sheet simply yields no recovery lines.
                string headerError = "";
                string detailLineError = "";
                string recoveryError = "";
                Workbook workbook = new Workbook();
                // The stream is disposed as soon as Import returns, so from here on only the
                // in-memory Workbook is used and the file on disk is no longer held open by this
                // method.
                using (Stream sr = File.OpenRead(file))
                {
                    // XlsxFormatProvider parses the stream as an xlsx package; content it cannot
                    // read throws, and the outer catch shows that exception's message.
                    XlsxFormatProvider provider = new XlsxFormatProvider();
                    workbook = provider.Import(sr);
                }

                // Sheet order is fixed: header, then detail lines, then recovery lines. A workbook
                // with fewer than three sheets throws, and the outer catch shows the message.
                headerDataTable = ConvertExcelToDataTable(workbook.Worksheets[0], out headerError);
                detailLineDataTable = ConvertExcelToDataTable(workbook.Worksheets[1], out detailLineError);
                detailLineRecoveryDataTable = ConvertExcelToDataTable(workbook.Worksheets[2], out recoveryError);

                // Lists of key/value pairs are used rather than dictionaries so that duplicate
                // keys are kept instead of throwing. The second pass relies on this when it counts
                // headers with the same key for "Duplicate invoice." and detail rows with the same
                // key for the repeated Rec No message.
                List<KeyValuePair<Tuple<string, string, string>, InvoiceHeaderEditEntityResponseViewModel>> headerDataKeyValue = new List<KeyValuePair<Tuple<string, string, string>, InvoiceHeaderEditEntityResponseViewModel>>();
                // Detail keys are (invoice no, coy id, Rec No). The invoice number lives only in
                // the key, not on the detail view model, so every later match of a line to its
                // header or to its recoveries reads it back from the key.
                List<KeyValuePair<Tuple<string, string, int>, InvoiceDetailEditEntityResponseViewModel>> detailLineDataKeyValue = new List<KeyValuePair<Tuple<string, string, int>, InvoiceDetailEditEntityResponseViewModel>>();
                // Recovery keys have the same shape as detail keys; here Rec No names the detail
                // line the recovery belongs to, and that is the only link between the two sheets.
                List<KeyValuePair<Tuple<string, string, int>, RecoveryEditEntityResponseViewModel>> recoveryLineDataKeyValue = new List<KeyValuePair<Tuple<string, string, int>, RecoveryEditEntityResponseViewModel>>();
                // A header sheet that failed conversion, or that has no columns or no rows, adds
                // nothing to headerDataKeyValue, and the single-invoice check after this block
                // then stops the import.
                if (headerDataTable != null && string.IsNullOrWhiteSpace(headerError))
                {
                    if (headerDataTable.Columns != null && headerDataTable.Columns.Count > 0 && headerDataTable.Rows.Count > 0)
                    {
                        // Except compares with the default string comparer, which is ordinal and
                        // case-sensitive, so a header cell reading "invoice no" instead of
                        // "Invoice No", or carrying a trailing space, counts as a different column
                        // and fails the format check.
                        IEnumerable<DataColumn> cols = headerDataTable.Columns.Cast<DataColumn>();
                        List<string> inputFileColumnNames = cols.Select(dc => dc.ColumnName).ToList();
                        // Column names must match the expected set exactly, in any order. A
                        // missing, extra or renamed column rejects the whole file.
                        bool isValid = inputFileColumnNames.Count == Common.Constant.NonPoInvoiceHeaderImportColumnList.Count
                        && !Common.Constant.NonPoInvoiceHeaderImportColumnList.Except(inputFileColumnNames).Any()
                        && !inputFileColumnNames.Except(Common.Constant.NonPoInvoiceHeaderImportColumnList).Any();
                        if (!isValid)
                        {
                            // This return happens before any row is read, so no annotated workbook
                            // is produced; the dialog is the only feedback for a sheet with the
                            // wrong columns.
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid File Format");
                            return;
                        }
                        // Rows are read in sheet order, and that order is kept in
                        // headerDataKeyValue and later in headerData, whose first element is the
                        // one checked for a duplicate invoice number.
                        foreach (DataRow dr in headerDataTable.Rows)
                        {
                            // Empty cells arrive as DBNull, whose ToString is an empty string, so
                            // they count as blank in the test below, and a row of only DBNull and
                            // whitespace is skipped.
                            object[] krs = dr.ItemArray;
                            // Rows whose cells are all blank are skipped, so empty rows left in
                            // the sheet do not become lines or count toward the limits.
                            if (krs.Any(x => !string.IsNullOrWhiteSpace(x.ToString())))
                            {
                                // Each row gets its own view model around a new, empty
                                // InvoiceHeaderEditEntityResponse. Its Errors member collects
                                // every message for this row across both passes, and its Entity is
                                // what is finally sent when the file is valid.
                                InvoiceHeaderEditEntityResponseViewModel item = new InvoiceHeaderEditEntityResponseViewModel(new InvoiceHeaderEditEntityResponse(), NavigationContext, false);
                                // Every text field follows the same pattern: blank or whitespace
                                // becomes null so the later IsNullOrWhiteSpace checks and lookups
                                // treat it as absent, while non-blank text is kept exactly as
                                // read, with no trimming. For example " I" with a leading space is
                                // kept as is and later fails the invoice-type check, since only
                                // "I" and "C" match.
                                item.InvoiceType = !string.IsNullOrWhiteSpace(dr["Invoice Type"].ToString()) ? dr["Invoice Type"].ToString() : null;
                                // Coy Id and Cmp Id, together with the invoice number, form the
                                // header key built below, so a blank in either still produces a
                                // key, with a null part.
                                item.CoyId = !string.IsNullOrWhiteSpace(dr["Coy Id"].ToString()) ? dr["Coy Id"].ToString() : null;
                                item.CmpId = !string.IsNullOrWhiteSpace(dr["Cmp Id"].ToString()) ? dr["Cmp Id"].ToString() : null;
                                item.ProjectCode = !string.IsNullOrWhiteSpace(dr["Project"].ToString()) ? dr["Project"].ToString() : null;
                                // The header currency is later copied onto every detail and
                                // recovery line, since those sheets have no currency column of
                                // their own, and it is also added to the currency list for the
                                // bulk rate lookup.
                                item.CurId = !string.IsNullOrWhiteSpace(dr["Currency"].ToString()) ? dr["Currency"].ToString() : null;
                                // The invoice number is what ties detail and recovery rows to this
                                // header, compared with ==, so it must match the other sheets
                                // exactly, including case and spacing.
                                item.InhSupInv = !string.IsNullOrWhiteSpace(dr["Invoice No"].ToString()) ? dr["Invoice No"].ToString() : null;
                                // A value that cannot be converted (amount, date, integer) throws.
                                // The outer catch then stops the whole import with that message
                                // instead of flagging the row.
                                item.InhTotalCurr = !string.IsNullOrWhiteSpace(dr["Amount"].ToString()) ? Convert.ToDecimal(dr["Amount"]) : null;
                                item.DepId = !string.IsNullOrWhiteSpace(dr["Department"].ToString()) ? dr["Department"].ToString() : null;
                                // Convert.ToDateTime accepts a cell that already holds a DateTime
                                // and parses a string with the current culture; a numeric cell
                                // value or unparsable text throws into the outer catch.
                                item.InhDateSupInv = !string.IsNullOrWhiteSpace(dr["Invoice Date"].ToString()) ? Convert.ToDateTime(dr["Invoice Date"]) : null;
                                // Convert.ToInt32 rounds a double cell value to the nearest even
                                // integer, so 30.5 becomes 30 and 31.5 becomes 32, while a string
                                // such as "30.5" cannot be parsed and throws.
                                item.CrDays = !string.IsNullOrWhiteSpace(dr["Payment Term"].ToString()) ? Convert.ToInt32(dr["Payment Term"]) : null;
                                // The description is required in the second pass, where a blank
                                // value gives "Missing description.".
                                item.InhText = !string.IsNullOrWhiteSpace(dr["Description"].ToString()) ? dr["Description"].ToString() : null;
                                // The ATC code is only meaningful for a supplier and coy pair that
                                // is eligible for withholding; for any other pair the second pass
                                // rejects a non-blank code.
                                item.AtcCode = !string.IsNullOrWhiteSpace(dr["ATC Code"].ToString()) ? dr["ATC Code"].ToString() : null;
                                // A blank net value stays null, which the withholding rules tell
                                // apart from an explicit 0. For an eligible supplier both null and
                                // 0 fail "greater than 0", while for any other supplier only a
                                // null passes and an explicit 0 is rejected.
                                item.NetValue = !string.IsNullOrWhiteSpace(dr["Net Value"].ToString()) ? Convert.ToDecimal(dr["Net Value"]) : null;
                                // The KID number, when given, is checked in the second pass
                                // against the header currency through IsValidForKid.
                                item.InhKidNumber = !string.IsNullOrWhiteSpace(dr["KID No"].ToString()) ? dr["KID No"].ToString() : null;

                                // The header key is (invoice no, coy id, supplier id). Later
                                // lookups from detail and recovery rows use only the first two
                                // parts.
                                var key = Tuple.Create(item.InhSupInv, item.CoyId, item.CmpId);

                                // These presence checks are repeated in the second pass. Rows that
                                // fail here never reach it, because any first-pass error returns
                                // the annotated workbook before any service call is made.
                                if (string.IsNullOrWhiteSpace(item.InvoiceType))
                                {
                                    AppendError(ref item.Errors, "Missing invoice type.");
                                }
                                if (string.IsNullOrWhiteSpace(item.CoyId))
                                {
                                    AppendError(ref item.Errors, "Missing coy id.");
                                }

                                if (string.IsNullOrWhiteSpace(item.InhSupInv))
                                {
                                    AppendError(ref item.Errors, "Missing invoice no.");
                                }

                                if (string.IsNullOrWhiteSpace(item.CmpId))
                                {
                                    AppendError(ref item.Errors, "Missing company id.");
                                }

                                // Rows are added even when they carry errors, so they still appear
                                // in the returned workbook with their messages attached.
                                headerDataKeyValue.Add(new KeyValuePair<Tuple<string, string, string>, InvoiceHeaderEditEntityResponseViewModel>(key, item));
                            }
                        }
                    }
                }

                // The file must hold exactly one non-blank header row. Zero rows and several rows
                // both stop the import here.
                if (headerDataKeyValue.Count != 1)
                {
                    // Whether the sheet had no usable rows or several, none of the header rows are
                    // annotated here; the dialog is the only feedback and nothing is downloaded.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "File must have single invoice.");
                    return;
                }

                // If the detail sheet failed conversion or is empty, no detail rows are collected
                // and the missing-details check further down stops the import.
                if (detailLineDataTable != null && string.IsNullOrWhiteSpace(detailLineError))
                {
                    if (detailLineDataTable.Columns != null && detailLineDataTable.Columns.Count > 0 && detailLineDataTable.Rows.Count > 0)
                    {
                        IEnumerable<DataColumn> cols = detailLineDataTable.Columns.Cast<DataColumn>();
                        List<string> inputFileColumnNames = cols.Select(dc => dc.ColumnName).ToList();
                        // The detail sheet has its own expected column list, compared the same way
                        // as for the header: same count, nothing missing and nothing extra, in any
                        // order.
                        bool isValid = inputFileColumnNames.Count == Common.Constant.NonPoInvoiceDetailLineImportColumnList.Count
                        && !Common.Constant.NonPoInvoiceDetailLineImportColumnList.Except(inputFileColumnNames).Any()
                        && !inputFileColumnNames.Except(Common.Constant.NonPoInvoiceDetailLineImportColumnList).Any();
                        if (!isValid)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid File Format");
                            return;
                        }
                        // Detail rows are kept in sheet order; that order later decides the line
                        // numbers 1..n assigned when the request is built.
                        foreach (DataRow dr in detailLineDataTable.Rows)
                        {
                            object[] ktd = dr.ItemArray;
                            if (ktd.Any(x => !string.IsNullOrWhiteSpace(x.ToString())))
                            {
                                // A new, empty InvoiceDetailEditEntityResponse backs each row; its
                                // Entity is what gets added under the header's InvoiceDetail if
                                // the file is valid.
                                InvoiceDetailEditEntityResponseViewModel item = new InvoiceDetailEditEntityResponseViewModel(new InvoiceDetailEditEntityResponse(), NavigationContext, false);
                                item.CoyId = !string.IsNullOrWhiteSpace(dr["Coy Id"].ToString()) ? dr["Coy Id"].ToString() : null;
                                // The invoice number is kept in a local, not on the view model,
                                // and goes only into the key built below.
                                string inhSupInv = !string.IsNullOrWhiteSpace(dr["Invoice No"].ToString()) ? dr["Invoice No"].ToString() : null;
                                // A blank Rec No becomes -1, which the checks below report as
                                // missing.
                                int indRecNo = !string.IsNullOrWhiteSpace(dr["Rec No"].ToString()) ? Convert.ToInt32(dr["Rec No"]) : -1;
                                // The account code is validated in the second pass against the
                                // chart accounts fetched for the line's company; a blank here
                                // gives "Missing account code.".
                                item.AccId = !string.IsNullOrWhiteSpace(dr["Acc Id"].ToString()) ? dr["Acc Id"].ToString() : null;
                                // A blank detail amount stays null, unlike a blank recovery
                                // amount, and in the second pass only null is rejected, with
                                // "Amount can not be null.".
                                item.IndAmountCurr = !string.IsNullOrWhiteSpace(dr["Amount"].ToString()) ? Convert.ToDecimal(dr["Amount"]) : null;
                                // Detail text goes to IndText1 and is required on every detail
                                // line.
                                item.IndText1 = !string.IsNullOrWhiteSpace(dr["Text"].ToString()) ? dr["Text"].ToString() : null;

                                // Recharge company and recharge type are validated as a pair: the
                                // second pass requires each when the other is given.
                                item.IndRechargeCode = !string.IsNullOrWhiteSpace(dr["Recharge Company"].ToString()) ? dr["Recharge Company"].ToString() : null;
                                item.IndRechargeType = !string.IsNullOrWhiteSpace(dr["Recharge Type"].ToString()) ? dr["Recharge Type"].ToString() : null;

                                // The eleven aux columns map onto fields whose names differ from
                                // the sheet headers: Dept fills IndAuxGen1, Employee IndAuxgen2,
                                // Project IndAuxgen3, Group IndAuxVessel, Expense IndSeasonal, Aux
                                // 7 IndNationality, Aux 8 IndRank and Aux 9 AuoShortCode. The
                                // recovery sheet uses the same mapping, which lets MergeAuxValues
                                // combine both sheets.
                                item.IndVessel = !string.IsNullOrWhiteSpace(dr["Vessel"].ToString()) ? dr["Vessel"].ToString() : null;
                                item.IndAuxGen1 = !string.IsNullOrWhiteSpace(dr["Dept"].ToString()) ? dr["Dept"].ToString() : null;
                                item.IndAuxgen2 = !string.IsNullOrWhiteSpace(dr["Employee"].ToString()) ? dr["Employee"].ToString() : null;
                                item.IndAuxgen3 = !string.IsNullOrWhiteSpace(dr["Project"].ToString()) ? dr["Project"].ToString() : null;
                                item.IndAuxVessel = !string.IsNullOrWhiteSpace(dr["Group"].ToString()) ? dr["Group"].ToString() : null;
                                item.IndSeasonal = !string.IsNullOrWhiteSpace(dr["Expense"].ToString()) ? dr["Expense"].ToString() : null;

                                item.IndNationality = !string.IsNullOrWhiteSpace(dr["Aux 7"].ToString()) ? dr["Aux 7"].ToString() : null;
                                item.IndRank = !string.IsNullOrWhiteSpace(dr["Aux 8"].ToString()) ? dr["Aux 8"].ToString() : null;
                                item.AuoShortCode = !string.IsNullOrWhiteSpace(dr["Aux 9"].ToString()) ? dr["Aux 9"].ToString() : null;
                                item.IndHfmc1 = !string.IsNullOrWhiteSpace(dr["HFM C1"].ToString()) ? dr["HFM C1"].ToString() : null;
                                item.IndHfmc3 = !string.IsNullOrWhiteSpace(dr["HFM C3"].ToString()) ? dr["HFM C3"].ToString() : null;

                                // Null parts stay null in the key. With ==, two null strings
                                // compare equal, so a blank invoice number or coy id can still
                                // match another row with the same blank, which is why the
                                // missing-field checks below are needed on their own.
                                var key = Tuple.Create(inhSupInv, item.CoyId, indRecNo);

                                // Detail rows match the header on invoice no and coy id only. The
                                // supplier is not part of the detail key.
                                if (!headerDataKeyValue.Any(h => h.Key.Item1 == key.Item1 && h.Key.Item2 == key.Item2))
                                {
                                    AppendError(ref item.Errors, "Invoice header missing.");
                                }

                                if (string.IsNullOrWhiteSpace(item.CoyId))
                                {
                                    AppendError(ref item.Errors, "Missing coy id.");
                                }

                                if (string.IsNullOrWhiteSpace(inhSupInv))
                                {
                                    AppendError(ref item.Errors, "Missing invoice no.");
                                }

                                if (indRecNo == -1)
                                {
                                    AppendError(ref item.Errors, "Rec No is missing");
                                }

                                // As with headers, rows are added even when they carry errors so
                                // they are shown in the returned workbook.
                                detailLineDataKeyValue.Add(new KeyValuePair<Tuple<string, string, int>, InvoiceDetailEditEntityResponseViewModel>(key, item));
                            }
                        }
                    }
                }

                // Unlike the other two sheets, a recovery sheet that failed conversion or holds no
                // rows is simply skipped, and the invoice can still be sent without any recovery
                // lines.
                if (detailLineRecoveryDataTable != null && string.IsNullOrWhiteSpace(recoveryError))
                {
                    if (detailLineRecoveryDataTable.Columns != null && detailLineRecoveryDataTable.Columns.Count > 0 && detailLineRecoveryDataTable.Rows.Count > 0)
                    {
                        IEnumerable<DataColumn> cols = detailLineRecoveryDataTable.Columns.Cast<DataColumn>();
                        List<string> inputFileColumnNames = cols.Select(dc => dc.ColumnName).ToList();
                        // The recovery sheet is compared against its own expected column list, in
                        // the same exact-set way as the other two sheets.
                        bool isValid = inputFileColumnNames.Count == Common.Constant.NonPoInvoiceRecoveryLineImportColumnList.Count
                        && !Common.Constant.NonPoInvoiceRecoveryLineImportColumnList.Except(inputFileColumnNames).Any()
                        && !inputFileColumnNames.Except(Common.Constant.NonPoInvoiceRecoveryLineImportColumnList).Any();
                        if (!isValid)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid File Format");
                            return;
                        }
                        // Recovery rows are also kept in sheet order; that order decides the order
                        // in which recoveries are added under each detail line.
                        foreach (DataRow dr in detailLineRecoveryDataTable.Rows)
                        {
                            object[] ktn = dr.ItemArray;
                            if (ktn.Any(x => !string.IsNullOrWhiteSpace(x.ToString())))
                            {
                                // A new, empty RecoveryEditEntityResponse backs each row; its
                                // Entity is later added to the RecoveryDetails of the detail line
                                // it points to.
                                RecoveryEditEntityResponseViewModel item = new RecoveryEditEntityResponseViewModel(new RecoveryEditEntityResponse(), NavigationContext, false);
                                // Coy id and invoice number must match the detail row this
                                // recovery points to, as well as its Rec No.
                                item.CoyId = !string.IsNullOrWhiteSpace(dr["Coy Id"].ToString()) ? dr["Coy Id"].ToString() : null;
                                string inhSupInv = !string.IsNullOrWhiteSpace(dr["Invoice No"].ToString()) ? dr["Invoice No"].ToString() : null;
                                // A blank Rec No becomes -1, as on the detail sheet, and is
                                // reported as missing in both passes.
                                int recNo = !string.IsNullOrWhiteSpace(dr["Rec No"].ToString()) ? Convert.ToInt32(dr["Rec No"]) : -1;
                                // Recovery accounts are checked against a separate list, fetched
                                // as trade-debtor accounts, not the detail account list.
                                item.AccId = !string.IsNullOrWhiteSpace(dr["Acc Id"].ToString()) ? dr["Acc Id"].ToString() : null;
                                // A blank recovery amount becomes 0 rather than null. The later
                                // "Amount is missing" check therefore rejects an explicit zero and
                                // a blank cell alike.
                                item.IndAmountCurr = !string.IsNullOrWhiteSpace(dr["Amount"].ToString()) ? Convert.ToDecimal(dr["Amount"]) : 0;
                                // Recovery text goes to IndText2, while a detail line's text is
                                // IndText1; each is required on its own sheet.
                                item.IndText2 = !string.IsNullOrWhiteSpace(dr["Recovery Text"].ToString()) ? dr["Recovery Text"].ToString() : null;

                                // The recovery type must be one of the three company type key
                                // values in rechargeRecoveryType; when the request is built it is
                                // passed through CompanyTypeFromKeyValue into IdrRechargeType.
                                item.RecoveryType = !string.IsNullOrWhiteSpace(dr["Recovery Type"].ToString()) ? dr["Recovery Type"].ToString() : null;
                                // This value is not used by any check in this method; the recovery
                                // company checks read IdrRecoverFromCmpId, filled from the same
                                // cell.
                                item.IdrRechargeCode = !string.IsNullOrWhiteSpace(dr["Recovery Company"].ToString()) ? dr["Recovery Company"].ToString() : null;
                                // One "Recovery Company" column fills both the recharge code and
                                // the recover-from company.
                                item.IdrRecoverFromCmpId = !string.IsNullOrWhiteSpace(dr["Recovery Company"].ToString()) ? dr["Recovery Company"].ToString() : null;

                                // The aux columns map exactly as on the detail sheet, so both
                                // sheets share the same lookup lists in the second pass.
                                item.IndVessel = !string.IsNullOrWhiteSpace(dr["Vessel"].ToString()) ? dr["Vessel"].ToString() : null;
                                item.IndAuxGen1 = !string.IsNullOrWhiteSpace(dr["Dept"].ToString()) ? dr["Dept"].ToString() : null;
                                item.IndAuxgen2 = !string.IsNullOrWhiteSpace(dr["Employee"].ToString()) ? dr["Employee"].ToString() : null;
                                item.IndAuxgen3 = !string.IsNullOrWhiteSpace(dr["Project"].ToString()) ? dr["Project"].ToString() : null;
                                item.IndAuxVessel = !string.IsNullOrWhiteSpace(dr["Group"].ToString()) ? dr["Group"].ToString() : null;
                                item.IndSeasonal = !string.IsNullOrWhiteSpace(dr["Expense"].ToString()) ? dr["Expense"].ToString() : null;

                                item.IndNationality = !string.IsNullOrWhiteSpace(dr["Aux 7"].ToString()) ? dr["Aux 7"].ToString() : null;
                                item.IndRank = !string.IsNullOrWhiteSpace(dr["Aux 8"].ToString()) ? dr["Aux 8"].ToString() : null;
                                item.AuoShortCode = !string.IsNullOrWhiteSpace(dr["Aux 9"].ToString()) ? dr["Aux 9"].ToString() : null;
                                item.IndHfmc1 = !string.IsNullOrWhiteSpace(dr["HFM C1"].ToString()) ? dr["HFM C1"].ToString() : null;
                                item.IndHfmc3 = !string.IsNullOrWhiteSpace(dr["HFM C3"].ToString()) ? dr["HFM C3"].ToString() : null;

                                // Rows with the same key are all kept, so several recoveries can
                                // point to one detail line and are later attached to it together.
                                var key = Tuple.Create(inhSupInv, item.CoyId, recNo);

                                // A recovery row must point to an existing detail row by invoice
                                // no, coy id and Rec No together.
                                if (!detailLineDataKeyValue.Any(h => h.Key.Item1 == key.Item1 && h.Key.Item2 == key.Item2 && h.Key.Item3 == key.Item3))
                                {
                                    // Recovery rows link to headers only through their detail
                                    // line, so a recovery whose detail line exists but whose
                                    // header does not still passes this check; the detail line
                                    // itself is the one flagged.
                                    AppendError(ref item.Errors, "Invoice header detail line missing.");
                                }

                                if (string.IsNullOrWhiteSpace(item.CoyId))
                                {
                                    AppendError(ref item.Errors, "Missing coy id.");
                                }

                                if (string.IsNullOrWhiteSpace(inhSupInv))
                                {
                                    AppendError(ref item.Errors, "Missing invoice no.");
                                }

                                if (recNo == -1)
                                {
                                    AppendError(ref item.Errors, "Rec No is missing");
                                }

                                // Rows are added even when flagged so that they are shown with
                                // their messages in the returned workbook.
                                recoveryLineDataKeyValue.Add(new KeyValuePair<Tuple<string, string, int>, RecoveryEditEntityResponseViewModel>(key, item));
                            }
                        }
                    }
                }

                if (!headerDataKeyValue.Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "File does not contain header lines to import.");
                    return;
                }

                // An empty detail sheet, or one skipped because its conversion reported an error,
                // ends the import here with a dialog only.
                if (!detailLineDataKeyValue.Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "File does not contain details lines to import.");
                    return;
                }

                // The limit counts non-blank detail rows across the whole sheet, flagged or not;
                // recovery rows are not limited. For example 500 detail rows pass this check and
                // 501 stop here, even when some of them carry errors.
                if (detailLineDataKeyValue.Count > maxDetailLineLimit)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Invoice details cannot contain more than 500 lines.");
                    return;
                }

                // Errors from the first pass are returned before any service call, so structural
                // faults never cost a lookup round.
                if (headerDataKeyValue.Any(x => x.Value.Errors != null && !string.IsNullOrWhiteSpace(x.Value.Errors.ToString()))
                || detailLineDataKeyValue.Any(x => x.Value.Errors != null && !string.IsNullOrWhiteSpace(x.Value.Errors.ToString()))
                || recoveryLineDataKeyValue.Any(x => x.Value.Errors != null && !string.IsNullOrWhiteSpace(x.Value.Errors.ToString())))
                {
                    // Both the keyed lists and the three original tables are passed, so the helper
                    // has each row's messages as well as the sheets they were read from.
                    ConvertMultiDataToExcelAndDownLoad(headerDataKeyValue, detailLineDataKeyValue, recoveryLineDataKeyValue, headerDataTable, detailLineDataTable, detailLineRecoveryDataTable);
                    return;
                }

                // From here the checks read the plain lists, but rows are still matched to one
                // another through the keyed lists, since invoice number and Rec No exist only in
                // the keys for detail and recovery rows.
                List<InvoiceHeaderEditEntityResponseViewModel> headerData = headerDataKeyValue.Select(x => x.Value).ToList();
                List<InvoiceDetailEditEntityResponseViewModel> detailLineData = detailLineDataKeyValue.Select(x => x.Value).ToList();
                List<RecoveryEditEntityResponseViewModel> recoveryLineData = recoveryLineDataKeyValue.Select(x => x.Value).ToList();

                // A security key that is absent means no restriction. A key that is present
                // restricts control accounts only when its Permission is false.
                bool _restrictControlAccounts = VMService.ModuleService.GetSecurityKey("Invoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") != null ? !VMService.ModuleService.GetSecurityKey("Invoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission : false;
                // The same rule as above, applied to retained-earnings accounts.
                bool _restrictRetEarningsAccounts = VMService.ModuleService.GetSecurityKey("Invoicing", "844EF946-B5AF-4E6F-835A-74704F38C778") != null ? !VMService.ModuleService.GetSecurityKey("Invoicing", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission : false;

                // The id lists below feed the first lookup round; each is filtered for blanks and
                // deduplicated, so one request covers every row naming the same value.
                var coyIds = headerData.Where(x => !string.IsNullOrWhiteSpace(x.CoyId)).Select(x => x.CoyId).Distinct().ToList();
                // Supplier ids are used twice: for the company search and for the supplier
                // currency list checked against the header currency.
                var supplierIds = headerData.Where(x => !string.IsNullOrWhiteSpace(x.CmpId)).Select(x => x.CmpId).Distinct().ToList();
                // Project codes are looked up per (code, coy) pair, and duplicate pairs are
                // dropped.
                var projectCodes = headerData.Where(x => !string.IsNullOrWhiteSpace(x.ProjectCode)).Select(x => new Lookup { ShortCode = x.ProjectCode, LookupCode = x.CoyId }).GroupBy(l => new { l.ShortCode, l.LookupCode }).Select(g => g.First()).ToList();
                // Currency ids start from the header currencies and are extended in the second
                // round with each accounting company's local and base currency before the bulk
                // rate lookup.
                var curIds = headerData.Where(x => !string.IsNullOrWhiteSpace(x.CurId)).Select(x => x.CurId).Distinct().ToList();
                var depIds = headerData.Where(x => !string.IsNullOrWhiteSpace(x.DepId)).Select(x => x.DepId).Distinct().ToList();
                // Withholding eligibility is asked per distinct (supplier, coy) pair.
                var withholdingCompanies = headerData.Where(x => !string.IsNullOrWhiteSpace(x.CmpId)).Select(x => new WithholdingCompany { SupplierId = x.CmpId, CustomerCoyId = x.CoyId }).GroupBy(l => new { l.SupplierId, l.CustomerCoyId }).Select(g => g.First()).ToList();

                // The ATC request asks for active codes only, so a code that exists but is
                // inactive is not returned and is reported as "Invalid ATC code.".
                var atcCode = headerData.Where(x => !string.IsNullOrWhiteSpace(x.AtcCode)).Select(x => x.AtcCode).Distinct().ToList();
                // Recharge companies come only from detail lines; recovery companies come only
                // from recovery lines and are searched separately.
                var rechargeIds = detailLineData.Where(x => !string.IsNullOrWhiteSpace(x.IndRechargeCode)).Select(x => x.IndRechargeCode).Distinct().ToList();
                // The recovery company search uses IdrRecoverFromCmpId, the same value that the
                // recovery company check compares against.
                var recoveryIds = recoveryLineData.Where(x => !string.IsNullOrWhiteSpace(x.IdrRecoverFromCmpId)).Select(x => x.IdrRecoverFromCmpId).Distinct().ToList();

                // Suppliers are searched among sundry creditor companies with FetchDefaultCredit
                // set; the CreditDays on the returned company is the fallback used when the sheet
                // leaves Payment Term blank.
                MultiCompanySearchRequest supplierRequest = new MultiCompanySearchRequest()
                {
                    FetchAPValid = false,
                    FetchOnlyActivatedAccountingCompanies = true,
                    CompanyTypeIds = new List<string>() { CompanyTypeEnum.SundryCreditors.GetKeyValue() },
                    FetchActiveCompServType = true,
                    FetchDefaultCredit = true
                };

                // Recharge companies may be clients, group companies or vessel owners, the same
                // three types listed in rechargeRecoveryType; a row's recharge type is later
                // matched against the returned company's CompanyTypeAssigned.
                MultiCompanySearchRequest rechargeRequest = new MultiCompanySearchRequest()
                {
                    FetchAPValid = false,
                    FetchOnlyActivatedAccountingCompanies = true,
                    CompanyTypeIds = new List<string>() { CompanyTypeEnum.Client.GetKeyValue(), CompanyTypeEnum.GroupCompanies.GetKeyValue(), CompanyTypeEnum.VesselOwners.GetKeyValue() },
                    FetchActiveCompServType = false,
                    FetchDefaultCredit = false
                };

                // The recovery search takes the same three company types as the recharge search
                // and differs only in setting FetchAPValid.
                MultiCompanySearchRequest recoveryRequest = new MultiCompanySearchRequest()
                {
                    FetchAPValid = true,
                    FetchOnlyActivatedAccountingCompanies = true,
                    CompanyTypeIds = new List<string>() { CompanyTypeEnum.Client.GetKeyValue(), CompanyTypeEnum.GroupCompanies.GetKeyValue(), CompanyTypeEnum.VesselOwners.GetKeyValue() },
                    FetchActiveCompServType = false,
                    FetchDefaultCredit = false
                };

                // Account codes from both sheets go into one aux-setup request; Union also removes
                // codes that appear on both sheets, so each account is asked for once.
                AccCompanyEntityAuxDetailRequest auxRequest = new AccCompanyEntityAuxDetailRequest()
                {
                    SearchRequest = new AcccompanyAuxSearch()
                    {
                        CoyIds = coyIds,
                        MultipleAccountCodes = detailLineData.Select(x => x.AccId).Distinct().Union(recoveryLineData.Select(x => x.AccId).Distinct()).ToList()
                    }
                };

                // Each call gathers one aux column from detail and recovery rows using the two
                // selectors, so each aux type is looked up once for both sheets.
                List<string> vesselAux = MergeAuxValues(detailLineData, recoveryLineData, d => d.IndVessel, r => r.IndVessel);
                List<string> deptAux = MergeAuxValues(detailLineData, recoveryLineData, d => d.IndAuxGen1, r => r.IndAuxGen1);
                List<string> empAux = MergeAuxValues(detailLineData, recoveryLineData, d => d.IndAuxgen2, r => r.IndAuxgen2);
                List<string> projAux = MergeAuxValues(detailLineData, recoveryLineData, d => d.IndAuxgen3, r => r.IndAuxgen3);
                List<string> grpAux = MergeAuxValues(detailLineData, recoveryLineData, d => d.IndAuxVessel, r => r.IndAuxVessel);
                List<string> expAux = MergeAuxValues(detailLineData, recoveryLineData, d => d.IndSeasonal, r => r.IndSeasonal);
                List<string> aux7 = MergeAuxValues(detailLineData, recoveryLineData, d => d.IndNationality, r => r.IndNationality);
                List<string> aux8 = MergeAuxValues(detailLineData, recoveryLineData, d => d.IndRank, r => r.IndRank);
                List<string> aux9 = MergeAuxValues(detailLineData, recoveryLineData, d => d.AuoShortCode, r => r.AuoShortCode);
                List<string> hfmC1Aux = MergeAuxValues(detailLineData, recoveryLineData, d => d.IndHfmc1, r => r.IndHfmc1);
                List<string> hfmC3Aux = MergeAuxValues(detailLineData, recoveryLineData, d => d.IndHfmc3, r => r.IndHfmc3);

                // This token is shared by every lookup in the first round.
                CancellationToken token = this.CreateCurrentCancelationToken();

                // All first-round lookups start here without being awaited, so they run
                // concurrently; each takes only the lists and requests built above, so none
                // depends on another's result.
                var accCompanyTask = GetAccCompanyByUser(token, coyIds);
                var supplierTask = SearchMultiCompany(token, supplierIds, supplierRequest);
                var rechargeTask = SearchMultiCompany(token, rechargeIds, rechargeRequest);
                var recoveryTask = SearchMultiCompany(token, recoveryIds, recoveryRequest);
                var projectTask = GetEntityProjectByCoyAndCode(token, projectCodes);
                // The supplier currency list is fetched for all supplier ids together, and the
                // header currency is checked against this combined list.
                var supplierCurrencyTask = GetSupplierCurrencyList(token, supplierIds);
                // The department list is fetched without any filter; department ids are checked
                // against its Identifier values.
                var departmentTask = GetDepartmentList(token);
                // Only pairs returned by this call count as eligible for withholding; a pair not
                // in the result is treated as not eligible.
                var validForWithHoldingTask = IsCompanyValidForWithholdingTax(token, withholdingCompanies);
                var getAttributeTask = GetAttributes(token);
                var getAtcCodeTask = GetAtcCodeListAsync(token, new AtcCodeSearchReq() { ATCCodes = atcCode, IsActiveOnly = true });
                // The crew-specific account type list maps an account's CrewType to a description
                // that is copied onto detail and recovery lines.
                var crewSpecificAccountTypeTask = GetAsyncCrewSpecificAccountType(token);
                // The aux setup from this call is keyed by account, coy and chart header and
                // decides which aux values each line requires.
                var accCompanyEntityAuxTask = GetAccCompanyEntityAuxDetailList(token, auxRequest);
                // The global maximum payment term caps the credit days set on each header; it is
                // awaited on its own after the WhenAll.
                var maxPaymentTermTask = GetGlobalSettingsAsync(token);
                // Vessel values use their own lookup call; the other ten aux types share
                // GetMultipleAuxByCodes with a different AuxCodeType each.
                var vesselAuxTask = GetEntityMultiVesselAuxList(token, vesselAux);
                // Each aux type is asked for with its own code list and type, so a short code
                // valid for one type is not accepted for another.
                var deptAuxTask = GetMultipleAuxByCodes(token, deptAux, AuxCodeType.Department);
                var empAuxTask = GetMultipleAuxByCodes(token, empAux, AuxCodeType.Employees);
                var projAuxTask = GetMultipleAuxByCodes(token, projAux, AuxCodeType.Project);
                var grpAuxTask = GetMultipleAuxByCodes(token, grpAux, AuxCodeType.Group);
                var expAuxTask = GetMultipleAuxByCodes(token, expAux, AuxCodeType.Expense);
                var aux7Task = GetMultipleAuxByCodes(token, aux7, AuxCodeType.Nationalities);
                var aux8Task = GetMultipleAuxByCodes(token, aux8, AuxCodeType.Ranks);
                var aux9Task = GetMultipleAuxByCodes(token, aux9, AuxCodeType.Shortcode);
                // The HFM C1 column is looked up as HFM_Charter_Voyage and the HFM C3 column as
                // HFM_Crew.
                var hfmC1AuxTask = GetMultipleAuxByCodes(token, hfmC1Aux, AuxCodeType.HFM_Charter_Voyage);
                var hfmC3AuxTask = GetMultipleAuxByCodes(token, hfmC3Aux, AuxCodeType.HFM_Crew);

                // The recharge, recovery, account aux and payment-term tasks are awaited
                // individually below rather than in this WhenAll.
                await Task.WhenAll(
                    accCompanyTask,
                    supplierTask,
                    projectTask,
                    supplierCurrencyTask,
                    departmentTask,
                    validForWithHoldingTask,
                    getAttributeTask,
                    getAtcCodeTask,
                    crewSpecificAccountTypeTask,
                    vesselAuxTask,
                    deptAuxTask,
                    empAuxTask,
                    projAuxTask,
                    grpAuxTask,
                    expAuxTask,
                    aux7Task,
                    aux8Task,
                    aux9Task,
                    hfmC1AuxTask,
                    hfmC3AuxTask
                );

                // A null service result becomes an empty list, so the lookups below report
                // "invalid" instead of throwing.
                List<AccountingCompanyPreview> accCompanyDetails = await accCompanyTask ?? new List<AccountingCompanyPreview>();
                List<CompanySearchResponse> supplierDetails = await supplierTask ?? new List<CompanySearchResponse>();
                List<EvraTo.Framework.Common.Model.SalesOrder.EntityProjectLookupSearchResponse> projectDetails = await projectTask ?? new List<EvraTo.Framework.Common.Model.SalesOrder.EntityProjectLookupSearchResponse>();
                List<CmpCurrDetail> supplierCurrencyDetails = await supplierCurrencyTask ?? new List<CmpCurrDetail>();
                List<Lookup> departmentDetails = await departmentTask ?? new List<Lookup>();
                List<WithholdingCompany> validForWithHolding = await validForWithHoldingTask ?? new List<WithholdingCompany>();
                // The accepted invoice types. When the request is built, "C" selects the AP credit
                // note journal and every other type, which after validation can only be "I", the
                // AP invoice journal.
                List<string> invoiceType = new List<string> { "I", "C" };
                // Rates, chart accounts and recharge details start empty and are filled only by
                // the second round, which runs only when at least one accounting company came
                // back.
                List<CurrencyHistoryDetail> bulkCurrencyRate = new List<CurrencyHistoryDetail>();
                List<AtcCodeDetail> atcCodeDetails = await getAtcCodeTask ?? new List<AtcCodeDetail>();
                List<ChartAccountDetailResponse> chartAccountDetail = new List<ChartAccountDetailResponse>();
                List<ChartAccountDetailResponse> recoveryChartAccountDetail = new List<ChartAccountDetailResponse>();
                // The recharge and recovery tasks were not in the WhenAll, so these awaits are
                // where their results, or their exceptions, arrive.
                List<CompanySearchResponse> rechargeCompany = await rechargeTask ?? new List<CompanySearchResponse>();
                List<CompanySearchResponse> recoveryCompany = await recoveryTask ?? new List<CompanySearchResponse>();
                // The three company type key values accepted both as a recharge type on detail
                // lines and as a recovery type on recovery lines.
                List<string> rechargeRecoveryType = new List<string>() { CompanyTypeEnum.Client.GetKeyValue(), CompanyTypeEnum.GroupCompanies.GetKeyValue(), CompanyTypeEnum.VesselOwners.GetKeyValue() };
                List<FNAttributeLookupCodeDetails> crewSpecificAccountType = await crewSpecificAccountTypeTask ?? new List<FNAttributeLookupCodeDetails>();
                // The aux setup rows are looked up per line in the second pass by account, coy and
                // chart header together.
                List<AcccompanyAuxMain> accCompanyEntityAux = await accCompanyEntityAuxTask ?? new List<AcccompanyAuxMain>();
                List<RechargeDetailsFromChartHeaderResponse> rechargeDetailsFromChartHeader = new List<RechargeDetailsFromChartHeaderResponse>();
                List<AuxiliaryResponse> vesselAuxDetails = await vesselAuxTask ?? new List<AuxiliaryResponse>();
                List<AuxiliaryResponse> deptAuxDetails = await deptAuxTask ?? new List<AuxiliaryResponse>();
                List<AuxiliaryResponse> empAuxDetails = await empAuxTask ?? new List<AuxiliaryResponse>();
                List<AuxiliaryResponse> projAuxDetails = await projAuxTask ?? new List<AuxiliaryResponse>();
                List<AuxiliaryResponse> grpAuxDetails = await grpAuxTask ?? new List<AuxiliaryResponse>();
                List<AuxiliaryResponse> expAuxDetails = await expAuxTask ?? new List<AuxiliaryResponse>();
                List<AuxiliaryResponse> aux7Details = await aux7Task ?? new List<AuxiliaryResponse>();
                List<AuxiliaryResponse> aux8Details = await aux8Task ?? new List<AuxiliaryResponse>();
                List<AuxiliaryResponse> aux9Details = await aux9Task ?? new List<AuxiliaryResponse>();
                List<AuxiliaryResponse> hfmC1AuxDetails = await hfmC1AuxTask ?? new List<AuxiliaryResponse>();
                List<AuxiliaryResponse> hfmC3AuxDetails = await hfmC3AuxTask ?? new List<AuxiliaryResponse>();

                // The result is an int, so it has no null fallback; it is the upper bound passed
                // to Math.Min when credit days are set.
                int maxPaymentTerm = await maxPaymentTermTask;

                // The second round of lookups gets a fresh token.
                token = this.CreateCurrentCancelationToken();
                // Without any accounting company the second round is skipped: the chart account
                // lists stay empty, so every account code is then reported invalid, along with
                // "Invalid coy id." on the rows.
                if (accCompanyDetails != null && accCompanyDetails.Any() && headerData != null)
                {
                    // The company local and base currencies are added so that rates exist for the
                    // header and line amount conversions.
                    curIds.AddRange(accCompanyDetails.Select(x => x.CoyLocalCurr));
                    curIds.AddRange(accCompanyDetails.Select(x => x.BaseCurrency));
                    // The rate lookup starts before the account filters are built, so it overlaps
                    // with the loops below; curIds may now contain the same currency more than
                    // once.
                    var bulkCurrencyRateTask = GetBulkCurrencyRate(token, curIds);

                    // Detail accounts are grouped into filters so each chart is queried once for
                    // all lines that use it.
                    List<ChartDetailFilter> chartDetailFilters = new List<ChartDetailFilter>();
                    foreach (InvoiceDetailEditEntityResponseViewModel detLine in detailLineData)
                    {
                        // Lines without an account are left out of the query; they are reported as
                        // "Missing account code." later.
                        if (string.IsNullOrWhiteSpace(detLine.AccId)) { continue; }
                        // The accounting company comes from the line's own coy id, and its base
                        // currency and chart header choose the filter.
                        AccountingCompanyPreview accountingCompany = accCompanyDetails.FirstOrDefault(x => x.AccountingCompanyId == detLine.CoyId);
                        // Detail accounts are grouped into one filter per (base currency, chart
                        // header), so each chart is queried once.
                        ChartDetailFilter existingFilter = chartDetailFilters.FirstOrDefault(x => x.BaseCurrencyId == accountingCompany.BaseCurrency && x.ChartHeaderId == accountingCompany.ChartHeaderId);
                        // For example two lines in a coy whose base is USD with chart H1 and
                        // accounts 1000 and 2000, plus one line in another coy with the same base
                        // and chart, give a single filter with three account ids.
                        if (existingFilter != null)
                        {
                            existingFilter.AccountIds.Add(detLine.AccId);
                        }
                        else
                        {
                            chartDetailFilters.Add(new ChartDetailFilter()
                            {
                                BaseCurrencyId = accountingCompany.BaseCurrency,
                                ChartHeaderId = accountingCompany.ChartHeaderId,
                                AccountIds = new List<string>() { detLine.AccId }
                            });
                        }
                    }
                    // Both account requests pass the two restriction flags computed from the
                    // security keys, along with active-only and BS posting settings.
                    ChartAccountDetailRequestV2 chartDetailReq = new ChartAccountDetailRequestV2()
                    {
                        RestrictControlAccounts = _restrictControlAccounts,
                        RestrictRetEarningsAccounts = _restrictRetEarningsAccounts,
                        ChdPosting = AccountType.BS.GetKeyValue(),
                        IsPayingAccount = false,
                        FetchOnlyActiveAccounts = true,
                        IsForEntityCrewInvoice = true,
                    };
                    // Started now and awaited together with the other second-round tasks further
                    // down.
                    var chartAccountDetailTask = GetChartAccountDetailList(token, chartDetailFilters, chartDetailReq);

                    // Recovery accounts get their own filters because the recovery request asks
                    // for a different kind of account.
                    List<ChartDetailFilter> chartDetailRecoveryFilters = new List<ChartDetailFilter>();
                    foreach (var kv in recoveryLineDataKeyValue)
                    {
                        RecoveryEditEntityResponseViewModel recovery = kv.Value;
                        // Invoice number and coy id come from the key, since the recovery view
                        // model does not hold the invoice number.
                        string invoiceNo = kv.Key.Item1;
                        string coyId = kv.Key.Item2;
                        // Recovery filters are also split by the header currency. Recoveries whose
                        // header cannot be found are left out.
                        var headerLine = headerDataKeyValue.FirstOrDefault(x => x.Key.Item2 == coyId && x.Key.Item1 == invoiceNo).Value;
                        // A recovery without an account is left out of the query and is reported
                        // later as "Missing account code.".
                        if (string.IsNullOrWhiteSpace(recovery.AccId) || headerLine == null) { continue; }
                        AccountingCompanyPreview accountingCompany = accCompanyDetails.FirstOrDefault(x => x.AccountingCompanyId == recovery.CoyId);
                        // For example recoveries in the same coy under headers in USD and EUR
                        // produce two filters, one for each header currency, even when base
                        // currency and chart header are the same.
                        ChartDetailFilter existingFilter = chartDetailRecoveryFilters.FirstOrDefault(x => x.BaseCurrencyId == accountingCompany.BaseCurrency && x.ChartHeaderId == accountingCompany.ChartHeaderId && x.CurrencyId == headerLine.CurId);
                        if (existingFilter != null)
                        {
                            existingFilter.AccountIds.Add(recovery.AccId);
                        }
                        else
                        {
                            chartDetailRecoveryFilters.Add(new ChartDetailFilter()
                            {
                                BaseCurrencyId = accountingCompany.BaseCurrency,
                                ChartHeaderId = accountingCompany.ChartHeaderId,
                                CurrencyId = headerLine.CurId,
                                AccountIds = new List<string>() { recovery.AccId }
                            });
                        }
                    }
                    // Recovery accounts are fetched as trade-debtor accounts, which is a different
                    // list from the detail accounts. That is why the two sheets validate against
                    // separate lists.
                    ChartAccountDetailRequestV2 chartDetailRecoveryReq = new ChartAccountDetailRequestV2()
                    {
                        RestrictControlAccounts = _restrictControlAccounts,
                        RestrictRetEarningsAccounts = _restrictRetEarningsAccounts,
                        ChdPosting = AccountType.BS.GetKeyValue(),
                        IsPayingAccount = false,
                        IsRecoveryLine = true,
                        FetchOnlyActiveAccounts = true,
                        IsForEntityCrewInvoice = true,
                        ChartAccountType = ChartDetailAccountType.TradeDebtor,
                        IsDebtorAccountRequired = true
                    };
                    var chartAccountDetailRecoveryTask = GetChartAccountDetailList(token, chartDetailRecoveryFilters, chartDetailRecoveryReq);

                    // One chart header per accounting company is passed; the recharge setup that
                    // comes back is matched per line by chart header.
                    List<string> chartHdrIds = accCompanyDetails.Select(x => x.ChartHeaderId).ToList();
                    var rechargeDetailTask = GetRechargeDetailsFromChartHdrs(token, chartHdrIds);

                    // The second round waits for all four tasks together; any one of them throwing
                    // ends the import through the outer catch.
                    await Task.WhenAll(chartAccountDetailTask, chartAccountDetailRecoveryTask, rechargeDetailTask, bulkCurrencyRateTask);

                    // As in the first round, a null result becomes an empty list so the checks
                    // below report invalid values instead of throwing.
                    chartAccountDetail = await chartAccountDetailTask ?? new List<ChartAccountDetailResponse>();
                    recoveryChartAccountDetail = await chartAccountDetailRecoveryTask ?? new List<ChartAccountDetailResponse>();
                    rechargeDetailsFromChartHeader = await rechargeDetailTask ?? new List<RechargeDetailsFromChartHeaderResponse>();
                    bulkCurrencyRate = await bulkCurrencyRateTask ?? new List<CurrencyHistoryDetail>();
                }

                if (headerDataKeyValue != null && headerDataKeyValue.Any())
                {
                    // Second-pass checks append to the same Errors text as the first pass, so one
                    // row can collect several messages in one run.
                    foreach (var kv in headerDataKeyValue)
                    {
                        var item = kv.Value;
                        string invoiceNo = kv.Key.Item1;
                        string coyId = kv.Key.Item2;
                        string cmpId = kv.Key.Item3;
                        // The duplicate check below counts headers that share all three key parts.
                        int headerCount = headerDataKeyValue.Where(x => x.Key.Item1 == invoiceNo && x.Key.Item2 == coyId && x.Key.Item3 == cmpId).Count();
                        // These lines, matched by invoice no and coy id, feed both the
                        // missing-lines check and the amount sum below.
                        List<InvoiceDetailEditEntityResponseViewModel> lines = detailLineDataKeyValue.Where(x => x.Key.Item1 == invoiceNo && x.Key.Item2 == coyId).Select(x => x.Value).ToList();
                        // The header's coy must be among the accounting companies returned for the
                        // user.
                        AccountingCompanyPreview accountingCompanyPreview = accCompanyDetails.FirstOrDefault(x => x.AccountingCompanyId == item.CoyId);
                        if (string.IsNullOrWhiteSpace(item.CoyId))
                        {
                            AppendError(ref item.Errors, "Missing coy id.");
                        }
                        else if (accountingCompanyPreview == null)
                        {
                            AppendError(ref item.Errors, "Invalid coy id.");
                        }
                        // Only "I" (invoice) and "C" (credit note) are accepted.
                        var invtype = invoiceType.FirstOrDefault(x => x == item.InvoiceType);
                        if (string.IsNullOrWhiteSpace(item.InvoiceType))
                        {
                            AppendError(ref item.Errors, "Missing invoice type.");
                        }
                        else if (string.IsNullOrWhiteSpace(invtype))
                        {
                            AppendError(ref item.Errors, "Invalid invoice type, it can be \"I\" or \"C\" only.");
                        }

                        // InhDateSupInv is nullable, so a blank date arrives here as null; the pay
                        // date computed when the request is built relies on this check having
                        // passed.
                        if (item.InhDateSupInv == null || !item.InhDateSupInv.HasValue)
                        {
                            AppendError(ref item.Errors, "Missing invoice date.");
                        }

                        // The supplier must be among the sundry creditor companies returned by the
                        // first round.
                        CompanySearchResponse company = supplierDetails.FirstOrDefault(x => x.CompanyId == item.CmpId);
                        if (string.IsNullOrWhiteSpace(item.CmpId))
                        {
                            AppendError(ref item.Errors, "Missing company id.");
                        }
                        else if (company == null)
                        {
                            AppendError(ref item.Errors, "Invalid company id.");
                        }
                        // The returned projects were already filtered by code and coy pair, and
                        // the match here is on SopCode.
                        EvraTo.Framework.Common.Model.SalesOrder.EntityProjectLookupSearchResponse project = projectDetails.FirstOrDefault(x => x.SopCode == item.ProjectCode);
                        if (!string.IsNullOrWhiteSpace(item.ProjectCode) && project == null)
                        {
                            AppendError(ref item.Errors, "Invalid project code.");
                        }
                        // The currency is compared only once the supplier is known, so an unknown
                        // supplier does not also produce a currency error; the currency must be
                        // among those returned for the requested suppliers.
                        if (string.IsNullOrWhiteSpace(item.CurId))
                        {
                            AppendError(ref item.Errors, "Missing currency.");
                        }
                        else if (company != null && supplierCurrencyDetails != null && !supplierCurrencyDetails.Any(x => x.CurId == item.CurId))
                        {
                            AppendError(ref item.Errors, "Invalid currency for selected company id.");
                        }

                        // A duplicate needs all three key parts to match, so the same invoice
                        // number under another supplier is not counted here.
                        if (string.IsNullOrWhiteSpace(item.InhSupInv))
                        {
                            AppendError(ref item.Errors, "Missing invoice no.");
                        }
                        else if (headerCount > 1)
                        {
                            AppendError(ref item.Errors, "Duplicate invoice.");
                        }

                        // A header with no detail line gets this message, and its amount check
                        // below is then skipped.
                        if (lines == null || !lines.Any())
                        {
                            AppendError(ref item.Errors, "Missing invoice lines.");
                        }

                        // Sum skips null line amounts, so a blank line amount counts as zero here,
                        // although that line is also rejected on its own. For example, a header of
                        // 100 with lines of 60 and 40 passes, while lines of 60 and 30 fail.
                        if (item.InhTotalCurr == null)
                        {
                            AppendError(ref item.Errors, "Invoice amount missing.");
                        }
                        else
                        {
                            // amount equal detail lines amount sum
                            if (lines != null && lines.Any() && item.InhTotalCurr.Value != lines.Sum(x => x.IndAmountCurr))
                            {
                                AppendError(ref item.Errors, "Invoice amount needs to be equal to total invoice lines amount.");
                            }
                        }
                        // Credit Note amount header  can not  greater than zero
                        if (item.InvoiceType == "C" && item.InhTotalCurr != null && item.InhTotalCurr.Value >= 0)
                        {
                            // So a credit note of 0 fails, while an invoice of 0 passes this
                            // check. For example "C" with -150 passes, "C" with 0 or 150 fails,
                            // and "I" with -1 fails.
                            AppendError(ref item.Errors, "Invoice header amount cannot be positive for credit note.");
                        }
                        else if (item.InvoiceType == "I" && item.InhTotalCurr != null && item.InhTotalCurr.Value < 0)
                        {
                            AppendError(ref item.Errors, string.Format("{0} header amount cannot be negative.", "Invoice"));
                        }
                        // The department is compared with the Identifier values of the full
                        // department list from the first round.
                        if (string.IsNullOrWhiteSpace(item.DepId))
                        {
                            AppendError(ref item.Errors, "Missing department.");
                        }
                        else if (!departmentDetails.Any(x => x.Identifier == item.DepId))
                        {
                            AppendError(ref item.Errors, "Invalid department.");
                        }
                        if (string.IsNullOrWhiteSpace(item.InhText))
                        {
                            AppendError(ref item.Errors, "Missing description.");
                        }

                        // A blank KID number needs no check; the header currency decides whether a
                        // given one is accepted.
                        if (!string.IsNullOrWhiteSpace(item.InhKidNumber))
                        {
                            // The KID number is checked against the header currency.
                            if (!string.IsNullOrWhiteSpace(item.CurId) && !IsValidForKid(item.CurId))
                            {
                                // IsValidForKid receives only the currency; the supplier is not
                                // passed to it.
                                AppendError(ref item.Errors, "Supplier is not valid for KID No.");
                            }
                        }

                        // When supplier or coy is blank the withholding rules are skipped, since
                        // the blank id already has its own error.
                        if (!string.IsNullOrWhiteSpace(item.CmpId) && !string.IsNullOrWhiteSpace(item.CoyId))
                        {
                            // For a withholding-eligible supplier and coy, an active ATC code and
                            // a net value above zero are both required. Otherwise both must be
                            // blank.
                            if (validForWithHolding.Any(x => x.SupplierId == item.CmpId && x.CustomerCoyId == item.CoyId))
                            {
                                // The ATC code must be one of the active codes returned by the
                                // first round.
                                var atc = atcCodeDetails.FirstOrDefault(x => x.ATCCode == item.AtcCode);
                                if (string.IsNullOrWhiteSpace(item.AtcCode))
                                {
                                    AppendError(ref item.Errors, "Missing ATC code.");
                                }
                                else if (atc == null)
                                {
                                    AppendError(ref item.Errors, "Invalid ATC code.");
                                }

                                // For example a net value of 0 or -5 fails and 0.01 passes.
                                if (item.NetValue == null || item.NetValue.Value <= 0)
                                {
                                    AppendError(ref item.Errors, "Net value should greater then 0.");
                                }
                            }
                            else
                            {
                                // For a supplier and coy pair not eligible for withholding, any
                                // ATC code is rejected, and so is any net value, including 0.
                                if (!string.IsNullOrWhiteSpace(item.AtcCode))
                                {
                                    AppendError(ref item.Errors, "Supplier is not valid for ATC code.");
                                }

                                if (item.NetValue != null)
                                {
                                    AppendError(ref item.Errors, "Supplier is not valid for Net value.");
                                }
                            }
                        }
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "File does not contain header lines to import.");
                    return;
                }
                // Detail rows are all checked again here, now against the master data from both
                // lookup rounds.
                if (detailLineDataKeyValue != null && detailLineDataKeyValue.Any())
                {
                    foreach (var kv in detailLineDataKeyValue)
                    {
                        var item = kv.Value;
                        string invoiceNo = kv.Key.Item1;
                        string coyId = kv.Key.Item2;
                        int recNo = kv.Key.Item3;
                        // Two detail rows with the same invoice, coy and Rec No are both flagged.
                        int detailLineCount = detailLineDataKeyValue.Where(x => x.Key.Item1 == invoiceNo && x.Key.Item2 == coyId && x.Key.Item3 == recNo).Count();
                        InvoiceHeaderEditEntityResponseViewModel invoiceHeader = headerDataKeyValue.FirstOrDefault(x => x.Key.Item1 == invoiceNo && x.Key.Item2 == coyId).Value;
                        AccountingCompanyPreview accountingCompany = accCompanyDetails.FirstOrDefault(x => x.AccountingCompanyId == item.CoyId);
                        ChartAccountDetailResponse chartAccount = chartAccountDetail.FirstOrDefault(x => x.ChartHeaderId == accountingCompany.ChartHeaderId && x.AccountId == item.AccId);

                        // The line's own coy must be a known accounting company; it is not
                        // compared with the header's coy here.
                        if (string.IsNullOrWhiteSpace(item.CoyId))
                        {
                            AppendError(ref item.Errors, "Missing coy id.");
                        }
                        else if (accountingCompany == null)
                        {
                            AppendError(ref item.Errors, "Invalid coy id.");
                        }

                        if (string.IsNullOrWhiteSpace(invoiceNo))
                        {
                            AppendError(ref item.Errors, "Missing invoice no.");
                        }

                        // For example two rows with Rec No 3 under the same invoice and coy both
                        // get the repeated-record message, while a row with a blank Rec No gets
                        // only the missing message.
                        if (recNo == -1)
                        {
                            AppendError(ref item.Errors, "Rec No is missing");
                        }
                        else if (detailLineCount > 1)
                        {
                            AppendError(ref item.Errors, "Line already exists with same record number.");
                        }

                        // The account must be in the detail account list; this check matches on
                        // AccountId only.
                        if (string.IsNullOrWhiteSpace(item.AccId))
                        {
                            AppendError(ref item.Errors, "Missing account code.");
                        }
                        else if (!chartAccountDetail.Any(x => x.AccountId == item.AccId))
                        {
                            AppendError(ref item.Errors, "Invalid account code.");
                        }
                        else if (accountingCompany != null && !string.IsNullOrWhiteSpace(item.IndRechargeType))
                        {
                            // This branch runs only for a valid account; rechargeAccount is the
                            // chart header's recharge setup returned by the second round.
                            RechargeDetailsFromChartHeaderResponse rechargeAccount = rechargeDetailsFromChartHeader.FirstOrDefault(x => x.ChartHeaderId == accountingCompany.ChartHeaderId);
                            // A recharge type is accepted only when the company's chart header
                            // defines the matching recharge account for that type.
                            if (item.IndRechargeType == CompanyTypeEnum.VesselOwners.GetKeyValue())
                            {
                                if (rechargeAccount == null || string.IsNullOrWhiteSpace(rechargeAccount.ChartHeaderVesselRechargeAccountId))
                                {
                                    AppendError(ref item.Errors, "Vessel recharge missing in chart header.");
                                }
                            }
                            if (item.IndRechargeType == CompanyTypeEnum.GroupCompanies.GetKeyValue())
                            {
                                if (rechargeAccount == null || string.IsNullOrWhiteSpace(rechargeAccount.ChartHeaderInterCoGroupRechargeAccountId))
                                {
                                    AppendError(ref item.Errors, "Group company missing in chart header.");
                                }
                            }
                            if (item.IndRechargeType == CompanyTypeEnum.Client.GetKeyValue())
                            {
                                if (rechargeAccount == null || string.IsNullOrWhiteSpace(rechargeAccount.ChartHeaderClientRechargeAccountId))
                                {
                                    AppendError(ref item.Errors, "Client missing in chart header.");
                                }
                            }
                        }

                        // Only null is rejected here, so an amount of 0 or below passes; the
                        // header total check is what ties line amounts to the invoice.
                        if (item.IndAmountCurr == null)
                        {
                            AppendError(ref item.Errors, "Amount can not be null.");
                        }
                        // Text is required on every detail line, recharge or not.
                        if (string.IsNullOrWhiteSpace(item.IndText1))
                        {
                            AppendError(ref item.Errors, "Missing text.");
                        }

                        // For example a type with no company gets "Missing recharge company id.",
                        // and a company with no type gets "Missing recharge type." and also
                        // "Invalid recharge company id.", because no assigned type can match a
                        // null type.
                        if (!string.IsNullOrWhiteSpace(item.IndRechargeType))
                        {
                            if (!rechargeRecoveryType.Any(x => x == item.IndRechargeType))
                            {
                                AppendError(ref item.Errors, "Invalid recharge type.");
                            }
                            if (string.IsNullOrWhiteSpace(item.IndRechargeCode))
                            {
                                AppendError(ref item.Errors, "Missing recharge company id.");
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(item.IndRechargeCode))
                        {
                            if (string.IsNullOrWhiteSpace(item.IndRechargeType))
                            {
                                AppendError(ref item.Errors, "Missing recharge type.");
                            }

                            // CompanyTypeAssigned is a comma-separated list. The recharge company
                            // must exist and must carry the type given in the row.
                            CompanySearchResponse company = rechargeCompany.FirstOrDefault(x => x.CompanyId == item.IndRechargeCode && x.CompanyTypeAssigned.Split(',').Contains(item.IndRechargeType));
                            // A company that exists but does not carry the row's type is reported
                            // the same way as an unknown company.
                            if (company == null)
                            {
                                AppendError(ref item.Errors, "Invalid recharge company id.");
                            }
                        }

                        // Aux rules are checked only once the coy and account are known good,
                        // because the aux setup is keyed by account, coy and chart header.
                        if (accountingCompany != null && !string.IsNullOrWhiteSpace(item.AccId) && chartAccountDetail.Any(x => x.AccountId == item.AccId))
                        {
                            // When no aux setup matches the account, coy and chart header,
                            // GetApplicableAuxFromAux is given null.
                            AcccompanyAuxMain acccompanyAuxMain = accCompanyEntityAux.Where(x => x.AccId == item.AccId && x.CoyId == accountingCompany.AccountingCompanyId && x.ChhId == accountingCompany.ChartHeaderId).FirstOrDefault();
                            ApplicableAccountAuxiliaries flags = GetApplicableAuxFromAux(acccompanyAuxMain);
                            if (flags != null)
                            {
                                // A null flag counts as not required, which means the matching
                                // value must then be blank.
                                bool isAuxiliaryGeneral1Required = flags.AuxGeneral1 ?? false;
                                bool isAuxiliaryGeneral3Required = flags.AuxGeneral3 ?? false;
                                bool isAuxiliaryInsuranceClaimRequired = flags.AuxClaims ?? false;
                                bool isAuxiliaryNationalityRequired = flags.AuxNationality ?? false;
                                bool isAuxiliaryRankRequired = flags.AuxRank ?? false;
                                bool isAuxiliarySeasonalRequired = flags.AuxSeasonal ?? false;
                                bool isAuxiliaryVesselRequired = flags.AuxVessel ?? false;
                                bool isAuxiliaryEntityVesselRequired = flags.Vessel ?? false;
                                bool isAuxiliaryDepartmentRequired = flags.Department ?? false;
                                bool isAuxiliaryEmployeeRequired = flags.Employee ?? false;
                                bool isAuxiliaryProjectRequired = flags.Project ?? false;
                                bool isAuxiliaryGroupRequired = flags.Group ?? false;
                                bool isAuxiliaryExpenseRequired = flags.Expense ?? false;
                                bool isAuxiliaryAux7Required = flags.Aux7 ?? false;
                                bool isAuxiliaryAux8Required = flags.Aux8 ?? false;
                                bool isAuxiliaryAux9Required = flags.Aux9 ?? false;
                                bool isAuxiliaryHfmc1Required = flags.Hfmc1 ?? false;
                                bool isAuxiliaryHfmc3Required = flags.Hfmc3 ?? false;

                                // Each aux follows the same rule: when the account requires it,
                                // the value must be present and found in its lookup list; when it
                                // does not, the value must be blank.
                                if (isAuxiliaryEntityVesselRequired)
                                {
                                    // For example with the vessel flag set a blank vessel gives
                                    // "Vessel aux is missing." and an unknown short code gives
                                    // "Vessel aux is mandatory."; with the flag unset any vessel
                                    // value gives "Vessel aux is not applicable.".
                                    if (string.IsNullOrWhiteSpace(item.IndVessel))
                                    {
                                        AppendError(ref item.Errors, "Vessel aux is missing.");
                                    }
                                    else if (!vesselAuxDetails.Any(x => x.ShortCode == item.IndVessel))
                                    {
                                        AppendError(ref item.Errors, "Vessel aux is mandatory.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndVessel))
                                {
                                    AppendError(ref item.Errors, "Vessel aux is not applicable.");
                                }

                                // IndAuxGen1 holds the sheet's Dept column and is matched by
                                // ShortCode against the Department lookup.
                                if (isAuxiliaryDepartmentRequired)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndAuxGen1))
                                    {
                                        AppendError(ref item.Errors, "Department aux is mandatory.");
                                    }
                                    else if (!deptAuxDetails.Any(x => x.ShortCode == item.IndAuxGen1))
                                    {
                                        AppendError(ref item.Errors, "Invalid department aux.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndAuxGen1))
                                {
                                    AppendError(ref item.Errors, "Department aux is not applicable.");
                                }

                                // IndAuxgen2 holds the Employee column and is matched against the
                                // Employees lookup.
                                if (isAuxiliaryEmployeeRequired)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndAuxgen2))
                                    {
                                        AppendError(ref item.Errors, "Employee aux is mandatory.");
                                    }
                                    else if (!empAuxDetails.Any(x => x.ShortCode == item.IndAuxgen2))
                                    {
                                        AppendError(ref item.Errors, "Invalid employee aux.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndAuxgen2))
                                {
                                    AppendError(ref item.Errors, "Employee aux is not applicable.");
                                }

                                // IndAuxgen3 holds the line's Project column, which is separate
                                // from the header's project code.
                                if (isAuxiliaryProjectRequired)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndAuxgen3))
                                    {
                                        AppendError(ref item.Errors, "Project aux is mandatory.");
                                    }
                                    else if (!projAuxDetails.Any(x => x.ShortCode == item.IndAuxgen3))
                                    {
                                        AppendError(ref item.Errors, "Invalid project aux.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndAuxgen3))
                                {
                                    AppendError(ref item.Errors, "Project aux is not applicable.");
                                }

                                // IndAuxVessel holds the Group column and is matched against the
                                // Group lookup.
                                if (isAuxiliaryGroupRequired)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndAuxVessel))
                                    {
                                        AppendError(ref item.Errors, "Group aux is mandatory.");
                                    }
                                    else if (!grpAuxDetails.Any(x => x.ShortCode == item.IndAuxVessel))
                                    {
                                        AppendError(ref item.Errors, "Invalid group aux.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndAuxVessel))
                                {
                                    AppendError(ref item.Errors, "Group aux is not applicable.");
                                }

                                // IndSeasonal holds the Expense column and is matched against the
                                // Expense lookup.
                                if (isAuxiliaryExpenseRequired)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndSeasonal))
                                    {
                                        AppendError(ref item.Errors, "Expense aux is mandatory.");
                                    }
                                    else if (!expAuxDetails.Any(x => x.ShortCode == item.IndSeasonal))
                                    {
                                        AppendError(ref item.Errors, "Invalid expense aux.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndSeasonal))
                                {
                                    AppendError(ref item.Errors, "Expense aux is not applicable.");
                                }

                                // IndNationality holds the Aux 7 column, looked up as
                                // Nationalities.
                                if (isAuxiliaryAux7Required)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndNationality))
                                    {
                                        AppendError(ref item.Errors, "Aux7 is mandatory.");
                                    }
                                    else if (!aux7Details.Any(x => x.ShortCode == item.IndNationality))
                                    {
                                        AppendError(ref item.Errors, "Invalid Aux7.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndNationality))
                                {
                                    AppendError(ref item.Errors, "Aux7 is not applicable.");
                                }

                                // IndRank holds the Aux 8 column, looked up as Ranks.
                                if (isAuxiliaryAux8Required)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndRank))
                                    {
                                        AppendError(ref item.Errors, "Aux8 is mandatory.");
                                    }
                                    else if (!aux8Details.Any(x => x.ShortCode == item.IndRank))
                                    {
                                        AppendError(ref item.Errors, "Invalid Aux8.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndRank))
                                {
                                    AppendError(ref item.Errors, "Aux8 is not applicable.");
                                }

                                // AuoShortCode holds the Aux 9 column, looked up as Shortcode.
                                if (isAuxiliaryAux9Required)
                                {
                                    if (string.IsNullOrWhiteSpace(item.AuoShortCode))
                                    {
                                        AppendError(ref item.Errors, "Aux9 is mandatory.");
                                    }
                                    else if (!aux9Details.Any(x => x.ShortCode == item.AuoShortCode))
                                    {
                                        AppendError(ref item.Errors, "Invalid Aux9.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.AuoShortCode))
                                {
                                    AppendError(ref item.Errors, "Aux9 is not applicable.");
                                }

                                // IndHfmc1 is checked against the list fetched as
                                // HFM_Charter_Voyage.
                                if (isAuxiliaryHfmc1Required)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndHfmc1))
                                    {
                                        AppendError(ref item.Errors, "HFM C1 aux is mandatory.");
                                    }
                                    else if (!hfmC1AuxDetails.Any(x => x.ShortCode == item.IndHfmc1))
                                    {
                                        AppendError(ref item.Errors, "Invalid HFM C1 aux.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndHfmc1))
                                {
                                    AppendError(ref item.Errors, "HFM C1 aux is not applicable.");
                                }

                                // IndHfmc3 is checked against the list fetched as HFM_Crew.
                                if (isAuxiliaryHfmc3Required)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndHfmc3))
                                    {
                                        AppendError(ref item.Errors, "HFM C3 aux is mandatory.");
                                    }
                                    else if (!hfmC3AuxDetails.Any(x => x.ShortCode == item.IndHfmc3))
                                    {
                                        AppendError(ref item.Errors, "Invalid HFM C3 aux.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndHfmc3))
                                {
                                    AppendError(ref item.Errors, "HFM C3 aux is not applicable.");
                                }
                            }
                            else if (!(
                                string.IsNullOrWhiteSpace(item.IndVessel)
                                 && string.IsNullOrWhiteSpace(item.IndAuxGen1)
                                 && string.IsNullOrWhiteSpace(item.IndAuxgen2)
                                 && string.IsNullOrWhiteSpace(item.IndAuxgen3)
                                 && string.IsNullOrWhiteSpace(item.IndAuxVessel)
                                 && string.IsNullOrWhiteSpace(item.IndSeasonal)
                                 && string.IsNullOrWhiteSpace(item.IndNationality)
                                 && string.IsNullOrWhiteSpace(item.IndRank)
                                 && string.IsNullOrWhiteSpace(item.AuoShortCode)
                                 && string.IsNullOrWhiteSpace(item.IndHfmc1))
                                 || !string.IsNullOrWhiteSpace(item.IndHfmc3)
                                )
                            {
                                // This branch is taken when no flag set was found for the account.
                                AppendError(ref item.Errors, "No aux is applicable for the line.");
                            }
                        }
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "File does not contain details lines to import.");
                    return;
                }

                // Recovery rows are checked only when the sheet produced any; an invoice without
                // recoveries goes on without this block.
                if (recoveryLineDataKeyValue != null && recoveryLineDataKeyValue.Any())
                {
                    foreach (var kv in recoveryLineDataKeyValue)
                    {
                        var item = kv.Value;
                        string invoiceNo = kv.Key.Item1;
                        string coyId = kv.Key.Item2;
                        int recNo = kv.Key.Item3;
                        InvoiceHeaderEditEntityResponseViewModel invoiceHeader = headerDataKeyValue.FirstOrDefault(x => x.Key.Item1 == invoiceNo && x.Key.Item2 == coyId).Value;
                        AccountingCompanyPreview accountingCompany = accCompanyDetails.FirstOrDefault(x => x.AccountingCompanyId == item.CoyId);
                        ChartAccountDetailResponse chartAccount = recoveryChartAccountDetail.FirstOrDefault(x => x.ChartHeaderId == accountingCompany.ChartHeaderId && x.AccountId == item.AccId);

                        // A recovery line is rejected when the detail line it points to is a
                        // recharge line, so one line cannot be both recharged and recovered.
                        InvoiceDetailEditEntityResponseViewModel detailLine = detailLineDataKeyValue.FirstOrDefault(x => x.Key.Item1 == invoiceNo && x.Key.Item2 == coyId && x.Key.Item3 == recNo).Value;

                        // The first pass flagged every recovery without a detail row of the same
                        // key, so the lookup here finds one.
                        if (!string.IsNullOrWhiteSpace(detailLine.IndRechargeCode))
                        {
                            AppendError(ref item.Errors, "Recovery line present against the recharge line.");
                        }

                        // The recovery's own coy must be a known accounting company.
                        if (string.IsNullOrWhiteSpace(item.CoyId))
                        {
                            AppendError(ref item.Errors, "Missing coy id.");
                        }
                        else if (accountingCompany == null)
                        {
                            AppendError(ref item.Errors, "Invalid coy id.");
                        }

                        if (string.IsNullOrWhiteSpace(invoiceNo))
                        {
                            AppendError(ref item.Errors, "Missing invoice no.");
                        }

                        if (recNo == -1)
                        {
                            AppendError(ref item.Errors, "Rec No is missing");
                        }

                        // Recovery accounts are checked against the trade-debtor list from the
                        // recovery request, so an account valid for detail lines can still be
                        // invalid here.
                        if (string.IsNullOrWhiteSpace(item.AccId))
                        {
                            AppendError(ref item.Errors, "Missing account code.");
                        }
                        else if (!recoveryChartAccountDetail.Any(x => x.AccountId == item.AccId))
                        {
                            AppendError(ref item.Errors, "Invalid account code.");
                        }

                        // A recovery amount of zero is treated as missing, because blanks were
                        // read as 0.
                        if (item.IndAmountCurr == 0)
                        {
                            AppendError(ref item.Errors, "Amount is missing.");
                        }
                        if (string.IsNullOrWhiteSpace(item.IndText2))
                        {
                            AppendError(ref item.Errors, "Missing text.");
                        }
                        // The recovery type must be one of the three company type key values also
                        // used for recharges.
                        if (string.IsNullOrWhiteSpace(item.RecoveryType))
                        {
                            AppendError(ref item.Errors, "Missing recovery type.");
                        }
                        else if (!rechargeRecoveryType.Any(x => x == item.RecoveryType))
                        {
                            AppendError(ref item.Errors, "Invalid recovery type.");
                        }


                        // The recovery company is matched by id among the companies from the
                        // recovery search; its assigned types are not compared with the recovery
                        // type.
                        CompanySearchResponse company = recoveryCompany.FirstOrDefault(x => x.CompanyId == item.IdrRecoverFromCmpId);
                        if (string.IsNullOrWhiteSpace(item.IdrRecoverFromCmpId))
                        {
                            AppendError(ref item.Errors, "Missing recovery company id.");
                        }
                        else if (company == null)
                        {
                            AppendError(ref item.Errors, "Invalid recovery company id.");
                        }

                        // Aux rules for recoveries are gated on the recovery account list, not the
                        // detail account list.
                        if (accountingCompany != null && !string.IsNullOrWhiteSpace(item.AccId) && recoveryChartAccountDetail.Any(x => x.AccountId == item.AccId))
                        {
                            AcccompanyAuxMain acccompanyAuxMain = accCompanyEntityAux.Where(x => x.AccId == item.AccId && x.CoyId == accountingCompany.AccountingCompanyId && x.ChhId == accountingCompany.ChartHeaderId).FirstOrDefault();
                            ApplicableAccountAuxiliaries flags = GetApplicableAuxFromAux(acccompanyAuxMain);
                            if (flags != null)
                            {
                                // A null flag counts as not required, exactly as for detail lines.
                                bool isAuxiliaryGeneral1Required = flags.AuxGeneral1 ?? false;
                                bool isAuxiliaryGeneral3Required = flags.AuxGeneral3 ?? false;
                                bool isAuxiliaryInsuranceClaimRequired = flags.AuxClaims ?? false;
                                bool isAuxiliaryNationalityRequired = flags.AuxNationality ?? false;
                                bool isAuxiliaryRankRequired = flags.AuxRank ?? false;
                                bool isAuxiliarySeasonalRequired = flags.AuxSeasonal ?? false;
                                bool isAuxiliaryVesselRequired = flags.AuxVessel ?? false;
                                bool isAuxiliaryEntityVesselRequired = flags.Vessel ?? false;
                                bool isAuxiliaryDepartmentRequired = flags.Department ?? false;
                                bool isAuxiliaryEmployeeRequired = flags.Employee ?? false;
                                bool isAuxiliaryProjectRequired = flags.Project ?? false;
                                bool isAuxiliaryGroupRequired = flags.Group ?? false;
                                bool isAuxiliaryExpenseRequired = flags.Expense ?? false;
                                bool isAuxiliaryAux7Required = flags.Aux7 ?? false;
                                bool isAuxiliaryAux8Required = flags.Aux8 ?? false;
                                bool isAuxiliaryAux9Required = flags.Aux9 ?? false;
                                bool isAuxiliaryHfmc1Required = flags.Hfmc1 ?? false;
                                bool isAuxiliaryHfmc3Required = flags.Hfmc3 ?? false;

                                // The aux lookup lists were built from both sheets by
                                // MergeAuxValues, so a value used only on a recovery line is still
                                // among those fetched.
                                if (isAuxiliaryEntityVesselRequired)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndVessel))
                                    {
                                        AppendError(ref item.Errors, "Vessel aux is missing.");
                                    }
                                    else if (!vesselAuxDetails.Any(x => x.ShortCode == item.IndVessel))
                                    {
                                        AppendError(ref item.Errors, "Vessel aux is mandatory.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndVessel))
                                {
                                    AppendError(ref item.Errors, "Vessel aux is not applicable.");
                                }

                                if (isAuxiliaryDepartmentRequired)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndAuxGen1))
                                    {
                                        AppendError(ref item.Errors, "Department aux is mandatory.");
                                    }
                                    else if (!deptAuxDetails.Any(x => x.ShortCode == item.IndAuxGen1))
                                    {
                                        AppendError(ref item.Errors, "Invalid department aux.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndAuxGen1))
                                {
                                    AppendError(ref item.Errors, "Department aux is not applicable.");
                                }

                                if (isAuxiliaryEmployeeRequired)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndAuxgen2))
                                    {
                                        AppendError(ref item.Errors, "Employee aux is mandatory.");
                                    }
                                    else if (!empAuxDetails.Any(x => x.ShortCode == item.IndAuxgen2))
                                    {
                                        AppendError(ref item.Errors, "Invalid employee aux.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndAuxgen2))
                                {
                                    AppendError(ref item.Errors, "Employee aux is not applicable.");
                                }

                                if (isAuxiliaryProjectRequired)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndAuxgen3))
                                    {
                                        AppendError(ref item.Errors, "Project aux is mandatory.");
                                    }
                                    else if (!projAuxDetails.Any(x => x.ShortCode == item.IndAuxgen3))
                                    {
                                        AppendError(ref item.Errors, "Invalid project aux.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndAuxgen3))
                                {
                                    AppendError(ref item.Errors, "Project aux is not applicable.");
                                }

                                if (isAuxiliaryGroupRequired)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndAuxVessel))
                                    {
                                        AppendError(ref item.Errors, "Group aux is mandatory.");
                                    }
                                    else if (!grpAuxDetails.Any(x => x.ShortCode == item.IndAuxVessel))
                                    {
                                        AppendError(ref item.Errors, "Invalid group aux.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndAuxVessel))
                                {
                                    AppendError(ref item.Errors, "Group aux is not applicable.");
                                }

                                if (isAuxiliaryExpenseRequired)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndSeasonal))
                                    {
                                        AppendError(ref item.Errors, "Expense aux is mandatory.");
                                    }
                                    else if (!expAuxDetails.Any(x => x.ShortCode == item.IndSeasonal))
                                    {
                                        AppendError(ref item.Errors, "Invalid expense aux.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndSeasonal))
                                {
                                    AppendError(ref item.Errors, "Expense aux is not applicable.");
                                }

                                if (isAuxiliaryAux7Required)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndNationality))
                                    {
                                        AppendError(ref item.Errors, "Aux7 is mandatory.");
                                    }
                                    else if (!aux7Details.Any(x => x.ShortCode == item.IndNationality))
                                    {
                                        AppendError(ref item.Errors, "Invalid Aux7.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndNationality))
                                {
                                    AppendError(ref item.Errors, "Aux7 is not applicable.");
                                }

                                if (isAuxiliaryAux8Required)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndRank))
                                    {
                                        AppendError(ref item.Errors, "Aux8 is mandatory.");
                                    }
                                    else if (!aux8Details.Any(x => x.ShortCode == item.IndRank))
                                    {
                                        AppendError(ref item.Errors, "Invalid Aux8.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndRank))
                                {
                                    AppendError(ref item.Errors, "Aux8 is not applicable.");
                                }

                                if (isAuxiliaryAux9Required)
                                {
                                    if (string.IsNullOrWhiteSpace(item.AuoShortCode))
                                    {
                                        AppendError(ref item.Errors, "Aux9 is mandatory.");
                                    }
                                    else if (!aux9Details.Any(x => x.ShortCode == item.AuoShortCode))
                                    {
                                        AppendError(ref item.Errors, "Invalid Aux9.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.AuoShortCode))
                                {
                                    AppendError(ref item.Errors, "Aux9 is not applicable.");
                                }

                                if (isAuxiliaryHfmc1Required)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndHfmc1))
                                    {
                                        AppendError(ref item.Errors, "HFM C1 aux is mandatory.");
                                    }
                                    else if (!hfmC1AuxDetails.Any(x => x.ShortCode == item.IndHfmc1))
                                    {
                                        AppendError(ref item.Errors, "Invalid HFM C1 aux.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndHfmc1))
                                {
                                    AppendError(ref item.Errors, "HFM C1 aux is not applicable.");
                                }

                                if (isAuxiliaryHfmc3Required)
                                {
                                    if (string.IsNullOrWhiteSpace(item.IndHfmc3))
                                    {
                                        AppendError(ref item.Errors, "HFM C3 aux is mandatory.");
                                    }
                                    else if (!hfmC3AuxDetails.Any(x => x.ShortCode == item.IndHfmc3))
                                    {
                                        AppendError(ref item.Errors, "Invalid HFM C3 aux.");
                                    }
                                }
                                else if (!string.IsNullOrWhiteSpace(item.IndHfmc3))
                                {
                                    AppendError(ref item.Errors, "HFM C3 aux is not applicable.");
                                }
                            }
                            else if (!(
                                string.IsNullOrWhiteSpace(item.IndVessel)
                                 && string.IsNullOrWhiteSpace(item.IndAuxGen1)
                                 && string.IsNullOrWhiteSpace(item.IndAuxgen2)
                                 && string.IsNullOrWhiteSpace(item.IndAuxgen3)
                                 && string.IsNullOrWhiteSpace(item.IndAuxVessel)
                                 && string.IsNullOrWhiteSpace(item.IndSeasonal)
                                 && string.IsNullOrWhiteSpace(item.IndNationality)
                                 && string.IsNullOrWhiteSpace(item.IndRank)
                                 && string.IsNullOrWhiteSpace(item.AuoShortCode)
                                 && string.IsNullOrWhiteSpace(item.IndHfmc1))
                                 || !string.IsNullOrWhiteSpace(item.IndHfmc3)
                                )
                            {
                                // As for detail lines, this branch is taken when no flag set was
                                // found for the account.
                                AppendError(ref item.Errors, "No aux is applicable for the line.");
                            }
                        }
                    }
                }

                // This is the second pass. Any error at all returns the annotated workbook and
                // nothing is submitted.
                if (headerData.Any(x => x.Errors != null && !string.IsNullOrWhiteSpace(x.Errors.ToString()))
                || detailLineData.Any(x => x.Errors != null && !string.IsNullOrWhiteSpace(x.Errors.ToString()))
                || recoveryLineData.Any(x => x.Errors != null && !string.IsNullOrWhiteSpace(x.Errors.ToString())))
                {
                    // Second-pass errors produce the same annotated workbook as first-pass errors,
                    // and nothing is sent to the service.
                    ConvertMultiDataToExcelAndDownLoad(headerDataKeyValue, detailLineDataKeyValue, recoveryLineDataKeyValue, headerDataTable, detailLineDataTable, detailLineRecoveryDataTable);
                }
                else
                {
                    // Each header is folded with its detail lines and their recoveries into one
                    // entity tree: the header Entity holds InvoiceDetail, and each detail Entity
                    // holds RecoveryDetails.
                    foreach (var kv in headerDataKeyValue)
                    {
                        var item = kv.Value;
                        string invoiceNo = kv.Key.Item1;
                        string coyId = kv.Key.Item2;
                        string cmpId = kv.Key.Item3;
                        // First cannot miss here, because any header with an unknown coy already
                        // failed validation.
                        AccountingCompanyPreview accountingCompanyPreview = accCompanyDetails.First(x => x.AccountingCompanyId == item.CoyId);
                        // A blank project code finds no project, leaving ProjectId null.
                        EvraTo.Framework.Common.Model.SalesOrder.EntityProjectLookupSearchResponse project = projectDetails.FirstOrDefault(x => x.SopCode == item.ProjectCode);
                        AtcCodeDetail atcCodeDetail = atcCodeDetails.FirstOrDefault(x => x.ATCCode == item.AtcCode);
                        // The supplier was found in the first round, which the company id check
                        // made sure of, and its CreditDays is the fallback below.
                        var company = supplierDetails.FirstOrDefault(x => x.CompanyId == cmpId);
                        // Credit days are taken from the sheet, then the supplier's default, then
                        // 15, and the result is capped at the global maximum payment term. For
                        // example, 60 days in the sheet with a maximum of 45 gives 45, and both
                        // values blank with a maximum of 90 gives 15.
                        int creditd = Math.Min(item.CrDays ?? company.CreditDays ?? 15, maxPaymentTerm);
                        // Every imported header is set to the AP source type.
                        item.AstId = AccountsSourceType.AP.GetKeyValue();
                        // "C" rows get the AP credit note journal; every other type, which after
                        // validation can only be "I", gets the AP invoice journal.
                        item.InhJournalType = item.InvoiceType == "C" ? JournalType.APCreditNote.GetKeyValue() : JournalType.APInvoice.GetKeyValue();
                        // The bool field becomes 1 or 0 through Convert.ToInt32.
                        item.Attribute = Convert.ToInt32(_createdInInvoiceApproval);
                        // Chart header and both company currencies come from the accounting
                        // company and are used by the amount conversions below.
                        item.ChhId = accountingCompanyPreview.ChartHeaderId;
                        item.CoyCurr = accountingCompanyPreview.BaseCurrency;
                        item.CoyLocalCurr = accountingCompanyPreview.CoyLocalCurr;
                        item.CrDays = creditd;
                        // The pay date is the invoice date plus the final credit days. For
                        // example, an invoice date plus 30 days gives the date 30 days later.
                        item.InhDateSupPay = item.InhDateSupInv.Value.AddDays(item.CrDays.GetValueOrDefault());
                        item.ProjectId = project?.SopId;
                        // A blank or unknown ATC code leaves AtcId null.
                        item.AtcId = atcCodeDetail?.ACCID;
                        // The net value is kept only when the ATC code resolved to an id.
                        item.NetValue = atcCodeDetail != null && !string.IsNullOrWhiteSpace(item.AtcId) ? item.NetValue : null;
                        // A fresh list means only the lines added in this loop end up under the
                        // header.
                        item.Entity.InvoiceDetail = new List<InvoiceDetailEditEntityResponse>();

                        // The header amounts are converted with the bulk rates fetched in the
                        // second round.
                        HeaderAmountConversion(bulkCurrencyRate, item);

                        // Detail lines are matched to the header by invoice no and coy id, in
                        // sheet order.
                        var detailLineOfHeaderKeyValue = detailLineDataKeyValue.Where(x => x.Key.Item1 == invoiceNo && x.Key.Item2 == coyId).ToList();
                        int counter = 0;
                        foreach (var kv1 in detailLineOfHeaderKeyValue)
                        {
                            var detailLine = kv1.Value;
                            int recNo = kv1.Key.Item3;
                            // The account is looked up on the header company's chart header; its
                            // intercompany flag and crew type are copied to the line and to its
                            // recoveries.
                            ChartAccountDetailResponse account = chartAccountDetail.First(x => x.AccountId == detailLine.AccId && x.ChartHeaderId == accountingCompanyPreview.ChartHeaderId);
                            // Recoveries belong to a detail line when invoice no, coy id and the
                            // sheet's Rec No all match.
                            var recoveries = recoveryLineDataKeyValue.Where(x => x.Key.Item1 == invoiceNo && x.Key.Item2 == coyId && x.Key.Item3 == recNo).Select(x => x.Value).ToList();
                            detailLine.IsIntercompanyFlag = account.IsIntercompany;
                            // The account's CrewType is matched to FlnId; the description is
                            // stored, or null when no attribute matches.
                            detailLine.CrewType = crewSpecificAccountType.Any(x => x.FlnId == account.CrewType) ? crewSpecificAccountType.First(x => x.FlnId == account.CrewType).FlnDescription : null;
                            // Lines and recoveries take the header currency, since their sheets
                            // have no currency column.
                            detailLine.CurId = item.CurId;
                            detailLine.IndHasRecoveryLines = recoveries.Any();
                            // The sheet's key value is passed through CompanyTypeFromKeyValue and
                            // the result replaces it; a blank type is passed along too.
                            detailLine.IndRechargeType = CompanyTypeFromKeyValue(detailLine.IndRechargeType);
                            // Detail lines are renumbered 1..n in sheet order, so gaps in the
                            // sheet's Rec No disappear. The recoveries for this line were
                            // collected just above using the sheet's Rec No from the key, which
                            // this overwrite does not change.
                            detailLine.IndRecNo = ++counter;
                            // The total is null, not zero, when the line has no recoveries. For
                            // example, recoveries of 30 and 20 give 50.
                            detailLine.RecoveryTotal = recoveries.Any() ? recoveries.Sum(x => x.IndAmountCurr) : null;
                            // A fresh list means only the recoveries added below end up under this
                            // line.
                            detailLine.Entity.RecoveryDetails = new List<RecoveryEditEntityResponse>();

                            // Conversion uses the header's coy currency, local currency and the
                            // bulk rates; it runs after RecoveryTotal has been set.
                            DetailLineAmountConversions(bulkCurrencyRate, detailLine, item.CoyCurr, item.CoyLocalCurr);

                            foreach (var recovery in recoveries)
                            {
                                ChartAccountDetailResponse recoveryAccount = recoveryChartAccountDetail.First(x => x.AccountId == recovery.AccId && x.ChartHeaderId == accountingCompanyPreview.ChartHeaderId);
                                // A recovery line takes its intercompany flag and crew type from
                                // the parent detail line's account, not from its own recovery
                                // account.
                                recovery.IsIntercompanyFlag = account.IsIntercompany;
                                recovery.CrewType = crewSpecificAccountType.Any(x => x.FlnId == account.CrewType) ? crewSpecificAccountType.First(x => x.FlnId == account.CrewType).FlnDescription : null;
                                recovery.CurId = item.CurId;
                                // These values are fixed for each recovery line, not read from the
                                // sheet.
                                recovery.IndPoaccType = "R";
                                recovery.IndVatable = 0;
                                // Today's date at midnight, with an Unspecified kind.
                                recovery.DateEntered = new DateTime(DateTime.Today.Date.Ticks, DateTimeKind.Unspecified);
                                recovery.IdrRechargeCode = recovery.IdrRechargeCode;
                                recovery.IdrRecoverFromCmpId = recovery.IdrRecoverFromCmpId;
                                // The recovery type from the sheet, not the recovery company,
                                // decides IdrRechargeType.
                                recovery.IdrRechargeType = CompanyTypeFromKeyValue(recovery.RecoveryType);
                                // The recovery's Entity is what is added, so the values set on the
                                // view model above travel with it.
                                detailLine.Entity.RecoveryDetails.Add(recovery.Entity);
                            }
                            // The line's Entity goes in after all its recoveries have been
                            // attached.
                            item.Entity.InvoiceDetail.Add(detailLine.Entity);
                        }
                    }

                    // The request holds the header entities, each carrying its lines and their
                    // recoveries.
                    var importRequest = headerData.Select(x => x.Entity).ToList();
                    ProcessBotNonPoInvoiceResponse response = null;
                    //check Duplicate Invoice Number

                    InvoiceHeaderEditEntityResponse inv = importRequest.First();
                    // Only the first header is checked, which is the only one, since the file had
                    // to hold a single invoice.
                    var duplicateResult = "";
                    // The busy state is cleared in finally; a cancellation is swallowed here and
                    // leaves duplicateResult as the empty string, while any other exception goes
                    // on to the outer catch.
                    AddIsBusy();
                    try
                    {
                        // This call and the processing call use GetCurrentCancellationToken, not
                        // the token from the lookup rounds.
                        duplicateResult = await VMService.DataService.AccountsServiceCoreAPI.CheckDuplicateInvoiceNumber(new CheckDuplicateInvoiceNumberRequest()
                        {
                            InvoiceNumber = inv.InhSupInv,
                            AccountingCompanyId = inv.CoyId,
                            SupplierId = inv.CmpId
                        }, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // An empty result means the invoice number is not a duplicate for this coy and
                    // supplier.
                    if (string.IsNullOrWhiteSpace(duplicateResult))
                    {
                        // The file name sent is the name part only, without its folder.
                        ProcessBotNonPoInvoiceRequest req = new ProcessBotNonPoInvoiceRequest()
                        {
                            FileName = importFileName,
                            InvHeaderList = importRequest
                        };
                        AddIsBusy();
                        try
                        {
                            response = await VMService.DataService.AccountsServiceCoreAPI.ProcessBotNonPoInvoiceTemplate(req, GetCurrentCancellationToken());
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                    }
                    else
                    {
                        // A duplicate message is wrapped as a service error so it reaches the user
                        // through the same annotated workbook.
                        response = new ProcessBotNonPoInvoiceResponse()
                        {
                            InvoiceErrorList = new List<ProcessBotNonPoInvoiceList>() { new ProcessBotNonPoInvoiceList { AccountingCompanyId = inv.CoyId, InvoiceNumber = inv.InhSupInv, SupplierId = inv.CmpId, ErrorList = new List<string>() { duplicateResult } } }
                        };
                    }

                    // Any invoice with a non-empty ErrorList sends the user the annotated workbook
                    // instead of a success message.
                    if (response != null && response.InvoiceErrorList != null && response.InvoiceErrorList.Any(x => x.ErrorList != null && x.ErrorList.Any()))
                    {
                        foreach (var item in response.InvoiceErrorList)
                        {
                            if (item.ErrorList != null && item.ErrorList.Any())
                            {
                                // Service errors are matched back to header rows by coy, invoice
                                // no and supplier.
                                foreach (var header in headerData.Where(x => x.CoyId == item.AccountingCompanyId && x.InhSupInv == item.InvoiceNumber && x.CmpId == item.SupplierId))
                                {
                                    // Several service messages for one invoice are joined with
                                    // commas into a single appended error; for example "A" and "B"
                                    // become "A,B".
                                    AppendError(ref header.Errors, string.Join(",", item.ErrorList));
                                }
                            }
                        }
                        // Service errors reach the user through the same workbook helper as
                        // validation errors.
                        ConvertMultiDataToExcelAndDownLoad(headerDataKeyValue, detailLineDataKeyValue, recoveryLineDataKeyValue, headerDataTable, detailLineDataTable, detailLineRecoveryDataTable);
                    }
                    else
                    {
                        // Success requires a RequestId. A null response, such as after a
                        // cancellation, gets the retry message.
                        if (response != null && !string.IsNullOrWhiteSpace(response.RequestId))
                        {
                            // A success dialog is shown only when the response carries a RequestId
                            // and no invoice errors.
                            VMService.DialogService.AlertOnUI(MessageType.Success, "File processing request sent successfully.");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This HResult gets the file-in-use message. Any other exception shows its own
                // message.
                if (ex != null && ex.HResult == -2147024864)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Can not import file \r\nbecause it is being used by another process.");
                    return;
                }
                // Cell conversion failures and missing sheets end here with the exception's own
                // message and no annotated workbook.
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
                return;
            }
        }
    }
}
