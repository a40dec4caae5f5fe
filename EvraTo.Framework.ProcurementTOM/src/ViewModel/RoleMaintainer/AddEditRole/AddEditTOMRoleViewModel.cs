/*
 * Backs an add/edit dialog for a TOM role. RefreshAsync reads a role id and a callback from its
 * parameter, then either loads the existing role or creates a new active one. It subscribes to the
 * role's property changes and hooks the Closed event. Property changes re-evaluate SaveCommand,
 * which is enabled only for a dirty role; a save returning a non-empty id clears dirty state,
 * passes the saved entity to the callback and closes the dialog. Cleanup detaches both
 * subscriptions and releases the role.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Threading;
using EvraTo.Framework.Common.Model;
using System.ComponentModel;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer.AddEditRole
{
    /// <summary>
    /// View model for the 'Add' Role window.
    /// </summary>
    public class AddEditTOMRoleViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the "Action" entry of the refresh parameter; it receives the saved
        /// entity after each successful save.
        /// </summary>
        private Action<PTOMRoleDetail> _refreshRoleList;
        private PTOMRoleDetailViewModel _selectedRole;
        private RelayCommand _saveCommand;

        public PTOMRoleDetailViewModel SelectedRole
        {
            get
            {
                return _selectedRole;
            }

            set
            {
                Set(() => SelectedRole, ref _selectedRole, value);
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditTOMRoleViewModel"/> class.
        /// </summary>
        public AddEditTOMRoleViewModel()
            : base(string.Empty, string.Empty, icon: null)
        {
            if (IsInDesignMode)
            {   
                SelectedRole.RoleName = "Edit Mode";
            }
        }

        /// <summary>
        /// Gets the save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveRole, CanSaveRole));
            }
        }

      

        private void SaveRole()
        {
            // RelayCommand takes a synchronous action, so the async save is started and its task
            // discarded; this method returns before the save completes.
            _ = SaveRoleAsync();
        }

        private async Task SaveRoleAsync()
        {
            // Nothing happens unless the role and its entity exist and the role's own Validate
            // passes.
            if (SelectedRole != null && SelectedRole.Entity != null && SelectedRole.Validate())
            {
                string result = "";
                AddIsBusy();

                try
                {
                    // A cancelled call leaves result empty, which is then treated as a failed
                    // save. The finally block drops the busy state on every path out of the call.
                    result = await VMService.DataService.PurchasingDataserviceAPI.SaveTOMRoleDetail(SelectedRole.Entity, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {                    
                    RemoveIsBusy();
                }

                // Any non-empty returned string counts as success.
                if (!string.IsNullOrWhiteSpace(result))
                {
                    // success
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Role saved successfully.");

                    // Only a new role, whose TroId is still null, takes the returned string as its
                    // id; an edited role keeps its existing id.
                    if (SelectedRole.Entity.TroId == null)
                    {
                        SelectedRole.Entity.TroId = result;
                    }

                    // Dirty state is cleared on both the role and this view model, so CanSaveRole
                    // turns false before the callback runs and the dialog closes.
                    SelectedRole.ClearIsDirty();
                    ClearIsDirty();

                    _refreshRoleList?.Invoke(SelectedRole.Entity);

                    CloseAfterSave();
                }
            }
        }

        private bool CanSaveRole()
        {
            // Save is enabled only while a role is loaded and marked dirty.
            return SelectedRole != null && SelectedRole.IsDirty;
        }

        private void AddEditTOMRoleViewModel_Closed(object sender, EventArgs e)
        {
            // Closing discards dirty state whether or not the role was saved.
            SelectedRole.ClearIsDirty();
            ClearIsDirty();
        }

        private void SelectedRole_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any role property change re-evaluates SaveCommand, because CanSaveRole reads
            // SelectedRole.IsDirty.
            RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // The dialog cannot close while a load or a save holds the busy state.
            return !IsBusy;
        }

        #region Base Members

        /// <summary>
        /// Refresh the view model.
        /// </summary>
        /// <param name="parameter">Parameter value.</param>
        /// <returns>Background task.</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // A null parameter leaves the view model untouched. Otherwise the parameter is read as
            // a dictionary with "RoleId" and "Action" entries, and a null or blank RoleId value
            // means add mode.
            if (parameter != null)
            {
                var parameters = parameter as Dictionary<string, object>;
                string roleId = parameters["RoleId"] as string;
                _refreshRoleList = (Action<PTOMRoleDetail>)parameters["Action"];

                if (!string.IsNullOrWhiteSpace(roleId))
                {
                    PTOMRoleDetail roleDetail = null;

                    AddIsBusy();

                    // Any token from an earlier call is released before a new one is created and
                    // passed to this load.
                    ReleaseCurrentCancelationToken();

                    CancellationToken token = CreateCurrentCancelationToken();

                    try
                    {
                        // Load Role Details
                       roleDetail = await VMService.DataService.PurchasingDataserviceAPI.GetTOMRoleDetailById(roleId, token);

                    }
                    catch (OperationCanceledException) { }

                    // If the load returns null or is cancelled, an error is shown and the dialog
                    // closes before any subscription is made.
                    RemoveIsBusy();

                    //Set retrieved data(if any) to the  view model
                    if (roleDetail != null)
                    {
                        SelectedRole = new PTOMRoleDetailViewModel(roleDetail, NavigationContext, true);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                        Close();
                        return;
                    }

                }
                else
                {
                    // A new role is built without an entity argument and made active before
                    // SetStartMarkDirty is called on it.
                    SelectedRole = new PTOMRoleDetailViewModel(NavigationContext, false);
                    SelectedRole.IsActive = true;
                    SelectedRole.SetStartMarkDirty();
                }

                // Subscriptions are made only once a role exists; Cleanup removes both.
                SelectedRole.PropertyChanged += SelectedRole_PropertyChanged;

                Title = string.IsNullOrWhiteSpace(roleId) ? "Add Role" : "Edit Role";
                Description = string.IsNullOrWhiteSpace(roleId) ? "Add Role" : "Edit Role";
               
                Closed += AddEditTOMRoleViewModel_Closed;
            }

        }

        /// <summary>
        /// Raise Can Execute Changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanup and dispose objects.
        /// </summary>
        public override void Cleanup()
        {
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }

            if (_refreshRoleList != null)
            {
                _refreshRoleList = null;
            }

            if (SelectedRole != null)
            {
                // The handler is detached before the role is cleaned up and nulled, so the role's
                // event no longer references this view model.
                SelectedRole.PropertyChanged -= SelectedRole_PropertyChanged;
                SelectedRole.Cleanup();
                SelectedRole = null;
            }

           
            Closed -= AddEditTOMRoleViewModel_Closed;
         
            base.Cleanup();
        }

        #endregion

    }
}
