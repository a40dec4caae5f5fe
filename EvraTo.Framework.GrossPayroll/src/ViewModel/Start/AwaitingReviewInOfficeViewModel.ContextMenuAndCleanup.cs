/*
 * Builds the context menu for the awaiting-review payroll grid and runs the actions behind several
 * of its entries. The actions covered here are payslip regeneration and preview, opening-balance
 * editing, and closing payroll periods, followed by teardown of the view model's state. Closing is
 * a two-step path: GetCrewSummaryDetail validates crew payment modes, then either opens a summary
 * dialog or calls ClosePayrollPeriods directly. The dialog parameters carry ClosePayrollPeriods as
 * their close action. The service-calling methods share the cancellation token from the base class
 * and the AddIsBusy/RemoveIsBusy busy counter, and results land in fields such as
 * _payslipResultResponse and _closePayrollResponse. Cleanup unhooks the notification and messenger
 * subscriptions and nulls the collected state before handing off to base.Cleanup.
 */
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Spire.Pdf.Security;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public partial class AwaitingReviewInOfficeViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Returns a new list on every call, adding one item for each ActionVisibility flag that is
        /// set. The order of the checks below is the order the items appear in the menu, and if no
        /// flag is set the result is an empty list.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            List<MenuItem> menuItem = new List<MenuItem>();

            // ActionVisibility is dereferenced without a null check, and Cleanup sets it to null,
            // so this method can only run before Cleanup.
            if (ActionVisibility.IsSyncFromOnboardVisible)
            {
                menuItem.Add(
                    new MenuItem { Command = SyncFromOnboardCommand, Label = "Sync from Onboard", Icon = "SyncGeometry" }

                );
            }

            if (ActionVisibility.IsCrewTransactionVisible)
            {
                menuItem.Add(
                new MenuItem { Label = "Crew Transaction", Command = ViewCrewTransactionCommand, Icon = new ResourceIcon("CrewTransactionGeometry"), EllipseSize = 15.0 }
                    );
            }

            if (ActionVisibility.IsCrewContractVisible)
            {
                menuItem.Add(
                new MenuItem { Label = "View Crew Contract", Command = CrewContractsCommand, Icon = new ResourceIcon("ViewGeometry"), EllipseSize = 15.0 });
            }

            if (ActionVisibility.IsApproveTransactionVisible)
            {
                menuItem.Add(
                  new MenuItem { Label = "Approve Transaction", Command = ApprovedTransactionCommand, Icon = new ResourceIcon("IssueInvoiceGeometry"), EllipseSize = 15.0 });
            }

            if (ActionVisibility.IsImportVisible)
            {
                menuItem.Add(
               new MenuItem { Label = "Import OnBoard TXN", Command = OnboardTransactionCommand, Icon = new ResourceIcon("ImportExcelGeometry"), EllipseSize = 15.0 });
            }

            if (ActionVisibility.IsImportAllotmentVisible)
            {
                menuItem.Add(
               new MenuItem { Label = "Import Allotment", Command = ImportAllotmentCommand, Icon = new ResourceIcon("ImportExcelGeometry"), EllipseSize = 15.0 });
            }

            if (ActionVisibility.IsEarningDeductionSummaryVisible)
            {
                menuItem.Add(
                new MenuItem { Label = "Earn/Deduct Summary", Command = EarnDeductSummaryCommand, Icon = new ResourceIcon("InvoiceGeometry"), EllipseSize = 15.0 });
            }

            if (ActionVisibility.IsReRunVisible)
            {
                menuItem.Add(
                new MenuItem { Label = "Re-Run", Command = ReRunCommand, Icon = new ResourceIcon("RequestRevisionGeometry"), EllipseSize = 15.0 });
            }

            if (ActionVisibility.IsSendAllotmentVisible)
            {
                menuItem.Add(
               new MenuItem { Command = SendAllotmentCommand, Label = "Send Allotment File", Icon = "SendtoOfficeJobGeometry", EllipseSize = 15.0 });

            }

            if (ActionVisibility.IsSendToMasterVisible)
            {
                menuItem.Add(
                 new MenuItem { Label = "Send Transaction File", Command = SendFileToMasterCommand, Icon = new ResourceIcon("SendtoOfficeJobGeometry"), EllipseSize = 15.0 });
            }

            if (ActionVisibility.IsDownloadPortageBillVisible)
            {
                menuItem.Add(
                 new MenuItem { Label = "Download Portage", Command = DownloadPortageBillCommand, Icon = new ResourceIcon("DownloadGeometry"), EllipseSize = 15.0 });
            }

            if (ActionVisibility.IsSendPortageToMasterVisible)
            {
                menuItem.Add(
                    new MenuItem { Label = "Send Portage To Master", Command = SendPortageToMasterCommand, Icon = new ResourceIcon("SendtoOfficeJobGeometry"), EllipseSize = 15.0 });
            }

            if (ActionVisibility.IsGeneratePaySlipVisible)
            {
                menuItem.Add(
                new MenuItem { Label = "Generate Payslip", Command = GeneratePaySlipCommand, Icon = new ResourceIcon("InvoiceGeometry"), EllipseSize = 15.0 });
            }

            // This flag and the next check test the same value, so the individual-file download
            // and the zip download always appear or vanish together.
            if (ActionVisibility.IsViewPaySlipVisible)
            {
                menuItem.Add(
                new MenuItem { Label = "Payslip Download As Individual Files", Command = DownloadPayslipsIndividualCommand, Icon = new ResourceIcon("ViewGeometry") });
            }

            if (ActionVisibility.IsViewPaySlipVisible)
            {

                menuItem.Add(
                 new MenuItem { Label = "Payslip Download As Zip", Command = DownloadPayslipsInZipCommand, Icon = new ResourceIcon("ViewGeometry") });
            }

            if (ActionVisibility.IsCloseCurrentPeriodVisible)
            {
                menuItem.Add(
                new MenuItem { Label = "Close Current Pay Period", Command = ClosePeriodCommand, Icon = new ResourceIcon("CloseRequestGeometry"), EllipseSize = 15.0 });
            }

            if (ActionVisibility.IsUnlockCurrentPeriodVisible)
            {
                menuItem.Add(
                new MenuItem { Label = "Unlock Pay Period", Command = UnlockPeriodCommand, Icon = new ResourceIcon("ResetPasswordGeometry"), EllipseSize = 15.0 });
            }

            if (ActionVisibility.IsCreateMemoVisible)
            {
                menuItem.Add(
                new MenuItem { Label = "Create Memo", Command = CreateMemoCommand, Icon = new ResourceIcon("MemoGeometry"), EllipseSize = 15.0 });
            }

            if (ActionVisibility.IsRegeneratePayPeriodPayslipVisible)
            {
                menuItem.Add(
                new MenuItem { Label = "Regenerate Payslip", Command = RegeneratePayPeriodPayslipCommand, Icon = new ResourceIcon("ReviseContractGeometry"), EllipseSize = 15.0 });
            }

            if (ActionVisibility.IsViewPeriodPayslipWithoutPasswordVisible)
            {
                menuItem.Add(
                new MenuItem { Label = "Preview Payslip", Command = ViewPeriodPayslipWithoutPasswordCommand, Icon = new ResourceIcon("ViewGeometry"), EllipseSize = 15.0 });
            }

            if (ActionVisibility.IsEditOpeningBalanceVisible)
            {
                menuItem.Add(
                new MenuItem { Label = "Edit Opening Balance", Command = EditMultipleCrewOpeningBalanceCommand, Icon = new ResourceIcon("EditGeometry"), EllipseSize = 15.0 });
            }

            // The preview entry is added last, so when visible it is always the final menu item.
            if (ActionVisibility.IsPreViewdPortageBillVisible)
            {
                menuItem.Add(
                    new MenuItem { Command = PreviewPortageBillCommand, Label = "Preview", Icon = "DownloadGeometry" }
                );
            }

            return menuItem;
        }


        /// <summary>
        /// Stores the fetched scales in _staticPayScaleItem. On cancellation the field keeps
        /// whatever value it had before, and any other exception reaches the caller awaiting this
        /// Task.
        /// </summary>
        public async Task GetStaticPayscales()
        {
            try
            {
                // Takes the current token without releasing it first, so this call shares the
                // token of whichever operation currently owns it.
                _staticPayScaleItem = await VMService.DataService.CrewingDataserviceAPI.GetStaticPayscales(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
        }
        /// <summary>
        /// Reuses the payslip preview path with the regenerate switch on instead of building a
        /// separate flow.
        /// </summary>
        private void RegeneratePayrollPreview()
        {
            GeneratePaySlipPreview(isRegenerate: true);
        }
        /// <summary>
        /// Requests regeneration of existing payslips for every selected row. Because the method is
        /// async void, only the cancellation handled below is dealt with here.
        /// </summary>
        private async void RegeneratePayPeriodPayslip()
        {
            // Each selected row must already carry a PayEttId. For example, with three rows
            // selected and one blank PayEttId, the error alert below is shown and nothing is sent.
            // An empty selection passes All and sends an empty request list.
            if (EarningDeductionList != null && EarningDeductionList.SelectedItems != null && EarningDeductionList.SelectedItems.All(x => !string.IsNullOrWhiteSpace(x.PayEttId)))
            {
                // Releases the previous token before fetching one, so this call runs on a fresh
                // token rather than one left over from an earlier operation.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                // Builds one request per selected row with only PayId and the regenerate stage
                // set; CrewDetails is left null.
                List<EvraTo.Contracts.Custom.GrossPayroll.PayrollPayslipRequest> request = new List<EvraTo.Contracts.Custom.GrossPayroll.PayrollPayslipRequest>();
                foreach (var selectedItem in EarningDeductionList.SelectedItems)
                {
                    request.Add(new EvraTo.Contracts.Custom.GrossPayroll.PayrollPayslipRequest
                    {
                        PayId = selectedItem.PayId,
                        CrewDetails = null,
                        PayslipGenerationFlag = PayslipGenerationStage.RegeneratePayslip
                    });
                }

                // The busy counter is raised before the call and lowered in finally, so the
                // indicator clears even when the call is cancelled or throws.
                AddIsBusy();
                try
                {
                    _payslipResultResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePaySlip(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Success is judged only by a non-empty response list; a null or empty result is
                // reported as a failed regeneration.
                if (_payslipResultResponse != null && _payslipResultResponse.Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Prompt, "Payslip regeneration started.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Payslip regeneration failed.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Existing pay period payslip not found for some pay periods.");
            }
        }
        /// <summary>
        /// The guard checks only that a single SelectedItem exists, but requests are built from
        /// SelectedItems, so every selected row gets its own request with the no-password viewing
        /// stage.
        /// </summary>
        private async void ViewPeriodPayslipWithoutPassword()
        {
            if (EarningDeductionList != null && EarningDeductionList.Any() && EarningDeductionList.SelectedItem != null)
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                List<EvraTo.Contracts.Custom.GrossPayroll.PayrollPayslipRequest> request = new List<EvraTo.Contracts.Custom.GrossPayroll.PayrollPayslipRequest>();
                foreach (var selectedItem in EarningDeductionList.SelectedItems)
                {
                    request.Add(new EvraTo.Contracts.Custom.GrossPayroll.PayrollPayslipRequest
                    {
                        PayId = selectedItem.PayId,
                        CrewDetails = null,
                        PayslipGenerationFlag = PayslipGenerationStage.ViewPayslipWithoutPassword
                    });
                }

                AddIsBusy();
                try
                {
                    _payslipResultResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePaySlip(request, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A non-empty response only means the download process was started; the alert
                // tells the user the file will arrive later.
                if (_payslipResultResponse != null && _payslipResultResponse.Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Prompt, "Payslip will get downloaded soon.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Initiation of payslip download process failed.");
                }
            }
            else
            {
                // Reached when the list is null or empty or no row is selected.
                VMService.DialogService.AlertOnUI(MessageType.Warning, "File not found.");
            }
        }
        /// <summary>
        /// Checks that the previous pay period is closed before opening the opening-balance editor
        /// for the selected row. Only SelectedItem's PayId is sent to the check.
        /// </summary>
        private async void EditMultipleCrewOpeningBalance()
        {
            if (EarningDeductionList != null && EarningDeductionList.Any() && EarningDeductionList.SelectedItem != null)
            {
                AddIsBusy();
                List<string> payIds = new List<string>() { EarningDeductionList.SelectedItem.PayId };
                List<EvraTo.Contracts.Custom.GrossPayroll.PreviousPayPeriodResponse> previousPayperiod = null;
                try
                {
                    // Any entry returned names a pay period whose previous period is still open,
                    // and a single such entry blocks the edit.
                    previousPayperiod = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckPreviousPayPeriodClosed(payIds, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (previousPayperiod != null && previousPayperiod.Any())
                {
                    foreach (var payPeriod in previousPayperiod)
                    {
                        // One alert is raised for each blocking pay period, so two open
                        // predecessors give two separate error dialogs.
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Cannot edit opening balance of crew(s) for pay period {payPeriod.PayName} as previous pay period is not closed.");
                    }
                }
                else
                {
                    // _startDate and _endDate must hold values; reading Value on an empty nullable
                    // throws InvalidOperationException. TransactionMonth takes the start date, so
                    // the month is taken from where the range begins.
                    EvraTo.Contracts.Custom.GrossPayroll.PayrollSummaryRequest request = new EvraTo.Contracts.Custom.GrossPayroll.PayrollSummaryRequest
                    {
                        FromDate = _startDate.Value,
                        ToDate = _endDate.Value,
                        PayId = EarningDeductionList.SelectedItem.PayId,
                        VesselId = EarningDeductionList.SelectedItem.VesId,
                        TransactionMonth = _startDate.Value,
                        StatusId = _payrollStatusId,

                        ClientId = EarningDeductionList.SelectedItem.ClientId
                    };
                    // The summary request travels to the editor as SharedObject, with the client
                    // id and vessel name passed alongside for the target view.
                    GrossPayrollNavParameter parameter = new GrossPayrollNavParameter { SharedObject = request, ClientSetupId = EarningDeductionList.SelectedItem.ClientId, VesselName = EarningDeductionList.SelectedItem.VesselName };
                    VMService.ModuleNavigationService.GrossPayroll.NavigateToEditCrewOpeningBalance(NavigationContext, parameter);
                }

            }
        }
        /// <summary>
        /// Opens the close-payroll summary dialog with the validation rows; a null or empty
        /// response opens nothing.
        /// </summary>
        private void NavigateClosePayrollSummaryDetailsDialogView(List<ValidateConfirmedPaymentModesResponse> response)
        {
            if (response != null && response.Any())
            {
                // The dialog gets ClosePayrollPeriods as a delegate and the rows with
                // FetchAdditionalDetails set.
                var dialogParameters = new ClosePayrollSummaryNavigationParameter
                {
                    CrewSummaryDetails = response,
                    FetchAdditionalDetails = true,
                    ClosePayrollPeriods = ClosePayrollPeriods
                };
                VMService.ModuleNavigationService.GrossPayroll.NavigateClosePayrollSummaryDetailsDialogView(NavigationContext, dialogParameters);
            }
        }
        /// <summary>
        /// Submits CloseRequest as one batch and reports the outcome. The response field is reset
        /// first, so a cancelled call reports failure instead of reusing an earlier response.
        /// </summary>
        private async void ClosePayrollPeriods()
        {
            _closePayrollResponse = null;
            ReleaseCurrentCancelationToken();
            // Creates a token rather than fetching the current one, after releasing the previous
            // token, so the batch close gets its own cancellation scope.
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // The second argument is passed as false; CloseRequest must already hold the
                // periods chosen for closing.
                _closePayrollResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.ClosePayrollPeriodsBatch(CloseRequest, false, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (_closePayrollResponse != null && _closePayrollResponse.Any())
            {
                // Only the first entry is inspected. A non-blank LongDescription is shown as an
                // error, and a blank one means the close request was accepted.
                if (!string.IsNullOrWhiteSpace(_closePayrollResponse.FirstOrDefault().LongDescription))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, _closePayrollResponse.FirstOrDefault().LongDescription);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Prompt, "Payroll close process request initialized successfully.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Payroll close process request initialization failed.");
            }
        }

        /// <summary>
        /// Wraps the chosen periods in a request with FetchAdditionalDetails on and asks the
        /// service to validate crew payment modes. Returned rows go to the summary dialog; an empty
        /// or null result closes the periods straight away.
        /// </summary>
        private async Task GetCrewSummaryDetail(List<EvraTo.Contracts.Custom.GrossPayroll.PayrollPeriodRequest> closePayrollDetails)
        {
            List<ValidateConfirmedPaymentModesResponse> response = null;
            ClosePayrollPeriodsRequest closePayrollRequest = new ClosePayrollPeriodsRequest() { FetchAdditionalDetails = true, CloseRequest = closePayrollDetails };
            try
            {
                // AddIsBusy sits inside the try, and the finally block still lowers the counter
                // when the cancellation catch returns early.
                AddIsBusy();
                response = await VMService.DataService.GrossPayrollServiceCoreAPI.ValidateCrewSalaryPaymentModes(closePayrollRequest, GetCurrentCancellationToken());

            }
            catch (OperationCanceledException) { return; }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                NavigateClosePayrollSummaryDetailsDialogView(response);
            }
            else
            {
                // A cancelled validation returns above, so only a completed check with no rows
                // goes on to close the periods.
                ClosePayrollPeriods();
            }
        }
        /// <summary>
        /// Tears down the view model: clears and nulls collections, cleans child objects that
        /// support it, unhooks external subscriptions, drops command fields, and calls base.Cleanup
        /// last so the parent runs after this class has released its own state.
        /// </summary>
        public override void Cleanup()
        {
            if (_earningDeductionList != null)
            {
                // The backing list is cleared and cleaned up before the reference is dropped, so
                // its items are released even if something else still holds the list.
                _earningDeductionList.Clear();
                _earningDeductionList.Cleanup();
                _earningDeductionList = null;
            }
            if (_duplicateAllotmentDetails != null)
            {
                _duplicateAllotmentDetails.Clear();
                _duplicateAllotmentDetails = null;
            }
            if (_selectedClient != null)
            {
                _selectedClient.Cleanup();
                _selectedClient = null;
            }
            if (SideFilterView != null)
            {
                SideFilterView.Clear();
                SideFilterView.Cleanup();
                SideFilterView = null;
            }
            if (_selectedMenu != null)
            {
                _selectedMenu = null;
            }
            // inputParameters is only cleared, not nulled, so the collection stays usable after
            // cleanup.
            if (inputParameters != null)
            {
                inputParameters.Clear();
            }

            // Removing the handler needs the same method group that was subscribed. Without it,
            // the notification service's event would keep a reference to this instance and still
            // call RefreshAfterQueuingProcessCompleted after teardown.
            CommonServiceLocator.ServiceLocator.Current.GetInstance<EvraTo.Framework.Common.Services.INotificationService>().OnQueueResponseReceived -= RefreshAfterQueuingProcessCompleted;
            // Messenger unregistration matches on recipient, message type, token string and
            // action, so these tokens must be identical to the ones used at registration or the
            // handlers stay registered.
            Messenger.Default.Unregister<string>(this, "SendAllotmentToken", SendValidAllotments);
            Messenger.Default.Unregister<string>(this, "ImportAllotmentToken", ImportValidAllotments);

            if (EarningDeductionList != null)
            {
                EarningDeductionList.Cleanup();
                EarningDeductionList.Clear();
                EarningDeductionList = null;
            }

            if (ColumnVisibility != null)
            {
                ColumnVisibility.Cleanup();
                ColumnVisibility = null;
            }

            // Once ActionVisibility is null, InitialiseContextMenu can no longer run, so the menu
            // cannot be rebuilt after cleanup.
            if (ActionVisibility != null)
            {
                ActionVisibility.Cleanup();
                ActionVisibility = null;
            }

            if (IconName != null)
            {
                IconName = null;
            }

            // The menu is cleaned up before it is cleared and dropped, so each item's cleanup runs
            // while it is still in the collection.
            if (MasterContextMenu != null)
            {
                MasterContextMenu.Cleanup();
                MasterContextMenu.Clear();
                MasterContextMenu = null;
            }

            if (_crewMissingContractList != null)
            {
                _crewMissingContractList.Cleanup();
                _crewMissingContractList = null;
            }

            if (_payrollProcessRequestIds != null)
            {
                _payrollProcessRequestIds.Clear();
                _payrollProcessRequestIds = null;
            }
            if (_importAllotmentFile != null)
            {
                _importAllotmentFile = null;
            }
            // ICommand
            _getCrewMissingContractListCommand = null;
            // Command backing fields are only dereferenced here, which removes this view model's
            // hold on each command object.
            _viewTransactionCommand = null;
            _openCrewContractDetailscommand = null;
            _refreshCommand = null;
            _printCommand = null;
            _crewContractsCommand = null;
            _approvedTransactionCommand = null;
            _sendFileToMasterCommand = null;
            _reRunCommand = null;
            _downloadPortageBillCommand = null;
            _generatePaySlipCommand = null;
            _createMemoCommand = null;
            _closePeriodCommand = null;
            _unlockPeriodCommand = null;
            _earnDeductSummaryCommand = null;
            _syncFromOnboardCommand = null;
            _importAllotmentCommand = null;
            _sendAllotmentCommand = null;
            _regeneratePayPeriodPayslipCommand = null;
            _viewPeriodPayslipWithoutPasswordCommand = null;
            _editMultipleCrewOpeningBalanceCommand = null;
            _viewPaySlipCommand = null;
            _downloadPayslipsInZipCommand = null;
            _downloadPayslipsIndividualCommand = null;

            // The static pay scales fetched by GetStaticPayscales are dropped, so a later fetch
            // would have to repopulate them.
            if (_staticPayScaleItem != null)
            {
                _staticPayScaleItem = null;
            }
            if (_validPayIdsForApproveAndProcess != null)
            {
                _validPayIdsForApproveAndProcess.Clear();
                _validPayIdsForApproveAndProcess = null;
            }
            if (_invalidAllotmentDetails != null)
            {
                _invalidAllotmentDetails.Clear();
                _invalidAllotmentDetails = null;
            }
            if (_payIds != null)
            {
                _payIds.Clear();
                _payIds = null;
            }
            _PreviewPortageBillCommand = null;
            // The duplicate-allotment popup callbacks are dropped along with the preview command.
            _onCancelDuplicateAllotmentPopup = null;
            _onContinueDuplicateAllotmentPopup = null;
            // CloseRequest is the batch that ClosePayrollPeriods submits; it is cleared and then
            // nulled so the pending close list goes with the view model.
            if (CloseRequest != null)
            {
                CloseRequest.Clear();
                CloseRequest = null;
            }

            // Parent Cleanup
            base.Cleanup();
        }
    }
}
