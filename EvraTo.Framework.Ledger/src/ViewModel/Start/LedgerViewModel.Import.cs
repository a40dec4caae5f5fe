/*
 * Prepares the worksheet used for ledger import and routes the import commands to journal save
 * requests. AddHeaderRow chooses the entity or vessel column list from the accounting company
 * type. It formats those columns through SetFormatForColumn, writes the header cells in a shared
 * named style, and then adds date, amount, currency-length and text rules over fixed row ranges.
 * Sizes are given in points and turned into pixels by PointToPixelConverter. CanImport gates the
 * actions, and each import method starts a save request for its journal type.
 */
#region usings

using GalaSoft.MvvmLight;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using Spire.Pdf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using Telerik.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Data;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Constants;
using EvraTo.Framework.Resource.Helpers;


using EvraTo.DataServices.Shared.Constants.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.View;
using EvraTo.Framework.Ledger.View.Start;

using EvraTo.Framework.Resource.StaticResource;
using System.Windows.Navigation;
using EvraTo.Framework.Common.View;
using Telerik.Windows.Data;
using System.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Formatting;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using Telerik.Windows.Documents.Spreadsheet.Expressions.Functions;

using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using Telerik.Windows.Documents.Spreadsheet.Model.DataValidation;
#endregion

namespace EvraTo.Framework.Ledger.ViewModel.Start
{
    public partial class LedgerViewModel : BaseScrollItem<LedgerCustomEntity>
    {
        #region Spreadsheet Methods

        private void AddHeaderRow(Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook, Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet)
        {
            // The count of this list decides how many columns get formatted and how many header
            // cells get written, so the entity and vessel layouts can differ in width.
            List<string> columnNameList = Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity ? SettingsHelper.EntityColumnNameList : SettingsHelper.VesselColumnNameList;
            // A height of 32 points becomes 32 / 0.75 ≈ 42.67 pixels, and the true flag marks it
            // as a custom height.
            worksheet.Rows[0].SetHeight(new RowHeight(PointToPixelConverter(32), true));
            // The style is registered on the workbook under a fixed name, and the header cells
            // below pick it up by that same name, so both places must use the same constant.
            CellStyle headerStyle = workbook.Styles.Add(Constants.GridParameters.GridHeaderRowStyle, Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom, true);
            headerStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerStyle);
            // Column-wide font, wrap, lock and width are set before the header values, so the
            // header cells start from the column formatting and then take the named style.
            SetFormatForColumn(worksheet, columnNameList.Count());
            for (int index = 0; index < columnNameList.Count; index++)
            {
                worksheet.Cells[Constants.GridParameters.RowZero, index].SetValue(columnNameList[index]);
                worksheet.Cells[Constants.GridParameters.RowZero, index].SetStyleName(Constants.GridParameters.GridHeaderRowStyle);
            }
            // This cell anchors the context for the date rule, and the rule itself is applied to
            // the range starting at the same row and column.
            CellIndex transcationDateCell = new CellIndex(Constants.GridParameters.NumericOne, Constants.GridParameters.NumericZero);
            NumberDataValidationRuleContext transcationDateValidContext = new NumberDataValidationRuleContext(worksheet, transcationDateCell);
            transcationDateValidContext.InputMessageTitle = "Transaction Date";
            transcationDateValidContext.InputMessageContent = "Enter value in date format.";
            transcationDateValidContext.ErrorStyle = ErrorStyle.Stop;
            transcationDateValidContext.ErrorAlertTitle = "Invalid input";
            transcationDateValidContext.ErrorAlertContent = "Enter valid value in date format.";
            DateDataValidationRule DateValidationRule = new DateDataValidationRule(transcationDateValidContext);
            // Validation and the "dd MMM yyyy" display format reach only down to row 10000, so
            // rows below that are not checked. ErrorStyle.Stop refuses an invalid entry instead of
            // only warning about it.
            worksheet.Cells[Constants.GridParameters.NumericOne, Constants.GridParameters.NumericZero, 10000, Constants.GridParameters.NumericZero].SetDataValidationRule(DateValidationRule);
            worksheet.Cells[Constants.GridParameters.NumericOne, Constants.GridParameters.NumericZero, 10000, Constants.GridParameters.NumericZero].SetFormat(new CellValueFormat("dd MMM yyyy"));

