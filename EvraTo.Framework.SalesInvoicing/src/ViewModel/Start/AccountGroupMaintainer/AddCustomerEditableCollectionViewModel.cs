/*
 * Edits a grid of customer rows to be added to a group for one company and chart header. Create
 * and ExecuteDelete change the rows and mark the collection dirty. SaveCommand is enabled only
 * while the context is dirty and rows exist. Save rejects rows already mapped or entered twice,
 * then sends all rows in one request to the accounts service. On success it calls the parent's
 * refresh callback and then the close callback it was given.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.AccountGroupMaintainer
{
    public class AddCustomerEditableCollectionViewModel : BaseEditableCollection<CustGroupMappedResponseViewModel>
    {
        private Action _closeAfterSave;
        private Action _refreshParent;
        private string _coyId;
        private string _chhId;
        /// <summary>
        /// Holds the customer ids already mapped, taken from the constructor's list with null or
        /// empty ids skipped; it is empty when no list is passed.
        /// </summary>
        private List<string> _existingCustCmpIds;

        private RelayCommand _saveCommand;
        /// <summary>
        /// The command is built lazily on first access and gated by CanSave.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(ExecuteSave, CanSave));

        public AddCustomerEditableCollectionViewModel(INavigationContext context, string coyId, string chhId, Action closeAfterSave, Action refreshParent, List<CustGroupMappedResponse> existingCustomerList) : base(context)
        {
            _coyId = coyId;
            _chhId = chhId;
            _closeAfterSave = closeAfterSave;
            _refreshParent = refreshParent;

            var dummy = new CustGroupMappedResponseViewModel(NavigationContext, true);

            _existingCustCmpIds = new List<string>();
            if (existingCustomerList != null)
            {
                foreach (var customer in existingCustomerList)
                {
                    if (!string.IsNullOrEmpty(customer.CustCmpId))
                    {
                        _existingCustCmpIds.Add(customer.CustCmpId);
                    }
                }
            }
        }

        /// <summary>
        /// A null row fails validation; otherwise the row's own Validate decides.
        /// </summary>
        protected override bool ValidateItem(CustGroupMappedResponseViewModel item, System.Collections.Generic.IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }

        /// <summary>
        /// Returns a task that does no work, so nothing is loaded from a service into the grid
        /// here.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.Run(() =>
            {
            }, token);
        }

        public override object Create()
        {
            // Clears the selection and marks the collection dirty once, then returns the new row.
            SelectedItem = null;
            var newItem = new CustGroupMappedResponseViewModel(NavigationContext, true);

            if (!IsDirty)
            {
                AddIsDirty();
            }

            return newItem;
        }

        protected override void UpdateItem(CustGroupMappedResponseViewModel item)
        {
            if (item != null)
            {
                // Re-validates the row before the base update so its errors reflect the latest
                // edits.
                item.Validate();
            }

            base.UpdateItem(item);
        }

        protected override void RaiseCommandChanges()
        {
            // Save's enabled state depends on dirty state and row count, so it is re-raised along
            // with the other commands.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        protected override void Cancel(CustGroupMappedResponseViewModel item, IDictionary<string, object> oldValues)
        {
            // The row is cleaned up and its dirty flag cleared before the base cancel handles the
            // old values.
            item.Cleanup();
            item.RemoveIsDirty();

            base.Cancel(item, oldValues);
        }

        #region Delete
        protected override void ExecuteDelete()
        {
            // Does nothing when no row is selected; otherwise marks the collection dirty, then
            // removes all selected rows.
            if (SelectedItems != null && SelectedItems.Any())
            {
                if (!IsDirty)
                {
                    AddIsDirty();
                }

                RemoveRange(SelectedItems);
            }
        }

        protected override bool CanDelete()
        {
            return !IsBusy && SelectedItems != null && SelectedItems.Any();
        }

        public override string GetDeleteConfirmationMessage()
        {
            return "Are you sure you want to remove selected item?";
        }
        #endregion

        #region Save
        private bool CanSave()
        {
            // Requires a dirty context and at least one row; for example, deleting every row
            // disables save even while dirty.
            return NavigationContext != null && NavigationContext.IsDirty && Items != null && Items.Any();
        }

        private void ExecuteSave()
        {
            if (CanSave())
            {
                // Save starts without being awaited; its own alerts and finally block report the
                // outcome.
                var saveTask = Save();
            }
        }

        private async Task Save()
        {
            AddIsBusy();

            // A row whose CustCmpId is already mapped aborts the whole save, and busy is cleared
            // before returning.
            var isExist = Items.Any(x => _existingCustCmpIds.Contains(x.CustCmpId));

            if (isExist == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Customer already added.");
                RemoveIsBusy();
                return;
            }

            // Duplicates are judged on the CustCmpId and CustCmpCoyId pair. For example, three
            // rows where two share both values give a distinct count of 2, not 3, so the save
            // aborts.
            var distinctCount = Items.Select(x => new { x.CustCmpId, x.CustCmpCoyId }).Distinct().Count();

            if (distinctCount != Items.Count)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "The same customer has been added more than once. Please remove the duplicate entry.");
                RemoveIsBusy();
                return;
            }

            // Any previous token is released and a fresh one is created for this call.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            bool response = false;

            try
            {
                // Each row becomes a mapping stamped with this dialog's company and chart header
                // ids; the row's CustCmpCoyId goes into CustCoyId.
                var mappingsToSave = Items.Select(x => new CustCoyGroupMapping()
                {
                    CoyId = _coyId,
                    ChhId = _chhId,
                    CustCmpId = x.CustCmpId,
                    CustCoyId = x.CustCmpCoyId,
                    GcmId = x.GcmId
                }).ToList();

                // All rows go in one request, with IsDelete false to mark it as an add.
                var request = new SaveCustCoyGroupMappingRequest()
                {
                    CustomerList = mappingsToSave,
                    IsDelete = false
                };

                response = await VMService.DataService.AccountsServiceCoreAPI.SaveCustCoyGroupMappingDetails(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Busy is cleared whether the call succeeds, is cancelled or throws; exceptions
                // other than cancellation still pass out of Save.
                RemoveIsBusy();
            }

            // A cancelled call leaves response false, so the error alert is shown. On success the
            // parent refreshes first and then the close callback runs.
            if (response == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Customer updated successfully.");
                if (_refreshParent != null)
                {
                    _refreshParent();
                }

                if (_closeAfterSave != null)
                {
                    _closeAfterSave();
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Unable to add Customer.");
            }
        }
        #endregion

        public override void Cleanup()
        {
            // Drops the lazily built command, so a later access to SaveCommand would build a new
            // one.
            _saveCommand = null;

            base.Cleanup();
        }
    }
}
