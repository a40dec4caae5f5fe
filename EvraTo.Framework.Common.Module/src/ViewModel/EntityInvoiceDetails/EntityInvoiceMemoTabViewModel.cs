/*
 * Runs the invoice Memos tab. Refresh cancels any earlier load. It then fetches, in parallel, the
 * invoice's memos (selecting the first) and whether the accounting company is inactive. After that
 * it re-checks the commands. Create opens the memo dialog unless the company is inactive. Reply
 * opens the same dialog with the selected memo as the reference, and only when that memo asks for
 * a reply. Print queues a PDF report for the selected memo and broadcasts the request id. A
 * "RefreshEntityMemo" string message reloads the tab with the current Parameter, and Cleanup
 * unregisters it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Services;
using Default = EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Messaging;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Interfaces;
using EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using System.Threading;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails
{
    public class EntityInvoiceMemoTabViewModel : TabItemViewModel<EntityInvoiceHeader>
    {
        /// <summary>
        /// PrintAsync clears this at its start. Its finally block then checks it to decide between
        /// the success and the error alert.
        /// </summary>
        private string _reportRequestId;

        private EntityInvoiceMemoListViewModel _memos;

        private EntityInvoiceMemoDetailViewModel _invoiceMemoDetail;

        /// <summary>
        /// When a memo is selected this mirrors InvoiceMemoDetail.IsVisible; otherwise it is false.
        /// </summary>
        private bool _isMemoDetailVisible;

        public EntityInvoiceMemoListViewModel Memos
        {
            get
            {
                return _memos;
            }
            set
            {
                Set(() => Memos, ref _memos, value);
            }
        }

        public EntityInvoiceMemoDetailViewModel InvoiceMemoDetail
        {
            get
            {
                return _invoiceMemoDetail;
            }
            set
            {
                Set(() => InvoiceMemoDetail, ref _invoiceMemoDetail, value);
            }
        }

        public bool IsMemoDetailVisible
        {
            get
            {
                return _isMemoDetailVisible;
            }
            set
            {
                Set(() => IsMemoDetailVisible, ref _isMemoDetailVisible, value);
            }
        }

        /// <summary>
        /// This defaults to false, so Create is enabled until the company lookup reports the
        /// company as inactive. A null result or a cancelled lookup leaves the previous value.
        /// </summary>
        private bool _isCoyInactive;

        #region Commands

        private RelayCommand _createMemoCommand;
        private RelayCommand _replyCommand;
        private RelayCommand _printCommand;

        public RelayCommand CreateMemoCommand
        {
            get
            {
                // Each command is created lazily on first read. RaiseCommandChanges only touches
                // commands that already exist.
                return _createMemoCommand ??
                     (_createMemoCommand = new RelayCommand(CreateMemo, CanCreateMemo));
            }
        }
        public RelayCommand ReplyCommand
        {
            get
            {
                return _replyCommand ??
                     (_replyCommand = new RelayCommand(ReplyMemo, CanReplyMemo));
            }
        }
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ??
                     (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }

        #endregion

        public EntityInvoiceMemoTabViewModel(INavigationContext context)
            : base(context, "MEMOS", false)
        {
            // The detail panel starts hidden. The tab later copies its visibility from this
            // object.
            InvoiceMemoDetail = new EntityInvoiceMemoDetailViewModel(NavigationContext, false);
            // The handler runs only for string messages sent with this token, and only if the text
            // also equals the token. Cleanup unregisters the same token and handler.
            Messenger.Default.Register<string>(
                this, "RefreshEntityMemo",
                RefreshMemo);
        }

        public EntityInvoiceMemoTabViewModel()
            : base(Default.NavigationContext.DesignContext(), "MEMOS", false)
        {
            // Only the designer gets sample memos; at run time this constructor loads nothing.
            if (IsInDesignMode) { GetData(); }

        }

        #region Redirections

        /// <summary>
        /// This runs after each Refresh and, through the list callback, on every selection change.
        /// Between them these keep Create, Print and Reply in step with the company state and the
        /// selected memo.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_createMemoCommand != null)
            {
                _createMemoCommand.RaiseCanExecuteChanged();
            }

            if (_printCommand != null)
            {
                _printCommand.RaiseCanExecuteChanged();
            }

            if (_replyCommand != null)
            {
                _replyCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region CreateMemo

        private bool CanCreateMemo()
        {
            return !_isCoyInactive;
        }

        private void CreateMemo()
        {
            // A fresh header is built from the current Parameter's identifiers, so the dialog does
            // not share the tab's own header object.
            EntityInvoiceHeader header = new EntityInvoiceHeader()
            {
                AccountingCompanyID = Parameter.AccountingCompanyID,
                VoucherNumber = Parameter.VoucherNumber,
                InvoiceHeaderId = Parameter.InvoiceHeaderId
            };

            VMService.ModuleNavigationService.Common.EntityInvoiceCreateMemoDialog(NavigationContext, header);
        }

        #endregion

        #region ReplyMemo
        private void ReplyMemo()
        {
            // This re-checks the state here because the command can still be invoked after the
            // list or the detail object has been cleaned up.
            if (Memos != null && Memos.SelectedItem != null
                && Memos.SelectedItem.Entity != null
                && _invoiceMemoDetail != null)
            {
                // The only difference from CreateMemo is Reference, set to the selected memo's id,
                // which marks the new memo as a reply.
                EntityInvoiceHeader header = new EntityInvoiceHeader()
                {
                    AccountingCompanyID = Parameter.AccountingCompanyID,
                    VoucherNumber = Parameter.VoucherNumber,
                    InvoiceHeaderId = Parameter.InvoiceHeaderId,
                    Reference = Memos.SelectedItem.Entity.MemoId
                };

                VMService.ModuleNavigationService.Common.EntityInvoiceCreateMemoDialog(NavigationContext, header);
            }
        }

        private bool CanReplyMemo()
        {
            // Print only needs a selection; Reply also needs the selected memo to have
            // ReplyRequired set.
            return Parameter != null
                   && Memos != null && Memos.SelectedItem != null
                   && Memos.SelectedItem.Entity.ReplyRequired;
        }
        #endregion

        #region Print

        private void Print()
        {
            // Fire-and-forget; PrintAsync handles busy state and cancellation.
            _ = PrintAsync();
        }

        private async Task PrintAsync()
        {
            // The order of these steps matters. Busy is shown first, then any earlier print or
            // load is cancelled before a new token is created. The id is cleared so the finally
            // block reports only this run.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            _reportRequestId = null;

            try
            {
                // The report definition is looked up by the key of FinanceInvoiceMemoPrintReport.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.FinanceInvoiceMemoPrintReport), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Every parameter whose name contains "@memoid" gets the selected memo's
                        // id as a one-element list. The match is ordinal and case-sensitive, so
                        // "@MemoId" would not match.
                        if (reportParameter.ParameterName.Contains("@memoid"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { Memos.SelectedItem.Entity.MemoId };
                        }

                    }
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    // The id is still null here, so the finally block also shows the generic error
                    // alert after this one.
                    VMService.DialogService.AlertOnUI(MessageType.Danger, "No details found");
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // This block also runs after a cancellation. Because the id is still blank then,
                // that path shows the error alert as well.
                RemoveIsBusy();
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Danger, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                    SendRequestMessenger(_reportRequestId);
                }
            }
        }

        /// <summary>
        /// Wraps the queued report id in a CustomQueueRequest and broadcasts it as an Add change
        /// tagged with this tab's NavigationContext.ID. Any listener for that message type can then
        /// track the request, open the file when it is ready and show the success text.
        /// </summary>
        private void SendRequestMessenger(string reportRequestId)
        {
            EvraTo.Framework.Common.Model.CustomQueueRequest request = new EvraTo.Framework.Common.Model.CustomQueueRequest();
            request.RequestId = reportRequestId;
            request.OpenDownloadedFile = true;
            request.ShowFileDownloadedMessage = true;
            request.SuccessMessage = "Report generated successfully.";

            EntityChangedMessage<EvraTo.Framework.Common.Model.CustomQueueRequest> message = new EntityChangedMessage<EvraTo.Framework.Common.Model.CustomQueueRequest>(request, ChangeTypes.Add, NavigationContext.ID);
            Messenger.Default.Send(message);
        }

        private bool CanPrint()
        {
            return Parameter != null
                   && Memos != null && Memos.SelectedItem != null;
        }

        #endregion

        /// <summary>
        /// Builds sample memos for the designer. rnd.Next(10, 20) returns 10–19, and the loop
        /// starts at 1, so 9–18 memos are created. Every fourth one (i = 4, 8, 12, 16) asks for a
        /// reply. Dates fall 2–5 days back plus 1–4 hours.
        /// </summary>
        public  void GetData()
        {
            Random rnd = new Random();
            List<InvoiceMemoResponse> responses = new List<InvoiceMemoResponse>();
            // for information only
            // reply required
            int maximum = rnd.Next(10, 20);
            for (int i = 1; i < maximum; i++)
            {
                string type = null;
                bool replyRequired = false;
                if (i % 4 == 0)
                {
                    type = "Reply Requested";
                    replyRequired = true;
                }
                else
                {
                    type = "For Information Only ";
                    replyRequired = false;
                }

                responses.Add(new InvoiceMemoResponse()
                {
                    MemoDate = DateTime.Now.AddDays(rnd.Next(-5, -1)).AddHours(rnd.Next(1, 5)),
                    Title = "Title " + rnd.Next(1, 100).ToString(),
                    SentFrom = "Sender " + rnd.Next(1, 50).ToString(),
                    SentTo = "Recipient " + rnd.Next(1, 50).ToString(),
                    MemoType = type,
                    ReplyRequired = replyRequired


                });
            }

            // The callback is null, so selection changes in design data do not re-check the
            // commands.
            Memos = new EntityInvoiceMemoListViewModel(NavigationContext, responses.Select(x => new InvoiceMemoResponseViewModel(x, NavigationContext)).ToList(), null);
        }

        /// <summary>
        /// This method is async void, so the caller does not wait for the loads. Any earlier load
        /// is cancelled first. Both fetches run in parallel, and each one handles cancellation
        /// itself, so the alert covers other failures only. The commands are re-checked even when
        /// parameter is null. In design mode it goes straight to the base refresh.
        /// </summary>
        public override async void Refresh(EntityInvoiceHeader parameter)
        {
            if (!IsInDesignMode)
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                if (parameter != null)
                {
                    try
                    {
                        await Task.WhenAll(
                          GetInvoiceMemoList(parameter.InvoiceHeaderId, token),
                          GetAccouingCompanyInfo(parameter.AccountingCompanyID, token));
                    }
                    catch (Exception)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Danger, "Error occurred while loading memos, please try again later.");
                    }

                }
                RaiseCommandChanges();
            }

            base.Refresh(parameter);

        }

        /// <summary>
        /// Replaces Memos with a new list built from the invoice header's memos and selects the
        /// first memo. An empty or null result leaves nothing selected, which disables and hides
        /// the memo detail panel. The list gets RaiseCommandChanges as its selection callback.
        /// </summary>
        private async Task GetInvoiceMemoList(string invoiceHeaderId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                var memoList =
                    await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceMemoByHeaderId(invoiceHeaderId, token);

                if (memoList != null)
                {
                    Memos = new EntityInvoiceMemoListViewModel(
                        NavigationContext, memoList.Select(
                            x => new InvoiceMemoResponseViewModel(x, NavigationContext))
                            , RaiseCommandChanges);

                    Memos.SelectedItem = Memos.FirstOrDefault();

                    if (Memos != null && Memos.SelectedItem != null && InvoiceMemoDetail != null)
                    {
                        // With the constructor's false value the panel stays hidden until
                        // InvoiceMemoDetail.IsVisible changes; only IsEnabled is switched on here.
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
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Reads only the company's inactive flag; it controls CanCreateMemo.
        /// </summary>
        private async Task GetAccouingCompanyInfo(string coyId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                var comapanyInfo = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAccountingCompanyByCoyId(coyId, token);
                if (comapanyInfo != null)
                {
                    _isCoyInactive = comapanyInfo.IsInactive;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void RefreshMemo(string message)
        {
            // This compares the text itself as well as the registration token, so only an exact
            // "RefreshEntityMemo" payload reloads the tab with the current Parameter.
            if (message == "RefreshEntityMemo")
            {
                Refresh(Parameter);
            }
        }


        #region Cleanup Methods

        public override void Cleanup()
        {

            // Unregistering first stops a refresh message from arriving while the children are
            // being torn down.
            Messenger.Default.Unregister<string>(
               this, "RefreshEntityMemo",
               RefreshMemo);

            if (_memos != null)
            {
                // The items are cleaned before the collection itself, and then the reference is
                // dropped.
                _memos.CleanupItems();
                _memos.Cleanup();
                _memos = null;
            }

            if (_invoiceMemoDetail != null)
            {
                _invoiceMemoDetail.Cleanup();
                _invoiceMemoDetail = null;
            }

            // Clearing the fields means a later read of a command property would create a new one.
            _createMemoCommand = null;
            _replyCommand = null;
            _printCommand = null;

            base.Cleanup();
        }


        #endregion


    }


}
