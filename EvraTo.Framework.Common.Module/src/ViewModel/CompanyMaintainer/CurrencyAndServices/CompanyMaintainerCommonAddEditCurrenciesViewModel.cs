/*
 * Lets a user choose which currencies a company uses, by moving items between a list of currencies
 * still available and a list of currencies mapped to the company. Building the view model loads
 * every currency and the company's current mapping, then removes mapped codes from the available
 * list. The add and remove commands move the selected items across, re-sort both lists in place
 * and mark the edit as changed. Save requires a default among the mapped currencies before sending
 * the mapped list. Cancel reloads, asking for confirmation first if there are unsaved changes.
 * Loading and saving each release the base class's current cancellation token, create a new one,
 * and hold the busy indicator while they run.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.DataServicesAPI;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Contracts.DtoClasses;
using MyResources = EvraTo.Framework.Resource.Properties;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CurrencyAndServices
{
    public partial class CompanyMaintainerCommonAddEditCurrenciesViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Comes from the parameters object and is called with true after a successful save. It
        /// stays null when the parameterless constructor is used, so it is invoked with ?.
        /// </summary>
        private Action<object> _closeAction;
        private string _companyId;
        /// <summary>
        /// Set by the add and remove commands, and cleared by a successful save, a confirmed cancel
        /// and Cleanup. Cancel uses it to decide whether to ask before discarding.
        /// </summary>
        private bool _isChanged;

        private SpecialisedObservableCollection<CompanyCurrency> _availableCurrencyList;
        private SpecialisedObservableCollection<CompanyCurrency> _mappedCurrencyList;

        private RelayCommand<IEnumerable<object>> _addCurrencyMappingCommand;
        private RelayCommand<IEnumerable<object>> _removeCurrencyMappingCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        
        #endregion

        #region Constructor

        public CompanyMaintainerCommonAddEditCurrenciesViewModel() : base("Currency", "Currency", null)
        {
            // In the designer no data service calls are made, and both lists stay null.
            if (IsInDesignMode) return;

            GenerateCurrencyData();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so loading starts before _companyId and
        /// _closeAction are assigned. GenerateCurrencyData reads _companyId only after its first
        /// await.
        /// </summary>
        public CompanyMaintainerCommonAddEditCurrenciesViewModel(CompanyMaintainerCommonCurrenciesParameters companyMaintainerCommonCurrenciesParameters) : this()
        {
            _companyId = companyMaintainerCommonCurrenciesParameters.CompanyId;
            _closeAction = companyMaintainerCommonCurrenciesParameters.CloseAction;
        }
        
        #endregion

        #region public Methods

        /// <summary>
        /// Each command is created on first read and cached. The add and remove commands take the
        /// view's selected items as IEnumerable&lt;object&gt;, and their handlers keep only the
        /// CompanyCurrency entries.
        /// </summary>
        public RelayCommand<IEnumerable<object>> AddCurrencyMappingCommand => _addCurrencyMappingCommand ?? (_addCurrencyMappingCommand = new RelayCommand<IEnumerable<object>>(AddServiceMapping));
        public RelayCommand<IEnumerable<object>> RemoveCurrencyMappingCommand => _removeCurrencyMappingCommand ?? (_removeCurrencyMappingCommand = new RelayCommand<IEnumerable<object>>(RemoveServiceMapping));
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save));
        public RelayCommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));

        #endregion

        #region Private methods

        private bool ValidateCurrencyList()
        {
            // Example: a mapped list of EUR (Default false) and USD (Default true) passes. An
            // empty mapped list, or one with no default, fails and shows the error.
            var validate = MappedCurrencyList != null && AvailableCurrencyList != null && MappedCurrencyList.Any(x => x.Default == true);
            if (!validate)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "At least one currency should be default");
            }
            return validate;
        }

        private void Save()
        {
            if (ValidateCurrencyList())
            {
                // The task is not awaited, so Save returns at once and the outcome shows only
                // through the alert and the close action.
                var saveTask = SaveAsync();
            }
        }

        private async System.Threading.Tasks.Task SaveAsync()
        {
            // Releases the token held by any earlier load or save before creating the one this
            // request uses.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            // Stays true unless the request is cancelled. Only OperationCanceledException is
            // caught here.
            var saveCompleted = true;
            try
            {
                var request = new SaveCompanyCurrencyRequest()
                {
                    CompanyId = _companyId,
                    CompanyCurrencies = MappedCurrencyList.ItemsUnFiltered.ToList()
                };

                await VMService.DataService.PurchasingDataserviceAPI.SaveCompanyCurrency(request, token);
            }
            catch (OperationCanceledException)
            {
                saveCompleted = false;
            }
            finally
            {
                // Runs on success, on cancellation and on any other exception, so the busy count
                // is always lowered.
                RemoveIsBusy();
            }

            // On success the dirty state is cleared before closing, so the close path sees no
            // pending changes.
            if (saveCompleted)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, $"{MyResources.Resources.LBL_COMMON_COMPANY_SERVICES} saved successfully");
                _isChanged = false;
                NavigationContext?.ClearIsDirty();
                _closeAction?.Invoke(saveCompleted);
                CloseAfterSave();
            }
        }

        private void Cancel()
        {
            // With pending changes, the reload waits for the dialog. The dialog's Closed callback
            // runs it later, not this method.
            if (_isChanged)
            {
                var dialogParameters = new DialogParameters
                {
                    Content = MyResources.Resources.QUES_ABANDON_ALL_UNSAVE_CHANGES,
                    CancelButtonContent = MyResources.Resources.LBL_NO,
                    OkButtonContent = MyResources.Resources.LBL_YES,
                    Closed = delegate (bool? value)
                    {
                        // Only an explicit Yes resets _isChanged and reloads. No or a null result
                        // stops the discard.
                        if (!Equals(value, true))
                        {
                            return;
                        }

                        _isChanged = false;
                        Refresh(_companyId);
                    }
                };
                VMService.DialogService.Confirm(dialogParameters);            
            }
            else
            {
                // With nothing changed, the dirty flag is cleared and the lists are reloaded
                // straight away.
                NavigationContext.ClearIsDirty();
                Refresh(_companyId);
            }
        }

        private async void GenerateCurrencyData()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            // Both lists get empty collections before any await, so bindings and the RemoveRange
            // below have collections to work on even if both requests fail.
            AvailableCurrencyList = new SpecialisedObservableCollection<CompanyCurrency>();
            MappedCurrencyList = new SpecialisedObservableCollection<CompanyCurrency>();

            try
            {
                var data = await VMService.DataService.PurchasingDataserviceAPI.GetCurrencies(token);

                if (data != null)
                {
                    AvailableCurrencyList = new SpecialisedObservableCollection<CompanyCurrency>();
                    // Each currency is copied into a new CompanyCurrency that holds only the code
                    // and name, with Default false.
                    data.ForEach(x => AvailableCurrencyList.Add(new CompanyCurrency
                    {
                        CurrencyCode = x.CurrencyCode,
                        Default = false,
                        Currency = new CompanyCurrencyTypes.Currency()
                        {
                            CurrencyName = x.Currency.CurrencyName
                        }
                    }));
                }
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }

            // The company's mapping is fetched even if the first request failed. Each failure
            // raises its own alert, and cancellation leaves the lists as they are.
            try
            {
                var data = await VMService.DataService.PurchasingDataserviceAPI.GetCurrenciesByCompanyId(_companyId, token);
                if (data != null)
                {
                    // A null result keeps the empty mapped list created above.
                    MappedCurrencyList = new SpecialisedObservableCollection<CompanyCurrency>(data);
                }

            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }

            // Drops every available currency whose code is already mapped. Example: available
            // {EUR, GBP, USD} with mapped {USD} leaves available {EUR, GBP}.
            AvailableCurrencyList.RemoveRange(AvailableCurrencyList.Where(x => MappedCurrencyList.Select(s => s.CurrencyCode).Contains(x.CurrencyCode)));

            RemoveIsBusy();
        }

        private void AddServiceMapping(IEnumerable<object> parameter)
        {
            if(parameter != null)
            {
                var mappedCurrency = parameter.OfType<CompanyCurrency>().ToList();

                foreach (var item in mappedCurrency)
                {
                    // Finds the available entry by code and builds a fresh mapped item from it
                    // with Default false. A newly added currency is therefore never the default
                    // until the user sets it.
                    var currencyName = AvailableCurrencyList.First(x => x.CurrencyCode == item.CurrencyCode);
                    var newServiceItem = new CompanyCurrency
                    {
                        CurrencyCode = currencyName.CurrencyCode,
                        Currency = new CompanyCurrencyTypes.Currency()
                        {
                            CurrencyName = currencyName.Currency.CurrencyName
                        },
                        Default = false
                    };

                    MappedCurrencyList.Add(newServiceItem);
                    // Removes the selected object itself from the available list.
                    AvailableCurrencyList.Remove(item);
                }

                // Mapped items sort by currency name and available items by code. Both lists are
                // then refilled in place, so views bound to these same collection instances stay
                // attached.
                var sortedMappedCurrencyItems = MappedCurrencyList.OrderBy(x => x.Currency.CurrencyName).ToList();
                var sortedAvailableCurrencyItems = AvailableCurrencyList.OrderBy(x => x.CurrencyCode).ToList();

                if(MappedCurrencyList != null)
                {
                    MappedCurrencyList.CleanupItems();
                    MappedCurrencyList.Clear();
                    MappedCurrencyList.AddRange(sortedMappedCurrencyItems);
                }
                if (AvailableCurrencyList != null)
                {
                    AvailableCurrencyList.CleanupItems();
                    AvailableCurrencyList.Clear();
                    AvailableCurrencyList.AddRange(sortedAvailableCurrencyItems);
                }
                _isChanged = true;
            }
        }

        private void RemoveServiceMapping(IEnumerable<object> parameter)
        {
            if(parameter != null)
            {
                var unMappedCurrency = parameter.OfType<CompanyCurrency>().ToList();

                foreach (var item in unMappedCurrency)
                {
                    // Moves the existing mapped object back, keeping its Default value. Adding it
                    // again later creates a fresh item with Default false.
                    var currencyName = MappedCurrencyList.FirstOrDefault(x => x.CurrencyCode == item.CurrencyCode);
                    AvailableCurrencyList.Add(currencyName);
                    MappedCurrencyList.Remove(item);
                }

                var sortedMappedCurrencyItems = MappedCurrencyList.OrderBy(x => x.Currency.CurrencyName).ToList();
                var sortedAvailableCurrencyItems = AvailableCurrencyList.OrderBy(x => x.CurrencyCode).ToList();

                if (MappedCurrencyList != null)
                {
                    MappedCurrencyList.CleanupItems();
                    MappedCurrencyList.Clear();
                    MappedCurrencyList.AddRange(sortedMappedCurrencyItems);
                }
                if (AvailableCurrencyList != null)
                {
                    AvailableCurrencyList.CleanupItems();
                    AvailableCurrencyList.Clear();
                    AvailableCurrencyList.AddRange(sortedAvailableCurrencyItems);
                }
                _isChanged = true;
            }
        }

        /// <summary>
        /// Cleans up and drops both lists, clears the cached add, remove and save commands, the
        /// change flag and the close action, and then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if(AvailableCurrencyList != null)
            {
                AvailableCurrencyList.Cleanup();
                AvailableCurrencyList = null;
            }
            if(MappedCurrencyList != null)
            {
                MappedCurrencyList.Cleanup();
                MappedCurrencyList = null;
            }

            _addCurrencyMappingCommand = null;
            _removeCurrencyMappingCommand = null;
            _saveCommand = null;
            _isChanged = false;
            _closeAction = null;
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// Setting this only stores the id and raises change notification; it does not reload
        /// either list.
        /// </summary>
        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }

        /// <summary>
        /// Loading assigns a new collection through this setter and notifies the view, while the
        /// add and remove commands change the existing instance in place.
        /// </summary>
        public SpecialisedObservableCollection<CompanyCurrency> AvailableCurrencyList
        {
            get { return _availableCurrencyList; }
            set
            {
                _availableCurrencyList = value;
                RaisePropertyChanged(() => AvailableCurrencyList);
            }
        }

        /// <summary>
        /// Holds the currencies that Save sends for the company. Loading assigns a new instance
        /// here, and the add and remove commands change it in place.
        /// </summary>
        public SpecialisedObservableCollection<CompanyCurrency> MappedCurrencyList
        {
            get { return _mappedCurrencyList; }
            set
            {
                _mappedCurrencyList = value;
                RaisePropertyChanged(() => MappedCurrencyList);
            }
        }
    }
}
