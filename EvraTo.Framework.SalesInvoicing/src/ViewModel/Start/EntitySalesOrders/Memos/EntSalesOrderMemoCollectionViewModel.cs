/*
 * Lists the memos of one sales order and drives adding, replying to and printing them.
 * SetParameters stores the company id, order number and SLO id, and Refresh uses the first two to
 * load the memos, wrap each one in a view model and select the first. Add and Reply both navigate
 * to the memo creation screen with a parameter dictionary; only Reply adds the selected memo's id
 * and sets IsReplyPending to true. Print records the selected memo's id and reads the order's
 * general detail. If the order has a note, it asks whether to include it, then builds a PDF report
 * request and announces it through the messenger for queued download. SetParameters must run
 * before Refresh, since a blank company id or order number leaves the list empty and disables Add
 * and Reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Resources;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using SalesOrder = EvraTo.Framework.Common.Model.SalesOrder.SalesOrderMemoDetailsResponse;
using SalesOrderViewModel = EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders.SalesOrderMemoDetailsResponseViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Memos
{
    public class EntSalesOrderMemoCollectionViewModel : BaseEntityCollection<SalesOrderViewModel>
    {
        /// <summary>
        /// Request id returned by InitiateReportRequest; it stays null if the report definition is
        /// missing, the call is cancelled or it returns no id.
        /// </summary>
        private string _reportRequestId;
        /// <summary>
        /// Captured from the selected memo in Print and read later by PrintReport, after any notes
        /// dialog, so the memo printed is the one selected when Print ran.
        /// </summary>
        private string _memoIdentifierForPrint;
        /// <summary>
        /// Written only by SetParameters; they key the memo list query, the navigation parameters
        /// and the report message.
        /// </summary>
        private string  _accountingCompanyId, _orderNumber, _sloId;
        /// <summary>
        /// Set from the notes dialog's result and written into the report's notes parameter.
        /// </summary>
        private bool _includeOrderNotes;
        /// <summary>
        /// Created lazily by the command properties and set to null in Cleanup.
        /// </summary>
        private RelayCommand _replyCommand, _printCommand;


        public EntSalesOrderMemoCollectionViewModel(INavigationContext context) : base(context)
        {

        }

        /// <summary>
        /// Reset runs first, so a blank key or a failed load leaves an empty list instead of the
        /// previous order's memos.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            Reset();
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber))
            {

                List<SalesOrder> response = new List<SalesOrder>();
                // Paired with RemoveIsBusy in the finally block, so the busy state is cleared even
                // when the call throws.
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SalesOrderServiceCoreAPI.GetEntitySalesOrderMemoList(_accountingCompanyId, _orderNumber, GetCurrentCancellationToken());


                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The service result may be null, which is treated the same as no memos.
                if (response != null && response.Any())
                {
                    AddRange(response.Select(x => new SalesOrderViewModel(x, NavigationContext, false)).ToList());
                    // Selecting the first memo means a loaded list starts with a selection for the
                    // reply and print commands to act on.
                    SelectedItem = this.FirstOrDefault();
                }

            }
        }

        public RelayCommand ReplyCommand => _replyCommand ??
                                             (_replyCommand =
                                                 new RelayCommand(ReplyMemo, CanReplyMemo));


        public RelayCommand PrintCommand => _printCommand ??
                                          (_printCommand =
                                              new RelayCommand(Print, CanPrint));

        /// <summary>
        /// Re-evaluates whether reply and print can run, e.g. after the selection changes, then
        /// lets the base class do the same for its own commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            _replyCommand?.RaiseCanExecuteChanged();
            _printCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Adding needs both keys; the SLO id may be blank. For example, a company id of "01" with
        /// an empty order number disables Add.
        /// </summary>
        protected override bool CanAdd()
        {
            return !string.IsNullOrWhiteSpace(_orderNumber) &&
                   !string.IsNullOrWhiteSpace(_accountingCompanyId);
        }

        /// <summary>
        /// IsReplyPending false and no SomId tell the creation screen to start a new memo, not a
        /// reply.
        /// </summary>
        protected override void ExecuteAdd()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "CoyId", _accountingCompanyId },
                { "OrderNumber", _orderNumber },
                { "SloId", _sloId },
                { "IsReplyPending", false}
            };


            VMService.ModuleNavigationService.SalesInvoicing.NavigateCreateSalesOrderEntityMemo(NavigationContext,
                parameters);
        }

        /// <summary>
        /// Only stores the keys; the caller must call Refresh afterwards to load the memos for
        /// them.
        /// </summary>
        public void SetParameters(string accountingCompanyId, string orderNumber, string sloId)
        {
            _accountingCompanyId = accountingCompanyId;
            _orderNumber = orderNumber;
            _sloId = sloId;

        }     
        /// <summary>
        /// Reads SelectedItem without a null check, relying on CanReplyMemo to have required a
        /// selection.
        /// </summary>
        private void ReplyMemo()
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>
            {
                { "CoyId", _accountingCompanyId },
                { "OrderNumber", _orderNumber },
                { "SloId", _sloId },
                { "SomId", SelectedItem.Entity.SMemoId },
                { "IsReplyPending", true }
            };


            VMService.ModuleNavigationService.SalesInvoicing.NavigateCreateSalesOrderEntityMemo(NavigationContext,
                parameters);
        }

        /// <summary>
        /// Replying needs a selected memo that is marked as awaiting a reply, plus both order keys.
        /// </summary>
        private bool CanReplyMemo()
        {
            return SelectedItem != null && SelectedItem.IsReplyPending && !string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber);
        }

        /// <summary>
        /// The work continues in a task that is not awaited, so Print returns before the detail
        /// lookup, the dialog or the report request finish.
        /// </summary>
        private void Print()
        {
            if (CanPrint())
            {
                if (SelectedItem != null)
                {
                    _memoIdentifierForPrint = SelectedItem.SMemoId;
                }

                if (!string.IsNullOrWhiteSpace(_memoIdentifierForPrint))
                {
                    _ = GetSalesOrderGeneralDetail();
                }
               
            }
        }
        private bool CanPrint()
        {        
            return SelectedItem != null;
        }

        /// <summary>
        /// Reads the order's general detail only to see whether it has a note. A non-blank note
        /// shows a Yes/No dialog and prints from its Closed callback. A null response, a cancelled
        /// call or a blank note prints at once.
        /// </summary>
        private async Task GetSalesOrderGeneralDetail()
        {
            SalesOrderGeneralDetail response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderGeneralDetail(_accountingCompanyId, _orderNumber, GetCurrentCancellationToken());

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response!=null && !string.IsNullOrWhiteSpace(response.Note))
            {
                DialogParameters dialogParameters = new DialogParameters
                {
                    Content = "Include Order Notes?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                        // Equals(value, true) holds only for a boxed true, so "No" or any other
                        // close value prints without the notes.
                        _includeOrderNotes = Equals(value, true);
                        _ = PrintReport();
                    },
                };

                VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                _ = PrintReport();
            }
                
        }
        /// <summary>
        /// Looks up the memo report definition by the file name key of the ReportMaster entry, sets
        /// PDF output and fills the memo-id and notes parameters. It then starts the report request
        /// and publishes its id.
        /// </summary>
        private async Task PrintReport()
        {
            CancellationToken token = default(CancellationToken);
            _reportRequestId = null;
          
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(Common.Module.ViewModel.Data.Enumerations.ReportMaster.StartModuleEntitySalesOrderMemo), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // Parameters are matched by substring, so any name containing "@MemoId" gets
                    // the memo id; names matching neither pattern keep their existing values.
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@MemoId"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                _memoIdentifierForPrint
                            };
                        }
                        else if (reportParameter.ParameterName.Contains("isIncludeOrderNotes"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                _includeOrderNotes
                            };
                        }

                    }

                    // The returned id is both sent to the queue listeners and checked in the
                    // finally block to choose the closing alert.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                    SendRequestMessenger(_reportRequestId);
                }
                else
                {
                    // No id has been set at this point, so the finally block also shows the
                    // generic failure alert.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Report details not found");
                }


            }
            catch (OperationCanceledException)
            {            }
            finally
            {
                RemoveIsBusy();
                // _reportRequestId is cleared at the start of each print, so only this request's
                // id decides the message.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to generate report.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                }                
            }
        }

        /// <summary>
        /// Packs the request id with the order keys and the download success and failure texts. It
        /// is sent as an Added EntityChangedMessage carrying NavigationContext.ID, so subscribers
        /// can track the queued report.
        /// </summary>
        private void SendRequestMessenger(string reportRequestId)
        {
            CustomQueueRequest customQueueRequest = new CustomQueueRequest();
            customQueueRequest.RequestId = reportRequestId;
            Dictionary<string, object> additionalInformation = new Dictionary<string, object>
            {
                { "AccountingCompanyId",   _accountingCompanyId },
                { "OrderNumber",   _orderNumber },
            };
            customQueueRequest.AdditionalInformation = additionalInformation;
            customQueueRequest.ShowFileDownloadedMessage = true;
            customQueueRequest.SuccessMessage = string.Format("The sales order memo for OrderNo: {0},CoyId: {1} has been downloaded successfully.", _orderNumber, _accountingCompanyId);
            customQueueRequest.FailureMessage = string.Format("The sales order memo for OrderNo: {0},CoyId: {1} has failed.", _orderNumber, _accountingCompanyId);
         
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(customQueueRequest, ChangeTypes.Added, NavigationContext.ID));
        }

        /// <summary>
        /// After the commands are dropped, reading either command property creates a new one.
        /// </summary>
        public override void Cleanup()
        {          
            _printCommand = null;
            _replyCommand = null;
            base.Cleanup();
        }

    }
}
