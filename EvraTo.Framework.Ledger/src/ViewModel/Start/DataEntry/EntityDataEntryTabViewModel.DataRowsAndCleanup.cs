/*
 * Writes a voucher's lines into a Telerik spreadsheet worksheet, and tears down the data-entry
 * tab's view-model state when the tab is closed. AddDataRows first fills a merged two-row title
 * block with the company, voucher number, voucher type and status. It then writes one row per line
 * item, with fixed columns followed by debit and then credit auxiliary columns, which appear only
 * when the matching _isDr/_isCr flags are on. The flags, _isExport, _newVoucherNo, Parameter and
 * _voucher are fields of the partial class, so they must hold their values before AddDataRows
 * runs. Cleanup detaches the message and notification handlers, releases child view models and
 * commands, and ends with the base cleanup.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry {
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using CommonServiceLocator;
    using SD.LLBLGen.Pro.ORMSupportClasses;
    using System;
    using System.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Documents.Spreadsheet.Model;
    using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Command;
    using EvraTo.Framework.Common.Helpers;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.DocumentAPI;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Resources.Contracts;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Ledger.Model;
    using EvraTo.Framework.Ledger.ViewModel.Data;
    using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
    using EvraTo.Framework.Resource;
    using EvraTo.Framework.Resource.Helpers;

    public partial class EntityDataEntryTabViewModel:TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// Item k (0-based) goes to worksheet row startRowIndex + k + 2, below the two title rows.
        /// With startRowIndex 0, the first item lands on row 2 and the third on row 4. noOfColumns
        /// only sets the width of the merged title; the data columns come from the fixed list plus
        /// the enabled auxiliary flags. A null items collection leaves only the title.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, int noOfColumns, EntityGeneralLedgerAddEditCollectionViewModel items) {
            // Registers a custom style named GridDataRowStyle in the workbook and has
            // SpreadsheetHelper set its formatting.
            CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);
            // Merges rows 0 and 1 across all noOfColumns columns into one title cell; the
            // formatting and value below target its top-left cell (0,0), which holds the merged
            // content.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, noOfColumns - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            // The company display falls back to an empty string when no Parameter is set, so the
            // title still formats.
            string pare = string.Empty;
            if (Parameter != null) {
                pare = Parameter.CoyAndCoyNameDisplay;
            }
            // The title reads company, a line break, then voucher number, type and status. The
            // ternary binds as _isExport ? _newVoucherNo : (Parameter != null ?
            // Parameter.VoucherNumber : ""), so an export shows the new number instead of
            // Parameter's. A missing Parameter or _voucher leaves its slot empty.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(string.Format("{0} \n {1} - {2}    Status - {3} ", pare, this._isExport ? this._newVoucherNo : this.Parameter != null ? this.Parameter.VoucherNumber : "", this.Parameter != null ? this.Parameter.VoucherType : "", (this._voucher != null) ? this._voucher.Status.GetDescription() : ""));
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            // PatternType.None draws no pattern, so the title cell keeps a plain background.
            IFill dataRowFill = new PatternFill(PatternType.None, System.Windows.Media.Colors.White, System.Windows.Media.Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(dataRowFill);

            if (items != null) {
                // i runs from 2 to items.Count + 1, so it doubles as the offset below the two
                // title rows; items[i - 2] maps it back to the 0-based item.
                for (int i = 2; i < items.Count + 2; i++) {

                    int j = 0;
                    // The first data row keeps its default height, and each later row gets 20
                    // points converted to pixels (20 / 0.75 ≈ 26.67).
                    if (i != 2) {
                        worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20), true)); // Set Row Height
                    }

                    var dataRow = items[i - 2];

                    int rowindex = startRowIndex + i;
                    // Items without an Entity are skipped, but rowindex still advances, so they
                    // leave a blank row instead of closing the gap.
                    if (dataRow.Entity != null) {
                        // j starts at column 0 and each later write pre-increments it, so columns
                        // fill in a fixed order; the else branches write empty strings so a
                        // missing value does not shift the later columns left.
                        worksheet.Cells[rowindex, j].SetValue(dataRow.LineNumber != null ? dataRow.LineNumber : string.Empty);
                        if (dataRow.TransactionDate.HasValue) {
                            // Quoting the slashes makes them literal, so the date is always
                            // day/month/four-digit year, whatever the current culture's date
                            // separator.
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.TransactionDate.Value.Date.ToString("dd'/'MM'/'yyyy"));

                        }
                        else {
                            worksheet.Cells[rowindex, ++j].SetValue(string.Empty);
                        }

                        worksheet.Cells[rowindex, ++j].SetValue(dataRow.DebitAccountId != null ? dataRow.DebitAccountId : string.Empty);
                        worksheet.Cells[rowindex, ++j].SetValue(dataRow.DebitAuxiliaryCount);
                        worksheet.Cells[rowindex, ++j].SetValue(dataRow.CreditAccountId != null ? dataRow.CreditAccountId : string.Empty);
                        worksheet.Cells[rowindex, ++j].SetValue(dataRow.CreditAuxiliaryCount);
                        if (dataRow.Amount.HasValue) {
                            double Amount = 0;
                           
                                Amount = Math.Round(Convert.ToDouble(dataRow.Amount.Value.ToString()), 2);

                               
                            

                            // The format shows thousands separators and two decimals, e.g. 1234.5
                            // displays as 1,234.50, while the cell keeps the numeric value.
                            worksheet.Cells[rowindex, ++j].SetFormat(new CellValueFormat("#,##0.00"));
                            worksheet.Cells[rowindex, j].SetValue(Amount);
                        }
                        else {
                            worksheet.Cells[rowindex, ++j].SetValue(string.Empty);
                        }

                        worksheet.Cells[rowindex, ++j].SetValue(dataRow.CurrencyId != null ? dataRow.CurrencyId : string.Empty);
                       

                        // The base-currency amount uses the same rounding and format as Amount, in
                        // the column after CurrencyId.
                        if (dataRow.AmountBase.HasValue)
                        {
                            double AmountBase = 0;


                            AmountBase = Math.Round(Convert.ToDouble(dataRow.AmountBase.Value.ToString()), 2);


                            worksheet.Cells[rowindex, ++j].SetFormat(new CellValueFormat("#,##0.00"));
                            worksheet.Cells[rowindex, j].SetValue(AmountBase);
                        }
                        else
                        {
                            worksheet.Cells[rowindex, ++j].SetValue(string.Empty);
                        }
                        worksheet.Cells[rowindex, ++j].SetValue(dataRow.Reference != null ? dataRow.Reference : string.Empty);
                        worksheet.Cells[rowindex, ++j].SetValue(dataRow.Remarks != null ? dataRow.Remarks : string.Empty);
                        worksheet.Cells[rowindex, ++j].SetValue(dataRow.AssociateLinkVoucher != null ? dataRow.AssociateLinkVoucher : string.Empty);

                        // Debit auxiliary columns follow the twelve fixed columns (0 to 11), one
                        // per enabled flag in this order; with only vessel and project on, they
                        // land in columns 12 and 13. These reads need DebitAccount, its Auxiliary
                        // and that Auxiliary's Entity to be set whenever a flag is on.
                        if (_isDrVesselAux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.DebitAccount.Auxiliary.Entity.EntityVesselId != null ? dataRow.DebitAccount.Auxiliary.Entity.EntityVesselId.ToString() : string.Empty);
                        }

                        if (_isDrDepartmentAux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.DebitAccount.Auxiliary.Entity.DepartmentId != null ? dataRow.DebitAccount.Auxiliary.Entity.DepartmentId.ToString() : string.Empty);
                        }

                        if (_isDrHFMC1Aux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.DebitAccount.Auxiliary.Entity.Hfmc1ShortCode != null ? dataRow.DebitAccount.Auxiliary.Entity.Hfmc1ShortCode.ToString() : string.Empty);
                        }

                        if (_isDrEmployeeAux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.DebitAccount.Auxiliary.Entity.EmployeeId != null ? dataRow.DebitAccount.Auxiliary.Entity.EmployeeId.ToString() : string.Empty);
                        }

                        if (_isDrProjectAux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.DebitAccount.Auxiliary.Entity.ProjectId != null ? dataRow.DebitAccount.Auxiliary.Entity.ProjectId.ToString() : string.Empty);
                        }

                        if (_isDrGroupAux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.DebitAccount.Auxiliary.Entity.GroupId != null ? dataRow.DebitAccount.Auxiliary.Entity.GroupId.ToString() : string.Empty);
                        }

                        if (_isDrExpenseAux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.DebitAccount.Auxiliary.Entity.ExpenseId != null ? dataRow.DebitAccount.Auxiliary.Entity.ExpenseId.ToString() : string.Empty);
                        }

                        if (_isDrAuxiliary7) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.DebitAccount.Auxiliary.Entity.Aux7Id != null ? dataRow.DebitAccount.Auxiliary.Entity.Aux7Id.ToString() : string.Empty);
                        }

                        if (_isDrAuxiliary8) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.DebitAccount.Auxiliary.Entity.Aux8Id != null ? dataRow.DebitAccount.Auxiliary.Entity.Aux8Id.ToString() : string.Empty);
                        }

                        if (_isDrAuxiliary9) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.DebitAccount.Auxiliary.Entity.Aux9Id != null ? dataRow.DebitAccount.Auxiliary.Entity.Aux9Id.ToString() : string.Empty);
                        }

                        if (_isDrHFMC3Aux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.DebitAccount.Auxiliary.Entity.Hfmc3ShortCode != null ? dataRow.DebitAccount.Auxiliary.Entity.Hfmc3ShortCode.ToString() : string.Empty);
                        }


                        // Credit auxiliary columns come after every enabled debit one, in the same
                        // order, so their positions depend on how many debit flags are on; two
                        // debit flags put the first credit auxiliary in column 14.
                        if (_isCrVesselAux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.CreditAccount.Auxiliary.Entity.EntityVesselId != null ? dataRow.CreditAccount.Auxiliary.Entity.EntityVesselId.ToString() : string.Empty);
                        }

                        if (_isCrDepartmentAux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.CreditAccount.Auxiliary.Entity.DepartmentId != null ? dataRow.CreditAccount.Auxiliary.Entity.DepartmentId.ToString() : string.Empty);
                        }

                        if (_isCrHFMC1Aux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.CreditAccount.Auxiliary.Entity.Hfmc1ShortCode != null ? dataRow.CreditAccount.Auxiliary.Entity.Hfmc1ShortCode.ToString() : string.Empty);
                        }

                        if (_isCrEmployeeAux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.CreditAccount.Auxiliary.Entity.EmployeeId != null ? dataRow.CreditAccount.Auxiliary.Entity.EmployeeId.ToString() : string.Empty);
                        }

                        if (_isCrProjectAux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.CreditAccount.Auxiliary.Entity.ProjectId != null ? dataRow.CreditAccount.Auxiliary.Entity.ProjectId.ToString() : string.Empty);
                        }

                        if (_isCrGroupAux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.CreditAccount.Auxiliary.Entity.GroupId != null ? dataRow.CreditAccount.Auxiliary.Entity.GroupId.ToString() : string.Empty);
                        }

                        if (_isCrExpenseAux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.CreditAccount.Auxiliary.Entity.ExpenseId != null ? dataRow.CreditAccount.Auxiliary.Entity.ExpenseId.ToString() : string.Empty);
                        }

                        if (_isCrAuxiliary7) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.CreditAccount.Auxiliary.Entity.Aux7Id != null ? dataRow.CreditAccount.Auxiliary.Entity.Aux7Id.ToString() : string.Empty);
                        }

                        if (_isCrAuxiliary8) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.CreditAccount.Auxiliary.Entity.Aux8Id != null ? dataRow.CreditAccount.Auxiliary.Entity.Aux8Id.ToString() : string.Empty);
                        }

                        if (_isCrAuxiliary9) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.CreditAccount.Auxiliary.Entity.Aux9Id != null ? dataRow.CreditAccount.Auxiliary.Entity.Aux9Id.ToString() : string.Empty);
                        }

                        if (_isCrHFMC3Aux) {
                            worksheet.Cells[rowindex, ++j].SetValue(dataRow.CreditAccount.Auxiliary.Entity.Hfmc3ShortCode != null ? dataRow.CreditAccount.Auxiliary.Entity.Hfmc3ShortCode.ToString() : string.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A point is 1/72 inch and a pixel at 96 DPI is 1/96 inch, so pixels = points × 96 / 72 =
        /// points / 0.75; 20 points gives about 26.67 pixels.
        /// </summary>
        private static double PointToPixelConverter(double point) {
            return point / 0.75;
        }


        /// <summary>
        /// Releases the tab's state: detaches the messenger and notification handlers, runs each
        /// child view model's own Cleanup before dropping it, nulls the commands and flags, and
        /// calls the base cleanup last.
        /// </summary>
        public override void Cleanup() {

            // The token and handler must match those of the registration for it to be removed.
            // Doing this first means no busy-status message reaches
            // VoucherDocumentBusyStatusChanged while the fields below are being released.
            Messenger.Default.Unregister<LedgerCloudDocumentWrapper>(this, "LineLevelDocumentBusyIndicator",
                VoucherDocumentBusyStatusChanged);
            // Children are cleaned before their fields are nulled, so each can release its own
            // subscriptions; the null checks let these steps pass when a child was never created
            // or Cleanup runs again.
            if (_dataEntry != null) {
                _dataEntry.Cleanup();
                _dataEntry = null;
            }

            if (_voucher != null) {
                _voucher.Cleanup();
                _voucher = null;
            }
            if (_gLTransactionLines != null) {
                _gLTransactionLines.Cleanup();
                _gLTransactionLines = null;
            }
            if (_newVoucherDocList != null) {
                _newVoucherDocList.Cleanup();
                _newVoucherDocList = null;
            }
            // These fields are only dropped, not cleaned, which releases this tab's references to
            // them.
            if (_acccompanyEntity != null) {
                _acccompanyEntity = null;
            }
            if (_navigateTransactionCommand != null) {
                _navigateTransactionCommand = null;
            }
            if (_isSummaryVisible != null) {
                _isSummaryVisible = null;
            }
            if (_commandStatusChanges != null) {
                _commandStatusChanges = null;
            }
            if (_isBusyStatusChanged != null) {
                _isBusyStatusChanged = null;
            }
            if (_refreshAfterSave != null) {
                _refreshAfterSave = null;
            }
            _saveAsDraftCommand = null;
            _saveCommand = null;
            _cancelCommand = null;
            _getDebitAuxiliariesCommand = null;
            _getCreditAuxiliariesCommand = null;
            _addVoucherDocumentCommand = null;
            // Detaching AfterVoucherSaved stops the notification service, resolved from the
            // service locator, from calling into this closed tab and from keeping it reachable
            // through the event.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= AfterVoucherSaved;
            if (_cloudEntityExtensionDetails != null) {
                // Clearing before nulling also empties the collection for any other holder of the
                // same instance.
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
            // The base cleanup runs after this class has released its own state.
            base.Cleanup();
        }
    }
}
