/*
 * Edits one company delivery address, or prepares a new one, inside a dialog. RefreshAsync reads
 * DeaId, CmpId and Action from a dictionary and loads the country list. It then either fetches the
 * address by DeaId and copies its fields into the form properties, or creates a blank address for
 * the company when DeaId is null. Save writes the latitude and longitude indicators onto the
 * address, validates the form properties, and sends the address entity to SaveDeliveryAddress. A
 * successful save clears both dirty flags, runs the refresh callback and closes. SaveCommand
 * follows the address's own IsDirty and is re-evaluated on each PropertyChanged of the address.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Text.RegularExpressions;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.DeliveryAddress
{
    public partial class CompanyMaintainerCommonAddEditDeliveryAddressViewModel : BaseNavigationViewModel
    {
        #region PRIVATE_VARIABLES

        /// <summary>
        /// Taken from the "Action" entry and run after a successful save. It is null when that
        /// value is not an Action.
        /// </summary>
        private Action _refreshList;
        /// <summary>
        /// Stays null until RefreshAsync sets it. While it is null, CanSave is false and no
        /// validation rules are registered.
        /// </summary>
        private CompanyDeliveryAddressViewModel _currentDeliveryAddress;
        /// <summary>
        /// Filled by LoadDeliveryAddressData. It stays null if that load throws.
        /// </summary>
        private List<CountryDetails> _countryList;
        /// <summary>
        /// Always holds "N" and "S" after construction.
        /// </summary>
        private List<string> _latitudeIndicator;
        /// <summary>
        /// Always holds "E" and "W" after construction.
        /// </summary>
        private List<string> _longitudeIndicator;

        /// <summary>
        /// Starts as "N" from LoadLocalData. Editing an address replaces it only when the stored
        /// indicator is non-empty.
        /// </summary>
        private string _selectedLatitudeIndicator;
        /// <summary>
        /// Starts as "E" from LoadLocalData. Editing an address replaces it only when the stored
        /// indicator is non-empty.
        /// </summary>
        private string _selectedLongitudeIndicator;
        private CountryDetails _selectedCountry;
        /// <summary>
        /// This and the next three fields back the form properties that the validation rules check.
        /// They are separate from the fields of CurrentDeliveryAddress.
        /// </summary>
        private string _companyAddress;
        private string _town;
        private string _postCode;
        private string _email;
        /// <summary>
        /// Set from the "CmpId" entry and used as CmpId of a new address.
        /// </summary>
        private string _companyId;

        private RelayCommand _saveCommand;

        /// <summary>
        /// Case-insensitive pattern used only by the Email rule, and only after Email has passed
        /// the blank check.
        /// </summary>
        private readonly Regex _emailRegex = new Regex(@"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-0-9a-z]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                                         RegexOptions.IgnoreCase);
        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// The indicator lists are filled before any design data, so both selections already hold
        /// their first entries.
        /// </summary>
        public CompanyMaintainerCommonAddEditDeliveryAddressViewModel()
            : base("Add / Edit Delivery Address", "Add / Edit Delivery Address", null)
        {
            LoadLocalData();
            if (IsInDesignMode)
            {
                LoadDesignData();
            }
        }
        #endregion

        #region PROPERTIES
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access and nulled by Cleanup.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region PUBLIC_METHODS

        /// <summary>
        /// All three keys must be present, because the dictionary indexer throws
        /// KeyNotFoundException for a missing key. A value of the wrong type becomes null through
        /// "as". A null DeaId means add mode.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                if (parameter is Dictionary<string, object>)
                {
                    Dictionary<string, object> parameterDictionary = parameter as Dictionary<string, object>;
                    string deaId = parameterDictionary["DeaId"] as string;
                    _companyId = parameterDictionary["CmpId"] as string;
                    _refreshList = parameterDictionary["Action"] as Action;

                    CompanyDeliveryAddress result = null;

                    // Countries load before the address is fetched, so the lookup by CntId below
                    // has a list to search.
                    await LoadDeliveryAddressData();

                    if (deaId != null)
                    {
                        AddIsBusy();
                        try
                        {
                            // Any exception is caught below and leaves result null. In that case
                            // no address is set for an edit, the form keeps its values, and the
                            // save button stays disabled.
                            result = await VMService.DataService.PurchasingDataserviceAPI.GetDeliveryAddressByDeaId(new GetDeliveryAddressByDeaIdRequest { DeaId = deaId }, CreateCurrentCancelationToken());
                        }
                        catch (Exception)
                        {

                        }
                        finally
                        {
                            RemoveIsBusy();
                        }

                        if (result != null)
                        {
                            // The view model wraps the fetched record, and its fields are then
                            // copied into the separately validated form properties.
                            CurrentDeliveryAddress = new CompanyDeliveryAddressViewModel(result,   NavigationContext);

                            CompanyAddress = CurrentDeliveryAddress.DeaAddr;
                            // Matched on CntId. When no country matches, SelectedCountry is null
                            // and the Country rule then fails.
                            SelectedCountry = CountryList.Where(x => x.CntId == CurrentDeliveryAddress.CntId).FirstOrDefault();
                            Town = CurrentDeliveryAddress.DeaTown;
                            PostCode = CurrentDeliveryAddress.DeaPostCode;
                            Email = CurrentDeliveryAddress.DeaEmail;
                            // An empty stored indicator keeps the current selection. For example,
                            // a stored latitude indicator of "S" replaces the default "N", while
                            // an empty one leaves "N".
                            if (!string.IsNullOrEmpty(CurrentDeliveryAddress.DeaLatIndicator))
                            {
                                SelectedLatitudeIndicator = CurrentDeliveryAddress.DeaLatIndicator;
                            }
                            if (!string.IsNullOrEmpty(CurrentDeliveryAddress.DeaLongIndicator))
                            {
                                SelectedLongitudeIndicator = CurrentDeliveryAddress.DeaLongIndicator;
                            }
                        }
                    }
                    else
                    {
                        // A new address gets the company id and empty telephone, fax and telex
                        // values. It has no DeaId yet.
                        CurrentDeliveryAddress = new CompanyDeliveryAddressViewModel(NavigationContext)
                        {
                            CmpId = _companyId,
                            DeaTelephone = string.Empty,
                            DeaFax = string.Empty,
                            DeaTelex = string.Empty
                        };
                    } 
                }
            }

            if (CurrentDeliveryAddress != null)
            {
                // Subscribed so that every change to the address re-queries CanSave. Cleanup
                // removes this handler.
                CurrentDeliveryAddress.PropertyChanged += CurrentDeliveryAddress_PropertyChanged;
            }
            // Adds the five rules only when an address now exists.
            AddValidationRules();

            base.Refresh(parameter);
        }

        /// <summary>
        /// Refuses to close while IsBusy is true, so the dialog stays open during a load or a save.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        private void AddValidationRules()
        {
            if (CurrentDeliveryAddress != null)
            {
                // The address check uses IsNullOrEmpty, so whitespace-only text passes here. Town,
                // PostCode and Email use IsNullOrWhiteSpace instead.
                ValidationRules.Add(GetPropertyName(() => CompanyAddress), () =>
                {
                    if (string.IsNullOrEmpty(CompanyAddress))
                    {
                        return "Address cannont be empty.";
                    }

                    return null;
                });

                // Fails while no country is selected, including when the stored CntId matched
                // nothing.
                ValidationRules.Add(GetPropertyName(() => SelectedCountry), () =>
                {
                    if (SelectedCountry == null)
                    {
                        return "Country cannont be empty.";
                    }

                    return null;
                });

                ValidationRules.Add(GetPropertyName(() => Town), () =>
                {
                    if (string.IsNullOrWhiteSpace(Town))
                    {
                        return "Town cannont be empty.";
                    }

                    return null;
                });

                ValidationRules.Add(GetPropertyName(() => PostCode), () =>
                {
                    if (string.IsNullOrWhiteSpace(PostCode))
                    {
                        return "Post Code cannont be empty.";
                    }

                    return null;
                });

                // A blank value gets the "cannont be empty" message. Any other value must match
                // _emailRegex, or it gets the invalid-address message.
                ValidationRules.Add(GetPropertyName(() => Email), () =>
                {
                    if (string.IsNullOrWhiteSpace(Email))
                    {
                        return "Email cannont be empty.";
                    }
                    else if (!string.IsNullOrWhiteSpace(Email) && !_emailRegex.IsMatch(Email))
                    {
                        return "Entered email address is invalid.";
                    }

                    return null;
                });
            }
        }

        /// <summary>
        /// Fills the two fixed indicator lists and selects the first entry of each.
        /// </summary>
        private void LoadLocalData()
        {
            LatitudeIndicator = new List<string>()
            {
                "N",
                "S"
            };

            LongitudeIndicator = new List<string>()
            {
                "E",
                "W"
            };

            SelectedLatitudeIndicator = LatitudeIndicator.FirstOrDefault();
            SelectedLongitudeIndicator = LongitudeIndicator.FirstOrDefault();
        }

        /// <summary>
        /// Releases any earlier token before creating one for the country request. This same token
        /// is then current while RefreshAsync fetches the address.
        /// </summary>
        public async Task LoadDeliveryAddressData()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                // Any exception is caught below and leaves CountryList as it was.
                CountryList = await VMService.DataService.SSSharedAPI.GetCountries(new CountryRequest { CountryName = "" }, cancelToken);
            }
            catch (Exception)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Re-selects the country only when both an address and a non-empty list exist. On the
            // first load the address is still null, so this step is skipped.
            if (CurrentDeliveryAddress != null && CountryList != null && CountryList.Any())
            {
                SelectedCountry = CountryList.FirstOrDefault(x => x.CntId == CurrentDeliveryAddress.CntId);
            }
        }

        /// <summary>
        /// Supplies a sample address and a one-entry country list for the designer only.
        /// </summary>
        private void LoadDesignData()
        {
            CurrentDeliveryAddress = new CompanyDeliveryAddressViewModel(new CompanyDeliveryAddress
            {
                DeaAddr = "High Street",
                DeaTown = "Glassgow",
                DeaState = ""
            },   NavigationContext);
            CountryList = new List<CountryDetails>
            {
                new CountryDetails
                {
                    CntId = "GBR",
                    CntDesc = "United Kingdom"
                }
            };
        }
        #endregion

        #region PRIVATE_METHODS

        private bool CanSave()
        {
            // Follows the address's own dirty flag, not the navigation context. Changes to the
            // form properties alone do not enable saving.
            return CurrentDeliveryAddress != null && CurrentDeliveryAddress.IsDirty;
        }

        private void Save()
        {
            // Save stops here when no address exists or any rule fails. Only the two indicators
            // are written to the address before the save.
            if (CurrentDeliveryAddress != null && Validate())
            {
                CurrentDeliveryAddress.DeaLatIndicator = SelectedLatitudeIndicator;
                CurrentDeliveryAddress.DeaLongIndicator = SelectedLongitudeIndicator;

                // SaveAsync is started without being awaited, so Save returns at once. The result
                // reaches the user through SaveAsync's own alerts.
                Task t = SaveAsync();
            }
        }

        private async Task SaveAsync()
        {
            AddIsBusy();
            bool success = false;
            try
            {
                // Sends CurrentDeliveryAddress.Entity as it stands. Any exception is caught below
                // and leaves success false, so the user sees "save failed".
                success = await VMService.DataService.PurchasingDataserviceAPI.SaveDeliveryAddress(CurrentDeliveryAddress.Entity, CreateCurrentCancelationToken());
            }
            catch (Exception)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (success)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, $"{"Delivery Address"} saved successfully");
                // Both dirty flags are cleared before the callback and close, so CanSave turns
                // false.
                if (CurrentDeliveryAddress != null)
                {
                    CurrentDeliveryAddress.ClearIsDirty();
                }
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
                if (_refreshList != null)
                {
                    _refreshList();
                }
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"{"Delivery Address"} save failed");
            }
        }

        /// <summary>
        /// Handles every property change of the address and re-queries CanSave, but only once the
        /// command exists.
        /// </summary>
        private void CurrentDeliveryAddress_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Clears the address's dirty flag and removes the PropertyChanged handler before releasing
        /// the address, so that address no longer calls back into this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (CountryList != null)
            {
                CountryList.Clear();
                CountryList = null;
            }

            if (CurrentDeliveryAddress != null)
            {
                CurrentDeliveryAddress.ClearIsDirty();
                CurrentDeliveryAddress.PropertyChanged -= CurrentDeliveryAddress_PropertyChanged;
                CurrentDeliveryAddress = null;
            }

            SelectedCountry = null;

            _saveCommand = null;
            _refreshList = null;

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setter only raises the change notification. Subscribing the PropertyChanged handler
        /// is done in RefreshAsync, and removing it in Cleanup.
        /// </summary>
        public CompanyDeliveryAddressViewModel CurrentDeliveryAddress
        {
            get { return _currentDeliveryAddress; }
            set
            {
                _currentDeliveryAddress = value;
                RaisePropertyChanged(() => CurrentDeliveryAddress);
            }
        }

        public List<CountryDetails> CountryList
        {
            get { return _countryList; }
            set
            {
                _countryList = value;
                RaisePropertyChanged(() => CountryList);
            }
        }

        public List<string> LatitudeIndicator
        {
            get { return _latitudeIndicator; }
            set
            {
                _latitudeIndicator = value;
                RaisePropertyChanged(() => LatitudeIndicator);
            }
        }

        public List<string> LongitudeIndicator
        {
            get { return _longitudeIndicator; }
            set
            {
                _longitudeIndicator = value;
                RaisePropertyChanged(() => LongitudeIndicator);
            }
        }

        public string SelectedLatitudeIndicator
        {
            get { return _selectedLatitudeIndicator; }
            set
            {
                _selectedLatitudeIndicator = value;
                RaisePropertyChanged(() => SelectedLatitudeIndicator);
            }
        }

        public string SelectedLongitudeIndicator
        {
            get { return _selectedLongitudeIndicator; }
            set
            {
                _selectedLongitudeIndicator = value;
                RaisePropertyChanged(() => SelectedLongitudeIndicator);
            }
        }

        /// <summary>
        /// Bound to the country picker and checked by the Country rule.
        /// </summary>
        public CountryDetails SelectedCountry
        {
            get { return _selectedCountry; }
            set
            {
                _selectedCountry = value;
                RaisePropertyChanged(() => SelectedCountry);
            }
        }

        public string CompanyAddress
        {
            get { return _companyAddress; }
            set
            {
                _companyAddress = value;
                RaisePropertyChanged(() => CompanyAddress);
            }
        }

        public string Town
        {
            get { return _town; }
            set
            {
                _town = value;
                RaisePropertyChanged(() => Town);
            }
        }

        public string PostCode
        {
            get { return _postCode; }
            set
            {
                _postCode = value;
                RaisePropertyChanged(() => PostCode);
            }
        }

        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                RaisePropertyChanged(() => Email);
            }
        }
    }
}
