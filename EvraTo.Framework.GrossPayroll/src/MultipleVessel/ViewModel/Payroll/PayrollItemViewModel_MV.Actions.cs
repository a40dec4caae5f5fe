/*
 * Builds the menus for the multi-vessel payroll detail screen and handles the refreshes and
 * lookups those menus and related messages trigger. Three builders return fresh MenuItem lists:
 * one for payroll-level actions, one for a crew context menu, and one for logs. Each item is added
 * only when its ActionsVisibility flag is set, and context items also depend on the selected
 * crew's payroll status. That status is read from whichever crew grid is showing and parsed into
 * PayrollStatus. The remaining methods open the open-payroll dialog with computed period dates,
 * refresh lists after other operations finish, and load payroll history and crew accumulator data
 * through the gross payroll service, using the shared cancellation token and busy indicators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Builds the toolbar actions for the selected pay period, all at Large display size. The
        /// order of the checks is the order of the menu. ActionsVisibility is read without a null
        /// check here, so it must be set before this runs.
        /// </summary>
        private List<MenuItem> GetActions()
        {
            List<MenuItem> action_menulist = new List<MenuItem>();

            if (ActionsVisibility.IsApproveTransactionVisible)
            {
                action_menulist.Add(new MenuItem
                {
                    Command = ApproveTransactionCommand,
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Large,
                    Label = "Approve and Process",
                    Icon = "AuthorisedGeometry"
                });
            }
            if (ActionsVisibility.IsGeneratePaySlipVisible)
            {
                action_menulist.Add(new MenuItem
                {
                    Command = GeneratePayslipByPayIdCommand,
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Large,
                    Label = "Generate Payslip",
                    Icon = "InvoiceGeometry"
                });
            }
            if (ActionsVisibility.IsViewPaySlipVisible)
            {
                action_menulist.Add(new MenuItem
                {
                    Command = DownloadPayslipForPeriodCommand,
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Large,
                    Label = "Download Payslip",
                    Icon = "DownloadGeometry"
                });

                // The APS payslip download is offered only inside the view-payslip branch, and
                // only when the selected pay period carries a non-blank APSPeriodEttId. With no
                // period selected, only the regular download is added.
                if(PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.APSPeriodEttId))
                {
                    action_menulist.Add(new MenuItem
                    {
                        Command = DownloadAPSPayslipForPeriodCommand,
                        DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Large,
                        Label = "Download APS Payslip",
                        Icon = "DownloadGeometry"
                    });
                }
            }
            if (ActionsVisibility.IsRegeneratePayPeriodPayslipVisible)
            {
                action_menulist.Add(new MenuItem
                {
                    Command = RegeneratePayPeriodPayslipCommand,
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Large,
                    Label = "Regenerate Payslip",
                    Icon = "ReviseContractGeometry"
                });
            }
            if (ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible)
            {
                action_menulist.Add(new MenuItem
                {
                    Command = ViewPeriodPayslipWithoutPasswordCommand,
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Large,
                    Label = "Preview Payslip",
                    Icon = "ViewGeometry"
                });
            }

            // Post To Account needs two things: the payroll-level
            // _isPostToAccountApplicableForPayroll flag and the visibility flag. Either one being
            // false hides it.
            if (_isPostToAccountApplicableForPayroll && ActionsVisibility.IsPostToAccountVisible)
            {
                action_menulist.Add(new MenuItem
                {
                    Command = PostToAccountsCommand,
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Large,
                    Label = "Post To Account",
                    Icon = "PostInvoiceGeometry"
                });
            }
            if (ActionsVisibility.IsPostAllotmentsVisible)
            {
                action_menulist.Add(new MenuItem
                {
                    Command = PostAllotmentsCommand,
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Large,
                    Label = "Allotments",
                    Icon = "AllotmentsGeometry"
                });
            }

            if (ActionsVisibility.IsSendInitialBalanceVisible)
            {
                action_menulist.Add(new MenuItem
                {
                    Command = SendInitialBalanceDetailsCommand,
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Large,
                    Label = "Send Initial Balance File",
                    Icon = "SendtoOfficeJobGeometry"
                });
            }
            if (ActionsVisibility.IsImportInitialBalanceVisible)
            {
                action_menulist.Add(new MenuItem
                {
                    Command = ImportInitialBalanceDetailsCommand,
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Large,
                    Label = "Import Initial Balance",
                    Icon = "ImportExcelGeometry"
                });
            }
            if (ActionsVisibility.IsExcludeIncludeCrewVisible)
            {
                action_menulist.Add(new MenuItem
                {
                    Command = CrewExcludeIncludeCommand,
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Large,
                    Label = "Exclude/Include Crew",
                    Icon = "CrewEarningDeductionGeometry"
                });
            }

            if (ActionsVisibility.IsEditInitialBalanceVisible)
            {
                action_menulist.Add(new MenuItem
                {
                    Command = EditCrewInitialBalaceCommand,
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Large,
                    Label = "Edit Initial Balance",
                    Icon = "EditGeometry"
                });
            }

            

            if (ActionsVisibility.IsResetPayrollPeriodVisible)
            {
                action_menulist.Add(new MenuItem
                {
                    Command = ResetPayrollPeriodCommand,
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Large,
                    Label = "Reset Pay period",
                    Icon = "CrewChangeGeometry"
                });
            }


            // If no visibility flag is set, the result is an empty list, not null.
            return action_menulist;
        }
        /// <summary>
        /// Builds the right-click menu for the crew row currently selected. Items that need a crew
        /// status are grouped under the crewStatus != null check. Crew Logs, Preview and Crew
        /// Allowances sit outside that group, so they show even with nothing selected, as long as
        /// ActionsVisibility exists. This method returns the new list and does not assign it to
        /// _contextMenuActions.
        /// </summary>
        private List<MenuItem> GetContextMenuActions()
        {
            // Any previously built context list is emptied and released before a new one is made,
            // so items from the last selection are not kept in that field.
            if (_contextMenuActions != null)
            {
                _contextMenuActions.Clear();
                _contextMenuActions = null;
            }

            List<MenuItem> context_menulist = new List<MenuItem>();

            // The status is read once, up front. Every status test below uses this snapshot, not
            // the live selection.
            var crewStatus = GetSelectedCrewStatus();

            // If ActionsVisibility is null, the method skips every item and returns an empty list.
            if (ActionsVisibility is not null)
            {
                // This test uses _status, the whole payroll's status, not the crew's. Sync Crew
                // Data is offered for Approved, InProgress or Hold payrolls whether or not a crew
                // row is selected.
                if (_status == PayrollStatus.Approved || _status == PayrollStatus.InProgress || _status == PayrollStatus.Hold)
                {
                    if (ActionsVisibility.IsSyncCrewListVisible)
                    {
                        context_menulist.Add(new MenuItem
                        {
                            Command = SyncSelectedCrewDataCommand,
                            Label = "Sync Crew Data",
                            Icon = "SyncGeometry"
                        });
                    }
                }


                // A null status means no row is selected, or the selected row has a blank status
                // string. In that case every crew-specific item is skipped.
                if (crewStatus != null)
                {

                    if (ActionsVisibility.IsCrewAllotmentSummaryVisible)
                    {
                        context_menulist.Add(new MenuItem
                        {
                            Command = CrewAllotmentSummaryCommand,
                            Label = "Crew Allotment Summary",
                            Icon = "ViewGeometry"
                        });
                    }

                    // crewStatus.Value is safe here because of the null check above. The other
                    // CheckCrewStatusFor helpers take the nullable value directly.
                    if (CheckCrewStatusForAddAdjustment(crewStatus.Value))
                    {
                        if (ActionsVisibility.IsAddAdjustmentVisible)
                        {
                            context_menulist.Add(new MenuItem
                            {
                                Command = AddAdjustmentCommand,
                                Label = "Add Adjustment",
                                Icon = "PlusGeometry"
                            });
                        }
                    }

                    if (CheckCrewStatusForEditOpeningBalance(crewStatus.Value))
                    {
                        if (ActionsVisibility.IsEditOpeningBalanceVisible)
                        {
                            context_menulist.Add(new MenuItem
                            {
                                Command = EditSingleCrewOpeningBalanceCommand,
                                Label = "Edit Opening Balance",
                                Icon = "EditGeometry"
                            });
                        }
                    }

                    // For Processed crew, both payslip download variants are controlled by the
                    // same IsViewCrewPaySlipVisible flag. They therefore appear or vanish
                    // together.
                    if(crewStatus == PayrollStatus.Processed)
                    {
                        {
                            if (ActionsVisibility.IsViewCrewPaySlipVisible)
                            {
                                context_menulist.Add(new MenuItem()
                                {
                                    Label = "Payslip Download As Individual Files",
                                    Command = DownloadPayslipsIndividualCommand,
                                    Icon = new EvraTo.Framework.Common.Model.Icons.ResourceIcon("ViewGeometry")
                                });
                            }
                            if (ActionsVisibility.IsViewCrewPaySlipVisible)
                            {
                                context_menulist.Add(new MenuItem()
                                {
                                    Label = "Payslip Download As Zip",
                                    Command = DownloadPayslipsInZipCommand,
                                    Icon = new EvraTo.Framework.Common.Model.Icons.ResourceIcon("ViewGeometry")
                                });
                            }

                        }

                        // The APS payslip item needs the on-board detail view to be showing and
                        // its selected grid row to have an entity whose APSPayslipEttId is
                        // non-null and non-empty. When the earning/deduction list is showing
                        // instead, it is never offered.
                        if (IsCrewOnBoardDetailsViewVisible && CrewViewModel != null && CrewViewModel.GetCrewGridListSelectedItem() != null
                            && CrewViewModel.GetCrewGridListSelectedItem().Entity != null
                            && CrewViewModel.GetCrewGridListSelectedItem().Entity.APSPayslipEttId != null
                            && CrewViewModel.GetCrewGridListSelectedItem().Entity.APSPayslipEttId.Any())
                        {
                            if (ActionsVisibility.IsViewCrewPaySlipVisible)
                            {
                                context_menulist.Add(new MenuItem()
                                {
                                    Command = ViewAPSPaySlipCommand,
                                    Label = "Download APS Payslip",
                                    Icon = "DownloadGeometry"
                                });
                            }
                        }
                        if (ActionsVisibility.IsRegenerateCrewPayslipVisible)
                        {
                            context_menulist.Add(new MenuItem()
                            {
                                Command = RegenerateCrewPayslipCommand,
                                Label = "Regenerate Crew Payslip",
                                Icon = "ReviseContractGeometry"
                            });
                        }

                    }

                    // The item is added when the helper accepts the status and the matching
                    // visibility flag is on.
                    if (CheckCrewStatusForCrewPayslipWithoutPassword(crewStatus))
                    {
                        if (ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible)
                        {
                            context_menulist.Add(new MenuItem()
                            {
                                Command = ViewCrewPayslipWithoutPasswordCommand,
                                Label = "Preview Payslip",
                                Icon = "ViewGeometry"
                            });
                        }
                    }

                    // View Transaction is limited to crew in Approved, FailedProcessed or
                    // InProgress status.
                    if (crewStatus == PayrollStatus.Approved || 
                        crewStatus == PayrollStatus.FailedProcessed || 
                        crewStatus == PayrollStatus.InProgress)
                    {
                        if (ActionsVisibility.IsViewTransactionVisible)
                        {
                            context_menulist.Add(new MenuItem()
                            {
                                Command = ViewTransactionCommand,
                                Label = "View Transaction",
                                Icon = "ViewGeometry"
                            });
                        }
                    }

                    // Edit Crew Inputs requires both an accepted status and a true result from
                    // CheckCrewSelected. The status alone is not enough.
                    if (CheckCrewStatusForEditStaticInput(crewStatus) && CheckCrewSelected())
                    {
                        if (ActionsVisibility.IsEditStaticInputsVisible)
                        {
                            context_menulist.Add(new MenuItem()
                            {
                                Command = EditSingleCrewInputCommand,
                                Label = "Edit Crew Inputs",
                                Icon = "EditGeometry"
                            });
                        }
                    }

                    if (ActionsVisibility.IsViewCrewSummaryVisible)
                    {
                        context_menulist.Add(new MenuItem()
                        {
                            Command = ViewCrewSummaryCommand,
                            Label = "View Crew Summary",
                            Icon = "ViewGeometry"
                        });
                    }
                    if (CheckCrewStatusForRollbackOffsigner(crewStatus))
                    {
                        if (ActionsVisibility.IsRollbackOffsignerVisible)
                        {
                            context_menulist.Add(new MenuItem()
                            {
                                Command = RollbackOffsignerCommand,
                                Label = "Rollback Offsigner",
                                Icon = "RollbackGeometry"
                            });
                        }
                    }

                    if (CheckCrewStatusForResetCrew(crewStatus))
                    {
                        if (ActionsVisibility.IsResetCrewVisible)
                        {
                            context_menulist.Add(new MenuItem()
                            {
                                Command = ResetCrewCommand,
                                Label = "Reset Crew",
                                Icon = "CrewChangeGeometry"
                            });
                        }
                    }


                    // Portage download requires a selected crew whose status is Offsigner,
                    // MarkedForOffsigning or Processed.
                    if (CheckCrewSelected() && 
                        (crewStatus == PayrollStatus.Offsigner || 
                        crewStatus == PayrollStatus.MarkedForOffsigning || 
                        crewStatus == PayrollStatus.Processed))
                    {
                        if(ActionsVisibility.IsDownloadCrewPortageBillVisible)
                        {
                            context_menulist.Add(new MenuItem()
                            {
                                Command = DownloadOffsignerPortageBillCommand,
                                Label = "Download Portage",
                                Icon = "DownloadGeometry"
                            });
                        }
                    }

                    // Re-Run is offered for Extra, InWaiting, Hold or Aborted crew.
                    if (crewStatus == PayrollStatus.Extra || crewStatus == PayrollStatus.InWaiting || crewStatus == PayrollStatus.Hold || crewStatus == PayrollStatus.Aborted)
                    {
                        if (ActionsVisibility.IsReRunCrewVisible)
                        {
                            context_menulist.Add(new MenuItem()
                            {
                                Command = ReRunCrewCommand,
                                Label = "Re-Run",
                                Icon = "RequestRevisionGeometry"
                            });
                        }
                    }

                }

                // The following three items depend only on their visibility flags, not on any crew
                // selection or status.
                if (ActionsVisibility.IsCrewLogVisible)
                {
                    context_menulist.Add(new MenuItem()
                    {
                        Command = CrewLogCommand,
                        Label = "Crew Logs",
                        Icon = "EngineLogBook"
                    });
                }

                if (ActionsVisibility.IsPreViewdPortageBillVisible)
                {
                    context_menulist.Add(new MenuItem()
                    {
                        Command = PreviewPortageBillCommand,
                        Label = "Preview",
                        Icon = "DownloadGeometry"
                    });
                }
                if (ActionsVisibility.IsViewCrewAllowanceVisible)
                {

                    context_menulist.Add(new MenuItem()
                    {
                        Command = CrewAllowanceCommand,
                        Label = "Crew Allowances",
                        Icon = "ViewGeometry"
                    });
                }
            }
            return context_menulist;
        }
        /// <summary>
        /// Returns the selected crew's PayrollStatus from whichever grid is on screen. It returns
        /// null when the selection check fails or the status text is blank.
        /// </summary>
        private PayrollStatus? GetSelectedCrewStatus()
        {
            PayrollStatus? result = default;
            string? selectedCrewStatus = "";

            // In the on-board detail view the status comes from the crew grid's PaymentStatusId.
            // Otherwise it comes from the earning/deduction row's CrewStatus. In both cases the
            // value is read only when the matching ExcludeCheck method returns true.
            if (IsCrewOnBoardDetailsViewVisible)
            {
                selectedCrewStatus = this.CrewGridListSelectedItemExcludeCheck() ? CrewViewModel.GetCrewGridListSelectedItem().PaymentStatusId : null;
            }
            else
            {
                selectedCrewStatus = this.EarningDeductionListSelectedItemExcludeCheck() ? this.GetEarningDeductionListSelectedItem().CrewStatus : null;
            }

            if (!string.IsNullOrWhiteSpace(selectedCrewStatus))
            {
                // The stored value is a key, not an enum name. EnumsHelper maps the key to the
                // member name of PayrollStatus, and Enum.Parse turns that name into the value.
                // Enum.Parse throws if the returned name does not match a member.
                result = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), selectedCrewStatus));
            }

            return result;
        }
        /// <summary>
        /// Does the same job as GetSelectedCrewStatus, but for the extra-crew grids. It uses the
        /// after-process list in the detail view and the before-process list otherwise.
        /// </summary>
        private PayrollStatus? GetSelectedExtraCrewStatus()
        {
            PayrollStatus? result = default;
            string? selectedCrewStatus = "";

            if (IsCrewOnBoardDetailsViewVisible)
            {
                // The selected-item getter is called twice, once for the null test and once to
                // read the status. Both calls must return the same row.
                selectedCrewStatus = GetExtraCrewAfterProcessSelectedItem() != null ? GetExtraCrewAfterProcessSelectedItem().PaymentStatusId : null;
            }
            else
            {
                selectedCrewStatus = GetExtraCrewBeforeProcessSelectedItem() != null ? GetExtraCrewBeforeProcessSelectedItem().CrewStatus : null;
            }

            if (!string.IsNullOrWhiteSpace(selectedCrewStatus))
            {
                result = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), selectedCrewStatus));
            }

            return result;
        }
        /// <summary>
        /// Builds the log menu with up to two Large items, in the order shown. Like GetActions, it
        /// reads ActionsVisibility without a null check.
        /// </summary>
        private List<MenuItem> GetLogActions()
        {
            List<MenuItem> log_menulist = new List<MenuItem>();

            if (ActionsVisibility.IsEarningDeductionSummaryVisible)
            {
                log_menulist.Add(new MenuItem
                {
                    Command = EarningDeductionSummaryCommand,
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Large,
                    Label = "Earn/Deduct Summary",
                    Icon = "CrewEarningDeductionGeometry"
                });
            }
            if (ActionsVisibility.IsVesselLogVisible)
            {
                log_menulist.Add(new MenuItem
                {
                    Command = VesselLogCommand,
                    DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Large,
                    Label = "Logs",
                    Icon = "ManageSiteDetailsGeometry"
                });
            }

            return log_menulist;
        }

        /// <summary>
        /// Collects client, vessel, currency and frequency details plus the next payroll's start
        /// and end dates, then opens the open-payroll dialog. If _tempobj is null, nothing happens,
        /// and no warning is shown.
        /// </summary>
        private void NavigateToOpenPayrollDialogView()
        {
            var parameters = new Dictionary<string, object>();
            if (_tempobj is not null)
            {

                // The frequency id is compared against two fixed ids. A match sets the monthly
                // flag, which changes how the dates below are computed.
                bool IsFrequencyIdMonthly = _payFrequencyId == "GLAS00000001" ||
                    _payFrequencyId == "GLAS00000004";
                int frequency = 0;

                // The day count is the text between the first slash and the first closing bracket
                // of PayFrequency. For example, text ending in "/14)" gives 14. If PayFrequency is
                // null, frequency stays 0.
                if (PayFrequency is not null)
                {
                    var bIndex = PayFrequency.IndexOf("/");
                    var bIndex2 = PayFrequency.IndexOf(")");

                    var sIndex = bIndex + 1;
                    var sIndex2 = bIndex2 - bIndex - 1;

                    // sIndex2 is the length of the slice, not its end index. Substring throws if
                    // the bracket comes before the slash, and Convert.ToInt32 throws if the slice
                    // is not numeric.
                    frequency = Convert.ToInt32(PayFrequency.Substring(sIndex, sIndex2));
                }

                parameters.Add("ClientName", ClientName);
                parameters.Add("VesselName", _tempobj.VesselName);
                parameters.Add("ClientId", _tempobj.ClientIdentifier);
                parameters.Add("ClientStartDate", _tempobj.ClientStartDate);
                parameters.Add("CurId", VesselCurrency);
                parameters.Add("IsFrequencyIdMonthly", IsFrequencyIdMonthly);
                parameters.Add("Frequency", frequency);
                parameters.Add("IsDirectEmploymentClient", false);

                // When periods already exist, the next period follows the latest PayPeriodEndDate
                // and the dates are locked (IsEnableEdit false). With no periods, the client start
                // date is used and the dates stay editable.
                if (PayPeriodList != null && PayPeriodList.Any())
                {
                    DateTime max = PayPeriodList.Max(x => x.PayPeriodEndDate);

                    var month = max.Month;

                    // The monthly case moves one month past the latest end date and spans that
                    // whole month. For example, a latest end of 31 Jan gives maxDate in February,
                    // so the period runs from 1 Feb to the last day of February. The month
                    // variable above is not used.
                    var maxDate = max.AddMonths(1);
                    parameters.Add("IsEnableEdit", false);
                    if (IsFrequencyIdMonthly)
                    {
                        parameters.Add("PayrollStartDate", new DateTime(maxDate.Year, maxDate.Month, 1));
                        parameters.Add("PayrollEndDate", new DateTime(maxDate.Year, maxDate.Month, DateTime.DaysInMonth(maxDate.Year, maxDate.Month)));
                    }
                    else
                    {
                        // The non-monthly case starts the day after the latest end date, with the
                        // time of day dropped. The end is frequency days after that start. For
                        // example, an end of 14 Mar with frequency 7 gives 15 Mar to 22 Mar.
                        DateTime nextStart = new DateTime(max.Year, max.Month, max.Day).AddDays(1);
                        parameters.Add("PayrollStartDate", nextStart);
                        parameters.Add("PayrollEndDate", nextStart.AddDays(frequency));
                    }
                    VMService.ModuleNavigationService.GrossPayroll.NavigateOpenPayrollDialogView_MV(NavigationContext, parameters);
                }
                else
                {
                    // For a first period, a missing ClientStartDate stops navigation and shows a
                    // warning instead.
                    if (_tempobj != null && _tempobj.ClientStartDate != null)
                    {
                        DateTime max = _tempobj.ClientStartDate.Value;
                        var month = max.Month;
                        parameters.Add("IsEnableEdit", true);
                        // For a monthly first period, the dates cover the whole calendar month
                        // that contains the client start date. For example, a start of 10 May
                        // gives 1 May to 31 May. maxDate is computed but not used.
                        if (IsFrequencyIdMonthly)
                        {
                            var maxDate = max.AddMonths(1);
                            parameters.Add("PayrollStartDate", new DateTime(max.Year, max.Month, 1));
                            parameters.Add("PayrollEndDate", new DateTime(max.Year, max.Month, DateTime.DaysInMonth(max.Year, max.Month)));
                        }
                        else
                        {
                            // For a non-monthly first period, the client start date is used as is,
                            // and the end is that date plus frequency days.
                            parameters.Add("PayrollStartDate", _tempobj.ClientStartDate.Value);
                            parameters.Add("PayrollEndDate", _tempobj.ClientStartDate.Value.AddDays(frequency));
                        }
                        VMService.ModuleNavigationService.GrossPayroll.NavigateOpenPayrollDialogView_MV(NavigationContext, parameters);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Start Date is not set for selected client.");
                    }
                }
            }

        }
        /// <summary>
        /// Handles an OpenPayrollRequest message by reloading the screen, and ignores a null
        /// message.
        /// </summary>
        private void RefreshPayrollTrackerDetails(OpenPayrollRequest message)
        {
            if (message != null)
            {
                // The new PayId is stored before Refresh runs, so the value is in place while
                // Refresh executes.
                _importPayPeriodId = message.PayId;
                Refresh(Parameter);
            }
        }
        /// <summary>
        /// Reloads the search results after posting to accounts, but only when the message carries
        /// a non-empty PayId.
        /// </summary>
        private void RefreshPayrollAfterPostToAccount(PostToAccountRequest message)
        {
            if (message != null && !string.IsNullOrEmpty(message.PayId))
            {
                SearchData();
            }
        }
        /// <summary>
        /// Reloads the visible crew summary after inputs are edited, then reloads the
        /// include/exclude summary. None of these tasks is awaited, so the method returns before
        /// the data arrives.
        /// </summary>
        private void RefreshPayrollAfterEditInputs(bool token)
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                // The detail view delegates its refresh to CrewViewModel. The list view refreshes
                // EarningDeductionList only when CanSearch allows it.
                var refreshTask = CrewViewModel.RefreshPayrollSummaryList();
            }
            else
            {
                if (CanSearch()) // refresh only summary page
                {
                    EarningDeductionList.Refresh();
                }
            }
            // The include/exclude summary is refreshed in both views, using the current shared
            // cancellation token.
            var summaryTask = GetCrewIncludeExcludeSummary(GetCurrentCancellationToken());
        }
        /// <summary>
        /// Handles a newly added extra crew member by fetching just that crew's transactions and
        /// then showing the extra-crew grid. As async void, callers cannot await it or catch its
        /// exceptions.
        /// </summary>
        private async void RefreshPayrollAfterAddingExtraCrew(string pecId)
        {
            _selectedExtraCrewId = pecId;
            // _isFetchAfterAddCrew is true only while the fetch below runs, and it is reset after
            // the await.
            _isFetchAfterAddCrew = true;
            // The fetch request is narrowed to a single PecIds entry, the new crew member's id, so
            // only that crew is fetched.
            FetchExtraCrewSummaryRequest.PecIds = new List<string>() { pecId };
            await FetchExtraCrewTransactionDetails();

            _isFetchAfterAddCrew = false;

            // If the extra-crew view is already active, the grid is shown directly. Otherwise the
            // method only sets IsExtra to true and does not call ShowExtraCrewOpenPayrollGrid.
            if (IsExtra)
            {
                ShowExtraCrewOpenPayrollGrid(true);
            }
            else
            {
                IsExtra = true;
            }

        }
        /// <summary>
        /// History is available only when a pay period is selected and its PayId is non-empty.
        /// </summary>
        private bool CanPayrollHistory()
        {
            return PayPeriodListSelectedItem != null && !string.IsNullOrEmpty(PayPeriodListSelectedItem.PayId);
        }
        /// <summary>
        /// Starts loading history for the selected period without awaiting it. An empty PayId is
        /// filtered out inside GetPayrollHistoryByPayId.
        /// </summary>
        private void GetPayrollHistory()
        {
            if (PayPeriodListSelectedItem != null)
            {
                var historyTask = GetPayrollHistoryByPayId(PayPeriodListSelectedItem.PayId);
            }
        }
        /// <summary>
        /// Loads the audit log for a pay period into PayrollHistoryList. The list is created on
        /// first use and emptied on later calls. A busy marker is shown while the service call
        /// runs.
        /// </summary>
        private async Task GetPayrollHistoryByPayId(string payId)
        {
            if (!string.IsNullOrEmpty(payId))
            {
                List<Contracts.Custom.GrossPayroll.PayrollAuditLogResponse> result = null;



                // The list is cleared before the call, so it shows empty, not stale rows, while
                // loading or if nothing is returned.
                if (PayrollHistoryList == null)
                {
                    PayrollHistoryList = new SpecialisedObservableCollection<Contracts.Custom.GrossPayroll.PayrollAuditLogResponse>();
                }
                else
                {
                    PayrollHistoryList.Clear();

                    PayrollHistoryList.CleanupItemsOnUI();
                }
                // The previous shared token is released before the current one is taken for this
                // request, and the result is then requested through GrossPayrollServiceCoreAPI.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                // RemoveIsBusy is in the finally block, so the busy marker is cleared even when
                // the call is cancelled or throws.
                PayrollHistoryList.AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollProcessHistory(payId, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    PayrollHistoryList.RemoveIsBusy();
                }

                // After a cancellation, result stays null and the list is left empty.
                if (result != null && result.Any())
                {
                    PayrollHistoryList.AddRange(result);
                }
            }
        }
        /// <summary>
        /// Starts loading accumulator data for one crew without awaiting it. A blank crewId does
        /// nothing.
        /// </summary>
        private void GetCrewMultiVesselAccumulativeInfo(string crewId)
        {
            if (!string.IsNullOrWhiteSpace(crewId))
            {
                Task task = GetAccumulativeInfoAsync(crewId);
            }
        }
        /// <summary>
        /// Replaces AccumulatorList with the selected crew's accumulator details for the selected
        /// pay period. If _tempobj is missing, no period is selected, or the PayId is blank, the
        /// existing list is left untouched.
        /// </summary>
        private async Task GetAccumulativeInfoAsync(string crewId)
        {
            List<Contracts.Custom.GrossPayroll.CrewAccumulatorDetail> result = null;

            if (_tempobj != null && PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId))
            {
                var request = new EvraTo.Contracts.Custom.GrossPayroll.PayrollCrewDetailRequest
                {
                    ClientId = _tempobj.ClientIdentifier,
                    PayPeriodStartDate = PayPeriodListSelectedItem.PayPeriodStartDate,
                    PayPeriodId = PayPeriodListSelectedItem.PayId,
                    CrewId = crewId /*This is to get data for selected crew (PEC_ID) only.*/
                };
                // The old collection is cleaned up and dropped, and a new instance takes its
                // place, instead of the same collection being cleared.
                if (AccumulatorList != null)
                {
                    AccumulatorList.Cleanup();
                    AccumulatorList = null;
                }
                AccumulatorList = new SpecialisedObservableCollection<CrewAccumulatorDetailViewModel>();

                // This method gets its token from CreateCurrentCancelationToken after releasing
                // the previous one, while the history load uses GetCurrentCancellationToken.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AccumulatorList.AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAccumulatorDetails_MV(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    AccumulatorList.RemoveIsBusy();
                }

                if (result != null && result.Any())
                {
                    // Each returned detail is wrapped in a CrewAccumulatorDetailViewModel that
                    // shares this view's NavigationContext. On cancellation or an empty result,
                    // the new list stays empty.
                    AccumulatorList.AddRange(result.Select(x => new CrewAccumulatorDetailViewModel(x, NavigationContext)));
                }
            }
        }
    }
}
