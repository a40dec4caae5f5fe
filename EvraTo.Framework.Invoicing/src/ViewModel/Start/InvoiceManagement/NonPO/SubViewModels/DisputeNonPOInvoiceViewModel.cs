/*
 * Collects a reason for disputing a non-PO invoice, or for resolving its dispute, and sends it to
 * the accounts service. RefreshAsync loads the invoice, mode, vessel name, title and refresh
 * callback from the navigation parameter and registers the mandatory-comments rule. Editing
 * Comments marks the view dirty and re-evaluates SaveCommand. Save checks CanSave and the
 * validation rules, then sends the request under a fresh cancellation token while the view is
 * busy, and reports the outcome. On success it runs the callback and closes, and while busy
 * neither saving nor closing is allowed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.SubViewModels
{
    /// <summary>
    /// Disputes a vessel non-PO invoice, or resolves its dispute, with the user's comments as the
    /// reason; the list that opened it is refreshed after a successful save.
    /// </summary>
    public class DisputeNonPOInvoiceViewModel : BaseNavigationViewModel
    {
        #region Variables
        private InvoiceForApproval _invoiceToDispute;
        private string _vesselName;
        private bool _isDisputeResolved;
        private string _comments;
        /// <summary>
        /// Supplied by the opener to reload its list, and invoked only after a successful save.
        /// </summary>
        private Action _refreshItems;
        private RelayCommand _saveCommand;
        #endregion

        #region Public Properties
        public bool IsDisputeResolved
        {
            get { return _isDisputeResolved; }
            set { Set(() => IsDisputeResolved, ref _isDisputeResolved, value); }
        }

        public string Comments
        {
            get { return _comments; }
            set
            {
                // Set returns false when the value is unchanged, so dirty marking and the command
                // refresh happen only on a real change.
                if (Set(() => Comments, ref _comments, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            // Created lazily, so RaiseCommandChanges only notifies once the command exists, and
            // after Cleanup drops it a later read builds a new one.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Takes the invoice, whether its dispute is being resolved, the vessel name, the title and the
        /// refresh callback, in the order the dispute navigation passes them (an array), or from a
        /// dictionary with the keys SelectedInvoiceDetail, IsDisputeResolved, VesselName, InvoiceTitle
        /// and Action.
        /// </summary>
        public override Task RefreshAsync(object parameter)
        {
            var values = parameter as object[];
            var input = parameter as Dictionary<string, object>;
            if (values != null)
            {
                _invoiceToDispute = values.Length > 0 ? values[0] as InvoiceForApproval : null;
                // Only a boxed true at index 1 resolves the dispute, and a missing or non-bool
                // entry means a new dispute.
                IsDisputeResolved = values.Length > 1 && values[1] is bool && (bool)values[1];
                _vesselName = values.Length > 2 ? values[2] as string : null;
                // A missing or non-string entry keeps the current title.
                Title = values.Length > 3 && values[3] is string ? (string)values[3] : Title;
                // The callback is read from index 5, and index 4 is not read.
                _refreshItems = values.Length > 5 ? values[5] as Action : null;
            }
            else if (input != null)
            {
                _invoiceToDispute = input.ContainsKey("SelectedInvoiceDetail") ? input["SelectedInvoiceDetail"] as InvoiceForApproval : null;
                // Unlike the array branch, this value is cast directly, so it must be a bool
                // whenever the key is present or the cast throws.
                IsDisputeResolved = input.ContainsKey("IsDisputeResolved") && (bool)input["IsDisputeResolved"];
                _vesselName = input.ContainsKey("VesselName") ? input["VesselName"] as string : null;
                // A present but non-string value sets the title to null.
                Title = input.ContainsKey("InvoiceTitle") ? input["InvoiceTitle"] as string : Title;
                _refreshItems = input.ContainsKey("Action") ? input["Action"] as Action : null;
            }

            // RefreshAsync can run more than once, so the rule is registered only the first time.
            if (!ValidationRules.ContainsKey(nameof(Comments)))
            {
                ValidationRules.Add(nameof(Comments), () => string.IsNullOrWhiteSpace(Comments) ? "Comments are mandatory." : null);
            }

            return base.RefreshAsync(parameter);
        }

        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The dialog cannot be closed while the dispute is being saved.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }
        #endregion

        #region Methods
        private bool CanSave()
        {
            return !IsBusy && _invoiceToDispute != null && !string.IsNullOrWhiteSpace(Comments);
        }

        private async void Save()
        {
            // CanSave already requires non-blank comments, and Validate also runs the registered
            // rules before any request is sent.
            if (!CanSave() || !Validate())
            {
                return;
            }

            var request = new DisputeInvoiceRequest
            {
                InvoiceHeaderId = _invoiceToDispute.InvoiceHeaderId,
                VesselName = _vesselName,
                Reason = Comments,
                IsDisputeResolved = IsDisputeResolved
            };

            // Any earlier token is released before a new one is made, so this call runs under its
            // own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // A cancelled call leaves result false, so the failure alert is shown.
            bool result = false;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.DisputeOrResolveDisputeInv(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Busy is cleared in finally, so even after a cancellation CanClose returns true
                // and CanSave can pass again.
                RemoveIsBusy();
            }

            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.INFORMATION, IsDisputeResolved ? EvraTo.Framework.Invoicing.Messages.InvoiceDisputeResolvedSuccessfullyMessage : EvraTo.Framework.Invoicing.Messages.InvoiceDisputedSuccessfullyMessage);
                // The opener's list is refreshed before this dialog closes.
                _refreshItems?.Invoke();
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.ERROR, IsDisputeResolved ? EvraTo.Framework.Invoicing.Messages.InvoiceAuthoriseDisputeFailureMessage : EvraTo.Framework.Invoicing.Messages.InvoiceDisputeFailureMessage);
            }
        }

        public override void Cleanup()
        {
            _invoiceToDispute = null;
            _refreshItems = null;
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
