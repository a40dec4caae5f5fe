/*
 * Handles the final steps of several payroll actions and the teardown of the payroll item view
 * model. ImportExternalAdjustments copies the chosen adjustment rows into one DataTable and queues
 * it as a single batch import. GetCrewSummaryDetail validates payment modes first. If problems
 * come back, it opens the close-payroll summary dialog and hands it ClosePayrollPeriods as a
 * callback; otherwise it calls ClosePayrollPeriods directly. Each service call is wrapped in
 * AddIsBusy/RemoveIsBusy, and a cancellation is treated as an empty result. Cleanup removes the
 * notification-service and messenger subscriptions, then cleans and drops child view models,
 * collections and commands, and calls base.Cleanup last.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.CrewAttendance;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.EntityWrapper;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Operations;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Common.Model.Enums;
using System.Collections.Concurrent;
using System.Windows;
using Telerik.Windows.Controls.Taskbar;
using Telerik.Windows.Data.Collections.SerializationInfo;
using Telerik.Windows.DragDrop;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using Telerik.Windows.Data;
using Newtonsoft.Json;
using System.Windows.Controls.Primitives;
using EvraTo.DataServices.Shared.Contracts;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Utilities;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
	/// <summary>
	/// Payroll Process View Model
	/// </summary>
	public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
	{
		#region Private Methods

		/// <summary>
		/// Does nothing for a null or empty list, and no alert is shown in that case. Otherwise it
		/// copies each transaction's row into results, sends the whole table as one request, and
		/// raises one alert depending on whether a batch id came back.
		/// </summary>
		private async void ImportExternalAdjustments(List<ExternalBulkAdjustmentTransactionDetailsViewModel> transactionDetails)
		{
			if (transactionDetails != null && transactionDetails.Any())
			{
				// The table starts with no columns and gains them as rows are copied. It ends up
				// with the union of all source tables' columns, plus PPC_ID and PSN_ID.
				DataTable results = new DataTable();
				foreach (var transaction in transactionDetails)
				{
					DataRow newRow = results.NewRow();
					foreach (DataColumn column in transaction.DataRow.Table.Columns)
					{
						if (!newRow.Table.Columns.Contains(column.ColumnName))
						{
							newRow.Table.Columns.Add(column.ColumnName, column.DataType);
						}
						// DBNull is kept as is. Any other value goes through Convert.ChangeType to
						// the source column's DataType, which is the type the column was created
						// with when this source table first added it.
						newRow[column.ColumnName] = transaction.DataRow[column.ColumnName] is DBNull ? DBNull.Value : Convert.ChangeType(transaction.DataRow[column.ColumnName], column.DataType);
					}
					if (!newRow.Table.Columns.Contains("PPC_ID"))
					{
						newRow.Table.Columns.Add("PPC_ID", typeof(string));
					}
					// Each row carries its transaction's PpcId and PsnId. A same-named value
					// copied from the source row is overwritten here.
					newRow["PPC_ID"] = transaction.PpcId;
					if (!newRow.Table.Columns.Contains("PSN_ID"))
					{
						newRow.Table.Columns.Add("PSN_ID", typeof(string));
					}
					newRow["PSN_ID"] = transaction.PsnId;
					results.Rows.Add(newRow);
				}
				AddIsBusy();
				try
				{
					// This is set before the call, so it holds this period's PayId even when the
					// request fails or is cancelled.
					_importPayPeriodId = PayPeriodListSelectedItem.PayId;
					ExternalBulkAdjustmentTransactionRequest queuingRequest = new()
					{
						PayId = PayPeriodListSelectedItem.PayId,
						DataTable = results,
					};
					// Any earlier token is released and a fresh one is created, so this request
					// runs under its own token.
					ReleaseCurrentCancelationToken();
					var token = CreateCurrentCancelationToken();
					_importExternalAdjustmentBatchId = null;
					_importExternalAdjustmentBatchId = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportExternalAdjustmentTransactionsBatch(queuingRequest, token);
				}
				catch (OperationCanceledException) { }
				finally
				{
					RemoveIsBusy();
				}
				
				// This field is cleared before the call, so it stays empty if the call is
				// cancelled and the success message is not shown.
				if (!string.IsNullOrWhiteSpace(_importExternalAdjustmentBatchId))
				{
					VMService.DialogService.AlertOnUI(MessageType.Success, "The import excel file will be saved shortly. You will get a system notification once it is saved.");
				}
				else
				{
					// This branch is also reached after a cancel, because the batch id is still
					// null then. The period is printed in the MMM yy format: abbreviated month
					// name and two-digit year.
					VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Failed to initiate external adjustment excel import request for the client '{0}' having transaction period '{1}'.", _tempobj.ClientName, PayPeriodListSelectedItem.PayPeriodStartDate.ToString("MMM yy")));
				}
			}
		}

		/// <summary>
		///Navigate to ClosePayrollSummaryDetailsDialogView
		/// </summary>
		/// <param name="response"></param>
		private void NavigateClosePayrollSummaryDetailsDialogView(List<ValidateConfirmedPaymentModesResponse> response)
		{
			// FetchAdditionalDetails is false here, while the validation request in
			// GetCrewSummaryDetail set it to true. VesselName falls back to null when _tempobj or
			// its Entity is missing. The right-hand ClosePayrollPeriods is this class's method, so
			// the dialog receives a callback that performs the actual close.
			ClosePayrollSummaryNavigationParameter closePayrollParameter = new()
			{
				CrewSummaryDetails = response,
				AccountingCompany = AccountingCompany,
				FetchAdditionalDetails = false,
				VesselName = _tempobj != null && _tempobj.Entity != null ? _tempobj.Entity.VesselName : null,
				PayPeriodListSelectedItem = PayPeriodListSelectedItem,
				VesselCurrency = VesselCurrency,
				ClosePayrollPeriods = ClosePayrollPeriods
			};
			VMService.ModuleNavigationService.GrossPayroll.NavigateClosePayrollSummaryDetailsDialogView(NavigationContext, closePayrollParameter);
		}

		/// <summary>
		/// Close Payroll Periods
		/// </summary>
		private async void ClosePayrollPeriods()
		{
			// Clearing the field first means a cancelled call leaves it null, which selects the
			// failure alert below.
			_closePayrollResponse = null;
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();
			AddIsBusy();
			try
			{

				// Sends the CloseRequest property together with false. This method takes no
				// arguments, so CloseRequest must already describe the periods to close.
				_closePayrollResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.ClosePayrollPeriodsBatch(CloseRequest, false, token);
			}
			catch (OperationCanceledException) { }
			finally
			{
				RemoveIsBusy();
			}
			if (_closePayrollResponse != null && _closePayrollResponse.Any())
			{
				// Only the first item is examined. A non-empty LongDescription there is shown as
				// the error text; otherwise the request counts as started. Example: with two items
				// where only the second has a LongDescription, the success alert appears.
				if (!string.IsNullOrWhiteSpace(_closePayrollResponse.FirstOrDefault().LongDescription))
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, _closePayrollResponse.FirstOrDefault().LongDescription);
				}
				else
				{
					VMService.DialogService.AlertOnUI(MessageType.Success, "Payroll close process request initialized successfully.");
				}
			}
			else
			{
				VMService.DialogService.AlertOnUI(MessageType.Error, "Payroll close process request initialization failed.");
			}
		}

		/// <summary>
		/// Get the Crew Summary Details
		/// </summary>
		/// <param name="closePayrollDetails"></param>
		/// <returns></returns>
		private async Task GetCrewSummaryDetail(List<PayrollPeriodRequest> closePayrollDetails)
		{
			// Asks the service for payment-mode problems before closing. If it returns any rows,
			// the user sees them in the summary dialog first. If it returns none, the periods are
			// closed straight away. After a cancel, nothing is closed.
			List<ValidateConfirmedPaymentModesResponse> response = null;

			// This request is used only for validation. The close that may follow sends the
			// CloseRequest property, not closePayrollDetails.
			var closePayrollRequest = new ClosePayrollPeriodsRequest()
			{
				FetchAdditionalDetails = true,
				CloseRequest = closePayrollDetails
			};

			try
			{
				AddIsBusy();

				// Reuses the current token instead of creating one, so cancelling that token also
				// stops this validation.
				response = await VMService.DataService.GrossPayrollServiceCoreAPI
					.ValidateCrewSalaryPaymentModes(closePayrollRequest, GetCurrentCancellationToken());
			}
			catch (OperationCanceledException) { return; }
			finally
			{
				// The finally block still runs after the return in the cancel handler, so each
				// AddIsBusy is matched by a RemoveIsBusy.
				RemoveIsBusy();
			}

			if (response != null && response.Any())
			{
				NavigateClosePayrollSummaryDetailsDialogView(response);
			}
			else
			{
				// This call is not awaited because ClosePayrollPeriods is async void. This task
				// can therefore finish before the close request does.
				ClosePayrollPeriods();
			}
		}

		/// <summary>
		/// Notify the refresh is complete so we can update the selected person
		/// </summary>
		private void CrewViewModelRefreshComplete()
		{
			// Subscribed to _crewViewModel.OnRefreshComplete; Cleanup removes that subscription.
			CrewViewModel.IsDataLoaded = true;
		}

		/// <summary>
		/// The unsubscriptions come first, so no event or message reaches this instance while its
		/// fields are being set to null. base.Cleanup runs last, after all of this class's own
		/// state is released.
		/// </summary>
		public override void Cleanup()
		{
			//Cleanup the NotificationService Events
			ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= RefreshAfterQueuingProcessCompleted;

			//Cleanup the Messenger
			Messenger.Default.Unregister<OpenPayrollRequest>(this, NavigationContext.ID, RefreshPayrollTrackerDetails);
			// Each Unregister must use the same message type, token and handler as its
			// registration, or that registration stays active. NavigationContext.ID is the token
			// for the registrations tied to this instance's navigation context.
			Messenger.Default.Unregister<string>(this, GrossPayrollConstants.SetSyncRequestIdToken, SetSyncRequestId);
			Messenger.Default.Unregister<PayrollItemViewModel>(this, NavigationContext.ID, RefreshList);
			Messenger.Default.Unregister<PayrollItemViewModel>(this, GrossPayrollConstants.RefreshAfterCrewSummaryChangeToken, RefreshList);
			Messenger.Default.Unregister(this, NavigationContext.ID, new Action<PostToAccountRequest>(RefreshPayrollAfterPostToAccount));
			Messenger.Default.Unregister(this, GrossPayrollConstants.RefreshPayrollCrewListToken, new Action<bool>(RefreshCrewList));
			Messenger.Default.Unregister(this, GrossPayrollConstants.ResetPayPeriodToken, new Action<bool>(ResetPayPeriod));
			Messenger.Default.Unregister(this, GrossPayrollConstants.SendAllotmentToken, new Action<string>(SendValidAllotments));
			Messenger.Default.Unregister(this, GrossPayrollConstants.ImportAllotmentToken, new Action<string>(ImportValidAllotments));
			Messenger.Default.Unregister(this, GrossPayrollConstants.ImportAdjustmentToken, new Action<string>(ImportValidAdjustments));
			Messenger.Default.Unregister(this, GrossPayrollConstants.EditInputsToken, new Action<bool>(RefreshPayrollAfterEditInputs));

			//Cleanup the Collection and View Models
			CleanupEarningDeductionList();

			if (_filePaths != null)
			{
				_filePaths.Clear();
				_filePaths = null;
			}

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

			if (PayrollProcessTrackerList != null)
			{
				PayrollProcessTrackerList.Cleanup();
				PayrollProcessTrackerList = null;
			}

			if (_payPeriodList != null)
			{
				_payPeriodList.Cleanup();
				_payPeriodList = null;
			}

			if (_payperiodListSelectedItem != null)
			{
				_payperiodListSelectedItem.Cleanup();
				_payperiodListSelectedItem = null;
			}

			if (_payPeriodeYearsList != null)
			{
				_payPeriodeYearsList.Clear();
				_payPeriodeYearsList = null;
			}

			if (_payrollActions != null)
			{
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
				_actionsVisibility.Cleanup();
				_actionsVisibility = null;
			}

			if (_actions != null)
			{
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
				// The three handlers are removed before the child's Cleanup. This stops the child
				// from calling back into this instance during its teardown and keeps its events
				// from referencing this view model afterwards.
				_crewViewModel.OnRefreshComplete -= CrewViewModelRefreshComplete;
				_crewViewModel.OnSelectedItemsChanged -= OnCrewViewModelSelectedItemsChanged;
				_crewViewModel.OnSelectedItemChanged -= OnCrewViewModelSelectedItemChanged;
				_crewViewModel.Cleanup();
				_crewViewModel = null;
			}

			if (_additionalColumnsWrapper != null)
			{
				_additionalColumnsWrapper.Clear();
				_additionalColumnsWrapper.Cleanup();
				_additionalColumnsWrapper = null;
			}

			if (_payrollHistoryList != null)
			{
				_payrollHistoryList.Cleanup();
				_payrollHistoryList = null;
			}

			if (_syncCrewListCommand != null)
			{
				_syncCrewListCommand = null;
			}

			if (_payrollProcessRequestIds != null)
			{
				_payrollProcessRequestIds.Clear();
				_payrollProcessRequestIds = null;
			}

			if (_staticPayScaleItem != null)
			{
				_staticPayScaleItem = null;
			}

			if (IncludeExcludeCrewSummary != null)
			{
				IncludeExcludeCrewSummary = null;
			}

			if (_invalidAllotmentDetails != null)
			{
				_invalidAllotmentDetails.Clear();
				_invalidAllotmentDetails = null;
			}

			// The nested allotment list is emptied and detached before the file object is dropped.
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
				_duplicateAllotmentDetails.Clear();
				_duplicateAllotmentDetails = null;
			}

			// Only the menu's Items receive Cleanup; the menu object itself is simply released.
			if (_exportToExcelsMenu != null)
			{
				if (_exportToExcelsMenu.Items != null)
				{
					_exportToExcelsMenu.Items.Cleanup();
				}

				_exportToExcelsMenu = null;
			}

			// These two collections are emptied, but the fields keep their collection instances.
			if (_invalidTransactionsInSheet != null)
			{
				_invalidTransactionsInSheet.Clear();
			}

			if (_validTransactionsInSheet != null)
			{
				_validTransactionsInSheet.Clear();
			}

			if (_excludeCrewPpcIdList != null)
			{
				_excludeCrewPpcIdList.Clear();
				_excludeCrewPpcIdList = null;
			}

			_additionalColumnCheckUncheckedCommand = null;
			_onCancelDuplicateAllotmentPopup = null;
			_onContinueDuplicateAllotmentPopup = null;
			_importBulkAdjustmentMultiTypeRequest = null;

			CleanUpCommands();

			base.Cleanup();
		}

		/// <summary>
		/// Removes both selection handlers before cleaning the list, so no selection change raised
		/// during that cleanup reaches this view model. Because the list is set to null, a second
		/// call finds nothing and does nothing.
		/// </summary>
		private void CleanupEarningDeductionList()
		{
			if (EarningDeductionList != null)
			{
				EarningDeductionList.OnSelectedItemChanged -= OnEarningDeductionListSelectedItemChanged;
				EarningDeductionList.OnSelectedItemsChanged -= OnEarningDeductionListSelectedItemsChanged;
				EarningDeductionList.Cleanup();
				EarningDeductionList = null;
			}
		}

		/// <summary>
		/// Sets each listed command field to null so this view model stops referencing those
		/// command objects. The command fields released directly in Cleanup are not part of this
		/// list.
		/// </summary>
		private void CleanUpCommands()
		{
			_downloadAPSPayslipForPeriodCommand = null;
			_crewExcludeIncludeCommand = null;
			_navigateOpenPayrollCommand = null;
			_approveTransactionCommand = null;
			_addBulkAdjustmentCommand = null;
			_sendToMasterCommand = null;
			_sendPortageToMasterCommand = null;
			_earningDeductionSummaryCommand = null;
			_reRunCommand = null;
			_downloadPortageBillCommand = null;
			_viewPaySlipCommand = null;
			_closeCurrentPeriodCommand = null;
			_unlockCurrentPeriodCommand = null;
			_crewLogCommand = null;
			_vesselLogCommand = null;
			_syncFromOnboardCommand = null;
			_searchCommand = null;
			_refreshCommand = null;
			_importCommand = null;
			_importOffsignersCommand = null;
			_addAdjustmentCommand = null;
			_viewTransactionCommand = null;
			_importAllotmentCommand = null;
			_sendAllotmentCommand = null;
			_sendInitialBalanceDetailsCommand = null;
			_importInitialBalanceDetailsCommand = null;
			_crewAllotmentSummaryCommand = null;
			_generatePayslipByPayIdCommand = null;
			_payrollHistoryCommand = null;
			_downloadPayslipForPeriodCommand = null;
			_postAllotmentsCommand = null;
			_postToAccountsCommand = null;
			_editCrewInitialBalaceCommand = null;
			_regenerateCrewPayslipCommand = null;
			_regeneratePayPeriodPayslipCommand = null;
			_viewCrewPayslipWithoutPasswordCommand = null;
			_viewPeriodPayslipWithoutPasswordCommand = null;
			_rollbackOffsignerCommand = null;
			_downloadOffsignerPortageBillCommand = null;
			_reRunCrewCommand = null;
			_editSingleCrewOpeningBalanceCommand = null;
			_editMultipleCrewOpeningBalanceCommand = null;
			_navigateToSyncMismatchCrewCommand = null;
			_navigateToPendingSyncOnboardCommand = null;
			_downloadPayslipsIndividualCommand = null;
			_downloadPayslipsInZipCommand = null;
			_PreviewPortageBillCommand = null;
			_resetPayrollPeriodCommand = null;
			_resetCrewCommand = null;
			_addExtraCrewCommand = null;
			_importBulkAdjustmentSingleTypeCommand = null;
			_importBulkAdjustmentMultiTypeCommand = null;
			_exportBulkAdjustmentSingleTypeCommand = null;
			_exportBulkAdjustmentMultiTypeCommand = null;
			_syncSelectedCrewOnboardToPayroll = null;
			_exportSeniorityRateFileCommand = null;
			_importSeniorityRateFileCommand = null;
			_navigateCALNEVIOSeniorityRatePreviewCommand = null;
			_importExternalBulkAdjustmentExcelCommand = null;
		}

		#endregion Private Methods
	}
}
