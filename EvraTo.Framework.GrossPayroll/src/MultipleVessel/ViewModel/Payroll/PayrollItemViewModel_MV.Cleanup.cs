/*
 * Tears down the payroll item detail view model when its screen is released. Cleanup first
 * detaches the notification-service handler and every messenger registration. It then unhooks and
 * disposes the earning/deduction list and releases the owned lists, menus, column wrappers and
 * child view models, calling Cleanup or Clear on each before nulling the field. Command fields are
 * dropped next through CleanUpCommands, and base.Cleanup runs last. Nearly every release is
 * wrapped in a null check, so a field that was never created or is already null is skipped without
 * error.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using Microsoft.Win32;
using System.IO;
using IOPath = System.IO.Path;
using Email = System.Net.Mail;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Resource.Helpers.Helpers;
using EvraTo.Framework.Resource.Theme;
using Telerik.Windows;
using EvraTo.Framework.Resource.Helpers.Messaging;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Contracts;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Overriden Methods

        /// <summary>
        /// Cleans up resources
        /// </summary>
        public override void Cleanup()
        {

            // The notification service outlives this view model, so the handler must be detached
            // or the service keeps this instance alive and keeps calling the refresh after the
            // screen is closed.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= RefreshAfterQueuingProcessCompleted;

            // Each unregister must match its registration's message type, token and handler
            // exactly, or the registration stays live. Tokens built from NavigationContext.ID only
            // reach the handler for this navigation instance.
            Messenger.Default.Unregister<OpenPayrollRequest>(this, NavigationContext.ID, RefreshPayrollTrackerDetails);
            // RefreshList is registered under two tokens, this navigation ID and the fixed
            // crew-summary token below. Each token-and-handler pairing is removed separately, so
            // leaving either one out keeps RefreshList reachable through that token.
            Messenger.Default.Unregister<PayrollItemViewModel_MV>(this, NavigationContext.ID, RefreshList);
            // Fixed string tokens are shared by every open instance, so unregistering here removes
            // only this instance's handler and leaves other open payroll screens subscribed.
            Messenger.Default.Unregister<PayrollItemViewModel_MV>(this, "RefreshAfterCrewSummaryChangeToken", RefreshList);
            // Removes RefreshPayrollAfterPostToAccount for PostToAccountRequest messages on this
            // instance's navigation token. The payload type must be PostToAccountRequest for the
            // match to succeed.
            Messenger.Default.Unregister<PostToAccountRequest>(this, NavigationContext.ID, RefreshPayrollAfterPostToAccount);
            // Two registrations with a bool payload follow, told apart only by their token
            // strings. Each string must match its registration character for character, or the
            // unregister silently matches nothing.
            Messenger.Default.Unregister<bool>(this, "RefreshPayrollCrewListToken", RefreshCrewList);
            Messenger.Default.Unregister<bool>(this, "ResetPayPeriodToken", ResetPayPeriod);
            // The string payload on the navigation token is separate from the string payloads on
            // the fixed allotment tokens below. The messenger treats each token as its own
            // registration even though the type is the same.
            Messenger.Default.Unregister<string>(this, NavigationContext.ID, RefreshPayrollAfterAddingExtraCrew);
            // The send and import allotment handlers share the string payload type and differ only
            // in token and handler. Removing one leaves the other registered.
            Messenger.Default.Unregister<string>(this, "SendAllotmentToken", SendValidAllotments);
            Messenger.Default.Unregister<string>(this, "ImportAllotmentToken", ImportValidAllotments);
            // The List<string> payload is used here with a fixed token and again further down with
            // the navigation token. Each pairing is unregistered on its own.
            Messenger.Default.Unregister<List<string>>(this, "ProcessNonApprovedCrewsToken", ApproveProcessWithNonApprovedCrews);

            // The same NavigationContext.ID token is used with several payload types
            // (OpenPayrollRequest, PayrollItemViewModel_MV, PostToAccountRequest, string,
            // List<string>). The messenger keys on type as well as token, so each type needs its
            // own unregister.
            Messenger.Default.Unregister<List<string>>(this, NavigationContext.ID, RefreshSelectedCrew);
            // SetSyncRequestId is unregistered under its fixed string token. Like the other fixed
            // tokens, this removes only this instance's handler.
            Messenger.Default.Unregister<string>(this, "SetSyncRequestIdToken", SetSyncRequestId);

            // RefreshSelectedExtraCrew shares the List<string> payload type with
            // RefreshSelectedCrew above. It is kept apart from that handler by its fixed token
            // instead of the navigation ID.
            Messenger.Default.Unregister<List<string>>(this, "RefreshSelectedExtraCrewsToken", RefreshSelectedExtraCrew);

            // ImportValidAdjustments is the last messenger registration removed. After this line
            // no messenger token can reach this instance.
            Messenger.Default.Unregister<string>(this, "ImportAdjustmentToken", ImportValidAdjustments);

            // This detaches the selection-changed handlers before the list is disposed, so late
            // selection events cannot call back into a half-cleaned instance.
            CleanupEarningDeductionList();

            // Clearing before nulling empties the collection itself. Any other reference to the
            // same instance then sees no file paths, not the stale entries.
            if (_filePaths != null)
            {
                _filePaths.Clear();
                _filePaths = null;
            }

            // These command fields are released in Cleanup itself rather than in CleanUpCommands.
            // Like those, they are only dereferenced, and no method is called on the command.
            if (_viewAPSPaySlipCommand != null)
            {
                _viewAPSPaySlipCommand = null;
            }

            if (_editSingleCrewInputCommand != null)
            {
                _editSingleCrewInputCommand = null;
            }
            if (_editCrewInputCommand != null)
            {
                _editCrewInputCommand = null;
            }

            if (_exportSummaryCommand != null)
            {
                _exportSummaryCommand = null;
            }
            // The public property is cleaned here and _payrollProcessTrackerList is checked again
            // further down. The second check only acts if the property setter does not null the
            // backing field.
            if (PayrollProcessTrackerList != null)
            {
                // Assigned through the public property, not the backing field. Any logic in the
                // setter therefore runs during teardown.
                PayrollProcessTrackerList.Cleanup();
                PayrollProcessTrackerList = null;
            }

            if (_payPeriodList != null)
            {
                // The pay period list gets its own Cleanup before the field is dropped, so its
                // teardown runs while it is still reachable from here.
                _payPeriodList.Cleanup();
                _payPeriodList = null;
            }

            if (_payperiodListSelectedItem != null)
            {
                // The selected pay period lives in its own field. Releasing _payPeriodList does
                // not release it, so it is cleaned up and nulled separately.
                _payperiodListSelectedItem.Cleanup();
                _payperiodListSelectedItem = null;
            }

            if (_payPeriodeYearsList != null)
            {
                // The years list is only cleared and dropped. No Cleanup is called on it, unlike
                // the pay period list.
                _payPeriodeYearsList.Clear();
                _payPeriodeYearsList = null;
            }

            if (_payrollActions != null)
            {
                // The payroll and log action collections are emptied before the fields are nulled,
                // the same pattern used for the other action lists below.
                _payrollActions.Clear();
                _payrollActions = null;
            }
            if (_logActions != null)
            {
                _logActions.Clear();
                _logActions = null;
            }

            if (_printReportsMenu != null)
            {
                // The print reports menu is cleaned up before its reference goes, matching the
                // export menu further down.
                _printReportsMenu.Cleanup();
                _printReportsMenu = null;
            }

            if (_tempobj != null)
            {
                _tempobj.Cleanup();
                _tempobj = null;
            }

            if (_actionsVisibility != null)
            {
                // _actionsVisibility gets Cleanup rather than Clear, so it is handled like the
                // child objects and not like the plain collections.
                _actionsVisibility.Cleanup();
                _actionsVisibility = null;
            }

            if (_actions != null)
            {
                // The general, add and context menu action collections follow the same
                // clear-then-null order as the other lists.
                _actions.Clear();
                _actions = null;
            }

            if (_addActions != null)
            {
                _addActions.Clear();
                _addActions = null;
            }

            if (_contextMenuActions != null)
            {
                _contextMenuActions.Clear();
                _contextMenuActions = null;
            }

            if (_payrollProcessTrackerList != null)
            {
                _payrollProcessTrackerList.Cleanup();
                _payrollProcessTrackerList = null;
            }

            if (_crewViewModel != null)
            {
                // The crew child view model is torn down through its own Cleanup before being
                // dropped. Its teardown therefore runs before this instance's base.Cleanup.
                _crewViewModel.Cleanup();
                _crewViewModel = null;

            }

            // The extra-crew column wrapper is cleared and cleaned here. Its block further down
            // only runs if it is non-null again, because this block sets it to null.
            if (_additionalColumnsWrapper != null)
            {
                // Clear empties the wrapper's items before Cleanup tears down the wrapper itself,
                // so Cleanup runs on an already empty wrapper.
                _additionalColumnsWrapper.Clear();
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }

            if (_extraCrewAdditionalColumnsWrapper != null)
            {
                // Clear, Cleanup and null run in the same order as for _additionalColumnsWrapper
                // just above.
                _extraCrewAdditionalColumnsWrapper.Clear();
                _extraCrewAdditionalColumnsWrapper.Cleanup();
                _extraCrewAdditionalColumnsWrapper = null;
            }

            if (_payrollHistoryList != null)
            {
                // The payroll history list is cleaned up like the other list fields before its
                // reference is dropped.
                _payrollHistoryList.Cleanup();
                _payrollHistoryList = null;
            }

            if (_syncCrewDataCommand != null)
            {
                // The sync command is dropped here, apart from the bulk of the commands released
                // in CleanUpCommands.
                _syncCrewDataCommand = null;
            }

            if (_payrollProcessRequestIds != null)
            {
                // The request ID collection is emptied before the field is nulled. Any other
                // reference to it is left holding no IDs.
                _payrollProcessRequestIds.Clear();
                _payrollProcessRequestIds = null;
            }

            if (_staticPayScaleItem != null)
            {
                // The static pay scale item is only dereferenced, with no Cleanup or Clear called
                // on it.
                _staticPayScaleItem = null;
            }

            if (IncludeExcludeCrewSummary != null)
            {
                // IncludeExcludeCrewSummary is released through its property, so any setter logic
                // runs on both the Cleanup call path and the null assignment.
                IncludeExcludeCrewSummary.Cleanup();
                IncludeExcludeCrewSummary = null;
            }

            if (_invalidAllotmentDetails != null)
            {
                // Invalid and duplicate allotment detail collections are each cleared and then
                // nulled, the same way as the other allotment state.
                _invalidAllotmentDetails.Clear();
                _invalidAllotmentDetails = null;
            }

            // The inner detail list is cleared before the import object is dropped, so anything
            // else that still holds the list sees it empty instead of holding stale allotment
            // rows.
            if (_importAllotmentFile != null)
            {
                if (_importAllotmentFile.CrewAllotmentDetailList != null)
                {
                    _importAllotmentFile.CrewAllotmentDetailList.Clear();
                    _importAllotmentFile.CrewAllotmentDetailList = null;
                }

                _importAllotmentFile = null;
            }

            if (_duplicateAllotmentDetails != null)
            {
                // Duplicate allotment details are emptied before the field is dropped, matching
                // the invalid allotment details above.
                _duplicateAllotmentDetails.Clear();
                _duplicateAllotmentDetails = null;
            }

            if (_menus != null)
            {
                // The menus collection is cleared and dropped. No Cleanup is called on the
                // individual menu entries.
                _menus.Clear();
                _menus = null;
            }

            if (_extraCrewTransactionSummaryResponseList != null)
            {
                // The extra-crew transaction summary list gets Cleanup because it is a list object
                // with its own teardown, not a plain collection.
                _extraCrewTransactionSummaryResponseList.Cleanup();
                _extraCrewTransactionSummaryResponseList = null;
            }

            // This field is dropped without a Cleanup call because, unlike the list fields around
            // it, it is never cleaned up here.
            _payrollProcessRequest = null;

            if (_exportToExcelsMenu != null)
            {
                // The export-to-Excel menu is cleaned up the same way as the print reports menu.
                _exportToExcelsMenu.Cleanup();
                _exportToExcelsMenu = null;
            }

            if (_dynamicColumnListForExtraCrew != null)
            {
                // The dynamic column list for extra crew is cleaned up before it is dropped.
                _dynamicColumnListForExtraCrew.Cleanup();
                _dynamicColumnListForExtraCrew = null;
            }

            if (_extraCrewAdditionalColumnsWrapper != null)
            {
                _extraCrewAdditionalColumnsWrapper.Clear();
                _extraCrewAdditionalColumnsWrapper = null;
            }

            if (_importFile != null)
            {
                // Unlike _importAllotmentFile, this import file is dropped without clearing any
                // inner list.
                _importFile = null;
            }

            if (_excludeCrewPpcIdList != null)
            {
                // The exclude crew ID list is the last state field released before the commands.
                _excludeCrewPpcIdList.Clear();
                _excludeCrewPpcIdList = null;
            }

            // Command fields are released before base.Cleanup, so command bindings cannot reach
            // this instance while the base class tears down navigation state.
            CleanUpCommands();

            // base.Cleanup runs last because the unregister calls above still read
            // NavigationContext.ID, which the base teardown may no longer keep usable.
            base.Cleanup();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// This is a no-op when EarningDeductionList is already null, so it is safe to call more
        /// than once.
        /// </summary>
        private void CleanupEarningDeductionList()
        {
            // Both handlers are detached before Cleanup is called on the list. A selection change
            // raised while the list tears down is then not delivered back into this view model.
            if (EarningDeductionList != null)
            {
                EarningDeductionList.OnSelectedItemChanged -= OnEarningDeductionListSelectedItemChanged;
                EarningDeductionList.OnSelectedItemsChanged -= OnEarningDeductionListSelectedItemsChanged;
                EarningDeductionList.Cleanup();
                // Assigned through the property, so any setter logic runs when the list is
                // released.
                EarningDeductionList = null;
            }
        }

        /// <summary>
        /// This only drops references to command objects, so the view and the messenger no longer
        /// root this view model through them. It does not run or dispose any command.
        /// </summary>
        private void CleanUpCommands()
        {
            // Each block here is independent and only nulls a field. Their order has no effect on
            // the result.
            if (_downloadAPSPayslipForPeriodCommand != null)
            {
                _downloadAPSPayslipForPeriodCommand = null;
            }
            if (_crewExcludeIncludeCommand != null)
            {
                _crewExcludeIncludeCommand = null;
            }

            if (_navigateOpenPayrollCommand != null)
            {
                _navigateOpenPayrollCommand = null;
            }

            if (_approveTransactionCommand != null)
            {
                _approveTransactionCommand = null;
            }

            if (_addBulkAdjustmentCommand != null)
            {
                _addBulkAdjustmentCommand = null;
            }

            // The master-send, summary and re-run commands are released exactly like the rest: no
            // Execute, no Dispose, just the reference.
            if (_sendToMasterCommand != null)
            {
                _sendToMasterCommand = null;
            }

            if (_sendPortageToMasterCommand != null)
            {
                _sendPortageToMasterCommand = null;
            }
            if (_earningDeductionSummaryCommand != null)
            {
                _earningDeductionSummaryCommand = null;
            }
            if (_reRunCommand != null)
            {
                _reRunCommand = null;
            }

            if (_downloadPortageBillCommand != null)
            {
                _downloadPortageBillCommand = null;
            }
            if (_viewPaySlipCommand != null)
            {
                _viewPaySlipCommand = null;
            }

            // The period close and unlock commands are dropped together with the crew and vessel
            // log commands below.
            if (_closeCurrentPeriodCommand != null)
            {
                _closeCurrentPeriodCommand = null;
            }
            if (_unlockCurrentPeriodCommand != null)
            {
                _unlockCurrentPeriodCommand = null;
            }
            if (_crewLogCommand != null)
            {
                _crewLogCommand = null;
            }
            if (_vesselLogCommand != null)
            {
                _vesselLogCommand = null;
            }
            if (_syncFromOnboardCommand != null)
            {
                _syncFromOnboardCommand = null;
            }
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            if (_refreshCommand != null)
            {
                _refreshCommand = null;
            }
            // The import, adjustment and transaction view commands are dereferenced in turn.
            if (_importCommand != null)
            {
                _importCommand = null;
            }
            if (_importOffsignersCommand != null)
            {
                _importOffsignersCommand = null;
            }
            if (_addAdjustmentCommand != null)
            {
                _addAdjustmentCommand = null;
            }
            if (_viewTransactionCommand != null)
            {
                _viewTransactionCommand = null;
            }
            if (_importAllotmentCommand != null)
            {
                _importAllotmentCommand = null;
            }
            if (_sendAllotmentCommand != null)
            {
                _sendAllotmentCommand = null;
            }
            // The initial balance send and import commands are released alongside the allotment
            // and payslip commands.
            if (_sendInitialBalanceDetailsCommand != null)
            {
                _sendInitialBalanceDetailsCommand = null;
            }
            if (_importInitialBalanceDetailsCommand != null)
            {
                _importInitialBalanceDetailsCommand = null;
            }
            if (_crewAllotmentSummaryCommand != null)
            {
                _crewAllotmentSummaryCommand = null;
            }
            if (_generatePayslipByPayIdCommand != null)
            {
                _generatePayslipByPayIdCommand = null;
            }
            if (_payrollHistoryCommand != null)
            {
                _payrollHistoryCommand = null;
            }
            if (_downloadPayslipForPeriodCommand != null)
            {
                _downloadPayslipForPeriodCommand = null;
            }
            if (_postAllotmentsCommand != null)
            {
                _postAllotmentsCommand = null;
            }
            if (_postToAccountsCommand != null)
            {
                _postToAccountsCommand = null;
            }
            if (_editCrewInitialBalaceCommand != null)
            {
                _editCrewInitialBalaceCommand = null;
            }
            if (_pushAllotmentCommand != null)
            {
                _pushAllotmentCommand = null;
            }
            // The payslip regeneration and password-free view commands are released as a group.
            if (_regenerateCrewPayslipCommand != null)
            {
                _regenerateCrewPayslipCommand = null;
            }
            if (_regeneratePayPeriodPayslipCommand != null)
            {
                _regeneratePayPeriodPayslipCommand = null;
            }
            if (_viewCrewPayslipWithoutPasswordCommand != null)
            {
                _viewCrewPayslipWithoutPasswordCommand = null;
            }
            if (_viewPeriodPayslipWithoutPasswordCommand != null)
            {
                _viewPeriodPayslipWithoutPasswordCommand = null;
            }
            if (_rollbackOffsignerCommand != null)
            {
                _rollbackOffsignerCommand = null;
            }
            if (_downloadOffsignerPortageBillCommand != null)
            {
                _downloadOffsignerPortageBillCommand = null;
            }
            if (_reRunCrewCommand != null)
            {
                _reRunCrewCommand = null;
            }
            // The single-crew and multiple-crew opening balance commands are dropped one after the
            // other.
            if (_editSingleCrewOpeningBalanceCommand != null)
            {
                _editSingleCrewOpeningBalanceCommand = null;
            }
            if (_editMultipleCrewOpeningBalanceCommand != null)
            {
                _editMultipleCrewOpeningBalanceCommand = null;
            }
            if (_navigateToSyncMismatchCrewCommand != null)
            {
                _navigateToSyncMismatchCrewCommand = null;
            }
            if (_downloadPayslipsIndividualCommand != null)
            {
                _downloadPayslipsIndividualCommand = null;
            }
            if (_downloadPayslipsInZipCommand != null)
            {
                _downloadPayslipsInZipCommand = null;
            }
            // _PreviewPortageBillCommand keeps its capitalised field name. It is released like
            // every other command.
            if (_PreviewPortageBillCommand != null)
            {
                _PreviewPortageBillCommand = null;
            }

            if (_resetPayrollPeriodCommand != null)
            {
                _resetPayrollPeriodCommand = null;
            }

            if (_resetCrewCommand != null)
            {
                _resetCrewCommand = null;
            }

            if (_crewAllowanceCommand != null)
            {
                _crewAllowanceCommand = null;
            }

            if (_addExtraCrewCommand != null)
            {
                _addExtraCrewCommand = null;
            }

            if (_additionalColumnCheckUncheckedCommand != null)
            {
                _additionalColumnCheckUncheckedCommand = null;
            }

            // The two duplicate allotment popup fields do not end in Command but are released here
            // in the same way.
            if (_onCancelDuplicateAllotmentPopup != null)
            {
                _onCancelDuplicateAllotmentPopup = null;
            }

            if (_onContinueDuplicateAllotmentPopup != null)
            {
                _onContinueDuplicateAllotmentPopup = null;
            }

            // These two fields end in Request yet sit with the commands. Like them, they are only
            // dereferenced.
            if (_fetchExtraCrewSummaryRequest != null)
            {
                _fetchExtraCrewSummaryRequest = null;
            }

            if (_importBulkAdjustmentMultiTypeRequest != null)
            {
                _importBulkAdjustmentMultiTypeRequest = null;
            }

            // The bulk adjustment export and import commands, single and multiple type, close out
            // the command releases.
            if (_exportBulkAdjustmentSingleTypeCommand != null)
            {
                _exportBulkAdjustmentSingleTypeCommand = null;
            }

            if (_importBulkAdjustmentSingleTypeCommand != null)
            {
                _importBulkAdjustmentSingleTypeCommand = null;
            }

            if (_importBulkAdjustmentMultiTypeCommand != null)
            {
                _importBulkAdjustmentMultiTypeCommand = null;
            }

            if (_exportBulkAdjustmentMultiTypeCommand != null)
            {
                // This is the last field released before control returns to Cleanup, which then
                // calls base.Cleanup.
                _exportBulkAdjustmentMultiTypeCommand = null;
            }
        }

        #endregion
    }
}
