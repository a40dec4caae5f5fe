/*
 * Edits a vessel management record's onboard crew account settings: accepted currencies for five
 * accounts, transaction types, a payment limit, a travel-days flag, and the crew profile with its
 * invoicing company. Refresh reads the saved values, loads currencies, transaction types and
 * tab-visibility settings in parallel, then invoice types, and then builds the profile and its
 * company lookup. Per-item PropertyChanged handlers route ticks to SetSelectedCurrencyCount or
 * SetSelectedTransactionTypeCount, which rebuild the Selected lists and call the owner's callback.
 * The shared _isInitialLoad flag keeps restored values from marking the tab dirty. Validate gates
 * saving, SetSave reconciles selections into the entity with soft deletes, and Cleanup detaches
 * the handlers.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model;
using VesselSpecificAttributeType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselSpecificAttributeType;
using ConfigurationAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.Vessel.ViewModels.Start.AddEditManagement
{
    /// <summary>
    /// Tab view model for onboard crew account settings. It loads lookup lists and restores saved
    /// choices in Refresh, keeps the Selected lists in step with the dropdown ticks, and writes
    /// everything back to Parameter.Entity in SetSave.
    /// </summary>
    public class VesselOnboardCrewAccountsViewModel : TabItemViewModel<VesselManagementDetailsViewModel>
    {
        #region "Members"

        /// <summary>
        /// Called by the PaymentLimit and EditTravelDays setters, by SetSelectedCurrencyCount, by
        /// SetSelectedTransactionTypeCount and by crew profile changes. The two selection methods
        /// call it even while _isInitialLoad is true, so the owner is also notified while saved
        /// ticks are being restored. Cleanup sets it to null, and from then on every caller skips
        /// it.
        /// </summary>
        Action _raiseCommandChanges;
        #endregion

        #region "Properties"

        /// <summary>
        /// Only the constructor in this class writes this field, from the security key permission.
        /// It stays fixed for the life of the view model.
        /// </summary>
        bool _isInViewMode;

        /// <summary>
        /// Bound by the view to switch the tab between editable and read-only. Nothing in this
        /// class checks it before changing data, so the read-only behaviour depends on the
        /// bindings.
        /// </summary>
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                // MvvmLight's Set compares the old and new values, stores the new one and raises
                // PropertyChanged only when they differ, so assigning the same value twice
                // notifies once.
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        /// <summary>
        /// Each dropdown collection holds wrapper items around Lookup objects, and IsSelected on a
        /// wrapper is the tick. The five currency collections stay null until GetCurrencies runs.
        /// After that they are non-null, and they are empty when the fetch failed or returned
        /// nothing.
        /// </summary>
        SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _cashAccountCurrency;
        SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _slopchestAccountCurrency;
        SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _welfareAccountCurrency;
        SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _paymentCardAccountCurrency;
        SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _communicationsAccountCurrency;
        /// <summary>
        /// Wrappers around Lookup objects built from the transaction type service. Identifier holds
        /// TransactionTypeId and Description holds its text. GetTransactionTypes always assigns
        /// this collection, and it is empty when nothing was fetched.
        /// </summary>
        SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> _transactionTypes;
        /// <summary>
        /// Each Selected list mirrors the ticked items of its dropdown. Validate and SetSave read
        /// only these lists, never the dropdowns.
        /// </summary>
        SpecialisedObservableCollection<Lookup> _selectedCashCurrencies;
        /// <summary>
        /// These lists are created on the first rebuild, not in the constructor. If no tick change
        /// ever fires for an account, its list stays null, and both Validate and SetSave treat null
        /// as nothing selected.
        /// </summary>
        SpecialisedObservableCollection<Lookup> _selectedSlopchestCurrencies;
        SpecialisedObservableCollection<Lookup> _selectedWelfareCurrencies;
        SpecialisedObservableCollection<Lookup> _selectedPaymentCardCurrencies;
        SpecialisedObservableCollection<Lookup> _selectedCommunicationsCurrencies;
        /// <summary>
        /// Filled only by SetSelectedTransactionTypeCount, either through item handlers or through
        /// TransactionTypeSelectionChangeCommand. It stays null when no transaction types were
        /// loaded and the command was never run.
        /// </summary>
        SpecialisedObservableCollection<Lookup> _selectedTransactionTypes;

        /// <summary>
        /// Assigning a new collection here does not move any item handlers. GetCurrencies attaches
        /// handlers to the new items itself, right after assigning, and Cleanup detaches them
        /// through the backing field.
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> CashAccountCurrency
        {
            get
            {
                return _cashAccountCurrency;
            }
            set
            {
                Set(() => CashAccountCurrency, ref _cashAccountCurrency, value);
            }
        }

        /// <summary>
        /// Same shape as CashAccountCurrency. Its items report changes through
        /// SlopchestCurrency_PropertyChanged, which passes account number "2".
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> SlopchestAccountCurrency
        {
            get
            {
                return _slopchestAccountCurrency;
            }
            set
            {
                Set(() => SlopchestAccountCurrency, ref _slopchestAccountCurrency, value);
            }
        }

        /// <summary>
        /// Its items report changes through WelfareCurrency_PropertyChanged, which passes account
        /// number "3".
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> WelfareAccountCurrency
        {
            get
            {
                return _welfareAccountCurrency;
            }
            set
            {
                Set(() => WelfareAccountCurrency, ref _welfareAccountCurrency, value);
            }
        }
        /// <summary>
        /// Filled and restored even while the payment-card tab is hidden. SetSave ignores this
        /// selection when IsPaymentCardTabVisible is false.
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> PaymentCardAccountCurrency
        {
            get
            {
                return _paymentCardAccountCurrency;
            }
            set
            {
                Set(() => PaymentCardAccountCurrency, ref _paymentCardAccountCurrency, value);
            }
        }

        /// <summary>
        /// Filled and restored even while the communications tab is hidden. SetSave ignores its
        /// selection when IsCommunicationsTabVisible is false.
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> CommunicationsAccountCurrency
        {
            get
            {
                return _communicationsAccountCurrency;
            }
            set
            {
                Set(() => CommunicationsAccountCurrency, ref _communicationsAccountCurrency, value);
            }
        }

        /// <summary>
        /// The only dropdown here built from a service response rather than from the shared
        /// currency list. Its items report through TransactionType_PropertyChanged.
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>> TransactionTypes
        {
            get
            {
                return _transactionTypes;
            }
            set
            {
                Set(() => TransactionTypes, ref _transactionTypes, value);
            }
        }

        /// <summary>
        /// After the list is first created, rebuilds clear and refill the same instance instead of
        /// replacing it. Bound views therefore see collection change events, and this setter raises
        /// PropertyChanged only on that first creation.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> SelectedCashCurrencies
        {
            get
            {
                return _selectedCashCurrencies;
            }
            set
            {
                Set(() => SelectedCashCurrencies, ref _selectedCashCurrencies, value);
            }
        }

        /// <summary>
        /// Rebuilt by SetSelectedCurrencyCount("2"). SetSave reads it in dropdown order.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> SelectedSlopchestCurrencies
        {
            get
            {
                return _selectedSlopchestCurrencies;
            }
            set
            {
                Set(() => SelectedSlopchestCurrencies, ref _selectedSlopchestCurrencies, value);
            }
        }

        /// <summary>
        /// Rebuilt by SetSelectedCurrencyCount("3").
        /// </summary>
        public SpecialisedObservableCollection<Lookup> SelectedWelfareCurrencies
        {
            get
            {
                return _selectedWelfareCurrencies;
            }
            set
            {
                Set(() => SelectedWelfareCurrencies, ref _selectedWelfareCurrencies, value);
            }
        }
        /// <summary>
        /// Rebuilt by SetSelectedCurrencyCount("4"). Validate counts it even while the payment-card
        /// tab is hidden.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> SelectedPaymentCardCurrencies
        {
            get
            {
                return _selectedPaymentCardCurrencies;
            }
            set
            {
                Set(() => SelectedPaymentCardCurrencies, ref _selectedPaymentCardCurrencies, value);
            }
        }

        /// <summary>
        /// Rebuilt by SetSelectedCurrencyCount("5"). Validate counts it even while the
        /// communications tab is hidden.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> SelectedCommunicationsCurrencies
        {
            get
            {
                return _selectedCommunicationsCurrencies;
            }
            set
            {
                Set(() => SelectedCommunicationsCurrencies, ref _selectedCommunicationsCurrencies, value);
            }
        }

        /// <summary>
        /// Validate puts no limit on this list, unlike the currency lists, so any number of
        /// transaction types may be ticked.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> SelectedTransactionTypes
        {
            get
            {
                return _selectedTransactionTypes;
            }
            set
            {
                Set(() => SelectedTransactionTypes, ref _selectedTransactionTypes, value);
            }
        }

        /// <summary>
        /// Assigned by GetInvoiceTypes from the crew company type lookup. It stays null if that
        /// call is cancelled before any result arrives.
        /// </summary>
        List<Lookup> _invoiceTypes;
        /// <summary>
        /// This class only writes the property and never reads it. It exists for the view to bind
        /// to.
        /// </summary>
        public List<Lookup> InvoiceTypes
        {
            get
            {
                return _invoiceTypes;
            }
            set
            {
                Set(() => InvoiceTypes, ref _invoiceTypes, value);
            }
        }

        /// <summary>
        /// Null means the user left the limit empty. SetSave stores that case as "0.00", so after a
        /// save and reload the field shows 0.00 rather than empty.
        /// </summary>
        decimal? _paymentLimit;
        public decimal? PaymentLimit
        {
            get
            {
                return _paymentLimit;
            }
            set
            {
                // Dirty marking and command refresh happen only on a real value change and only
                // after initial loading. Values set by SetProperties during Refresh stay clean.
                if (Set(() => PaymentLimit, ref _paymentLimit, value))
                {
                    // AddIsDirty sits inside this null check, so once Cleanup clears the callback
                    // a value change no longer marks the tab dirty either.
                    if (_raiseCommandChanges != null)
                    {
                        // SetProperties sets the stored limit before GetInitialDetails clears the
                        // flag, so a loaded value such as 250 reaches the field without counting
                        // as an edit.
                        if (!_isInitialLoad)
                        {
                            // AddIsDirty runs before the callback, so when the owner re-evaluates
                            // its commands the tab is already marked dirty.
                            AddIsDirty();
                            _raiseCommandChanges();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null and false both end up stored as "false", so after a reload a null value comes back
        /// as false.
        /// </summary>
        bool? _editTravelDays;
        public bool? EditTravelDays
        {
            get
            {
                return _editTravelDays;
            }
            set
            {
                // Same rule as PaymentLimit. A null value means not set, and it is saved as
                // "false".
                if (Set(() => EditTravelDays, ref _editTravelDays, value))
                {
                    if (_raiseCommandChanges != null)
                    {
                        // Values set by SetProperties land while this flag is true, so restoring
                        // the stored flag does not dirty the tab.
                        if (!_isInitialLoad)
                        {
                            AddIsDirty();
                            _raiseCommandChanges();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Replaced on every Refresh by InitialiseCrewProfile. It wraps either the saved profile or
        /// a new blank one, and after Refresh it is not null.
        /// </summary>
        VesselCrewProfileDetailViewModel _crewProfile;
        public VesselCrewProfileDetailViewModel CrewProfile
        {
            get
            {
                return _crewProfile;
            }
            set
            {
                // Replacing the profile through this setter does not carry the PropertyChanged
                // subscription across. Refresh subscribes to the new instance after building it.
                Set(() => CrewProfile, ref _crewProfile, value);
            }
        }

        /// <summary>
        /// False until GetConfigurationDetails completes. SetSave reads this field directly, so a
        /// save before the configuration arrives treats the tab as hidden and flags stored
        /// payment-card rows deleted.
        /// </summary>
        bool _isPaymentCardTabVisible;
        public bool IsPaymentCardTabVisible
        {
            get
            {
                return _isPaymentCardTabVisible;
            }
            set
            {
                Set(() => IsPaymentCardTabVisible, ref _isPaymentCardTabVisible, value);
            }
        }

        /// <summary>
        /// False until the configuration is loaded. SetSave reads the field, with the same effect
        /// on communications rows as the payment-card flag has on payment-card rows.
        /// </summary>
        bool _isCommunicationsTabVisible;
        public bool IsCommunicationsTabVisible
        {
            get
            {
                return _isCommunicationsTabVisible;
            }
            set
            {
                Set(() => IsCommunicationsTabVisible, ref _isCommunicationsTabVisible, value);
            }
        }

        /// <summary>
        /// The view passes the account number as text. The item handlers call
        /// SetSelectedCurrencyCount directly with fixed strings and do not go through this command.
        /// </summary>
        private RelayCommand<string> _currencySelectionChangeCommand;
        public RelayCommand<string> CurrencySelectionChangeCommand
        {
            get
            {
                // Created on first access and reused afterwards. Cleanup sets the field to null,
                // and a later access creates a fresh command.
                return _currencySelectionChangeCommand ??
                    (_currencySelectionChangeCommand = new RelayCommand<string>(SetSelectedCurrencyCount));
            }
        }

        /// <summary>
        /// The command parameter is the currency Identifier. RemoVeCashCurrency unticks the
        /// matching item, and the item handler does the rest.
        /// </summary>
        private RelayCommand<string> _removeCashCurrencyCommand;
        public RelayCommand<string> RemoveCashCurrencyCommand
        {
            get
            {
                return _removeCashCurrencyCommand ??
                    (_removeCashCurrencyCommand = new RelayCommand<string>(RemoVeCashCurrency));
            }
        }

        /// <summary>
        /// The parameter is a currency Identifier from the slop chest list.
        /// </summary>
        private RelayCommand<string> _removeSlopchestCurrencyCommand;
        public RelayCommand<string> RemoveSlopchestCurrencyCommand
        {
            get
            {
                return _removeSlopchestCurrencyCommand ??
                    (_removeSlopchestCurrencyCommand = new RelayCommand<string>(RemoveSlopchestCurrency));
            }
        }

        /// <summary>
        /// The parameter is a currency Identifier from the welfare list.
        /// </summary>
        private RelayCommand<string> _removeWelfareCurrencyCommand;
        public RelayCommand<string> RemoveWelfareCurrencyCommand
        {
            get
            {
                return _removeWelfareCurrencyCommand ??
                    (_removeWelfareCurrencyCommand = new RelayCommand<string>(RemoveWelfareCurrency));
            }
        }

        /// <summary>
        /// The parameter is a currency Identifier from the payment-card list.
        /// </summary>
        private RelayCommand<string> _removepaymentCardCurrencyCommand;
        public RelayCommand<string> RemovepaymentCardCurrencyCommand
        {
            get
            {
                return _removepaymentCardCurrencyCommand ??
                    (_removepaymentCardCurrencyCommand = new RelayCommand<string>(RemovepaymentCardCurrency));
            }
        }

        /// <summary>
        /// The parameter is a currency Identifier from the communications list.
        /// </summary>
        private RelayCommand<string> _removeCommunicationsCurrencyCommand;
        public RelayCommand<string> RemoveCommunicationsCurrencyCommand
        {
            get
            {
                return _removeCommunicationsCurrencyCommand ??
                    (_removeCommunicationsCurrencyCommand = new RelayCommand<string>(RemoveCommunicationsCurrency));
            }
        }

        /// <summary>
        /// The parameter is a transaction type Identifier, which is the TransactionTypeId.
        /// </summary>
        private RelayCommand<string> _removeTransactionTypeCommand;
        public RelayCommand<string> RemoveTransactionTypeCommand
        {
            get
            {
                return _removeTransactionTypeCommand ??
                    (_removeTransactionTypeCommand = new RelayCommand<string>(RemoveTransactionType));
            }
        }

        /// <summary>
        /// Takes no parameter, because there is only one transaction type list to rebuild.
        /// </summary>
        private RelayCommand _transactionTypeSelectionChangeCommand;
        public RelayCommand TransactionTypeSelectionChangeCommand
        {
            get
            {
                return _transactionTypeSelectionChangeCommand ??
                    (_transactionTypeSelectionChangeCommand = new RelayCommand(SetSelectedTransactionTypeCount));
            }
        }
        #endregion

        #region "Constructor"
        /// <summary>
        /// Starts true and is set to false once, at the end of GetInitialDetails. Nothing in this
        /// class sets it back to true, so on a later Refresh the values set while restoring are
        /// treated as edits and mark the tab dirty.
        /// </summary>
        bool _isInitialLoad = true;

        /// <summary>
        /// raiseCommandChanges is called after user edits so the owner can re-evaluate its
        /// commands. It may be null, and the setters check for that.
        /// </summary>
        public VesselOnboardCrewAccountsViewModel(INavigationContext context, Action raiseCommandChanges) :
            base(context, "ACCOUNTS AND PROFILE SETUP")
        {
            // Stored as given, and every caller checks it for null before invoking it.
            _raiseCommandChanges = raiseCommandChanges;
            // The tab is read-only when the user lacks the vessel security key checked here.
            IsInViewMode = !VMService.ModuleService.GetSecurityKey("Vessel", "9F2D9733-4BE5-4CC0-976D-7746DB232AD1").Permission;
        }

        /// <summary>
        /// Design-time constructor. It fills sample data only when running inside the designer.
        /// </summary>
        public VesselOnboardCrewAccountsViewModel() : base(NavigationContext.DesignContext(), "ACCOUNTS AND PROFILE SETUP")
        {
            // MvvmLight's IsInDesignMode is true only inside a visual designer. At runtime this
            // constructor leaves every collection null.
            if (IsInDesignMode)
            {
                // One Lookup instance is shared by every sample item in all three lists.
                var currency = new Lookup
                {
                    Identifier = "USD",
                    Description = "US Dollar"
                };
                // A single ticked item, so the cash dropdown shows a count of one in the designer.
                CashAccountCurrency = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(new List<MultiSelectDropdownItemViewModel<Lookup>>
                {
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    }
                });
                // A long list of identical ticked items, all pointing to the same Lookup, so the
                // designer shows a crowded slop chest dropdown and a large selected count.
                SlopchestAccountCurrency = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(new List<MultiSelectDropdownItemViewModel<Lookup>>
                {
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    },
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    }
                    });
                // One ticked sample item, like the cash list.
                WelfareAccountCurrency = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(new List<MultiSelectDropdownItemViewModel<Lookup>>
                {
                    new MultiSelectDropdownItemViewModel<Lookup>
                    {
                        IsSelected = true,
                        Entity = currency
                    }
                });
                // dummy data binding
                CashAccountCurrency.SelectedItemCount = CashAccountCurrency.Count(x => x.IsSelected == true);
                SlopchestAccountCurrency.SelectedItemCount = SlopchestAccountCurrency.Count(x => x.IsSelected == true);
                WelfareAccountCurrency.SelectedItemCount = WelfareAccountCurrency.Count(x => x.IsSelected == true);
                // No item handlers are attached in design mode, so the Selected lists are built
                // inline here in the same way SetSelectedCurrencyCount builds them.
                if (SelectedCashCurrencies == null)
                {
                    SelectedCashCurrencies = new SpecialisedObservableCollection<Lookup>();
                }
                SelectedCashCurrencies.Clear();
                SelectedCashCurrencies.AddRange(CashAccountCurrency.Where(x => x.IsSelected).Select(x => x.Entity));

                if (SelectedSlopchestCurrencies == null)
                {
                    SelectedSlopchestCurrencies = new SpecialisedObservableCollection<Lookup>();
                }
                SelectedSlopchestCurrencies.Clear();
                SelectedSlopchestCurrencies.AddRange(SlopchestAccountCurrency.Where(x => x.IsSelected).Select(x => x.Entity));

                if (SelectedWelfareCurrencies == null)
                {
                    SelectedWelfareCurrencies = new SpecialisedObservableCollection<Lookup>();
                }
                SelectedWelfareCurrencies.Clear();
                SelectedWelfareCurrencies.AddRange(WelfareAccountCurrency.Where(x => x.IsSelected).Select(x => x.Entity));
            }
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// Order matters here. The stored limit and travel flag are read first, while
        /// _isInitialLoad is still true, so setting them does not mark the tab dirty. The lookups
        /// load before the crew profile is built, and the invoicing lookup needs that profile. The
        /// change subscription comes last, so building the profile does not raise command updates.
        /// </summary>
        public async override void Refresh(VesselManagementDetailsViewModel parameter)
        {
            // Every step reads the inherited Parameter property and not the parameter argument.
            // Because the method is async void, the caller cannot await it. Control returns at the
            // first await, so a Validate or SetSave call made before loading finishes sees partial
            // state.
            SetProperties();
            // Loads currencies, transaction types and configuration, restores the saved ticks and
            // then clears _isInitialLoad.
            await GetInitialDetails();
            // Runs after the parallel loads and not alongside them, because it releases the
            // cancellation token that GetInitialDetails created.
            await GetInvoiceTypes();
            // Must come before BindLookup, which does nothing when CrewProfile is null.
            InitialiseCrewProfile();
            // Attaches the invoicing company lookup to the profile that was just built. Its
            // assignment happens before the subscription below, so it raises no command update.
            BindLookup();
            if (CrewProfile != null)
            {
                // Refresh builds a new profile each time, so this subscribes only to the new
                // instance. Cleanup removes it.
                CrewProfile.PropertyChanged += CrewProfile_PropertyChanged;
            }
        }

        /// <summary>
        /// A blank or missing stored attribute leaves the property at its current value instead of
        /// clearing it, so a value from an earlier Refresh survives.
        /// </summary>
        private void SetProperties()
        {
            // The attribute text is parsed with the current culture. A non-numeric or wrongly
            // formatted stored value throws here.
            if (Parameter != null && Parameter.Entity.PaymentLimit != null && !string.IsNullOrWhiteSpace(Parameter.Entity.PaymentLimit.AttributeDetail.Identifier))
            {
                // For example, a stored Identifier of "250.00" becomes 250.00m under a culture
                // that uses a dot as the decimal separator.
                PaymentLimit = decimal.Parse(Parameter.Entity.PaymentLimit.AttributeDetail.Identifier);
            }
            // Accepts "true" or "false" in any case. Any other stored text throws.
            if (Parameter != null && Parameter.Entity.EditTravelDays != null && !string.IsNullOrWhiteSpace(Parameter.Entity.EditTravelDays.AttributeDetail.Identifier))
            {
                // For example, a stored "True" written by SetSave becomes true.
                EditTravelDays = bool.Parse(Parameter.Entity.EditTravelDays.AttributeDetail.Identifier);
            }

        }

        /// <summary>
        /// Reacts to any property of the profile and only refreshes the owner's commands. It does
        /// not mark this tab dirty.
        /// </summary>
        private void CrewProfile_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
        }

        /// <summary>
        /// Each account may hold at most five currencies. Example: six ticked cash currencies fail
        /// with one alert. IsTabValid reflects only this currency rule, and the crew profile is
        /// validated only when the currency rule passes.
        /// </summary>
        public override bool Validate()
        {
            // True means the currency rule failed. It is inverted both for IsTabValid and for the
            // result.
            bool shouldReturn = false;
            // A null list passes, and exactly five is allowed because the test is Count > 5.
            // Transaction types are not counted.
            if ((SelectedCashCurrencies != null && SelectedCashCurrencies.Count > 5) || (SelectedSlopchestCurrencies != null && SelectedSlopchestCurrencies.Count > 5) ||
                (SelectedWelfareCurrencies != null && SelectedWelfareCurrencies.Count > 5) || (SelectedPaymentCardCurrencies != null && SelectedPaymentCardCurrencies.Count > 5) ||
                (SelectedCommunicationsCurrencies != null && SelectedCommunicationsCurrencies.Count > 5))
            {
                // Even when several accounts exceed the limit, the || chain produces a single
                // alert.
                VMService.DialogService.AlertOnUI(MessageType.INFORMATION, "You cannot select more than 5 currencies.");
                shouldReturn = true;
            }
            // Set before the profile is validated, so IsTabValid can be true while the method
            // returns false because of the profile.
            this.IsTabValid = !shouldReturn;
            // The && short-circuit skips CrewProfile.Validate when the currency rule fails.
            // CrewProfile must be non-null here, which it is after Refresh has run
            // InitialiseCrewProfile.
            return !shouldReturn && CrewProfile.Validate();
        }

        /// <summary>
        /// The invoicing company lookup is pre-filled from the saved crew profile when the record
        /// has one. Otherwise it starts empty.
        /// </summary>
        void BindLookup()
        {
            // CrewProfile is null only before the first Refresh, because InitialiseCrewProfile
            // always assigns one.
            if (CrewProfile != null)
            {
                // A null SelectedItem gives an empty lookup. The id and name come from the stored
                // profile, not from the view model.
                var invoiceCompanyParameters = new CompanyLookupParameters
                {
                    SelectedItem = Parameter == null || Parameter.Entity == null ||
                    Parameter.Entity.CrewProfile == null ? null : new CompanySearchResponse
                    {
                        CompanyId = Parameter.Entity.CrewProfile.CmpIdInvoiceCompany,
                        CompanyName = Parameter.Entity.CrewProfile.InvoiceCompany
                    }
                };
                // A new lookup replaces any earlier one on each Refresh. Its change callback
                // writes the chosen company back onto CrewProfile.
                CrewProfile.InvoicingCompanyLookup = new CompanyLookupControlViewModel(NavigationContext,
                    invoiceCompanyParameters, InvoicingCompanyLookupValueChange);
            }
        }

        /// <summary>
        /// Clearing the lookup, or choosing an item with no entity, clears both the company id and
        /// the name on the profile.
        /// </summary>
        private void InvoicingCompanyLookupValueChange(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // For example, picking a company with id C1 and name N sets CmpIdInvoiceCompany to C1
            // and InvoiceCompany to N. Clearing the lookup sets both to null.
            if (selectedItem != null && selectedItem.Entity != null)
            {
                CrewProfile.CmpIdInvoiceCompany = selectedItem.Entity.CompanyId;
                CrewProfile.InvoiceCompany = selectedItem.Entity.CompanyName;
            }
            else
            {
                CrewProfile.CmpIdInvoiceCompany = null;
                CrewProfile.InvoiceCompany = null;
            }
        }

        /// <summary>
        /// Copies the tab state onto Parameter.Entity in place, and does nothing when there is no
        /// entity. Rows are flagged deleted rather than removed once they have been saved.
        /// </summary>
        public void SetSave()
        {
            // Without an entity, nothing is written, including the payment limit, the travel flag
            // and the profile.
            if (Parameter != null && Parameter.Entity != null)
            {
                // When no cash currency is selected, this whole block is skipped and the stored
                // list is left exactly as it was loaded.
                if (SelectedCashCurrencies != null && SelectedCashCurrencies.Any())
                {
                    // Creates the list only when the user has ticked something, so a record with
                    // no stored cash list stays null when nothing is ticked.
                    if (Parameter.Entity.CashAccountCurrency == null)
                    {
                        Parameter.Entity.CashAccountCurrency = new List<VesselSpecificAttribute>();
                    }
                    // Entries without a VseId have never been saved, so they are dropped outright
                    // rather than flagged. Removing them first keeps a re-selected currency from
                    // matching a stale unsaved entry and then being added a second time.
                    var vesCurrency = Parameter.Entity.CashAccountCurrency.Where(x => String.IsNullOrWhiteSpace(x.VseId)).ToList();
                    if (vesCurrency != null && vesCurrency.Any())
                    {
                        // The loop runs over the ToList copy, so Remove can change the entity's
                        // list without breaking an enumeration of that same list.
                        foreach (var item in vesCurrency)
                        {
                            Parameter.Entity.CashAccountCurrency.Remove(item);
                        }
                    }
                    if (Parameter.Entity.CashAccountCurrency != null && Parameter.Entity.CashAccountCurrency.Any())
                    {
                        // Every saved entry is flagged as deleted before the loop below runs. The
                        // loop clears the flag only for currencies that are still selected, so a
                        // saved currency the user unticked stays flagged and is deleted on save.
                        // Example: saved {USD, EUR} and selected {USD, GBP} ends as USD kept, EUR
                        // flagged deleted and GBP added new.
                        Parameter.Entity.CashAccountCurrency.ForEach(x => x.IsDeleted = true);
                    }
                    // Rows are processed in dropdown order. New rows are appended after the
                    // surviving saved rows.
                    foreach (var cashCurrency in SelectedCashCurrencies)
                    {
                        VesselSpecificAttribute accountSetting = null;
                        // After the unsaved rows have been removed, an empty list means every
                        // selected currency becomes a new row.
                        if (Parameter.Entity.CashAccountCurrency != null && Parameter.Entity.CashAccountCurrency.Any())
                        {
                            // Matching is by currency Identifier. A hit reuses the saved row,
                            // which keeps its VseId, instead of creating a duplicate row.
                            accountSetting = Parameter.Entity.CashAccountCurrency.FirstOrDefault(x => x.AttributeDetail != null && x.AttributeDetail.Identifier == cashCurrency.Identifier);
                        }
                        if (accountSetting == null)
                        {
                            // New rows carry the vessel, management and lookup code for the cash
                            // account type. They have no VseId until they are saved.
                            Parameter.Entity.CashAccountCurrency.Add(new VesselSpecificAttribute
                            {
                                VesId = Parameter.VesselId,
                                WelnerenId = Parameter.VesselManagementId,
                                VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.CurrencyCash),
                                AttributeDetail = new VesselSpecificAttributeDetail
                                {
                                    Identifier = cashCurrency.Identifier
                                }
                            });
                        }
                        else
                        {
                            // A saved row that is still ticked keeps its VseId and stays in the
                            // list, now unflagged.
                            accountSetting.IsDeleted = false;
                        }
                    }
                }
                // Same reconcile steps as the cash list: drop unsaved rows, flag all saved rows
                // deleted, then restore or add one row per selected currency. An empty selection
                // leaves the stored list untouched.
                if (SelectedSlopchestCurrencies != null && SelectedSlopchestCurrencies.Any())
                {
                    // The slop chest list is created on demand in the same way as the cash list.
                    if (Parameter.Entity.SlopchestAccountCurrency == null)
                    {
                        Parameter.Entity.SlopchestAccountCurrency = new List<VesselSpecificAttribute>();
                    }
                    var vesCurrency = Parameter.Entity.SlopchestAccountCurrency.Where(x => String.IsNullOrWhiteSpace(x.VseId)).ToList();
                    if (vesCurrency != null && vesCurrency.Any())
                    {
                        foreach (var item in vesCurrency)
                        {
                            Parameter.Entity.SlopchestAccountCurrency.Remove(item);
                        }
                    }
                    if (Parameter.Entity.SlopchestAccountCurrency != null && Parameter.Entity.SlopchestAccountCurrency.Any())
                    {
                        Parameter.Entity.SlopchestAccountCurrency.ForEach(x => x.IsDeleted = true);
                    }
                    foreach (var slopchestCurrency in SelectedSlopchestCurrencies)
                    {
                        VesselSpecificAttribute accountSetting = null;
                        if (Parameter.Entity.SlopchestAccountCurrency != null && Parameter.Entity.SlopchestAccountCurrency.Any())
                        {
                            accountSetting = Parameter.Entity.SlopchestAccountCurrency.FirstOrDefault(x => x.AttributeDetail != null && x.AttributeDetail.Identifier == slopchestCurrency.Identifier);
                        }
                        if (accountSetting == null)
                        {
                            // The row shape is the same as for cash, with the slop chest lookup
                            // code, so rows from different accounts stay apart even when they
                            // share a currency Identifier.
                            Parameter.Entity.SlopchestAccountCurrency.Add(new VesselSpecificAttribute
                            {
                                VesId = Parameter.VesselId,
                                WelnerenId = Parameter.VesselManagementId,
                                VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.CurrencySlopChest),
                                AttributeDetail = new VesselSpecificAttributeDetail
                                {
                                    Identifier = slopchestCurrency.Identifier
                                }
                            });
                        }
                        else
                        {
                            // Restores a saved slop chest row that is still selected.
                            accountSetting.IsDeleted = false;
                        }
                    }
                }
                // Same reconcile steps as the cash list, using the welfare lookup code.
                if (SelectedWelfareCurrencies != null && SelectedWelfareCurrencies.Any())
                {
                    // The welfare list is created on demand.
                    if (Parameter.Entity.WelfareAccountCurrency == null)
                    {
                        Parameter.Entity.WelfareAccountCurrency = new List<VesselSpecificAttribute>();
                    }
                    var vesCurrency = Parameter.Entity.WelfareAccountCurrency.Where(x => String.IsNullOrWhiteSpace(x.VseId)).ToList();
                    if (vesCurrency != null && vesCurrency.Any())
                    {
                        foreach (var item in vesCurrency)
                        {
                            Parameter.Entity.WelfareAccountCurrency.Remove(item);
                        }
                    }
                    if (Parameter.Entity.WelfareAccountCurrency != null && Parameter.Entity.WelfareAccountCurrency.Any())
                    {
                        Parameter.Entity.WelfareAccountCurrency.ForEach(x => x.IsDeleted = true);
                    }
                    foreach (var welfareCurrency in SelectedWelfareCurrencies)
                    {
                        VesselSpecificAttribute accountSetting = null;
                        if (Parameter.Entity.WelfareAccountCurrency != null && Parameter.Entity.WelfareAccountCurrency.Any())
                        {
                            accountSetting = Parameter.Entity.WelfareAccountCurrency.FirstOrDefault(x => x.AttributeDetail != null && x.AttributeDetail.Identifier == welfareCurrency.Identifier);
                        }
                        if (accountSetting == null)
                        {
                            // The welfare rows carry the welfare lookup code.
                            Parameter.Entity.WelfareAccountCurrency.Add(new VesselSpecificAttribute
                            {
                                VesId = Parameter.VesselId,
                                WelnerenId = Parameter.VesselManagementId,
                                VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.CurrencyWelfare),
                                AttributeDetail = new VesselSpecificAttributeDetail
                                {
                                    Identifier = welfareCurrency.Identifier
                                }
                            });
                        }
                        else
                        {
                            accountSetting.IsDeleted = false;
                        }
                    }
                }
                // While the payment-card tab is hidden by vessel configuration, every stored
                // payment-card currency is flagged deleted, whatever is still held in the
                // selection.
                if (!_isPaymentCardTabVisible)
                {
                    // Unsaved rows without a VseId are flagged here as well, because this branch
                    // skips the removal step the visible path performs.
                    if (Parameter.Entity.PaymentCardAccountCurrency != null && Parameter.Entity.PaymentCardAccountCurrency.Any())
                    {
                        Parameter.Entity.PaymentCardAccountCurrency.ForEach(x => x.IsDeleted = true);
                    }
                }
                else
                {
                    // Runs only when the tab is visible. It follows the same reconcile steps as
                    // the cash list.
                    if (SelectedPaymentCardCurrencies != null && SelectedPaymentCardCurrencies.Any())
                    {
                        // This path is reached only when the payment-card tab is visible and at
                        // least one currency is ticked.
                        if (Parameter.Entity.PaymentCardAccountCurrency == null)
                        {
                            Parameter.Entity.PaymentCardAccountCurrency = new List<VesselSpecificAttribute>();
                        }
                        var vesCurrency = Parameter.Entity.PaymentCardAccountCurrency.Where(x => String.IsNullOrWhiteSpace(x.VseId)).ToList();
                        if (vesCurrency != null && vesCurrency.Any())
                        {
                            foreach (var item in vesCurrency)
                            {
                                Parameter.Entity.PaymentCardAccountCurrency.Remove(item);
                            }
                        }
                        if (Parameter.Entity.PaymentCardAccountCurrency != null && Parameter.Entity.PaymentCardAccountCurrency.Any())
                        {
                            Parameter.Entity.PaymentCardAccountCurrency.ForEach(x => x.IsDeleted = true);
                        }
                        foreach (var paymentCardCurrency in SelectedPaymentCardCurrencies)
                        {
                            VesselSpecificAttribute accountSetting = null;
                            if (Parameter.Entity.PaymentCardAccountCurrency != null && Parameter.Entity.PaymentCardAccountCurrency.Any())
                            {
                                accountSetting = Parameter.Entity.PaymentCardAccountCurrency.FirstOrDefault(x => x.AttributeDetail != null && x.AttributeDetail.Identifier == paymentCardCurrency.Identifier);
                            }
                            if (accountSetting == null)
                            {
                                // Payment-card rows carry the payment-card lookup code.
                                Parameter.Entity.PaymentCardAccountCurrency.Add(new VesselSpecificAttribute
                                {
                                    VesId = Parameter.VesselId,
                                    WelnerenId = Parameter.VesselManagementId,
                                    VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.CurrencyPaymentCard),
                                    AttributeDetail = new VesselSpecificAttributeDetail
                                    {
                                        Identifier = paymentCardCurrency.Identifier
                                    }
                                });
                            }
                            else
                            {
                                accountSetting.IsDeleted = false;
                            }
                        }
                    }
                }
                // Same rule as payment cards. A hidden communications tab flags all stored
                // communications currencies as deleted.
                if (!_isCommunicationsTabVisible)
                {
                    // Flags every stored communications row, saved or not, while the tab is
                    // hidden.
                    if (Parameter.Entity.CommunicationsAccountCurrency != null && Parameter.Entity.CommunicationsAccountCurrency.Any())
                    {
                        Parameter.Entity.CommunicationsAccountCurrency.ForEach(x => x.IsDeleted = true);
                    }
                }
                else
                {
                    if (SelectedCommunicationsCurrencies != null && SelectedCommunicationsCurrencies.Any())
                    {
                        // This path is reached only when the communications tab is visible and
                        // something is ticked.
                        if (Parameter.Entity.CommunicationsAccountCurrency == null)
                        {
                            Parameter.Entity.CommunicationsAccountCurrency = new List<VesselSpecificAttribute>();
                        }
                        var vesCurrency = Parameter.Entity.CommunicationsAccountCurrency.Where(x => String.IsNullOrWhiteSpace(x.VseId)).ToList();
                        if (vesCurrency != null && vesCurrency.Any())
                        {
                            foreach (var item in vesCurrency)
                            {
                                Parameter.Entity.CommunicationsAccountCurrency.Remove(item);
                            }
                        }
                        if (Parameter.Entity.CommunicationsAccountCurrency != null && Parameter.Entity.CommunicationsAccountCurrency.Any())
                        {
                            Parameter.Entity.CommunicationsAccountCurrency.ForEach(x => x.IsDeleted = true);
                        }
                        foreach (var communicationCurrency in SelectedCommunicationsCurrencies)
                        {
                            VesselSpecificAttribute accountSetting = null;
                            if (Parameter.Entity.CommunicationsAccountCurrency != null && Parameter.Entity.CommunicationsAccountCurrency.Any())
                            {
                                accountSetting = Parameter.Entity.CommunicationsAccountCurrency.FirstOrDefault(x => x.AttributeDetail != null && x.AttributeDetail.Identifier == communicationCurrency.Identifier);
                            }
                            if (accountSetting == null)
                            {
                                // Communications rows carry the communications lookup code.
                                Parameter.Entity.CommunicationsAccountCurrency.Add(new VesselSpecificAttribute
                                {
                                    VesId = Parameter.VesselId,
                                    WelnerenId = Parameter.VesselManagementId,
                                    VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.CurrencyCommunication),
                                    AttributeDetail = new VesselSpecificAttributeDetail
                                    {
                                        Identifier = communicationCurrency.Identifier
                                    }
                                });
                            }
                            else
                            {
                                accountSetting.IsDeleted = false;
                            }
                        }
                    }
                }
                // Unlike the currency blocks, this one needs only a non-null selection. An empty
                // selection therefore still runs the loop-free path and leaves every saved
                // transaction type flagged deleted.
                if (SelectedTransactionTypes != null)
                {
                    if (Parameter.Entity.TransactionTypes == null)
                    {
                        Parameter.Entity.TransactionTypes = new List<VesselSpecificAttribute>();
                    }
                    // The same removal of unsaved rows as for the currency lists, so a re-ticked
                    // type matches its saved row or gets one new row.
                    var vesTransactionTypes = Parameter.Entity.TransactionTypes.Where(x => String.IsNullOrWhiteSpace(x.VseId)).ToList();
                    if (vesTransactionTypes != null && vesTransactionTypes.Any())
                    {
                        foreach (var item in vesTransactionTypes)
                        {
                            Parameter.Entity.TransactionTypes.Remove(item);
                        }
                    }
                    if (Parameter.Entity.TransactionTypes != null && Parameter.Entity.TransactionTypes.Any())
                    {
                        // Every remaining saved type is flagged first, and only the types still
                        // ticked are unflagged below.
                        Parameter.Entity.TransactionTypes.ForEach(x => x.IsDeleted = true);
                    }
                    // An empty selection skips this loop entirely, so every saved row stays
                    // flagged.
                    foreach (var transactiontype in SelectedTransactionTypes)
                    {
                        VesselSpecificAttribute accountSetting = null;
                        if (Parameter.Entity.TransactionTypes != null && Parameter.Entity.TransactionTypes.Any())
                        {
                            // Matching uses the TransactionTypeId stored as the Identifier, so a
                            // renamed description still matches its saved row.
                            accountSetting = Parameter.Entity.TransactionTypes.FirstOrDefault(x => x.AttributeDetail != null && x.AttributeDetail.Identifier == transactiontype.Identifier);
                        }
                        if (accountSetting == null)
                        {
                            // Transaction types store the description in AttributeValue as well as
                            // the Identifier. Currency rows store only the Identifier.
                            Parameter.Entity.TransactionTypes.Add(new VesselSpecificAttribute
                            {
                                VesId = Parameter.VesselId,
                                WelnerenId = Parameter.VesselManagementId,
                                VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.AllowOBPondCash),
                                AttributeDetail = new VesselSpecificAttributeDetail
                                {
                                    Identifier = transactiontype.Identifier,
                                    AttributeValue = transactiontype.Description
                                }
                            });
                        }
                        else
                        {
                            // The saved row's AttributeValue is left as stored, even if the type's
                            // description has changed since.
                            accountSetting.IsDeleted = false;
                        }
                    }
                }
                // The limit is always written, even when the user left it empty. Null becomes
                // "0.00". Otherwise the decimal is formatted with the current culture, for example
                // 12.5m gives "12.5". SetProperties reads it back with decimal.Parse under the
                // same culture.
                if (Parameter.Entity.PaymentLimit != null)
                {
                    // Only the detail is replaced, so the existing attribute row and its
                    // identifiers are kept.
                    Parameter.Entity.PaymentLimit.AttributeDetail = new VesselSpecificAttributeDetail()
                    {
                        Identifier = PaymentLimit == null ? "0.00" : $"{PaymentLimit}",
                    };
                }
                else
                {
                    // Creates the limit attribute with the petty cash limit lookup code when the
                    // record has none, so every save leaves a limit row on the entity.
                    Parameter.Entity.PaymentLimit = new VesselSpecificAttribute()
                    {
                        VesId = Parameter.VesselId,
                        WelnerenId = Parameter.VesselManagementId,
                        VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.OBPettyCashLimit),
                        AttributeDetail = new VesselSpecificAttributeDetail()
                        {
                            Identifier = PaymentLimit == null ? "0.00" : $"{PaymentLimit}",
                        }
                    };
                }
                // A bool formats as "True" or "False" and null is stored as "false". bool.Parse in
                // SetProperties ignores case, so both forms read back correctly.
                if (Parameter.Entity.EditTravelDays != null)
                {
                    // For example, true is written as "True" and false as "False".
                    Parameter.Entity.EditTravelDays.AttributeDetail = new VesselSpecificAttributeDetail()
                    {
                        Identifier = EditTravelDays == null ? "false" : $"{EditTravelDays.Value}",
                    };
                }
                else
                {
                    // Created with the travel-days lookup code when the record has no such
                    // attribute yet.
                    Parameter.Entity.EditTravelDays = new VesselSpecificAttribute()
                    {
                        VesId = Parameter.VesselId,
                        WelnerenId = Parameter.VesselManagementId,
                        VlkIdLookupCode = EnumsHelper.GetKeyValue(VesselSpecificAttributeType.EditTravelDays),
                        AttributeDetail = new VesselSpecificAttributeDetail()
                        {
                            Identifier = EditTravelDays == null ? "false" : $"{EditTravelDays.Value}",
                        }
                    };
                }
                // A crew profile entity is attached only when the management record has none. An
                // existing reference on the record is left in place.
                if (CrewProfile != null)
                {
                    if (Parameter.Entity.CrewProfile == null)
                    {
                        // When CrewProfile wraps a saved profile, the record already holds one and
                        // this assignment is skipped. Only a blank profile from
                        // InitialiseCrewProfile is attached here.
                        Parameter.Entity.CrewProfile = CrewProfile.Entity;
                    }
                }
            }
        }

        /// <summary>
        /// Unticking the item is enough. Its PropertyChanged handler rebuilds
        /// SelectedCashCurrencies and marks the tab dirty.
        /// </summary>
        void RemoVeCashCurrency(string currencyId)
        {
            // When the dropdown is null, the call does nothing.
            if (CashAccountCurrency != null)
            {
                // Identifiers are compared with ordinal, case-sensitive string equality, and the
                // first matching item is taken.
                var removeCurrency = CashAccountCurrency.Where(x => x.Entity != null && x.Entity.Identifier == currencyId).FirstOrDefault();
                removeCurrency.IsSelected = false;
            }
        }

        /// <summary>
        /// Unticking triggers the slop chest handler, which rebuilds the selection.
        /// </summary>
        void RemoveSlopchestCurrency(string currencyId)
        {
            // Does nothing when the slop chest dropdown is null.
            if (SlopchestAccountCurrency != null)
            {
                var removeCurrency = SlopchestAccountCurrency.Where(x => x.Entity != null && x.Entity.Identifier == currencyId).FirstOrDefault();
                removeCurrency.IsSelected = false;
            }
        }

        /// <summary>
        /// Unticking triggers the welfare handler, which rebuilds the selection.
        /// </summary>
        void RemoveWelfareCurrency(string currencyId)
        {
            // Does nothing when the welfare dropdown is null.
            if (WelfareAccountCurrency != null)
            {
                var removeCurrency = WelfareAccountCurrency.Where(x => x.Entity != null && x.Entity.Identifier == currencyId).FirstOrDefault();
                removeCurrency.IsSelected = false;
            }
        }
        /// <summary>
        /// Unticking triggers the payment-card handler, which rebuilds the selection.
        /// </summary>
        void RemovepaymentCardCurrency(string currencyId)
        {
            // Does nothing when the payment-card dropdown is null.
            if (PaymentCardAccountCurrency != null)
            {
                var removeCurrency = PaymentCardAccountCurrency.Where(x => x.Entity != null && x.Entity.Identifier == currencyId).FirstOrDefault();
                removeCurrency.IsSelected = false;
            }
        }

        /// <summary>
        /// Unticking triggers the communications handler, which rebuilds the selection.
        /// </summary>
        void RemoveCommunicationsCurrency(string currencyId)
        {
            // Does nothing when the communications dropdown is null.
            if (CommunicationsAccountCurrency != null)
            {
                var removeCurrency = CommunicationsAccountCurrency.Where(x => x.Entity != null && x.Entity.Identifier == currencyId).FirstOrDefault();
                removeCurrency.IsSelected = false;
            }
        }
        /// <summary>
        /// Unticking triggers the transaction-type handler, which rebuilds
        /// SelectedTransactionTypes.
        /// </summary>
        void RemoveTransactionType(string transactionTypeId)
        {
            // Does nothing when the transaction type dropdown is null.
            if (TransactionTypes != null)
            {
                var removeCurrency = TransactionTypes.Where(x => x.Entity != null && x.Entity.Identifier == transactionTypeId).FirstOrDefault();
                removeCurrency.IsSelected = false;
            }
        }

        /// <summary>
        /// The argument is an account number as text: "1" cash, "2" slop chest, "3" welfare, "4"
        /// payment card, "5" communications. It must parse as an integer. Other numbers update
        /// nothing, but command changes are still raised.
        /// </summary>
        void SetSelectedCurrencyCount(string currencyAccountType)
        {
            // An empty argument skips the dirty flag and the list rebuild but still falls through
            // to raise command changes.
            if (!string.IsNullOrWhiteSpace(currencyAccountType))
            {
                // The tab is marked dirty before the account number is checked, so an unknown
                // number still dirties the tab once loading is done.
                if (!_isInitialLoad)
                {
                    AddIsDirty();
                }
                // Convert.ToInt32 uses the current culture and throws FormatException on text such
                // as "cash". For example, ticking EUR in the cash dropdown fires
                // CashCurrency_PropertyChanged with "1", the count becomes the number of ticked
                // items and SelectedCashCurrencies is refilled.
                if (Convert.ToInt32(currencyAccountType) == 1)
                {
                    if (CashAccountCurrency != null)
                    {
                        // SelectedItemCount is kept in step with the ticked items. The Selected
                        // list is rebuilt from scratch, so it always mirrors the current ticks in
                        // dropdown order.
                        CashAccountCurrency.SelectedItemCount = CashAccountCurrency.Count(x => x.IsSelected == true);
                        if (SelectedCashCurrencies == null)
                        {
                            SelectedCashCurrencies = new SpecialisedObservableCollection<Lookup>();
                        }
                        SelectedCashCurrencies.Clear();
                        SelectedCashCurrencies.AddRange(CashAccountCurrency.Where(x => x.IsSelected).Select(x => x.Entity));
                    }
                }
                else if (Convert.ToInt32(currencyAccountType) == 2)
                {
                    if (SlopchestAccountCurrency != null)
                    {
                        // A slop chest tick reaches this branch through "2".
                        SlopchestAccountCurrency.SelectedItemCount = SlopchestAccountCurrency.Count(x => x.IsSelected == true);
                        if (SelectedSlopchestCurrencies == null)
                        {
                            SelectedSlopchestCurrencies = new SpecialisedObservableCollection<Lookup>();
                        }
                        SelectedSlopchestCurrencies.Clear();
                        SelectedSlopchestCurrencies.AddRange(SlopchestAccountCurrency.Where(x => x.IsSelected).Select(x => x.Entity));
                    }
                }
                else if (Convert.ToInt32(currencyAccountType) == 3)
                {
                    if (WelfareAccountCurrency != null)
                    {
                        // A welfare tick reaches this branch through "3".
                        WelfareAccountCurrency.SelectedItemCount = WelfareAccountCurrency.Count(x => x.IsSelected == true);
                        if (SelectedWelfareCurrencies == null)
                        {
                            SelectedWelfareCurrencies = new SpecialisedObservableCollection<Lookup>();
                        }
                        SelectedWelfareCurrencies.Clear();
                        SelectedWelfareCurrencies.AddRange(WelfareAccountCurrency.Where(x => x.IsSelected).Select(x => x.Entity));
                    }
                }
                else if (Convert.ToInt32(currencyAccountType) == 4)
                {
                    if (PaymentCardAccountCurrency != null)
                    {
                        // A payment-card tick reaches this branch through "4", whether or not that
                        // tab is visible.
                        PaymentCardAccountCurrency.SelectedItemCount = PaymentCardAccountCurrency.Count(x => x.IsSelected == true);
                        if (SelectedPaymentCardCurrencies == null)
                        {
                            SelectedPaymentCardCurrencies = new SpecialisedObservableCollection<Lookup>();
                        }
                        SelectedPaymentCardCurrencies.Clear();
                        SelectedPaymentCardCurrencies.AddRange(PaymentCardAccountCurrency.Where(x => x.IsSelected).Select(x => x.Entity));
                    }
                }
                else if (Convert.ToInt32(currencyAccountType) == 5)
                {
                    if (CommunicationsAccountCurrency != null)
                    {
                        // A communications tick reaches this branch through "5".
                        CommunicationsAccountCurrency.SelectedItemCount = CommunicationsAccountCurrency.Count(x => x.IsSelected == true);
                        if (SelectedCommunicationsCurrencies == null)
                        {
                            SelectedCommunicationsCurrencies = new SpecialisedObservableCollection<Lookup>();
                        }
                        SelectedCommunicationsCurrencies.Clear();
                        SelectedCommunicationsCurrencies.AddRange(CommunicationsAccountCurrency.Where(x => x.IsSelected).Select(x => x.Entity));
                    }
                }
            }
            // Runs even during the initial restore, so the owner re-evaluates its commands once
            // for each restored tick.
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
        }

        /// <summary>
        /// Rebuilds SelectedTransactionTypes from the ticked items. This also runs during initial
        /// restore without marking the tab dirty.
        /// </summary>
        void SetSelectedTransactionTypeCount()
        {
            // Same gating as SetSelectedCurrencyCount. Restoring saved ticks in
            // GetTransactionTypes happens while the flag is still true.
            if (!_isInitialLoad)
            {
                AddIsDirty();
            }
            // Requires TransactionTypes to be set. GetTransactionTypes always assigns it, as an
            // empty collection when nothing was fetched.
            TransactionTypes.SelectedItemCount = TransactionTypes.Count(x => x.IsSelected == true);
            if (SelectedTransactionTypes == null)
            {
                SelectedTransactionTypes = new SpecialisedObservableCollection<Lookup>();
            }
            SelectedTransactionTypes.Clear();
            SelectedTransactionTypes.AddRange(TransactionTypes.Where(x => x.IsSelected).Select(x => x.Entity));

            // Called on every rebuild, including those during the initial restore.
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
        }
        /// <summary>
        /// Wraps the saved crew profile when one exists. Otherwise it starts a blank profile, which
        /// SetSave later attaches to the record.
        /// </summary>
        void InitialiseCrewProfile()
        {
            // The saved profile is passed in, so the view model starts from the record's values.
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.CrewProfile != null)
            {
                CrewProfile = new VesselCrewProfileDetailViewModel(Parameter.Entity.CrewProfile, NavigationContext);
            }
            else
            {
                // Used when the record has no profile. The new profile becomes part of the record
                // only through SetSave.
                CrewProfile = new VesselCrewProfileDetailViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Any earlier token is released first so a repeated Refresh cancels loads still running
        /// from the previous one.
        /// </summary>
        private async Task GetInitialDetails()
        {
            ReleaseCurrentCancelationToken();
            // The three loads share one token, so cancelling it stops all of them together.
            var token = CreateCurrentCancelationToken();
            // The three loads run in parallel on one token. Each one swallows its own
            // cancellation, so WhenAll completes and the flag above is still cleared.
            await Task.WhenAll(
                GetCurrencies(token),
                GetTransactionTypes(token),
                GetConfigurationDetails(token)
              );
            // The flag clears only after currencies, transaction types and configuration have all
            // loaded. Selections restored during loading fire the change handlers but do not mark
            // the tab dirty.
            _isInitialLoad = false;
        }
        #region "Get Configuration Details On Behalf of Parameter"
        /// <summary>
        /// Fills the five currency dropdowns from one shared lookup list and restores saved ticks.
        /// Only cancellation is swallowed. Any other failure escapes after the finally has run,
        /// surfaces through WhenAll, and leaves _isInitialLoad true.
        /// </summary>
        private async Task GetCurrencies(CancellationToken token)
        {
            List<Lookup> currenyList = null;
            // Paired with RemoveIsBusy in the finally, so the busy state is released whether the
            // fetch succeeds, is cancelled or throws.
            AddIsBusy();
            try
            {
                currenyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled or empty fetch leaves the list null. All five dropdowns then get empty
            // collections, so later code can rely on them being non-null.
            if (currenyList != null && currenyList.Any())
            {
                // Each account gets its own wrapper items so ticks are independent per account.
                // The underlying Lookup objects are shared across all five.
                CashAccountCurrency = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(currenyList.Select(x => new MultiSelectDropdownItemViewModel<Lookup>
                {
                    Entity = x,
                }));
                // Separate wrappers again, so ticking USD for slop chest does not tick it for
                // cash.
                SlopchestAccountCurrency = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(currenyList.Select(x => new MultiSelectDropdownItemViewModel<Lookup>
                {
                    Entity = x,
                }));
                WelfareAccountCurrency = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(currenyList.Select(x => new MultiSelectDropdownItemViewModel<Lookup>
                {
                    Entity = x,
                }));
                PaymentCardAccountCurrency = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(currenyList.Select(x => new MultiSelectDropdownItemViewModel<Lookup>
                {
                    Entity = x,
                }));
                CommunicationsAccountCurrency = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(currenyList.Select(x => new MultiSelectDropdownItemViewModel<Lookup>
                {
                    Entity = x,
                }));
                // Handlers are attached before the saved selections are restored below. Each
                // restored IsSelected change then runs SetSelectedCurrencyCount, which fills the
                // matching Selected list and count. If the order is reversed, the Selected lists
                // stay empty until the user changes something.
                CashAccountCurrency.ToList().ForEach(x => x.PropertyChanged += CashCurrency_PropertyChanged);
                SlopchestAccountCurrency.ToList().ForEach(x => x.PropertyChanged += SlopchestCurrency_PropertyChanged);
                WelfareAccountCurrency.ToList().ForEach(x => x.PropertyChanged += WelfareCurrency_PropertyChanged);
                PaymentCardAccountCurrency.ToList().ForEach(x => x.PropertyChanged += paymentCardCurrency_PropertyChanged);
                CommunicationsAccountCurrency.ToList().ForEach(x => x.PropertyChanged += CommunicationsCurrency_PropertyChanged);
                // Restoring needs a record. Without one, every item stays unticked and the
                // Selected lists are not built.
                if (Parameter != null && Parameter.Entity != null)
                {
                    // For example, with saved cash rows USD and EUR and fetched currencies USD,
                    // EUR and GBP, USD and EUR are ticked. Each tick fires the cash handler with
                    // "1", so SelectedCashCurrencies ends as USD, EUR in fetch order.
                    if (CashAccountCurrency != null && CashAccountCurrency.Any() &&
                        Parameter.Entity.CashAccountCurrency != null && Parameter.Entity.CashAccountCurrency.Any())
                    {
                        // A currency is ticked when any saved row, deleted or not, carries its
                        // Identifier. Items with no Entity are always unticked.
                        CashAccountCurrency.ToList().ForEach(y => y.IsSelected = (y.Entity == null) ? false : Parameter.Entity.CashAccountCurrency.Any(x => x.AttributeDetail != null && x.AttributeDetail.Identifier == y.Entity.Identifier));
                    }
                    // A restored tick runs SetSelectedCurrencyCount("2") while _isInitialLoad is
                    // still true, so it fills the list without dirtying the tab.
                    if (SlopchestAccountCurrency != null && SlopchestAccountCurrency.Any() &&
                        Parameter.Entity.SlopchestAccountCurrency != null && Parameter.Entity.SlopchestAccountCurrency.Any())
                    {
                        SlopchestAccountCurrency.ToList().ForEach(y => y.IsSelected = (y.Entity == null) ? false : Parameter.Entity.SlopchestAccountCurrency.Any(x => x.AttributeDetail != null && x.AttributeDetail.Identifier == y.Entity.Identifier));
                    }
                    if (WelfareAccountCurrency != null && WelfareAccountCurrency.Any() &&
                        Parameter.Entity.WelfareAccountCurrency != null && Parameter.Entity.WelfareAccountCurrency.Any())
                    {
                        WelfareAccountCurrency.ToList().ForEach(y => y.IsSelected = (y.Entity == null) ? false : Parameter.Entity.WelfareAccountCurrency.Any(x => x.AttributeDetail != null && x.AttributeDetail.Identifier == y.Entity.Identifier));
                    }
                    // Restores payment-card ticks even when configuration will hide the tab.
                    if (PaymentCardAccountCurrency != null && PaymentCardAccountCurrency.Any() &&
                        Parameter.Entity.PaymentCardAccountCurrency != null && Parameter.Entity.PaymentCardAccountCurrency.Any())
                    {
                        PaymentCardAccountCurrency.ToList().ForEach(y => y.IsSelected = (y.Entity == null) ? false : Parameter.Entity.PaymentCardAccountCurrency.Any(x => x.AttributeDetail != null && x.AttributeDetail.Identifier == y.Entity.Identifier));
                    }
                    if (CommunicationsAccountCurrency != null && CommunicationsAccountCurrency.Any() &&
                        Parameter.Entity.CommunicationsAccountCurrency != null && Parameter.Entity.CommunicationsAccountCurrency.Any())
                    {
                        CommunicationsAccountCurrency.ToList().ForEach(y => y.IsSelected = (y.Entity == null) ? false : Parameter.Entity.CommunicationsAccountCurrency.Any(x => x.AttributeDetail != null && x.AttributeDetail.Identifier == y.Entity.Identifier));
                    }
                }
            }
            else
            {
                // No handlers are attached to these empty collections. The Selected lists are not
                // touched here, so they keep whatever they held before.
                CashAccountCurrency = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>();
                SlopchestAccountCurrency = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>();
                WelfareAccountCurrency = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>();
                PaymentCardAccountCurrency = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>();
                CommunicationsAccountCurrency = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>();
            }

        }
        /// <summary>
        /// Fills the transaction type dropdown for the current vessel and restores saved ticks.
        /// Like GetCurrencies, it swallows only cancellation, and it reads Parameter.VesselId
        /// before any null check.
        /// </summary>
        private async Task GetTransactionTypes(CancellationToken token)
        {
            List<TransactionTypeDetail> transactionTypes = null;
            AddIsBusy();
            try
            {
                // AccountType None and IsReceipt false are passed as fixed filters. The list
                // depends only on the vessel.
                var request = new GetOBTransactionTypeRequest()
                {
                    AccountType = OBAccountType.None,
                    VesselId = Parameter.VesselId,
                    IsReceipt = false
                };
                // The shared token lets a repeated Refresh cancel this fetch.
                transactionTypes = await VMService.DataService.VesselOnboardCrewService.GetOBTransactionType(request,token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (transactionTypes != null && transactionTypes.Any())
            {
                // New Lookup objects are created on every fetch, so matching with saved rows
                // relies on the Identifier and not on object identity.
                TransactionTypes = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>(transactionTypes.Select(x => new MultiSelectDropdownItemViewModel<Lookup>
                {
                    Entity = new Lookup
                    {
                        Identifier = x.TransactionTypeId,
                        Description = x.TransactionTypeDescription
                    }
                }));

                // Attached before the restore step for the same reason as the currency handlers:
                // restoring ticks fills SelectedTransactionTypes.
                TransactionTypes.ToList().ForEach(x => x.PropertyChanged += TransactionType_PropertyChanged);
                // Ticks are restored only when both the record and the fetched list have entries.
                // Otherwise every item starts unticked.
                if (Parameter != null && Parameter.Entity != null &&
                    Parameter.Entity.TransactionTypes != null && Parameter.Entity.TransactionTypes.Any()
                    && TransactionTypes != null && TransactionTypes.Any())
                {
                    // Saved rows are matched to the fetched types by TransactionTypeId stored as
                    // the Identifier.
                    TransactionTypes.ToList().ForEach(y => y.IsSelected = (y.Entity == null) ? false :
                    Parameter.Entity.TransactionTypes.Any(x => x.AttributeDetail != null && x.AttributeDetail.Identifier == y.Entity.Identifier));
                }
            }
            else
            {
                // An empty collection keeps SetSelectedTransactionTypeCount and Cleanup from
                // meeting a null list.
                TransactionTypes = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<Lookup>>();
            }
        }

        /// <summary>
        /// Only IsSelected changes matter. Other property notifications from the item are ignored.
        /// </summary>
        private void CashCurrency_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName == "IsSelected")
            {
                SetSelectedCurrencyCount("1");
            }
        }
        /// <summary>
        /// Routes slop chest ticks to account number "2".
        /// </summary>
        private void SlopchestCurrency_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName == "IsSelected")
            {
                SetSelectedCurrencyCount("2");
            }
        }
        /// <summary>
        /// Routes welfare ticks to account number "3".
        /// </summary>
        private void WelfareCurrency_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName == "IsSelected")
            {
                SetSelectedCurrencyCount("3");
            }
        }

        /// <summary>
        /// Routes payment-card ticks to account number "4".
        /// </summary>
        private void paymentCardCurrency_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName == "IsSelected")
            {
                SetSelectedCurrencyCount("4");
            }
        }

        /// <summary>
        /// Routes communications ticks to account number "5".
        /// </summary>
        private void CommunicationsCurrency_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName == "IsSelected")
            {
                SetSelectedCurrencyCount("5");
            }
        }

        /// <summary>
        /// Only IsSelected changes rebuild the transaction type selection.
        /// </summary>
        private void TransactionType_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName == "IsSelected")
            {
                SetSelectedTransactionTypeCount();
            }
        }

        /// <summary>
        /// Loads the invoice type list on its own, after the parallel loads have finished.
        /// Cancellation leaves InvoiceTypes unchanged.
        /// </summary>
        private async Task GetInvoiceTypes()
        {
            // Releases the token created by GetInitialDetails, whose loads Refresh has already
            // awaited, and then takes the current token from the base class.
            ReleaseCurrentCancelationToken();
            var ct = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // Only the crew company type lookup is requested.
                InvoiceTypes = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.VlkCrewCompanyType, ct);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Reads the two tab-visibility switches for the vessel and applies them through
        /// SetConfigurationDetails, whether or not the fetch succeeded.
        /// </summary>
        private async Task GetConfigurationDetails(CancellationToken token)
        {
            // Starts as an empty list. If the service returns null instead, the null check in
            // SetConfigurationDetails also yields false for both tabs.
            var saveRequest = new List<VesselSpecificAttribute>();
            // Only the two tab-visibility switches are requested from the vessel's configuration.
            var request = new List<ConfigurationAttributeType>()
            {
                ConfigurationAttributeType.ShowPaymentCardTab,
                ConfigurationAttributeType.ShowCommunicationTab
            };
            AddIsBusy();
            try
            {
                // The request carries the vessel id and the two attribute types, and the result
                // replaces the empty starting list.
                saveRequest = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                {
                    VesselId = Parameter.VesselId,
                    AttributeType = request,
                }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }


            // Runs even after cancellation. The empty list then hides both optional tabs.
            SetConfigurationDetails(saveRequest);
        }
        /// <summary>
        /// Turns the fetched attributes into the two visibility flags. Setting the properties
        /// raises PropertyChanged, so bound tabs appear or disappear.
        /// </summary>
        private void SetConfigurationDetails(List<VesselSpecificAttribute> response)
        {
            // The tab is visible only when the attribute is present and its ValueBit is set to
            // true. A missing attribute, a null ValueBit or a failed or cancelled fetch all give
            // false.
            IsPaymentCardTabVisible = response != null && response.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(ConfigurationAttributeType.ShowPaymentCardTab)) && response.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(ConfigurationAttributeType.ShowPaymentCardTab)).ValueBit.HasValue ?
                response.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(ConfigurationAttributeType.ShowPaymentCardTab)).ValueBit.Value : false;
            // For example, a ShowCommunicationTab row with ValueBit true makes the tab visible.
            // When several such rows exist, FirstOrDefault uses the first one.
            IsCommunicationsTabVisible = response != null && response.Any(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(ConfigurationAttributeType.ShowCommunicationTab)) && response.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(ConfigurationAttributeType.ShowCommunicationTab)).ValueBit.HasValue ?
                response.FirstOrDefault(x => x.VlkIdLookupCode == EnumsHelper.GetKeyValue(ConfigurationAttributeType.ShowCommunicationTab)).ValueBit.Value : false;
        }
        #endregion

        /// <summary>
        /// Handlers are detached before each collection is cleaned up, so items that outlive this
        /// view model no longer call back into it.
        /// </summary>
        public override void Cleanup()
        {
            if (_cashAccountCurrency != null)
            {
                // Handlers are removed through the backing field, so the property setters are
                // bypassed and no PropertyChanged is raised during teardown.
                _cashAccountCurrency.ToList().ForEach(x => x.PropertyChanged -= CashCurrency_PropertyChanged);
                _cashAccountCurrency.Cleanup();
                // The field is set to null directly. The property is not notified, so bound views
                // keep their last reference until they rebind.
                _cashAccountCurrency = null;
            }
            if (_slopchestAccountCurrency != null)
            {
                _slopchestAccountCurrency.ToList().ForEach(x => x.PropertyChanged -= SlopchestCurrency_PropertyChanged);
                _slopchestAccountCurrency.Cleanup();
                _slopchestAccountCurrency = null;
            }
            if (_welfareAccountCurrency != null)
            {
                _welfareAccountCurrency.ToList().ForEach(x => x.PropertyChanged -= WelfareCurrency_PropertyChanged);
                _welfareAccountCurrency.Cleanup();
                _welfareAccountCurrency = null;
            }
            if (_paymentCardAccountCurrency != null)
            {
                _paymentCardAccountCurrency.ToList().ForEach(x => x.PropertyChanged -= paymentCardCurrency_PropertyChanged);
                _paymentCardAccountCurrency.Cleanup();
                _paymentCardAccountCurrency = null;
            }
            if (_communicationsAccountCurrency != null)
            {
                _communicationsAccountCurrency.ToList().ForEach(x => x.PropertyChanged -= CommunicationsCurrency_PropertyChanged);
                _communicationsAccountCurrency.Cleanup();
                _communicationsAccountCurrency = null;
            }
            if (_transactionTypes != null)
            {
                // Removes the transaction type handler from each item before the collection is
                // cleaned up.
                _transactionTypes.ToList().ForEach(x => x.PropertyChanged -= TransactionType_PropertyChanged);

                _transactionTypes.Cleanup();
                _transactionTypes = null;
            }
            if (_raiseCommandChanges != null)
            {
                // With the callback cleared, setters and handlers that run later no longer reach
                // the owner and no longer mark the tab dirty.
                _raiseCommandChanges = null;
            }
            if (_removeCashCurrencyCommand != null)
            {
                // Dropping the cached command means a later getter access creates a fresh one
                // bound to this instance.
                _removeCashCurrencyCommand = null;
            }
            if (_removeSlopchestCurrencyCommand != null)
            {
                _removeSlopchestCurrencyCommand = null;
            }
            if (_removeWelfareCurrencyCommand != null)
            {
                _removeWelfareCurrencyCommand = null;
            }
            if (_removepaymentCardCurrencyCommand != null)
            {
                _removepaymentCardCurrencyCommand = null;
            }
            if (_removeCommunicationsCurrencyCommand != null)
            {
                _removeCommunicationsCurrencyCommand = null;
            }
            if (_removeTransactionTypeCommand != null)
            {
                _removeTransactionTypeCommand = null;
            }
            if (_currencySelectionChangeCommand != null)
            {
                // The selection change commands are dropped in the same way as the remove
                // commands.
                _currencySelectionChangeCommand = null;
            }
            if (_transactionTypeSelectionChangeCommand != null)
            {
                _transactionTypeSelectionChangeCommand = null;
            }

            if (_selectedCashCurrencies != null)
            {
                // The Selected lists are cleaned up after the dropdowns whose handlers fill them
                // have been detached.
                _selectedCashCurrencies.Cleanup();
                _selectedCashCurrencies = null;
            }
            if (_selectedSlopchestCurrencies != null)
            {
                _selectedSlopchestCurrencies.Cleanup();
                _selectedSlopchestCurrencies = null;
            }
            if (_selectedWelfareCurrencies != null)
            {
                _selectedWelfareCurrencies.Cleanup();
                _selectedWelfareCurrencies = null;
            }
            if (_selectedPaymentCardCurrencies != null)
            {
                _selectedPaymentCardCurrencies.Cleanup();
                _selectedPaymentCardCurrencies = null;
            }
            if (_selectedCommunicationsCurrencies != null)
            {
                _selectedCommunicationsCurrencies.Cleanup();
            }
            if (_selectedTransactionTypes != null)
            {
                _selectedTransactionTypes.Cleanup();
                _selectedTransactionTypes = null;
            }
            if (_crewProfile != null)
            {
                // Unsubscribes before the profile is cleaned up and dropped, so late profile
                // changes cannot call the cleared delegate.
                CrewProfile.PropertyChanged -= CrewProfile_PropertyChanged;
                // The profile is cleaned up after the subscription has been removed.
                _crewProfile.Cleanup();
                _crewProfile = null;
            }
            // Base cleanup runs last, after this view model has released its own collections,
            // commands and profile.
            base.Cleanup();
        }
        #endregion
    }
}
