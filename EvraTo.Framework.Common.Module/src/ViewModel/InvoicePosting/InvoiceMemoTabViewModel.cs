/*
 * Drives the memo tab for an invoice header. Refresh loads memos from one or two service calls in
 * parallel, merges them into a new InvoiceMemoListViewModel, selects the first memo and shows it
 * in the detail view. The create, reply and print commands depend on the selected memo, and the
 * list's selection callback re-raises their CanExecuteChanged. A CreateMemoSource message
 * registered in the constructors reloads the tab with the current Parameter, and Cleanup
 * unregisters it before tearing down the list and detail. Printing looks up a report definition,
 * sets its memo id parameter, queues the request and broadcasts the returned request id.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.DtoClasses;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModel.InvoicePosting
{
    public partial class InvoiceMemoTabViewModel : TabItemViewModel<InvoiceHeader>
    {
        /// <summary>
        /// This constructor leaves _isFetchAllMemos false, so Refresh only loads memos by
        /// InvoiceHeaderId and CanReplyMemo ignores IsMemoCreatedInSales.
        /// </summary>
        public InvoiceMemoTabViewModel(INavigationContext context, bool allowToCreateOrReplyToMemo, bool isCoyInactive) : base(context, "MEMOS", false)
        {
            InvoiceMemoDetail = new InvoiceMemoDetailViewModel(NavigationContext, false);
            // The messenger keeps this instance registered as a recipient until Cleanup
            // unregisters it.
            Messenger.Default.Register<CreateMemoSource>(this, RefreshMemo);
            AllowToCreateOrReplyMemo = allowToCreateOrReplyToMemo;
            _isCoyInactive = isCoyInactive;
        }

        /// <summary>
        /// With isFetchAllMemos true, Refresh also loads memos by InvId and marks them
        /// IsMemoCreatedInSales, and CanReplyMemo then refuses replies to those memos.
        /// </summary>
        public InvoiceMemoTabViewModel(INavigationContext context, bool allowToCreateOrReplyToMemo, bool isCoyInactive,bool isFetchAllMemos) : base(context, "MEMOS", false)
        {
            InvoiceMemoDetail = new InvoiceMemoDetailViewModel(NavigationContext, false);
            Messenger.Default.Register<CreateMemoSource>(this, RefreshMemo);
            AllowToCreateOrReplyMemo = allowToCreateOrReplyToMemo;
            _isCoyInactive = isCoyInactive;
            _isFetchAllMemos = isFetchAllMemos;
        }

        /// <summary>
        /// For Design Time View Model
        /// </summary>
        public InvoiceMemoTabViewModel() : base(Services.Default.NavigationContext.DesignContext(), "MEMOS", false)
        {
            // Random sample memos are loaded only in design mode; at run time this constructor
            // leaves Memos null.
            if (IsInDesignMode)
            {
                GetData();
            }
        }

        /// <summary>
        /// Cleared at the start of each print, so only the id from the current request is
        /// reported as queued.
        /// </summary>
        private string _reportRequestId;
        /// <summary>
        /// Set only by the four-argument constructor; it switches both the second fetch in Refresh
        /// and the extra reply condition in CanReplyMemo.
        /// </summary>
        private bool _isFetchAllMemos;
        #region Properties
        private InvoiceMemoListViewModel _memos;
        public InvoiceMemoListViewModel Memos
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

        private InvoiceMemoDetailViewModel _invoiceMemoDetail;
        public InvoiceMemoDetailViewModel InvoiceMemoDetail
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
        private bool _isMemoDetailVisible;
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

        private bool _allowToCreateOrReplyMemo;
        public bool AllowToCreateOrReplyMemo
        {
            get
            {
                return _allowToCreateOrReplyMemo;
            }
            set
            {
                Set(() => AllowToCreateOrReplyMemo, ref _allowToCreateOrReplyMemo, value);
            }
        }

        /// <summary>
        /// Fixed at construction and read only by CanCreateMemo, so creating memos stays disabled
        /// for the lifetime of the tab when it is true.
        /// </summary>
        private bool _isCoyInactive;

        private RelayCommand _createMemoCommand;
        public RelayCommand CreateMemoCommand
        {
            get
            {
                return _createMemoCommand ?? (_createMemoCommand = new RelayCommand(CreateMemo, CanCreateMemo));
            }
        }

        private RelayCommand _replyCommand;
        public RelayCommand ReplyCommand
        {
            get
            {
                return _replyCommand ?? (_replyCommand = new RelayCommand(ReplyMemo, CanReplyMemo));
            }
        }

        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }

        #endregion

        /// <summary>
        /// Commands are created lazily on first read, so the null checks skip any command that has
        /// not been created yet. The memo list calls this on every selection change.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_createMemoCommand != null) { _createMemoCommand.RaiseCanExecuteChanged(); }
            if (_printCommand != null) { _printCommand.RaiseCanExecuteChanged(); }
            if (_replyCommand != null) { _replyCommand.RaiseCanExecuteChanged(); }
        }

        #region Create Memo

        private bool CanCreateMemo()
        {
            return !_isCoyInactive;
        }
        private void CreateMemo()
        {
            // Only the three identifying fields are copied from Parameter; Reference stays unset,
            // which is what distinguishes this call from the one in ReplyMemo.
            InvoiceHeader header = new InvoiceHeader
            {
                AccountingCompanyID = Parameter.AccountingCompanyID,
                VoucherNumber = Parameter.VoucherNumber,
                InvoiceHeaderId = Parameter.InvoiceHeaderId
            };
            VMService.ModuleNavigationService.AccountsPayable.CreateInvoiceMemoDialog(NavigationContext, header);
        }

        #endregion

        #region Reply Memo

        private void ReplyMemo()
        {
            // The reply's Reference is taken from the detail view's entity, not directly from
            // Memos.SelectedItem.
            if (Memos != null && Memos.SelectedItem != null && Memos.SelectedItem.Entity != null && _invoiceMemoDetail != null)
            {
                InvoiceHeader header = new InvoiceHeader
                {
                    AccountingCompanyID = Parameter.AccountingCompanyID,
                    VoucherNumber = Parameter.VoucherNumber,
                    InvoiceHeaderId = Parameter.InvoiceHeaderId,
                    Reference = _invoiceMemoDetail.Entity.MemoId
                };
                VMService.ModuleNavigationService.AccountsPayable.CreateInvoiceMemoDialog(NavigationContext, header);
            }
        }
        private bool CanReplyMemo()
        {
            // In fetch-all mode, memos from the second source are flagged IsMemoCreatedInSales in
            // Refresh, so only reply-required memos from the header lookup can be replied to here.
            if (_isFetchAllMemos)
            {
                return Parameter != null && Memos != null && Memos.SelectedItem != null && Memos.SelectedItem.Entity.ReplyRequired && !Memos.SelectedItem.Entity.IsMemoCreatedInSales;
            }
            else
            {
                return Parameter != null && Memos != null && Memos.SelectedItem != null && Memos.SelectedItem.Entity.ReplyRequired;
            }
            
        }

        #endregion

        #region Memo Print
        /// <summary>
        /// async void lets the RelayCommand start PrintAsync, which cannot be awaited by the
        /// command itself.
        /// </summary>
        private async void Print()
        {
            await PrintAsync();
        }

        private async Task PrintAsync()
        {
            AddIsBusy();
            _reportRequestId = null;
            // Refresh and PrintAsync go through this same release-and-create pair, so each run
            // starts with a new token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // The report definition is found by the key value of the
                // FinanceInvoiceMemoPrintReport entry, not by a literal file name.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.FinanceInvoiceMemoPrintReport.GetKeyValue<ReportMaster>(), token);
                if (reportRequest != null)
                {
                    // The export format is set to Excel regardless of what the stored definition
                    // holds.
                    reportRequest.ReportFormat = ReportExportTypes.EXCEL;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {

                        // Any parameter whose name contains "@memoid" (a case-sensitive match)
                        // receives the selected memo's id. CanPrint guarantees that a selection
                        // exists when the command runs.
                        if (reportParameter.ParameterName.Contains("@memoid"))
                        {
                            reportParameter.ValueToSet = new List<object>() { Memos.SelectedItem.Entity.MemoId };
                        }
                    }
                    // A non-empty id returned here is the only success signal; the finally block
                    // decides which alert to show from it.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
                /* Ignore cancelation error */
            }
            finally
            {
                RemoveIsBusy();

                // Runs even after cancellation or an empty report lookup, so those cases also show
                // the error alert.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Report print request has been queued for processing.");
                    // The request id is forwarded only on success, so no download tracking starts
                    // for a failed or cancelled print.
                    SendRequestMessenger(_reportRequestId);
                }
            }
        }
        /// <summary>
        /// Sends the request as an Update change tagged with this tab's NavigationContext.ID. The
        /// request asks for the file to be opened and a message to be shown once it is downloaded.
        /// </summary>
        private void SendRequestMessenger(string reportRequestId)
        {
            CustomQueueRequest request = new CustomQueueRequest();
            request.RequestId = reportRequestId;
            request.OpenDownloadedFile = true;
            request.ShowFileDownloadedMessage = true;
            request.SuccessMessage = "Report generated successfully.";
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(request, ChangeTypes.Update, NavigationContext.ID));
        }
        private bool CanPrint()
        {
            return Parameter != null && Memos != null && Memos.SelectedItem != null;
        }
        #endregion
        /// <summary>
        /// Fills the tab with random sample data. Next(10, 20) gives 10–19, and the loop runs from
        /// 1 to count−1, so 9–18 memos are created. Every fourth one (i = 4, 8, 12, 16) is marked
        /// reply-required. Dates fall 5 to 2 days back plus 1 to 4 hours, since Next excludes its
        /// upper bound.
        /// </summary>
        public void GetData()
        {
            Random ran = new Random();
            List<InvoiceMemoResponse> memos = new List<InvoiceMemoResponse>();
            int count = ran.Next(10, 20);
            for (int i = 1; i < count; i++)
            {
                bool replyRequired;
                string type;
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
                memos.Add(new InvoiceMemoResponse
                {
                    MemoDate = DateTime.Now.AddDays(ran.Next(-5, -1)).AddHours(ran.Next(1, 5)),
                    Title = "Title " + ran.Next(1, 100).ToString(),
                    SentFrom = "Sender " + ran.Next(1, 50).ToString(),
                    SentTo = "Recipient " + ran.Next(1, 50).ToString(),
                    MemoType = type,
                    ReplyRequired = replyRequired,
                });
            }

            // A null callback is passed, so selection changes in the designer do not raise command
            // updates.
            Memos = new InvoiceMemoListViewModel(NavigationContext, memos.Select(CreateWrapper),"TQAH",null);
        }
        private InvoiceMemoPreviewViewModel CreateWrapper(InvoiceMemoResponse memoEntity)
        {
            return new InvoiceMemoPreviewViewModel(NavigationContext, memoEntity);
        }
        /// <summary>
        /// This is async void, so other exceptions are caught and reported here, and RemoveIsBusy
        /// always runs.
        /// </summary>
        public override async void Refresh(InvoiceHeader parameter)
        {
            if (!IsInDesignMode)
            {
                AddIsBusy();
                try
                {
                    if (parameter != null)
                    {

                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();
                        // A task stays null when its id is missing or fetch-all is off, and the
                        // matching list below then becomes empty.
                        Task<List<InvoiceMemoResponse>> memoTask1 = null;
                        Task<List<InvoiceMemoResponse>> memoTask2 = null;
                        var tasks = new List<Task>();
                        if (!string.IsNullOrWhiteSpace(parameter.InvoiceHeaderId))
                        {
                            memoTask1 = VMService.DataService.AccountsServiceCoreAPI.GetInvoiceMemoByHeaderId(parameter.InvoiceHeaderId, token);
                            tasks.Add(memoTask1);
                        }
                        if (_isFetchAllMemos && !string.IsNullOrWhiteSpace(parameter.InvId))
                        {
                            memoTask2 = VMService.DataService.AccountsServiceCoreAPI.GetVesselInvHeaderMemoByInvoiceId(parameter.InvId, token);
                            tasks.Add(memoTask2);
                        }
                        // WhenAll over an empty list completes at once, so a header with neither
                        // id yields an empty memo list.
                        await Task.WhenAll(tasks);
                        // Both tasks have already finished here, so awaiting them again only reads
                        // their results, and a null result is turned into an empty list.
                        List<InvoiceMemoResponse> memoList1 = memoTask1 != null ? (await memoTask1) ?? new List<InvoiceMemoResponse>() : new List<InvoiceMemoResponse>();
                        List<InvoiceMemoResponse> memoList2 = memoTask2 != null ? (await memoTask2) ?? new List<InvoiceMemoResponse>() : new List<InvoiceMemoResponse>();
                        // Marking the second-source memos is what CanReplyMemo checks to block
                        // replies to them.
                        memoList2.ForEach(x => x.IsMemoCreatedInSales = true);
                        // Header memos come first and sales memos after them. For example, 2
                        // header memos plus 3 sales memos give 5 items, and the first header memo
                        // is selected.
                        var memoList = memoList1.Concat(memoList2).ToList();
                        if (memoList != null)

                        {
                            // A new list is built on every refresh, with RaiseCommandChanges as
                            // its selection callback so the command states follow the selection.
                            Memos = new InvoiceMemoListViewModel(NavigationContext, memoList.Select(x => new InvoiceMemoPreviewViewModel(NavigationContext, x)).ToList(), parameter.VoucherNumber, RaiseCommandChanges);
                            // FirstOrDefault leaves the selection null when no memos were found,
                            // which leads to the disabled branch below.
                            Memos.SelectedItem = Memos.FirstOrDefault();
                            if (Memos != null && Memos.SelectedItem != null && InvoiceMemoDetail != null)
                            {
                                // Visibility of the tab's detail section follows the detail view's
                                // own IsVisible value rather than being forced on.
                                IsMemoDetailVisible = InvoiceMemoDetail.IsVisible;
                                InvoiceMemoDetail.IsEnabled = true;
                                InvoiceMemoDetail.MemoDetail = Memos.SelectedItem.Entity; 
                            }
                            else
                            {
                                // With no memo selected, the detail view is disabled and hidden,
                                // so it does not go on showing a memo from an earlier header.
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
                }
                catch (OperationCanceledException)
                {
                    /* Ignore cancelation errors */
                }
                catch (Exception)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Error occurred while loading memos, please try again later.");
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Only the Default source triggers a reload, and it reloads using the current Parameter.
        /// </summary>
        private void RefreshMemo(CreateMemoSource message)
        {
            if (message == CreateMemoSource.Default)
            {
                Refresh(Parameter);
            }
        }

        /// <summary>
        /// The message is unregistered first, so that no incoming message can start a Refresh while
        /// the list and detail are being torn down. The commands are nulled, so any later read of a
        /// command property would build a new one.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<CreateMemoSource>(this, RefreshMemo);
            if(_memos != null)
            {
                _memos.CleanupItems();
                _memos.Cleanup();
                _memos = null;
            }
            if(_invoiceMemoDetail != null)
            {
                _invoiceMemoDetail.Cleanup();
                _invoiceMemoDetail = null;
            }
            _createMemoCommand = null;
            _replyCommand = null;
            _printCommand = null;
            base.Cleanup();
        }
    }
}
