/*
 * Lists the account payable groups, which are shown to the user as payment groups, loading them
 * all in one service call and wrapping each in an AccountPayableGroupViewModel for the scrolling
 * base collection. Add and edit open the shared add/edit view with a parameter dictionary and pass
 * RefreshListOnSave as the callback, so a save that returns a group reloads the list. Delete asks
 * for confirmation, calls the delete service, and on success reloads the list and reports a null
 * selection. Selection changes go to OnSelectedItemChangeRequested and re-evaluate the edit and
 * delete commands, which both depend on CanEdit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.InvoiceMaintainer
{
    /// <summary>
    /// Represents a view model for a collection of payment account group
    /// </summary>
    public class AccountPayableGroupCollectionViewModel : BaseScrollCollection<AccountPayableGroupViewModel>
    {
        /// <summary>
        /// Action of type AccountPayableGroupViewModel representing the selected item change requested.
        /// </summary>
        public Action<AccountPayableGroupViewModel> OnSelectedItemChangeRequested;

        #region Command
        /// <summary>
        /// Commands are created lazily on first access; Cleanup clears the backing fields, so a
        /// later access builds new ones.
        /// </summary>
        private RelayCommand _addCommand;
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(AddAccountGroup));

        private RelayCommand _editCommand;
        /// <summary>
        /// Edit and delete share CanEdit, so both are disabled while nothing is selected;
        /// RaiseCommandChanges refreshes that state when the selection changes.
        /// </summary>
        public RelayCommand EditCommand => _editCommand ?? (_editCommand = new RelayCommand(EditAccountGroup, CanEdit));

        private RelayCommand _deleteCommand;
        public RelayCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(DeleteAccountGroup, CanEdit));

        #endregion

        #region Contructor
        public AccountPayableGroupCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
        }
        #endregion


        /// <summary>
        /// This method retrieves the items asynchronously
        /// </summary>
        protected override async Task<ScrollResult<List<AccountPayableGroupViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            // Stays null if the call is cancelled, and a null result falls through to the empty
            // result below.
            List<AccountPayableGroup> result = null;
            AddIsBusy();
            try
            {
                // The paging request and cancellation token are not passed on; the service returns
                // every group in one call.
                result = await VMService.DataService.ShipsureMaintainerService.GetAccountPayableGroups();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                var data = result.Select((x) => new AccountPayableGroupViewModel(x,NavigationContext)).ToList();
                // The whole list is returned as one result with fixed paging arguments and its
                // count as the total, so 12 groups give a total of 12.
                return new ScrollResult<List<AccountPayableGroupViewModel>>(data, 1, result.Count(), 500, 1);
            }

            // Reached for a cancelled load, a null result or an empty list.
            return ScrollResult<List<AccountPayableGroupViewModel>>.EmptyResult();
        }



        /// <summary>
        /// This method represents a method triggered when the selected item in the view is changed.
        /// It performs the selected item change on the AccountPayableGroupViewModel instance.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            // The listener is told about the new selection first, then command states are
            // refreshed and the base handling runs.
            if (null != OnSelectedItemChangeRequested)
            {
                OnSelectedItemChangeRequested(SelectedItem);
            }
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }


        /// <summary>
        /// Raises the can execute changed event for the commands bound to this view model.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // The backing fields are checked so that raising CanExecuteChanged doesn't create
            // commands that were never bound.
            if (_editCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }

            if (_deleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }
        }

        private void RefreshListOnSave(AccountPayableGroup payableGroup)
        {
            // The add/edit view calls back with the saved group; a null group leaves the list as
            // it is.
            if (payableGroup != null)
            {
                Refresh();
            }
        }

        private void AddAccountGroup()
        {

            // Add passes a null Invoice, whereas edit passes the selected entity; the parent id
            // and name are null in both.
            var parameters = new Dictionary<string, dynamic>
            {
                { "Invoice", null },
                { "ParentAccountGroupId",null },
                { "ParentAccountGroupName",null}
            };
            VMService.ModuleNavigationService.GeneralMaintenance.InvoicePaygroupAddEditView(NavigationContext, parameters, RefreshListOnSave);
        }

        private bool CanEdit()
        {
            return SelectedItem != null;
        }

        private void EditAccountGroup()
        {
            // Re-checks the selection so that SelectedItem.Entity below is never read from a null
            // item.
            if (CanEdit())
            {
                var parameters = new Dictionary<string, dynamic>
                {
                    { "Invoice", SelectedItem.Entity },
                    { "ParentAccountGroupId",null },
                    { "ParentAccountGroupName",null}
                };
                VMService.ModuleNavigationService.GeneralMaintenance.InvoicePaygroupAddEditView(NavigationContext, parameters, RefreshListOnSave);
            }
        }

        private void DeleteAccountGroup()
        {
            var dialogParameters = new DialogParameters()
            {
                Content = "Are you sure you want to delete the selected Payment Group? This action will also delete related sub payment groups",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async (value) =>
                {
                    // A null result or false ends the handler here; only an explicit true goes on
                    // to the delete call.
                    if (!value.HasValue || Equals(value, false)) return;
                    AddIsBusy();
                    UpdateResponse<bool> response = null;
                    try
                    {
                        // Any exception is swallowed and leaves response null, so the failure
                        // alert below is shown and RemoveIsBusy still runs.
                        response = await VMService.DataService.ShipsureMaintainerService.DeleteAccountPayableGroups(SelectedItem.Entity);
                    }
                    catch (Exception)
                    {
                    }
                    RemoveIsBusy();
                    if (response != null && response.OperationSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} deleted successfully", "Payment Group"));
                        // After a successful delete, the list reloads and listeners are sent null
                        // in place of the deleted selection.
                        Refresh();
                        if (OnSelectedItemChangeRequested != null)
                        {
                            OnSelectedItemChangeRequested(null);
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} delete failed", "Payment Group"));
                    }
                }

            };
            VMService.DialogService.Confirm(dialogParameters);
        }
        /// <summary>
        /// Drops the commands and the selection listener before base cleanup, so the view model
        /// stops calling out to its owner.
        /// </summary>
        public override void Cleanup()
        {
            _addCommand = null;
            _deleteCommand = null;
            _editCommand = null;
            OnSelectedItemChangeRequested = null;
            base.Cleanup();
        }
    }
}
