/*
 * A dialog view model that loads one invoice by company id and voucher number, shows its detail
 * rows in a shared details control, and saves the whole edited invoice back. Refresh reads the
 * navigation parameters, builds the details control and starts GetInvoice. GetInvoice wraps the
 * fetched entity in an EditInvoiceHeaderViewModel and hands that view model's detail rows to the
 * control. Save refuses while a detail row is still in edit mode, then SaveConfirmation posts the
 * entity and either broadcasts a change message and closes, or shows the validation errors. Both
 * async paths swap in a fresh cancellation token first and pair AddIsBusy with RemoveIsBusy in a
 * finally block.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Invoicing.ViewModel.Data;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    public class AllocateAccountDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Stays null until GetInvoice receives a non-null invoice; Cleanup cleans it up and clears
        /// it again.
        /// </summary>
        private EditInvoiceHeaderViewModel _invoice = null;
        private InvoiceApprovalStatus _groupApprovalStatus;
        /// <summary>
        /// Taken from the VesselEntity parameter; comparing it with Vessel sets a flag for the
        /// details control and for the approval message sent after a save, and it is also passed to
        /// the header view model.
        /// </summary>
        private AccountingCompanyType _coyType;
        private AwaitingApprovalInvoiceTypeEnum _invoiceSourceType;

        /// <summary>
        /// The title placeholders are filled with empty strings here; Refresh replaces Title with
        /// the real invoice number and company id.
        /// </summary>
        public AllocateAccountDialogViewModel()
            : base(string.Format("Allocate Account Code - {0} ({1})", string.Empty, string.Empty),
                   string.Format("Allocate Account Code - {0} ({1})", string.Empty, string.Empty),
                   null)
        {
        }

        public InvoiceDetailsControlViewModel InvoiceDetailsControlViewModel { get; set; }

        private RelayCommand _saveCommand = null;
        /// <summary>
        /// Created on first access; its CanSave state is re-queried only when RaiseCommandChanges
        /// runs.
        /// </summary>
        public RelayCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); } }

        /// <summary>
        /// Save the invoice
        /// </summary>
        private void Save()
        {
            // Saving while a row is uncommitted is refused with a warning, so that the row's
            // pending values are not left out of the posted entity.
            if (_invoice.InvoiceDetails.IsInEditMode)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Commit invoice detail row before save.");
                return;
            }
            SaveConfirmation(true);
        }

        /// <summary>
        /// Decides whether the Save command can be executed.
        /// </summary>
        /// <returns>Returns true if the command can be executed; otherwise, false.</returns>
        private bool CanSave()
        {
            // Without a navigation context the command stays disabled; with one, it is enabled
            // only while the context is marked dirty.
            if (NavigationContext != null)
                return NavigationContext.IsDirty;
            return false;
        }

        /// <summary>
        /// Saves the invoice when the reply is yes.
        /// </summary>
        /// <param name="reply">The confirmation reply.</param>
        private async void SaveConfirmation(bool? reply)
        {
            if (reply == true)
            {
                var invoiceEntity = _invoice.Entity;

                // Any earlier token is released before a new one is created and passed to this
                // request.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();

                AddIsBusy();

                PostingResult saveResult = null;

                try
                {

                    // Only the entity is sent, with IsNewDocumentAttached set to false.
                    saveResult = await VMService.DataService.AccountsServiceCoreAPI.SaveInvoice(
                        new SaveInvoiceReq()
                        {
                            EditedInvoice = invoiceEntity,
                            IsNewDocumentAttached = false,
                        }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Success needs a non-null result whose error list is non-null and empty. A
                // canceled save leaves saveResult null, so neither branch shows anything.
                if (saveResult != null && saveResult.ValidationErrors != null && saveResult.ValidationErrors.Any() == false)
                {
                    var messenger = Messenger.Default;

                    // The message identifies the invoice by the voucher number returned from the
                    // save and by the header's company id.
                    var messageData = new NonPOInvoiceForApprovalViewModel(
                        new InvoiceForApproval()
                        {
                            InvoiceVoucherNumber = saveResult.VoucherNumber,
                            AccountingCompanyId = _invoice.CoyId
                        },
                        NavigationContext.ParentNavigationContext,
                        null,
                        null,
                        _coyType == AccountingCompanyType.Vessel,
                        null);

                    // The message carries the navigation context ID, or an empty string when there
                    // is no context.
                    messenger.Send(new EntityChangedMessage<NonPOInvoiceForApprovalViewModel>(messageData, ChangeTypes.PropertyChanged,
                        NavigationContext != null ? NavigationContext.ID : string.Empty));

                    CloseAfterSave();

                    VMService.DialogService.Alert(@"Account code changed successfully.");
                }
                else
                {
                    if (saveResult != null && saveResult.ValidationErrors != null)
                    {
                        // The errors are joined with single spaces, so errors "A" and "B" are
                        // shown as "A B".
                        var errorsToDisplay = string.Join(" ", saveResult.ValidationErrors);

                        VMService.DialogService.AlertOnUI(MessageType.Warning, errorsToDisplay);
                    }
                }
            }
        }

        /// <summary>
        /// This method is run every time the view is brought into focus.
        /// </summary>
        /// <param name="parameter">Data passed to the view.</param>
        protected override void Refresh(object parameter)
        {
            // A parameter that is not a dictionary is ignored and nothing is loaded. Every key
            // read below must be present, or the indexer throws. The approval status arrives as a
            // string and is parsed by name, while VesselEntity and InvoiceSourceType are unboxed
            // directly and must hold values of those enum types.
            if (parameter is Dictionary<string, object> dict)
            {
                var coyId = (string)dict["CoyId"];
                var voucherNumber = (string)dict["VoucherNumber"];
                var invoiceNumber = (string)dict["InvoiceNumber"];
                _groupApprovalStatus = (InvoiceApprovalStatus)Enum.Parse(typeof(InvoiceApprovalStatus), (string)dict["InvoiceApprovalStatus"]);
                _coyType = (AccountingCompanyType)dict["VesselEntity"];
                _invoiceSourceType = (AwaitingApprovalInvoiceTypeEnum)dict["InvoiceSourceType"];

                // The control is created before the fetch so that GetInvoice can assign its
                // InvoiceDetails.
                this.InvoiceDetailsControlViewModel = new InvoiceDetailsControlViewModel(true, _coyType == AccountingCompanyType.Vessel, true, false);

                Title = string.Format("Allocate Account Code - {0} ({1})", invoiceNumber, coyId);

                GetInvoice(coyId, voucherNumber, _coyType);
            }
        }

        /// <summary>
        /// Gets the invoice to be edited.
        /// </summary>
        /// <param name="accountingCompanyId">Accounting company id.</param>
        /// <param name="voucherNumber">Voucher number.</param>
        /// <param name="coyType">AccountingCompanyType enum</param>
        private async void GetInvoice(string accountingCompanyId, string voucherNumber, AccountingCompanyType coyType)
        {
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            try
            {
                InvoiceHeaderEntityDetail invoice = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceByCoyAndVoucher(accountingCompanyId, voucherNumber, token);

                if (invoice != null)
                {
                    // The flag is true when the invoice's AstId equals the key value of the
                    // ManagementTeam source type.
                    var isManagementTeamAtt = invoice.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.ManagementTeam);

                    // RaiseCommandChanges is passed in as a callback, so changes in the header
                    // view model can refresh SaveCommand's enabled state.
                    _invoice = new EditInvoiceHeaderViewModel(invoice, NavigationContext, true, RaiseCommandChanges, coyType, false, null, _invoiceSourceType, isManagementTeamAtt);

                    this.InvoiceDetailsControlViewModel.InvoiceDetails = _invoice.InvoiceDetails;

                    // Refresh replaced the property without a change notification, so it is raised
                    // here once the rows are in place.
                    RaisePropertyChanged(() => this.InvoiceDetailsControlViewModel);
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Failures other than cancellation are shown as an error alert, and _invoice keeps
                // its previous value.
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Event handler for when the collection of invoice details changed.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Data passed to the event.</param>
        private void InvoiceDetails_CollectionRangeChanged(object sender, NotifyCollectionRangeChangedEventArgs<EditInvoiceDetailViewModel> e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raise the CanExecuteChanged Event of the commands in the view model.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Before SaveCommand is first read, and after Cleanup, there is no command to notify.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Clean up resources.
        /// </summary>
        public override void Cleanup()
        {
            // The header view model and the details control are cleaned up before base.Cleanup
            // runs.
            if (_invoice != null)
            {
                _invoice.Cleanup();
                _invoice = null;
            }
            if (this.InvoiceDetailsControlViewModel != null)
            {
                this.InvoiceDetailsControlViewModel.Cleanup();
                this.InvoiceDetailsControlViewModel = null;
            }
            // Clearing the field means a later read of SaveCommand builds a new command.
            _saveCommand = null;
            base.Cleanup();
        }

    }
}
