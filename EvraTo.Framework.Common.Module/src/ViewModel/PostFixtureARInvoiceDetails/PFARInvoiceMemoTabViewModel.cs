/*
 * Drives the memos tab of an invoice. It loads the memos for the current invoice header,
 * preselects the first one for the detail pane, and offers create, reply and print commands.
 * Create and reply open the same memo dialog with a small header built from the tab's Parameter.
 * Print asks the report service for a PDF request and passes the returned id on through the
 * default messenger. A CreateMemoSource.Default message triggers a reload, and the registration
 * made in the main constructor is removed only in Cleanup. The parameterless constructor fills the
 * list with random sample memos for the designer.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.InvoicePosting;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PostFixtureARInvoiceDetails
{
    public partial class PFARInvoiceMemoTabViewModel : TabItemViewModel<InvoiceHeader>
    {
        /// <summary>
        /// Holds the result of the latest print request. It is cleared at the start of each print,
        /// so the finally block judges only that attempt.
        /// </summary>
        private string _reportRequestId;
        private InvoiceMemoListViewModel _memos;
        private PFARInvoiceMemoDetailViewModel _invoiceMemoDetail;
        private bool _isMemoDetailVisible;
        private bool _allowToCreateOrReplyMemo;

        /// <summary>
        /// Set once at construction and read only by CanCreateMemo; nothing in this class changes
        /// it later.
        /// </summary>
        private bool _isCoyInactive;

        public InvoiceMemoListViewModel Memos
        {
            get => _memos;
            set => Set(() => Memos, ref _memos, value);
        }

        public PFARInvoiceMemoDetailViewModel InvoiceMemoDetail
        {
            get => _invoiceMemoDetail;
            set => Set(() => InvoiceMemoDetail, ref _invoiceMemoDetail, value);
        }

        public bool IsMemoDetailVisible
        {
            get => _isMemoDetailVisible;
            set => Set(() => IsMemoDetailVisible, ref _isMemoDetailVisible, value);
        }

        public bool AllowToCreateOrReplyMemo
        {
            get => _allowToCreateOrReplyMemo;
            set => Set(() => AllowToCreateOrReplyMemo, ref _allowToCreateOrReplyMemo, value);
        }

        private RelayCommand _createMemoCommand;

        /// <summary>
        /// Commands are created on first access and nulled in Cleanup, so an access after cleanup
        /// builds a fresh instance.
        /// </summary>
        public RelayCommand CreateMemoCommand =>
            _createMemoCommand ?? (_createMemoCommand = new RelayCommand(CreateMemo, CanCreateMemo));

        private RelayCommand _replyCommand;

        public RelayCommand ReplyCommand =>
            _replyCommand ?? (_replyCommand = new RelayCommand(ReplyMemo, CanReplyMemo));

        private RelayCommand _printCommand;

        public RelayCommand PrintCommand =>
            _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));

        public PFARInvoiceMemoTabViewModel(INavigationContext context, bool allowToCreateOrReplyToMemo, bool isCoyInactive) : base(context, "MEMOS", false)
        {
            InvoiceMemoDetail = new PFARInvoiceMemoDetailViewModel(NavigationContext, false);
            // Registered here and unregistered in Cleanup, so Cleanup must run for the tab to stop
            // reloading on memo messages.
            Messenger.Default.Register<CreateMemoSource>(this, RefreshMemo);
            AllowToCreateOrReplyMemo = allowToCreateOrReplyToMemo;
            _isCoyInactive = isCoyInactive;
        }

        /// <summary>
        /// Uses a design navigation context and registers no messenger handler, so only the sample
        /// data appears.
        /// </summary>
        public PFARInvoiceMemoTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "MEMOS", false)
        {
            if (IsInDesignMode)
            {
                GetData();
            }
        }

        private void RaiseCommandChanges()
        {
            // The null-conditional calls cover commands that have not been read from their
            // properties yet and so do not exist. This method is passed as the callback to the
            // memo list built in Refresh.
            _createMemoCommand?.RaiseCanExecuteChanged();
            _printCommand?.RaiseCanExecuteChanged();
            _replyCommand?.RaiseCanExecuteChanged();
        }

        #region Create Memo

        private bool CanCreateMemo()
        {
            // Creation depends only on the inactive-company flag, not on a selection or on
            // Parameter.
            return !_isCoyInactive;
        }

        private void CreateMemo()
        {
            // A new header carrying just the company, voucher and header id is given to the dialog
            // instead of Parameter itself.
            var header = new InvoiceHeader()
            {
                AccountingCompanyID = Parameter.AccountingCompanyID,
                VoucherNumber = Parameter.VoucherNumber,
                InvoiceHeaderId = Parameter.InvoiceHeaderId
            };
            VMService.ModuleNavigationService.AccountsPayable.CreateInvoiceMemoDialog(NavigationContext, header);
        }

        private void ReplyMemo()
        {
            // The guard repeats the selection checks, so a call with nothing selected does
            // nothing.
            if (Memos != null && Memos.SelectedItem != null && Memos.SelectedItem.Entity != null && _invoiceMemoDetail != null)
            {
                // This header differs from CreateMemo's only in Reference, which carries the
                // detail pane's MemoId rather than the list selection's.
                var header = new InvoiceHeader()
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
            // Reply is offered only when the selected memo has ReplyRequired set; in the design
            // sample that is every fourth memo.
            return Parameter != null && Memos != null && Memos.SelectedItem != null && Memos.SelectedItem.Entity.ReplyRequired;
        }

        #endregion Create Memo

        #region Print Memo

        private void Print()
        {
            // Fire-and-forget; PrintAsync handles busy state and cancellation.
            _ = PrintAsync();
        }

        private async Task PrintAsync()
        {
            // The busy count raised here is lowered in the finally block below.
            base.AddIsBusy();
            // The previous token is released and a new one created, so this print runs under its
            // own cancellation scope.
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.CreateCurrentCancelationToken();
            _reportRequestId = null;

            try
            {
                // The report definition is looked up by the file name key of the memo print
                // report.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.FinanceInvoiceMemoPrintReport), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // Each parameter whose name contains "@memoid" gets the selected memo's id as
                    // a one-value list. All other parameters keep what the definition holds.
                    foreach (ReportParameter param in reportRequest.ReportParameters)
                    {
                        if (param.ParameterName.Contains("@memoid"))
                        {
                            param.ValueToSet = new List<object>()
                            {
                                Memos.SelectedItem.Entity.MemoId
                            };
                        }
                    }

                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
                // The outcome is read only from _reportRequestId, so a cancellation or the "No
                // details found" path also ends with this generic error alert.
                if (String.IsNullOrWhiteSpace(_reportRequestId))
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                    this.SendRequestMessenger(_reportRequestId);
                }
            }
        }

        private void SendRequestMessenger(string reportRequestId)
        {
            // Describes the queued report for whatever handles CustomQueueRequest additions. The
            // message is scoped by this navigation context's ID.
            CustomQueueRequest queueObj = new CustomQueueRequest();
            queueObj.RequestId = reportRequestId;
            queueObj.OpenDownloadedFile = true;
            queueObj.ShowFileDownloadedMessage = true;
            queueObj.SuccessMessage = "Report generated successfully.";

            Messenger.Default.Send(new Messaging.EntityChangedMessage<CustomQueueRequest>(queueObj, Messaging.ChangeTypes.Add, NavigationContext.ID));
        }


        private bool CanPrint()
        {
            // Printing needs only a selected memo; unlike reply, the memo's ReplyRequired flag
            // does not matter.
            return Parameter != null && Memos != null && Memos.SelectedItem != null;
        }

        #endregion Print Memo

        public void GetData()
        {
            Random rng = new Random();
            List<InvoiceMemoResponse> memoEntitiesForTesting = new List<InvoiceMemoResponse>();
            // Next(10, 20) yields 10 to 19. The loop starts at 1 and stops before that count, so 9
            // to 18 sample memos are produced.
            int totNoOfRecord = rng.Next(10, 20);
            bool replyRequired;
            string memoType;
            for (int i = 1; i < totNoOfRecord; i++)
            {
                // Indexes 4, 8, 12 and 16 become reply-requested memos, and all the others are
                // information only.
                if (i % 4 == 0)
                {
                    memoType = "Reply Requested";
                    replyRequired = true;
                }
                else
                {
                    memoType = "For Information Only ";
                    replyRequired = false;
                }
                memoEntitiesForTesting.Add(new InvoiceMemoResponse()
                {
                    MemoDate = DateTime.Now.AddDays(rng.Next(-5, -1)).AddHours(rng.Next(1, 5)),
                    Title = "Title " + rng.Next(1, 100).ToString(),
                    SentFrom = "Sender " + rng.Next(1, 50).ToString(),
                    SentTo = "Recipient " + rng.Next(1, 50).ToString(),
                    MemoType = memoType,
                    ReplyRequired = replyRequired,
                });
            }
            // The callback is null here, whereas Refresh passes RaiseCommandChanges.
            Memos = new InvoiceMemoListViewModel(NavigationContext, memoEntitiesForTesting.Select(CreateWrapper), "TQAH", null);
        }

        private InvoiceMemoPreviewViewModel CreateWrapper(InvoiceMemoResponse memoEntity)
        {
            return new InvoiceMemoPreviewViewModel(NavigationContext, memoEntity);
        }

        /// <summary>
        /// async void, so every exception is caught here; cancellation is silent, other errors
        /// are reported, and RemoveIsBusy always runs.
        /// </summary>
        public override async void Refresh(InvoiceHeader parameter)
        {
            // Design mode skips loading, so the sample data from the design constructor stays in
            // place.
            if (!IsInDesignMode)
            {
                AddIsBusy();
                try
                {
                    // A null parameter only raises and lowers busy and leaves the current memos
                    // and detail state as they are.
                    if (parameter != null)
                    {
                        // Replacing the token means this load runs under a fresh cancellation
                        // scope, not the one used by an earlier refresh or print.
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();

                        List<InvoiceMemoResponse> memoList = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceMemoByHeaderId(parameter.InvoiceHeaderId, token);
                        if (memoList != null)
                        {
                            // The list gets RaiseCommandChanges so it can ask the commands to
                            // reevaluate whether they can run.
                            Memos = new InvoiceMemoListViewModel(NavigationContext, memoList.Select(x => new InvoiceMemoPreviewViewModel(NavigationContext, x)).ToList(),
                                parameter.VoucherNumber, RaiseCommandChanges);
                            // The first memo is preselected. For an empty list this is null, which
                            // sends the flow to the else branch below.
                            Memos.SelectedItem = Memos.FirstOrDefault();
                            if (Memos != null && Memos.SelectedItem != null && InvoiceMemoDetail != null)
                            {
                                // Visibility is copied from the detail view model's own IsVisible
                                // rather than being forced on.
                                IsMemoDetailVisible = InvoiceMemoDetail.IsVisible;
                                InvoiceMemoDetail.IsEnabled = true;
                                InvoiceMemoDetail.MemoDetail = Memos.SelectedItem.Entity;
                            }
                            else
                            {
                                InvoiceMemoDetail.IsEnabled = false;
                                IsMemoDetailVisible = false;
                            }
                        }
                        else
                        {
                            // A null service result is treated the same as a list with no memos.
                            InvoiceMemoDetail.IsEnabled = false;
                            IsMemoDetailVisible = false;
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                    // Any other failure, including one thrown while building the list, shows this
                    // single generic alert.
                    base.VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while loading memos, please try again later.");
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private void RefreshMemo(CreateMemoSource message)
        {
            // Only the Default source triggers a reload, and the reload reuses the current
            // Parameter.
            if (message == CreateMemoSource.Default)
            {
                this.Refresh(this.Parameter);
            }
        }

        public override void Cleanup()
        {
            // Unregistering first stops a memo message from starting a refresh while the lists are
            // being torn down.
            Messenger.Default.Unregister<CreateMemoSource>(this, RefreshMemo);

            if (_memos != null)
            {
                // Items are cleaned before the list. The fields are nulled directly, so no
                // property change is raised during teardown.
                _memos.CleanupItems();
                _memos.Cleanup();
                _memos = null;
            }

            if (_invoiceMemoDetail != null)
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
