/*
 * Shows the memos of one sales invoice as a tab of the invoice search detail, and lets the user
 * create, reply to and print them. Refresh is the entry point: it records the company and invoice
 * IDs from the parameter, loads the company's inactive flag, then starts the memo load, which
 * rebuilds the memo list, the detail view's enabled and visible state and the context menu.
 * Command availability depends on the loaded memos, the selected memo and the inactive flag.
 * Printing queues a report request and keeps its ID; the notification service's queue event later
 * opens the file whose response ID matches it.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SalesInvoiceDetails
{
    public class SalesInvoiceMemoTabViewModel : TabItemViewModel<SalesInvoiceSearchDetailViewModel>
    {
        #region PrivateMembers
        /// <summary>
        /// Holds the invoice ID for which the memos need to be loaded
        /// </summary>
        string _invoiceId;

        /// <summary>
        /// Holds the company ID of the invoice for which the memos need to be loaded
        /// </summary>
        string _coyId;

        /// <summary>
        /// Holds the report request Id to be used when querying the report request queue
        /// </summary> 
        string _reportRequestId;

        /// <summary>
        /// Indicates whether the accounting company is inactive
        /// </summary> 
        bool _isInactive;

        /// <summary>
        ///     The memos.
        /// </summary>
        private SalesInvoiceMemoListViewModel _memos;

        /// <summary>
        ///     The sales invoice memo detail.
        /// </summary>
        private SalesInvoiceMemoDetailViewModel _salesInvoiceMemoDetail;
        /// <summary>
        /// Copied from the detail view model's IsVisible at the start of each Refresh.
        /// </summary>
        private bool _isMemoDetailVisible;
        /// <summary>
        ///     The context menu.
        /// </summary>
        private List<MenuItem> _contextMenus;

        /// <summary>
        /// Backing fields for the lazily built commands; they stay null until the command property
        /// is first read, which is why RaiseCommandChanges checks each one.
        /// </summary>
        private RelayCommand _createMemoCommand;

        private RelayCommand _replyCommand;

        private RelayCommand _printCommand;
        #endregion

        #region PublicProperties

        /// <summary>
        ///     Gets or sets the memos.
        /// </summary>
        public SalesInvoiceMemoListViewModel Memos
        {
            get => _memos;
            set => Set(() => Memos, ref _memos, value);
        }

        /// <summary>
        ///     Gets or sets the sales invoice memo detail.
        /// </summary>
        public SalesInvoiceMemoDetailViewModel SalesInvoiceMemoDetail
        {
            get => _salesInvoiceMemoDetail;
            set => Set(() => SalesInvoiceMemoDetail, ref _salesInvoiceMemoDetail, value);
        }
        /// <summary>
        ///     Gets or sets a value indicating whether the memo detail is visible.
        /// </summary>
        public bool IsMemoDetailVisible
        {
            get => _isMemoDetailVisible;
            set => Set(() => IsMemoDetailVisible, ref _isMemoDetailVisible, value);
        }

        /// <summary>
        ///     Gets or sets the context menu.
        /// </summary>
        public List<MenuItem> ContextMenus
        {
            get => _contextMenus;
            set => Set(() => ContextMenus, ref _contextMenus, value);
        }
        #endregion

        #region CommandProperties
        public bool IsCreateMemoAndReplyVisible
        {
            get
            {

                // Non-vessel invoices always show create and reply; for vessel invoices the result
                // is the permission of a fixed security key in the "SalesInvoicing" module.
                return Parameter != null && Parameter.IsVessel ? VMService.ModuleService.GetSecurityKey("SalesInvoicing", "2168CAC1-CFF8-44A1-A4FD-010E7A32530D").Permission : true;
            }
        }

        public RelayCommand CreateMemoCommand => _createMemoCommand ?? (_createMemoCommand = new RelayCommand(CreateMemo, CanCreateMemo));

        public RelayCommand ReplyCommand => _replyCommand ?? (_replyCommand = new RelayCommand(ReplyMemo, CanReplyMemo));

        /// <summary>
        /// The execute delegate starts the async print without awaiting it, so the command returns
        /// at once.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(PrintAsync, CanPrint));


        #endregion

        #region Constructor


        /// <summary>
        /// The constructor to create the viewmodel
        /// </summary>
        /// <param name="context">Indicating the Framework context</param>
        public SalesInvoiceMemoTabViewModel(INavigationContext context) : base(context, "MEMOS", false)
        {
            // The detail view model is built once here and reused across refreshes; OnGetAccMemos
            // only toggles its enabled and visible state.
            SalesInvoiceMemoDetail = new SalesInvoiceMemoDetailViewModel(NavigationContext, false);
            // Registers for string messages sent with this token; RefreshMemo checks the message
            // text as well.
            Messenger.Default.Register<string>(this, "Refresh Memo Tab Token", RefreshMemo);
            // Subscribes to report completion notifications; Cleanup removes this handler from the
            // instance the locator returns there.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;

        }
        /// <summary>
        ///     The sales invoice memo tab view model design view constructor
        /// </summary>
        public SalesInvoiceMemoTabViewModel() : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "MEMOS", false)
        {
            // Only in design mode is the list filled with generated memos; at run time the design
            // constructor leaves Memos null.
            if (IsInDesignMode)
            {
                GetData();
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// The method to Refresh memo.
        /// </summary>
        /// <param name="message">Indicating the message to refresh memo</param>
        private void RefreshMemo(string message)
        {
            // Only a message whose text equals the token reloads the tab, using the parameter
            // already held by the tab.
            if (message == "Refresh Memo Tab Token")
            {
                Refresh(Parameter);
            }
        }
        /// <summary>
        /// The method to Get Data.
        /// </summary>
        public void GetData()
        {
            // Builds a random list of memos. count is 10 to 19 and the loop runs from 1 to count
            // minus 1, so 9 to 18 memos result; for count 13 that is 12 memos, of which numbers 4,
            // 8 and 12 are reply requested.
            var random = new Random();
            var invoiceMemoResponseList = new List<InvoiceMemoResponse>();

            var count = random.Next(10, 20);

            for (int i = 1; i < count; i++)
            {
                bool replyRequired;
                string type;
                // Every fourth memo requires a reply, which is the flag CanReplyMemo checks.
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
                invoiceMemoResponseList.Add(new InvoiceMemoResponse()
                {
                    MemoDate = DateTime.Now.AddDays(random.Next(-5, -1)).AddHours(random.Next(1, 5)),
                    Title = "Title " + random.Next(1, 100),
                    SentFrom = "Sender " + random.Next(1, 50),
                    SentTo = "Recipient " + random.Next(1, 50),
                    MemoType = type,
                    ReplyRequired = replyRequired

                });
            }
            // No command callback is passed here, unlike the list built in OnGetAccMemos.
            Memos = new SalesInvoiceMemoListViewModel(NavigationContext, invoiceMemoResponseList.Select(x => new InvoiceMemoResponseViewModel(x, NavigationContext)).ToList());
        }
        /// <summary>
        /// The method is responsible for Show the memo list.
        /// </summary>
        /// <param name="parameter">Thr tab item will have it's own control view
        /// instance on which Sales Invoice Memo List info is to be to refreshed.</param>
        public override async void Refresh(SalesInvoiceSearchDetailViewModel parameter)
        {
            // Visibility is taken from the detail view model before any data is loaded for the new
            // parameter.
            IsMemoDetailVisible = SalesInvoiceMemoDetail != null ? SalesInvoiceMemoDetail.IsVisible : false;
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.AccountingCompanyId))
            {
                _coyId = parameter.AccountingCompanyId;
                // Awaited before the memo load starts, so the inactive flag is known before the
                // memo list is rebuilt.
                await GetAccountCompanyAdditionalInfo(parameter.AccountingCompanyId);
            }

            if (parameter != null && parameter.InvoiceId != null)
            {
                _invoiceId = parameter.InvoiceId;
                // Not awaited, since OnGetAccMemos is async void; base.Refresh runs while the memo
                // request may still be pending.
                OnGetAccMemos();
            }

            base.Refresh(parameter);
        }

        private async Task GetAccountCompanyAdditionalInfo(string coyId)
        {
            // Releases the current token before taking one for this request, so the lookup is tied
            // to the latest refresh.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            AccountingCompanyDetail AccountingCompanyDetails = null;
            try
            {
                // A cancelled request is swallowed, leaving the details null and the inactive flag
                // unchanged.
                AccountingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, token);
            }
            catch (OperationCanceledException)
            {}
            finally
            {
                // Busy state is released whether the call completes, is cancelled or throws.
                RemoveIsBusy();
            }
            if (AccountingCompanyDetails != null)
            {
                _isInactive = AccountingCompanyDetails.IsInactive;
            }
        }
        /// <summary>
        /// Loads the invoice's memos and resets the tab's view state from the result; any failure
        /// other than cancellation propagates out of this async void method.
        /// </summary>
        private async void OnGetAccMemos()
        {
            ReleaseCurrentCancelationToken();
            // A new token per load, created after releasing the previous one.
            var token = CreateCurrentCancelationToken();
            List<InvoiceMemoResponse> memoList = null;
            AddIsBusy();
            try
            {
                // Vessel invoices use a separate endpoint that takes the invoice ID directly;
                // other invoices send it inside a request object.
                if (Parameter != null && Parameter.IsVessel)
                {
                    memoList = await VMService.DataService.AccountsServiceCoreAPI.GetVesselInvHeaderMemoByInvoiceId(Parameter.InvoiceId, token);
                }
                else
                {
                    memoList = await VMService.DataService.AccountsServiceCoreAPI.GetInvHeaderMemoByInvoiceId(new GetInvHeaderMemoByInvoiceIdRequest() { InvoiceId = Parameter.InvoiceId }, token);
                }
            }
            catch (OperationCanceledException)
            {}
            finally
            {
                // Runs before the result is processed, so the busy indicator clears even when the
                // list comes back null.
                RemoveIsBusy();
            }
            if (memoList != null)
            {
                // RaiseCommandChanges is handed to the list view model as a callback so the tab's
                // commands can be re-evaluated from there.
                Memos = new SalesInvoiceMemoListViewModel(NavigationContext, memoList.Select(x => new InvoiceMemoResponseViewModel(x, NavigationContext)).ToList(), RaiseCommandChanges);
                // The first memo is selected; on an empty list this is null and the else branch
                // hides the detail.
                Memos.SelectedItem = Memos.FirstOrDefault();

                if (Memos != null && Memos.SelectedItem != null && SalesInvoiceMemoDetail != null)
                {
                    SalesInvoiceMemoDetail.IsEnabled = true;

                    // The context menu is rebuilt only when the detail supplies its own menu;
                    // otherwise ContextMenus keeps its previous value.
                    if (SalesInvoiceMemoDetail != null && SalesInvoiceMemoDetail.ShowDetailsMenu != null)
                    {
                        // Print and Reply always come first, followed by the detail's menu items
                        // in their own order.
                        var menus = (new List<MenuItem>
                    {
                        new MenuItem{Label = "Print", Command = PrintCommand, Icon = "PrintGeometry"},
                        new MenuItem{ Label = "Reply", Command = ReplyCommand, Icon ="ReplyGeometry"}
                    });
                        menus.AddRange(SalesInvoiceMemoDetail.ShowDetailsMenu);
                        ContextMenus = menus;
                    }
                }
                else
                {
                    // An empty list disables and hides the detail view.
                    SalesInvoiceMemoDetail.IsEnabled = false;
                    SalesInvoiceMemoDetail.IsVisible = false;
                }
            }
            else
            {
                // A null list, including one left null by a cancelled request, disables and hides
                // the detail view as well.
                SalesInvoiceMemoDetail.IsEnabled = false;
                SalesInvoiceMemoDetail.IsVisible = false;
            }
        }


        private void CreateMemo()
        {
            // Vessel invoices open the vessel dialog, which also receives the invoice status
            // description; the null argument means no memo is being replied to.
            if (Parameter != null && Parameter.IsVessel)
            {
                VMService.ModuleNavigationService.SalesInvoicing.CreateVesselMemoDialog(NavigationContext, Parameter.InvoiceId, null, false, Parameter.InvoiceStatusDescription);
            }
            else
            {
                VMService.ModuleNavigationService.SalesInvoicing.CreateMemoDialog(NavigationContext, Parameter.InvoiceId, null, false);
            }
        }

        private void ReplyMemo()
        {
            // Does nothing when no memo is selected, even if the command was invoked.
            if (Memos != null && Memos.SelectedItem != null)
            {
                if (Parameter != null && Parameter.IsVessel)
                {
                    // Passing the selected memo's ID makes the dialog a reply instead of a new
                    // memo.
                    VMService.ModuleNavigationService.SalesInvoicing.CreateVesselMemoDialog(NavigationContext, Parameter.InvoiceId, Memos.SelectedItem.MemoId, false, Parameter.InvoiceStatusDescription);
                }
                else
                {
                    VMService.ModuleNavigationService.SalesInvoicing.CreateMemoDialog(NavigationContext, Parameter.InvoiceId, Memos.SelectedItem.MemoId, false);
                }
            }
        }

        /// <summary>
        /// Reply is allowed only for a selected memo whose underlying response has ReplyRequired
        /// set.
        /// </summary>
        private bool CanReplyMemo() => Parameter!=null && Memos != null && Memos.SelectedItem != null && Memos.SelectedItem.Entity.ReplyRequired;

        /// <summary>
        /// Creation depends only on the company's inactive flag, not on whether any memos are
        /// loaded.
        /// </summary>
        private bool CanCreateMemo() => !_isInactive;

        /// <summary>
        /// Printing needs a selected memo, although the report parameters are built from the stored
        /// invoice and company IDs, not from that memo.
        /// </summary>
        private bool CanPrint() => Memos!=null && Memos.SelectedItem !=null;
        private void PrintAsync() => _ = PrintVesselSalesInvoiceMemoReportAsync();

        private async Task PrintVesselSalesInvoiceMemoReportAsync()
        {
            AddIsBusy();
            // Taking a new token here releases the one the memo load may still be using.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Fetches the report definition by the key value of the vessel memo report entry.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.SISVesselSalesInvoiceMemoReport.GetKeyValue(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    // Parameter names are matched by substring, so any name containing one of
                    // these markers receives the value; a blank ID becomes an empty string.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@Invoiceid"))
                        {
                            reportParameter.ValueToSet = new List<object> { string.IsNullOrWhiteSpace(_invoiceId) ? string.Empty : _invoiceId };
                        }
                        if (reportParameter.ParameterName.Contains("@COY_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { string.IsNullOrWhiteSpace(_coyId) ? string.Empty : _coyId };
                        }
                        if (reportParameter.ParameterName.Contains("@FLEET_ID"))
                        {
                            // The fleet parameter is always sent empty.
                            reportParameter.ValueToSet = new List<object> { string.Empty };
                        }
                    }
                    // The returned ID is kept so ReportCreated can recognise the finished report;
                    // an empty ID is reported as a failure.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                    if (string.IsNullOrEmpty(_reportRequestId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {}
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Method is responsible for giving a notification whenever a new report is generated
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="reportGenerationMessage"></param>
        private void ReportCreated(object sender, CustomQueueResponse reportGenerationMessage)
        {
            // Every queue response from the notification service arrives here, so only the one
            // matching this tab's latest request is acted on.
            if (reportGenerationMessage != null)
            {
                if (reportGenerationMessage.ResponseId == _reportRequestId && File.Exists(reportGenerationMessage.FilePath))
                {
                    // The file is opened only if it exists on disk; otherwise the notification is
                    // ignored silently.
                    System.Diagnostics.Process.Start(reportGenerationMessage.FilePath);
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report generated successfully.");
                }
            }
        }
        /// <summary>
        /// Method Responsible for Setting command can execute states
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Each command is refreshed only if it has been created, since a command never read
            // has no subscribers.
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

        #region Overrides
        /// <summary>
        ///    Clean up method releases the references.Should override this method,
        ///     release any references to child view models, release any event handlers etc 
        /// </summary>
        public override void Cleanup()
        {

            // Child view models are cleaned up before their references are cleared.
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
            // Each menu item is cleaned up before the list is cleared and released.
            if (_contextMenus != null)
            {
                foreach (var item in _contextMenus)
                {
                    item.Cleanup();
                }

                _contextMenus.Clear();
                _contextMenus = null;
            }
            _createMemoCommand = null;
            _replyCommand = null;
            _printCommand = null;
            // Unregistering the messenger token and the queue handler stops both sources from
            // reaching this instance after cleanup.
            Messenger.Default.Unregister<string>(this, "Refresh Memo Tab Token", RefreshMemo);
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            base.Cleanup();
        }
        #endregion
    }
}
