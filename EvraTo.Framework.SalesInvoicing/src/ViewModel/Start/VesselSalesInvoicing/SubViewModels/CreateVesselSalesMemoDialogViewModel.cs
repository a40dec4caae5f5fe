/*
 * Drives a dialog that either writes a memo against one vessel sales invoice or rejects that
 * invoice with a memo. Refresh reads the invoice id and mode from a navigation dictionary, builds
 * the inner memo view model, and ties its property changes to the save command's enabled state.
 * Picking a recipient type calls back into OnSelectedRecipient, which fetches that recipient's
 * details or, for OtherUser, shows the user lookup instead. Save validates, builds the email
 * parameters, asks for confirmation when the recipient has no email, and hands off to SaveMemo. In
 * rejection mode SaveMemo changes the invoice status to MEMO first and creates the memo only if
 * that succeeded.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.SubViewModels
{
    using System;
    using GalaSoft.MvvmLight.Command;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows;
    using System.Linq;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.SalesInvoicing;
    using EvraTo.DataServices.Shared.Contracts.Purchasing;

    /// <summary>
    /// View model for the dialog that creates a memo for a vessel sales invoice or rejects the invoice.
    /// </summary>
    public class CreateVesselSalesMemoDialogViewModel : BaseNavigationViewModel
    {
        #region fields

        /// <summary>
        /// Set in Refresh from the "InvoiceId" entry; used in the title, the recipient lookup and
        /// the status change, and stamped onto the memo entity's InvId before saving.
        /// </summary>
        private string _invoiceId;
        /// <summary>
        /// Chooses between rejection and plain memo mode: it drives the title, whether the status
        /// change runs, the success messages and which refresh message is sent.
        /// </summary>
        private bool _isMemoCreatedForInvoiceRejection;
        /// <summary>
        /// Recreated on every Refresh with a non-null parameter; Cleanup cleans it up and sets it
        /// to null.
        /// </summary>
        private CreateVesselSalesMemoViewModel _createSalesMemoViewModel;
        /// <summary>
        /// Created lazily by SaveCommand and cleared in Cleanup, so the next access to SaveCommand
        /// builds a fresh command.
        /// </summary>
        private RelayCommand _saveCommand;
        /// <summary>
        /// True only while OtherUser is the chosen recipient type, so the user picks the recipient
        /// from the lookup.
        /// </summary>
        private bool _isUserLookupVisible;
        /// <summary>
        /// Set here only in design mode.
        /// </summary>
        private bool _isToRecipientVissible;

        #endregion fields

        #region properties

        public CreateVesselSalesMemoViewModel CreateSalesMemoViewModel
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
            get
            {
                return _isToRecipientVissible;
            }
            set
            {
                Set(() => IsToRecipientVissible, ref _isToRecipientVissible, value);
            }
        }

        /// <summary>
        /// RaiseCommandChanges checks the backing field rather than this property, so raising
        /// changes never creates the command as a side effect.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion properties

        #region constructor

        /// <summary>
        /// At run time the inner view model stays null until Refresh, so CanSave returns false
        /// until then; design mode gets a blank one so the designer has something to bind to.
        /// </summary>
        public CreateVesselSalesMemoDialogViewModel() : base("", "", null)
        {
            if (IsInDesignMode)
            {
                CreateSalesMemoViewModel = new CreateVesselSalesMemoViewModel();
                IsToRecipientVissible = true;
            }
        }

        #endregion constructor

        /// <summary>
        /// The parameter must be a Dictionary&lt;string, object&gt; holding "InvoiceId" and
        /// "IsRejectInvoice"; "ReplyMemoId" and "SearchedStatus" are optional and stay null when
        /// absent. A null parameter leaves the dialog unchanged.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                string replyMemoId = null;
                string searchedStatus = null;
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                _invoiceId = param["InvoiceId"].ToString();
                // Convert.ToBoolean accepts either a bool or a string such as "True"; a null value
                // gives false, which means plain memo mode.
                _isMemoCreatedForInvoiceRejection = Convert.ToBoolean(param["IsRejectInvoice"]);

                if (param.ContainsKey("ReplyMemoId"))
                {
                    replyMemoId = Convert.ToString(param["ReplyMemoId"]);
                }

                if (param.ContainsKey("SearchedStatus"))
                {
                    searchedStatus = Convert.ToString(param["SearchedStatus"]);
                }

                // The inner view model receives OnSelectedRecipient as a callback, so each
                // recipient type the user chooses is reported back here.
                CreateSalesMemoViewModel = new CreateVesselSalesMemoViewModel(
                    NavigationContext,
                    OnSelectedRecipient,
                    _isMemoCreatedForInvoiceRejection,
                    replyMemoId,
                    searchedStatus);

                // Any property change on the inner view model re-evaluates CanSave through
                // RaiseCommandChanges.
                CreateSalesMemoViewModel.PropertyChanged += OnPropertyChanged;

                // For example, rejecting invoice "INV1" gives the title "Reject Invoice - INV1",
                // while a plain memo gives "Create Memo - INV1".
                if (_isMemoCreatedForInvoiceRejection)
                {
                    Title = $"Reject Invoice - {_invoiceId}";
                }
                else
                {
                    Title = $"Create Memo - {_invoiceId}";
                }
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        #region override

        /// <summary>
        /// Re-queries the save command's CanExecute only when the command exists, then lets the
        /// base class raise its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion override

        /// <summary>
        /// A null selection is ignored entirely, and in that case the save command is not
        /// re-evaluated either.
        /// </summary>
        private async void OnSelectedRecipient(MemoRecipientType? selectedRecipient)
        {
            if (selectedRecipient.HasValue)
            {
                if (selectedRecipient != MemoRecipientType.OtherUser)
                {
                    IsUserLookupVisible = false;
                    // Releasing the earlier token does not cancel its lookup; a slower earlier
                    // reply is dropped below once another type has been chosen.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();

                    AddIsBusy();

                    try
                    {
                        // Fetches the recipient tied to this invoice for the chosen type.
                        var recipientDetails = await VMService.DataService.AccountsServiceCoreAPI.GetVesselSalesInvoiceMemoRecipient(
                            new GetVesselSalesInvoiceMemoRecipientRequest()
                            {
                                InvoiceId = _invoiceId,
                                MemoRecipientType = selectedRecipient.Value
                            }, token);

                        // Details are stored only if the user has not switched to another type
                        // while the call was awaited.
                        if (CreateSalesMemoViewModel.SelectedRecipient == selectedRecipient)
                        {
                            CreateSalesMemoViewModel.SelectedRecipientDetails = recipientDetails;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // Do nothing
                    }

                    RemoveIsBusy();

                    // A reply for a type the user has since left changes nothing.
                    if (CreateSalesMemoViewModel.SelectedRecipient != selectedRecipient)
                    {
                        return;
                    }

                    // When the details are null, whether none came back or an earlier value was
                    // cleared, the target user id is cleared and an error is shown. Otherwise
                    // VhmToUserId takes the fetched recipient's user id.
                    if (CreateSalesMemoViewModel.SelectedRecipientDetails == null)
                    {
                        CreateSalesMemoViewModel.VhmToUserId = null;
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Recipient details not found.");
                    }
                    else
                    {
                        CreateSalesMemoViewModel.VhmToUserId = CreateSalesMemoViewModel.SelectedRecipientDetails.UserId;
                    }
                }
                else
                {
                    // For OtherUser, any fetched details, the target user id and the lookup
                    // selection are all cleared, so no earlier recipient carries over.
                    IsUserLookupVisible = true;
                    CreateSalesMemoViewModel.SelectedRecipientDetails = null;
                    CreateSalesMemoViewModel.VhmToUserId = null;
                    CreateSalesMemoViewModel.UsersLookup.SelectedItem = null;
                }

                RaiseCommandChanges();
            }
        }

        #region save command handling

        /// <summary>
        /// Saving requires an inner view model and a navigation context marked dirty; the dirty
        /// flag is kept by NavigationContext, not by this class.
        /// </summary>
        protected bool CanSave()
        {
            return CreateSalesMemoViewModel != null && NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Validation runs on the inner view model first; a recipient is still required even when
        /// validation passes.
        /// </summary>
        protected void Save()
        {
            if (_createSalesMemoViewModel.Validate())
            {
                if (CreateSalesMemoViewModel.SelectedRecipientDetails == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Recipient details not found.");
                }
                else
                {
                    MemoEmailParameters emailParams = null;

                    // The null checks only matter if the constructor leaves the lists null.
                    // Recipients always ends up holding exactly one entry, the selected
                    // recipient's email, even when it is blank. The CC list is replaced by a copy
                    // of ToCCRecipients whenever that has any entries.
                    emailParams = new MemoEmailParameters();

                    if (emailParams.Recipients == null)
                    {
                        emailParams.Recipients = new List<string>();
                    }

                    if (emailParams.CcRecipients == null)
                    {
                        emailParams.CcRecipients = new List<string>();
                    }

                    if (CreateSalesMemoViewModel.ToCCRecipients.Any())
                    {
                        emailParams.CcRecipients = CreateSalesMemoViewModel.ToCCRecipients.ToList();
                    }

                    emailParams.Recipients.Add(CreateSalesMemoViewModel.SelectedRecipientDetails.UserEmail);

                    // Check for recipients without email address.
                    if (!string.IsNullOrWhiteSpace(CreateSalesMemoViewModel.SelectedRecipientDetails.UserEmail))
                    {
                        SaveMemo(emailParams);
                    }
                    else
                    {
                        // Closed receives a nullable bool and saves only on true; "No" or
                        // dismissing the dialog leaves it open with nothing saved.
                        DialogParameters param = new DialogParameters()
                        {
                            Content = "Selected recipient does not contain email address.\nAre you sure you want to continue?",
                            CancelButtonContent = "No",
                            OkButtonContent = "Yes",
                            Closed = (value) =>
                            {
                                if (value == true)
                                {
                                    SaveMemo(emailParams);
                                }
                            }
                        };

                        VMService.DialogService.Confirm(param);
                    }
                }
            }
        }

        /// <summary>
        /// Trims the message and title before saving, so the status change comment in rejection
        /// mode also uses the trimmed message.
        /// </summary>
        private async void SaveMemo(MemoEmailParameters emailParams)
        {
            AddIsBusy();

            bool saved = false;

            try
            {
                _createSalesMemoViewModel.Entity.VhmMessage = _createSalesMemoViewModel.Entity.VhmMessage.Trim();
                _createSalesMemoViewModel.Entity.VhmTitle = _createSalesMemoViewModel.Entity.VhmTitle.Trim();
                _createSalesMemoViewModel.Entity.InvId = _invoiceId;

                // Carries the email parameters, the rejection flag and the replied-to memo id
                // alongside the memo entity.
                VesselSalesInvoiceMemoDetail request = new VesselSalesInvoiceMemoDetail()
                {
                    EmailParameters = emailParams,
                    IsMemoCreatedForInvoiceRejection = _isMemoCreatedForInvoiceRejection,
                    RepliedToMemoId = _createSalesMemoViewModel.RepliedToMemoId
                };

                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // In plain mode this starts true and the memo call runs straight away; in
                // rejection mode it stays false until ChangeInvoiceStatus succeeds, so the status
                // always changes before the memo is created.
                bool statusChangeResult = !_isMemoCreatedForInvoiceRejection;

                if (_isMemoCreatedForInvoiceRejection)
                {
                    statusChangeResult = await ChangeInvoiceStatus(token);
                }

                // The else branch is reached only in rejection mode, when the status change failed
                // or the inner view model was cleared while it ran.
                if (statusChangeResult && _createSalesMemoViewModel != null && request != null)
                {
                    bool result = await VMService.DataService.AccountsServiceCoreAPI.CreateVesselSalesInvoiceMemo(new CreateVesselSalesInvoiceMemoRequest()
                    {
                        InvoiceMemoToSave = _createSalesMemoViewModel.Entity,
                        Request = request
                    }, token);

                    if (result)
                    {
                        saved = true;

                        if (_isMemoCreatedForInvoiceRejection)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Invoice rejected successfully.");
                            // Rejection refreshes the invoice list through a string-token message,
                            // while a plain memo sends the memo-tab token as both message and
                            // token; the listeners live elsewhere.
                            Messenger.Default.Send(new VesselSalesInvoiceHeaderWrapperViewModel(), "Refresh vessel sales invoice list without changing search parameter");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Memo created successfully.");
                            Messenger.Default.Send("Refresh Memo Tab Token", "Refresh Memo Tab Token");
                        }

                        // This repeats the case confirmed earlier in Save: an empty or missing
                        // email means the memo was stored but not mailed.
                        if (_createSalesMemoViewModel != null && _createSalesMemoViewModel.SelectedRecipientDetails != null
                            && string.IsNullOrEmpty(_createSalesMemoViewModel.SelectedRecipientDetails.UserEmail))
                        { VMService.DialogService.Alert("The memo has been recorded but not sent by mail."); }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Memo creation failed.");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"Invoice reject failed.");
                }
            }
            catch (OperationCanceledException)
            {
                // Do Nothing
            }

            // Busy state is cleared on every path that does not throw. The dialog closes only when
            // the memo was saved; on failure, cancellation or a failed rejection it stays open so
            // the user can retry.
            RemoveIsBusy();
            if (saved)
            {
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Asks the server to set the one invoice to MEMO status, using the memo text as the
        /// comment. The result maps failed invoice ids to messages, and only a non-null, empty map
        /// counts as success; for example, {"INV1": [...]} or null both return false.
        /// </summary>
        private async Task<bool> ChangeInvoiceStatus(CancellationToken token)
        {
            var request = new ChangeAttributesForSalesRequest()
            {
                InvoiceIds = new List<string>() { _invoiceId },
                UpdateToStatus = TemporaryInvoiceHeaderAttribute.MEMO,
                Comment = _createSalesMemoViewModel.Entity.VhmMessage
            };

            Dictionary<string, List<string>> failedInvoice = await VMService.DataService.AccountsServiceCoreAPI.ChangeVesselSalesInvoiceAttribute(request, token);

            return (failedInvoice != null && failedInvoice.Count == 0);
        }

        #endregion save command handling

        /// <summary>
        /// Cleans up and drops the inner view model and the command before the base cleanup runs,
        /// so a later Refresh starts from fresh instances.
        /// </summary>
        public override void Cleanup()
        {
            if (_createSalesMemoViewModel != null)
            {
                _createSalesMemoViewModel.Cleanup();
                _createSalesMemoViewModel = null;
            }

            _saveCommand = null;
            base.Cleanup();
        }
    }
}
