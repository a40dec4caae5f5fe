namespace EvraTo.Framework.Security.ViewModel.Role
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.SharedAPI;
    using EvraTo.Framework.Common.Module.ViewModel.Security;
    using EvraTo.Framework.Common.ViewModel;
    using GalaSoft.MvvmLight.Command;

    /// <summary>
    /// Dialog view model for adding or editing a single role; an empty selected id means a new
    /// role, otherwise the role is loaded and edited in place.
    /// </summary>
    public class AddEditRoleViewModel : BaseNavigationViewModel
    {
        #region Fields

        private Action _refreshParent;
        private string _selectedRoleId;
        private RoleDetailsViewModel _roleDetail;
        private RelayCommand _saveCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets role details.
        /// </summary>
        public RoleDetailsViewModel RoleDetail
        {
            get
            {
                return _roleDetail;
            }

            set
            {
                Set(() => RoleDetail, ref _roleDetail, value);
            }
        }

        /// <summary>
        /// Gets command to save role view model.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                    (_saveCommand = new RelayCommand(
                        Save,
                        CanSave));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initialises a new instance of the <see cref="AddEditRoleViewModel" /> class.
        /// </summary>
        public AddEditRoleViewModel()
            : base(string.Empty, string.Empty, null)
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Save stays disabled until a role entity exists and has unsaved changes, so
        /// RaiseCommandChanges must run whenever the role changes for the button to update.
        /// </summary>
        private bool CanSave()
        {
            return RoleDetail != null && RoleDetail.Entity != null && RoleDetail.IsDirty;
        }

        private void Save()
        {
            if (Validate())
            {
                // The task is started without awaiting so the command handler returns at once;
                // SaveRole handles cancellation itself and the busy state covers the wait.
                Task saveTask = SaveRole();
            }
        }

        /// <summary>
        /// The refresh of the parent, ClearIsDirty and the close run only when the save returns
        /// true; otherwise a warning is shown and the dialog stays open with its changes.
        /// </summary>
        private async Task SaveRole()
        {
            bool result = false;
            AddIsBusy();

            //// Create a new cancellation token for the updated request
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            try
            {
                result = await VMService.DataService.SSSharedAPI.SaveRole(new RoleDetailsRequest
                {
                    RoleIdentifier = RoleDetail.Entity.RoleIdentifier,
                    RoleName = RoleDetail.Entity.RoleName,
                    IsApplicableForVessel = RoleDetail.Entity.IsApplicableForVessel,
                    IsDefaultRoleForVessel = RoleDetail.Entity.IsDefaultRoleForVessel,
                    RoleId = RoleDetail.Entity.RoleId,
                    StartupModuleIdentifier = RoleDetail.Entity.StartupModuleIdentifier
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // RemoveIsBusy sits in finally so the busy indicator is always cleared, even when
                // the save throws something other than cancellation.
                RemoveIsBusy();
            }

            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Role saved successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Role could not be saved.");
                return;
            }

            // Refresh the parent grid
            if (_refreshParent != null)
            {
                _refreshParent();
            }

            // The dirty flag is cleared before closing so the close does not treat the role as
            // having unsaved changes.
            ClearIsDirty();
            CloseAfterSave();
        }

        private async Task GetData()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            RoleDetails role = null;

            AddIsBusy();

            // With no selected id nothing is fetched and a blank role is created below, which is
            // the add path.
            if (!string.IsNullOrWhiteSpace(_selectedRoleId))
            {
                try
                {
                    role = await VMService.DataService.SSSharedAPI.GetRoleByIdentifier(new AccessRoleRequest
                    {
                        RoleIdentifier = _selectedRoleId
                    }, token);
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception ex)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, ex.Message);
                }
            }

            // A cancelled or empty lookup leaves role null, so the screen falls back to a blank
            // role rather than keeping stale data.
            RoleDetail = role != null ? new RoleDetailsViewModel(role, NavigationContext) : new RoleDetailsViewModel(NavigationContext);
            // Every role change re-evaluates CanSave; the handler is removed again in Cleanup.
            RoleDetail.PropertyChanged += OnRolePropertyChanged;

            RemoveIsBusy();
        }

        /// <summary>
        /// Raises command changes when a role property changes.
        /// </summary>
        /// <param name="sender">The sender which has raised the event.</param>
        /// <param name="e">Event arguments associated with property changed.</param>
        private void OnRolePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Refreshes view model with navigation parameters.
        /// </summary>
        /// <param name="parameter">Navigation parameters.</param>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> navigationParameters = parameter as Dictionary<string, object>;
                // Callers must pass a dictionary holding both "SelectedId" and "Action"; a missing
                // key throws, and a null SelectedId value throws on ToString.
                _selectedRoleId = navigationParameters["SelectedId"].ToString();
                _refreshParent = (Action)navigationParameters["Action"];

                if (!string.IsNullOrWhiteSpace(_selectedRoleId))
                {
                    Title = "Edit Role";
                    Description = "Edit Role";
                }
                else
                {
                    Title = "Add Role";
                    Description = "Add Role";
                }

                // Loading runs in the background, so RoleDetail can still be null when the command
                // state is raised below; CanSave allows for that.
                Task loadTask = GetData();

                base.Refresh(parameter);

                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Raise changes for the command.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The command is created lazily, so there is nothing to notify until the Save button
            // has asked for it.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Validate the mandatory fields in Request View.
        /// </summary>
        /// <returns>Returns true if all the fields has valid values.</returns>
        public override bool Validate()
        {
            return this.RoleDetail.Validate();
        }

        /// <summary>
        /// Performs view model private values cleanup
        /// </summary>
        public override void Cleanup()
        {
            _refreshParent = null;

            // The event is unhooked before the role is dropped so the role cannot call back into
            // this view model after cleanup.
            if (this.RoleDetail != null)
            {
                RoleDetail.PropertyChanged -= OnRolePropertyChanged;
                RoleDetail.Cleanup();
                RoleDetail = null;
            }
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
