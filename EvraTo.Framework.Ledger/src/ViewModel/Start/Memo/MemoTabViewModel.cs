/*
 * Loads and shows the memos of one ledger entry. Each refresh with a LedgerViewModel asks the
 * accounts service for that entry's general ledger memos, using its accounting company and
 * voucher. The result becomes a new MemoListViewModel, and its selection changes feed the single
 * MemoDetailsViewModel. The context menu joins the list's Print and Reply commands with the
 * details view's own menu items. Saved LedgerCustomEntity messages from the default messenger are
 * passed on to the callback given at construction, and Cleanup unregisters that listener and
 * releases the menus, list and details.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Memo
{
    /// <summary>
    /// Represents the tab view model for memo.
    /// </summary>
    public class MemoTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        private MemoDetailsViewModel _memoDetails;
        private MemoListViewModel _memoList;
        private List<MenuItem> _contextMenus;
        /// <summary>
        /// Callback that receives the current ledger entity when a save message arrives. It is set
        /// to null in Cleanup, so messages that arrive later do nothing.
        /// </summary>
        private Action<LedgerCustomEntity> _refreshAfterSave;

        /// <summary>
        /// Gets or sets the memo details.
        /// </summary>
        public MemoDetailsViewModel MemoDetails
        {
            get { return _memoDetails; }
            set { Set(() => MemoDetails, ref _memoDetails, value); }
        }

        /// <summary>
        /// Gets or sets the memo list.
        /// </summary>
        public MemoListViewModel MemoList
        {
            get { return _memoList; }
            set { Set(() => MemoList, ref _memoList, value); }
        }

        /// <summary>
        /// Gets or sets the context menus.
        /// </summary>
        public List<MenuItem> ContextMenus
        {
            get { return _contextMenus; }
            set { Set(() => ContextMenus, ref _contextMenus, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoTabViewModel" /> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="refreshAfterSave">The refresh after save.</param>
        public MemoTabViewModel(INavigationContext context, Action<LedgerCustomEntity> refreshAfterSave) : base(context, "MEMOS", true, false)
        {
            _refreshAfterSave = refreshAfterSave;
            // The details view model is created once and kept across refreshes, while MemoList is
            // rebuilt on each load. The design-time constructor does not create it, which is why
            // later code checks it for null.
            MemoDetails = new MemoDetailsViewModel(NavigationContext, false);
            // Every EntityChangedMessage<LedgerCustomEntity> reaches RefreshOnSave, whatever
            // entity it carries.
            Messenger.Default.Register<EntityChangedMessage<LedgerCustomEntity>>(this, RefreshOnSave);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MemoTabViewModel" /> class.
        /// </summary>
        public MemoTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "", false)
        {

        }

        /// <summary>
        /// Refreshes the tab with the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Refresh(LedgerViewModel parameter)
        {
            // The load runs without being awaited, so Refresh returns before the memos arrive.
            if (parameter != null)
                _ = GetMemosAsync(parameter);

            // This runs before the new MemoList is assigned after the service await, so it acts on
            // the list from the previous load, or does nothing if there is none.
            RaiseCommandChanges();
            base.Refresh(parameter);
        }

        private void RaiseCommandChanges()
        {
            if (MemoList != null)
                MemoList.ChangeButtonStatus();
        }

        /// <summary>
        /// Refreshes the on save.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void RefreshOnSave(EntityChangedMessage<LedgerCustomEntity> obj)
        {
            // With no current Parameter there is no entity to pass, so the message is ignored.
            if (_refreshAfterSave != null && Parameter != null)
            {
                _refreshAfterSave(Parameter.Entity);
            }
        }

        /// <summary>
        /// Gets the memos asynchronous.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        private async Task GetMemosAsync(LedgerViewModel parameter)
        {
            // Each load replaces the previous token with a new one that is passed to the service
            // call. A load that throws OperationCanceledException is swallowed by the empty catch
            // below.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Paired with RemoveIsBusy in the finally block, so the busy count drops again even
            // after cancellation or another exception.
            AddIsBusy();

            try
            {
                // Unsaved vouchers, whose VoucherNumber contains "New", send no request. In that
                // case an existing MemoList from an earlier load is left as it is.
                if (parameter != null && parameter.Entity != null && parameter?.Entity != null && !parameter.VoucherNumber.Contains("New"))
                {
                    // Both the company id and the voucher number are needed to build the request.
                    if (parameter?.Entity?.AccoutingCompanyDetails != null &&
                        !string.IsNullOrEmpty(parameter.Entity.AccoutingCompanyDetails.CoyId) &&
                        !string.IsNullOrEmpty(parameter.Entity.VoucherNo))
                    {
                        var memoList = await VMService.DataService.AccountsServiceCoreAPI
                    .GetGeneralLedgerMemosByCoyId(new GetGeneralLedgerMemosByCoyIdRequest()
                    {
                        AccountingCompanyId = parameter.Entity.AccoutingCompanyDetails.CoyId,
                        VoucherId = parameter.Entity.VoucherNo
                    }, token);

                        // A null result sends nothing new to the view, so the previous MemoList
                        // stays.
                        if (memoList != null)
                        {
                            bool showApprovalOption = parameter.Entity.AccoutingCompanyDetails.CoyReqApproval == true;
                            bool isEntityAccountingCompany = false;
                            // The company type decides what the header shows. For an accounting
                            // company, showVessel is false and the header name is
                            // AccountingCompanyName. For any other type, the vessel is shown with
                            // VesselName. If AccCompPreview is missing, the name is "" in both
                            // cases.
                            isEntityAccountingCompany =
                                parameter.Entity.AccoutingCompanyDetails.CoyCoyType ==
                                EvraTo.DataServices.Shared.Enumerations.Accounts.AccountingCompanyType
                                    .AccountingCompany;

                            // OnSelectedMemoChanged is handed in as the selection callback, so
                            // later picks in the list update the details pane.
                            MemoList = new MemoListViewModel(NavigationContext,
                                memoList.Select(x => new GeneralLedgerMemoMainViewModel(x, NavigationContext)),
                                OnSelectedMemoChanged,
                                parameter.Entity.AccoutingCompanyDetails.CoyId,
                                parameter.VoucherNumber,
                                showApprovalOption,
                                !isEntityAccountingCompany, //showVessel
                                isEntityAccountingCompany
                                    ? (parameter.Entity.AccCompPreview != null
                                        ? parameter.Entity.AccCompPreview.AccountingCompanyName
                                        : "")
                                    : (parameter.Entity.AccCompPreview != null
                                        ? parameter.Entity.AccCompPreview.VesselName
                                        : ""));

                            // This is null when the service returned an empty list, and that sends
                            // control to the else branch below.
                            MemoList.SelectedItem = MemoList.FirstOrDefault();

                            // The menu is built only when a memo is selected and the details view
                            // offers its own menu. Print and Reply come first, then the details
                            // items are appended.
                            if (MemoList != null && MemoList.SelectedItem != null && MemoDetails != null && MemoDetails.ShowDetailsMenu != null)
                            {
                                MemoDetails.IsEnabled = true;
                                var menus = new List<MenuItem>()
                                {
                                    new MenuItem()
                                    {
                                        Label = "Print", Command = MemoList.PrintCommand,
                                        Icon = "PrintGeometry"
                                    },

                                    new MenuItem()
                                    {
                                        Label = "Reply",
                                        Command = MemoList.ReplyCommand,
                                        Icon = "ReplyGeometry"
                                    }
                                };

                                menus.AddRange(MemoDetails.ShowDetailsMenu);
                                ContextMenus = menus;
                            }
                            else
                            {
                                // With no selected memo, the details pane is disabled and hidden,
                                // and the context menu is removed.
                                MemoDetails.IsEnabled = false;
                                MemoDetails.IsVisible = false;
                                ContextMenus = null;
                            }
                        }
                    }
                }

                // Reached only when no cancellation was thrown. It makes sure bindings get a list
                // even when the loaded data is skipped or never fetched.
                if (MemoList == null)
                {
                    MemoList = new MemoListViewModel();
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
        /// Called when [selected memo changed].
        /// </summary>
        /// <param name="selectedMemo">The selected memo.</param>
        private void OnSelectedMemoChanged(GeneralLedgerMemoMainViewModel selectedMemo)
        {
            // Keeps the list's buttons in line with the new selection and shows the chosen memo in
            // the details pane.
            if (MemoList != null)
                MemoList.ChangeButtonStatus();

            if (MemoDetails != null)
                MemoDetails.SelectedMemoNote = selectedMemo;
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Each menu item is cleaned before the list is cleared. Writing the field directly
            // avoids raising a property change while the tab is being torn down.
            if (_contextMenus != null)
            {
                foreach (var menuItem in _contextMenus)
                {
                    menuItem.Cleanup();
                }

                _contextMenus.Clear();
                _contextMenus = null;
            }

            _refreshAfterSave = null;

            // Removes the registration made in the constructor, so this instance no longer handles
            // save messages.
            Messenger.Default.Unregister<EntityChangedMessage<LedgerCustomEntity>>(this, RefreshOnSave);
            CleanupMemos();
            base.Cleanup();
        }

        /// <summary>
        /// Cleanups the memos.
        /// </summary>
        private void CleanupMemos()
        {
            if (_memoList != null)
            {
                // The list's items are cleaned before the list itself, and then the field is
                // dropped.
                _memoList.CleanupItems();
                _memoList.Cleanup();
                _memoList = null;
            }
            if (_memoDetails != null)
            {
                // The details view model is released last. A later refresh would find MemoDetails
                // null and would not rebuild the context menu.
                _memoDetails.Cleanup();
                _memoDetails = null;
            }
        }
    }
}
