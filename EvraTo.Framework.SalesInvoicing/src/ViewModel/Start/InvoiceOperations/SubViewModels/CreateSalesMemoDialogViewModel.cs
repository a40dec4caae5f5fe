/*
 * Runs a dialog that writes a memo against one or more sales invoices, and can reject a single
 * invoice before writing the memo. Refresh reads the navigation parameter, which is a dictionary
 * for one invoice or a list of ids for several. It sets the title and visibility flags and builds
 * the inner CreateSalesMemoViewModel, handing it RaiseCommandChanges and OnSelectedRecipient as
 * callbacks. Choosing a recipient type fetches that recipient's details. Save validates, builds
 * the email parameters and, if needed, asks for confirmation before calling SaveMemo. The
 * recipient lookup and the save share the busy count and the current cancellation token.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.SalesInvoicing.Model;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using System.Threading;
using System;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Extensions;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    /// <summary>
    /// Navigation view model that hosts the memo form; the form itself is a
    /// CreateSalesMemoViewModel, rebuilt on every Refresh.
    /// </summary>
    public class CreateSalesMemoDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Stays null until Refresh or design mode creates it, and is null again after Cleanup;
        /// CanSave checks for this.
        /// </summary>
        private CreateSalesMemoViewModel _createSalesMemoViewModel;
        private bool _isUserLookupVisible;
        private bool _isToRecipientVissible;
        /// <summary>
        /// Holds one id in the dictionary path and the caller's list in the multi-invoice path; the
        /// status change and the recipient lookup use only the first id.
        /// </summary>
        private List<string> _invoiceIds;
        /// <summary>
        /// Only the dictionary parameter's IsRejectInvoice entry sets this; the list path leaves
        /// the previous value, which is false on a new instance.
        /// </summary>
        private bool _isMemoCreatedForInvoiceRejection;
        private RelayCommand _saveCommand;


        #endregion Private Members

        #region Public Properties

        public CreateSalesMemoViewModel CreateSalesMemoViewModel
        {
            get => _createSalesMemoViewModel; set => Set(() => CreateSalesMemoViewModel, ref _createSalesMemoViewModel, value);
        }

        public bool IsUserLookupVisible
        {
            get => _isUserLookupVisible; set => Set(() => IsUserLookupVisible, ref _isUserLookupVisible, value);
        }

        public bool IsToRecipientVissible
        {
            get => _isToRecipientVissible; set => Set(() => IsToRecipientVissible, ref _isToRecipientVissible, value);
        }

        /// <summary>
        /// Created on first use; RaiseCommandChanges asks it to re-query CanSave whenever the form
        /// or the recipient changes.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion Public Properties

        #region Ctor

        /// <summary>
        /// Title is filled in later by Refresh; in design mode a sample form is created so the view
        /// has something to bind to.
        /// </summary>
        public CreateSalesMemoDialogViewModel() : base("", "", new ResourceIcon("SalesInvoicingGeometry"))
        {
            if (IsInDesignMode)
            {
                CreateSalesMemoViewModel = new CreateSalesMemoViewModel();
                IsToRecipientVissible = true;
            }
        }

        #endregion Ctor

        #region Commands

        public override bool CanClose()
        {
            // Closing is refused while a save or a recipient lookup holds the busy count.
            return base.CanClose() && !IsBusy;
        }

        protected bool CanSave()
        {
            // Save is enabled only when the form exists and the navigation context reports unsaved
            // changes.
            return CreateSalesMemoViewModel != null && NavigationContext != null && NavigationContext.IsDirty;
        }

        protected void Save()
        {
            if (_createSalesMemoViewModel.Validate())
            {
                // Validation alone does not ensure a recipient lookup has produced details, so
                // this is checked separately.
                if (_createSalesMemoViewModel.SelectedRecipientDetails == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Recipient details not found.");
                    return;
                }
                MemoEmailParameters emailParams = null;

                emailParams = new MemoEmailParameters();
                // The list fields are filled only if the new parameters object leaves them null,
                // so the Add below always has a list to work on.
                if (emailParams.Recipients == null)
                {
                    emailParams.Recipients = new List<string>();
                }
                if (emailParams.CcRecipients == null)
                {
                    emailParams.CcRecipients = new List<string>();
                }
                if (_createSalesMemoViewModel.ToCCRecipients.Any())
                {
                    // When the form has CC entries, a copy of them replaces the empty list.
                    emailParams.CcRecipients = _createSalesMemoViewModel.ToCCRecipients.ToList();
                }
                emailParams.Recipients.Add(_createSalesMemoViewModel.SelectedRecipientDetails.UserEmail);
                // With an address the memo is saved at once; otherwise SaveMemo runs only when the
                // confirm dialog returns true, and No or a dismissal does nothing.
                if (!string.IsNullOrWhiteSpace(_createSalesMemoViewModel.SelectedRecipientDetails.UserEmail))
                {
                    SaveMemo(emailParams);
                    return;
                }

                DialogParameters dialogParameters = new DialogParameters
                {
                    Content = "Selected recipient does not contain email address.\nAre you sure you want to continue?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (value) => {
                        if (value == true)
                        {
                            SaveMemo(emailParams);
                        }
                    }
                };
                VMService.DialogService.Confirm(dialogParameters);

            }



        }

        /// <summary>
        /// Async void so it can be started from the confirm dialog's Closed callback. Cancellation
        /// is swallowed, and the busy count is always released in finally. The dialog closes
        /// afterwards only when the memo was saved; on failure or cancellation it stays open.
        /// </summary>
        private async void SaveMemo(MemoEmailParameters emailParams)
        {
            AddIsBusy();
            bool saved = false;
            try
            {
                // Trim needs Message and Title to be non-null at this point.
                _createSalesMemoViewModel.Entity.Message = _createSalesMemoViewModel.Entity.Message.Trim();
                _createSalesMemoViewModel.Entity.Title = _createSalesMemoViewModel.Entity.Title.Trim(); 
                // Replaces the current cancellation token with a fresh one for this save.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                bool statusChangeResult = true;
                // When rejecting, the status change comes first; if it returns false, no memo is
                // created and the "Invoice reject failed." branch runs.
                if (_isMemoCreatedForInvoiceRejection)
                {
                    statusChangeResult = await ChangeInvoiceStatus(token);
                }
                if (statusChangeResult && _createSalesMemoViewModel != null)
                {
                    var response = await VMService.DataService.AccountsServiceCoreAPI.CreateSalesInvoiceMemo(new CreateSalesInvoiceMemoRequest()
                    {
                        InvoiceMemoToSave = _createSalesMemoViewModel.Entity,
                        EmailParameters = emailParams,
                        RepliedToMemoId = _createSalesMemoViewModel.RepliedToMemoId,
                        IsMemoCreatedForInvoiceRejection = _isMemoCreatedForInvoiceRejection,
                        InvoiceIds = _invoiceIds
                    }, token);
                    // The service returns a plain success flag; only true marks the memo as saved.
                    if (response)
                    {
                        saved = true;
                        if (_isMemoCreatedForInvoiceRejection)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Success, "Invoice rejected successfully.");
                            // These messages go out with string tokens, so only receivers
                            // registered for the same token string react.
                            Messenger.Default.Send<SalesInvoiceHeaderWrapperViewModel>(new SalesInvoiceHeaderWrapperViewModel(), "Refresh invoice list without changing search parameter");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Success, "Memo created successfully.");
                            Messenger.Default.Send("Refresh Memo Tab Token", "Refresh Memo Tab Token");
                        }
                        // A recipient without an email still gets the memo recorded, and the user
                        // is told that no mail went out.
                        if (_createSalesMemoViewModel != null && _createSalesMemoViewModel.SelectedRecipientDetails != null && string.IsNullOrEmpty(_createSalesMemoViewModel.SelectedRecipientDetails.UserEmail))
                        {
                            VMService.DialogService.Alert("The memo has been recorded but not sent by mail.");
                        }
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
                // ignore cancelations
            }
            finally
            {
                RemoveIsBusy();
            }
            // Closing happens after finally has released the busy count.
            if (saved)
            {
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Rejects the first invoice id only, using the memo message as the status comment.
        /// </summary>
        private async Task<bool> ChangeInvoiceStatus(CancellationToken token)
        {
            var failedInvoice = await VMService.DataService.AccountsServiceCoreAPI.ChangeSalesInvoiceAtrribute(new ChangeSalesInvoiceAtrributeRequest()
            {
                InvoiceIds = new List<string>() { _invoiceIds.FirstOrDefault() },
                UpdateToStatus = TemporaryInvoiceHeaderAttribute.InvoiceRejected,
                Comment = _createSalesMemoViewModel.Entity.Message
            }, token);
            // The service returns the invoices that failed. For example, one id sent and an empty
            // list returned gives true; a null list or one with entries gives false.
            return failedInvoice != null && failedInvoice.Count == 0;
        }

        protected override void Refresh(object parameter)
        {

            string replyToMemoId = null;

            // In the dictionary form, InvoiceId and IsRejectInvoice must be present, because
            // indexing a missing key throws; IsRejectInvoice must also parse as a bool.
            if (parameter is Dictionary<string, object>)
            {
                var newInvoiceObj = parameter as Dictionary<string, object>;
                _invoiceIds = new List<string>();
                _invoiceIds.Add(newInvoiceObj["InvoiceId"].ToString());
                

                _isMemoCreatedForInvoiceRejection = bool.Parse(newInvoiceObj["IsRejectInvoice"].ToString());
                if (_isMemoCreatedForInvoiceRejection)
                {
                    Title = "Reject Invoice - " + _invoiceIds.FirstOrDefault();
                }
                else
                {
                    Title = "Create Memo - " + _invoiceIds.FirstOrDefault();
                }
                IsUserLookupVisible = false;
                IsToRecipientVissible = true;
                // ReplyMemoId is optional, and a null value leaves replyToMemoId null.
                if (newInvoiceObj.ContainsKey("ReplyMemoId"))
                {
                    var memoId = newInvoiceObj["ReplyMemoId"];
                    if (memoId != null)
                    {
                        replyToMemoId = memoId.ToString();
                    }
                    else
                    {
                        replyToMemoId = null;
                    }
                }
            }
            else
            {
                Title = "Create Memo - Multi";
                // The caller's list is stored by reference, so the Clear in Cleanup empties that
                // same list.
                _invoiceIds = parameter as List<string>;
                IsUserLookupVisible = true;
                IsToRecipientVissible = false;
            }

            // The multi-invoice flag is true only for more than one id, so the dictionary path
            // always passes false.
            CreateSalesMemoViewModel = new CreateSalesMemoViewModel(NavigationContext, RaiseCommandChanges, _invoiceIds.Count() > 1, replyToMemoId, OnSelectedRecipient,_isMemoCreatedForInvoiceRejection);

            // The base refresh runs after the new form exists.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Called by the form when the recipient type changes; a null type does nothing.
        /// </summary>
        private async void OnSelectedRecipient(MemoRecipientType? selectedRecipient)
        {
            if (selectedRecipient != null)
            {
                // Every type except Other is resolved by a service lookup against the first
                // invoice id.
                if (selectedRecipient != MemoRecipientType.Other)
                {
                    IsUserLookupVisible = false;

                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    AddIsBusy();
                    try
                    {
                        var recipientDetails = await VMService.DataService.AccountsServiceCoreAPI.GetSalesInvoiceMemoRecipient(new GetSalesInvoiceMemoRecipientRequest()
                        {
                            InvoiceId = _invoiceIds.FirstOrDefault(),
                            MemoRecipientType = selectedRecipient.Value
                        },token);

                        // The details are stored only if the user still has this type selected
                        // when the reply arrives, so a late reply does not overwrite a newer
                        // choice.
                        if (CreateSalesMemoViewModel.SelectedRecipient == selectedRecipient)
                        {
                            CreateSalesMemoViewModel.SelectedRecipientDetails = recipientDetails;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // ignore cancelations
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // A reply for a type the user has since left changes nothing.
                    if (CreateSalesMemoViewModel.SelectedRecipient != selectedRecipient)
                    {
                        return;
                    }
                    // ToUserId follows the details: it is cleared when none were found and set
                    // from them otherwise.
                    if (CreateSalesMemoViewModel.SelectedRecipientDetails == null)
                    {
                        CreateSalesMemoViewModel.ToUserId = null;
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Recipient details not found.");
                    }
                    else
                    {
                        CreateSalesMemoViewModel.ToUserId = CreateSalesMemoViewModel.SelectedRecipientDetails.UserId;
                    }
                }
                else
                {
                    // For Other, the user picks a person from the lookup, so the details, ToUserId
                    // and the lookup selection are cleared.
                    IsUserLookupVisible = true;
                    CreateSalesMemoViewModel.SelectedRecipientDetails = null;
                    CreateSalesMemoViewModel.ToUserId = null;
                    CreateSalesMemoViewModel.UsersLookup.SelectedItem = null;
                }
                // The recipient affects whether Save can run, so the command is re-queried.
                RaiseCommandChanges();
            }
        }

        #endregion Commands

        #region Cleanup

        public override void RaiseCommandChanges()
        {
            SaveCommand.RaiseCanExecuteChanged();
        }

        public override void Cleanup()
        {
            // The form is cleaned up and dropped, then the ids are cleared, and the base class
            // cleans up last.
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

        #endregion Cleanup     
    }
}