            CellIndex originalAmountCell = new CellIndex(Constants.GridParameters.NumericOne, Constants.GridParameters.ThreeNumeric);
            NumberDataValidationRuleContext originalAmountValidContext = new NumberDataValidationRuleContext(worksheet, originalAmountCell);
            originalAmountValidContext.InputMessageTitle = "Orignal Amount";
            originalAmountValidContext.InputMessageContent = "Enter value in decimal format and less than or equal to 9999999999.00.";
            originalAmountValidContext.ErrorStyle = ErrorStyle.Stop;
            originalAmountValidContext.ErrorAlertTitle = "Invalid input";
            originalAmountValidContext.ErrorAlertContent = "Enter valid value.Enter value in decimal format and value cannot be greater than 9999999999.00.";
            // With LessThanOrEqualsTo and this argument, 9999999999.00 is accepted and
            // 9999999999.01 is refused. The "0.00" format below shows 12.5 as 12.50.
            originalAmountValidContext.ComparisonOperator = ComparisonOperator.LessThanOrEqualsTo;
            originalAmountValidContext.Argument1 = "9999999999.00";
            DecimalDataValidationRule originalAmountValidationRule = new DecimalDataValidationRule(originalAmountValidContext);
            worksheet.Cells[Constants.GridParameters.NumericOne, Constants.GridParameters.ThreeNumeric, 10000, Constants.GridParameters.ThreeNumeric].SetDataValidationRule(originalAmountValidationRule);
            worksheet.Cells[Constants.GridParameters.NumericOne, Constants.GridParameters.ThreeNumeric, 10000, Constants.GridParameters.ThreeNumeric].SetFormat(new CellValueFormat("0.00"));


            CellIndex currencyCell = new CellIndex(Constants.GridParameters.RowZero, Constants.GridParameters.NumericZero);
            NumberDataValidationRuleContext currencyValidContext = new NumberDataValidationRuleContext(worksheet, currencyCell);
            currencyValidContext.InputMessageTitle = "Currency";
            currencyValidContext.InputMessageContent = "Enter Currency of length 3 char";
            currencyValidContext.ErrorStyle = ErrorStyle.Stop;
            currencyValidContext.ErrorAlertTitle = "Invalid input";
            currencyValidContext.ErrorAlertContent = "Enter Currency of length 3 char.";
            // The text-length rule with EqualsTo and "3" accepts only exactly three characters, so
            // "USD" passes and "US" or "USDX" is refused. It is applied to the NumericFour column
            // range.
            currencyValidContext.ComparisonOperator = ComparisonOperator.EqualsTo;
            currencyValidContext.Argument1 = "3";
            TextLengthDataValidationRule textLengthDataValidationRule = new TextLengthDataValidationRule(currencyValidContext);
            worksheet.Cells[Constants.GridParameters.NumericOne, Constants.GridParameters.NumericFour, 10000, Constants.GridParameters.NumericFour].SetDataValidationRule(textLengthDataValidationRule);

            // _isVessel is a separate flag from the company-type check used to pick the column
            // list. It sets where the text-formatted block ends: column 13 for vessels,
            // SeventeenItem otherwise.
            if (_isVessel)
            {
                // The "@" format stores entries as text, so values such as codes with leading
                // zeros are not turned into numbers.
                worksheet.Cells[Constants.GridParameters.NumericOne, 5, 10000, 13].SetFormat(new CellValueFormat("@"));
            }
            else
            {
                worksheet.Cells[Constants.GridParameters.NumericOne, 5, 10000, Constants.GridParameters.SeventeenItem].SetFormat(new CellValueFormat("@"));
            }
        }
        /// <summary>
        /// Each of the first columnCount columns gets Arial at 8 points (≈10.67 px), wrapping, the
        /// locked flag and a width of 60 points (80 px). Columns past the count keep the sheet
        /// defaults.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, int columnCount)
        {
            ThemableFontFamily fontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));
            for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
            {
                worksheet.Columns[columnIndex].SetFontFamily(fontFamily);
                worksheet.Columns[columnIndex].SetIsWrapped(true);
                worksheet.Columns[columnIndex].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[columnIndex].SetIsLocked(true);
                worksheet.Columns[columnIndex].SetWidth(new ColumnWidth(PointToPixelConverter(60), false));
            }
        }
        //converts point to pixel
        private static double PointToPixelConverter(double point)
        {
            // Dividing by 0.75 treats one point as 4/3 of a pixel, for example 60 points becomes
            // 80 pixels.
            return (point / 0.75d);
        }

        private bool CanImport()
        {
            // All three conditions must hold, so an inactive accounting company blocks import even
            // when actions are otherwise allowed.
            return NavigationContext != null && IsActionsAllowed && !Entity.AccCompPreview.IsInactive;
        }
        #endregion

        #region private Methods

        private void JournalImport()
        {
            // The returned task is kept in a local and not awaited, so the method returns while
            // the save request may still be running.
            Task saveImportJournal = RequestSaveJournal(JournalType.ImportJournal);
        }
        private void BankImport()
        {
            // Same pattern as the journal import, but the request is tagged as a bank receipt
            // journal.
            Task saveImportJournal = RequestSaveJournal(JournalType.BankReceiptJournal);
        }
        private void ReversingJournalImport()
        {
            // Requests a save with the reversing journal type.
            Task saveImportJournal = RequestSaveJournal(JournalType.ReversingJournal);
        }

        private void BotLedgerImport()
        {
            // Uses the bot-ledger save request instead of RequestSaveJournal, while still passing
            // the import journal type.
            Task saveImportJournal = RequestSaveJournalForBotLedger(JournalType.ImportJournal);
        }
        #endregion

    }
}
