/*
 * Builds the Import drop-down for the ledger screen and writes blank Excel import templates.
 * GetImportActions reads security keys to decide which import and template entries the user sees,
 * and wraps them in a single large button. Each download command follows the same path: it asks
 * for a save location, builds a Telerik workbook in memory, exports it to the chosen file and
 * opens the file with the shell. The template with R/R has a Transaction sheet and a Recovery
 * sheet. Each sheet gets a styled header row and per-column validation rules on its data rows.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Constants;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model.DataValidation;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start
{
    public partial class LedgerViewModel : BaseScrollItem<LedgerCustomEntity>
    {
        #region Actions

        /// <summary>
        /// Returns either an empty list or a list holding one drop-down button, so callers never
        /// get a button with no entries.
        /// </summary>
        private IEnumerable<MenuItem> GetImportActions()
        {
            var menuItems = new List<MenuItem>();

            var actionMenus = new List<MenuItem>();

            // Every flag starts hidden, so any permission not queried in the current mode stays
            // false and its entry is never added.
            bool journalImportVisible = false;
            bool bankImportVisible = false;
            bool reversingJournalImportVisible = false;
            bool botLedgerVisible = false;

            // In vessel mode only the journal and reversing journal keys are read, so bank import
            // and bot ledger import remain hidden for vessels.
            if (_isVessel)
            {
                journalImportVisible = VMService.ModuleService
                    .GetSecurityKey("Ledger", "B3FD1D86-6126-44CC-AA0F-D4D553E6033A")
                    .Permission;

                reversingJournalImportVisible = VMService.ModuleService
                  .GetSecurityKey("Ledger", "B3FD1D86-6126-44CC-AA0F-D4D553E6033A")
                  .Permission;
            }
            else
            {
                // Outside vessel mode each of the four import kinds is checked against its own
                // security key.
                journalImportVisible = VMService.ModuleService
                    .GetSecurityKey("Ledger", "9D9B857B-75AF-4D2E-9A7D-68A0B2066444")
                    .Permission;

                bankImportVisible = VMService.ModuleService
                    .GetSecurityKey("Ledger", "726E819D-4967-4100-B246-7DE263C9E21F")
                    .Permission;

                reversingJournalImportVisible = VMService.ModuleService
                    .GetSecurityKey("Ledger", "5F8248B3-BBB3-46E9-9E1C-BB58DC57B1B4")
                    .Permission;

                botLedgerVisible = VMService.ModuleService
                    .GetSecurityKey("Ledger", "B5CA2529-2120-420C-82B1-601427512F8F")
                    .Permission;
            }

            // The template download entries are added only inside this block, so a user with no
            // import permission sees neither an import entry nor a template entry.
            if (journalImportVisible || bankImportVisible || reversingJournalImportVisible || botLedgerVisible)
            {
                // add actions
                if (journalImportVisible)
                {
                    // The entry's enabled state comes from CanImport, and its label comes from the
                    // enum's description.
                    actionMenus.Add(new MenuItem
                    {
                        Command = new RelayCommand(JournalImport, CanImport),
                        Label = EnumsHelper.GetDescription(MainGridMenu.CreateJournalEntry)
                    });
                }

                if (bankImportVisible)
                {
                    // Bank import is gated by CanDownloadImportTemplate rather than CanImport, so
                    // it has the same enabled rules as the plain template download.
                    actionMenus.Add(new MenuItem
                    {
                        Command = new RelayCommand(BankImport, CanDownloadImportTemplate),
                        Label = EnumsHelper.GetDescription(MainGridMenu.CreateBankEntry)
                    });
                }

                if (reversingJournalImportVisible)
                {
                    actionMenus.Add(new MenuItem
                    {
                        Command = new RelayCommand(ReversingJournalImport, CanImport),
                        Label = EnumsHelper.GetDescription(MainGridMenu.CreateReversingEntry)
                    });
                }

                // The bot ledger entry needs both non-vessel mode and its own permission.
                if (!_isVessel)
                {
                    if (botLedgerVisible)
                    {
                        actionMenus.Add(new MenuItem
                        {
                            Command = new RelayCommand(BotLedgerImport, CanImport),
                            Label = EnumsHelper.GetDescription(MainGridMenu.JournalWithRecovery)
                        });
                    }
                }

                // The plain template entry is always added once any import permission holds.
                actionMenus.Add(new MenuItem
                {
                    Command = new RelayCommand(DownloadImportTemplate, CanDownloadImportTemplate),
                    Label = "Download Import Template"
                });

                // The R/R template entry depends only on non-vessel mode, not on botLedgerVisible.
                // A non-vessel user with, say, only bank import permission still gets it.
                if (!_isVessel)
                {
                    actionMenus.Add(new MenuItem
                    {
                        Command = new RelayCommand(DownloadBotLedgerTemplate, CanDownloadBotLedgerTemplate),
                        Label = "Download Import File Template with R/R"
                    });
                }
            }


            // With no entries collected, no Import button is created and the method returns the
            // empty list.
            if (actionMenus.Any())
            {
                menuItems.Add(new MenuItemDropDownButton("Import", "ImportExcelGeometry", actionMenus.ToArray())
                {
                    DisplaySize = DisplaySize.Large
                });
            }

            return menuItems;
        }

        #region Download Import Template

        /// <summary>
        /// Enabled only with a navigation context, with actions allowed, and when the previewed
        /// company is not inactive.
        /// </summary>
        private bool CanDownloadImportTemplate()
        {
            return this.NavigationContext != null && IsActionsAllowed && !this.Entity.AccCompPreview.IsInactive;
        }

        /// <summary>
        /// Asks for a target file, writes a one-sheet template with a header row, then opens the
        /// saved file.
        /// </summary>
        private void DownloadImportTemplate()
        {
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            var sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.FileName = "Import File Template";
            // The first format argument is an empty string, so the label reads " Excel Files". The
            // extension pattern is the provider's first supported extension.
            sfd.Filter = string.Format("{0} Excel Files|*{1}", "", formatProvider.SupportedExtensions.First());

            // Any dialog result other than Cancel proceeds to export.
            if (!(sfd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel))
            {
                try
                {
                    // The stream is disposed once export finishes, so the file is closed before
                    // the shell tries to open it below.
                    using (var stream = sfd.OpenFile())
                    {
                        var workbook = new Workbook();
                        var sheet = workbook.Worksheets.Add();
                        // Undo history is turned off because the workbook is only built and
                        // exported, never edited interactively.
                        workbook.History.IsEnabled = false;

                        AddHeaderRow(workbook, sheet);
                        formatProvider.Export(workbook, stream);
                    }

                }
                catch (Exception ex)
                {
                    // After logging, the early return skips the open step, so a half-written file
                    // is not launched.
                    ServiceLocator.Current.GetInstance<ILoggerService>().Error("An error occurred exporting.", ex.Message, ex, false, "");
                    return;
                }
            }
            else
            {
                // An empty FileName is the signal that stops the open step below when the user
                // cancels.
                sfd.FileName = string.Empty;
            }

            if (sfd != null && !string.IsNullOrEmpty(sfd.FileName))
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                // UseShellExecute lets the operating system open the file with whatever
                // application is associated with its extension.
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.FileName = sfd.FileName;
                process.Start();
            }
        }

        #endregion

        #region Download Bot Ledger Template

        /// <summary>
        /// Unlike the plain template, this needs only a navigation context. Company state and
        /// action permissions are not checked.
        /// </summary>
        private bool CanDownloadBotLedgerTemplate()
        {
            return this.NavigationContext != null;
        }

        /// <summary>
        /// Follows the same save, export and open sequence as DownloadImportTemplate, but builds
        /// two sheets.
        /// </summary>
        private void DownloadBotLedgerTemplate()
        {
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            var sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.FileName = "Import Bot Ledger Template";
            sfd.Filter = string.Format("{0} Excel Files|*{1}", "", formatProvider.SupportedExtensions.First());

            if (!(sfd.ShowDialog() == System.Windows.Forms.DialogResult.Cancel))
            {
                try
                {
                    using (var stream = sfd.OpenFile())
                    {
                        var workbook = new Workbook();
                        workbook.History.IsEnabled = false;

                        // Sheets are added in order, so Transaction is the first worksheet and
                        // Recovery the second.
                        var sheet = workbook.Worksheets.Add();
                        sheet.Name = "Transaction";

                        // Transaction columns come from JournalWithTransactionColumnNameList.
                        AddHeaderRowForTransaction(workbook, sheet);

                        var sheet2 = workbook.Worksheets.Add();
                        sheet2.Name = "Recovery";

                        // Recovery columns come from JournalWithRecoveryColumnNameList.
                        AddHeaderRowForRecovery(workbook, sheet2);

                        formatProvider.Export(workbook, stream);
                    }

                }
                catch (Exception ex)
                {
                    // As in the plain template, a failed export is logged and the open step is
                    // skipped.
                    ServiceLocator.Current.GetInstance<ILoggerService>().Error("An error occurred exporting.", ex.Message, ex, false, "");
                    return;
                }
            }
            else
            {
                sfd.FileName = string.Empty;
            }

            if (sfd != null && !string.IsNullOrEmpty(sfd.FileName))
            {
                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.FileName = sfd.FileName;
                process.Start();
            }
        }

        /// <summary>
        /// Writes the Transaction header into row 0 and adds validation and number formats to data
        /// rows 1 through 10000 of selected columns. Column indexes are zero-based, so column 2 is
        /// the third header.
        /// </summary>
        private void AddHeaderRowForTransaction(Workbook workbook, Worksheet worksheet)
        {
            List<string> headerList = ConstantValues.JournalWithTransactionColumnNameList;

            // Header row height is 32 points, passed through PointToPixelConverter before it is
            // applied.
            worksheet.Rows[0].SetHeight(new RowHeight(PointToPixelConverter(32), true));

            // Styles belong to the workbook, not the sheet. The Recovery sheet registers
            // GridHeaderRowStyle2, so the two sheets of one workbook do not share a style name.
            CellStyle headerRowStyle = workbook.Styles.Add("GridHeaderRowStyle1", CellStyleCategory.Custom, true);
            headerRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerRowStyle);

            // Column formatting is applied to as many columns as there are headers.
            SetFormatForColumn(worksheet, headerList.Count());

            // Header i goes to row 0, column i, and takes the header style by name.
            for (int i = 0; i < headerList.Count; i++)
            {
                worksheet.Cells[0, i].SetValue(headerList[i]);
                worksheet.Cells[0, i].SetStyleName("GridHeaderRowStyle1");
            }

            //Date
            var startCellIndexDate = new CellIndex(1, 2);
            // The rule context is anchored at row 1 of column 2, the first cell below the header.
            var numberDataValidationRuleContextDate = new NumberDataValidationRuleContext(worksheet, startCellIndexDate);
            numberDataValidationRuleContextDate.InputMessageTitle = "Transaction Date";
            numberDataValidationRuleContextDate.InputMessageContent = "Enter value in date format.";
            // The Stop style makes the spreadsheet reject an invalid entry instead of only
            // warning.
            numberDataValidationRuleContextDate.ErrorStyle = ErrorStyle.Stop;
            numberDataValidationRuleContextDate.ErrorAlertTitle = "Invalid input";
            numberDataValidationRuleContextDate.ErrorAlertContent = "Enter valid value in date format.";
            var dateDataValidationRule = new DateDataValidationRule(numberDataValidationRuleContextDate);
            // The rule covers rows 1 to 10000, so row 10001 and below accept any value.
            worksheet.Cells[1, 2, 10000, 2].SetDataValidationRule(dateDataValidationRule);
            // Valid dates in this column show as a two-digit day, an abbreviated month name and a
            // four-digit year.
            worksheet.Cells[1, 2, 10000, 2].SetFormat(new CellValueFormat("dd MMM yyyy"));

            //Documents.DocumentOriginalAmount
            var startCellIndexOrigAmount = new CellIndex(1, 5);
            // The amount column (index 5) accepts decimals compared against the bound in Argument1
            // using the LessThan operator.
            var numberDataValidationRuleContextOrigAmount = new NumberDataValidationRuleContext(worksheet, startCellIndexOrigAmount);
            numberDataValidationRuleContextOrigAmount.InputMessageTitle = "Orignal Amount";
            numberDataValidationRuleContextOrigAmount.InputMessageContent = "Enter value in decimal format and less than or equal to 9999999999.00.";
            numberDataValidationRuleContextOrigAmount.ErrorStyle = ErrorStyle.Stop;
            numberDataValidationRuleContextOrigAmount.ErrorAlertTitle = "Invalid input";
            numberDataValidationRuleContextOrigAmount.ErrorAlertContent = "Enter valid value.Enter value in decimal format and value cannot be greater than 9999999999.00.";
            numberDataValidationRuleContextOrigAmount.ComparisonOperator = ComparisonOperator.LessThan;
            numberDataValidationRuleContextOrigAmount.Argument1 = "9999999999.00";
            var decimalDataValidationRuleOrigAmount = new DecimalDataValidationRule(numberDataValidationRuleContextOrigAmount);
            worksheet.Cells[1, 5, 10000, 5].SetDataValidationRule(decimalDataValidationRuleOrigAmount);
            // The format "0.00" shows two decimals, so an entry of 12.5 displays as 12.50.
            worksheet.Cells[1, 5, 10000, 5].SetFormat(new CellValueFormat("0.00"));

            //Documents.DocumentCurrencyCode
            var startCellIndexCurr = new CellIndex(1, 6);
            // Text length is checked with a number context, because the rule compares the length
            // as a number.
            var numberDataValidationRuleContextCurr = new NumberDataValidationRuleContext(worksheet, startCellIndexCurr);
            numberDataValidationRuleContextCurr.InputMessageTitle = "Currency";
            numberDataValidationRuleContextCurr.InputMessageContent = "Enter Currency of length 3 char";
            numberDataValidationRuleContextCurr.ErrorStyle = ErrorStyle.Stop;
            numberDataValidationRuleContextCurr.ErrorAlertTitle = "Invalid input";
            numberDataValidationRuleContextCurr.ErrorAlertContent = "Enter Currency of length 3 char.";
            numberDataValidationRuleContextCurr.ComparisonOperator = ComparisonOperator.EqualsTo;
            // With EqualsTo and argument 3, only entries of exactly three characters pass. For
            // example, "USD" is accepted and "US" is rejected. This column gets no display format.
            numberDataValidationRuleContextCurr.Argument1 = "3";
            var textLengthDataValidationRuleCurr = new TextLengthDataValidationRule(numberDataValidationRuleContextCurr);
            worksheet.Cells[1, 6, 10000, 6].SetDataValidationRule(textLengthDataValidationRuleCurr);

            //Documents.DocumentUniqueNo
            var startCellIndexDocUniqueNo = new CellIndex(1, 1);
            // The record number column (index 1) uses a decimal rule with a LessThan bound of
            // 9999999999.
            var numberDataValidationRuleContextDocUniqueNo = new NumberDataValidationRuleContext(worksheet, startCellIndexDocUniqueNo);
            numberDataValidationRuleContextDocUniqueNo.InputMessageTitle = "Rec No.";
            numberDataValidationRuleContextDocUniqueNo.InputMessageContent = "Enter a whole number less than or equal to 9999999999.";
            numberDataValidationRuleContextDocUniqueNo.ErrorStyle = ErrorStyle.Stop;
            numberDataValidationRuleContextDocUniqueNo.ErrorAlertTitle = "Invalid input";
            numberDataValidationRuleContextDocUniqueNo.ErrorAlertContent = "Enter a valid whole number. Value cannot be greater than 9999999999.";
            numberDataValidationRuleContextDocUniqueNo.ComparisonOperator = ComparisonOperator.LessThan;
            numberDataValidationRuleContextDocUniqueNo.Argument1 = "9999999999";
            var decimalDataValidationRuleDocUniqueNo = new DecimalDataValidationRule(numberDataValidationRuleContextDocUniqueNo);
            worksheet.Cells[1, 1, 10000, 1].SetDataValidationRule(decimalDataValidationRuleDocUniqueNo);
            // The format "0" displays the value with no decimal places.
            worksheet.Cells[1, 1, 10000, 1].SetFormat(new CellValueFormat("0"));
        }

        /// <summary>
        /// Builds the Recovery sheet the same way as the Transaction sheet, with its own header
        /// list and style name. It adds an amount rule on column 5 and a whole-number rule on
        /// column 1.
        /// </summary>
        private void AddHeaderRowForRecovery(Workbook workbook, Worksheet worksheet)
        {
            List<string> headerList = ConstantValues.JournalWithRecoveryColumnNameList;

            worksheet.Rows[0].SetHeight(new RowHeight(PointToPixelConverter(32), true));

            CellStyle headerRowStyle = workbook.Styles.Add("GridHeaderRowStyle2", CellStyleCategory.Custom, true);
            headerRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerRowStyle);

            // The column count comes from the recovery header list, which can differ from the
            // transaction list.
            SetFormatForColumn(worksheet, headerList.Count());

            for (int i = 0; i < headerList.Count; i++)
            {
                worksheet.Cells[0, i].SetValue(headerList[i]);
                worksheet.Cells[0, i].SetStyleName("GridHeaderRowStyle2");
            }

            //Documents.LateCollection
            var startCellIndexCollection = new CellIndex(1, 5);
            // The amount rule and its "0.00" format match the transaction amount column, so both
            // sheets enter amounts the same way.
            var numberDataValidationRuleContextCollection = new NumberDataValidationRuleContext(worksheet, startCellIndexCollection);
            numberDataValidationRuleContextCollection.InputMessageTitle = "Amount";
            numberDataValidationRuleContextCollection.InputMessageContent = "Enter value in decimal format and less than or equal to 9999999999.00.";
            numberDataValidationRuleContextCollection.ErrorStyle = ErrorStyle.Stop;
            numberDataValidationRuleContextCollection.ErrorAlertTitle = "Invalid input";
            numberDataValidationRuleContextCollection.ErrorAlertContent = "Enter valid value.Enter value in decimal format and value cannot be greater than 9999999999.00.";
            numberDataValidationRuleContextCollection.ComparisonOperator = ComparisonOperator.LessThan;
            numberDataValidationRuleContextCollection.Argument1 = "9999999999.00";
            var decimalDataValidationRuleLateCollection = new DecimalDataValidationRule(numberDataValidationRuleContextCollection);
            worksheet.Cells[1, 5, 10000, 5].SetDataValidationRule(decimalDataValidationRuleLateCollection);
            worksheet.Cells[1, 5, 10000, 5].SetFormat(new CellValueFormat("0.00"));

            //Documents.PdaIdentifier
            var startCellIndexPdaIdentifier = new CellIndex(1, 2);
            // The context is anchored at row 1, column 2, while the rule and format below are set
            // on rows 1 to 10000 of column 1.
            var numberDataValidationRuleContextPdaIdentifier = new NumberDataValidationRuleContext(worksheet, startCellIndexPdaIdentifier);
            numberDataValidationRuleContextPdaIdentifier.InputMessageTitle = "Rec No.";
            numberDataValidationRuleContextPdaIdentifier.InputMessageContent = "Enter a whole number less than or equal to 9999999999.";
            numberDataValidationRuleContextPdaIdentifier.ErrorStyle = ErrorStyle.Stop;
            numberDataValidationRuleContextPdaIdentifier.ErrorAlertTitle = "Invalid input";
            numberDataValidationRuleContextPdaIdentifier.ErrorAlertContent = "Enter a valid whole number. Value cannot be greater than 9999999999.";
            numberDataValidationRuleContextPdaIdentifier.ComparisonOperator = ComparisonOperator.LessThan;
            numberDataValidationRuleContextPdaIdentifier.Argument1 = "9999999999";
            var decimalDataValidationRulePdaIdentifier = new DecimalDataValidationRule(numberDataValidationRuleContextPdaIdentifier);
            worksheet.Cells[1, 1, 10000, 1].SetDataValidationRule(decimalDataValidationRulePdaIdentifier);
            worksheet.Cells[1, 1, 10000, 1].SetFormat(new CellValueFormat("0"));

        }

        #endregion

        #endregion

    }
}
