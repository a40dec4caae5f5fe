/*
 * Edits the HUB setup record. It loads the record from the replication API into a
 * HUBSetupDetailViewModel, collects a mail password through two password boxes and saves the
 * record back. The password texts are copied from the PasswordBox passed as each command's
 * parameter into _normalPassword and _confirmPassword. Property changes on the detail view model
 * and its dirty flag decide whether SaveCommand can run. Saving checks the two passwords and
 * validates the detail. It writes the password into the entity only when one was entered, then
 * reports the result and closes the view.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.SpecialUtilities
{
    public class HUBSetupViewModel : BaseNavigationViewModel
    {

        #region constructor
        /// <summary>
        /// Outside design mode nothing is loaded here; only in design mode does the constructor
        /// call Initialise itself.
        /// </summary>
        public HUBSetupViewModel()
         : base("HUB Setup", "HUB Setup", null)
        {
            if (IsInDesignMode)
            {
                Initialise();
            }
        }

        #endregion

        #region private variables
        /// <summary>
        /// Hold the raw text of the two password boxes; they are read only by
        /// EmailConfirmPasswordChanged and SaveHubSetup.
        /// </summary>
        private string _normalPassword;
        private string _confirmPassword;
        private RelayCommand _saveCommand;

        #endregion

        #region Commands
        public RelayCommand<PasswordBox> OnEmailPasswordChangedCommand => _onEmailPasswordChangedCommand ?? (_onEmailPasswordChangedCommand = new RelayCommand<PasswordBox>(EmailPasswordChanged));
        private RelayCommand<PasswordBox> _onEmailPasswordChangedCommand;

        public RelayCommand<PasswordBox> OnEmailConfirmPasswordChangedCommand => _onEmailConfirmPasswordChangedCommand ?? (_onEmailConfirmPasswordChangedCommand = new RelayCommand<PasswordBox>(EmailConfirmPasswordChanged));
        private RelayCommand<PasswordBox> _onEmailConfirmPasswordChangedCommand;
        #endregion

        #region Public Properties

        private HUBSetupDetailViewModel _setupDetails;

        public HUBSetupDetailViewModel SetupDetails
        {
            get { return _setupDetails; }

            set
            {
                // Set returns true only when the instance actually changes, so replacing the
                // detail view model re-evaluates SaveCommand.
                if (Set(() => SetupDetails, ref _setupDetails, value))
                {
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
        #endregion

        #region Private Methods

        /// <summary>
        /// Only stores the text; unlike the confirm box it neither marks the details dirty nor
        /// raises an alert.
        /// </summary>
        private void EmailPasswordChanged(PasswordBox passwordBox)
        {
            _normalPassword = passwordBox.Password;
        }
        /// <summary>
        /// Runs on every change of the confirm box. Any non-null value marks the details dirty so
        /// CanSave can enable Save. For example, confirm "a" with an empty password gives "Please
        /// enter password", and password "abc" with confirm "a" gives the mismatch alert, repeated
        /// on each change until the texts match.
        /// </summary>
        private void EmailConfirmPasswordChanged(PasswordBox passwordBox)
        {
            _confirmPassword = passwordBox.Password;
            if (_confirmPassword != null && SetupDetails != null)
            {
                SetupDetails.AddIsDirty();
            }
            if (!string.IsNullOrWhiteSpace(_confirmPassword) && string.IsNullOrWhiteSpace(_normalPassword))
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Please enter password");
            }
            else if (!string.IsNullOrWhiteSpace(_confirmPassword) && !string.IsNullOrWhiteSpace(_normalPassword) && _normalPassword != _confirmPassword)
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Password and Confirm password do not match.");
            }
        }
        private void SetupDetails_PropertyChanged(object sender, PropertyChangedEventArgs evenetArgument)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Save is enabled when this view model or the loaded detail is dirty; a null detail counts
        /// as not dirty.
        /// </summary>
        private bool CanSave()
        {
            return IsDirty || (SetupDetails != null && SetupDetails.IsDirty);
        }

        /// <summary>
        /// Starts the save without awaiting it; the returned task is held only in a local.
        /// </summary>
        private void Save()
        {
            var taskSave = SaveHubSetup();
        }

        /// <summary>
        /// Runs only with a loaded entity. Validate is called first, but its result is checked
        /// after the password rules, so a password alert returns before any validation outcome is
        /// acted on. A confirm text alone gives "Please enter password", a password alone gives
        /// "Confirm password is mandatory", and two different texts give the mismatch alert; both
        /// blank pass.
        /// </summary>
        private async Task SaveHubSetup()
        {
            bool result = false;
            if (SetupDetails != null && SetupDetails.Entity != null)
            {
                var isEntityValidated = SetupDetails.Validate();
                if (!string.IsNullOrWhiteSpace(_confirmPassword) && string.IsNullOrWhiteSpace(_normalPassword))
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Please enter password");
                    return;
                }
                if (string.IsNullOrWhiteSpace(_confirmPassword) && !string.IsNullOrWhiteSpace(_normalPassword))
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Confirm password is mandatory");
                    return;
                }
                else if (!string.IsNullOrWhiteSpace(_confirmPassword) && !string.IsNullOrWhiteSpace(_normalPassword) && _normalPassword != _confirmPassword)
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Password and Confirm password do not match.");
                    return;
                }
                // When validation fails nothing further happens here.
                if (isEntityValidated)
                {
                    // A blank password leaves MailPassword as loaded, which GetHUBSetupDetail set
                    // to null.
                    if (!string.IsNullOrWhiteSpace(_normalPassword))
                    {
                        SetupDetails.Entity.MailPassword = _normalPassword;
                    }
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    AddIsBusy();
                    try
                    {

                        // A cancelled call is swallowed and leaves result false, so it is reported
                        // as a failure.
                        result = await VMService.DataService.ReplicationCoreAPI.SaveHUBSetupDetail(SetupDetails.Entity, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    if (result)
                    {
                        VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Info, "HUB setup updated successfully.");

                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "HUB setup updation failed!");
                    }
                    // Dirty state is cleared and the view closed after either outcome.
                    ClearIsDirty();
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Replaces SetupDetails with the loaded record, clearing MailPassword so the stored
        /// password is neither shown nor sent back unless a new one is typed. If the call is
        /// cancelled, the fresh empty HUBSetupDetail is used instead; only a null response keeps
        /// the existing SetupDetails.
        /// </summary>
        private async Task GetHUBSetupDetail()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            HUBSetupDetail configurationDetail = new HUBSetupDetail();
            try
            { 
                configurationDetail = await VMService.DataService.ReplicationCoreAPI.GetHUBSetupDetail(CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if(configurationDetail != null)
            {
                configurationDetail.MailPassword = null;
                SetupDetails = new HUBSetupDetailViewModel(configurationDetail, NavigationContext);
            }
           
        }

        #endregion PrivateMethods

        #region Base Methods
        /// <summary>
        /// An empty detail is assigned first so SetupDetails has a value while loading. The
        /// PropertyChanged handler is attached only after the load, to the instance
        /// GetHUBSetupDetail left in place.
        /// </summary>
        protected override async void Initialise()
        {            
            SetupDetails = new HUBSetupDetailViewModel(new HUBSetupDetail(), NavigationContext);
            await GetHUBSetupDetail();
            SetupDetails.PropertyChanged += SetupDetails_PropertyChanged;
        }

        /// <summary>
        /// Checks the field rather than the property so that raising the change does not create the
        /// command.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Detaches the handler before cleaning the detail, and nulls the lazily built commands so
        /// their getters would build new ones.
        /// </summary>
        public override void Cleanup()
        {
            if(_setupDetails != null)
            {
                _setupDetails.PropertyChanged -= SetupDetails_PropertyChanged;
                _setupDetails.Cleanup();
            }
           
            _saveCommand = null;
            _onEmailPasswordChangedCommand = null;
            _onEmailConfirmPasswordChangedCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
