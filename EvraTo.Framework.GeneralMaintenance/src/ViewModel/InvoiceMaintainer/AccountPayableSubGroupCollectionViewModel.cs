/*
 * Lists the sub-groups of one account payable group and drives adding, editing and deleting them.
 * The parent's id and name are set from outside through ParentAccountPayableGroupId and
 * ParentAccountGroupName, and a later Refresh makes GetItems load that parent's sub-groups. Add
 * and Edit open the same add/edit view with a parameter dictionary and pass RefreshListOnSave as
 * the callback, so a save there can reload this list. Delete asks for confirmation first and, on
 * success, removes the item from the local list. Command enablement is re-evaluated after each
 * load and each selection change.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.InvoiceMaintainer
{
    public class AccountPayableSubGroupCollectionViewModel : BaseScrollCollection<AccountPayableGroupViewModel>
    {
        #region Properties

        /// <summary>
        /// Id of the group whose sub-groups are listed; GetItems queries with it and CanAdd
        /// requires it to be non-blank.
        /// </summary>
        public string ParentAccountPayableGroupId { get; set; }

        public string ParentAccountGroupName { get; set; }

        #endregion properties

        #region commands

        /// <summary>
        /// Each command is created on first access, so these fields stay null until a binding reads
        /// the property; RaiseCommandChanges and Cleanup rely on that.
        /// </summary>
        private RelayCommand _addCommand;

        private RelayCommand _editCommand;
        
        private RelayCommand _deleteCommand;

        public RelayCommand AddCommand
        {
            get { return _addCommand ?? (_addCommand = new RelayCommand(AddSubAccountGroup, CanAdd)); }
        }

        public RelayCommand EditCommand
        {
            get { return _editCommand ?? (_editCommand = new RelayCommand(EditSubAccountGroup, CanEdit)); }
        }

        public RelayCommand DeleteCommand
        {
            // Delete shares CanEdit with Edit, so both need only a selected item.
            get { return _deleteCommand ?? (_deleteCommand = new RelayCommand(DeleteSubAccountGroup, CanEdit)); }
        }

        #endregion

        public AccountPayableSubGroupCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext, false)
        {
        }


        /// <summary>
        /// Does not use the paging request or the token. It loads every sub-group of the current
        /// parent in one call and wraps the whole list as one scroll result. A cancelled call
        /// leaves result null and yields the empty result.
        /// </summary>
        protected override async Task<ScrollResult<List<AccountPayableGroupViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            List<AccountPayableGroup> result = null;

            AddIsBusy();
            try
            {
                result = await VMService.DataService.ShipsureMaintainerService.GetSubAccountPayableGroups(ParentAccountPayableGroupId);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // Runs on every load, including a cancelled one, so command enablement is refreshed
            // whenever the list is reloaded.
            RaiseCommandChanges();

            if (result != null && result.Any())
            {
                var data = result.Select(x => new AccountPayableGroupViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<AccountPayableGroupViewModel>>(data, 1, result.Count(), 500, 1);
            }

            return ScrollResult<List<AccountPayableGroupViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // Refreshes command enablement before the base handling, so Edit and Delete turn on or
            // off with the selection.
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        private void RaiseCommandChanges()
        {
            // Each null check skips commands that were never accessed, because reading the
            // property would create them.
            if (_addCommand != null) AddCommand.RaiseCanExecuteChanged();
            if (_editCommand != null) EditCommand.RaiseCanExecuteChanged();
            if (_deleteCommand != null) DeleteCommand.RaiseCanExecuteChanged();
        }


        /// <summary>
        /// Callback from the add/edit view. A null group means nothing was saved, so the list is
        /// reloaded only for a real result.
        /// </summary>
        private void RefreshListOnSave(AccountPayableGroup payableGroup)
        {
            if (payableGroup != null)
            {
                Refresh();
            }
        }

        private void AddSubAccountGroup()
        {
            var parameters = new Dictionary<string, object>();
            // A null Invoice tells the add/edit view to open in add mode under this parent.
            parameters.Add("Invoice", null);
            parameters.Add("ParentAccountGroupId", ParentAccountPayableGroupId);
            parameters.Add("ParentAccountGroupName", ParentAccountGroupName);
            VMService.ModuleNavigationService.GeneralMaintenance.InvoicePaygroupAddEditView(NavigationContext, parameters, RefreshListOnSave);
        }

        private bool CanAdd()
        {
            // Example: after the parent is set to an empty string on deselect, or to null by the
            // ribbon refresh, Add is disabled.
            return !string.IsNullOrWhiteSpace(ParentAccountPayableGroupId);
        }
        private bool CanEdit()
        {
            return SelectedItem != null;
        }

        private void EditSubAccountGroup()
        {
            // Repeats the CanExecute check because Execute can also be called directly.
            if (CanEdit())
            {
                var parameters = new Dictionary<string, object>();
                parameters.Add("Invoice", SelectedItem.Entity);
                parameters.Add("ParentAccountGroupId", ParentAccountPayableGroupId);
                parameters.Add("ParentAccountGroupName", ParentAccountGroupName);
                VMService.ModuleNavigationService.GeneralMaintenance.InvoicePaygroupAddEditView(NavigationContext, parameters, RefreshListOnSave);
            }
        }

        private void DeleteSubAccountGroup()
        {
            var dialogParams = new DialogParameters
            {
                Content = $"Are you sure you want to delete the selected sub Payment Group?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = async value =>
                {
                    // The dialog result is a nullable bool. Null (closed without a choice) or
                    // false (No) leaves the group untouched.
                    if (!value.HasValue || Equals(value, false))
                        return;

                    AddIsBusy();
                    UpdateResponse<bool> response = null;
                    try
                    {
                        // SelectedItem is read when Yes is pressed, not when the dialog was
                        // opened.
                        response = await VMService.DataService.ShipsureMaintainerService.DeleteAccountPayableGroups(SelectedItem.Entity);
                    }
                    catch (Exception)
                    {

                    }
                    RemoveIsBusy();

                    // A thrown call leaves response null, which leads to the same failure alert as
                    // an unsuccessful response.
                    if (response != null && response.OperationSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} deleted successfully", "Sub Payment Group"));
                        // Only the local list is updated here; no reload is made after a delete.
                        Remove(SelectedItem);
                      
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Failure, string.Format("{0} delete failed", "Sub Payment Group"));
                    }
                }
            };


            VMService.DialogService.Confirm(dialogParams);
        }

        public override void Cleanup()
        {

            // Dropping the commands lets the getters build fresh ones if the view model is used
            // again.
            _addCommand = null;
            _deleteCommand = null;
            _editCommand = null;
            base.Cleanup();
        }


    }

}
