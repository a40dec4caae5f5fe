/*
 * Wraps one account balance detail row with selection state, company and period context, and a
 * list of auxiliary-field view models built from the account's applicable auxiliaries. The main
 * constructor copies its company and date arguments into public fields, builds the auxiliary list
 * through a separate bare wrapper that carries only the company type, and then resolves
 * ChartDetailType from the entity's account type. Assigning IsSelected through its setter reports
 * the change to the owner through the selection callback. The ChangeSelection-style methods only
 * flip the flag and raise change notification. Cleanup drops the callback, the auxiliary list and
 * the cached command.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance
{
    public class AccountBalanceViewModelWrapper : AccountBalanceDetailViewModel
    {
        /// <summary>
        /// Supplied by the main constructor and invoked with this wrapper on every IsSelected
        /// assignment; stays null for the parameterless constructor, so the setter then calls
        /// nothing, and is nulled again by Cleanup.
        /// </summary>
        private Action<AccountBalanceViewModelWrapper> _selectionChangedAction;
        private bool _isSelected;
        private string _chartDetailType;
        private decimal _totalBudget;
        private DateTime _fromDate;
        private DateTime _toDate;
        public string BaseCurrency;
        public DateTime SelectedFromDate;
        public DateTime SelectedToDate;
        public string CoyId;
        public string CoyAndCoyNameDisplay;
        public AccountingFinancialYearDetail SelectedFinancialYear;
        public DateTime FinancialStartDate;
        public VesselEntityType CoyType;
        public bool isTransactionTabVisible;
        private List<AccountBalanceAuxViewModel> _requiredAuxFieldList;
        private string _currency;
        private RelayCommand<AccountBalanceViewModelWrapper> _getRequiredAuxFieldListCommand;

        public string ChartDetailType
        {
            get => _chartDetailType;
            set => Set(() => ChartDetailType, ref _chartDetailType, value);
        }

        /// <summary>
        /// Nullable only at the surface: a null assignment is stored as false. Unlike the Set-based
        /// properties, the setter calls the callback and raises PropertyChanged even when the value
        /// is unchanged.
        /// </summary>
        public bool? IsSelected
        {
            get => _isSelected;
            set
            {
                if (value == null) value = false;
                _isSelected = (bool)value;
                // The field is written before the callback runs, so the owner's handler already
                // reads the new value through IsSelected.
                OnIsSelectedChanged();
                RaisePropertyChanged(() => IsSelected);
            }
        }

        public decimal TotalBudget
        {
            get => _totalBudget;
            set => Set(() => TotalBudget, ref _totalBudget, value);
        }

        public DateTime FromDate
        {
            get => _fromDate;
            set => Set(() => FromDate, ref _fromDate, value);
        }

        public DateTime ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);
        }

        /// <summary>
        /// Holds null rather than an empty list when no auxiliary applies, so consumers must check
        /// for null.
        /// </summary>
        public List<AccountBalanceAuxViewModel> RequiredAuxFieldList
        {
            get => _requiredAuxFieldList;
            set => Set(() => RequiredAuxFieldList, ref _requiredAuxFieldList, value);
        }
        
        public string Currency
        {
            get => _currency;
            set => Set(() => Currency, ref _currency, value);
        }

        /// <summary>
        /// Used by the main constructor to make a carrier object whose only set field is CoyType;
        /// all its other fields keep default values.
        /// </summary>
        public AccountBalanceViewModelWrapper()
        {
        }

        public AccountBalanceViewModelWrapper(AccountBalanceDetail entity, INavigationContext context,
            Action<AccountBalanceViewModelWrapper> selectionChangedAction, VesselEntityType coyType,
            string coyAndCoyDisplayName, string coyId, DateTime fromDate, DateTime toDate, string baseCurrency) : base(entity, context,
            false)
        {
            BaseCurrency = baseCurrency;
            // A bare wrapper, not this instance; each AccountBalanceAuxViewModel receives it as
            // its entity, so the aux view models see CoyType but none of the dates, company id or
            // currency set on this row.
            var auxWrapper = new AccountBalanceViewModelWrapper();
            SelectedFromDate = fromDate;
            SelectedToDate = toDate;
            CoyId = coyId;
            CoyAndCoyNameDisplay = coyAndCoyDisplayName;
            _selectionChangedAction = selectionChangedAction;
            isTransactionTabVisible = true;
            CoyType = coyType;
            auxWrapper.CoyType = coyType;
            // The flags are read from this instance's ApplicableAccountAuxiliaries, while
            // auxWrapper only decides the company-type branch and becomes the entity passed to
            // each aux view model.
            FillRequiredAuxFieldList(auxWrapper);
            ChartDetailType = EnumsHelper.GetEnumItemFromKeyValue(typeof(ChartDetailAccountType), entity.AccountType);
        }

        /// <summary>
        /// Command handler that rebuilds the list with the command parameter as the entity, so the
        /// parameter's CoyType picks the branch; a null parameter throws when
        /// ApplicableAccountAuxiliaries is not null.
        /// </summary>
        private void GetRequiredAuxFieldList(AccountBalanceViewModelWrapper obj)
        {
            FillRequiredAuxFieldList(obj);
        }

        /// <summary>
        /// Adds one aux view model per enabled flag, in a fixed order. Each flag is compared with
        /// == true, so a false or null flag adds nothing.
        /// </summary>
        private void FillRequiredAuxFieldList(AccountBalanceViewModelWrapper entity)
        {
            var li = new List<AccountBalanceAuxViewModel>();

            if (ApplicableAccountAuxiliaries != null)
            {
                // A Ship company checks seven flags mapped to AUX1 to AUX7, and an Office company
                // checks eleven flags mapped to Aux8 to Aux16, HFMC1 and HFMC3. Any other company
                // type gets no entries. For example, a ship account with only AuxClaims and
                // AuxVessel true yields AUX1 then AUX5.
                if (entity.CoyType == VesselEntityType.Ship)
                {
                    if (ApplicableAccountAuxiliaries.AuxClaims == true)
                    {
                        li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity) { RequiredAuxField = Auxiliary.AUX1});
                    }
                    if (ApplicableAccountAuxiliaries.AuxSeasonal == true)
                    {
                        li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.AUX2 });
                    }
                    if (ApplicableAccountAuxiliaries.AuxNationality == true)
                    {
                        li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity) { RequiredAuxField = Auxiliary.AUX3});
                    }
                    if (ApplicableAccountAuxiliaries.AuxRank == true)
                    {
                        li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.AUX4});
                    }

                    if (ApplicableAccountAuxiliaries.AuxVessel == true)
                    {
                        li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.AUX5 });
                    }
                    if (ApplicableAccountAuxiliaries.AuxGeneral1 == true)
                    {
                        li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.AUX6});
                    }
                    if (ApplicableAccountAuxiliaries.AuxGeneral3 == true)
                    {
                        li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.AUX7});
                    }
                }
                else
                {
                    if (entity.CoyType == VesselEntityType.Office)
                    {
                        if (ApplicableAccountAuxiliaries.Vessel == true)
                        {
                            li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.Aux8});
                        }
                        if (ApplicableAccountAuxiliaries.Department == true)
                        {
                            li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.Aux9 });
                        }
                        if (ApplicableAccountAuxiliaries.Employee == true)
                        {
                            li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.Aux10});
                        }
                        if (ApplicableAccountAuxiliaries.Project == true)
                        {
                            li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.Aux11});
                        }
                        if (ApplicableAccountAuxiliaries.Group == true)
                        {
                            li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.Aux12});
                        }
                        if (ApplicableAccountAuxiliaries.Expense == true)
                        {
                            li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.Aux13});
                        }
                        if (ApplicableAccountAuxiliaries.Aux7 == true)
                        {
                            li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.Aux14});
                        }
                        if (ApplicableAccountAuxiliaries.Aux8 == true)
                        {
                            li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.Aux15});
                        }
                        if (ApplicableAccountAuxiliaries.Aux9 == true)
                        {
                            li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.Aux16});
                        }
                        if (ApplicableAccountAuxiliaries.Hfmc1 == true)
                        {
                            li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.HFMC1});
                        }
                        if (ApplicableAccountAuxiliaries.Hfmc3 == true)
                        {
                            li.Add(new AccountBalanceAuxViewModel(NavigationContext, entity){ RequiredAuxField = Auxiliary.HFMC3});
                        }
                    }
                }
            }

            // Also reached with an empty list when ApplicableAccountAuxiliaries is null, which
            // ends as a null RequiredAuxFieldList.
            if (li.Count > 0)
            {
                RequiredAuxFieldList = li;
            }
            else
            {
                RequiredAuxFieldList = null;
            }
        }

        private void OnIsSelectedChanged()
        {
            _selectionChangedAction?.Invoke(this);
        }

        /// <summary>
        /// Writes the field directly, so the selection callback is not invoked; a handler can call
        /// this on other rows without re-entering itself.
        /// </summary>
        public void ChangeSelection(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }


        /// <summary>
        /// Same effect as ChangeSelection: the flag changes and PropertyChanged is raised, but the
        /// callback is skipped.
        /// </summary>
        public void SelectRowWithoutUpdatingTotal(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Same effect as ChangeSelection; the callback is not invoked.
        /// </summary>
        public void SelectTransactionWithoutUpdatingTotal(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Clear empties the same list instance exposed by RequiredAuxFieldList, so any other
        /// holder of that reference sees it emptied. The field is then nulled directly, with no
        /// change notification.
        /// </summary>
        public override void Cleanup()
        {
            _selectionChangedAction = null;
            if (_requiredAuxFieldList != null)
            {
                _requiredAuxFieldList.Clear();
                _requiredAuxFieldList = null;
            }

            _getRequiredAuxFieldListCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Created on first access and cached; after Cleanup nulls the field, the next access
        /// builds a new command.
        /// </summary>
        public RelayCommand<AccountBalanceViewModelWrapper> GetRequiredAuxFieldListCommand =>
            _getRequiredAuxFieldListCommand ?? (_getRequiredAuxFieldListCommand =
                new RelayCommand<AccountBalanceViewModelWrapper>(GetRequiredAuxFieldList));

    }
}
