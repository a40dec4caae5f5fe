/*
 * Resets a selected user's password. RefreshAsync reads the user id from the navigation parameters
 * and awaits a lookup of the user's display name. A password can be typed or generated, and each
 * change marks the view model dirty, which is the only condition for Save. Save runs the
 * validation rule added in Initialise. If the rule passes, Save sends the reset request for the
 * user and closes the view once a true or false result comes back.
 */
using EvraTo.Framework.Common.Extensions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

using System.Threading;

namespace EvraTo.Framework.Security.ViewModel.User
{
    public class ResetUserPasswordViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Set in RefreshAsync from "SelectedId" and used by the detail lookup and the reset
        /// request.
        /// </summary>
        private string _selectedUserId;
        
        private string _userDisplayName;

        private string _password;

        private RelayCommand _saveCommand;
        private RelayCommand _generatePasswordCommand;
        #endregion

        #region Properties

        public string UserDisplayName
        {
            get => _userDisplayName;
            set => Set(() => UserDisplayName, ref _userDisplayName, value);
        }

        public string Password
        {
            get => _password;
            set
            {
                // Set returns true only when the value actually changes, so assigning the same
                // password leaves the dirty flag and the commands alone.
                if (Set(() => Password, ref _password, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand GeneratePasswordCommand
        {
            get
            {
                return _generatePasswordCommand ?? (_generatePasswordCommand = new RelayCommand(GeneratePassword));
            }
        }
        #endregion

        #region Constructor
        public ResetUserPasswordViewModel() : base("Reset Password", "Reset Password", null)
        {

        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Builds 9 characters from the 36-symbol alphabet. Each character comes from 4 random
        /// bytes read as an unsigned integer modulo 36; for example, a value of 100 gives 100 % 36
        /// = 28, which picks '2'. Nine characters satisfy the minimum-length rule.
        /// </summary>
        private void GeneratePassword()
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            int limit = 9;
            char[] generated = new char[limit];
            using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[4];
                for (int i = 0; i < limit; i++)
                {
                    generator.GetBytes(buffer);
                    generated[i] = chars[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)chars.Length)];
                }
            }
            // Assigning through the property marks the view model dirty and enables Save.
            Password = new string(generated);
        }

        private async Task GetUserDetils()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            EvraTo.Contracts.DtoClasses.VesselUserMain userDetail = null;

            try
            {
                userDetail = await VMService.DataService.SSSharedAPI.GetVesselUserDetailById(_selectedUserId, token);
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }

            if (userDetail != null)
            {
                UserDisplayName = userDetail.UserDisplayName;
            }     
        }

        /// <summary>
        /// True after any password change, and cleared only once a reset result arrives.
        /// </summary>
        private bool CanSave()
        {
            return IsDirty;
        }

        private void Save()
        {
            if (Validate())
            {
                // Not awaited, so the command returns while the request runs.
                var savePasswordTask = SaveUserPassword();
            }
        }

        private async Task SaveUserPassword()
        {
            bool? result = false;
            AddIsBusy();

            ReleaseCurrentCancelationToken();

            CancellationToken token = GetCurrentCancellationToken();

            try
            {
                result = await VMService.DataService.SSSharedAPI.ResetUserPassword(_selectedUserId, token).WithCatchCancellation();
            }
            catch (System.OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }

            // A null result leaves the view open and dirty, with no alert. True or false shows the
            // matching alert, clears the dirty flag and closes the view. A cancelled call keeps
            // the initial false and takes the failure path.
            if (result.HasValue)
            {
                if (result == true)
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Success, "Password updated successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Password updation failed.");
                }

                ClearIsDirty();
                CloseAfterSave();               
            }
        }
        private void AddValidationRules()
        {
            // The rule returns an empty message when the password is valid. Null or whitespace
            // gives the mandatory message, fewer than 8 characters (for example "abc") gives the
            // length message, and exactly 8 characters passes.
            ValidationRules.Add(nameof(Password), () =>
            {
                var message = string.Empty;
                if (string.IsNullOrWhiteSpace(Password))
                {
                    message = "Password is mandatory.";
                }
                else
                {
                    if(Password.Length < 8)
                    {
                        message = "Password should be greater than 8 character.";
                    }
                }
                return message;
            });
        }
        #endregion

        #region Protected Method
        protected override void Initialise()
        {
            AddValidationRules();
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
        }

        public override async Task RefreshAsync(object parameter)
        {
            if (parameter is Dictionary<string, object> navigationParameter)
            {
                // Throws if "SelectedId" is missing or its value is null.
                _selectedUserId = navigationParameter["SelectedId"].ToString();
                if (!string.IsNullOrWhiteSpace(_selectedUserId))
                {
                    // The display-name lookup finishes before base.Refresh runs.
                    await GetUserDetils();
                }
                base.Refresh(parameter);
            }
        }

        public override void Cleanup()
        {
            // The commands are rebuilt lazily on the next property access after cleanup.
            _saveCommand = null;
            _generatePasswordCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
