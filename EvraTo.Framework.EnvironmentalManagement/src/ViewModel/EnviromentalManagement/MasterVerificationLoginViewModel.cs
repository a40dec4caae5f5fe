/*
 * Collects a password to verify a logbook sign-off, checks it through the data service, and on
 * success tells the parent screen and closes. Refresh must run first. It builds a new request from
 * the current vessel user's details and stores the navigation parameter, and both are read later
 * by SaveAsync. SaveCommand passes the PasswordBox to Save. Save rejects a blank password, then
 * starts SaveAsync, which sends the request with a fresh cancellation token while the busy
 * indicator is shown. A successful check sends a message keyed by the parent id, clears dirty
 * state and closes the view.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement
{
    public class MasterVerificationLoginViewModel : BaseNavigationViewModel
    {
        #region Private Fileds

        private EnvironmentalManagementParameter _envParameter;
        private LogbookSignOffVerificationRequestViewModel _signOffRequest;
        private string _masterName;

        #endregion

        #region Properties

        public EnvironmentalManagementParameter EnvParameter
        {
            get { return _envParameter; }
            set { Set(() => EnvParameter, ref _envParameter, value); }
        }

        public LogbookSignOffVerificationRequestViewModel SignOffRequest
        {
            get { return _signOffRequest; }
            set { Set(() => SignOffRequest, ref _signOffRequest, value); }
        }

        public string MasterName
        {
            get { return _masterName; }
            set { Set(() => MasterName, ref _masterName, value); }
        }

        #endregion
        #region Commands

        private RelayCommand<PasswordBox> _saveCommand;
        public RelayCommand<PasswordBox> SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand<PasswordBox>(
                        p => { Save(p); },
                        CanSave));
            }
        }


        #endregion Commands

        #region Constructors

        public MasterVerificationLoginViewModel()
            : base("Verification Details", "Verification Details", null)
        {
        }

        #endregion Constructors

        #region Protected Methods

        protected override void Refresh(object parameter)
        {
            // The as-cast leaves EnvParameter null when the parameter is of another type.
            EnvParameter = parameter as EnvironmentalManagementParameter;
            // A new request is created on every refresh, so no password or ids from an earlier
            // refresh remain on it.
            SignOffRequest = new LogbookSignOffVerificationRequestViewModel(NavigationContext, false);
            SignOffRequest.UserId = VMService.ModuleService.VesselUserDetail.UsrId;
            SignOffRequest.CrewId = VMService.ModuleService.VesselUserDetail.CrewId;
            SignOffRequest.CrewIdTemp = VMService.ModuleService.VesselUserDetail.CrwIdTp;
            SignOffRequest.UserLoginId = VMService.ModuleService.VesselUserDetail.Pcnnumber;
            MasterName = VMService.ModuleService.VesselUserDetail.UserDisplayName;
            // Any property change on the request re-evaluates SaveCommand's CanExecute through
            // RaiseCommandChanges.
            SignOffRequest.PropertyChanged += RaisePropertyChanges;
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        private void RaisePropertyChanges(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        #endregion Protected Methods

        /// <summary>
        /// This always returns true, so the command stays enabled and the blank-password check is
        /// done in Save.
        /// </summary>
        private bool CanSave(PasswordBox password)
        {
            return true;
        }

        private void Save(PasswordBox password)
        {
            // A null box or a password that is empty or only whitespace gets an error alert, and
            // no service call is made.
            if (password != null && !string.IsNullOrWhiteSpace(password.Password))
            {
                // The task is not awaited, but SaveAsync handles its own exceptions and busy
                // state.
                Task task = SaveAsync(password);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Password cannot be blank.");
            }
        }

        private async Task SaveAsync(PasswordBox password)
        {
            // The password text is copied onto the request before its Entity is sent below.
            SignOffRequest.Password = password.Password;
            ReleaseCurrentCancelationToken();
            // Each save uses a newly created token, and the token from the previous call is
            // released first.
            var token = CreateCurrentCancelationToken();
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state ends
            // on success, cancellation or error.
            AddIsBusy();
            // Starting at false means a cancellation or exception skips the success branch.
            bool response = false;
            try
            {
                // A cancellation is swallowed without an alert, while any other exception shows
                // its message.
                response = await VMService.DataService.VesselEnvManService.ValidateLogbookSignOffVerification(
                             SignOffRequest.Entity, token);
            }
            catch (System.OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
            finally
            {
                RemoveIsBusy();
            }
            if (response)
            {
                // The token is the parent id followed by "CompleteSignOff". For example, ParentId
                // 42 gives "42CompleteSignOff", so only receivers registered with that token get
                // the message.
                Messenger.Default.Send(true, $"{EnvParameter.ParentId}CompleteSignOff");
                ClearAllIsDirty();
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Clears dirty state on the request, the parameter, the navigation context and that
        /// context's parent, and skips any that are null.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (SignOffRequest != null)
            {
                SignOffRequest.ClearIsDirty();
            }

            if (EnvParameter != null)
            {
                EnvParameter.ClearIsDirty();
            }

            if (NavigationContext != null)
            {
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }

                NavigationContext.ClearIsDirty();
            }
        }

        #region Public Methods

        /// <summary>
        /// Each child is cleaned up and then set to null before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (SignOffRequest != null)
            {
                SignOffRequest.Cleanup();
                SignOffRequest = null;
            }
            if (EnvParameter != null)
            {
                EnvParameter.Cleanup();
                EnvParameter = null;
            }
            base.Cleanup();
        }

        #endregion Public Methods
    }
}
