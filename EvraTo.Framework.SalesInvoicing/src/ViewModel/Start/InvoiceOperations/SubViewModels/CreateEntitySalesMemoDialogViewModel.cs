/*
 * Drives a dialog that writes a memo for one or more sales invoices, or rejects a single invoice
 * together with a memo. Refresh reads the navigation parameter, sets the title, visibility flags
 * and invoice ids, and builds the inner memo view model, handing it RaiseCommandChanges and
 * OnSelectedRecipient as callbacks. Picking a recipient type fetches that recipient for the first
 * invoice id. Save validates, builds email parameters and may ask for confirmation; SaveMemo then
 * optionally rejects the invoice, creates the memo, notifies other views and closes the dialog.
 * Refresh has to run first, since Save and the recipient callback use the inner view model and ids
 * it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using Telerik.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class CreateEntitySalesMemoDialogViewModel : BaseNavigationViewModel
    {
        #region Private Properties

        /// <summary>
        /// Inner view model holding the memo entity, recipient choice and validation; Refresh
        /// replaces it and Cleanup disposes and clears it.
        /// </summary>
        private CreateEntitySalesMemoViewModel _createSalesMemoViewModel;

        /// <summary>
        /// Shown for multi-invoice memos and for the Other recipient type; hidden on the
        /// single-invoice path and for every other recipient type.
        /// </summary>
        private bool _isUserLookupVisible;

        /// <summary>
        /// Refresh sets this true on the single-invoice path and false on the multi-invoice path.
        /// </summary>
        private bool _isToRecipientVissible;

        /// <summary>
        /// For a single invoice this holds one id; for the multi path it is the list passed to
        /// Refresh. Rejection and recipient lookup use only the first entry.
        /// </summary>
        List<string> _invoiceIds;

        /// <summary>
        /// Parsed from the "IsRejectInvoice" entry and set only on the single-invoice path; it
        /// decides whether SaveMemo rejects the invoice before creating the memo.
        /// </summary>
        private bool _isMemoCreatedForInvoiceRejection;

        #endregion

        #region Public Properties

        public CreateEntitySalesMemoViewModel CreateSalesMemoViewModel
        {
            get
            {
                return _createSalesMemoViewModel;
            }
            set
            {
                Set(() => CreateSalesMemoViewModel, ref _createSalesMemoViewModel, value);
            }
        }

        public bool IsUserLookupVisible
        {
            get
            {
                return _isUserLookupVisible;
            }
            set
            {
                Set(() => IsUserLookupVisible, ref _isUserLookupVisible, value);
            }
        }

        public bool IsToRecipientVissible
        {
            get { return _isToRecipientVissible; }
            set { Set(() => IsToRecipientVissible, ref _isToRecipientVissible, value); }
        }

        #endregion

        #region Commands Property

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. The view calls CanSave to enable the button, and
                // RaiseCommandChanges makes it ask again. Cleanup drops it, so a later access
                // builds a new one.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// In design mode an inner view model is built with its parameterless constructor so the
        /// designer has something to bind to.
        /// </summary>
        public CreateEntitySalesMemoDialogViewModel()
            : base("VISTA Memo", "", new ResourceIcon("SalesInvoicingGeometry"))
        {
            if (IsInDesignMode)
            {
                CreateSalesMemoViewModel = new CreateEntitySalesMemoViewModel();

                //Test Data
                IsToRecipientVissible = true;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Closing is refused while busy, which covers a running save or recipient lookup, since
        /// both wrap their service calls in AddIsBusy and RemoveIsBusy.
        /// </summary>
        public override bool CanClose()
        {
            return base.CanClose() && !IsBusy;
        }

        #endregion


        #region Protected Methods

        protected bool CanSave()
        {
            // Save is enabled only after Refresh has built the inner view model and the navigation
            // context is marked dirty. The inner view model gets RaiseCommandChanges, so its edits
            // make this check run again.
            bool test = CreateSalesMemoViewModel != null && NavigationContext != null && NavigationContext.IsDirty;

            return test;
        }

        protected void Save()
        {
            // When Validate returns false, Save does nothing more.
            if (_createSalesMemoViewModel.Validate())
            {
                MemoEmailParameters emailParams;

                // OnSelectedRecipient fills these details from the service for named recipient
                // types and clears them for Other.
                if (_createSalesMemoViewModel.SelectedRecipientDetails == null)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Recipient details not found.");
                }
                else
                {
                    emailParams = null;
                    emailParams = new MemoEmailParameters();

                    if (emailParams.Recipients == null)
                    {
                        emailParams.Recipients = new List<string>();
                    }

                    if (emailParams.CcRecipients == null)
                    {
                        emailParams.CcRecipients = new List<string>();
                    }

                    // The CC list replaces the empty one only when it has entries, so CcRecipients
                    // is never null when sent.
                    if (_createSalesMemoViewModel.ToCCRecipients.Any())
                    {
                        emailParams.CcRecipients = _createSalesMemoViewModel.ToCCRecipients.ToList();
                    }

                    emailParams.Recipients.Add(_createSalesMemoViewModel.SelectedRecipientDetails.UserEmail);

                    // A blank email does not block saving. The user is asked to confirm, and the
                    // memo is saved only on Yes; SaveMemo then warns that it was recorded but not
                    // mailed.
                    if (!string.IsNullOrWhiteSpace(_createSalesMemoViewModel.SelectedRecipientDetails.UserEmail))
                    {
                        SaveMemo(emailParams);
                    }
                    else
                    {
                        DialogParameters dialogC = new DialogParameters
                        {
                            Content = "Selected recipient does not contain email address.\nAre you sure you want to continue?",
                            CancelButtonContent = "No",
                            OkButtonContent = "Yes",

                            Closed = value =>
                            {
                                // The result is a nullable bool, so No (false) or closing the
                                // dialog without answering (null) saves nothing.
                                if (value == true)
                                {
                                    SaveMemo(emailParams);
                                }
                            }

                        };

                        this.VMService.DialogService.Confirm(dialogC);
                    }
                }
            }
        }

        /// <summary>
        /// Called from Save directly or from the confirmation callback. Trims title and message,
        /// swaps in a fresh cancellation token, then runs the rejection step and memo creation in
        /// order. saved records success and decides whether the dialog closes.
        /// </summary>
        private async void SaveMemo(MemoEmailParameters emailParams)
        {
            AddIsBusy();

            bool saved = false;

            try
            {
                //Trimming White spaces
                _createSalesMemoViewModel.Entity.Message = _createSalesMemoViewModel.Entity.Message.Trim();
                _createSalesMemoViewModel.Entity.Title = _createSalesMemoViewModel.Entity.Title.Trim();

                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();

                // For a plain memo this starts true, so creation goes ahead. For a rejection it
                // starts false and becomes the result of ChangeInvoiceStatus, so the memo is
                // created only after the invoice was rejected. Example: a rejection where the
                // service reports one failed invoice gives false and skips creation.
                bool statusChangeResult = !_isMemoCreatedForInvoiceRejection;

                if (_isMemoCreatedForInvoiceRejection)
                {
                    statusChangeResult = await ChangeInvoiceStatus(token);
                }

                // The else branch reports a failed rejection. For a plain memo statusChangeResult
                // is true, so that branch is reached only if the inner view model is null.
                if (statusChangeResult && _createSalesMemoViewModel != null)
                {
                    var result = await VMService.DataService.AccountsServiceCoreAPI.CreateSalesInvoiceMemo(new CreateSalesInvoiceMemoRequest()
                    {
                        InvoiceMemoToSave = _createSalesMemoViewModel.Entity,
                        EmailParameters = emailParams,
                        RepliedToMemoId = _createSalesMemoViewModel.RepliedToMemoId,
                        IsMemoCreatedForInvoiceRejection = _isMemoCreatedForInvoiceRejection,
                        InvoiceIds = _invoiceIds
                    }, token);

                    if (result)
                    {
                        saved = true;

                        if (_isMemoCreatedForInvoiceRejection)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice rejected successfully.");
                            // A rejection refreshes the invoice list, while a plain memo, below,
                            // refreshes the memo tab.
                            Messenger.Default.Send(new SalesInvoiceHeaderWrapperViewModel(), "Refresh invoice list without changing search parameter");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Memo created successfully.");
                            Messenger.Default.Send("Refresh Sales Invoice Memo Tab Token", "Refresh Sales Invoice Memo Tab Token");
                        }

                        //Message to notify that no email
                        if (_createSalesMemoViewModel != null && _createSalesMemoViewModel.SelectedRecipientDetails != null
                            && string.IsNullOrEmpty(_createSalesMemoViewModel.SelectedRecipientDetails.UserEmail))
                        {
                            VMService.DialogService.Alert("The memo has been recorded but not sent by mail.");
                        }

                        // Sent for both kinds of memo, addressed by the parent navigation context
                        // ID so only that parent view reacts.
                        Messenger.Default.Send(new SalesInvoiceHeaderWrapperViewModel(), NavigationContext.ParentNavigationContext.ID);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Memo creation failed.");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Invoice reject failed.", _invoiceIds.FirstOrDefault()));
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The finally block runs on success, failure and cancellation, so the AddIsBusy at
                // the start is matched each time.
                RemoveIsBusy();
            }

            // This runs after the finally block only when the memo was saved. On failure, a
            // failed rejection or cancellation the dialog stays open.
            if (saved)
            {
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Marks only the first invoice as rejected, using the memo message as the comment. The
        /// service returns the invoices that failed, so success means a non-null, empty list; a
        /// list such as ["A1"] gives false.
        /// </summary>
        private async Task<bool> ChangeInvoiceStatus(System.Threading.CancellationToken token)
        {
            var failedInvoice = await VMService.DataService.AccountsServiceCoreAPI
                .ChangeSalesInvoiceAtrribute(new ChangeSalesInvoiceAtrributeRequest() { InvoiceIds = new List<string>() { _invoiceIds.FirstOrDefault() }, UpdateToStatus = TemporaryInvoiceHeaderAttribute.Rejected, Comment = _createSalesMemoViewModel.Entity.Message }, token);

            return (failedInvoice != null && failedInvoice.Count == 0);
        }

        /// <summary>
        /// The parameter is either a dictionary describing one invoice or a list of invoice ids for
        /// a multi-invoice memo.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            string replyMemoId = null;

            if (parameter is Dictionary<string, object>)
            {
                var data = parameter as Dictionary<string, object>;

                _invoiceIds = new List<string>();

                // The "InvoiceId" and "IsRejectInvoice" keys must be present, or the indexer
                // throws. Boolean.Parse accepts only "true" or "false", ignoring case and
                // surrounding whitespace.
                _invoiceIds.Add(data["InvoiceId"].ToString());

                _isMemoCreatedForInvoiceRejection = Boolean.Parse(data["IsRejectInvoice"].ToString());

                if (_isMemoCreatedForInvoiceRejection)
                {
                    Title = $"Reject Invoice - {_invoiceIds.FirstOrDefault()}";
                }
                else
                {
                    Title = $"Create Memo - {_invoiceIds.FirstOrDefault()}";
                }
                IsUserLookupVisible = false;
                IsToRecipientVissible = true;

                // "ReplyMemoId" is optional; when it is absent or null, replyMemoId stays null
                // when passed to the inner view model.
                if (data.ContainsKey("ReplyMemoId"))
                {
                    var function = data["ReplyMemoId"];
                    if (function != null)
                    {
                        replyMemoId = function.ToString();
                    }
                    else
                    {
                        replyMemoId = null;
                    }

                }

            }
            else
            {
                Title = "Create Memo - Multi";
                // The as cast yields null when the parameter is not a List<string>.
                _invoiceIds = parameter as List<string>;
                IsUserLookupVisible = true;
                IsToRecipientVissible = false;
            }

            // Built only after the ids and rejection flag are set, since it receives them. The
            // third argument is true when more than one invoice id was given, so a one-element
            // list from the multi path counts as single.
            CreateSalesMemoViewModel = new CreateEntitySalesMemoViewModel(NavigationContext, RaiseCommandChanges, _invoiceIds.Count() > 1, replyMemoId, OnSelectedRecipient, _isMemoCreatedForInvoiceRejection);

            base.Refresh(parameter);
        }

        /// <summary>
        /// Callback from the inner view model when the recipient type changes; null is ignored. A
        /// named type fetches that recipient for the first invoice. Other opens the user lookup and
        /// clears every recipient field, so the user picks someone by hand.
        /// </summary>
        private async void OnSelectedRecipient(MemoRecipientType? selectedRecipient)
        {
            if (selectedRecipient != null)
            {
                if (selectedRecipient != MemoRecipientType.Other)
                {
                    IsUserLookupVisible = false;

                    ReleaseCurrentCancelationToken();

                    var token = CreateCurrentCancelationToken();

                    AddIsBusy();

                    try
                    {
                        _createSalesMemoViewModel.SelectedRecipientDetails = await VMService.DataService.AccountsServiceCoreAPI.
                                  GetSalesInvoiceMemoRecipient(new GetSalesInvoiceMemoRecipientRequest() { InvoiceId = _invoiceIds.FirstOrDefault(), MemoRecipientType = selectedRecipient.Value }, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // This check runs after the finally block. If the request was cancelled the
                    // assignment never happened, so the details left from before are checked.
                    if (_createSalesMemoViewModel.SelectedRecipientDetails == null)
                    {
                        _createSalesMemoViewModel.ToUserId = null;
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Recipient details not found.");
                    }
                    else
                    {
                        _createSalesMemoViewModel.ToUserId = _createSalesMemoViewModel.SelectedRecipientDetails.UserId;
                    }
                }
                else
                {
                    IsUserLookupVisible = true;
                    _createSalesMemoViewModel.SelectedRecipientDetails = null;
                    _createSalesMemoViewModel.ToUserId = null;
                    _createSalesMemoViewModel.UsersLookup.SelectedItem = null;
                }

                // Changing the recipient can affect whether saving is possible, so the Save
                // command state is re-queried.
                RaiseCommandChanges();
            }
        }

        public override void RaiseCommandChanges()
        {
            SaveCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The inner view model is cleaned up before it is released and the id list is emptied,
        /// then the command is dropped. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (CreateSalesMemoViewModel != null)
            {
                CreateSalesMemoViewModel.Cleanup();
                CreateSalesMemoViewModel = null;

            }

            if (_invoiceIds != null)
            {
                _invoiceIds.Clear();
                _invoiceIds = null;
            }

            _saveCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
