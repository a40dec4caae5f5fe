namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.Grouped
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using CommonServiceLocator;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.Input;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Statement group maintenance dialog view model class implementation.
    /// </summary>
    public class StatementGroupMaintainerDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        private string _coyid;
        private SpecialisedObservableCollection<Lookup> _statementGroupList;
        private Lookup _selectedStatementGroup;
        private Lookup _customer;
        private Lookup _statementGroup;
        private string _saveButtonText;
        private string _existingStatementGroup;

        private RelayCommand _addCommand;
        private RelayCommand _editCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _deleteCommand;
        private RelayCommand _selectStatementCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Property to get or set list of statement group for grid. 
        /// </summary>
        public SpecialisedObservableCollection<Lookup> StatementGroupList
        {
            get
            {
                return _statementGroupList;
            }
            set
            {
                Set(() => StatementGroupList, ref _statementGroupList, value);
            }
        }

        /// <summary>
        /// Property to get or set selected statement group from grid.
        /// </summary>
        public Lookup SelectedStatementGroup
        {
            get
            {
                return _selectedStatementGroup;
            }
            set
            {
                if (Set(() => SelectedStatementGroup, ref _selectedStatementGroup, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Property to get or set the customer 
        /// </summary>
        public Lookup Customer
        {
            get
            {
                return _customer;
            }
            set
            {
                Set(() => Customer, ref _customer, value);
            }
        }

        /// <summary>
        /// Property to get or set the selected statement group name
        /// </summary>
        public Lookup StatementGroup
        {
            get
            {
                return _statementGroup;
            }
            set
            {
                Set(() => StatementGroup, ref _statementGroup, value);
            }
        }

        /// <summary>
        /// Property to get or set save button text
        /// </summary>
        public string SaveButtonText
        {
            get
            {
                return _saveButtonText;
            }
            set
            {
                Set(() => SaveButtonText, ref _saveButtonText, value);
            }
        }

        /// <summary>
        /// Property for the add command.
        /// </summary>
        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ??
                       (_addCommand = new RelayCommand(AddStatementGroup, CanAddStatementGroup));
            }
        }

        /// <summary>
        /// Property for the edit command.
        /// </summary>
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ??
                       (_editCommand = new RelayCommand(EditStatementGroup, CanEditStatementGroup));
            }
        }

        /// <summary>
        /// Property for the cancel command.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ??
                       (_cancelCommand = new RelayCommand(Cancel));
            }
        }

        /// <summary>
        /// Property for the save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                       (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// Property for the delete command.
        /// </summary>
        public RelayCommand DeleteCommand
        {
            get
            {
                return _deleteCommand ??
                       (_deleteCommand = new RelayCommand(Delete, CanDelete));
            }
        }

        /// <summary>
        /// Property for statement command.
        /// </summary>
        public RelayCommand SelectStatementCommand
        {
            get
            {
                return _selectStatementCommand ??
                       (_selectStatementCommand = new RelayCommand(SelectStatement, CanSelectStatement));
            }
        }
        #endregion

        /// <summary>
        /// Initializes <see cref="StatementGroupMaintainerDialogViewModel"/> class.
        /// </summary>
        public StatementGroupMaintainerDialogViewModel() : base("Statement Group Maintenance", "Statement Group Maintenance")
        {
            // Reloads the group list when the add/edit dialog reports a saved group; the string is
            // the saved group's identifier. Cleanup unregisters this same token, so both places
            // must change together.
            Messenger.Default.Register<string>(this, "AddUpdateStatementNameToken", RefreshStatementGroups);

            if (IsInDesignMode)
            {
                // Code runs in VS Designer
            }
        }

        #region Public Methods

        /// <summary>
        /// Refreshes data in view model.
        /// </summary>
        /// <param name="parameter">Parameter to refresh data with.</param>
        /// <returns><see cref="Task"/></returns>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                if (parameter is Dictionary<string, object>)
                {
                    var inputParameter = parameter as Dictionary<string, object>;
                    // The dictionary indexer throws if a key is missing, so every caller must
                    // supply "CoyId", "CustomerCompany" and "StatementGroup", even when the value
                    // is null.
                    _coyid = inputParameter["CoyId"] as string;
                    // A null customer becomes an empty Lookup rather than null, so later reads of
                    // Customer.Description and Customer.Identifier in Save do not throw.
                    Customer = inputParameter["CustomerCompany"] != null ? inputParameter["CustomerCompany"] as Lookup : new Lookup();
                    StatementGroup = inputParameter["StatementGroup"] != null ? inputParameter["StatementGroup"] as Lookup : new Lookup();
                    // Remembers the group the customer is mapped to on open, so Save can refuse to
                    // map the customer to the same group again.
                    _existingStatementGroup = StatementGroup != null ? StatementGroup.Identifier : null;
                    // Appends to the current title, so refreshing twice yields the company id
                    // twice.
                    Title += " - " + _coyid;

                    await GetStatementGroup(_coyid);

                    // Preselects the grid row of the current mapping and shows "Update"; with no
                    // mapping, or an empty list, the button reads "Save".
                    if (StatementGroupList != null && StatementGroupList.Any() && StatementGroup != null && !string.IsNullOrWhiteSpace(StatementGroup.Identifier))
                    {
                        SelectedStatementGroup = StatementGroupList.Where(x => x.Identifier == StatementGroup.Identifier).FirstOrDefault();
                        SaveButtonText = "Update";
                    }
                    else
                    {
                        SaveButtonText = "Save";
                    }
                }

                RaiseCommandChanges();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets list of statement group
        /// </summary>
        /// <param name="coyId">Holds company id</param>
        /// <returns><see cref="Task"/></returns>
        private async Task GetStatementGroup(string coyId)
        {
            if (!string.IsNullOrWhiteSpace(coyId))
            {
                // Cancels any earlier load first, so a slow earlier response cannot overwrite the
                // list from this one.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                AddIsBusy();

                try
                {
                    var result = await VMService.DataService.AccountsServiceCoreAPI.GetStatementGroupListByCoyId(coyId, cancelToken);

                    if (result != null)
                    {
                        // A null result leaves the previous list in place rather than clearing it.
                        StatementGroupList = new SpecialisedObservableCollection<Lookup>(result.ToList());
                    }

                    // Drops the chosen group when it is no longer in the reloaded list, for
                    // example after it was deleted, so Save cannot be enabled for a missing group.
                    // An empty list leaves the choice untouched.
                    if (StatementGroupList != null && StatementGroupList.Any() && StatementGroup != null && !StatementGroupList.Any(x => x.Identifier == StatementGroup.Identifier))
                    {
                        StatementGroup = null;
                    }
                }
                catch (OperationCanceledException)
                {
                    // No action needed, carry on
                }

                // Not in a finally block, so an exception other than cancellation leaves the busy
                // indicator set.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Messenger handler, hence async void; it reselects the group that was just added or
        /// renamed once the list has reloaded.
        /// </summary>
        private async void RefreshStatementGroups(string statement)
        {
            await GetStatementGroup(_coyid);

            // A blank identifier in the message only reloads the list and keeps the current
            // selection.
            if (StatementGroupList != null && StatementGroupList.Any() && !string.IsNullOrWhiteSpace(statement))
            {
                SelectedStatementGroup = StatementGroupList.Where(x => x.Identifier == statement).FirstOrDefault();
            }
        }

        /// <summary>
        /// Indicates whether the execute on the add command can execute or not.
        /// </summary>
        /// <returns><c>True</c> if the execute can execute otherwise <c>false</c></returns>
        private bool CanAddStatementGroup()
        {
            return true;
        }

        /// <summary>
        /// Executes on the add command.
        /// Opens statement group add dialog
        /// </summary>
        private void AddStatementGroup()
        {
            var parameter = new Dictionary<string, object>();
            parameter.Add("CoyId", _coyid);
            // A null group tells the add/edit dialog to start empty, with a "Save" button and no
            // identifier.
            parameter.Add("StatementGroup", null);
            VMService.ModuleNavigationService.Ledger.AddEditStatementGroupDialogView(NavigationContext, parameter);
        }

        /// <summary>
        /// Indicates whether the execute on the edit command can execute or not.
        /// </summary>
        /// <returns><c>True</c> if the execute can execute otherwise <c>false</c></returns>
        private bool CanEditStatementGroup()
        {
            return SelectedStatementGroup != null;
        }

        /// <summary>
        /// Executes on the edit command.
        /// Opens statement group edit dialog
        /// </summary>
        private void EditStatementGroup()
        {
            var parameter = new Dictionary<string, object>();
            parameter.Add("CoyId", _coyid);
            // Passes null for a row with no identifier, so the dialog treats it as a new group
            // instead of renaming.
            parameter.Add("StatementGroup", SelectedStatementGroup != null && !string.IsNullOrEmpty(SelectedStatementGroup.Identifier) ? SelectedStatementGroup : null);
            VMService.ModuleNavigationService.Ledger.AddEditStatementGroupDialogView(NavigationContext, parameter);
        }

        /// <summary>
        /// Indicates whether the execute on the delete command can execute or not.
        /// </summary>
        /// <returns><c>True</c> if the execute can execute otherwise <c>false</c></returns>
        private bool CanDelete()
        {
            return SelectedStatementGroup != null;
        }

        /// <summary>
        /// Executes on the delete command.
        /// Delete selected statement group
        /// </summary>
        private void Delete()
        {
            var parameter = new DialogParameters
            {
                Content = "Are you sure you want to delete selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = returnValue =>
                {
                    // The dialog may pass null or false on close; only an explicit true deletes.
                    if (Equals(returnValue, true))
                    {
                        DeleteStatementGroup();
                    }
                }
            };

            VMService.DialogService.Confirm(parameter);
        }

        /// <summary>
        /// Deletes selected statement group from server
        /// </summary>
        private async void DeleteStatementGroup()
        {
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            AddIsBusy();

            try
            {
                // SelectedStatementGroup is read after the await as well, in the messages; the
                // confirmation must keep a group selected until the call completes.
                var result = await VMService.DataService.AccountsServiceCoreAPI.DeleteStatementGroup(SelectedStatementGroup.Identifier, cancelToken);

                if (result != null)
                {
                    if (result.IsSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Statement group deleted successfully.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, !string.IsNullOrWhiteSpace(result.Message) ? result.Message : string.Format("Failed to delete statament group '{0}'.", SelectedStatementGroup.Description));
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Failed to delete statament group '{0}'.", SelectedStatementGroup.Description));
                }
            }
            catch (OperationCanceledException)
            {
                // No action needed, carry on
            }

            RemoveIsBusy();

            // Reloads even after a failed or cancelled delete, so the grid always shows what the
            // server holds.
            await GetStatementGroup(_coyid);
        }

        /// <summary>
        /// Indicates whether the execute on the save command can execute or not.
        /// </summary>
        /// <returns><c>True</c> if the execute can execute otherwise <c>false</c></returns>
        private bool CanSave()
        {
            if (NavigationContext != null)
            {
                // Save needs both a chosen group and a dirty context. Only SelectStatement marks
                // the context dirty, so the Save button stays off until a group has been picked.
                return StatementGroup != null && NavigationContext.IsDirty;
            }

            return false;
        }

        /// <summary>
        /// Executes on the save command.
        /// Calls save to server method
        /// </summary>
        private async void Save()
        {
            // Refuses a mapping that would not change anything. Both sides are compared as
            // identifier strings, so two nulls also count as equal.
            if (_existingStatementGroup == StatementGroup.Identifier)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Customer '{0}' already mapped to selected statement group '{1}'.", Customer.Description, StatementGroup.Description));
            }
            else
            {
                var request = new StatementGroupRequest();
                request.AccountingCompanyId = _coyid;
                request.CustomerId = Customer.Identifier;
                request.StatementGroupId = StatementGroup.Identifier;

                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                AddIsBusy();

                try
                {
                    var result = await VMService.DataService.AccountsServiceCoreAPI.MapCustomerToStatementGroup(request, cancelToken);

                    if (result != null)
                    {
                        if (result.IsSuccess)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("Customer '{0}' mapped to statement group '{1}' successfully.", Customer.Description, StatementGroup.Description));
                            // Tells listeners which group the customer now belongs to; this token
                            // is separate from the add/rename token this view listens to.
                            Messenger.Default.Send<string>(StatementGroup.Identifier, "UpdateStatementGroupToken");
                            CloseAfterSave();
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, result.Message);
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Failed to map customer '{0}' to statement group '{1}'.", Customer.Description, StatementGroup.Description));
                    }
                }
                catch (OperationCanceledException)
                {
                    // No action needed, carry on
                }

                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Executes on the cancel command.
        /// Calls cancel method
        /// </summary>
        private void Cancel()
        {
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm("All changes will be lost. Do you want to continue?", (obj) =>
                {
                    // A null result, meaning the dialog was dismissed, keeps the dialog open.
                    if (obj.HasValue && obj.Value)
                    {
                        Close();
                    }
                });
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Indicates whether the execute on the select statement command can execute or not.
        /// </summary>
        /// <returns><c>True</c> if the execute can execute otherwise <c>false</c></returns>
        private bool CanSelectStatement()
        {
            return SelectedStatementGroup != null;
        }

        /// <summary>
        /// Executes on the select statement command
        /// Selects selected statement group to be mapped by customer
        /// </summary>
        private void SelectStatement()
        {
            // Marks the context dirty before the group changes, so CanSave sees the change when
            // the commands are re-raised.
            AddIsDirty();
            StatementGroup = SelectedStatementGroup;
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raises can execute changed for commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }

            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }

            if (_cancelCommand != null)
            {
                _cancelCommand.RaiseCanExecuteChanged();
            }

            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_deleteCommand != null)
            {
                _deleteCommand.RaiseCanExecuteChanged();
            }

            if (_selectStatementCommand != null)
            {
                _selectStatementCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanup memory of objects.
        /// </summary>
        public override void Cleanup()
        {
            if (_statementGroupList != null)
            {
                _statementGroupList.Cleanup();
                _statementGroupList = null;
            }

            if (_selectedStatementGroup != null)
            {
                _selectedStatementGroup = null;
            }

            if (_customer != null)
            {
                _customer = null;
            }

            _saveCommand = null;
            _addCommand = null;
            _editCommand = null;
            _cancelCommand = null;
            _selectStatementCommand = null;

            // Must match the token and handler registered in the constructor, or the messenger
            // keeps calling into a cleaned-up instance.
            Messenger.Default.Unregister<string>(this, "AddUpdateStatementNameToken", RefreshStatementGroups);

            base.Cleanup();
        }
        #endregion
    }
}
