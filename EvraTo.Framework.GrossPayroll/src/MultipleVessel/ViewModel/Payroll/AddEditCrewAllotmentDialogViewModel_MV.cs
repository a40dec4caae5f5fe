using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Threading.Tasks;
using System.Threading;
using System.ComponentModel;
using EvraTo.Framework.Common.Module;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    /// <summary>
    /// Class AddEditCrewAllotmentDialogViewModel.
    /// Implements the <see cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class AddEditCrewAllotmentDialogViewModel_MV : BaseNavigationViewModel
    {
        #region Properties
        /// <summary>
        /// The allotment bank details
        /// </summary>
        private CrewAllotmentBankDetailsWrapperViewModel _allotmentDetails;

        /// <summary>
        /// The countries
        /// </summary>
        private List<Lookup> _countries;

        /// <summary>
        /// The currency
        /// </summary>
        private List<Lookup> _currencyList;
        /// <summary>
        /// Whether the dialog window is shown
        /// </summary>
        private bool _isExpanded;

        /// <summary>
        /// The transaction date of the allotment
        /// </summary>
        private DateTime? _transactionDate;

        /// <summary>  
        /// Gets or sets allotment details data.
        /// </summary>
        /// <value>The allotment details.</value>
        public CrewAllotmentBankDetailsWrapperViewModel AllotmentDetails
        {
            get
            {
                return _allotmentDetails;
            }
            set
            {
                Set(() => AllotmentDetails, ref _allotmentDetails, value);
            }
        }

        /// <summary>
        /// Returns/Sets the country list
        /// </summary>
        public List<Lookup> Countries
        {
            get
            {
                return _countries;
            }

            set { Set(() => Countries, ref _countries, value); }
        }

        public List<Lookup> CurrencyList
        {
            get { return _currencyList; }
            set
            {
                Set(() => CurrencyList, ref _currencyList, value);
            }
        }
        /// <summary>
        /// Returns/sets the value whether the dialog window is shown
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }
        /// <summary>  
        /// Returns/Sets cancel command
        /// </summary>
        private RelayCommand _cancelCommand;

        /// <summary>  
        /// Returns/Sets save command
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>  
        /// Returns/Sets cancel command
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand
                    ?? (_cancelCommand = new RelayCommand(Cancel));
            }
        }

        /// <summary>  
        /// Returns/Sets save command
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(
                                          Save, CanSave));
            }
        }
        #endregion

        #region Constructor
        /// <summary>  
        /// Default constructor, used for designer support  
        /// </summary>  
        public AddEditCrewAllotmentDialogViewModel_MV()
          : base("Crew Bank Allotments", "Crew Bank Allotments", null)
        {
            if (IsInDesignMode)
            {
                // For desing mode
            }

        }

        /// <summary>
        /// Parameterized the constructor of <see cref="AddEditCrewAllotmentDialogViewModel_MV"/>
        /// </summary>
        /// <param name="allotmentId"></param>
        /// <param name="transactionDate"></param>
        /// <param name="navigationContext"></param>
        public AddEditCrewAllotmentDialogViewModel_MV(string allotmentId, DateTime? transactionDate, INavigationContext navigationContext)
            : base("Crew Bank Allotments", "Crew Bank Allotments", navigationContext, null)
        {
            // Without a transaction date, today's date with no time is used, so Save always has a
            // value for _transactionDate.Value.
            if (transactionDate.HasValue)
                this._transactionDate = new DateTime?(transactionDate.Value);
            else
                this._transactionDate = new DateTime?(System.DateTime.Now.Date);
            // Loading starts from the constructor and is not awaited; the lookups and data fill in
            // after the dialog is built.
            Initialised(allotmentId);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Refreshes the window based on paramater.
        /// </summary>
        /// <param name="parameter">parameter passed from the Main window</param>
        protected override void Refresh(object parameter)
        {
            base.Refresh(parameter);
        }

        /// <summary>
        /// Loads the lookups and then the allotment data.
        /// </summary>
        /// <param name="allotmentId">Id of the allotment to load</param>
        private async void Initialised(string allotmentId)
        {
            // One token covers both lookup calls, so cancelling it stops the currency and country
            // loads together.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // Lookups load before the allotment so the bound country and currency lists are
                // ready when the details appear.
                await Task.WhenAll(GetAccountCurrency(token), GetCountries(token));
            }
            catch (OperationCanceledException) { }
            // Called outside a finally, so an exception other than cancellation leaves the busy
            // counter raised.
            RemoveIsBusy();

            await GetAllotmentData(allotmentId);
        }

        private async Task GetAllotmentData(string allotmentId)
        {
            CrewAllotmentBankDetails data = new CrewAllotmentBankDetails();
            AddIsBusy();
            try
            {
                // If the request is cancelled, data keeps the empty instance made above, so an
                // empty allotment is shown rather than nothing.
                data = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllotmentDetail(allotmentId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }

            if (data != null)
            {
                // The wrapper is built only for a non-null result; with null, AllotmentDetails
                // stays unset and Save stays disabled.
                AllotmentDetails = new CrewAllotmentBankDetailsWrapperViewModel(data, this.NavigationContext, true);
                // Dirty tracking is started after the loaded values are in place, so loading alone
                // does not enable Save.
                AllotmentDetails.SetStartMarkDirty();
                // Each property edit re-checks CanSave so Save becomes available as soon as the
                // details turn dirty.
                AllotmentDetails.PropertyChanged += AllotmentDetails_PropertyChanged;
            }
            RemoveIsBusy();
        }

        private void AllotmentDetails_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// On close of the window
        /// </summary>
        /// <returns></returns>
        public override bool CanClose()
        {
            return base.CanClose();
        }

        /// <summary>  
        /// Used to discard changes to the data  
        /// </summary>  
        private void Cancel()
        {
            // Dirty flags are cleared before the details are dropped so closing asks no
            // unsaved-changes question.
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            if (AllotmentDetails != null)
                AllotmentDetails.ClearIsDirty();
            AllotmentDetails = null;
            // Setting IsExpanded to false hides the dialog; Save calls this same method after
            // success to close it.
            IsExpanded = false;
        }

        /// <summary>  
        /// Determines whether this instance can save.  
        /// </summary>  
        /// <returns><c>true</c> if this instance can save; otherwise, <c>false</c>.</returns>  
        private bool CanSave()
        {
            // Save needs loaded details with at least one change.
            return AllotmentDetails != null && AllotmentDetails.IsDirty;
        }

        /// <summary>  
        /// Save Transaction  
        /// </summary>  
        private async void Save()
        {
            if (AllotmentDetails != null && AllotmentDetails.Validate())
            {
                // The service takes lists, so the single allotment and its date are each wrapped
                // in one-item lists at matching positions.
                var AllotmentDetailList = new List<CrewAllotmentBankDetailsWrapperViewModel>() { AllotmentDetails };
                var transctionDate = new List<DateTime>() { _transactionDate.Value };
                bool isSavedSuccess = false;
                AddIsBusy();
                try
                {
                    isSavedSuccess = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewAllotmentDetail(new Common.Model.GrossPayroll.CrewAllotmentDetailRequest()
                    {
                        AllotmentList = AllotmentDetailList.Select(x => x.Entity).ToList(),
                        TransactionDateList = transctionDate
                    }, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                // A cancelled save leaves isSavedSuccess false and shows the failure alert.
                RemoveIsBusy();
                if (isSavedSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Allotment updated successfully.");
                    // Both the message and the token are the same string, so listeners registered
                    // for that string token are told to refresh.
                    Messenger.Default.Send("RefreshOnDirectInvoiceCreationToken", "RefreshOnDirectInvoiceCreationToken");
                    // Cancel is reused after success to clear dirty state and close the dialog.
                    Cancel();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Allotment update failed.");
                }
            }
        }

        /// <summary>
        /// Calls service to get countries list from SS database
        /// </summary>
        /// <param name="token"></param>
        /// <returns>Country list</returns>
        private async System.Threading.Tasks.Task GetCountries(System.Threading.CancellationToken token)
        {
            try
            {
                Countries = await VMService.DataService.SSSharedAPI.GetCountriesForLookup(string.Empty, string.Empty, false, token);
            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// calls the service to get the account currency
        /// </summary>
        /// <param name="token"></param>
        /// <returns>currency list</returns>
        private async System.Threading.Tasks.Task GetAccountCurrency(System.Threading.CancellationToken token)
        {
            // This busy count is nested inside the one held by Initialised, so the indicator stays
            // up until both are removed.
            AddIsBusy();

            try
            {
                // The currency list is fetched only while empty, so later calls keep the first
                // loaded list.
                if (_currencyList == null)
                {
                    var localCurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
                    if (localCurrencyList != null)
                    {
                        // Each description is prefixed with its identifier, so an entry shows as
                        // "identifier - description".
                        CurrencyList = new List<Lookup>(localCurrencyList.Select(item => new Lookup() { Identifier = item.Identifier, Description = item.Identifier + " - " + item.Description }));
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

       
        /// <summary>  
        /// Notifies commands that the command state may need updating  
        /// </summary>  
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Cleanup method
        /// </summary>
        public override void Cleanup()
        {
            // Fields are cleared directly, so no property-changed notices are raised during
            // cleanup.
            if (_allotmentDetails != null)
            {
                _allotmentDetails.Cleanup();
                _allotmentDetails = null;
            }
            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }
            if (_countries != null)
            {
                _countries.Clear();
                _countries = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
