/*
 * Backs the form that creates or edits one account payable group or sub-group. RefreshAsync must
 * run first. It loads the applicable-to options and reads the parent id and name, the save
 * callback and the existing entity from a parameter dictionary. It then picks add or edit mode and
 * attaches the validation rules for either a group or a sub-group. Every property change on the
 * edited group re-evaluates SaveCommand. Save validates, sends the entity, reports the outcome,
 * and on success calls the callback and closes the form. Cleanup detaches the change handler and
 * releases the edited group.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase.ShipsureMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.InvoiceMaintainer
{
    public class AddEditAccountPaygroupViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Optional; called with the saved entity after a successful save.
        /// </summary>
        private Action<AccountPayableGroup> _onSaveAction;
        /// <summary>
        /// Non-blank only when the form edits a sub-group; it decides which validation rules are
        /// attached.
        /// </summary>
        private string _parentPaygroupId;
        private string _parentPaygroupName;
        private bool _isAdd;
        private AccountPayableGroupViewModel _accountPayableGroup;
        private List<TableAttribute> _applicableToList;


        #endregion

        #region Properties
        public string ParentPaygroupName
        {
            get { return _parentPaygroupName; }
            set { Set(() => ParentPaygroupName, ref _parentPaygroupName, value); }
        }

        public bool IsAdd
        {
            get { return _isAdd; }
            set { Set(() => IsAdd, ref _isAdd, value); }
        }

        public AccountPayableGroupViewModel AccountPayableGroup
        {
            get { return _accountPayableGroup; }
            set { Set(() => AccountPayableGroup, ref _accountPayableGroup, value); }
        }

        public List<TableAttribute> ApplicableToList
        {
            get { return _applicableToList; }
            set { Set(() => ApplicableToList, ref _applicableToList, value); }
        }
        #endregion

        #region Commands
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }
        #endregion
        public AddEditAccountPaygroupViewModel()
            : base("Add/Edit", "Add/Edit Account Paygroup")
        {

        }

        public async override Task RefreshAsync(object parameter)
        {
            // A null parameter leaves the form unchanged.
            if (parameter != null)
            {
               ReleaseCurrentCancelationToken();
                var cancel = new CancellationToken();

                AddIsBusy();
                try
                {
                    // The applicable-to options come from the table attributes named "Invoice
                    // Paygroup". A cancelled lookup leaves the list as it was.
                    ApplicableToList = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("Invoice Paygroup", cancel);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                // The dictionary indexer throws for a missing key. The caller must therefore
                // supply all four keys, ParentAccountGroupId, ParentAccountGroupName, Action and
                // Invoice, even when their values are null.
                var parameters = parameter as Dictionary<string,object>;
                _parentPaygroupId = parameters["ParentAccountGroupId"] != null ? parameters["ParentAccountGroupId"].ToString() : null;
                ParentPaygroupName = parameters["ParentAccountGroupName"] != null ? parameters["ParentAccountGroupName"].ToString() : null;
                _onSaveAction = parameters["Action"] != null ? parameters["Action"] as Action<AccountPayableGroup> : null;
                var  accountPayable= parameters["Invoice"] != null ? parameters["Invoice"] as AccountPayableGroup : null;
                // No entity means add mode with a blank group view model; an existing entity is
                // wrapped for editing.
                if (accountPayable == null)
                {
                    IsAdd = true;
                    AccountPayableGroup = new AccountPayableGroupViewModel(NavigationContext);
                }
                else
                {
                    IsAdd = false;
                    AccountPayableGroup = new AccountPayableGroupViewModel(accountPayable, NavigationContext);
                }

                // Keeps the Save button in step with edits made on the group.
                AccountPayableGroup.PropertyChanged += AccountPayableGroup_PropertyChanged;

                // Example: a parent id "P1" from the sub-group list marks the group as a
                // sub-group, links it to P1 and attaches the sub-group rules. A blank or null id
                // attaches the top-level group rules instead.
                if (!string.IsNullOrWhiteSpace(_parentPaygroupId))
                {
                    AccountPayableGroup.IsSubGroup = true;
                    AccountPayableGroup.Entity.AccountPayableGroupParentId = _parentPaygroupId;
                    AccountPayableGroup.AddValidationRules();
                }
                else AccountPayableGroup.AddAccountGroupValidationRules();
            }
        }

        private void AccountPayableGroup_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (_saveCommand != null) SaveCommand.RaiseCanExecuteChanged();
        }

        private bool CanSave()
        {
            // Save is enabled when either this form or the edited group has unsaved changes.
            return IsDirty || (AccountPayableGroup != null && AccountPayableGroup.IsDirty);
        }

        private async void Save()
        {
            // Nothing is sent when validation fails.
            if (AccountPayableGroup.Validate())
            {
                AccountPayableGroupResult result = null;

                AddIsBusy();
                try
                {
                    result = await VMService.DataService.ShipsureMaintainerService.SaveAccountPayableGroups(AccountPayableGroup.Entity);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // A null result, from a cancelled call, gets a generic failure message. A false
                // ActionResult shows the error text returned with the result.
                if (result != null)
                {
                    if (result.ActionResult)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} saved successfully", "Account Payable Group"));

                        // The callback runs before the group is released, so it still receives the
                        // saved entity.
                        if (_onSaveAction != null) _onSaveAction(AccountPayableGroup.Entity);

                        // Dirty flags are cleared before CloseAfterSave, so the form closes with
                        // no pending changes recorded.
                        RemoveIsDirty();

                        if (AccountPayableGroup != null)
                        {
                            AccountPayableGroup.RemoveIsDirty();
                            AccountPayableGroup.Cleanup();
                            AccountPayableGroup = null;
                        }
                        CloseAfterSave();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Failure, result.ErrorMessage);
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, string.Format("{0} save failed", "Account Payable Group"));
                }

            }
        }

        public override void Cleanup()
        {
            if (AccountPayableGroup != null)
            {
                // Detaches first so the released group no longer notifies this form.
                AccountPayableGroup.PropertyChanged -= AccountPayableGroup_PropertyChanged;
                AccountPayableGroup.Cleanup();
                AccountPayableGroup = null;
            }

            base.Cleanup();
        }
    }
}
