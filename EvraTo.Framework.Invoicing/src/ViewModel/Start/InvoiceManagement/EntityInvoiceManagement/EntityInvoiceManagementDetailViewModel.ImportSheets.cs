/*
 * Builds a blank import template that users fill in with invoices. There are three sheet builders:
 * invoice header, detail line and recovery line. Each one takes a workbook and one of its
 * worksheets and follows the same steps. It sets the height of header row 0, registers a header
 * style under a name unique to that builder and sizes the columns. It then writes the column names
 * and attaches Excel data-validation rules and number formats to data rows 1 through 10000.
 * Validation targets are hard-coded column indexes, so they match the headers only while each
 * column-name list keeps its current order.
 */
using System;
using System.Linq;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.DataValidation;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement
{
    public partial class EntityInvoiceManagementDetailViewModel : DetailViewModel
    {

        #region Upload POApproveImport Invoices for NON PO and OPEN PO Invoices

        #region Non PO Invoices

        //Invoice Header Sheet(Same for NON PO and OPEN PO Invoices)
        private void AddInvoiceHeaderSheet(Workbook workbook, Worksheet worksheet)
        {
            // The order of this list sets the header positions. The rules below target columns 0,
            // 1, 2, 4, 6 and 12 by index, so inserting or reordering names here moves headers
            // without moving the rules.
            var columnNames = EvraTo.Framework.Common.Constant.NonPoInvoiceHeaderImportColumnList;

            // Row 0 is the header row. 32 points are converted to pixels, and the true flag marks
            // the result as a custom row height rather than an automatic one.
            worksheet.Rows[0].SetHeight(new RowHeight(PointToPixelConverter(32), true));

            // The style is registered under this name and then applied to header cells by name in
            // the loop. The detail and recovery builders register GridHeaderRowStyle2 and
            // GridHeaderRowStyle3, so all three sheets in one workbook get distinct style names.
            var headerRowStyle = workbook.Styles.Add("GridHeaderRowStyle1", CellStyleCategory.Custom, true);
            headerRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerRowStyle);
            //width for columns
            SetFormatForColumn(worksheet, columnNames.Count());

            // Writes one header cell per name, left to right in row 0, so header column i holds
            // columnNames[i].
            for (int i = 0; i < columnNames.Count; i++)
            {
                worksheet.Cells[0, i].SetValue(columnNames[i]);
                worksheet.Cells[0, i].SetStyleName("GridHeaderRowStyle1");
            }

            //Invoice Type
            var columnInvoiceType = new NumberDataValidationRuleContext(worksheet, new CellIndex(1, 0))
            {
                InputMessageTitle = "Invoice Type",
                InputMessageContent = "Enter invoice type of length 1 char.",
                ErrorStyle = ErrorStyle.Stop,
                ErrorAlertTitle = "Invalid input",
                ErrorAlertContent = "Enter invoice type of length 1 char.",
                ComparisonOperator = ComparisonOperator.EqualsTo,
                Argument1 = "1"
            };
            // The rule covers rows 1 through 10000, which is 10000 data rows, and leaves the
            // header row free. The text length must equal 1, so "A" passes and "AB" is rejected.
            // ErrorStyle.Stop makes Excel refuse an invalid entry rather than only warn.
            worksheet.Cells[1, 0, 10000, 0].SetDataValidationRule(new TextLengthDataValidationRule(columnInvoiceType));

            //Coy Id
            var columnCoyId = new NumberDataValidationRuleContext(worksheet, new CellIndex(1, 1))
            {
                InputMessageTitle = "Coy Id",
                InputMessageContent = "Enter Coy Id of length 3–4 characters.",
                ErrorStyle = ErrorStyle.Stop,
                ErrorAlertTitle = "Invalid input",
                ErrorAlertContent = "Enter Coy Id of length 3–4 characters.",
                ComparisonOperator = ComparisonOperator.Between,
                Argument1 = "3",
                Argument2 = "4"
            };
            // Between is inclusive at both ends. So "ABC" and "ABCD" pass, while "AB" and "ABCDE"
            // are rejected.
            worksheet.Cells[1, 1, 10000, 1].SetDataValidationRule(new TextLengthDataValidationRule(columnCoyId));

            //Supplier Id
            var columnSupplierId = new NumberDataValidationRuleContext(worksheet, new CellIndex(1, 2))
            {
                InputMessageTitle = "Supplier Id",
                InputMessageContent = "Enter supplier id.",
                ErrorStyle = ErrorStyle.Stop,
                ErrorAlertTitle = "Invalid input",
                ErrorAlertContent = "Enter supplier id.",
                ComparisonOperator = ComparisonOperator.GreaterThan,
                Argument1 = "0"
            };
            // A text length greater than 0 accepts any non-empty entry; no other limit is placed
            // on this column.
            worksheet.Cells[1, 2, 10000, 2].SetDataValidationRule(new TextLengthDataValidationRule(columnSupplierId));

            //Currency
            var currencyID = new NumberDataValidationRuleContext(worksheet, new CellIndex(1, 4))
            {
                InputMessageTitle = "Currency",
                InputMessageContent = "Enter Currency of length 3 characters.",
                ErrorStyle = ErrorStyle.Stop,
                ErrorAlertTitle = "Invalid input",
                ErrorAlertContent = "Enter Currency of length 3 characters.",
                ComparisonOperator = ComparisonOperator.EqualsTo,
                Argument1 = "3"
            };
            // A currency code must be exactly three characters long, for example "USD". Columns 3
            // and 5, on either side of this one, get no rule at all.
            worksheet.Cells[1, 4, 10000, 4].SetDataValidationRule(new TextLengthDataValidationRule(currencyID));

            //Amount
            var amount = new NumberDataValidationRuleContext(worksheet, new CellIndex(1, 6))
            {
                InputMessageTitle = "Amount",
                InputMessageContent = "Enter value in decimal format <= 9999999999.00.",
                ErrorStyle = ErrorStyle.Stop,
                ErrorAlertTitle = "Invalid input",
                ErrorAlertContent = "Enter value in decimal value <= 9999999999.00.",
                ComparisonOperator = ComparisonOperator.LessThanOrEqualsTo,
                Argument1 = "9999999999.00"
            };
            // A decimal rule compares the numeric value. 9999999999.00 passes and 10000000000 is
            // rejected. Negative values also satisfy less-than-or-equal, so they pass.
            worksheet.Cells[1, 6, 10000, 6].SetDataValidationRule(new DecimalDataValidationRule(amount));
            //Set format so that the cell displays 2 decimal places.
            worksheet.Cells[1, 6, 10000, 6].SetFormat(new CellValueFormat("0.00"));

            //Gst Amount
            var gstAmount = new NumberDataValidationRuleContext(worksheet, new CellIndex(1, 6))
            {
                InputMessageTitle = "Amount",
                InputMessageContent = "Enter value in decimal format <= 9999999999.00.",
                ErrorStyle = ErrorStyle.Stop,
                ErrorAlertTitle = "Invalid input",
                ErrorAlertContent = "Enter value in decimal value <= 9999999999.00.",
                ComparisonOperator = ComparisonOperator.LessThanOrEqualsTo,
                Argument1 = "9999999999.00"
            };
            // Column 12 gets the same upper limit of 9999999999.00 as the amount in column 6. Its
            // prompt and error texts are also the same as column 6's.
            worksheet.Cells[1, 12, 10000, 12].SetDataValidationRule(new DecimalDataValidationRule(gstAmount));
            //Set format so that the cell displays 2 decimal places.
            worksheet.Cells[1, 12, 10000, 12].SetFormat(new CellValueFormat("0.00"));
        }

        //Invoice Detail Line Sheet
        private void AddInvoiceDetailLineSheet(Workbook workbook, Worksheet worksheet)
        {
            // The rules on this sheet target columns 0, 1, 2 and 4, and text formatting starts at
            // column 8. These indexes hold only while this list keeps its order.
            var columnNames = EvraTo.Framework.Common.Constant.NonPoInvoiceDetailLineImportColumnList;

            worksheet.Rows[0].SetHeight(new RowHeight(PointToPixelConverter(32), true));

            // This name differs from the header sheet's, so both styles can be registered on the
            // same workbook.
            var headerRowStyle = workbook.Styles.Add("GridHeaderRowStyle2", CellStyleCategory.Custom, true);
            headerRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerRowStyle);

            //width for columns
            SetFormatForColumn(worksheet, columnNames.Count());

            for (int i = 0; i < columnNames.Count; i++)
            {
                worksheet.Cells[0, i].SetValue(columnNames[i]);
                worksheet.Cells[0, i].SetStyleName("GridHeaderRowStyle2");
            }

            //Coy Id
            var columnCoyId = new NumberDataValidationRuleContext(worksheet, new CellIndex(1, 0))
            {
                InputMessageTitle = "Coy Id",
                InputMessageContent = "Enter Coy Id of length 3–4 characters.",
                ErrorStyle = ErrorStyle.Stop,
                ErrorAlertTitle = "Invalid input",
                ErrorAlertContent = "Coy Id must be 3–4 characters.",
                ComparisonOperator = ComparisonOperator.Between,
                Argument1 = "3",
                Argument2 = "4"
            };
            // Uses the same inclusive 3 to 4 character rule as the header sheet. Here Coy Id is
            // the first column, and the error text is worded differently.
            worksheet.Cells[1, 0, 10000, 0].SetDataValidationRule(new TextLengthDataValidationRule(columnCoyId));

            //Invoice number
            var columnInvoiceNumber = new NumberDataValidationRuleContext(worksheet, new CellIndex(1, 1))
            {
                InputMessageTitle = "Invoice number.",
                InputMessageContent = "Enter invoice number.",
                ErrorStyle = ErrorStyle.Stop,
                ErrorAlertTitle = "Invalid input",
                ErrorAlertContent = "Enter invoice number.",
                ComparisonOperator = ComparisonOperator.GreaterThan,
                Argument1 = "1"
            };
            // The text length must be greater than 1. A one-character entry such as "7" is
            // rejected and "70" passes.
            worksheet.Cells[1, 1, 10000, 1].SetDataValidationRule(new TextLengthDataValidationRule(columnInvoiceNumber));

            //Rec no
            var columnRecNo = new NumberDataValidationRuleContext(worksheet, new CellIndex(1, 2))
            {
                InputMessageTitle = "Rec No",
                InputMessageContent = "Enter a whole number less than or equal to 9999999999.",
                ErrorStyle = ErrorStyle.Stop,
                ErrorAlertTitle = "Invalid input",
                ErrorAlertContent = "Enter a whole number less than or equal to 9999999999.",
                ComparisonOperator = ComparisonOperator.Between,
                Argument1 = "1",
                Argument2 = "9999999999"
            };
            // A whole-number rule with inclusive bounds 1 and 9999999999. It rejects 0, negatives
            // and fractions such as 2.5.
            worksheet.Cells[1, 2, 10000, 2].SetDataValidationRule(new WholeNumberDataValidationRule(columnRecNo));
            //Set format so that the cell displays 0 decimal places because of 0 in formart.
            worksheet.Cells[1, 2, 10000, 2].SetFormat(new CellValueFormat("0"));

            //Amount
            var columnAmount = new NumberDataValidationRuleContext(worksheet, new CellIndex(1, 4))
            {
                InputMessageTitle = "Amount",
                InputMessageContent = "Enter value in decimal format <= 9999999999.00.",
                ErrorStyle = ErrorStyle.Stop,
                ErrorAlertTitle = "Invalid input",
                ErrorAlertContent = "Enter valid decimal value <= 9999999999.00.",
                ComparisonOperator = ComparisonOperator.LessThanOrEqualsTo,
                Argument1 = "9999999999.00"
            };
            // On this sheet the amount sits in column 4, not column 6 as on the header sheet, with
            // the same limit of 9999999999.00. Columns 3 and 5 to 7 get neither a rule nor the
            // text format set below.
            worksheet.Cells[1, 4, 10000, 4].SetDataValidationRule(new DecimalDataValidationRule(columnAmount));
            //Set format so that the cell displays 2 decimal places.
            worksheet.Cells[1, 4, 10000, 4].SetFormat(new CellValueFormat("0.00"));

            // Set text format for all string columns so values are not saved as numbers
            worksheet.Cells[1, 8, 10000, columnNames.Count - 1].SetFormat(new CellValueFormat("@"));
        }

        //Invoice Recovery Line Sheet
        private void AddInvoiceRecoveryLineSheet(Workbook workbook, Worksheet worksheet)
        {

            // Repeats the detail line steps with the same rules for columns 0 to 2. The amount
            // moves to column 7, directly before the text-formatted range.
            var columnNames = EvraTo.Framework.Common.Constant.NonPoInvoiceRecoveryLineImportColumnList;

            worksheet.Rows[0].SetHeight(new RowHeight(PointToPixelConverter(32), true));

            // This third distinct style name means the workbook holds one header style per sheet
            // builder.
            var headerRowStyle = workbook.Styles.Add("GridHeaderRowStyle3", CellStyleCategory.Custom, true);
            headerRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerRowStyle);

            //width for columns
            SetFormatForColumn(worksheet, columnNames.Count());

            for (int i = 0; i < columnNames.Count; i++)
            {
                worksheet.Cells[0, i].SetValue(columnNames[i]);
                worksheet.Cells[0, i].SetStyleName("GridHeaderRowStyle3");
            }

            //Coy Id
            var columnCoyId = new NumberDataValidationRuleContext(worksheet, new CellIndex(1, 0))
            {
                InputMessageTitle = "Coy Id",
                InputMessageContent = "Enter Coy Id of length 3–4 characters.",
                ErrorStyle = ErrorStyle.Stop,
                ErrorAlertTitle = "Invalid input",
                ErrorAlertContent = "Coy Id must be 3–4 characters.",
                ComparisonOperator = ComparisonOperator.Between,
                Argument1 = "3",
                Argument2 = "4"
            };
            // Matches the detail line Coy Id rule: an inclusive length range of 3 to 4 in column
            // 0.
            worksheet.Cells[1, 0, 10000, 0].SetDataValidationRule(new TextLengthDataValidationRule(columnCoyId));

            //Invoice number
            var columnInvoiceNumber = new NumberDataValidationRuleContext(worksheet, new CellIndex(1, 1))
            {
                InputMessageTitle = "Invoice number.",
                InputMessageContent = "Enter invoice number.",
                ErrorStyle = ErrorStyle.Stop,
                ErrorAlertTitle = "Invalid input",
                ErrorAlertContent = "Enter invoice number.",
                ComparisonOperator = ComparisonOperator.GreaterThan,
                Argument1 = "1"
            };
            // As on the detail sheet, the length must exceed 1, so "7" is rejected and "70"
            // passes.
            worksheet.Cells[1, 1, 10000, 1].SetDataValidationRule(new TextLengthDataValidationRule(columnInvoiceNumber));

            //Rec no
            var columnRecNo = new NumberDataValidationRuleContext(worksheet, new CellIndex(1, 2))
            {
                InputMessageTitle = "Rec No",
                InputMessageContent = "Enter a whole number less than or equal to 9999999999.",
                ErrorStyle = ErrorStyle.Stop,
                ErrorAlertTitle = "Invalid input",
                ErrorAlertContent = "Enter a whole number less than or equal to 9999999999.",
                ComparisonOperator = ComparisonOperator.Between,
                Argument1 = "1",
                Argument2 = "9999999999"
            };
            // Rec No accepts only integers from 1 to 9999999999 inclusive. The "0" format below
            // displays them without decimals.
            worksheet.Cells[1, 2, 10000, 2].SetDataValidationRule(new WholeNumberDataValidationRule(columnRecNo));
            //Set format so that the cell displays 0 decimal places because of 0 in formart.
            worksheet.Cells[1, 2, 10000, 2].SetFormat(new CellValueFormat("0"));

            //Amount
            var columnAmount = new NumberDataValidationRuleContext(worksheet, new CellIndex(1, 7))
            {
                InputMessageTitle = "Amount",
                InputMessageContent = "Enter value in decimal format <= 9999999999.00.",
                ErrorStyle = ErrorStyle.Stop,
                ErrorAlertTitle = "Invalid input",
                ErrorAlertContent = "Enter valid decimal value <= 9999999999.00.",
                ComparisonOperator = ComparisonOperator.LessThanOrEqualsTo,
                Argument1 = "9999999999.00"
            };
            // The amount is column 7 here, so the text format below begins at the very next
            // column. With twelve column names, for example, columns 8 to 11 of rows 1 to 10000
            // are set to text, and typed digits stay text.
            worksheet.Cells[1, 7, 10000, 7].SetDataValidationRule(new DecimalDataValidationRule(columnAmount));
            //Set format so that the cell displays 2 decimal places.
            worksheet.Cells[1, 7, 10000, 7].SetFormat(new CellValueFormat("0.00"));

            // Set text format for all string columns so values are not saved as numbers
            worksheet.Cells[1, 8, 10000, columnNames.Count - 1].SetFormat(new CellValueFormat("@"));
        }

        #endregion

        #endregion
    }
}
