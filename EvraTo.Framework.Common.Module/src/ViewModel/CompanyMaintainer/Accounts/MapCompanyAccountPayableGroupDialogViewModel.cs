using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.ProcurementMaintenance.ViewModel.Start.CompanyMaintainer;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    /// <summary>
    /// ViewModel for the map company account payable group dialog options.
    /// </summary>
    public partial class MapCompanyAccountPayableGroupDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the action invoked after a successful save.
        /// </summary>
        private Action _onSave;              

        /// <summary>
        /// Holds parameters.
        /// </summary>        
        private string _companyId;

        /// <summary>
        /// Backing field for account payable group select list collection.
        /// </summary>
        private AccountPayableGroupDetailsCollectionViewModel _accountPayableGroupDetailsList;

        /// <summary>
        /// Save command.
        /// </summary>        
        private RelayCommand _saveCommand;

        /// <summary>
        /// Cancel command.
        /// </summary>
        private RelayCommand _cancelCommand;

        #region Commands

        /// <summary>
        /// Gets save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access, so RaiseCommandChanges has nothing to refresh until the
                // view has read the command.
                return this._saveCommand ?? (this._saveCommand = new RelayCommand(this.Save, this.CanSave));
            }
        }

        /// <summary>
        /// Gets cancel command.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return this._cancelCommand ?? (this._cancelCommand = new RelayCommand(this.Cancel, this.CanCancel));
            }
        }

        #endregion

        /// <summary>
        /// Initialises the instance.
        /// </summary>
        protected override void Initialise()
        {
            this.AccountPayableGroupDetailsList = new AccountPayableGroupDetailsCollectionViewModel(this.NavigationContext);
            // Selection changes in the list are routed to this view model so command state can
            // follow them.
            this.AccountPayableGroupDetailsList.OnSelectedItemChanged += this.AccountList_IsSelectedItemChanged;                                            

            if (this.NavigationContext != null)
            {                
                // The subscription is undone in Cleanup; removing one without the other would leak
                // or miss dirty notifications.
                this.NavigationContext.IsDirtyChanged += this.NavigationContext_IsDirtyChanged;
            }

            base.Initialise();
        }

        /// <summary>
        /// Responsible for refresh logic.
        /// </summary>
        /// <param name="parameter">Parameter.</param>
        /// <returns>Awaitable task.</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Parameters are read before anything else so the company id used below belongs to
            // this refresh.
            this.ExtractParameters(parameter);

            // marks NavigationContext as clean
            this.NavigationContext.ClearIsDirty();
            // marks AccountPayableGroupDetailsList as clean
            this.AccountPayableGroupDetailsList.ClearIsDirty();
            
            // Without a company id the list stays as it is and nothing is fetched.
            if (!string.IsNullOrWhiteSpace(this._companyId))
            {
                // Any load still running from an earlier refresh is cancelled before a new token
                // is issued.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                await this.SetAccountPayableGroupByCompanyAsync(token);
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this._saveCommand != null)
            {
                this._saveCommand.RaiseCanExecuteChanged();
            }

            if (this._cancelCommand != null)
            {
                this._cancelCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        
       /// <summary>
        /// Async helper to get the Account Payable groups from server.
        /// </summary>        
        /// <param name="token">The Cancellation token.</param>
        /// <returns>Awaitable task.</returns>
        private async Task SetAccountPayableGroupByCompanyAsync(CancellationToken token)
        {
            List<AccountPayableGroupDetails> data = new List<AccountPayableGroupDetails>();
            this.AddIsBusy();

            try
            {
                // The token is not handed to the service call, so cancelling it does not stop this
                // request.
                data = await this.VMService.DataService.ShipsureMaintainerService.GetAccountPayableGroupsForMap(this._companyId);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The service may return null or nothing; either way the list is left untouched.
            if (data != null && data.Any())
            {
                // Only groups not yet assigned to a company are offered, and results are appended,
                // not replacing existing items.
                this.AccountPayableGroupDetailsList.AddRange(data.Where(x => x.IsAssignedToCompany == false)
                                                                 .Select(y => new AccountPayableGroupDetailsViewModel(y, this.NavigationContext)));
            }
        }

        /// <summary>
        /// This event occurs whenever an item is added to or removed from the Account list Popup collection.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Notify collection changed event arguments.</param>
        private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Checking IsDirty first avoids adding dirtiness again on every collection change.
            if (this.AccountPayableGroupDetailsList != null && !this.AccountPayableGroupDetailsList.IsDirty)
            {
                this.AccountPayableGroupDetailsList.AddIsDirty();
            }

            this.RaiseCommandChanges();
        }

        #region Extract Local Variables

        /// <summary>
        /// Extract parameters.
        /// </summary>
        /// <param name="parameter">Parameter</param>
        private void ExtractParameters(object parameter)
        {            
            // Reset first so a parameter of the wrong type leaves no company id from a previous
            // refresh; the save callback is not reset and keeps its last value.
            this._companyId = null;

            if (parameter != null && parameter is System.Collections.Generic.Dictionary<string, object>)
            {
                var dic = parameter as System.Collections.Generic.Dictionary<string, object>;
                // Both keys must be present with the given types; a missing key or a value of
                // another type throws here.
                this._companyId = (string)dic["CompanyId"];
                this._onSave = (Action)dic["ActionDetail"];
            }
        }
        #endregion

        /// <summary>
        /// Check whether cancel can be performed.
        /// </summary>
        /// <returns>A flag whether cancel can be performed or not.</returns>
        private bool CanCancel()
        {
            // Cancel is only offered when the navigation context has unsaved changes.
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        /// <summary>
        /// Closes the dialog; unsaved changes are abandoned only after the user confirms.
        /// </summary>
        private void Cancel()
        {
            if (this.NavigationContext != null && this.NavigationContext.IsDirty)
            {
                var parameters = new DialogParameters()
                {
                    Content = "Do you want to abandon your unsaved changes?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                        if (!Equals(value, true))
                            return;

                        this.ClearIsDirty();
                        this.Close();
                    }
                };

                this.VMService.DialogService.Confirm(parameters);
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// A new selection in the account list changes whether the commands can run.
        /// </summary>
        private void AccountList_IsSelectedItemChanged(AccountPayableGroupDetailsViewModel item)
        {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Save and cancel follow the dirty state of the navigation context.
        /// </summary>
        private void NavigationContext_IsDirtyChanged(object sender, EventArgs e)
        {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Check whether save can be performed.
        /// </summary>
        /// <returns>A flag whether save can be performed or not.</returns>
        private bool CanSave()
        {
            // Save is enabled by the list being dirty, but Save itself also needs a selected item
            // and does nothing without one.
            return this.AccountPayableGroupDetailsList != null &&
                   this.AccountPayableGroupDetailsList.IsDirty;
        }

        /// <summary>
        /// Saves the instance.
        /// </summary>
        private void Save()
        {
            if (this.AccountPayableGroupDetailsList != null && 
                this.AccountPayableGroupDetailsList.SelectedItem != null)
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                // Only the single selected group is sent, wrapped in a one-item list as the
                // request expects.
                List<AccountPayableGroupDetails> data = new List<AccountPayableGroupDetails>() { this.AccountPayableGroupDetailsList.SelectedItem.Entity };
                // The task is started but not awaited, so exceptions other than cancellation are
                // not observed here.
                var task = this.SaveAccountPayableGroupForSaveAsync(data, this._companyId, token);
            }
        }

        /// <summary>
        /// Saves the company account payable group asynchronously
        /// </summary>
        /// <param name="token">The Cancellation token.</param>
        /// <returns>Awaitable task.</returns>
        public async Task SaveAccountPayableGroupForSaveAsync(List<AccountPayableGroupDetails> payscalesListForSave, string companyId, CancellationToken token)
        {
            // Stays false if the call is cancelled, so a cancelled save reports the error message.
            bool result = false;

            if (payscalesListForSave != null)
            {
                this.AddIsBusy();
                
                try
                {
                    result = await this.VMService.DataService.ShipsureMaintainerService.SaveCompanyAccountPayableGroup(new SaveCompanyAccountPayableRequest()
                    {
                        CompanyId = companyId,    
                        AccountPayableGroupDetailsList = payscalesListForSave
                    });
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // The callback runs before the dirty state is cleared and the dialog closes, so
                // the caller refreshes while this instance is still alive.
                if (result)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Information, "Company account payable group details saved successfully.");

                    if (this._onSave != null)
                    {
                        this._onSave();
                    }

                    this.ClearIsDirty();
                    this.CloseAfterSave();
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Company account payable group details could not be saved.");
                }
            }
        }
        
        /// <summary>
        /// Releases resources.
        /// </summary>
        public override void Cleanup()
        {
            if (this._accountPayableGroupDetailsList != null)
            {
                this._accountPayableGroupDetailsList.Cleanup();
                // Nulling the field makes the null checks in CanSave and Save return false after
                // cleanup.
                this._accountPayableGroupDetailsList = null;
            }
            
            if (this.NavigationContext != null)
            {
                // Matches the subscription made in Initialise so the context no longer holds a
                // reference to this view model.
                this.NavigationContext.IsDirtyChanged -= this.NavigationContext_IsDirtyChanged;
            }

            this._saveCommand = null;
            this._cancelCommand = null;

            base.Cleanup();
        }

        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }

        public AccountPayableGroupDetailsCollectionViewModel AccountPayableGroupDetailsList
        {
            get { return _accountPayableGroupDetailsList; }
            set
            {
                _accountPayableGroupDetailsList = value;
                RaisePropertyChanged(() => AccountPayableGroupDetailsList);
            }
        }
    }
}
