/*
 * Drives the memos tab of a sales invoice. On each Refresh it loads the invoice's memos through
 * the accounts service, wraps them in list item view models, selects the first one and enables the
 * memo detail pane. Create and reply commands open the create-memo dialog with a copy of the
 * current invoice header; a reply also carries the selected memo's id in Reference. Printing
 * fetches a report definition, writes the invoice and memo ids into its parameters, queues it and
 * then sends the request id through the messenger. Memo loads and prints use separate cancellation
 * sources: a refresh swaps in a new load token and cancels any pending print, and a
 * "RefreshEntityMemo" message reloads the tab. The design-time constructor fills the list with
 * random sample memos instead.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.DtoClasses;

using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

using EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails;

using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Messaging;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityARInvoiceDetails
{
    /// <summary>
    /// Class Provides all the logic for Entiy Sales Invoice - with respect to Memos Tab
    /// </summary>
    public partial class EntityARInvoiceMemoTabViewModel : TabItemViewModel<EntityInvoiceHeader>
    {
        /// <summary>
        /// Id returned by the last print queueing call. PrintAsync clears it before each call and
        /// tests it afterwards to choose between the success alert and the failure alert.
        /// </summary>
        private string _reportRequestId;
        #region Global Declaration
        /// <summary>
        /// Memo Items
        /// </summary>
        private EntityInvoiceMemoListViewModel _memos;

        /// <summary>
        /// invoice memo details
        /// </summary>
        private EntityARInvoiceMemoDetailViewModel _invoiceMemoDetail;

        /// <summary>
        /// to enable or disable the memo details
        /// </summary>
        private bool _isMemoDetailVisible;

        /// <summary>
        /// Command To Create Memo
        /// </summary>
        private RelayCommand _createMemoCommand;

        /// <summary>
        /// Command To Reply Memo
        /// </summary>
        private RelayCommand _replyCommand;

        /// <summary>
        /// Print Reply 
        /// </summary>
        private RelayCommand _printCommand;

        /// <summary>
        /// Cancellation for the print in progress, kept apart from the memo load
        /// </summary>
        private CancellationTokenSource _printCancellation;
        #endregion

        #region Properties
        /// <summary>
        /// Replaced as a whole on each load, not updated in place. ReplyCommand and PrintCommand
        /// read its SelectedItem.
        /// </summary>
        public EntityInvoiceMemoListViewModel Memos
        {
            get { return _memos; }
            set
            {
                Set(() => Memos, ref _memos, value);
            }
        }

        public EntityARInvoiceMemoDetailViewModel InvoiceMemoDetail
        {
            get { return _invoiceMemoDetail; }
            set
            {
                Set(() => InvoiceMemoDetail, ref _invoiceMemoDetail, value);
            }
        }

        /// <summary>
        /// Copied from InvoiceMemoDetail.IsVisible after a load that yields a selected memo, and
        /// forced to false otherwise.
        /// </summary>
        public bool IsMemoDetailVisible
        {
            get { return _isMemoDetailVisible; }
            set
            {
                Set(() => IsMemoDetailVisible, ref _isMemoDetailVisible, value);
            }
        }

        /// <summary>
        /// Command to Create Memo
        /// </summary>
        public RelayCommand CreateMemoCommand
        {
            get
            {
                return _createMemoCommand ?? (_createMemoCommand = new RelayCommand(CreateMemo));
            }
        }

        /// <summary>
        /// Command to Reply Create Memo
        /// </summary>
        public RelayCommand ReplyCommand
        {
            get
            {
                // CanReplyMemo gates this command. It is re-checked through RaiseCommandChanges,
                // which GetInvoiceMemoList also hands to the memo list.
                return _replyCommand ?? (_replyCommand = new RelayCommand(ReplyMemo, CanReplyMemo));
            }
        }

        /// <summary>
        /// Enabled only while a memo is selected (CanPrint). It runs Print, which starts
        /// PrintAsync.
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// overroide Base Constructors
        /// </summary>
        /// <param name="context"></param>
        public EntityARInvoiceMemoTabViewModel(INavigationContext context) : base(context, "MEMOS", false)
        {
            // The detail view model is created once here and kept across refreshes; loads only
            // toggle its IsEnabled.
            InvoiceMemoDetail = new EntityARInvoiceMemoDetailViewModel(NavigationContext, false);
            // The string is both the messenger token and the message body that RefreshMemo checks.
            // Cleanup must unregister with the same token.
            Messenger.Default.Register<string>(this, "RefreshEntityMemo", RefreshMemo);
        }

        /// <summary>
        /// over ridden Base Constructors for Design mode
        /// </summary>
        public EntityARInvoiceMemoTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "MEMOS", false)
        {
            //Sample data for design mode only, otherwise the memos are loaded on refresh
            if (IsInDesignMode)
            {
                GetData();
            }
        }


        #endregion

        #region Functions

        /// <summary>
        /// Commands are created lazily on the first read of their properties and set to null in
        /// Cleanup, so each one is skipped while absent rather than being created here.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_createMemoCommand != null)
            {
                _createMemoCommand.RaiseCanExecuteChanged();
            }
            if (_replyCommand != null)
            {
                _replyCommand.RaiseCanExecuteChanged();
            }
            if (_printCommand != null)
            {
                _printCommand.RaiseCanExecuteChanged();
            }

        }

        private void CreateMemo()
        {
            // Copies seven fields into a new header rather than passing Parameter itself, so the
            // dialog gets its own object.
            var memoParam = new EntityInvoiceHeader() { AccountingCompanyID = Parameter.AccountingCompanyID, VoucherNumber = Parameter.VoucherNumber, InvoiceHeaderId = Parameter.InvoiceHeaderId, SupplierId = Parameter.SupplierId, SupplierEMail = Parameter.SupplierEMail, SupplierName = Parameter.SupplierName, InvoiceOrigin = Parameter.InvoiceOrigin };
            VMService.ModuleNavigationService.Common.EntityInvoiceCreateMemoDialog(NavigationContext, memoParam);
        }

        private void ReplyMemo()
        {
            if (Memos != null && Memos.SelectedItem != null && Memos.SelectedItem.Entity != null && InvoiceMemoDetail != null)
            {
                // Same payload as CreateMemo, plus Reference set to the selected memo's MemoId.
                var memoParam = new EntityInvoiceHeader() { AccountingCompanyID = Parameter.AccountingCompanyID, VoucherNumber = Parameter.VoucherNumber, InvoiceHeaderId = Parameter.InvoiceHeaderId, Reference = Memos.SelectedItem.Entity.MemoId, SupplierId = Parameter.SupplierId, SupplierEMail = Parameter.SupplierEMail, SupplierName = Parameter.SupplierName, InvoiceOrigin = Parameter.InvoiceOrigin };
                VMService.ModuleNavigationService.Common.EntityInvoiceCreateMemoDialog(NavigationContext, memoParam);
            }
        }

        private bool CanReplyMemo()
        {
            // Reply is allowed only for a selected memo that asks for a reply and was not created
            // in sales. For example, ReplyRequired true with IsMemoCreatedInSales false enables
            // it; if either flag differs, it stays disabled.
            if (Parameter != null && Memos != null && Memos.SelectedItem != null && Memos.SelectedItem.Entity.ReplyRequired==true && Memos.SelectedItem.Entity.IsMemoCreatedInSales==false)
            {
                return true;
            }
            return false;
        }

        public void GetData()
        {
            Random randNum = new Random();
            List<InvoiceMemoResponse> memoGridTestData = new List<InvoiceMemoResponse>();
            // Random.Next(10, 20) yields 10 to 19 and the loop starts at 1, so 9 to 18 memos are
            // made. With loopCount 10, i runs from 1 to 9 and only i = 4 and i = 8 become reply
            // requests.
            int loopCount = randNum.Next(10, 20);
            string strMemotype;
            bool isReplyRequired;
            for (int i = 1; i < loopCount; i++)
            {
                if (i % 4 == 0)
                {
                    strMemotype = "Reply Requested";
                    isReplyRequired = true;
                }
                else
                {
                    strMemotype = "For Information Only ";
                    isReplyRequired = false;
                }

                // Next(-5, -1) gives -5 to -2 days and Next(1, 5) adds 1 to 4 hours.
                memoGridTestData.Add(new InvoiceMemoResponse
                {
                    MemoDate = DateTime.Now.AddDays(randNum.Next(-5, -1)).AddHours(randNum.Next(1, 5)),
                    Title = "Title " + randNum.Next(1, 100),
                    SentFrom = "Sender " + randNum.Next(1, 50),
                    SentTo = "Recipient " + randNum.Next(1, 50),
                    MemoType = strMemotype,
                    ReplyRequired = isReplyRequired
                });

            }
            // The callback is null here, so selection changes in the sample list never re-check
            // the commands.
            Memos = new EntityInvoiceMemoListViewModel(NavigationContext, memoGridTestData.Select(x => new InvoiceMemoResponseViewModel(x, NavigationContext)).ToList(), null);

        }
        #endregion

        #region Base Overrides
        /// <summary>
        /// Called when the ViewModel is refreshed,
        /// </summary>
        public override async void Refresh(EntityInvoiceHeader parameter) 
        {
            if (!IsInDesignMode)
            {
                // The previous load's token is released and a fresh one created before the new
                // load, so the awaited call below uses only the latest token. A pending print is
                // cancelled as well.
                ReleaseCurrentCancelationToken();
                if (_printCancellation != null)
                {
                    _printCancellation.Cancel();
                }
                var token = CreateCurrentCancelationToken();

                //Filling the grid if parameter is not null
                if (parameter != null)
                {
                    // With a null parameter nothing is loaded and the previous Memos stays in
                    // place.
                    await GetInvoiceMemoList(parameter.InvoiceHeaderId, token);
                }

                // Re-checked after the load so the commands see the new Memos and selection.
                RaiseCommandChanges();
            }

            // In design mode only this base call runs. Otherwise it runs after the load finishes,
            // because the awaited load comes first.
            base.Refresh(parameter);
        }

        private async Task GetInvoiceMemoList(string invoiceHeaderId, CancellationToken token)
        {
            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy state is dropped even
            // when the call throws or is cancelled.
            AddIsBusy();
            try
            {
                var memoList = await VMService.DataService.AccountsServiceCoreAPI.GetEntityARInvoiceMemoList(invoiceHeaderId, token);
                if (memoList != null)
                {
                    // RaiseCommandChanges is passed to the list so the reply and print commands
                    // can be re-checked from there.
                    Memos = new EntityInvoiceMemoListViewModel(NavigationContext, memoList.Select(x => new InvoiceMemoResponseViewModel(x, NavigationContext)).ToList(), RaiseCommandChanges);
                    // FirstOrDefault gives null for an empty list. That sends control to the else
                    // branch, which disables the detail and hides it.
                    Memos.SelectedItem = Memos.FirstOrDefault();

                    if (Memos != null && Memos.SelectedItem != null && InvoiceMemoDetail != null)
                    {
                        IsMemoDetailVisible = InvoiceMemoDetail.IsVisible;
                        InvoiceMemoDetail.IsEnabled = true;
                    }
                    else
                    {
                        InvoiceMemoDetail.IsEnabled = false;
                        IsMemoDetailVisible = false;
                    }

                }
                else
                {
                    InvoiceMemoDetail.IsEnabled = false;
                    IsMemoDetailVisible = false;
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Call Back from Messenger Registered
        /// </summary>
        /// <param name="message">Registered Message Assigned 'RefreshEntityMemo'</param>
        private void RefreshMemo(string message)
        {
            // Reloads with the current Parameter only when the message body equals the token
            // string.
            if (message == "RefreshEntityMemo")
            {
                Refresh(Parameter);
            }
        }

        /// <summary>
        /// Printing Memo
        /// </summary>
        /// <returns></returns>
        private async Task PrintAsync()
        {
            ReportLight reportRequest = null;
            // Busy is raised before the definition lookup and dropped in finally, before the
            // parameters are filled.
            AddIsBusy();
            // Printing uses its own cancellation token, so starting a print leaves any memo load
            // still in flight running, and a refresh cancels a pending print.
            if (_printCancellation != null)
            {
                _printCancellation.Cancel();
            }
            _printCancellation = new CancellationTokenSource();
            var token = _printCancellation.Token;
            try
            {
                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.FinanceEntityARSalesInvoiceMemoReport), token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (reportRequest != null)
            {
                // The output is always requested as PDF.
                reportRequest.ReportFormat = EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.PDF;
                // Names are matched by substring, so each of the three markers fills every
                // parameter whose name contains it, each time with a one-element value list.
                foreach (var reportParameter in reportRequest.ReportParameters)
                {
                    if (reportParameter.ParameterName.Contains("@Invoiceid"))
                    {
                        reportParameter.ValueToSet = new List<object> { Parameter.InvoiceHeaderId };
                    }

                    if (reportParameter.ParameterName.Contains("@Memoid"))
                    {
                        reportParameter.ValueToSet = new List<object> { Memos.SelectedItem.MemoId };
                    }

                    if (reportParameter.ParameterName.Contains("@IsCreatedInSales"))
                    {
                        reportParameter.ValueToSet = new List<object> { Memos.SelectedItem.IsMemoCreatedInSales };
                    }
                }

                AddIsBusy();

                // The print token also covers the queueing call.
                var token1 = token;
                _reportRequestId = null;
                try
                {
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token1);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }


                // The id is cleared before the queueing call, so a cancelled call is reported as a
                // failure.
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Report print request has been queued for processing.");

                    // Runs only when the queueing call returned a non-blank id.
                    SendRequestMessenger(_reportRequestId);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                }
            }
            else
            {
                // Reached when the definition lookup returned null or was cancelled, because
                // reportRequest then stays null.
                VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
            }
        }
        /// <summary>
        /// Method To Send Messenger Request
        /// </summary>
        /// <param name="reportRequestId"></param>
        private void SendRequestMessenger(string reportRequestId)
        {
            // Wraps the request id in an update message scoped by this tab's NavigationContext.ID,
            // with flags set to open the downloaded file and show the download message.
            CustomQueueRequest queueRequest = new CustomQueueRequest();
            queueRequest.RequestId = reportRequestId;
            queueRequest.OpenDownloadedFile = true;
            queueRequest.ShowFileDownloadedMessage = true;
            queueRequest.SuccessMessage = "Report generated successfully.";
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(queueRequest, ChangeTypes.Update, NavigationContext.ID));
        }
        /// <summary>
        /// Check if print can be executed or not.
        /// </summary>
        /// <returns></returns>
        private bool CanPrint()
        {
            // Only checks that a memo is selected, not its flags, so any selected memo can be
            // printed.
            return (Memos != null && Memos.SelectedItem != null);
        }

        #endregion
        #region Cleanup

        public override void Cleanup()
        {
            // Unregistered first, so no RefreshEntityMemo message reaches the tab while it is
            // being torn down.
            Messenger.Default.Unregister<string>(this, "RefreshEntityMemo", RefreshMemo);
            if (_memos != null)
            {
                // Items are cleaned before the list itself. The backing field is nulled directly,
                // so no property change is raised.
                _memos.CleanupItems();
                _memos.Cleanup();
                _memos = null;
            }
            if (_invoiceMemoDetail != null)
            {
                _invoiceMemoDetail.Cleanup();
                _invoiceMemoDetail = null;
            }

            if (_printCancellation != null)
            {
                // Cancels a pending print so its awaited calls stop.
                _printCancellation.Cancel();
                _printCancellation = null;
            }

            // Nulling the fields lets RaiseCommandChanges skip them; a later read of a command
            // property would create a new command.
            _createMemoCommand = null;
            _replyCommand = null;
            _printCommand = null;
            base.Cleanup();
        }
        #endregion

        private void Print()
        {
            // RelayCommand takes a plain Action, so the task is kept in a local and not awaited.
            // The command returns at once while the print continues.
            var task = PrintAsync();
        }
    }
}
