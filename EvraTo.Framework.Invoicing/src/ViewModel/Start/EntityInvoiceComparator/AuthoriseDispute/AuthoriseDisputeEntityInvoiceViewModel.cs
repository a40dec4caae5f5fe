/*
 * Backs a dialog that either authorises or disputes one compared entity invoice, depending on the
 * IsAuthorised flag passed in when it opens. RefreshAsync reads the selected invoice, the mode and
 * a refresh callback from the navigation dictionary. In dispute mode it also loads the dispute
 * reasons. Editing the comment or reason marks the view dirty, which enables SaveCommand. Save
 * then validates and calls either the authorise or the dispute service, clears the dirty state,
 * runs the callback only on success, and closes in every case. The order and document commands
 * work on the selected invoice, and Cleanup releases everything the view holds.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.AuthoriseDispute
{
    public class AuthoriseDisputeEntityInvoiceViewModel : BaseNavigationViewModel
    {
        #region Private Member

        /// <summary>
        /// Callback supplied by the opener through the "SaveAction" key. It is invoked with the
        /// invoice's EicId only after a successful authorise or dispute, so the caller can refresh
        /// its list.
        /// </summary>
        Action<string> _refreshComparatorList;
        EntityInvoiceComparatorDetailViewModel _selectedInvoiceForComparator;
        string _comment;
        bool _isAuthorised;
        List<InvoiceDisputeReasonDetail> _disputeInvoiceReasons;
        InvoiceDisputeReasonDetail _selectedDisputeInvoiceReason;
        ProgressIndicator _progress;

        #endregion Private Member

        #region Public Properties

        public EntityInvoiceComparatorDetailViewModel SelectedInvoiceForComparator
        {
            get { return _selectedInvoiceForComparator; }
            set { base.Set<EntityInvoiceComparatorDetailViewModel>(() => SelectedInvoiceForComparator, ref _selectedInvoiceForComparator, value); }
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                // Set returns true only when the value really changed, so assigning the same text
                // neither marks the view dirty nor re-queries SaveCommand. IsDataLoaded keeps
                // values assigned during loading from counting as user edits.
                if (base.Set<string>(() => Comment, ref _comment, value))
                {
                    if (IsDataLoaded)
                    { this.AddIsDirty(); }

                    // The backing field is checked rather than the property, because reading
                    // SaveCommand would create the command lazily just to raise an event nobody
                    // listens to yet.
                    if (_saveCommand != null)
                        SaveCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public bool IsAuthorised
        {
            get { return _isAuthorised; }
            set { base.Set<bool>(() => IsAuthorised, ref _isAuthorised, value); }
        }

        public List<InvoiceDisputeReasonDetail> DisputeInvoiceReasons
        {
            get { return _disputeInvoiceReasons; }
            set { base.Set<List<InvoiceDisputeReasonDetail>>(() => DisputeInvoiceReasons, ref _disputeInvoiceReasons, value); }
        }

        public InvoiceDisputeReasonDetail SelectedDisputeInvoiceReason
        {
            get { return _selectedDisputeInvoiceReason; }
            set
            {
                // Same pattern as Comment: a real change after loading marks the view dirty and
                // refreshes whether Save can execute.
                if (base.Set<InvoiceDisputeReasonDetail>(() => SelectedDisputeInvoiceReason, ref _selectedDisputeInvoiceReason, value))
                {
                    if (IsDataLoaded)
                    { this.AddIsDirty(); }

                    if (_saveCommand != null)
                        SaveCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public ProgressIndicator ProgressIndicator
        {
            get { return _progress; }
            set { base.Set<ProgressIndicator>(() => ProgressIndicator, ref _progress, value); }
        }

        #endregion Public Properties

        #region Commands

        private RelayCommand _navigateOrderCommand;
        public RelayCommand NavigateOrderCommand
        {
            // Commands are created on first access. Cleanup sets the fields back to null, so a
            // later access would build new ones.
            get { return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand(NavigateOrder)); }
        }

        private RelayCommand _downloadInvoiceCommand;
        public RelayCommand DownloadInvoiceCommand
        {
            get { return _downloadInvoiceCommand ?? (_downloadInvoiceCommand = new RelayCommand(DownloadInvoice)); }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            // CanSave ties the Save button to IsDirty, so it stays disabled until the user changes
            // the comment or reason after loading.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion Commands

        #region Constructor

        public AuthoriseDisputeEntityInvoiceViewModel() : base("", "")
        {
            // Rules are registered in the constructor so they exist before any Validate call from
            // Save.
            AddValidationRules();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Each key is optional and is applied only when present. The casts throw if a value has a
        /// different type, for example if "SaveAction" is not an Action&lt;string&gt;.
        /// Convert.ToBoolean accepts a bool or a string such as "True". When the parameter is not a
        /// dictionary, the title is left as it was and IsAuthorised keeps its previous value. With
        /// the default false, the dispute reasons are still loaded.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> model = parameter as Dictionary<string, object>;
                if (model.ContainsKey("SelectedInvoice"))
                {
                    SelectedInvoiceForComparator = new EntityInvoiceComparatorDetailViewModel((EntityInvoiceComparatorDetail)model["SelectedInvoice"], NavigationContext);
                }

                if (model.ContainsKey("IsAuthorised"))
                {
                    IsAuthorised = Convert.ToBoolean(model["IsAuthorised"]);
                }

                if (model.ContainsKey("SaveAction"))
                {
                    this._refreshComparatorList = (Action<string>)model["SaveAction"];
                }

                Title = IsAuthorised ? "Authorise" : "Dispute";
            }

            // Reasons are needed only for disputes; the authorise path never reads them.
            if (!IsAuthorised)
            {
                await this.GetInvoiceDisputeReasons();
            }
        }

        public override bool CanClose()
        {
            // Blocks closing while any busy counter is held, such as during the reasons load, a
            // download or a save.
            return !IsBusy;
        }

        private async Task GetInvoiceDisputeReasons()
        {
            // Releasing the previous token before creating a new one lets a newer operation cancel
            // an older one. On cancellation the exception is swallowed and DisputeInvoiceReasons
            // keeps its previous value.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            this.AddIsBusy();

            try
            {
                this.DisputeInvoiceReasons = await VMService.DataService.AccountsServiceCoreAPI.GetEntityInvoiceDisputeReasons(token);
            }
            catch (OperationCanceledException) { }
            finally { this.RemoveIsBusy(); }
        }

        private void NavigateOrder()
        {
            // Navigation needs both the order number and the accounting company id; if either is
            // empty the command silently does nothing.
            if (SelectedInvoiceForComparator != null && !string.IsNullOrEmpty(SelectedInvoiceForComparator.AccountingCompanyId) && !string.IsNullOrEmpty(SelectedInvoiceForComparator.OrderNumber))
            {
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(SelectedInvoiceForComparator.OrderNumber, SelectedInvoiceForComparator.AccountingCompanyId);
            }
        }

        private void DownloadInvoice()
        {
            // RelayCommand takes a synchronous Action, so the async work is started and its task
            // is not awaited.
            var task = DownloadInvoiceAsync();
        }

        private async Task DownloadInvoiceAsync()
        {
            if (SelectedInvoiceForComparator != null && SelectedInvoiceForComparator.InvoiceDocumentId != null)
            {
                this.ReleaseCurrentCancelationToken();
                var cancelToken = this.CreateCurrentCancelationToken();
                string tempInvoicePath = "";

                this.AddIsBusy();
                // Fixed identifier sent as EtxId with every download request, regardless of the
                // selected invoice.
                string accountingCompanyId = "GLAS00000153";
                try
                {
                    // The inner try only swallows cancellation, leaving tempInvoicePath empty, so
                    // a cancelled download falls through to the "Document not found." alert.
                    try
                    {
                        tempInvoicePath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest() { EttId = SelectedInvoiceForComparator.InvoiceDocumentId, EtxId = accountingCompanyId }, null, this.CreateCurrentCancelationToken());
                    }
                    catch (OperationCanceledException) { }

                    if (!string.IsNullOrWhiteSpace(tempInvoicePath))
                    {
                        // Opens the returned path with whatever program the operating system
                        // associates with that file type.
                        Process.Start(tempInvoicePath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Document not found.");
                    }
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Document not found.");
            }
        }

        /// <summary>
        /// A failed or cancelled call leaves response false. The dirty state is still cleared and
        /// the form still closes; only the success message and the list refresh are skipped.
        /// </summary>
        private async Task AuthoriseInvoice()
        {
            var response = false;

            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();

            // The enum description is used as the format string, with the invoice number filling
            // any placeholder it contains.
            var memoTitle = string.Format(EnumsHelper.GetDescription(OrderMemoTitle.InvoiceIsMatched), SelectedInvoiceForComparator.InvoiceNumber);

            this.AddIsBusy();

            try
            {
                response = await VMService.DataService.AccountsServiceCoreAPI.AuthoriseEntityComparatorInvoice(
                    new UpdateEntityComparatorInvoiceRequest() 
                    { 
                        InvoiceComparatorId = this.SelectedInvoiceForComparator.EicId,
                        Reason = this.Comment, 
                        MemoTitle = memoTitle }, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            //Clear the status so there is no user prompts when closing form.
            this.ClearIsDirty();
            // The navigation context tracks its own dirty flag, so it is cleared too, preventing a
            // prompt about unsaved changes when CloseAfterSave runs.
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            //Show Message
            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice authorised successfully.");

                //Invoke save action so that list will be refreshed.
                if (_refreshComparatorList != null)
                {
                    _refreshComparatorList.Invoke(SelectedInvoiceForComparator.EicId);
                }
            }

            //Close
            this.CloseAfterSave();
        }

        /// <summary>
        /// Mirrors AuthoriseInvoice but goes through the purchasing service and returns an
        /// UpdateResponse. A null response, from cancellation, counts as failure, just like
        /// OperationSuccess being false.
        /// </summary>
        private async Task DisputeInvoice()
        {
            UpdateResponse<Boolean> response = null;

            var memoTitle = string.Format(EnumsHelper.GetDescription(OrderMemoTitle.InvoiceIsNotMatched), SelectedInvoiceForComparator.InvoiceNumber);
            
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();

            this.AddIsBusy();

            try
            {
                // When no reason is selected, DirId is sent as null and SciId as 0. The reason
                // rule below requires a selection when disputing, so these defaults apply only if
                // that check is bypassed.
                response = await VMService.DataService.PurchasingDataserviceAPI.DisputeEntityComparatorInvoice(
                    new UpdateEntityComparatorInvoiceRequest() { 
                        InvoiceComparatorId = this.SelectedInvoiceForComparator.EicId, 
                        Reason = this.Comment,
                        MemoTitle = memoTitle,
                        OfficeTitleForMemo = "Glasgow",
                        DirId = SelectedDisputeInvoiceReason != null ? SelectedDisputeInvoiceReason.DirId : null,
                        SciId = SelectedDisputeInvoiceReason != null ? SelectedDisputeInvoiceReason.SciId : 0 }, cancelToken);

            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            //Clear the status so there is no user prompts when closing form.
            this.ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            //Show Message
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice disputed successfully.");

                //Invoke save action so that list will be refreshed.
                if (_refreshComparatorList != null)
                {
                    _refreshComparatorList.Invoke(SelectedInvoiceForComparator.EicId);
                }
            }

            //Close
            this.CloseAfterSave();
        }

        /// <summary>
        /// Creates the indicator only once and subscribes to completion, so the indicator clears
        /// itself when progress finishes.
        /// </summary>
        private void CreateProgess()
        {
            if (ProgressIndicator == null)
            {
                ProgressIndicator = new ProgressIndicator();
                ProgressIndicator.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (ProgressIndicator != null)
            {
                // Unsubscribes before dropping the indicator, so the event no longer refers back
                // to this view model and the handler cannot run twice.
                ProgressIndicator.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                ProgressIndicator = null;
            }
        }

        #endregion Methods

        #region Validation

        private void AddValidationRules()
        {
            // Each rule returns an empty string when valid or an error message otherwise. A
            // comment of only whitespace fails this rule.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => this.Comment), () =>
            {
                if(string.IsNullOrWhiteSpace(Comment))
                {
                    return "Comments is mandatory.";
                }

                return String.Empty;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => this.SelectedDisputeInvoiceReason), () =>
            {
                // The reason is required only in dispute mode; authorising passes this rule with
                // no selection.
                if (!IsAuthorised && SelectedDisputeInvoiceReason == null)
                {
                    return "Reason is mandatory.";
                }

                return String.Empty;
            });
        }

        private bool CanSave()
        {
            return IsDirty;
        }

        private void Save()
        {
            // Validate runs the registered rules. Without a selected invoice, Save does nothing,
            // since both save paths read its EicId and InvoiceNumber.
            if(Validate() && SelectedInvoiceForComparator != null)
            {
                if (IsAuthorised)
                {
                    // Started without awaiting, because the command handler is synchronous. Busy
                    // state, messages and closing are all handled inside the task.
                    var task = AuthoriseInvoice();
                }
                else
                {
                    var task = DisputeInvoice();
                }
            }
        }

        #endregion Validation

        #region Cleanup

        public override void Cleanup()
        {
            // Nulling the command fields drops the delegates that point back at this view model's
            // methods.
            _navigateOrderCommand = null;
            _downloadInvoiceCommand = null;
            _saveCommand = null;

            if (_refreshComparatorList != null)
            {
                _refreshComparatorList = null;
            }

            if (_selectedInvoiceForComparator != null)
            {
                // The detail view model was created by RefreshAsync and belongs to this view
                // model, so it is cleaned up here before its reference is dropped.
                _selectedInvoiceForComparator.Cleanup();
                _selectedInvoiceForComparator = null;
            }

            if (_disputeInvoiceReasons != null)
            {
                _disputeInvoiceReasons.Clear();
                _disputeInvoiceReasons = null;
            }

            if (_selectedDisputeInvoiceReason != null)
            {
                _selectedDisputeInvoiceReason = null;
            }

            // The progress indicator is released before base cleanup so its handler is detached
            // while the instance is still intact.
            this.CleanupProgess();
            base.Cleanup();
        }

        #endregion Cleanup
    }
}
