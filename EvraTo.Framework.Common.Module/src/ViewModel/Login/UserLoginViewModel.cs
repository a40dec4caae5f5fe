/*
 * Lets a user log in with a password, under a user name pre-filled from the security service. On a
 * valid check it closes the view and sends true through the MVVM Light messenger under
 * "LoginSuccessfulToken". The login command takes the PasswordBox itself as its parameter and
 * reads its Password only when logging in. IsLoginFailed exposes the result of the last completed
 * check.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Login
{
    public class UserLoginViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Filled from the "FolderPath" entry of the refresh parameter.
        /// </summary>
        private string _folderPath;

        #region Properties

        private bool _isLoginFailed;
        public bool IsLoginFailed
        {
            get { return _isLoginFailed; }
            set { Set(() => IsLoginFailed, ref _isLoginFailed, value); }
        }

        private string _userName;
        public string UserName
        {
            get { return _userName; }
            set { Set(() => UserName, ref _userName, value); }
        }
        #endregion

        public UserLoginViewModel()
            : base("Login", "Login")
        {
            if (IsInDesignMode)
            {
                UserName = VMService.SecurityService.LoggedInUser;
                IsLoginFailed = true;
            }
        }

        private RelayCommand<PasswordBox> _loginCommand;
        public RelayCommand<PasswordBox> LoginCommand
        {
            get { return _loginCommand ?? (_loginCommand = new RelayCommand<PasswordBox>(Login, CanLogin)); }
        }

        protected override void Initialise()
        {
            // Pre-fills the name, then re-evaluates CanLogin, since the UserName setter does not
            // refresh the command's state.
            UserName = VMService.SecurityService.LoggedInUser;
            if (LoginCommand != null)
            {
                LoginCommand.RaiseCanExecuteChanged();
            }
            base.Initialise();
        }

        protected override void Refresh(object parameter)
        {
            Dictionary<string, object> paramDetails = parameter as Dictionary<string, object>;
            if (paramDetails != null)
            {
                // A dictionary without a "FolderPath" key throws here. A parameter that is not a
                // dictionary leaves the stored path unchanged.
                _folderPath = paramDetails["FolderPath"].ToString();
            }
            base.Refresh(parameter);
        }

        public bool CanLogin(PasswordBox password)
        {
            // Checks only the user name; an empty password still goes to the credential check.
            return !string.IsNullOrWhiteSpace(UserName);
        }

        private void Login(PasswordBox password)
        {
            // Re-checked here because the command can be executed without first consulting
            // CanLogin.
            if (CanLogin(password))
            {
                UserLogin(UserName, password);
            }
        }

        private void UserLogin(string _userName, PasswordBox _password)
        {
            AddIsBusy();
            // Starts as failed, so a cancelled check never closes the view.
            bool loginFailed = true;
            try
            {
                // A cancelled check leaves IsLoginFailed at its previous value and does not close
                // the view below.
                loginFailed = !VMService.SecurityService.CheckValidLogin(UserName, _password.Password);
                IsLoginFailed = loginFailed;
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // In a finally block, so every outcome lowers the busy count.
                RemoveIsBusy();
            }
            if (!loginFailed)
            {
                // The view is closed before the success message goes out.
                CloseAfterSave();
                // Notify listeners that the login was successful
                Messenger.Default.Send<bool>(true, "LoginSuccessfulToken");
            }
        }

        /// <summary>
        /// Drops the lazily built command; reading LoginCommand afterwards would create a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (_loginCommand != null)
            {
                _loginCommand = null;
            }
            base.Cleanup();
        }
    }
}
