/*
 * Drives a dialog that adds or renames a statement group for an accounting company. Refresh reads
 * the company id and an optional existing group from a dictionary parameter, and a group with a
 * description switches the dialog to update mode. Editing the name marks the navigation context
 * dirty, which enables Save. Save validates the name, sends the request to the accounts service,
 * and on success broadcasts the returned statement id on "AddUpdateStatementNameToken" and closes.
 * Cancel asks for confirmation only when there are unsaved changes.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.Grouped
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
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
    /// Statement group add/edit dialog view model class implementation.
    /// </summary>
    public class AddEditStatementGroupDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Company id taken from the refresh parameter and sent as AccountingCompanyId.
        /// </summary>
        private string _coyid;
        /// <summary>
        /// Group being edited, or a new Lookup when the caller passed null. Its Identifier decides
        /// whether Save reports an add or an update.
        /// </summary>
        private Lookup _statementGroup;
        private string _statementGroupName;
        /// <summary>
        /// "Update" when the incoming group has a description, otherwise "Save".
        /// </summary>
        private string _saveButtonText;

        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Property to get or set selected statement group.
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
        /// Property to get or set selected statement group name.
        /// </summary>
        public string StatementGroupName
        {
            get
            {
                return _statementGroupName;
            }
            set
            {
                // Only a real change marks the dialog dirty and re-queries Save, so assigning the
                // same value again does not enable saving.
                if (Set(() => StatementGroupName, ref _statementGroupName, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Property to get or set save button text.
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
        /// Property for the save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. CanSave is re-queried through RaiseCommandChanges.
                return _saveCommand ??
                       (_saveCommand = new RelayCommand(Save, CanSave));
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
        #endregion

        /// <summary>
        /// Initializes <see cref="AddEditStatementGroupDialogViewModel"/> class.
        /// </summary>
        public AddEditStatementGroupDialogViewModel() : base("Statement Group", "Statement Group")
        {
            if (IsInDesignMode)
            {
                // Code runs in VS Designer
            }

            // The rule is registered at construction so that Validate in Save checks the name.
            AddValidationRules();
        }

        /// <summary>
        /// Refreshes data in view model
        /// </summary>
        /// <param name="parameter">Parameter to refresh data with.</param>
        protected override void Refresh(object parameter)
        {
            // Any other parameter type skips this block, leaving the company id and group unset.
            if (parameter is Dictionary<string, object>)
            {
                var inputParameter = parameter as Dictionary<string, object>;
                // The indexer throws if the "CoyId" or "StatementGroup" key is missing, so callers
                // must supply both keys. The "StatementGroup" value itself may be null.
                _coyid = inputParameter["CoyId"] as string;
                // A null value becomes a new Lookup, so Save can read StatementGroup.Identifier. A
                // non-null value that is not a Lookup becomes null through as, which is why the
                // next check still tests for null.
                _statementGroup = inputParameter["StatementGroup"] != null ? inputParameter["StatementGroup"] as Lookup : new Lookup();

                if (_statementGroup != null && !string.IsNullOrWhiteSpace(_statementGroup.Description))
                {
                    // Writes the backing field and raises the change by hand, bypassing the
                    // setter, so the prefilled name neither marks the dialog dirty nor enables
                    // Save.
                    _statementGroupName = _statementGroup.Description;
                    RaisePropertyChanged(() => StatementGroupName);
                    SaveButtonText = "Update";
                }
                else
                {
                    SaveButtonText = "Save";
                }
            }

            base.Refresh(parameter);
        }

        #region Public Methods

        /// <summary>
        /// Raises can execute changed for commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The command is null until the view first reads SaveCommand.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Indicates whether the execute on the save command can execute or not.
        /// </summary>
        /// <returns><c>True</c> if the execute can execute otherwise <c>false</c></returns>
        private bool CanSave()
        {
            // Save becomes available only after a name edit has marked the shared navigation
            // context dirty.
            if (NavigationContext != null)
            {
                return NavigationContext.IsDirty;
            }

            return false;
        }

        /// <summary>
        /// Executes on the save command.
        /// Calls save to server method
        /// </summary>
        private async void Save()
        {
            // Validate runs the rule from AddValidationRules, so a blank or whitespace name stops
            // the save.
            if (Validate())
            {
                var request = new StatementGroupRequest();
                request.AccountingCompanyId = _coyid;
                request.StatementGroupId = StatementGroup.Identifier;
                request.StatementGroupDescription = StatementGroupName;

                // Each save gets a fresh cancellation token. A cancelled call lands in the
                // OperationCanceledException catch.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                // Paired with RemoveIsBusy below, which is reached after success, a server
                // failure, a null result or a cancellation.
                AddIsBusy();

                try
                {
                    var result = await VMService.DataService.AccountsServiceCoreAPI.AddUpdateStatementGroup(request, cancelToken);

                    if (result != null)
                    {
                        if (result.IsSuccess)
                        {
                            // The message depends on the group's identifier: a blank one reports
                            // "added", otherwise "updated to" the new name.
                            VMService.DialogService.AlertOnUI(MessageType.Information, string.Format(string.IsNullOrWhiteSpace(StatementGroup.Identifier) ? "Statement group '{0}' added successfully." : "Statement group updated to '{0}' successfully.", StatementGroupName));
                            // The returned statement id is broadcast before closing, so listeners
                            // such as the maintainer dialog can reload their list and select the
                            // saved group.
                            Messenger.Default.Send<string>(result.StatementId, "AddUpdateStatementNameToken");
                            CloseAfterSave();
                        }
                        else
                        {
                            // On failure the server's message is shown and the dialog stays open
                            // for another try.
                            VMService.DialogService.AlertOnUI(MessageType.Error, result.Message);
                        }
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
            // Confirmation is asked only when there are unsaved changes. A null or false answer
            // leaves the dialog open.
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                VMService.DialogService.Confirm("All changes will be lost. Do you want to continue?", (obj) =>
                {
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
        /// Adds validation rules
        /// </summary>
        private void AddValidationRules()
        {
            var statementNameProperty = ObservableObject.GetPropertyName(() => StatementGroupName);

            // The guard stops a second rule being added under the same property key.
            if (!ValidationRules.ContainsKey(statementNameProperty))
            {
                ValidationRules.Add(statementNameProperty, () =>
                {
                    // Returns the error text for an empty or whitespace name and null when the
                    // name is valid.
                    if (string.IsNullOrWhiteSpace(StatementGroupName))
                        return "Statement group name is missing.";
                    else
                        return null;
                });
            }
        }

        /// <summary>
        /// Cleanup memory of objects.
        /// </summary>
        public override void Cleanup()
        {
            if (_statementGroup != null)
            {
                _statementGroup = null;
            }

            // Commands are dropped so that a later getter call would recreate them.
            _saveCommand = null;
            _cancelCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
