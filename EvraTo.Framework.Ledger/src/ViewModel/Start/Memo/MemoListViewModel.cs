/*
 * Shows the general ledger memos for one accounting company and voucher, loading them from the
 * accounts service and offering add, reply and print actions. The constructor seeds the rows and
 * subscribes to memo change messages. Each such message cancels any running fetch, reloads the
 * list, selects the first memo and re-evaluates which commands are enabled. Selection changes go
 * to a callback supplied by the owner. Printing looks up a report definition, fills in its memo,
 * vessel name and vessel flag parameters, queues it, and broadcasts a queue request tagged with
 * this navigation context's ID.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Memo
{
    public class MemoListViewModel : BaseEntityCollection<GeneralLedgerMemoMainViewModel>
    {
        /// <summary>
        /// Together with _voucherNumber, this scopes both the memo fetch and any new or reply memo;
        /// if either is null, CanAdd returns false, which also disables Reply.
        /// </summary>
        private string _accountingCompanyId;

        private string _voucherNumber;

        private bool _isVessel;

        /// <summary>
        /// Passed to memo navigation and written to the VesselName report parameter, with a null or
        /// whitespace value sent as an empty string.
        /// </summary>
        private string _entityOrVesselName;

        private bool _showApproverOption;

        /// <summary>
        /// Holds the ID returned by the most recent print request and is overwritten on each print;
        /// a blank value is treated as a failed request.
        /// </summary>
        private string _reportRequestId;

        /// <summary>
        /// Created on first access; RaiseCommandChanges only notifies commands that already exist,
        /// so raising changes never creates a command.
        /// </summary>
        public RelayCommand ReplyCommand
        {
            get
            {
                return _replyCommand ??
                       (_replyCommand =
                           new RelayCommand(ReplyMemo, CanReplyMemo));
            }
        }

        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ??
                       (_printCommand =
                           new RelayCommand(PrintMemo, CanPrintMemo));
            }
        }

        private RelayCommand _replyCommand;

        private RelayCommand _printCommand;

        /// <summary>
        /// Invoked with the new selection only when it is non-null, so clearing the selection does
        /// not notify the owner.
        /// </summary>
        private Action<GeneralLedgerMemoMainViewModel> _memoSelectionChanged;

        public MemoListViewModel(INavigationContext context, IEnumerable<GeneralLedgerMemoMainViewModel> items, Action<GeneralLedgerMemoMainViewModel> memoSelectionChanged, string accountingCompany, string voucherNumber, bool showApproverOption, bool isVessel, string entityOrVesselName)
            : base(context)
        {
            AddRange(items);
            _memoSelectionChanged = memoSelectionChanged;
            _accountingCompanyId = accountingCompany;
            _voucherNumber = voucherNumber;
            _showApproverOption = showApproverOption;
            _isVessel = isVessel;
            _entityOrVesselName = entityOrVesselName;
            // Cleanup removes this subscription using the same message type and handler.
            Messenger.Default.Register<EntityChangedMessage<GeneralLedgerMemoMainViewModel>>(this, RefreshOnSave);
        }

        /// <summary>
        /// Uses the design-time navigation context and leaves company and voucher null, so Add and
        /// Reply stay disabled.
        /// </summary>
        public MemoListViewModel()
            : base(DefaultNavigationContext.DesignContext())
        { }

        /// <summary>
        /// Refetches memos for the stored company and voucher. A cancelled fetch is swallowed and
        /// leaves the current rows in place, because Clear runs only after the await completes.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            try
            {
                var memoList = await VMService.DataService.AccountsServiceCoreAPI.GetGeneralLedgerMemosByCoyId(new GetGeneralLedgerMemosByCoyIdRequest { AccountingCompanyId = this._accountingCompanyId, VoucherId = this._voucherNumber }, token);

                // Existing rows are cleared before the fetched memos are added.
                Clear();
                AddRange(memoList.Select(x => new GeneralLedgerMemoMainViewModel(x, NavigationContext)));
                // On an empty result FirstOrDefault yields null, so nothing is selected and both
                // Print and Reply report disabled once ChangeButtonStatus runs.
                SelectedItem = Items.FirstOrDefault();
                ChangeButtonStatus();
            }
            catch (OperationCanceledException)
            { }
        }

        private void RefreshOnSave(EntityChangedMessage<GeneralLedgerMemoMainViewModel> obj)
        {
            // Cancelling the previous token means a reload started by an earlier message stops
            // before this one begins; the message contents are not inspected, so any memo change
            // reloads this list.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            Task.WhenAll(Refresh(token));
        }

        protected override List<MenuItem> InitialiseContextMenu()
        {
            // Only Add and Reply appear in the context menu; printing is reached through
            // PrintCommand alone.
            return new List<MenuItem>
            {
                new MenuItem { Label = "Add", Command = AddCommand, Icon= new ResourceIcon("PlusGeometry"), EllipseSize = 17 },
                new MenuItem { Label = "Reply", Command = ReplyCommand, Icon = new ResourceIcon("ReplyGeometry") }
            };
        }

        public void ChangeButtonStatus()
        {
            RaiseCommandChanges();
        }

        protected override void RaiseCommandChanges()
        {
            if (_replyCommand != null)
            {
                ReplyCommand.RaiseCanExecuteChanged();
            }

            if (_printCommand != null)
            {
                PrintCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        protected override void OnSelectedItemChanged()
        {
            if (_memoSelectionChanged != null && SelectedItem != null)
            {
                _memoSelectionChanged.Invoke(SelectedItem);
            }

            base.OnSelectedItemChanged();
        }

        protected override bool CanAdd()
        {
            return _accountingCompanyId != null && _voucherNumber != null;
        }

        protected override void ExecuteAdd()
        {
            VMService.ModuleNavigationService.Ledger.CreateLedgerMemoNavigation(this.NavigationContext, this._accountingCompanyId, _voucherNumber, null, _showApproverOption, _isVessel, _entityOrVesselName);
        }

        private bool CanReplyMemo()
        {
            // Reply needs a selected memo that requests a reply and also the company and voucher
            // pair that Add needs; for example, a memo with IsReplyRequested true but a null
            // voucher leaves Reply disabled.
            return SelectedItem?.IsReplyRequested == true && CanAdd();
        }

        private void ReplyMemo()
        {
            // Same navigation as ExecuteAdd, except that it passes the selected memo's ID where
            // Add passes null.
            VMService.ModuleNavigationService.Ledger.CreateLedgerMemoNavigation(this.NavigationContext, this._accountingCompanyId, _voucherNumber, this.SelectedItem.GeneralLedgerMemoId, _showApproverOption, _isVessel, _entityOrVesselName);
        }

        private bool CanPrintMemo()
        {
            return SelectedItem != null;
        }

        private async void PrintMemo()
        {
            // Printing runs in two busy phases: fetching the report definition by the ViewMemo
            // key, then queuing the filled request. Each phase pairs AddIsBusy with RemoveIsBusy
            // in a finally block, so a failure or cancellation still clears the busy state.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Captured before the first await, so a selection change during the fetch does not
            // change which memo is printed.
            var selectedMemo = this.SelectedItem;
            ReportLight reportRequest = null;

            try
            {
                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.ViewMemo.GetKeyValue(), token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // A null definition covers both a cancelled fetch and a report that was not found, and
            // both end in the "No details found" alert.
            if (reportRequest != null)
            {
                reportRequest.ReportFormat = ReportExportTypes.pdf;

                foreach (ReportParameter p in reportRequest.ReportParameters)
                {
                    // Names are matched by substring in this order, so a parameter containing
                    // "@MemoId" is never checked against the vessel branches; parameters matching
                    // none of the three keep their existing values.
                    if (p.ParameterName.Contains("@MemoId"))
                    {
                        // The memo selected when printing started is used; the print button only
                        // checks that it is non-null when clicked.
                        p.ValueToSet = new List<object> { selectedMemo.GeneralLedgerMemoId };
                    }
                    else if (p.ParameterName.Contains("VesselName"))
                    {
                        p.ValueToSet = new List<object> { !String.IsNullOrWhiteSpace(_entityOrVesselName) ? _entityOrVesselName : "" };
                    }
                    else if (p.ParameterName.Contains("IsVessel"))
                    {
                        p.ValueToSet = new List<object> { _isVessel };
                    }
                }

                AddIsBusy();
                try
                {
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // A null or whitespace ID is reported as a failure, and nothing is broadcast in
                // that case.
                if (String.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.CustomMessage, "The request could not be completed. Please try again.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                    SendRequestMessenger(_reportRequestId);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.CustomMessage, "No details found.");
            }
        }

        /// <summary>
        /// Publishes the queued request to subscribers of CustomQueueRequest change messages,
        /// scoped by this navigation context's ID, with flags asking for the downloaded file to be
        /// opened and a downloaded notice to be shown.
        /// </summary>
        private void SendRequestMessenger(string reportRequestId)
        {
            var request = new CustomQueueRequest();
            request.RequestId = reportRequestId;
            request.OpenDownloadedFile = true;
            request.ShowFileDownloadedMessage = true;
            request.SuccessMessage = "Report generated successfully.";

            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(request, ChangeTypes.QueueRequest, this.NavigationContext.ID));
        }

        public override void Cleanup()
        {
            // Nulling the command fields makes RaiseCommandChanges skip them, although the
            // property getters would recreate them on their next access.
            this._replyCommand = null;
            this._printCommand = null;
            Messenger.Default.Unregister<EntityChangedMessage<GeneralLedgerMemoMainViewModel>>(this, RefreshOnSave);
            base.Cleanup();
        }
    }
}
