/*
 * Drives the offsigner payroll actions and the teardown of this view model. Closing periods runs
 * in two steps: GetCrewSummaryDetail validates payment modes and then either opens a summary
 * dialog that holds ClosePayrollPeriods as a callback, or calls it directly. ClosePayrollPeriods
 * sends the shared CloseRequest list and reports the outcome through alerts. Other flows edit crew
 * input for the selected rows, import payroll details after an OB-days confirmation, load static
 * payscales and remove a single extra crew. Each service call is wrapped in AddIsBusy and
 * RemoveIsBusy, and Cleanup unhooks messages and events before releasing fields and commands.
 */
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Notification;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public partial class CrewDetailsOffsignersDetailViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callers cannot await this async void method. It sends CloseRequest, not the list given
        /// to GetCrewSummaryDetail, so CloseRequest must already hold the periods to close.
        /// </summary>
        private async void ClosePayrollPeriods()
        {
            // Reset first so that a cancelled call is reported as a failure rather than reusing an
            // earlier close result.
            _closePayrollResponse = null;
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            try
            {
                _closePayrollResponse = await VMService
                            .DataService
                            .GrossPayrollServiceCoreAPI
                            .ClosePayrollPeriodsBatch(CloseRequest, true, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result gives the generic failure alert. For example, two entries,
            // one with LongDescription "X" and one with Description "Y", give a failure alert for
            // X and then one information alert.
            if (_closePayrollResponse != null && _closePayrollResponse.Any())
            {
                if (_closePayrollResponse.Any(r => !string.IsNullOrWhiteSpace(r.LongDescription)))
                {
                    // Each entry with a non-blank LongDescription gets its own failure alert, so
                    // three rejected payrolls raise three alerts.
                    foreach (var response in _closePayrollResponse.Where(r => !string.IsNullOrWhiteSpace(r.LongDescription)).ToList())
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Failure, response.LongDescription);
                    }
                }
                // The success notice appears once however many entries carry a Description, and
                // the Description text itself is not shown. Failure and success alerts can both
                // appear when a batch is partly accepted.
                if (_closePayrollResponse.Any(r => !string.IsNullOrWhiteSpace(r.Description)))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Payroll close process request for valid payroll(s) initialized successfully.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, "Payroll close process request initialization failed.");
            }
        }
        /// <summary>
        /// The payment modes are validated before any close. A non-empty result sends the user to
        /// the summary dialog, which is handed ClosePayrollPeriods as its callback. An empty or
        /// null result closes the periods straight away; a cancelled check closes nothing.
        /// </summary>
        private async Task GetCrewSummaryDetail(List<PayrollPeriodRequest> closePayrollDetails)
        {
            List<ValidateConfirmedPaymentModesResponse> response = null;
            // Both flags are set for this offsigner screen, and the same additional-details choice
            // is passed on to the summary dialog.
            var closePayrollRequest = new ClosePayrollPeriodsRequest
            {
                FetchAdditionalDetails = true,
                CloseRequest = closePayrollDetails,
                IsForOffsigners = true
            };
            try
            {
                AddIsBusy();
                response = await VMService
                            .DataService
                            .GrossPayrollServiceCoreAPI
                            .ValidateCrewSalaryPaymentModes(closePayrollRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { return; }
            finally { RemoveIsBusy(); }

            // For example, three validation entries open the summary dialog, while an empty or
            // null list closes the periods immediately.
            if (response != null && response.Any())
            {
                NavigateClosePayrollSummaryDetailsDialogView(response);
            }
            else
            {
                ClosePayrollPeriods();
            }
        }

        private void NavigateClosePayrollSummaryDetailsDialogView(List<ValidateConfirmedPaymentModesResponse> response)
        {
            // Closing is passed as a delegate, so the periods close only when the dialog invokes
            // it.
            var navigateParam = new ClosePayrollSummaryNavigationParameter
            {
                CrewSummaryDetails = response,
                FetchAdditionalDetails = true,
                ClosePayrollPeriods = ClosePayrollPeriods
            };
            VMService.ModuleNavigationService.GrossPayroll.NavigateClosePayrollSummaryDetailsDialogView(NavigationContext, navigateParam);
        }
        /// <summary>
        /// Editing needs one selected row, or several rows that share one PayId. Rows with PayIds A
        /// and A are allowed, but rows with A and B are not.
        /// </summary>
        private bool CanEditCrewInput()
        {
            return OffsignerCrewList != null && OffsignerCrewList.Any()
                && OffsignerCrewList.SelectedItems != null
                && (OffsignerCrewList.SelectedItems.Count == 1
                 || OffsignerCrewList.SelectedItems.Select(x => x.PayId).Distinct().Count() == 1);
        }
        private void EditCrewInput()
        {
            // SelectedItem supplies the crew-level fields, while PpcIdList collects
            // PeriodTransactionHeaderId from every selected row, so a multi-row selection for one
            // PayId edits all of those periods together.
            OffSignerCrewDetailResponseViewModel offsignerCrew = OffsignerCrewList.SelectedItem;
            PayrollSummaryRequest sharedObject = null;
            if (offsignerCrew != null)
            {
                sharedObject = new PayrollSummaryRequest
                {
                    FromDate = _startDate.Value,
                    ToDate = _endDate.Value,
                    PayId = offsignerCrew.PayId,
                    VesselId = offsignerCrew.VesId,
                    PpcIdList = OffsignerCrewList.SelectedItems.Select(x => x.PeriodTransactionHeaderId).ToList()
                };
            }
            GrossPayrollNavParameter navigationParameter = new GrossPayrollNavParameter
            {
                SharedObject = sharedObject,
                VesselName = offsignerCrew.VesselName,
                ClientSetupId = offsignerCrew.ClientId,
                PayDays = offsignerCrew != null ? Convert.ToInt32(offsignerCrew.PayDays) : 0
            };
            VMService.ModuleNavigationService.GrossPayroll.NavigateEditCrewInput(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// A non-null request id means the import was queued. The save itself completes later and
        /// is reported by a system notification, not here.
        /// </summary>
        private async Task ImportSave(ImportPayrollTemplate importFile)
        {
            AddIsBusy();

            // Cleared so that a cancelled call shows "Import failed." instead of reusing an
            // earlier request id.
            _importRequestId = null;
            try
            {
                _importRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportCrewPayrollDetailsBatch(importFile, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }

            if (_importRequestId != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "The import excel file will be saved shortly. You will get a system notification once it is saved.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, "Import failed.");
            }

            // The busy flag is released only after the alert has been raised.
            RemoveIsBusy();
        }

        /// <summary>
        /// The import is wrapped in the Action entry, so it runs only if the dialog invokes that
        /// action. An import file with no crew details opens no dialog at all.
        /// </summary>
        private void NavigateToInsufficientOBDaysForTxnImportDialog(ImportPayrollTemplate importFile, List<CrewPayrollDetail> crews)
        {

            if (importFile != null && importFile.CrewsDetail != null && importFile.CrewsDetail.Any())
            {
                // The dialog receives its callback, crew list, note and title as string-keyed
                // entries, and is reached through the seniority-rate confirmation navigation.
                var crewObDayParameters = new Dictionary<string, object>
                {
                    {"Action", new Action(async () => await ImportSave(importFile)) },
                    {"CrewList", crews },
                    {"Note", "OB days for the below listed crew(s) is less than full month and not marked as leaver, are you sure you want to continue?" },
                    { "Title", "Insufficient OB Days For Txn Import Confirmation" }
                };

                VMService.ModuleNavigationService.GrossPayroll.NavigateToSeniorityRateConfirmationDialog(NavigationContext, crewObDayParameters);
            }

        }

        public async Task GetStaticPayscales()
        {
            try
            {
                // On cancellation, _staticPayScaleItem keeps its previous value; other exceptions
                // reach the caller.
                _staticPayScaleItem = await VMService.DataService.CrewingDataserviceAPI.GetStaticPayscales(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
        }

        private bool CanRemoveExtraCrew()
        {
            // Removal is allowed only when exactly one row is selected and that row is flagged as
            // extra crew.
            return OffsignerCrewList != null && OffsignerCrewList.Any()
                && OffsignerCrewList.SelectedItems != null && OffsignerCrewList.SelectedItemCount == 1
                && OffsignerCrewList.SelectedItems.All(x => x.IsExtraCrew == true);

        }

        private void RemoveExtraCrew()
        {
            // The Closed handler acts only on an explicit Yes. A null or false result leaves the
            // crew in place.
            var dailogParameters = new DialogParameters
            {
                OkButtonContent = "Yes",
                CancelButtonContent = "No",
                Content = Messages.RemoveExtraCrewFromPayrollConfirmationMessage,
                Closed = async response =>
                {
                    if (response.HasValue && response.Value)
                    {
                        // The selection is read when the dialog closes, not when it was opened.
                        var ppcId = OffsignerCrewList.SelectedItems.FirstOrDefault().PeriodTransactionHeaderId;

                        await RemoveCrewFromPayroll(ppcId);
                    }
                }
            };

            VMService.DialogService.Confirm(dailogParameters);
        }

        private async Task RemoveCrewFromPayroll(string ppcId)
        {
            // The current token is released and a fresh one is created for this call, rather than
            // taken from GetCurrentCancellationToken as the other calls do.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            // result starts as a new UpdateResponse rather than null. When the call is skipped or
            // cancelled, the outcome therefore rests on that object's OperationSuccess.
            UpdateResponse<SaveExtraCrewResponse> result = new UpdateResponse<SaveExtraCrewResponse>();

            AddIsBusy();

            if (OffsignerCrewList.Any() && OffsignerCrewList.SelectedItems != null)
            {
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.RemoveExtraCrewFromPayroll(ppcId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Success needs OperationSuccess and a blank or absent ErrorMessage. A successful
            // operation that carries an ErrorMessage shows it as a failure and leaves the list
            // untouched.
            if (result != null && result.OperationSuccess)
            {
                if (result.Result == null || string.IsNullOrWhiteSpace(result.Result.ErrorMessage))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, Messages.ExtraCrewRemovedFromPayrollSuccessfullyMessage);
                    UpdateExtraCrewListAfterRemoveCrew();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, result.Result.ErrorMessage);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Failure, Messages.FailedToRemoveExtraCrewFromPayrollMessage);
            }
        }

        /// <summary>
        /// The selected row is removed from the local list before RefreshData runs.
        /// </summary>
        private void UpdateExtraCrewListAfterRemoveCrew()
        {
            var item = OffsignerCrewList.SelectedItem;
            OffsignerCrewList.Remove(item);
            RefreshData();
        }

        #region Cleanup
        /// <summary>
        /// Message and event subscriptions are dropped first so that nothing calls back into fields
        /// that are about to be nulled. Owned collections are then cleared, child view models are
        /// cleaned up and released, and commands are dropped before base.Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                // The token NavigationContext.ID must match the one used to register RefreshList;
                // when there is no context, this step is skipped.
                Messenger.Default.Unregister(this, NavigationContext.ID, new Action<CrewDetailsOffsignersDetailViewModel>(RefreshList));
            }

            var notificationService = ServiceLocator.Current.GetInstance<INotificationService>();
            // Detaching this handler stops queued-process responses from reaching this view model
            // after cleanup.
            notificationService.OnQueueResponseReceived -= RefreshAfterQueuingProcessCompleted;
            // These two unregistrations use fixed string tokens, so they run whether or not
            // NavigationContext exists.
            Messenger.Default.Unregister(this, "SendAllotmentToken", new Action<string>(SendValidAllotments));
            Messenger.Default.Unregister(this, "ImportAllotmentToken", new Action<string>(ImportValidAllotments));
            if (_inputParameters != null) { _inputParameters.Clear(); }

            if (_sideFilterView != null)
            {
                _sideFilterView.Cleanup();
                _sideFilterView = null;
            }

            if (_offsignerCrewList != null)
            {
                _offsignerCrewList.Cleanup();
                _offsignerCrewList = null;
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

            if (_iconName != null)
            {
                _iconName = null;
            }

            if (_selectedMenu != null)
            {
                _selectedMenu = null;
            }

            if (_actionVisibility != null)
            {
                _actionVisibility.Cleanup();
                _actionVisibility = null;
            }


            if (_vesselDetail != null)
            {
                _vesselDetail.Cleanup();
                _vesselDetail = null;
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

            _payrollProcessRequest = null;
            _onCancelDuplicateAllotmentPopup = null;
            _onContinueDuplicateAllotmentPopup = null;

            // CloseRequest, which ClosePayrollPeriods reads, is emptied and released here.
            if (CloseRequest != null)
            {
                CloseRequest.Clear();
                CloseRequest = null;
            }

            if (_staticPayScaleItem != null)
            {
                _staticPayScaleItem = null;
            }

            // Commands are dropped after the data fields and before base.Cleanup runs.
            CleanupCommands();

            base.Cleanup();
        }

        /// <summary>
        /// Each listed command backing field is set to null so the view model stops holding those
        /// command instances.
        /// </summary>
        private void CleanupCommands()
        {
            _viewCrewSummaryCommand = null;
            _refreshCommand = null;
            _printCommand = null;
            _syncFromOnboardCommand = null;
            _viewTransactionCommand = null;
            _crewContractsCommand = null;
            _approvedTransactionCommand = null;
            _earnDeductSummaryCommand = null;
            _onboardTransactionCommand = null;
            _importAllotmentCommand = null;
            _crewAllotmentSummaryCommand = null;
            _createMemoCommand = null;
            _reRunCommand = null;
            _sendFileToMasterCommand = null;
            _downloadPortageBillCommand = null;
            _sendPortageToMasterCommand = null;
            _generatePaySlipCommand = null;
            _viewPaySlipCommand = null;
            _sendAllotmentCommand = null;
            _getVesselDetailsCommand = null;
            _unlockPeriodCommand = null;
            _closePeriodCommand = null;
            _addAdjustmentCommand = null;
            _regenerateCrewPayslipCommand = null;
            _viewCrewPayslipWithoutPasswordCommand = null;
            _editSingleCrewOpeningBalanceCommand = null;
            _downloadPayslipsInZipCommand = null;
            _downloadPayslipsIndividualCommand = null;
            _editCrewInputCommand = null;
        }

        #endregion
    }
}
