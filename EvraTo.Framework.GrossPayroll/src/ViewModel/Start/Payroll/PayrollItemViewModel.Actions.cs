/*
 * Builds the menu items for a payroll detail screen, fills its process tracker and prepares the
 * dates passed to the Open Payroll dialog. Each menu builder starts from an empty list and adds
 * items in a fixed order, gated by flags on the shared ActionsVisibility object. The crew context
 * menu also checks the payroll-wide `_status` field and the status of the selected crew, which it
 * reads from either the crew grid or the earning/deduction list. The private helpers read fields
 * shared with the rest of the partial class, such as `_tempobj`, `_payFrequencyId` and
 * PayPeriodList. The refresh handlers store message values in fields first and then re-run a
 * refresh or search.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Linq;
using System.Windows;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Helpers;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Private Methods

        /// <summary>
        /// Rebuilds the tracker with recorded stages first and pending stages after, so it reads in
        /// process order. When trackerDetails is null the existing PayrollProcessTrackerList is
        /// left untouched rather than cleared.
        /// </summary>
        private void InitiliseTrackerList(List<string> keyList, List<PayrollTrackerDetail> trackerDetails)
        {
            if (trackerDetails != null)
            {
                // A new collection instance replaces the old one instead of clearing it, so
                // bindings to the property see a fresh list.
                PayrollProcessTrackerList = new SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel>();
                // Each recorded detail is wrapped with the current NavigationContext, and the
                // result is copied to a plain list so placeholder entries can be appended before
                // the single AddRange.
                var statusList = (new SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel>(trackerDetails.Select(x => new PayrollTrackerDetailWrapperViewModel(x, NavigationContext)))).ToList();
                // Each key becomes an empty placeholder stage marked NotStarted. Its display text
                // is the PayrollStatus name that EnumsHelper maps from the key.
                foreach (string key in keyList)
                {
                    statusList.Add(new PayrollTrackerDetailWrapperViewModel(new PayrollTrackerDetail(), NavigationContext) { DisplayStatus = EnumsHelper.GetEnumNameFromKeyValue(typeof(PayrollStatus), key),
                        TrackerStatus = CustomTrackerStatus.NotStarted
                    });
                }
                // Only the final entry, whether recorded or placeholder, is flagged IsLastElement.
                statusList.Last().IsLastElement = true;
                PayrollProcessTrackerList.AddRange(statusList);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the payroll toolbar group, which holds one item when Open Payroll is visible and
        /// is empty otherwise.
        /// </summary>
        private List<MenuItem> GetPayrollActions()
        {
            List <MenuItem> payrollActions = new List<MenuItem>();
            if (ActionsVisibility.IsOpenPayrollVisible)
            {
                payrollActions.Add(new MenuItem { Command = NavigateOpenPayrollCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Open Payroll", Icon = ("PlusGeometry") });
            }
            return payrollActions;
        }

        /// <summary>
        /// Returns the add group, which holds the bulk adjustment item only when its flag is set.
        /// </summary>
        private List<MenuItem> GetAddActions()
        {
            List<MenuItem> addActions = new List<MenuItem>();
            if (ActionsVisibility.IsBulkAddAdjustmentVisible)
            {
                addActions.Add(new MenuItem { Command = AddBulkAdjustmentCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Bulk Adjustment", Icon = ("PlusGeometry") });
            }
            return addActions;
        }

        /// <summary>
        /// Builds the main toolbar actions. Each flag is checked independently, so any combination
        /// can appear, and the Add order sets the menu order.
        /// </summary>
        private List<MenuItem> GetActions()
        {
            List <MenuItem> actions = new List<MenuItem>();
            if (ActionsVisibility.IsApproveTransactionVisible)
            {
                actions.Add(new MenuItem { Command = ApproveTransactionCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Approve and Process", Icon = ("AuthorisedGeometry") });
            }
            if (ActionsVisibility.IsGeneratePaySlipVisible)
            {
                actions.Add(new MenuItem { Command = GeneratePayslipByPayIdCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Generate Payslip", Icon = ("InvoiceGeometry")});
            }
            if (ActionsVisibility.IsViewPaySlipVisible)
            {
                // The standard download is added whenever payslip viewing is visible. The APS
                // variant is nested inside the same flag.
                actions.Add(new MenuItem { Command = DownloadPayslipForPeriodCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Download Payslip", Icon = ("DownloadGeometry") });
                // The APS payslip download also needs a selected pay period whose APSPeriodEttId
                // is not blank. With no period selected, only the standard download appears.
                if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.APSPeriodEttId))
                {
                    actions.Add(new MenuItem { Command = DownloadAPSPayslipForPeriodCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Download APS Payslip", Icon = ("DownloadGeometry") });
                }
            }
            if (ActionsVisibility.IsRegeneratePayPeriodPayslipVisible)
            {
                actions.Add(new MenuItem { Command = RegeneratePayPeriodPayslipCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Regenerate Payslip", Icon = ("ReviseContractGeometry") });
            }
            if (ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible)
            {
                actions.Add(new MenuItem { Command = ViewPeriodPayslipWithoutPasswordCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Preview Payslip", Icon = ("ViewGeometry") });
            }
            if (ActionsVisibility.IsPostToAccountVisible)
            {
                actions.Add(new MenuItem { Command = PostToAccountsCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Post To Account", Icon = ("PostInvoiceGeometry") });
            }
            if (ActionsVisibility.IsPostAllotmentsVisible)
            {
                actions.Add(new MenuItem { Command = PostAllotmentsCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Allotments", Icon = ("AllotmentsGeometry") });
            }
            if (ActionsVisibility.IsSendInitialBalanceVisible)
            {
                actions.Add(new MenuItem { Command = SendInitialBalanceDetailsCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Send Initial Balance File", Icon = ("SendtoOfficeJobGeometry") });
            }
            if (ActionsVisibility.IsImportInitialBalanceVisible)
            {
                actions.Add(new MenuItem { Command = ImportInitialBalanceDetailsCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Import Initial Balance", Icon = ("ImportExcelGeometry") });
            }
            if (ActionsVisibility.IsExcludeIncludeCrewVisible)
            {
                actions.Add(new MenuItem { Command = CrewExcludeIncludeCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Exclude/Include Crew", Icon = ("CrewEarningDeductionGeometry") });
            }
            if (ActionsVisibility.IsEditInitialBalanceVisible)
            {
                actions.Add(new MenuItem { Command = EditCrewInitialBalaceCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Edit Initial Balance", Icon = ("EditGeometry") });
            }
            if (ActionsVisibility.IsResetPayrollPeriodVisible)
            {
                actions.Add(new MenuItem { Command = ResetPayrollPeriodCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Reset Pay period", Icon = ("CrewChangeGeometry") });
            }
            return actions;
        }


        /// <summary>
        /// Rebuilds the crew context menu from ActionsVisibility, the payroll status and the
        /// selected crew's status. When ActionsVisibility is null the result is an empty list.
        /// </summary>
        private List<MenuItem> GetContextMenuActions()
        {
            // The previous menu list held in the field is emptied and released before a new list
            // is built and returned.
            if (_contextMenuActions != null)
            {
                _contextMenuActions.Clear();
                _contextMenuActions = null;
            }
            List<MenuItem> actions = new List<MenuItem>();
            PayrollStatus? singleCrewState = null;
            List<PayrollStatus?> multipleCrewsState = null;
            // Both statuses are read on every call. singleCrewState is null when nothing valid is
            // selected, and that suppresses every crew-specific item below.
            singleCrewState =  GetSelectedCrewStatus();
            multipleCrewsState = GetSelectedCrewsStatus();
            if (ActionsVisibility != null)
            {
                // Sync Crew Data depends on the payroll-level status, not the crew's. It is
                // offered only while the payroll is Open, Inprogress or Exported.
                if (_status == PayrollStatus.Open || _status == PayrollStatus.Inprogress || _status == PayrollStatus.Exported)
                {
                    if (ActionsVisibility.IsSyncCrewListVisible)
                    {
                        actions.Add(new MenuItem { Command = SyncSelectedCrewDataCommand, Label = "Sync Crew Data", Icon = ("SyncGeometry") });
                    }
                }
                if (ActionsVisibility.IsSyncFromOnboardVisible)
                {
                    actions.Add(new MenuItem { Command = SyncSelectedCrewOnboardToPayroll, Label = "Sync From Onboard", Icon = ("SyncGeometry") });
                }
                // The items from here to Re-Run all require a resolved single-crew status.
                if (singleCrewState.HasValue)
                {
                    if (ActionsVisibility.IsCrewAllotmentSummaryVisible)
                    {
                        actions.Add(new MenuItem { Command = CrewAllotmentSummaryCommand, Label = "Crew Allotment Summary", Icon = ("ViewGeometry") });
                    }
                    if (CheckCrewStatusForAddAdjustment(singleCrewState.Value) && ActionsVisibility.IsAddAdjustmentVisible)
                    {
                       
                        actions.Add(new MenuItem { Command = AddAdjustmentCommand, Label = "Add Adjustment", Icon = ("PlusGeometry") });
                    }
                    if (CheckCrewStatusForEditOpeningBalance(singleCrewState.Value) && ActionsVisibility.IsEditOpeningBalanceVisible)
                    {
                        actions.Add(new MenuItem { Command = EditSingleCrewOpeningBalanceCommand, Label = "Edit Opening Balance",  Icon = ("EditGeometry") });
                    }
                    // The payslip download and regenerate items are offered only for a crew whose
                    // status is Paid.
                    if (singleCrewState == PayrollStatus.Paid)
                    {
                        if (ActionsVisibility.IsViewCrewPaySlipVisible)
                        {
                            // Both download formats share the IsViewCrewPaySlipVisible flag and so
                            // appear or disappear together.
                            actions.Add(new MenuItem { Label = "Payslip Download As Individual Files", Command = DownloadPayslipsIndividualCommand, Icon = (new ResourceIcon("ViewGeometry")) });
                            actions.Add(new MenuItem { Label = "Payslip Download As Zip", Command = DownloadPayslipsInZipCommand, Icon = (new ResourceIcon("ViewGeometry")) });
                        }

                        // The APS payslip is offered only in the on-board details view, with a
                        // selected crew grid row whose entity has a non-empty APSPayslipEttId.
                        // Each step of the chain is null-checked before the next one is read.
                        if (IsCrewOnBoardDetailsViewVisible && CrewViewModel != null && CrewViewModel.GetCrewGridListSelectedItem() != null && CrewViewModel.GetCrewGridListSelectedItem().Entity != null &&
                           CrewViewModel.GetCrewGridListSelectedItem().Entity.APSPayslipEttId != null && CrewViewModel.GetCrewGridListSelectedItem().Entity.APSPayslipEttId.Any() && ActionsVisibility.IsViewCrewPaySlipVisible)
                        {                            
                            actions.Add(new MenuItem { Command = ViewAPSPaySlipCommand, Label = "Download APS Payslip", Icon = ("DownloadGeometry") });
                        }

                        
                        if (ActionsVisibility.IsRegenerateCrewPayslipVisible)
                        {
                            actions.Add(new MenuItem { Command = RegenerateCrewPayslipCommand, Label = "Regenerate Crew Payslip", Icon = ("ReviseContractGeometry") });
                        }
                    }

                    if (CheckCrewStatusForCrewPayslipWithoutPassword(singleCrewState) && ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible)
                    {
                        actions.Add(new MenuItem { Command = ViewCrewPayslipWithoutPasswordCommand, Label = "Preview Payslip", Icon = ("ViewGeometry") });
                    }
                    // View Transaction is limited to crews in the NotStarted, Prepared or
                    // Processed states.
                    if (singleCrewState == PayrollStatus.NotStarted || singleCrewState == PayrollStatus.Prepared || singleCrewState == PayrollStatus.Processed)
                    {
                        if (ActionsVisibility.IsViewTransactionVisible)
                        {
                            actions.Add(new MenuItem { Command = ViewTransactionCommand, Label = "View Transaction", Icon = ("ViewGeometry") });
                        }
                    }
                    if (CheckCrewStatusForEditStaticInput(singleCrewState) && CheckCrewSelected() && ActionsVisibility.IsEditStaticInputsVisible)
                    {
                        actions.Add(new MenuItem { Command = EditSingleCrewInputCommand, Label = "Edit Crew Inputs", Icon = ("EditGeometry") });
                    }
                    if (ActionsVisibility.IsViewCrewSummaryVisible)
                    {
                        actions.Add(new MenuItem { Command = ViewCrewSummaryCommand, Label = "View Crew Summary", Icon = ("ViewGeometry") });

                    }
                    if (CheckCrewStatusForRollbackOffsigner(singleCrewState) && ActionsVisibility.IsRollbackOffsignerVisible)
                    {
                        actions.Add(new MenuItem { Command = RollbackOffsignerCommand, Label = "Rollback Offsigner", Icon = ("RollbackGeometry") });
                    }
                    // Reset Crew is checked against the statuses of all selected crews, but it
                    // still sits inside the single-crew branch, so a single status must also
                    // resolve.
                    if (CheckCrewsStatusForResetCrew(multipleCrewsState) && ActionsVisibility.IsResetCrewVisible)
                    {
                        actions.Add(new MenuItem { Command = ResetCrewCommand, Label = "Reset Crew", Icon = ("CrewChangeGeometry") });
                    }
                    // The portage bill download needs a selected crew in the Deleted, Exempted or
                    // Paid state, along with its flag.
                    if (CheckCrewSelected() && ActionsVisibility.IsDownloadCrewPortageBillVisible && (singleCrewState == PayrollStatus.Deleted || singleCrewState == PayrollStatus.Exempted ||singleCrewState == PayrollStatus.Paid))
                    {
                        actions.Add(new MenuItem { Command = DownloadOffsignerPortageBillCommand, Label = "Download Portage", Icon = ("DownloadGeometry") });
                    }
                    // Re-Run is limited to crews in the Transfered, Exported, Settled or Failed
                    // states.
                    if (singleCrewState == PayrollStatus.Transfered || singleCrewState == PayrollStatus.Exported || singleCrewState == PayrollStatus.Settled || singleCrewState == PayrollStatus.Failed)
                    {
                        if (ActionsVisibility.IsReRunCrewVisible)
                        {
                            actions.Add(new MenuItem { Command = ReRunCrewCommand, Label = "Re-Run", Icon = ("RequestRevisionGeometry") });
                        }
                    }
                }
                // Crew Logs and Preview depend only on their flags, so they can appear even when
                // no crew status resolves.
                if (ActionsVisibility.IsCrewLogVisible)
                {
                    actions.Add(new MenuItem { Command = CrewLogCommand, Label = "Crew Logs", Icon = ("EngineLogBook") });
                }
                
                if(ActionsVisibility.IsPreViewdPortageBillVisible)
                {
                    actions.Add(new MenuItem { Command = PreviewPortageBillCommand, Label = "Preview", Icon = ("DownloadGeometry") });
                }
            }
            return actions;
        }

        /// <summary>
        /// Reads the status key of the selected row and converts it to a PayrollStatus. The
        /// on-board details view uses the crew grid's PaymentStatusId, and any other view uses the
        /// earning/deduction row's CrewStatus.
        /// </summary>
        private PayrollStatus? GetSelectedCrewStatus()
        {
            PayrollStatus? selectedCrewStatus = null;
            string selectedCrewStatusKey = "";
            if (IsCrewOnBoardDetailsViewVisible)
            {
                // When the exclude check fails, the key becomes null, and the method returns null.
                selectedCrewStatusKey = CrewGridListSelectedItemExcludeCheck() ? CrewViewModel.GetCrewGridListSelectedItem().PaymentStatusId : null;
            }
            else
            {
                selectedCrewStatusKey = EarningDeductionListSelectedItemExcludeCheck() ? GetEarningDeductionListSelectedItem().CrewStatus : null ;
            }
            // A null, empty or whitespace key gives null instead of being parsed.
            if (!string.IsNullOrWhiteSpace(selectedCrewStatusKey))
            {
                // EnumsHelper first turns the stored key into an enum item name, and Enum.Parse
                // then turns that name into the PayrollStatus value.
                selectedCrewStatus = (PayrollStatus) Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), selectedCrewStatusKey));
            }
            return selectedCrewStatus;
        }

        /// <summary>
        /// This is the multi-selection counterpart. It returns one status per selected row, in
        /// selection order, or null when the view's exclude check fails.
        /// </summary>
        private List<PayrollStatus?> GetSelectedCrewsStatus()
        {
            List<PayrollStatus?> selectedCrewsStatus = null;
            List<string> selectedCrewsStatusKeys = null;
            if (IsCrewOnBoardDetailsViewVisible)
            {
                selectedCrewsStatusKeys = CrewGridListSelectedItemsExcludeCheck() ? (CrewViewModel.GetCrewGridListSelectedItems().Select(x => x.PaymentStatusId)).ToList() : null;
            }
            else
            {
                selectedCrewsStatusKeys = EarningDeductionListSelectedItemsExcludeCheck() ? (GetEarningDeductionListSelectedItems().Select(x => x.CrewStatus)).ToList() : null;
            }
            // Unlike the single-selection version, keys are not screened for blank values before
            // they are parsed.
            if (selectedCrewsStatusKeys != null)
            {
                selectedCrewsStatus = selectedCrewsStatusKeys.Select(x => (PayrollStatus?)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), x))).ToList();
            }
            return selectedCrewsStatus;
        }

        /// <summary>
        /// Returns the log toolbar group, which can hold the summary item, the vessel log item,
        /// both or neither.
        /// </summary>
        private List<MenuItem> GetLogActions()
        {
            List<MenuItem> logActions = new List<MenuItem>();
            if (ActionsVisibility.IsEarningDeductionSummaryVisible)
            {
                logActions.Add(new MenuItem { Command = EarningDeductionSummaryCommand, DisplaySize = DisplaySize.MediumIcon, Label = "Earn/Deduct Summary", Icon = ("CrewEarningDeductionGeometry") });
            }
            if (ActionsVisibility.IsVesselLogVisible)
            {
                logActions.Add(new MenuItem { Command = VesselLogCommand,DisplaySize = DisplaySize.MediumIcon, Label = "Logs", Icon= ("ManageSiteDetailsGeometry") });
            }
            return logActions;
        }

        /// <summary>
        /// Collects the values the Open Payroll dialog needs, including a default start and end
        /// date for the next period, and then navigates to it. Nothing happens when `_tempobj` is
        /// null.
        /// </summary>
        private void NavigateToOpenPayrollDialogView()
        {
            Dictionary<string, object> Items = new Dictionary<string, object>();
            if (_tempobj != null)
            {
                var frequencyId = _payFrequencyId;
                // Either of these two frequency ids switches the date logic below to whole
                // calendar months.
                var isFrequencyIdMonthly = (frequencyId == "GLAS00000001" || frequencyId == "GLAS00000004");
                int frequency = 0 ;
                if (PayFrequency != null)
                {
                    // Frequency is read as the text between the first "/" and the first ")". For
                    // "X/14)", firstIndex is 1 and lastIndex is 4, so Substring(2, 2) gives "14",
                    // which becomes 14.
                    var firstIndex = PayFrequency.IndexOf("/");
                    var lastIndex = PayFrequency.IndexOf(")");
                    var substringStart = firstIndex + 1;
                    var substringEnd = lastIndex - firstIndex - 1;
                    frequency = Convert.ToInt32(PayFrequency.Substring(substringStart, substringEnd));
                }
                Items.Add("ClientName", ClientName);
                Items.Add("VesselName", _tempobj.VesselName);
                Items.Add("ClientId", _tempobj.ClientIdentifier);
                Items.Add("ClientStartDate", _tempobj.ClientStartDate);
                Items.Add("CurId", VesselCurrency);
                Items.Add("IsFrequencyIdMonthly", isFrequencyIdMonthly);
                Items.Add("Frequency", frequency);
                // When pay periods already exist, the next period follows the latest end date and
                // its dates are locked (IsEnableEdit false).
                if(PayPeriodList != null && PayPeriodList.Any())
                {
                    var MaxDate = PayPeriodList.Max(x => x.PayPeriodEndDate);
                    // The latest end date is moved forward one month. If that date falls in March,
                    // the new monthly period spans all of April, from day 1 to DaysInMonth.
                    var LastPayperiodDate = (MaxDate).AddMonths(1);
                    Items.Add("IsEnableEdit", false);
                    if (isFrequencyIdMonthly)
                    {
                        Items.Add("PayrollStartDate", new DateTime(LastPayperiodDate.Year, LastPayperiodDate.Month, 1));
                        Items.Add("PayrollEndDate", new DateTime(LastPayperiodDate.Year, LastPayperiodDate.Month, DateTime.DaysInMonth(LastPayperiodDate.Year, LastPayperiodDate.Month)));
                    }
                    else
                    {
                        // Rebuilding the date from year, month and day drops any time of day. The
                        // new start is the day after the latest end.
                        var newStartDate = new DateTime(MaxDate.Year, MaxDate.Month, MaxDate.Day).AddDays(1);
                        Items.Add("PayrollStartDate", newStartDate);                        
                        // The end date is the start plus the frequency in days. With frequency 14
                        // the end is 14 days after the start, so the period covers 15 calendar
                        // days.
                        Items.Add("PayrollEndDate", newStartDate.AddDays(frequency));
                    }                    
                    VMService.ModuleNavigationService.GrossPayroll.NavigateOpenPayrollDialogView(NavigationContext, Items);
                }
                else
                {
                    // With no existing periods, the first period is based on the client start date
                    // and the dialog allows editing (IsEnableEdit true). Without a start date, the
                    // user gets an error and no navigation happens.
                    if (_tempobj != null && _tempobj.ClientStartDate != null)
                    {
                        var ClientStartDate = _tempobj.ClientStartDate.Value;
                        Items.Add("IsEnableEdit", true);
                        if (isFrequencyIdMonthly)
                        {
                            // For monthly frequencies the whole month containing the client start
                            // date is used, whatever its day.
                            Items.Add("PayrollStartDate", new DateTime(ClientStartDate.Year, ClientStartDate.Month, 1));
                            Items.Add("PayrollEndDate", new DateTime(ClientStartDate.Year, ClientStartDate.Month, DateTime.DaysInMonth(ClientStartDate.Year, ClientStartDate.Month)));
                        }
                        else
                        {
                            Items.Add("PayrollStartDate", _tempobj.ClientStartDate.Value);                            
                            Items.Add("PayrollEndDate", _tempobj.ClientStartDate.Value.AddDays(frequency));
                        }
                        VMService.ModuleNavigationService.GrossPayroll.NavigateOpenPayrollDialogView(NavigationContext, Items);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Start Date is not set for selected client.");
                    }

                }
            }
        }

        /// <summary>
        /// Handles an open-payroll notification. The pay id and batch id are stored first, so they
        /// are already in place when Refresh(Parameter) runs.
        /// </summary>
        private void RefreshPayrollTrackerDetails(OpenPayrollRequest message)
        {
            if (message != null)
            {
                _importPayPeriodId = message.PayId;
                _openpayrollBatchId = message.OpenPayrollBatchId;
                Refresh(Parameter);
            }
        }

        /// <summary>
        /// Re-runs the search after a post-to-account message, but only when the message carries a
        /// non-blank PayId.
        /// </summary>
        private void RefreshPayrollAfterPostToAccount(PostToAccountRequest message)
        {
            if (message != null && !string.IsNullOrWhiteSpace(message.PayId))
            {
                SearchData();
            }
        }
        /// <summary>
        /// The token value is ignored. Any call re-runs the search whenever CanSearch allows it.
        /// </summary>
        private void RefreshPayrollAfterEditInputs(bool token)
        {
            if (CanSearch())
            {
                SearchData();
            }
        }

        /// <summary>
        /// Payroll history is available only for a selected pay period with a non-blank PayId.
        /// </summary>
        private bool CanPayrollHistory()
        {
            return (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId));
        }
        /// <summary>
        /// Starts the history load for the selected period without awaiting it, so this method
        /// returns before the load finishes.
        /// </summary>
        private void GetPayrollHistory()
        {
            if (PayPeriodListSelectedItem != null)
            {
                Task k = GetPayrollHistoryByPayId(PayPeriodListSelectedItem.PayId);
            }
        }

        #endregion
    }
}
