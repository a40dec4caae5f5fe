/*
 * Builds the dynamic amount columns of the extra crew payroll grid, turns a crew row's transaction
 * details into the value of each column's cell, and decides whether single-crew input may be
 * edited. GenerateColumnsForExtraCrew fetches the column headers for the selected pay period into
 * _columns, then adds the columns for Earnings, Deductions and Expenses in that order, each group
 * followed by a read-only total column. GetExtraCrewAmount reads the same _columns, so it can only
 * total a group after the columns have been generated. The total HeaderId strings must match
 * exactly between the two methods.
 */
#region <<using directives>>

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.Resource;

#endregion <<using directives>>

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Methods
        /// <summary>
        /// Replaces the column collection and _columns on each call, so the grid gets a new set of
        /// columns whenever the pay period changes.
        /// </summary>
        private async Task GenerateColumnsForExtraCrew()
        {
            DynamicColumnListForExtraCrew = new SpecialisedObservableCollection<DeductionGenericColumn>();
            var Token = GetCurrentCancellationToken();
            // Starts as an empty list, so a cancelled fetch leaves no headers and no columns are
            // added, rather than keeping the headers of the previous period.
            _columns = new List<PayrollColumnHeader>();
            AddIsBusy();
            try
            {
                // Only cancellation is caught here; any other exception escapes the method after
                // the finally block has run.
                _columns = await VMService.DataService.GrossPayrollServiceCoreAPI.GetExtraCrewColumnHeaders(PayPeriodListSelectedItem.PayId, Token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs even on cancellation or failure, which keeps each AddIsBusy matched by one
                // RemoveIsBusy.
                RemoveIsBusy();
            }

            if (DynamicColumnListForExtraCrew != null && DynamicColumnListForExtraCrew.Any())
            {
                DynamicColumnListForExtraCrew.Clear();
            }

            // Group names are compared exactly and are case-sensitive. Columns keep the order the
            // service returns them in within each group. For example, headers Bonus (Earnings) and
            // Tax (Deductions) produce BONUS, TOTAL, TAX, TOTAL.
            if (_columns != null && _columns.Any(x => x.GroupName == "Earnings"))
            {
                foreach (PayrollColumnHeader column in _columns.Where(x => x.GroupName == "Earnings"))
                {
                    // Every earnings column uses the fixed group caption "ADDITIONAL EARNINGS
                    // (currency)" instead of the header's group name. All columns in this group
                    // share one caption, so the grid groups them together.
                    DynamicColumnListForExtraCrew.Add(new DeductionGenericColumn(NavigationContext)
                    {
                        HeaderId = column.HeaderId,
                        HeaderGroupName = "ADDITIONAL EARNINGS".ToUpper() + " (" + _vesselCurrency + ")",
                        HeaderGroupText = "ADDITIONAL EARNINGS".ToUpper() + " (" + _vesselCurrency + ")",
                        Header = column.HeaderName.ToUpper(),
                        ContentTemplate = "AmountCellTemplate",
                        HeaderStyle = "DynamicColumnHeaderStyle",
                        FooterStyle = "GridViewDataColumnFooterStyle",
                        CellStyle = "GridViewCellZeroPaddingStylePayRoll",
                        MaxWidth = 100,
                        MinWidth = 90,
                    }); ;
                }

                // "Total Earnings" is the id that GetExtraCrewAmount checks for to sum the
                // earnings cells. With a vessel currency of USD, this column sits under
                // "ADDITIONAL EARNINGS (USD)".
                DynamicColumnListForExtraCrew.Add(new DeductionGenericColumn(NavigationContext)
                {
                    HeaderId = "Total Earnings",
                    HeaderGroupName = "ADDITIONAL EARNINGS".ToUpper() + " (" + _vesselCurrency + ")",
                    HeaderGroupText = "ADDITIONAL EARNINGS".ToUpper() + " (" + _vesselCurrency + ")",
                    Header = "Total".ToUpper(),
                    ContentTemplate = "AmountCellTemplate",
                    GroupHeaderStyle = "AmountGroupHeaderStyle",
                    HeaderStyle = "DynamicColumnHeaderStyle",
                    FooterStyle = "GridViewDataColumnFooterStyle",
                    CellStyle = "GridViewCellReadOnlyCustomStyle",
                    MaxWidth = 100,
                    MinWidth = 90,
                });
            }
            if (_columns != null && _columns.Any(x => x.GroupName == "Deductions"))
            {
                foreach (PayrollColumnHeader column in _columns.Where(x => x.GroupName == "Deductions"))
                {
                    // The caption comes from the group name, which the filter above fixes to
                    // "Deductions", so it becomes "DEDUCTIONS (USD)". That matches the caption of
                    // the total column, so both fall under the same grid group.
                    DynamicColumnListForExtraCrew.Add(new DeductionGenericColumn(NavigationContext)
                    {
                        HeaderId = column.HeaderId,
                        HeaderGroupName = !string.IsNullOrWhiteSpace(column.GroupName) ? column.GroupName.ToUpper() + " (" + _vesselCurrency + ")" : null,
                        HeaderGroupText = !string.IsNullOrWhiteSpace(column.GroupName) ? column.GroupName.ToUpper() + " (" + _vesselCurrency + ")" : null,
                        Header = column.HeaderName.ToUpper(),
                        ContentTemplate = "AmountCellTemplate",
                        GroupHeaderStyle = "AmountGroupHeaderStyle",
                        HeaderStyle = "DynamicColumnHeaderStyle",
                        FooterStyle = "GridViewDataColumnFooterStyle",
                        CellStyle = "GridViewCellZeroPaddingStylePayRoll",
                        MaxWidth = 100,
                        MinWidth = 90,
                    });
                }

                // Spelled "Total Deduction" in the singular. It must stay identical to the id
                // checked in GetExtraCrewAmount, or the total cell will be empty.
                DynamicColumnListForExtraCrew.Add(new DeductionGenericColumn(NavigationContext)
                {
                    HeaderId = "Total Deduction",
                    HeaderGroupName = "Deductions".ToUpper() + " (" + _vesselCurrency + ")",
                    HeaderGroupText = "Deductions".ToUpper() + " (" + _vesselCurrency + ")",
                    Header = "Total".ToUpper(),
                    ContentTemplate = "AmountCellTemplate",
                    GroupHeaderStyle = "AmountGroupHeaderStyle",
                    HeaderStyle = "DynamicColumnHeaderStyle",
                    FooterStyle = "GridViewDataColumnFooterStyle",
                    CellStyle = "GridViewCellReadOnlyCustomStyle",
                    MaxWidth = 100,
                    MinWidth = 90,
                });
            }

            if (_columns != null && _columns.Any(x => x.GroupName == "Expenses"))
            {
                foreach (PayrollColumnHeader column in _columns.Where(x => x.GroupName == "Expenses"))
                {
                    // Built like the deduction columns. The caption becomes "EXPENSES (currency)",
                    // which matches the expenses total column that follows.
                    DynamicColumnListForExtraCrew.Add(new DeductionGenericColumn(NavigationContext)
                    {
                        HeaderId = column.HeaderId,
                        HeaderGroupName = !string.IsNullOrWhiteSpace(column.GroupName) ? column.GroupName.ToUpper() + " (" + _vesselCurrency + ")" : null,
                        HeaderGroupText = !string.IsNullOrWhiteSpace(column.GroupName) ? column.GroupName.ToUpper() + " (" + _vesselCurrency + ")" : null,
                        Header = column.HeaderName.ToUpper(),
                        ContentTemplate = "AmountCellTemplate",
                        GroupHeaderStyle = "AmountGroupHeaderStyle",
                        HeaderStyle = "DynamicColumnHeaderStyle",
                        FooterStyle = "GridViewDataColumnFooterStyle",
                        CellStyle = "GridViewCellZeroPaddingStylePayRoll",
                        MaxWidth = 100,
                        MinWidth = 90,
                    });
                }

                // "Total Expenses" must match the id checked in GetExtraCrewAmount.
                DynamicColumnListForExtraCrew.Add(new DeductionGenericColumn(NavigationContext)
                {
                    HeaderId = "Total Expenses",
                    HeaderGroupName = "Expenses".ToUpper() + " (" + _vesselCurrency + ")",
                    HeaderGroupText = "Expenses".ToUpper() + " (" + _vesselCurrency + ")",
                    Header = "Total".ToUpper(),
                    ContentTemplate = "AmountCellTemplate",
                    GroupHeaderStyle = "AmountGroupHeaderStyle",
                    HeaderStyle = "DynamicColumnHeaderStyle",
                    FooterStyle = "GridViewDataColumnFooterStyle",
                    CellStyle = "GridViewCellReadOnlyCustomStyle",
                    MaxWidth = 100,
                    MinWidth = 90,
                });
            }
        }

        /// <summary>
        /// Returns the amount shown in one cell. Total ids sum a whole group, any other id sums
        /// that header's own details, and null leaves the cell empty.
        /// </summary>
        private decimal? GetExtraCrewAmount(DeductionGenericColumn header, ExtraCrewTransactionSummaryResponseViewModelWrapper item)
        {
            // If the column or row is missing, or the headers have not been loaded, the result is
            // null instead of an exception.
            if (header != null && !string.IsNullOrWhiteSpace(header.HeaderId) && item != null && item.Entity != null && item.Entity.CrewTransactionDetails != null && _columns != null)
            {
                if (header.HeaderId == "Total Earnings")
                {
                    // Sums the detail amounts whose HeaderId belongs to an Earnings header,
                    // counting a null amount as 0. For example, details Bonus 100, Overtime null
                    // and Tax 20, with Bonus and Overtime as earnings, give 100. The inequality
                    // leaves out any header whose id equals the total id itself.
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Earnings" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount.GetValueOrDefault());
                }
                else if (header.HeaderId == "Total Expenses")
                {
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Expenses" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount.GetValueOrDefault());
                }
                else if (header.HeaderId == "Total Deduction")
                {
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Deductions" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount.GetValueOrDefault());
                }
                else if (header.HeaderId == "Total Balance")
                {
                    // Adds the three group sums with plain addition, so each amount takes its
                    // stored sign. For example, earnings 100, expenses 30 and deductions -20 give
                    // 110.
                    return item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Earnings" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount.GetValueOrDefault())
                        + item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Expenses" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount.GetValueOrDefault())
                        + item.Entity.CrewTransactionDetails.Where(x => _columns.Where(y => y.GroupName == "Deductions" && y.HeaderId != header.HeaderId).Any(y => y.HeaderId == x.HeaderId)).Sum(z => z.Amount.GetValueOrDefault());
                }
                else if (item.Entity.CrewTransactionDetails.Any(y => y.HeaderId == header.HeaderId))
                {
                    // Several details with the same HeaderId are added together. Null amounts are
                    // skipped, so if every match is null the result is 0.
                    return item.Entity.CrewTransactionDetails.Where(y => y.HeaderId == header.HeaderId).Sum(z => z.Amount);
                }
            }
            return null;
        }

        /// <summary>
        /// Switches between the extra crew grid and the regular crew grid, then refreshes command
        /// availability, because CanEditSingleCrewInputCommand depends on which grid is showing.
        /// </summary>
        private void ShowExtraCrewOpenPayrollGrid(bool isExtraSelected)
        {
            if (isExtraSelected)
            {
                IsExtraCrewGridVisible = true;
                // Copies the extra crew list's item count onto EarningDeductionList, so the count
                // it shows follows the grid that is now visible.
                EarningDeductionList.ListItemCount = ExtraCrewTransactionSummaryResponseList.ItemsCount;
            }
            else
            {
                IsExtraCrewGridVisible = false;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Editing is allowed only when a row is selected in the visible grid, the payroll status
        /// is known and is not Generated, Approved, Rejected or AwaitingExchangeRate, and that
        /// crew's own status is one of the editable ones. A null payroll status always gives false.
        /// </summary>
        private bool CanEditSingleCrewInputCommand()
        {
            if (IsExtraCrewGridVisible)
            {
                if (CheckExtraCrewSelected() && _status.HasValue
                    && _status.Value != PayrollStatus.Generated
                    && _status.Value != PayrollStatus.Approved
                    && _status.Value != PayrollStatus.Rejected
                    && _status.Value != PayrollStatus.AwaitingExchangeRate)
                {
                    // Takes the status of the selected extra crew row rather than of the payroll,
                    // so one crew member can be locked while others stay editable.
                    var crewStatus = GetSelectedExtraCrewStatus();
                    return CheckCrewStatusForEditStaticInput(crewStatus);
                }
            }
            else
            {
                if (CheckCrewSelected() && _status.HasValue
                    && _status.Value != PayrollStatus.Generated
                    && _status.Value != PayrollStatus.Approved
                    && _status.Value != PayrollStatus.Rejected
                    && _status.Value != PayrollStatus.AwaitingExchangeRate)
                {
                    var crewStatus = GetSelectedCrewStatus();
                    return CheckCrewStatusForEditStaticInput(crewStatus);
                }
            }
            return false;
        }

        private static bool CheckCrewStatusForEditStaticInput(PayrollStatus? crewStatus)
        {
            // A null crew status fails every comparison and returns false, so a crew member with
            // no status cannot be edited.
            return crewStatus == PayrollStatus.InitiatedWithSignOff || crewStatus == PayrollStatus.InitiatedWithoutSignOff || crewStatus == PayrollStatus.Draft || crewStatus == PayrollStatus.Drafted || crewStatus == PayrollStatus.Generating;
        }
        #endregion Methods
    }
}
