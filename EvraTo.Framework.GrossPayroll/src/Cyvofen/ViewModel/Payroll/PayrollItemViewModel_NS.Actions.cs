/*
 * Builds the commands, menus and navigation for the payroll item detail view, and keeps the status
 * shown for the payroll period in step with its status. Status is tracked at two levels: the field
 * _status is the payroll's status, and GetSelectedCrewStatus converts the selected crew row's
 * status key into a PayrollStatus. Menu builders read ActionsVisibility flags and these two
 * statuses to decide which items appear. The Can* methods use the same status rules as the context
 * menu, so a command is enabled only when its menu item would be offered. Handlers for opening a
 * payroll, editing crew inputs and refreshing all work from _payPeriodListSelectedItem and
 * _tempobj.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_NS : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Sets the KPI colour of the tracker entry whose PalIdStatus equals key. It requires
        /// trackerList to contain such an entry. Statuses other than the five handled here leave
        /// the entry's colour unchanged.
        /// </summary>
        private void SetPayrollTrackerKPIColorCode(string key, PayrollStatus payrollStatus, ref List<PayrollTrackerDetailWrapperViewModel> trackerList)
        {
            switch (payrollStatus)
            {

                case PayrollStatus.OpenPayroll:

                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.KPI1;
                    break;
                case PayrollStatus.PayrollProcessingStarted:

                    // Processing started and processing error share the same colour.
                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.KPI7;
                    break;
                case PayrollStatus.PayrollProcessingError:

                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.KPI7;
                    break;
                case PayrollStatus.PayrollProcessingComplete:

                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.KPI5;
                    break;
                case PayrollStatus.ReadyForValidation:

                    trackerList.FirstOrDefault(x => x.PalIdStatus == key).KPIStatus = KPI.KPI4;
                    break;



            }


        }

        /// <summary>
        /// Updates the view's description, colour and short code for a status, then copies them
        /// onto the selected pay period row so the list and the header match. Only four statuses
        /// set a colour and code. Any other status changes only the description and leaves the
        /// previous colour and code in place.
        /// </summary>
        public void SetStatus(PayrollStatus payrollStatus)
        {
            StatusDescription = payrollStatus.GetDescription();

            if (PayrollStatus.OpenPayroll == payrollStatus)
            {
                StatusColour = KPI.KPI1;
                StatusShortCode = "OP";
            }
            else if (PayrollStatus.PayrollProcessingStarted == payrollStatus || PayrollStatus.PayrollProcessingError == payrollStatus)
            {
                StatusColour = KPI.KPI7;
                StatusShortCode = "PP";
            }
            else if (PayrollStatus.ReadyForValidation == payrollStatus)
            {
                StatusColour = KPI.KPI4;
                StatusShortCode = "PC";
            }
            else if (PayrollStatus.PayrollProcessingComplete == payrollStatus)
            {
                StatusColour = KPI.KPI5;
                StatusShortCode = "PG";
            }
            // The row's PalIdStatus is set to the status key from GetKeyValue, not to the
            // description, so later key lookups against it still match.
            if (_payPeriodListSelectedItem != null)
            {
                _payPeriodListSelectedItem.PalIdStatus = payrollStatus.GetKeyValue();
                _payPeriodListSelectedItem.StatusDescription = StatusDescription;
                _payPeriodListSelectedItem.StatusShortCode = StatusShortCode;
                _payPeriodListSelectedItem.StatusColour = StatusColour;
            }
        }

        /// <summary>
        /// Rebuilds the tracker as the completed entries from trackerDetails, followed by one
        /// NotStarted placeholder for each key in keyList. If trackerDetails is null, the existing
        /// tracker list is left as it is.
        /// </summary>
        private void InitiliseTrackerList(List<string> keyList, List<PayrollTrackerDetail> trackerDetails)
        {
            if (trackerDetails != null)
            {
                PayrollProcessTrackerList = new SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel>();
                var masterList = new SpecialisedObservableCollection<PayrollTrackerDetailWrapperViewModel>(trackerDetails.Select(x => new PayrollTrackerDetailWrapperViewModel(x, NavigationContext))).ToList();

                foreach (string key in keyList)
                {

                    // Each placeholder wraps an empty PayrollTrackerDetail. Its label is the
                    // PayrollStatus name found for the key.
                    masterList.Add(new PayrollTrackerDetailWrapperViewModel(new PayrollTrackerDetail(), NavigationContext)
                    {
                        DisplayStatus = EnumsHelper.GetEnumNameFromKeyValue(typeof(PayrollStatus), key),
                        TrackerStatus = CustomTrackerStatus.NotStarted
                    });
                }
                // Last() needs at least one entry, so trackerDetails and keyList cannot both be
                // empty here. The flag marks the final step of the tracker.
                masterList.Last().IsLastElement = true;
                PayrollProcessTrackerList.AddRange(masterList);
            }




        }

        /// <summary>
        /// Returns either an empty list or a list holding the single Open Payroll item, depending
        /// on its visibility flag.
        /// </summary>
        private List<MenuItem> GetPayrollActions()
        {
            var menuItems = new List<MenuItem>();
            if (ActionsVisibility.IsOpenPayrollVisible)
            {
                menuItems.Add(new MenuItem
                {
                    Command = NavigateOpenPayrollCommand,
                    DisplaySize = DisplaySize.Small,
                    Label = "Open Payroll",
                    Icon = nameof(EvraTo.Framework.Common.Presentation.Resources.Geometry.Icons.PlusGeometry)
                });
            }
            return menuItems;
        }

        /// <summary>
        /// Returns either an empty list or a list holding the single Bulk Adjustment item,
        /// depending on its visibility flag.
        /// </summary>
        private List<MenuItem> GetAddActions()
        {
            var menuItems = new List<MenuItem>();

            if (ActionsVisibility.IsBulkAddAdjustmentVisible)
            {
                menuItems.Add(new MenuItem
                {
                    Command = AddBulkAdjustmentCommand,
                    DisplaySize = DisplaySize.Small,
                    Label = "Bulk Adjustment",
                    Icon = nameof(EvraTo.Framework.Common.Presentation.Resources.Geometry.Icons.PlusGeometry)
                });
            }


            return menuItems;
        }

        /// <summary>
        /// Returns a container MenuItem whose Items hold the approve action and an exclude/include
        /// drop-down. Either can be absent, so the container may have no children.
        /// </summary>
        private MenuItem GetActions()
        {
            var crewActions = new MenuItem();
            if (ActionsVisibility.IsApproveTransactionVisible)
            {
                crewActions.Items.Add(new MenuItem
                {
                    Command = ApproveTransactionCommand,
                    DisplaySize = DisplaySize.Small,
                    Label = "Approve and Process",
                    Icon = nameof(EvraTo.Framework.Common.Presentation.Resources.Geometry.Icons.AuthorisedGeometry)
                });
            }
            // The drop-down is built only when at least one of its two options is visible, so it
            // is never added empty.
            if (ActionsVisibility.IsExcludeIncludeCrewVisible || ActionsVisibility.IsExcludePermanentlyVisible)
            {
                List<MenuItem> crewExclude = new List<MenuItem>();
                if (ActionsVisibility.IsExcludeIncludeCrewVisible)
                {
                    crewExclude.Add(new MenuItem("Current Payroll Period", "Current Payroll Period", null, CrewExcludeIncludeCommand, null));
                }
                if (ActionsVisibility.IsExcludePermanentlyVisible)
                {
                    crewExclude.Add(new MenuItem("Permanently from Payroll", "Permanently from Payroll", null, CrewExcludePermanentlyCommand, null));
                }
                var exclInclCrews = new MenuItemDropDownButton("Exclude/Include Services", nameof(EvraTo.Framework.Common.Presentation.Resources.Geometry.Icons.CrewEarningDeductionGeometry), crewExclude.ToArray()) { DisplaySize = DisplaySize.Small };
                crewActions.Items.Add(exclInclCrews);

            }


            return crewActions;
        }

        /// <summary>
        /// Builds the right-click menu for the selected crew row. It returns an empty list when
        /// visibility is unknown, when there is no grid, or when the grid is in summary mode.
        /// </summary>
        private List<MenuItem> GetContextMenuActions()
        {
            if (_contextMenuActions != null)
            {
                _contextMenuActions.Clear();
                _contextMenuActions = null;
            }

            var menuItems = new List<MenuItem>();
            if (ActionsVisibility != null && EarningDeductionList != null && !EarningDeductionList.ShowSummary)
            {
                var status = GetSelectedCrewStatus();
                // Sync depends on the payroll-level _status, not on the crew status in the local
                // variable, so it is offered even when no crew row is selected.
                if (_status == PayrollStatus.OpenPayroll || _status == PayrollStatus.PayrollProcessingStarted)
                {
                    if (ActionsVisibility.IsSyncCrewListVisible)
                    {
                        menuItems.Add(new MenuItem
                        {
                            Command = SyncSelectedCrewDataCommand,
                            Label = "Sync Crew Data",
                            Icon = nameof(EvraTo.Framework.Common.Presentation.Resources.Geometry.Icons.SyncGeometry)
                        });
                    }
                }

                // Crew-specific actions need a parsed crew status. With no eligible selection or a
                // blank status key, only the sync and log items can appear.
                if (status != null)
                {
                    if (CheckCrewStatusForAddAdjustment((PayrollStatus)status) && ActionsVisibility.IsAddAdjustmentVisible)
                    {

                        menuItems.Add(new MenuItem
                        {
                            Command = AddAdjustmentCommand,
                            Label = "Add Adjustment",
                            Icon = nameof(EvraTo.Framework.Common.Presentation.Resources.Geometry.Icons.PlusGeometry)
                        });
                    }
                    if (CheckCrewStatusForEditStaticInput(status) && CheckCrewSelected()
                        && ActionsVisibility.IsEditStaticInputsVisible)
                    {
                        menuItems.Add(new MenuItem
                        {
                            Command = EditSingleCrewInputCommand,
                            Label = "Edit Crew Inputs",
                            Icon = nameof(EvraTo.Framework.Common.Presentation.Resources.Geometry.Icons.EditGeometry)
                        });
                    }


                    if (ActionsVisibility.IsViewCrewSummaryVisible)
                    {
                        menuItems.Add(new MenuItem { Command = ViewCrewSummaryCommand, Label = "View Crew Summary", Icon = nameof(EvraTo.Framework.Common.Presentation.Resources.Geometry.Icons.ViewGeometry) });
                    }


                    // Re-run is offered only for crews whose own status is a calculation error,
                    // reopened, processing started or processing error.
                    if (status == PayrollStatus.CalculationError || status == PayrollStatus.ReOpenPayroll || status == PayrollStatus.PayrollProcessingStarted || status == PayrollStatus.PayrollProcessingError)
                    {
                        if (ActionsVisibility.IsReRunCrewVisible)
                        {
                            menuItems.Add(new MenuItem
                            {
                                Command = ReRunCrewCommand,
                                Label = "Re-Run",
                                Icon = nameof(EvraTo.Framework.Common.Presentation.Resources.Geometry.Icons.RequestRevisionGeometry)
                            });
                        }
                    }
                }

                // The crew log item depends only on its visibility flag, not on any status.
                if (ActionsVisibility.IsCrewLogVisible)
                {
                    menuItems.Add(new MenuItem { Command = CrewLogCommand, Label = "Crew Logs", Icon = nameof(EvraTo.Framework.Common.Presentation.Resources.Geometry.Icons.EngineLogBook) });
                }


            }
            return menuItems;
        }

        /// <summary>
        /// Returns null when the selected row fails the exclude check or has a blank status key.
        /// Otherwise it maps the key to an enum member name and parses that name. Enum.Parse throws
        /// if the name is not a PayrollStatus member.
        /// </summary>
        private PayrollStatus? GetSelectedCrewStatus()
        {
            PayrollStatus? status = null;
            var crewStatusKey = EarningDeductionListSelectedItemExcludeCheck() ? GetEarningDeductionListSelectedItem().CrewStatus : null;
            if (!string.IsNullOrWhiteSpace(crewStatusKey))
            {
                status = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), crewStatusKey));
            }
            return status;
        }

        /// <summary>
        /// Returns either an empty list or a list holding the single vessel Logs item, depending on
        /// its visibility flag.
        /// </summary>
        private List<MenuItem> GetLogActions()
        {
            var menuItems = new List<MenuItem>();


            if (ActionsVisibility.IsVesselLogVisible)
            {
                menuItems.Add(new MenuItem
                {
                    Command = VesselLogCommand,
                    DisplaySize = DisplaySize.Small,
                    Label = "Logs",
                    Icon = nameof(EvraTo.Framework.Common.Presentation.Resources.Geometry.Icons.ManageSiteDetailsGeometry)
                });
            }
            return menuItems;
        }

        /// <summary>
        /// Collects the client and period values for the Open Payroll dialog and navigates to it.
        /// It does nothing when _tempobj is null.
        /// </summary>
        private void NavigateToOpenPayrollDialogView()
        {
            var sharedParameters = new Dictionary<string, object>();
            if (_tempobj != null)
            {
                // Only these two frequency ids are treated as calendar-month payrolls.
                var isFrequencyIdMonthly = _payFrequencyId == "GLAS00000001"
                    || _payFrequencyId == "GLAS00000004";
                var period = 0;
                if (PayFrequency != null)
                {
                    // The period length is the number between "/" and ")" in PayFrequency. For
                    // example, "(1/14)" gives substring "14" and period 14. Non-numeric text there
                    // makes Convert.ToInt32 throw.
                    int first = PayFrequency.IndexOf("/");
                    int last = PayFrequency.IndexOf(")");
                    int period_first = first + 1;
                    int PeriodStringLength = last - first - 1;
                    period = Convert.ToInt32(PayFrequency.Substring(period_first, PeriodStringLength));
                }

                sharedParameters.Add("ClientName", ClientName);
                sharedParameters.Add("VesselName", _tempobj.VesselName);
                sharedParameters.Add("ClientId", _tempobj.ClientIdentifier);
                sharedParameters.Add("ClientStartDate", _tempobj.ClientStartDate);
                sharedParameters.Add("CurId", VesselCurrency);
                sharedParameters.Add("IsFrequencyIdMonthly", isFrequencyIdMonthly);
                sharedParameters.Add("Frequency", period);
                sharedParameters.Add("IsDirectEmploymentClient", true);

                // When periods already exist, the new period follows the latest end date and its
                // dates are fixed (IsEnableEdit false).
                if (PayPeriodList != null && PayPeriodList.Any())
                {
                    var lastPayPeriodEndDate = PayPeriodList.Max(x => x.PayPeriodEndDate);
                    var nextMonthDate = (lastPayPeriodEndDate.AddMonths(1));
                    sharedParameters.Add("IsEnableEdit", false);
                    // Monthly periods cover the whole calendar month after the latest end date's
                    // month, from day 1 to DaysInMonth. AddMonths clamps the day, so a month-end
                    // date still lands in the next month.
                    if (isFrequencyIdMonthly)
                    {
                        sharedParameters.Add("PayrollStartDate", new DateTime(nextMonthDate.Year, nextMonthDate.Month, 1));
                        sharedParameters.Add("PayrollEndDate", new DateTime(nextMonthDate.Year, nextMonthDate.Month, DateTime.DaysInMonth(nextMonthDate.Year, nextMonthDate.Month)));
                    }
                    else
                    {
                        // Rebuilding from year, month and day drops any time part before adding
                        // one day. The end is then period days after this start.
                        var date = new DateTime(lastPayPeriodEndDate.Year, lastPayPeriodEndDate.Month, lastPayPeriodEndDate.Day).AddDays(1);
                        sharedParameters.Add("PayrollStartDate", date);
                        sharedParameters.Add("PayrollEndDate", date.AddDays(period));
                    }
                    VMService.ModuleNavigationService.GrossPayroll.NavigateOpenPayrollDialogView_MV(this.NavigationContext, sharedParameters);
                }
                else
                {
                    if (_tempobj != null && _tempobj.ClientStartDate != null)
                    {
                        DateTime clientStartDate = (DateTime)_tempobj.ClientStartDate;
                        sharedParameters.Add("IsEnableEdit", true);
                        if (isFrequencyIdMonthly)
                        {
                            sharedParameters.Add("PayrollStartDate", new DateTime(clientStartDate.Year, clientStartDate.Month, 1));
                            sharedParameters.Add("PayrollEndDate", new DateTime(clientStartDate.Year, clientStartDate.Month, DateTime.DaysInMonth(clientStartDate.Year, clientStartDate.Month)));

                        }
                        else
                        {
                            sharedParameters.Add("PayrollStartDate", _tempobj.ClientStartDate);
                            sharedParameters.Add("PayrollEndDate", _tempobj.ClientStartDate.Value.AddDays(period));
                        }
                        VMService.ModuleNavigationService.GrossPayroll.NavigateOpenPayrollDialogView_MV(this.NavigationContext, sharedParameters);
                    }
                    else
                    {
                        // Without a client start date there is no date to base a period on, so
                        // only a warning is shown and the dialog does not open.
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Start Date is not set for selected client.");
                    }
                }

            }

        }

        /// <summary>
        /// Stores the pay id and batch id from the open-payroll message before calling
        /// Refresh(Parameter), so the refresh can see them. A null message is ignored.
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
        /// Reloads the earning/deduction grid only if CanSearch(false) passes. IsColumnLoaded is
        /// reset before Refresh so columns are rebuilt as well. The include/exclude summary reload
        /// always starts and is not awaited.
        /// </summary>
        private void RefreshPayrollAfterEditInputs(bool token)
        {
            if (CanSearch(false))
            {
                EarningDeductionList.RequestObject = SetSearchRequest();
                EarningDeductionList.IsColumnLoaded = false;
                EarningDeductionList.Refresh();

            }
            var result = GetCrewIncludeExcludeSummary(GetCurrentCancellationToken());
        }

        /// <summary>
        /// History can be loaded only when a pay period with a non-empty PayId is selected.
        /// </summary>
        private bool CanPayrollHistory()
        {

            return _payPeriodListSelectedItem != null && !string.IsNullOrEmpty(_payPeriodListSelectedItem.PayId);
        }
        private void GetPayrollHistory()
        {

            if (_payPeriodListSelectedItem != null)
            {
                // The returned task is not awaited, so the history loads in the background.
                var result = GetPayrollHistoryByPayId(_payPeriodListSelectedItem.PayId);

            }

        }

        /// <summary>
        /// Loads the audit history for a pay id into PayrollHistoryList. An empty payId does
        /// nothing. The list is created on first use and cleared on later calls before the new
        /// load.
        /// </summary>
        private async Task GetPayrollHistoryByPayId(string payId)
        {

            if (!string.IsNullOrEmpty(payId))
            {
                if (PayrollHistoryList == null)
                {
                    PayrollHistoryList = new SpecialisedObservableCollection<PayrollAuditLogResponse>();
                }
                else
                {
                    PayrollHistoryList.Clear();
                    PayrollHistoryList.CleanupItemsOnUI();
                }
                // The current token is released before a fresh one is taken for this request.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                List<PayrollAuditLogResponse> result = null;
                PayrollHistoryList.AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollProcessHistory(payId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // The busy indicator is removed in finally, so it clears on success,
                    // cancellation or failure.
                    PayrollHistoryList.RemoveIsBusy();
                }

                if (result != null && result.Any())
                {
                    PayrollHistoryList.AddRange(result);
                }

            }

        }

        /// <summary>
        /// Editing crew inputs needs a selected crew and a known payroll status that is not
        /// ReadyForValidation or PayrollProcessingComplete. The crew's own status must also be
        /// editable.
        /// </summary>
        private bool CanEditSingleCrewInputCommand()
        {
            if (CheckCrewSelected() && _status != null && (_status.Value != PayrollStatus.ReadyForValidation && _status.Value != PayrollStatus.PayrollProcessingComplete)
           )
            {

                var status = GetSelectedCrewStatus();

                return CheckCrewStatusForEditStaticInput(status);
            }
            return false;



        }

        /// <summary>
        /// Editable crew statuses are OpenPayroll, ReOpenPayroll, PayrollProcessingError and
        /// CalculationError. A null status compares unequal to all of them, so it returns false.
        /// </summary>
        private static bool CheckCrewStatusForEditStaticInput(PayrollStatus? crewStatus)
        {
            return crewStatus == PayrollStatus.OpenPayroll || crewStatus == PayrollStatus.ReOpenPayroll
                                    || crewStatus == PayrollStatus.PayrollProcessingError || crewStatus == PayrollStatus.CalculationError;
        }

        /// <summary>
        /// Navigates to the single-crew input editor for the selected crew row.
        /// </summary>
        private void EditSingleCrewInput()
        {
            PayrollSummaryRequest payrollSummaryRequest = null;

            // Without a selected period or a client entity, the request stays null and navigation
            // still proceeds with a null SharedObject.
            if (_payPeriodListSelectedItem != null && _tempobj?.Entity != null)
            {
                payrollSummaryRequest = new PayrollSummaryRequest
                {
                    FromDate = _payPeriodListSelectedItem.PayPeriodStartDate,
                    ToDate = _payPeriodListSelectedItem.PayPeriodEndDate,
                    PayId = _payPeriodListSelectedItem.PayId,
                    VesselId = _tempobj.Entity.VesselIdentifier,
                    TransactionMonth = _payPeriodListSelectedItem.PayPeriodStartDate,
                    StatusId = _payPeriodListSelectedItem.PalIdStatus,
                    ClientId = _tempobj.Entity.ClientIdentifier,
                    IsDirectEmploymentClient = true
                };
            }
            // _tempobj and the selected crew row are used directly here, so both must be set
            // before this runs.
            var navParam = new EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter
            {
                SharedObject = payrollSummaryRequest,
                ClientSetupId = _clientId,
                VesselName = _tempobj.VesselName,
                PpcId = GetEarningDeductionListSelectedItem().PPCId,
                PayDays = _payPeriodListSelectedItem == null ? 0 : _payPeriodListSelectedItem.PayDays
            };

            VMService.ModuleNavigationService.GrossPayroll.NavigateEditCrewInput_MV(NavigationContext, navParam);
        }

        /// <summary>
        /// Adjustments are allowed only while the payroll is open, processing, or in processing
        /// error. The selected crew's status must also pass CheckCrewStatusForAddAdjustment, and
        /// the grid must not be in summary mode.
        /// </summary>
        private bool CanAddAdjustment()
        {
            var canBeAdded = new List<PayrollStatus?> { PayrollStatus.OpenPayroll, PayrollStatus.PayrollProcessingError, PayrollStatus.PayrollProcessingStarted };
            return _status != null
                && canBeAdded.Contains(_status.Value)
                && EarningDeductionListStatusCheck() && !EarningDeductionList.ShowSummary;
        }

        /// <summary>
        /// Returns false when there is no eligible selected row or its status key is blank.
        /// Otherwise it parses the crew status the same way as GetSelectedCrewStatus and applies
        /// the add-adjustment rule.
        /// </summary>
        private bool EarningDeductionListStatusCheck()
        {
            var verify = false;
            if (EarningDeductionListSelectedItemExcludeCheck() && !string.IsNullOrWhiteSpace(GetEarningDeductionListSelectedItem().CrewStatus))
            {
                var crewStatus = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), GetEarningDeductionListSelectedItem().CrewStatus));
                verify = CheckCrewStatusForAddAdjustment(crewStatus);
            }
            return verify;
        }
    }
}
