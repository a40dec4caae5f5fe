/*
 * Backs a sales invoice's MEMOS tab. Refresh takes an invoice header, reads the company's inactive
 * flag, then loads the invoice's memos into a list view model, selects the first memo and builds
 * the context menu from Print, Reply and the detail view's own items. The create and reply
 * commands open a memo dialog through the navigation service. Print queues a report request and
 * keeps its id; the notification service later raises ReportCreated, which matches that id and
 * opens the file. The constructor registers two handlers, and Cleanup must remove both.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel.Menu;
using ReportLight = EvraTo.Contracts.DtoClasses.ReportLight;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.EntitySalesInvoiceViewDialog
{
    public class EntitySalesInvoiceMemoTabViewModel : TabItemViewModel<EntitySalesInvoiceHeader>
    {
        /// <summary>
        /// Set by Refresh and read by the print routine to fill the report's invoice parameter.
        /// </summary>
        private string _invoiceId;
        private string _coyId;
        /// <summary>
        /// Id of the most recently queued report. ReportCreated reacts only to a response carrying
        /// this id, so queuing a second print stops it from acting on the first.
        /// </summary>
        private string _reportRequestId;
        /// <summary>
        /// Defaults to false, so memo creation stays allowed until company info loads. It also
        /// stays allowed if that fetch is cancelled or returns null.
        /// </summary>
        private bool _isInactive;

        private EntitySalesInvoiceMemoListViewModel _memos;
        public EntitySalesInvoiceMemoListViewModel Memos
        {
            get => _memos;

            set
            {
                Set(() => Memos, ref _memos, value);
            }
        }

        private EntitySalesInvoiceMemoDetailViewModel _salesInvoiceMemoDetail;

        public EntitySalesInvoiceMemoDetailViewModel SalesInvoiceMemoDetail
        {
            get => _salesInvoiceMemoDetail;

            set
            {
                Set(() => SalesInvoiceMemoDetail, ref _salesInvoiceMemoDetail, value);
            }
        }

        private bool _isMemoDetailVisible;

        public bool IsMemoDetailVisible
        {
            get => _isMemoDetailVisible;

            set
            {
                Set(() => IsMemoDetailVisible, ref _isMemoDetailVisible, value);
            }
        }

        private List<MenuItem> _contextMenus;
        public List<MenuItem> ContextMenus
        {
            get => _contextMenus;

            set { Set(() => ContextMenus, ref _contextMenus, value); }
        }

        private bool _allowCreateOrReplyToMemo;
        public bool AllowCreateOrReplyToMemo
        {
            get => _allowCreateOrReplyToMemo;

            set { Set(() => AllowCreateOrReplyToMemo, ref _allowCreateOrReplyToMemo, value); }

        }

        /// <summary>
        /// Commands are built on first access. RaiseCommandChanges therefore null-checks them, and
        /// after Cleanup nulls them, the next access builds a new instance.
        /// </summary>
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

        /// <summary>
        /// Both subscriptions here are undone in Cleanup. Without that, the notification service's
        /// event keeps a reference to this instance and ReportCreated keeps running.
        /// </summary>
        public EntitySalesInvoiceMemoTabViewModel(INavigationContext context, bool allowCreateOrReplyToMemo) : base(context, title: "MEMOS", isDisposable: false)
        {
            AllowCreateOrReplyToMemo = allowCreateOrReplyToMemo;

            SalesInvoiceMemoDetail = new EntitySalesInvoiceMemoDetailViewModel(NavigationContext, false);

            Messenger.Default.Register<string>(this, "Refresh Sales Invoice Memo Tab Token", RefreshMemo);
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        /// <summary>
        /// Design-time constructor: sample data is generated only when the designer hosts the view
        /// model.
        /// </summary>
        public EntitySalesInvoiceMemoTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), title: "MEMOS", isDisposable: false)
        {
            if (IsInDesignMode)
            {
                GetData();
            }
        }

        /// <summary>
        /// The registration token and the expected message are the same string. Only that exact
        /// message triggers a reload with the current Parameter.
        /// </summary>
        private void RefreshMemo(string message)
        {
            if (message == "Refresh Sales Invoice Memo Tab Token")
            {
                Refresh(Parameter);
            }
        }

        /// <summary>
        /// Builds random sample memos. Next(10, 20) returns 10 to 19 and the loop starts at 1, so 9
        /// to 18 memos are made; for example, ctr = 13 gives i = 1..12. Every fourth memo (i = 4,
        /// 8, 12, 16) is marked reply-requested.
        /// </summary>
        public void GetData()
        {
            Random _ = new Random();

            List<InvoiceMemoResponse> memolist = new List<InvoiceMemoResponse>();

            int ctr = _.Next(10, 20);

            bool replyRequest;
            string memotype;

            for (int i = 1; i < ctr; i++)
            {
                if (i % 4 == 0)
                {
                    memotype = "Reply Requested";
                    replyRequest = true;
                }
                else
                {
                    memotype = "For Information Only ";
                    replyRequest = false;
                }

                InvoiceMemoResponse inv = new InvoiceMemoResponse();

                // Next(-5, -1) returns -5 to -2, so dates fall 2 to 5 days back, plus 1 to 4
                // hours.
                inv.MemoDate = DateTime.Now.AddDays(_.Next(-5, -1)).AddHours(_.Next(1, 5));
                inv.Title = "Title " + _.Next(1, 100);
                inv.SentFrom = "Sender " + _.Next(1, 50);
                inv.SentTo = "Recipient " + _.Next(1, 50);
                inv.MemoType = memotype;
                inv.ReplyRequired = replyRequest;

                memolist.Add(inv);
            }

            // A null callback is passed, so the sample list never asks the commands to
            // re-evaluate.
            Memos = new EntitySalesInvoiceMemoListViewModel(this.NavigationContext, memolist.Select(x => new InvoiceMemoResponseViewModel(x, this.NavigationContext)).ToList(), null);
        }
        /// <summary>
        /// Company info is awaited first, so _isInactive is updated before the memo load starts.
        /// OnGetAccMemos is async void and not awaited, so base.Refresh runs while memos may still
        /// be loading.
        /// </summary>
        public override async void Refresh(EntitySalesInvoiceHeader parameter)
        {
            // Copies the detail view's visibility at the start of every refresh, before the load
            // below may hide it.
            IsMemoDetailVisible = SalesInvoiceMemoDetail.IsVisible;

            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.CoyId))
            {
                _coyId = parameter.CoyId;
                await GetAccountCompanyAdditionalInfo(parameter.CoyId);
            }

            if (parameter != null && parameter.InvoiceId != null)
            {
                _invoiceId = parameter.InvoiceId;
                OnGetAccMemos();

            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Stores only the inactive flag. A cancelled or null result leaves _isInactive unchanged.
        /// Other exceptions surface through the awaiting Refresh.
        /// </summary>
        private async Task GetAccountCompanyAdditionalInfo(string coyId)
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            // Busy is removed in finally, so the busy count stays balanced whether the call
            // succeeds, is cancelled or throws.
            AddIsBusy();

            AccountingCompanyDetail AccountingCompanyDetails = null;

            try
            {
                AccountingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (AccountingCompanyDetails != null)
            {
                _isInactive = AccountingCompanyDetails.IsInactive;
            }
        }

        

        /// <summary>
        /// Loads the memos for Parameter.InvoiceId. On success it rebuilds Memos, selects the first
        /// memo and enables the detail. If there is no memo or no result, it disables and hides the
        /// detail.
        /// </summary>
        private async void OnGetAccMemos()
        {
            // Follows the same release-then-create token pattern as the print routine, so memo
            // loading and printing share one current token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<InvoiceMemoResponse> memoList = null;

            AddIsBusy();
            try
            {
                memoList = await VMService.DataService.AccountsServiceCoreAPI.GetInvHeaderMemoByInvoiceId(new GetInvHeaderMemoByInvoiceIdRequest() { InvoiceId = Parameter.InvoiceId }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (memoList !=null)
            {
                // RaiseCommandChanges is handed to the list as a callback, letting it make the
                // Print, Reply and Create commands re-evaluate CanExecute.
                Memos = new EntitySalesInvoiceMemoListViewModel(NavigationContext, memoList.Select(x => new InvoiceMemoResponseViewModel(x, NavigationContext)).ToList(), raiseCommandChanges: RaiseCommandChanges);

                // An empty list leaves SelectedItem null, which sends control to the else branch
                // below.
                Memos.SelectedItem = Memos.FirstOrDefault();

                if (Memos != null && Memos.SelectedItem != null && SalesInvoiceMemoDetail != null)
                {
                    SalesInvoiceMemoDetail.IsEnabled = true;

                    if (SalesInvoiceMemoDetail != null && SalesInvoiceMemoDetail.ShowDetailsMenu != null)
                    {
                        // Print and Reply always come first, followed by the detail view's items.
                        // ContextMenus is replaced only on this path; otherwise it keeps its
                        // previous value.
                        List<MenuItem> menus = new List<MenuItem>()
                        {
                            new MenuItem(){ Label = "Print", Command = PrintCommand, Icon="PrintGeometry"},
                            new MenuItem(){ Label = "Reply", Command = ReplyCommand, Icon="ReplyGeometry" }
                        };

                        menus.AddRange(SalesInvoiceMemoDetail.ShowDetailsMenu);
                        ContextMenus = menus;
                    }
                }
                else
                {
                    SalesInvoiceMemoDetail.IsEnabled = false;
                    SalesInvoiceMemoDetail.IsVisible = false;
                }
            }
            else
            {
                // A null result, including after a cancellation, hides the detail but keeps the
                // previously loaded Memos.
                SalesInvoiceMemoDetail.IsEnabled = false;
                SalesInvoiceMemoDetail.IsVisible = false;
            }
        }


        private void CreateMemo()
        {
            // A null memo id opens the dialog for a new memo; ReplyMemo passes the selected memo's
            // id instead.
            VMService.ModuleNavigationService.SalesInvoicing.CreateEntitySalesMemoDialog(this.NavigationContext, Parameter.InvoiceId, null, false);
        }

        private void ReplyMemo()
        {
            if (Memos != null && Memos.SelectedItem != null)
            {
                VMService.ModuleNavigationService.SalesInvoicing.CreateEntitySalesMemoDialog(NavigationContext, Parameter.InvoiceId, Memos.SelectedItem.MemoId, false);
            }
        }

        private bool CanReplyMemo()
        {
            // Reply is allowed only when the selected memo's ReplyRequired flag is true. For
            // example, in the design data only every fourth memo qualifies.
            return Parameter != null &&  Memos != null && Memos.SelectedItem != null && Memos.SelectedItem.Entity.ReplyRequired;
        }

        private bool CanCreateMemo()
        {
            // Creation depends on _isInactive alone, which is set by
            // GetAccountCompanyAdditionalInfo.
            return !_isInactive;
        }

        private bool CanPrint()
        {
            return Memos != null && Memos.SelectedItem != null;
        }

        private void Print()
        {

            // The task is discarded, so Print returns at once. Any exception other than
            // cancellation stays in that task.
            _ = PrintEntitySalesInvoiceMemoReportAsync();
        }

        /// <summary>
        /// Finds the invoice memo report by file name and sets PDF output. It fills the invoice,
        /// company and fleet parameters, queues the request and tells the user whether queuing
        /// worked. The finished report arrives later through ReportCreated.
        /// </summary>
        private async Task PrintEntitySalesInvoiceMemoReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.EntitySalesinvoicereport), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;

                    // Names are matched with Contains, so any parameter whose name includes
                    // "@Invoiceid", "@COY_ID" or "@FLEET_ID" is filled. Blank or null ids are sent
                    // as empty strings, and the fleet value is always empty.
                    foreach (Contracts.DtoClasses.ReportLightTypes.ReportParameter parameter in (reportRequest?.ReportParameters))
                    {
                        if (parameter.ParameterName.Contains("@Invoiceid"))
                        {
                            parameter.ValueToSet = new List<object> {string.IsNullOrWhiteSpace(_invoiceId)? string.Empty: _invoiceId };
                        }

                        if (parameter.ParameterName.Contains("@COY_ID"))
                        {
                            parameter.ValueToSet = new List<object> { string.IsNullOrWhiteSpace(_coyId) ? string.Empty: _coyId };
                        }

                        if (parameter.ParameterName.Contains("@FLEET_ID"))
                        {
                            parameter.ValueToSet = new List<object> { string.Empty };
                        }

                    }

                    // A null or empty id means nothing was queued. Any other value is stored so
                    // the later queue response can be matched.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                    if (string.IsNullOrEmpty(_reportRequestId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Receives every queue response from the notification service and ignores those whose
        /// ResponseId differs from the last queued request. On success the file path is passed to
        /// Process.Start. A missing file counts as a failure even when IsSuccess is true.
        /// </summary>
        private void ReportCreated(object sender, CustomQueueResponse reportGenerationMessage)
        {
            if (reportGenerationMessage != null && reportGenerationMessage.ResponseId == _reportRequestId)
            {
                if (reportGenerationMessage.IsSuccess && System.IO.File.Exists(reportGenerationMessage.FilePath))
                {
                    System.Diagnostics.Process.Start(reportGenerationMessage.FilePath);
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report generated successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Failed to generate report.");
                }
            }
        }

        /// <summary>
        /// Each command may not exist yet, because each is created on first access.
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
        /// <summary>
        /// Releases child view models and menu items, then drops the commands. It then removes the
        /// same messenger registration and event handler added in the constructor, with
        /// base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_memos != null)
            {
                _memos.Cleanup();
                _memos = null;
            }

            if (_salesInvoiceMemoDetail != null)
            {
                _salesInvoiceMemoDetail.Cleanup();
                _salesInvoiceMemoDetail = null;
            }

            if (_contextMenus != null)
            {
                foreach (MenuItem menu in _contextMenus)
                {
                    menu.Cleanup();
                }

                _contextMenus.Clear();
                _contextMenus = null;
            }

            _createMemoCommand = null;
            _replyCommand = null;
            _printCommand = null;


            Messenger.Default.Unregister<string>(this, "Refresh Sales Invoice Memo Tab Token", RefreshMemo);
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            base.Cleanup();
        }

    }
}
