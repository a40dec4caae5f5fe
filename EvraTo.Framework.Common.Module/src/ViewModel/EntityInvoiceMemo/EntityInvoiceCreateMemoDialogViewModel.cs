/*
 * Runs the dialog that records a memo against an invoice and, when the recipient has an address,
 * mails it. RefreshAsync takes the invoice header passed in by navigation and builds a child
 * EntityInvoiceCreateMemoViewModel, which holds the form state. The dialog reads that child to
 * decide whether saving is allowed and to build the save request. Save validates the child,
 * assembles the recipient lists, and calls the accounts service with a fresh cancellation token.
 * It then reports the result and, unless the save failed, broadcasts a refresh message and closes.
 * While the call runs, the busy flag keeps CanClose false, and Cleanup releases the child and the
 * command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceMemo;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceMemo
{
    public class EntityInvoiceCreateMemoDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set only in RefreshAsync; it stays null when the navigation parameter is not an
        /// EntityInvoiceHeader, and that null is still handed to the child view model.
        /// </summary>
        EntityInvoiceHeader _invoiceDetail;

        #region Properties

        EntityInvoiceCreateMemoViewModel _createMemoView;
        /// <summary>
        /// Replaced on every RefreshAsync; Set raises the property change so the view rebinds to
        /// the new child.
        /// </summary>
        public EntityInvoiceCreateMemoViewModel CreateMemoView
        {
            get
            {
                return _createMemoView;
            }
            set
            {
                Set(() => CreateMemoView, ref _createMemoView, value);
            }
        }

        bool _isSalesInvoiceMemo;
        /// <summary>
        /// Copied from the child once, at refresh; later changes on the child are not mirrored
        /// here.
        /// </summary>
        public bool IsSalesInvoiceMemo
        {
            get
            {
                return _isSalesInvoiceMemo;
            }
            set
            {
                Set(() => IsSalesInvoiceMemo, ref _isSalesInvoiceMemo, value);
            }
        }
        #endregion

        #region Command

        RelayCommand _saveCommand;
        /// <summary>
        /// Created lazily on first read, so _saveCommand can be null until the view binds to it.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                    _saveCommand = new RelayCommand(Save, CanSave);

                return _saveCommand;
            }
        }
        #endregion


        public EntityInvoiceCreateMemoDialogViewModel()
            : base("Create Memo", "Create Memo", new ResourceIcon("InvoiceGeometry"))
        {

            // Sample data is filled in only for the designer; at runtime RefreshAsync builds
            // CreateMemoView.
            if (IsInDesignMode)
            {
                CreateMemoView = new EntityInvoiceCreateMemoViewModel();
                CreateMemoView.RecipientList = new List<EvraTo.DataServices.Shared.Enumerations.Accounts.MemoRecipientType>();
                CreateMemoView.RecipientList.Add(EvraTo.DataServices.Shared.Enumerations.Accounts.MemoRecipientType.Supplier);
                CreateMemoView.SelectedRecipient = CreateMemoView.RecipientList.FirstOrDefault();

                CreateMemoView.MemoTypeList = new SpecialisedObservableCollection<MemoNoteTypeResponse>();
                CreateMemoView.MemoTypeList.Add(new MemoNoteTypeResponse() { MntId = "GLAS00000001", MntName = "For Information Only" });

                CreateMemoView.SelectedMemoNoteType = CreateMemoView.MemoTypeList.FirstOrDefault();

                CreateMemoView.Title = "Testing Memo";
                CreateMemoView.Message = "This memo is only for the testing purpose.";
                CreateMemoView.CcEmail = "team@company.example";
            }

        }

        /// <summary>
        /// Builds the memo for the invoice it is opened with (CommonNavigation.EntityInvoiceCreateMemoDialog);
        /// a reply carries the memo it answers in the invoice's Reference.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            await base.RefreshAsync(parameter);
            // The as cast yields null for any other parameter type, and the ?. on Reference then
            // passes null on instead of throwing.
            _invoiceDetail = parameter as EntityInvoiceHeader;
            // RaiseCommandChanges is handed to the child as a callback, giving it a way to make
            // SaveCommand re-evaluate CanSave.
            CreateMemoView = new EntityInvoiceCreateMemoViewModel(NavigationContext, RaiseCommandChanges, _invoiceDetail, _invoiceDetail?.Reference);
            IsSalesInvoiceMemo = CreateMemoView.IsSalesInvoiceMemo;
        }

        public override void RaiseCommandChanges()
        {
            // The command may not exist yet, or may have been cleared by Cleanup.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Blocks closing while AddIsBusy is in effect during a save.
            return !IsBusy;
        }

        private bool CanSave()
        {
            // Saving is allowed when either the dialog or the child form has unsaved changes.
            return IsDirty || (_createMemoView != null && _createMemoView.IsDirty);
        }

        private async void Save()
        {

            if (_createMemoView != null)
            {
                // The flag is reset to true before Validate runs, so the flag and valid come from
                // this check.
                _createMemoView.IsValid = true;
                var valid = _createMemoView.Validate();

                if (valid)
                {

                    var emailParams = new MemoEmailParameters();
                    // These guards leave both lists non-null whatever the MemoEmailParameters
                    // constructor sets.
                    if (emailParams.Recipients == null)
                    {
                        emailParams.Recipients = new List<string>();
                    }
                    if (emailParams.CcRecipients == null)
                    {
                        emailParams.CcRecipients = new List<string>();
                    }

                    // A non-empty CC selection replaces the list with a copy; otherwise the empty
                    // list from above is kept.
                    if (_createMemoView.ToCCRecipients.Any())
                    {
                        emailParams.CcRecipients = _createMemoView.ToCCRecipients.ToList();
                    }

                    // The address is added as-is; if it is empty the save still goes ahead, and
                    // the check after a successful result warns that no mail went out.
                    emailParams.Recipients.Add(_createMemoView.SelectedRecipientDetails.UserEmail);

                    // Message and title are trimmed on the entity itself before it is sent.
                    _createMemoView.Entity.Message = _createMemoView.Entity.Message.Trim();
                    _createMemoView.Entity.Title = _createMemoView.Entity.Title.Trim();

                    // Only this flag decides whether the dialog closes. A cancelled call leaves it
                    // false, so cancellation refreshes and closes just like success.
                    var failed = false;
                    AddIsBusy();
                    try
                    {
                        var request = new SaveInvoiceMemoRequest()
                        {
                            EmailParameters = emailParams,
                            InvoiceMemoToSave = _createMemoView.Entity,
                            RepliedToMemoId = _createMemoView.RepliedToMemoId,
                            IsForEntitySales = _createMemoView.IsSalesInvoiceMemo
                        };

                        // Any earlier token is released first, so each save gets its own token.
                        ReleaseCurrentCancelationToken();
                        var token = CreateCurrentCancelationToken();

                        var result = false;
                        result = await VMService.DataService.AccountsServiceCoreAPI.SaveInvoiceMemo(request, token);

                        if (result)
                        {
                            if (string.IsNullOrEmpty(_createMemoView.SelectedRecipientDetails.UserEmail))
                            {
                                // For example, a sales invoice memo with no recipient address
                                // produces "recorded but not sent by mail to customer."
                                string suffix = _createMemoView.IsSalesInvoiceMemo ? "to customer" : "to supplier";

                                VMService.DialogService.Alert($"The memo has been recorded but not sent by mail {suffix}.");
                            }
                            // The success notice is shown even after the no-mail alert.
                            VMService.DialogService.AlertOnUI(MessageType.Information, "Memo created successfully.");
                        }
                        else
                        {
                            failed = true;
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Memo creation failed.");
                        }
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    catch (Exception)
                    {
                        failed = true;
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Memo creation failed.");
                    }
                    finally
                    {
                        // This is reached on success, failure, cancellation and any other
                        // exception alike.
                        RemoveIsBusy();
                    }

                    // Reached after success or cancellation, but not after an error result or an
                    // exception.
                    if (!failed)
                    {
                        // The second argument is a messenger token, so only recipients registered
                        // with that token receive the string.
                        Messenger.Default.Send("RefreshEntityMemo", "RefreshEntityMemo");
                        CloseAfterSave();
                    }

                }
            }

        }
        public override void Cleanup()
        {
            // Clearing the field lets the SaveCommand getter build a fresh command if the view
            // model is read again.
            _saveCommand = null;
            _invoiceDetail = null;
            if (_createMemoView != null)
            {
                // The child is cleaned up before the base, so both levels release their resources.
                _createMemoView.Cleanup();
                _createMemoView = null;
            }
            base.Cleanup();
        }
    }
}
