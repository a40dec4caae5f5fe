/*
 * Edits one crew allotment's bank details in a dialog. The navigation constructor fixes the
 * transaction date, either the given value or today, and starts Initialised. Initialised loads the
 * currency and country lookups in parallel, then fetches the allotment and wraps it in a
 * CrewAllotmentBankDetailsWrapperViewModel whose property changes re-evaluate the save command.
 * Save validates the wrapper and posts it with the transaction date. On success it alerts,
 * broadcasts a refresh string message and runs Cancel, which clears dirty flags and drops the
 * wrapper. Cleanup releases the wrapper and both lookup lists.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class AddEditCrewAllotmentDialogViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Null until the allotment has loaded and again after Cancel. While it is null, CanSave
        /// returns false.
        /// </summary>
        private CrewAllotmentBankDetailsWrapperViewModel _allotmentDetails;
        private List<Lookup> _countries;
        /// <summary>
        /// Filled at most once per instance, because GetAccountCurrency skips the fetch once this
        /// list is set.
        /// </summary>
        private List<Lookup> _currencyList;
        /// <summary>
        /// Cancel resets this to false.
        /// </summary>
        private bool _isExpanded;
        /// <summary>
        /// Set only by the three-argument constructor. Save sends its value as the single
        /// transaction date.
        /// </summary>
        private DateTime? _transactionDate;
        #endregion

        #region Properties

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

        public List<Lookup> Countries
        {
            get
            {
                return _countries;
            }
            set
            {
                Set(() => Countries, ref _countries, value);
            }
        }

        public List<Lookup> CurrencyList
        {
            get
            {
                return _currencyList;
            }
            set { Set(() => CurrencyList, ref _currencyList, value); }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }
        #endregion

        #region Commands

        #region CancelCommand
        private RelayCommand _cancelCommand;
        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand
                    ?? (_cancelCommand = new RelayCommand(Cancel));
            }
        }
        #endregion

        #region SaveCommand
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand
                    ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #endregion

        #region Constructor
        public AddEditCrewAllotmentDialogViewModel()
            : base("Crew Bank Allotments", "Crew Bank Allotments")
        {
        }

        /// <summary>
        /// An omitted date becomes today at midnight through DateTime.Now.Date. A supplied date is
        /// kept exactly, including any time of day.
        /// </summary>
        public AddEditCrewAllotmentDialogViewModel(string allotmentId, DateTime? transactionDate, INavigationContext navigationContext)
            : base("Crew Bank Allotments", "Crew Bank Allotments", navigationContext, null)
        {
            if (transactionDate.HasValue)
            {
                _transactionDate = transactionDate.Value;
            }
            else
            {
                _transactionDate = DateTime.Now.Date;
            }
            // Initialised is async void, so the constructor returns before any lookup or allotment
            // data has arrived.
            Initialised(allotmentId);
        }
        #endregion

        #region Common Method
        protected override void Refresh(object parameter)
        {
            base.Refresh(parameter);
        }

        /// <summary>
        /// The allotment fetch starts only after both lookup tasks have finished. A cancellation in
        /// either lookup is swallowed and loading continues.
        /// </summary>
        private async void Initialised(string allotmentId)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // Task.WhenAll runs the currency and country requests concurrently on the same
                // token.
                await Task.WhenAll(GetAccountCurrency(token), GetCountries(token));
            }
            catch (OperationCanceledException)
            {
            }
            RemoveIsBusy();
            await GetAllotmentData(allotmentId);
        }

        private async Task GetAllotmentData(string allotmentId)
        {
            // Starts as an empty object, so a cancelled fetch still produces a wrapper around
            // empty details. A null result from the service leaves AllotmentDetails unchanged.
            CrewAllotmentBankDetails data = new CrewAllotmentBankDetails();
            AddIsBusy();
            try
            {
                data = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewAllotmentDetail(allotmentId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }

            if(data != null)
            {
                AllotmentDetails = new CrewAllotmentBankDetailsWrapperViewModel(data, NavigationContext, true);
                AllotmentDetails.SetStartMarkDirty();
                // Every property change on the wrapper re-runs RaiseCommandChanges, so Save
                // becomes enabled as soon as the wrapper reports itself dirty.
                AllotmentDetails.PropertyChanged += AllotmentDetails_PropertyChanged;
            }
            RemoveIsBusy();
        }

        private void AllotmentDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            return base.CanClose();
        }

        /// <summary>
        /// Dirty flags on the navigation context and the wrapper are cleared before the wrapper is
        /// dropped. Afterwards CanSave returns false until data is loaded again.
        /// </summary>
        private void Cancel()
        {
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            if (AllotmentDetails != null)
            {
                AllotmentDetails.ClearIsDirty();
            }
            AllotmentDetails = null;
            IsExpanded = false;
        }

        private bool CanSave()
        {
            return AllotmentDetails != null && AllotmentDetails.IsDirty;
        }

        /// <summary>
        /// Runs as async void and does nothing unless a wrapper exists and its Validate call
        /// passes.
        /// </summary>
        private async void Save()
        {
            if (AllotmentDetails != null && AllotmentDetails.Validate())
            {
                List<CrewAllotmentBankDetailsWrapperViewModel> AllotmentDetailList = new List<CrewAllotmentBankDetailsWrapperViewModel>() { AllotmentDetails };
                // The request carries one-entry lists: this dialog's single allotment entity and
                // its single transaction date.
                List<DateTime> transctionDate = new List<DateTime> { _transactionDate.Value };
                bool isSavedSuccess = false;
                AddIsBusy();
                try
                {
                    // A cancelled call leaves isSavedSuccess false, so cancellation shows the
                    // failure alert.
                    isSavedSuccess = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewAllotmentDetail(new CrewAllotmentDetailRequest()
                    {
                        AllotmentList = AllotmentDetailList.Select(x => x.Entity).ToList(),
                        TransactionDateList = transctionDate
                    }, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                    
                }
                RemoveIsBusy();
                if (isSavedSuccess)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Allotment updated successfully.");                    
                    // The same string is sent as both the message content and the token.
                    Messenger.Default.Send<string>("RefreshOnDirectInvoiceCreationToken", "RefreshOnDirectInvoiceCreationToken");
                    // Cancel runs only on success, so after a failed save the wrapper and its
                    // edits stay in place for another attempt.
                    Cancel();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Fail, "Allotment update failed.");
                }
            }
        }

        #region LoadMethods
        /// <summary>
        /// Raises no busy flag of its own; Initialised holds the busy indicator while this runs.
        /// </summary>
        private async Task GetCountries(CancellationToken token)
        {
            try
            {
                Countries = await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, token);
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetAccountCurrency(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The fetch is skipped once a list exists. Each lookup description is rebuilt as
                // "identifier - description", so an identifier "EUR" with description "Euro" shows
                // as "EUR - Euro".
                if (_currencyList == null)
                {
                    var localCurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
                    if (localCurrencyList != null)
                    {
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
        #endregion

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Clears the backing fields directly, so no property-change notifications are raised
        /// during cleanup.
        /// </summary>
        public override void Cleanup()
        {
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
