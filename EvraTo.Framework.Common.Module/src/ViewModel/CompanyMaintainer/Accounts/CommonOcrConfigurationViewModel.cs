/*
 * Runs a company's OCR configuration tab: it loads approval details, assigned customers, assigned
 * and billing email addresses and the company's OCR settings, and lets the user edit and save
 * those settings. Refresh records the company id and starts RefreshAsync, which runs the five
 * loaders at once under one shared cancellation token, and each loader publishes its result
 * through a bound property. A property-change handler on the loaded settings re-evaluates the Save
 * command, so Save is enabled only while the settings are dirty. Saving and cancelling both end by
 * discarding the settings view model and reloading it, and the two manage dialogs reload their
 * lists through callbacks.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

using EvraTo.Contracts.Shipsure.CommonOCR;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;

using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.CompanyMaintainer.Accounts;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    public partial class CommonOcrConfigurationViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        /// <summary>
        /// Set only by Refresh when it gets a parameter with an entity, and used by every loader
        /// and both manage dialogs; it stays null until the first such Refresh.
        /// </summary>
        private string _companyId;
        #region Fields

        /// <summary>
        /// Kept so OnSelected can apply the URL again for the last valid parameter; Cleanup clears
        /// it.
        /// </summary>
        CompanyMaintainerParameterWrapper _currentParameter;
        /// <summary>
        /// Set to false when approval details start loading, and set to true only when the loaded
        /// details report a service that has not expired.
        /// </summary>
        bool _isAssignedCustomerManageEnabled;

        SpecialisedObservableCollection<AssignedCustomersDetails> _assignedCustomers;
        /// <summary>
        /// Null while approval details are loading or after a cancelled load; Initialise starts it
        /// as an empty object rather than null.
        /// </summary>
        CompanyOCRDetails _cASApprovedDetails;
        SpecialisedObservableCollection<EmailAddressDetails> _assignedCustomersEmails;
        SpecialisedObservableCollection<EmailAddressDetails> _billingCompanyEmails;
        /// <summary>
        /// Replaced as a whole on every settings load rather than updated in place, so Save and
        /// Cancel always work on the newest instance.
        /// </summary>
        CompanySettingDetailsViewModel _settings;

        #endregion


        public CommonOcrConfigurationViewModel(INavigationContext navigationContext) : base(navigationContext, "OCR CONFIGURATION", false)
        {
        }

        #region Commands

        /// <summary>
        /// The command fields are created on first access by their getters; Cleanup nulls them, so
        /// a later getter call builds a new command.
        /// </summary>
        RelayCommand _assignedEmailManageCommand;
        RelayCommand _assignedCustomersManageCommand;
        RelayCommand _saveCommand;
        RelayCommand _cancelCommand;

        /// <summary>
        /// Gets the AssignedEmailManageCommand.
        /// </summary>
        public RelayCommand AssignedEmailManageCommand
        {
            get
            {
                return _assignedEmailManageCommand ?? (_assignedEmailManageCommand = new RelayCommand(AssignedEmailManage));
            }
        }

        /// <summary>
        /// Gets the AssignedCustomersManageCommand.
        /// </summary>
        public RelayCommand AssignedCustomersManageCommand
        {
            get
            {
                return _assignedCustomersManageCommand ?? (_assignedCustomersManageCommand = new RelayCommand(AssignedCustomersManage));
            }
        }

        /// <summary>
        /// Gets the SaveCommand.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // CanSaveSettings is re-evaluated only when RaiseCommandChanges calls
                // RaiseCanExecuteChanged, which happens on any property change of the current
                // Settings.
                return _saveCommand ?? (_saveCommand = new RelayCommand(SaveSettings, CanSaveSettings));
            }
        }

        /// <summary>
        /// Gets the CancelCommand.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(CancelSettings));
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The collections are created before base.Initialise so that bindings see empty lists
        /// rather than null before the first load.
        /// </summary>
        public override void Initialise()
        {
            AssignedCustomers = new SpecialisedObservableCollection<AssignedCustomersDetails>();
            AssignedCustomerEmails = new SpecialisedObservableCollection<EmailAddressDetails>();
            BillingCompanyEmails = new SpecialisedObservableCollection<EmailAddressDetails>();
            CASApprovedDetails = new CompanyOCRDetails();

            base.Initialise();
        }


        /// <summary>
        /// A null parameter or entity leaves _currentParameter and _companyId unchanged but still
        /// reloads, so the last valid company is loaded again, or a null id is used if no valid
        /// parameter has been seen yet.
        /// </summary>
        public override void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            if (parameter != null && parameter.Entity != null)
            {
                _currentParameter = parameter;
                CallSetURL(parameter);

                _companyId = parameter.Entity.CmpId;
            
            }

            // The task is discarded, so Refresh returns before loading finishes and the view fills
            // in as each loader completes.
            _ = RefreshAsync();
        }

        /// <summary>
        /// The URL is applied again on each selection of the tab, using the parameter stored by the
        /// last valid Refresh.
        /// </summary>
        protected override void OnSelected()
        {
            if (_currentParameter != null && _currentParameter.Entity != null)
            {
                CallSetURL(_currentParameter);
            }

            base.OnSelected();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The dialog works on the current _companyId and calls RefreshAssignedEmailAfterSave when
        /// it saves, so the list reloads without a full refresh.
        /// </summary>
        private void AssignedEmailManage()
        {
            VMService.ModuleNavigationService.AccountMaintenance
                .NavigateAddEditAssignedEmailDialogView(NavigationContext, _companyId, RefreshAssignedEmailAfterSave);
        }

        private void AssignedCustomersManage()
        {
            VMService.ModuleNavigationService.AccountMaintenance
                   .NavigateAddEditAssignedCustomersDialogView(NavigationContext, _companyId, RefreshAssignedCustomersAfterSave);
        }

        /// <summary>
        /// Releasing the previous token before creating a new one lets loaders from an earlier
        /// refresh see cancellation after their service call returns and drop their results.
        /// WhenAll waits for all five loaders, which run concurrently.
        /// </summary>
        private async Task RefreshAsync()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            await Task.WhenAll(GetCASApprovedDetailsAsync(token),
                               GetAssignedCustomersDetailsAsync(token),
                               GetAssignedEmailsDetailsAsyc(token),
                               GetBiliingEmailsDetailsAsync(token),
                               GetCompanySettingsAsync(token));

            RemoveIsBusy();
        }

        /// <summary>
        /// Dialog callback: the current list is cleared in place so the view empties at once, then
        /// it is fetched again without a token. A null result leaves the list empty, and a
        /// cancellation returns with the list cleared.
        /// </summary>
        private async void RefreshAssignedCustomersAfterSave()
        {
            if (AssignedCustomers != null && AssignedCustomers.Any())
                AssignedCustomers.Clear();

            List<AssignedCustomersDetails> result = null;
            try
            {
                result = await VMService.DataService.ShipsureMaintainerService.GetAssignedCustomerDetailsByCompanyId(_companyId);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                AssignedCustomers = new SpecialisedObservableCollection<AssignedCustomersDetails>(result);
            }
        }

        /// <summary>
        /// Same flow as the customers callback, with the email type descriptions filled in before
        /// the new collection is published.
        /// </summary>
        private async void RefreshAssignedEmailAfterSave()
        {
            if (AssignedCustomerEmails != null && AssignedCustomerEmails.Any())
                AssignedCustomerEmails.Clear();

            List<EmailAddressDetails> result = null;

            try
            {
                result = await VMService.DataService.ShipsureMaintainerService.GetOCRAssignedEmailAddressByCompanyId(_companyId);

                if (result != null)
                {
                    foreach (EmailAddressDetails oEmailAddress in result)
                    {
                        // Only the Domain and Email key values get a description; an address with
                        // any other TypeId keeps its existing TypeDescription.
                        if (oEmailAddress.TypeId == EmailType.Domain.GetKeyValue())
                        {
                            oEmailAddress.TypeDescription = EmailType.Domain.GetDescription();
                        }

                        if (oEmailAddress.TypeId == EmailType.Email.GetKeyValue())
                        {
                            oEmailAddress.TypeDescription = EmailType.Email.GetDescription();
                        }

                    }
                }

            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                AssignedCustomerEmails = new SpecialisedObservableCollection<EmailAddressDetails>(result);
            }
        }

        /// <summary>
        /// The request carries a one-item id list, and the token goes straight to CompanyAPI. A
        /// cancelled call leaves result null, so the else branch still installs a blank Settings.
        /// </summary>
        private async Task GetCompanySettingsAsync(CancellationToken token)
        {
            var companyOcrRequest = new EvraTo.Framework.Common.Model.Company.NodeJs.CompanyOcrRequest();
            companyOcrRequest.CompanyIDs = new List<string> { _companyId };

            List<CompanySettingDetails> result = null;

            try
            {
                result = await VMService.DataService.CompanyAPI.GetOcrSettingDetails(companyOcrRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // FirstOrDefault returns null when no entry matches _companyId, and that null is
                // passed on to the view model constructor.
                CompanySettingDetails companySetting = result.FirstOrDefault(x => x.CompanyId == _companyId);
                Settings = new CompanySettingDetailsViewModel(companySetting, NavigationContext);
                // The handler is attached both to settings loaded from the service and to the
                // blank instance created in the else branch.
                Settings.PropertyChanged += Settings_PropertyChanged;
            }
            else
            {
                Settings = new CompanySettingDetailsViewModel(NavigationContext);
                Settings.PropertyChanged += Settings_PropertyChanged;
            }

        }

        /// <summary>
        /// Only SaveCommand depends on Settings; if it has not been created yet there is nothing to
        /// notify.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

        }

        /// <summary>
        /// The details are cleared and the manage action disabled before the call, so stale values
        /// from the previous company are not shown while loading; a cancelled load leaves them null
        /// and false.
        /// </summary>
        private async Task GetCASApprovedDetailsAsync(CancellationToken token)
        {
            if (CASApprovedDetails != null)
            {
                CASApprovedDetails = null;
            }

            IsAssignedCustomerManageEnabled = false;

            CompanyOCRDetails result = null;

            try
            {
                // The token is not passed to this call, so it is checked once the call returns; the
                // other ShipsureMaintainerService loaders check it the same way.
                result = await VMService.DataService.ShipsureMaintainerService.GetCASApprovedDetailsByCompanyId(_companyId);
                token.ThrowIfCancellationRequested();
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                CASApprovedDetails = result;
                // Example: details with IsServiceExpired true load and display, but
                // IsAssignedCustomerManageEnabled stays false.
                IsAssignedCustomerManageEnabled = !result.IsServiceExpired;
            }
        }

        /// <summary>
        /// The list is cleared in place before the fetch; on cancellation it stays empty, and on
        /// success it is replaced by a new collection.
        /// </summary>
        private async Task GetBiliingEmailsDetailsAsync(CancellationToken token)
        {
            if (BillingCompanyEmails != null && BillingCompanyEmails.Any())
                BillingCompanyEmails.Clear();

            List<EmailAddressDetails> result = null;
            try
            {
                result = await VMService.DataService.ShipsureMaintainerService.GetOCRBillingCompanyEmailAddressByCompanyId(_companyId);
                token.ThrowIfCancellationRequested();

            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                BillingCompanyEmails = new SpecialisedObservableCollection<EmailAddressDetails>(result);
            }
        }

        /// <summary>
        /// The token is checked before the type descriptions are mapped, so a cancelled load
        /// neither changes the returned items nor publishes them.
        /// </summary>
        private async Task GetAssignedEmailsDetailsAsyc(CancellationToken token)
        {
            if (AssignedCustomerEmails != null && AssignedCustomerEmails.Any())
                AssignedCustomerEmails.Clear();

            List<EmailAddressDetails> result = null;

            try
            {
                result = await VMService.DataService.ShipsureMaintainerService.GetOCRAssignedEmailAddressByCompanyId(_companyId);
                token.ThrowIfCancellationRequested();

                if (result != null)
                {
                    foreach (EmailAddressDetails oEmailAddress in result)
                    {
                        if (oEmailAddress.TypeId == EmailType.Domain.GetKeyValue())
                        {
                            oEmailAddress.TypeDescription = EmailType.Domain.GetDescription();
                        }

                        if (oEmailAddress.TypeId == EmailType.Email.GetKeyValue())
                        {
                            oEmailAddress.TypeDescription = EmailType.Email.GetDescription();
                        }

                    }
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                AssignedCustomerEmails = new SpecialisedObservableCollection<EmailAddressDetails>(result);
            }
        }

        /// <summary>
        /// Same pattern as the email loaders: clear in place, fetch, check the token, then replace
        /// the collection only when a result arrived.
        /// </summary>
        private async Task GetAssignedCustomersDetailsAsync(CancellationToken token)
        {
            if (AssignedCustomers != null && AssignedCustomers.Any())
                AssignedCustomers.Clear();

            List<AssignedCustomersDetails> result = null;
            try
            {
                result = await VMService.DataService.ShipsureMaintainerService.GetAssignedCustomerDetailsByCompanyId(_companyId);
                token.ThrowIfCancellationRequested();
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                AssignedCustomers = new SpecialisedObservableCollection<AssignedCustomersDetails>(result);
            }
        }

        /// <summary>
        /// False while Settings is null, which includes the time between RefreshSettingsTab nulling
        /// it and the reload finishing.
        /// </summary>
        private bool CanSaveSettings()
        {
            return Settings != null && Settings.IsDirty;
        }

        /// <summary>
        /// Nothing runs unless Settings.Validate passes. Creating a new token cancels any loaders
        /// still running from RefreshAsync. A cancelled update leaves result false and so shows the
        /// failure alert.
        /// </summary>
        private async void SaveSettings()
        {
            if (Settings.Validate())
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AddIsBusy();

                bool result = false;
                try
                {
                    // The API takes a list, so the single edited entity is wrapped in a one-item
                    // list.
                    result = await VMService.DataService.CompanyAPI.UpdateCompanyOcrSettings(new List<CompanySettingDetails>() { Settings.Entity }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, string.Format("{0} saved sucessfully.", "Company Settings"));
                    // A successful save reloads the settings, so the tab shows the stored values
                    // and the new instance starts clean.
                    RefreshSettingsTab();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, string.Format("{0} save failed.", "Company Settings"));
                }
            }
        }

        /// <summary>
        /// Edits are discarded by clearing the dirty state and reloading the settings from the
        /// service rather than by undoing changes in place.
        /// </summary>
        private void CancelSettings()
        {
            if (NavigationContext != null && Settings != null)
            {
                RemoveIsDirty();
                RefreshSettingsTab();
            }
        }

        /// <summary>
        /// Does nothing when Settings is already null. Otherwise the old instance is cleaned up and
        /// dropped, and the new token cancels any other pending loaders before the settings are
        /// fetched again.
        /// </summary>
        private async void RefreshSettingsTab()
        {
            if (Settings != null)
            {
                Settings.Cleanup();
                Settings = null;

                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();

                await GetCompanySettingsAsync(token);
            }

        }

        #endregion


        #region Dispose methods

        /// <summary>
        /// Collections are cleared before they are nulled so any view still bound to them empties.
        /// Settings gets its own Cleanup, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (AssignedCustomers != null)
            {
                AssignedCustomers.Clear();
                AssignedCustomers = null;
            }

            if (AssignedCustomerEmails != null)
            {
                AssignedCustomerEmails.Clear();
                AssignedCustomerEmails = null;
            }

            if (BillingCompanyEmails != null)
            {
                BillingCompanyEmails.Clear();
                BillingCompanyEmails = null;
            }

            if (CASApprovedDetails != null)
            {
                CASApprovedDetails = null;
            }

            if (_assignedEmailManageCommand != null)
                _assignedEmailManageCommand = null;

            if (_assignedCustomersManageCommand != null)
                _assignedCustomersManageCommand = null;

            if (Settings != null)
            {
                Settings.Cleanup();
                Settings = null;
            }

            _saveCommand = null;
            _cancelCommand = null;

            _currentParameter = null;

            base.Cleanup();
        }

        #endregion


        public SpecialisedObservableCollection<AssignedCustomersDetails> AssignedCustomers
        {
            get { return _assignedCustomers; }
            set
            {
                _assignedCustomers = value;
                RaisePropertyChanged(() => AssignedCustomers);
            }
        }

        public SpecialisedObservableCollection<EmailAddressDetails> BillingCompanyEmails
        {
            get { return _billingCompanyEmails; }
            set
            {
                _billingCompanyEmails = value;
                RaisePropertyChanged(() => BillingCompanyEmails);
            }
        }

        public CompanyOCRDetails CASApprovedDetails
        {
            get { return _cASApprovedDetails; }
            set
            {
                _cASApprovedDetails = value;
                RaisePropertyChanged(() => CASApprovedDetails);
            }
        }

        public bool IsAssignedCustomerManageEnabled
        {
            get { return _isAssignedCustomerManageEnabled; }
            set
            {
                _isAssignedCustomerManageEnabled = value;
                RaisePropertyChanged(() => IsAssignedCustomerManageEnabled);
            }
        }

        public CompanySettingDetailsViewModel Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
                RaisePropertyChanged(() => Settings);
            }
        }

        public SpecialisedObservableCollection<EmailAddressDetails> AssignedCustomerEmails
        {
            get { return _assignedCustomersEmails; }
            // Unlike the other properties, Set raises PropertyChanged only when the new reference
            // differs from the stored one.
            set { Set(() => AssignedCustomerEmails, ref _assignedCustomersEmails, value); }
        }

        /// <summary>
        /// Any property change on the current Settings, including its dirty flag, re-evaluates
        /// whether Save can run.
        /// </summary>
        private void Settings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }
    }

}
