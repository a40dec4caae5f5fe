/*
 * Builds a Telerik spreadsheet workbook with one worksheet that lists general-ledger data-entry
 * lines under a styled header row. CreateWorkbook first scans the entries to set 22 instance
 * flags, one per debit or credit auxiliary field, each true when at least one entry has a
 * non-blank value there. It writes twelve fixed header cells, then one extra header per set flag,
 * and keeps a running column count that matches the number of header cells. SetFormatForColumn
 * then formats every header column. AddDataRows fills the data using that count, and the flags
 * stay on the instance after the call returns.
 */
using System.Linq;
using System.Windows.Controls;

using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.DataServices.ShipSure.DAL;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Documents.Utilities;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.Native;

using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class EntityDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        #region spreadsheet
        /// <summary>
        /// Returns a workbook whose header and column set depend on the entries passed in. When
        /// DataEntry is null, the result holds a single worksheet with only the enlarged row height
        /// and the custom style, and no header or data.
        /// </summary>
        private Telerik.Windows.Documents.Spreadsheet.Model.Workbook CreateWorkbook(EntityGeneralLedgerAddEditCollectionViewModel DataEntry)
        {
            // Column count handed to AddDataRows. It starts at the twelve fixed columns and is
            // incremented once per optional auxiliary column, so it always equals the last header
            // index plus one.
            var _numCol = 12;

            // Workbook is a top-level object that consist of Worksheets.
            // Each Worksheet serves as a container for all cells.
            var workbook = new Telerik.Windows.Documents.Spreadsheet.Model.Workbook();

            // This is the only worksheet the method creates. All header cells, column formats and
            // data rows go onto it.
            var worksheet = workbook.Worksheets.Add();


            // Each debit flag is true only if at least one entry has a non-blank value in that
            // auxiliary field. Any stops at the first match. On a null DataEntry the ?. yields
            // null, and null == true is false, so every flag ends false. A field holding only
            // whitespace counts as empty.
            this._isDrVesselAux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.DebitAccount.Auxiliary.EntityVesselId)) == true;
            this._isDrDepartmentAux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.DebitAccount.Auxiliary.DepartmentId)) == true;
            this._isDrHFMC1Aux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.DebitAccount.Auxiliary.Hfmc1ShortCode)) == true;
            this._isDrEmployeeAux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.DebitAccount.Auxiliary.EmployeeId)) == true;
            this._isDrProjectAux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.DebitAccount.Auxiliary.ProjectId)) == true;
            this._isDrGroupAux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.DebitAccount.Auxiliary.GroupId)) == true;
            this._isDrExpenseAux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.DebitAccount.Auxiliary.ExpenseId)) == true;
            this._isDrAuxiliary7 = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.DebitAccount.Auxiliary.Aux7Id)) == true;
            this._isDrAuxiliary8 = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.DebitAccount.Auxiliary.Aux8Id)) == true;
            this._isDrAuxiliary9 = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.DebitAccount.Auxiliary.Aux9Id)) == true;
            this._isDrHFMC3Aux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.DebitAccount.Auxiliary.Hfmc3ShortCode)) == true;

            // The credit flags follow the same rule on CreditAccount. They are separate from the
            // debit flags, so an auxiliary can get a debit column, a credit column, both or
            // neither.
            this._isCrVesselAux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.CreditAccount.Auxiliary.EntityVesselId)) == true;
            this._isCrDepartmentAux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.CreditAccount.Auxiliary.DepartmentId)) == true;
            this._isCrHFMC1Aux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.CreditAccount.Auxiliary.Hfmc1ShortCode)) == true;
            this._isCrEmployeeAux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.CreditAccount.Auxiliary.EmployeeId)) == true;
            this._isCrProjectAux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.CreditAccount.Auxiliary.ProjectId)) == true;
            this._isCrGroupAux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.CreditAccount.Auxiliary.GroupId)) == true;
            this._isCrExpenseAux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.CreditAccount.Auxiliary.ExpenseId)) == true;
            this._isCrAuxiliary7 = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.CreditAccount.Auxiliary.Aux7Id)) == true;
            this._isCrAuxiliary8 = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.CreditAccount.Auxiliary.Aux8Id)) == true;
            this._isCrAuxiliary9 = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.CreditAccount.Auxiliary.Aux9Id)) == true;
            this._isCrHFMC3Aux = DataEntry?.Any(x => !string.IsNullOrWhiteSpace(x.CreditAccount.Auxiliary.Hfmc3ShortCode)) == true;


            // Row index 2 is the header row written below. It is given a fixed custom height of 32
            // points, converted to pixels, which leaves room for wrapped header text. This runs
            // even when DataEntry is null.
            worksheet.Rows[2].SetHeight(new RowHeight(PointToPixelConverter(32), true));


            // The style is registered under the name the header cells use in SetStyleName. The
            // name must match that string exactly and must be added before any cell refers to it.
            CellStyle gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            // The shared helper applies the header look to the style registered just above.
            gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);

            // Index of the header column being written. Each header after the first moves it on
            // with ++j before use, so after the fixed block j is 11, and after all optional
            // columns it is the last header index.
            int j = 0;

            // Header, formatting and data are all skipped for a null list. An empty but non-null
            // list still gets the twelve fixed headers, because every flag is then false.
            if (DataEntry != null)
            {

                // Each header step sets the label in row 2, sets the whole column's width in
                // points converted to pixels, and applies the header style. The fixed columns run
                // from index 0 to 11.
                worksheet.Cells[2, j].SetValue("LINE NO.");
                worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(70), false));
                worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");

                worksheet.Cells[2, ++j].SetValue("DATE");
                worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");

                worksheet.Cells[2, ++j].SetValue("DR ACCOUNT");
                worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(130), false));
                worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");

                worksheet.Cells[2, ++j].SetValue("DR AUX");
                worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(115), false));
                worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");

                worksheet.Cells[2, ++j].SetValue("CR ACCOUNT");
                worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(60), false));
                worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");

                worksheet.Cells[2, ++j].SetValue("CR AUX");
                worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(90), false));
                worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");

                worksheet.Cells[2, ++j].SetValue("ORIGINAL AMOUNT");
                worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");

                worksheet.Cells[2, ++j].SetValue("CUR");
                worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(80), false));
                worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");

                // The value of _coyCur is appended in parentheses with no space. A null value just
                // gives empty parentheses, because string concatenation treats null as empty.
                worksheet.Cells[2, ++j].SetValue("FUNCTIONAL AMOUNT("+this._coyCur+")");
                worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");

                worksheet.Cells[2, ++j].SetValue("REF.");
                worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");

                worksheet.Cells[2, ++j].SetValue("TEXT");
                worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(130), false));
                worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");

                worksheet.Cells[2, ++j].SetValue("ASSOCIATED VOUCHER NO.");
                worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");

                // The optional columns are added in a fixed order: the eleven debit auxiliaries
                // first, then the eleven credit ones. Each appears only when its flag is set, so
                // the column a given auxiliary lands in shifts with the flags before it. For
                // example, if only the debit vessel and credit project flags are set, they take
                // indices 12 and 13, and _numCol ends at 14.
                if (this._isDrVesselAux)
                {
                    worksheet.Cells[2, ++j].SetValue("DR Vessel Aux");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");

                    // This increment keeps _numCol equal to j + 1. Every optional block bumps both
                    // j and _numCol exactly once.
                    _numCol++;
                }

                if (this._isDrDepartmentAux)
                {
                    worksheet.Cells[2, ++j].SetValue("DR Department Aux");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isDrHFMC1Aux)
                {
                    worksheet.Cells[2, ++j].SetValue("DR HFM C1 Aux");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isDrEmployeeAux)
                {
                    worksheet.Cells[2, ++j].SetValue("DR Employee Aux");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isDrProjectAux)
                {
                    worksheet.Cells[2, ++j].SetValue("DR Project Aux");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isDrGroupAux)
                {
                    worksheet.Cells[2, ++j].SetValue("DR Group Aux");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isDrExpenseAux)
                {
                    worksheet.Cells[2, ++j].SetValue("DR Expense Aux");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isDrAuxiliary7)
                {
                    worksheet.Cells[2, ++j].SetValue("DR Auxiliary 7 ");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isDrAuxiliary8)
                {
                    worksheet.Cells[2, ++j].SetValue("DR Auxiliary 8 ");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isDrAuxiliary9)
                {
                    worksheet.Cells[2, ++j].SetValue("DR Auxiliary 9 ");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isDrHFMC3Aux)
                {
                    worksheet.Cells[2, ++j].SetValue("DR HFM C3 Aux");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }


                // The credit block starts right after the last debit column present. If no debit
                // auxiliary is set, the first credit auxiliary takes index 12.
                if (this._isCrVesselAux)
                {
                    worksheet.Cells[2, ++j].SetValue("CR Vessel Aux");

                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isCrDepartmentAux)
                {
                    worksheet.Cells[2, ++j].SetValue("CR Department Aux");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isCrHFMC1Aux)
                {
                    worksheet.Cells[2, ++j].SetValue("CR HFM C1 Aux");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isCrEmployeeAux)
                {
                    worksheet.Cells[2, ++j].SetValue("CR Employee Aux");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isCrProjectAux)
                {
                    worksheet.Cells[2, ++j].SetValue("CR Project Aux");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isCrGroupAux)
                {
                    worksheet.Cells[2, ++j].SetValue("CR Group Aux");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isCrExpenseAux)
                {
                    worksheet.Cells[2, ++j].SetValue("CR Expense Aux");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isCrAuxiliary7)
                {
                    worksheet.Cells[2, ++j].SetValue("CR Auxiliary 7 ");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isCrAuxiliary8)
                {
                    worksheet.Cells[2, ++j].SetValue("CR Auxiliary 8 ");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isCrAuxiliary9)
                {
                    worksheet.Cells[2, ++j].SetValue("CR Auxiliary 9 ");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                if (this._isCrHFMC3Aux)
                {
                    worksheet.Cells[2, ++j].SetValue("CR HFM C3 Aux");
                    worksheet.Columns[j].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
                    worksheet.Cells[2, j].SetStyleName("GridHeaderRowStyle");
                    _numCol++;
                }

                // j is now the last header index, and it is passed as an inclusive bound. Every
                // header column, fixed and optional, therefore gets the text format, wrapping,
                // font size, alignment and lock.
                SetFormatForColumn(worksheet, j);

                // Freezes one row and no columns, so the top worksheet row stays visible while
                // scrolling.
                worksheet.ViewState.FreezePanes(1, 0);

                // Start row passed to AddDataRows.
                int i = 1;

                // The data rows are written with start row 1, start column 0 and the column count
                // built above. This call runs after the flags are set and the header is written.
                this.AddDataRows(workbook, worksheet, i, 0, _numCol, DataEntry);
            }

            // The caller receives the workbook, fully built when DataEntry is non-null and
            // otherwise holding only the empty sheet.
            return workbook;
        }

        /// <summary>
        /// Applies the same column-wide formatting to indexes 0 through columns inclusive. The
        /// argument is the last column index, not a count. Passing 11 formats twelve columns, and
        /// passing a negative value formats nothing.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, int columns)
        {
            // The <= comparison makes the upper bound inclusive, which matches passing the last
            // header index.
            for (int i = 0; i <= columns; i++)
            {
                // Sets row 0 to bold. This is repeated on every pass with the same result.
                worksheet.Rows[0].SetIsBold(true);
                // The "@" format code marks the cells as text, so entered values are kept as typed
                // rather than turned into numbers or dates.
                worksheet.Columns[i].SetFormat(new Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat("@"));
                // Wrapping together with the 32-point header height lets long labels such as the
                // associated voucher heading fit inside their column width.
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                // Marks the cells in each formatted column as locked at the column level.
                worksheet.Columns[i].SetIsLocked(true);
            }
        }
        #endregion

    }
}
