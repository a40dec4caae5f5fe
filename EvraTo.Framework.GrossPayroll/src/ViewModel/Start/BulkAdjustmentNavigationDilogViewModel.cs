/*
 * Applies one chosen manual adjustment to many crew members of a payroll period at once. Refresh
 * reads the client, pay, vessel, status and currency of the period from a parameter dictionary. It
 * then loads the adjustment choices, the crew rows and the currency lookup, in that order. Each
 * crew row holds an amount in a selected currency and a cost in the payroll currency, and changing
 * the currency, rate date, exchange rate or adjustment pushes the rate into the rows, recomputes
 * cost as amount times rate and rebuilds the reason text of rows with an amount. An advanced
 * toggle, tracked by several flags, asks for confirmation before clearing edited values, and Save
 * sends one transaction detail per crew with a cost after dropping crews excluded from the pay
 * period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Resource.Controls;
using Microsoft.Practices.ObjectBuilder2;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    /// <summary>
    /// This class represents the view model for bulk adjustment navigation dialog.
    /// </summary>
    public class BulkAdjustmentNavigationDilogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The save command.
        /// </summary>
        private RelayCommand _saveCommand;

        /// <summary>
        /// The adjustment list.
        /// </summary>
        private SpecialisedObservableCollection<ManualAdjustmentResponseViewModel> _adjustmentList;

        /// <summary>
        /// The crew list.
        /// </summary>
        private SpecialisedObservableCollection<PayrollCrewSummaryResponseViewModel> _crewList;

        /// <summary>
        /// The selected adjustment.
        /// </summary>
        private ManualAdjustmentResponseViewModel _selectedAdjustment;

        /// <summary>
        /// Vessel Id
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Client Id
        /// </summary>
        private string _clientId;

        /// <summary>
        /// Start Date
        /// </summary>
        private DateTime? _startDate;

        /// <summary>
        /// End Date
        /// </summary>
        private DateTime? _endDate;

        /// <summary>
        /// Pay Id
        /// </summary>
        private string _payId;

        /// <summary>
        /// Currency
        /// </summary>
        private string _currency;

        /// <summary>
        /// Status
        /// </summary>
        private PayrollStatus? _status;

        /// <summary>
        /// Is form payroll processed
        /// </summary>
        private bool _isFromPayrollProcessed;

        /// <summary>
        /// Currency List
        /// </summary>
        private List<Lookup> _currencyList;

        /// <summary>
        /// Exchange Rate
        /// </summary>
        private decimal _exchangeRate;

        /// <summary>
        /// Selected Currency
        /// </summary>
        private Lookup _selectedCurrency;

        /// <summary>
        /// Selected Rate Date
        /// </summary>
        private DateTime _selectedRateDate;

        /// <summary>
        /// Selected Rate EndDate
        /// </summary>
        private DateTime _selectedRateEndDate;

        /// <summary>
        /// Is Advance Toggle Enable
        /// </summary>
        private bool _isAdvancedToggleEnable;

        /// <summary>
        /// Is Toggle On
        /// </summary>
        private bool _isToggleOn;

        /// <summary>
        /// Is Toggle Off
        /// </summary>
        private bool _isToggleOff;

        /// <summary>
        /// Temp Currency
        /// </summary>
        private string _tempCurrency;

        /// <summary>
        /// Control instance for Grid.
        /// </summary>
        private IControlInstanceProvider _vGridView;

        /// <summary>
        /// Check cost has been changed
        /// </summary>
        private bool _isAdjustmentCostChanged;

        /// <summary>
        /// Check amount has been changed
        /// </summary>
        private bool _isAdjustmentAmountChanged;

        /// <summary>
        /// Check reason has been changed
        /// </summary>
        private bool _isAdjustmentReasonChanged;

        /// <summary>
        /// Advanced Toggle Enabled After Conformation
        /// </summary>
        private bool _advancedToggleEnableAfterConformation = true;

        /// <summary>
        /// Advanced Exchange Feature Changed
        /// </summary>
        private bool _advanceExchangeFeatureChanged;

        /// <summary>
        /// Gets the save command.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first read, and RaiseCommandChanges skips the refresh until then;
                // CanSave decides whether it can execute.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        /// <summary>
        /// Gets or sets the list of adjustment.
        /// </summary>
        public SpecialisedObservableCollection<ManualAdjustmentResponseViewModel> AdjustmentList
        {
            get
            {
                return _adjustmentList;
            }

            set
            {
                Set(() => AdjustmentList, ref _adjustmentList, value);
            }
        }

        /// <summary>
        /// Gets or sets the crew list.
        /// </summary>
        public SpecialisedObservableCollection<PayrollCrewSummaryResponseViewModel> CrewList
        {
            get
            {
                return _crewList;
            }

            set
            {
                Set(() => CrewList, ref _crewList, value);
            }
        }

        /// <summary>
        /// Gets or sets the selected adjustment.
        /// </summary>
        public ManualAdjustmentResponseViewModel SelectedAdjustment
        {
            get
            {
                return _selectedAdjustment;
            }

            set
            {
                // Set returns true only when the value actually changes, so the dirty mark and the
                // flag reset below run once per new choice.
                if (Set(() => SelectedAdjustment, ref _selectedAdjustment, value))
                {
                    if (SelectedAdjustment != null)
                    {
                        if (!IsDirty)
                        {
                            AddIsDirty();
                        }

                        if (CrewList != null && CrewList.Any())
                        {
                            // A new adjustment clears the already-added marks that an earlier save
                            // left on crew rows, because those marks referred to the previous pay
                            // scale item.
                            CrewList.ToList().ForEach(x => x.IsPayscaleAlreadyAdded = false);
                        }
                    }

                    // CanSave depends on SelectedAdjustment, so the save command is re-evaluated
                    // after each change.
                    RaiseCommandChanges();
                }

                // Runs on every non-null assignment, even of the same value, so reassigning the
                // adjustment forces reasons to be rebuilt with the exchange-change flag set.
                if (SelectedAdjustment != null)
                {
                    // The flag lets UpdateAdjustmnetReason rewrite reasons even for rows whose
                    // amount did not change.
                    _advanceExchangeFeatureChanged = true;
                    UpdateAdjustmnetReason();
                }
            }
        }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        public string Currency
        {
            get
            {
                return _currency;
            }

            set
            {
                Set(() => Currency, ref _currency, value);
            }
        }

        /// <summary>
        /// Currency List
        /// </summary>
        public List<Lookup> CurrencyList
        {
            get
            {
                return _currencyList;
            }

            set
            {
                Set(() => CurrencyList, ref _currencyList, value);
            }
        }

        /// <summary>
        /// Exchange Rate
        /// </summary>
        public decimal ExchangeRate
        {
            get
            {
                return _exchangeRate;
            }
            set
            {
                // Only a real change fans out; assigning the same rate does nothing.
                if (Set(() => ExchangeRate, ref _exchangeRate, value))
                {
                    _advanceExchangeFeatureChanged = true;

                    if (CrewList != null && CrewList.Any())
                    {
                        // Each crew row keeps its own copy of the rate, and costs are then
                        // recomputed as amount times rate, which also rebuilds reasons and grid
                        // totals.
                        CrewList.ToList().ForEach(x => x.ExchangeRate = ExchangeRate);
                        UpdateAdjustmnetCostByExchangeRate();
                    }

                    // With the advanced toggle on, a rate change while no adjustment is chosen
                    // warns the user.
                    if (IsAdvancedToggleCheck)
                    {
                        CallAlertForMissingAdjustment();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the Selected Currency.
        /// </summary>
        public Lookup SelectedCurrency
        {
            get
            {
                return _selectedCurrency;
            }

            set
            {
                // Unlike the other setters, the side effects below run even when the value is
                // unchanged or null.
                Set(() => SelectedCurrency, ref _selectedCurrency, value);
                _advanceExchangeFeatureChanged = true;
                // Renumbers the crews and starts an asynchronous rate lookup.
                // UpdateAdjustmnetReason on the next line runs before that lookup finishes, and
                // the ExchangeRate setter rebuilds reasons again if the returned rate differs.
                SelectedCurrencyChange();
                UpdateAdjustmnetReason();
            }
        }

        /// <summary>
        /// Gets or sets the Selected RateDate.
        /// </summary>
        public DateTime SelectedRateDate
        {
            get
            {
                return _selectedRateDate;
            }

            set
            {
                // Only a real date change warns, flags the change, asks for the rate on that date
                // and rebuilds reasons.
                if (Set(() => SelectedRateDate, ref _selectedRateDate, value))
                {
                    if (IsAdvancedToggleCheck)
                    {
                        CallAlertForMissingAdjustment();
                    }

                    _advanceExchangeFeatureChanged = true;
                    // The lookup sends this date as the conversion date, so a new date can yield a
                    // new rate.
                    GetLatestApprovedRate();
                    UpdateAdjustmnetReason();
                }
            }
        }

        /// <summary>
        /// Gets or sets the Selected RateEndDate.
        /// </summary>
        public DateTime SelectedRateEndDate
        {
            get
            {
                return _selectedRateEndDate;
            }

            set
            {
                Set(() => SelectedRateEndDate, ref _selectedRateEndDate, value);
            }
        }

        /// <summary>
        /// IsAdvancedToggleCheck
        /// </summary>
        public bool IsAdvancedToggleCheck
        {
            get
            {
                return _isAdvancedToggleEnable;
            }

            set
            {
                // Every real change of the toggle runs the state logic in GetToggleStatus.
                // Assignments to this property inside that logic re-enter it only when they flip
                // the value.
                if (Set(() => IsAdvancedToggleCheck, ref _isAdvancedToggleEnable, value))
                {
                    GetToggleStatus();
                }
            }
        }

        /// <summary>
        /// Advanced Toggle Enable After Conformation
        /// </summary>
        public bool AdvancedToggleEnableAfterConformation
        {
            get
            {
                return _advancedToggleEnableAfterConformation;
            }

            set
            {
                Set(() => AdvancedToggleEnableAfterConformation, ref _advancedToggleEnableAfterConformation, value);
            }
        }

        /// <summary>
        /// Temp Currency
        /// </summary>
        public string TempCurrency
        {
            get
            {
                return _tempCurrency;
            }

            set
            {
                Set(() => TempCurrency, ref _tempCurrency, value);
            }
        }

        /// <summary>
        /// Gets or sets the GridView instance.
        /// </summary>
        public IControlInstanceProvider VGridView
        {
            get
            {
                return _vGridView;
            }

            set
            {
                Set(() => VGridView, ref _vGridView, value);
            }
        }

        /// <summary>
        /// Adjustment Cost Changed
        /// </summary>
        public bool IsAdjustmentCostChanged
        {
            get
            {
                return _isAdjustmentCostChanged;
            }
            set
            {
                Set(() => IsAdjustmentCostChanged, ref _isAdjustmentCostChanged, value);
            }
        }

        /// <summary>
        /// Adjustment Amount Changed
        /// </summary>
        public bool IsAdjustmentAmountChanged
        {
            get
            {
                return _isAdjustmentAmountChanged;
            }
            set
            {
                Set(() => IsAdjustmentAmountChanged, ref _isAdjustmentAmountChanged, value);
            }
        }

        /// <summary>
        /// Adjustment Reason Changed
        /// </summary>
        public bool IsAdjustmentReasonChanged
        {
            get
            {
                return _isAdjustmentReasonChanged;
            }
            set
            {
                Set(() => IsAdjustmentReasonChanged, ref _isAdjustmentReasonChanged, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BulkAdjustmentNavigationDilogViewModel"/> class.
        /// </summary>
        public BulkAdjustmentNavigationDilogViewModel()
            : base("Add Bulk Adjustment", string.Empty)
        {
            // Goes through the setter, but with no crews loaded yet, the renumbering and the
            // reason rebuilding have nothing to work on.
            SelectedCurrency = new Lookup();
            // Written to the field so the crew updates and warnings in the ExchangeRate setter do
            // not run; a rate of 1 makes cost equal to amount.
            _exchangeRate = 1;
            // Goes through the setter and starts a rate lookup, but Currency is still null here,
            // so that lookup sends no request.
            SelectedRateDate = DateTime.Now.Date;
            SelectedRateEndDate = DateTime.Now.Date;
            // Registers the rule that makes Validate fail while no adjustment is chosen.
            AddValidationRules();
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        protected override void Initialise()
        {
            // The provider is how GetTotalAdjustmentCostRecalculated later reaches the grid to
            // recalculate its aggregates.
            VGridView = ControlInstanceProvider.GetNewProvider();
        }

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected async override void Refresh(object parameter)
        {
            // Refresh returns to its caller at this await; the rest runs about 100 ms later.
            await Task.Delay(100);

            // Cleared so that switching the advanced toggle on for the first time takes the
            // confirmation path in GetToggleStatus.
            AdvancedToggleEnableAfterConformation = false;

            if (parameter != null)
            {
                // Expects a dictionary that holds all seven keys; the dictionary indexer throws
                // KeyNotFoundException for a missing key.
                var inputParameter = parameter as Dictionary<string, object>;
                _clientId = inputParameter["ClientId"] as string;
                _startDate = inputParameter["PayRollPeriodStartDate"] as DateTime?;
                _endDate = inputParameter["PayRollPeriodEndDate"] as DateTime?;
                _payId = inputParameter["PayId"] as string;
                _vesselId = inputParameter["VesselId"] as string;
                // Casting with as to a nullable enum yields null when the stored value is null or
                // of another type.
                _status = inputParameter["Status"] as PayrollStatus?;
                // True for every status other than PaymentCreated, including a null status.
                _isFromPayrollProcessed = !(_status == PayrollStatus.PaymentCreated);
                Currency = inputParameter["Currency"] as string;
                // Includes the current time of day, unlike the date-only value set in the
                // constructor.
                SelectedRateEndDate = DateTime.Now;
                // The three loads run one after another. GetCrewList numbers the crews and asks
                // for a rate, then GetAccountCurrency selects the payroll currency, which triggers
                // the renumbering, rate lookup and reason rebuild in the currency setter with
                // crews present.
                await this.InitialiseAdjustmentList();
                await this.GetCrewList();
                await this.GetAccountCurrency();
            }
        }

        /// <summary>
        /// Raise command changes
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Null until SaveCommand is first read, in which case there is nothing to refresh.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Initialise Adjustment list
        /// </summary>
        /// <returns>
        /// A task that represents the asynchronous initialise adjustment list operation.
        /// </returns>
        private async Task InitialiseAdjustmentList()
        {
            // Each load starts with a fresh cancellation token from the base class.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();

            try
            {
                this.AddIsBusy();
                var result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetAdjustmentsByClientId(_clientId, true, token);

                if (result != null)
                {
                    // Each service item is wrapped in a view model that shares the navigation
                    // context of this dialog; a null result leaves the previous list in place.
                    this.AdjustmentList = new SpecialisedObservableCollection<ManualAdjustmentResponseViewModel>((result.Select(l => new ManualAdjustmentResponseViewModel(l, NavigationContext))).ToList());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Balances AddIsBusy whether the call succeeds or is cancelled.
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Get Crew list
        /// </summary>
        /// <returns>
        /// A task that represents the asynchronous crew status operation. 
        /// </returns>
        private async Task GetCrewList()
        {
            // Crews are requested by the vessel and pay id read in Refresh.
            var requestParameter = new PayrollSummaryRequest
                                   {
                                       VesselId = _vesselId,
                                       PayId = _payId
                                   };

            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();

            this.AddIsBusy();

            try
            {
                var result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewForBulkAdjustment(requestParameter, token);

                if (result != null)
                {
                    // Each row receives three callbacks, so an edit to a row can refresh the save
                    // command, rebuild reasons and totals, and warn when no adjustment is chosen.
                    this.CrewList = new SpecialisedObservableCollection<PayrollCrewSummaryResponseViewModel>((result.Select(l => new PayrollCrewSummaryResponseViewModel(l, NavigationContext, this.RaiseCommandChanges, this.UpdateAdjustmnetReason, CallAlertForMissingAdjustment))).ToList());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Runs after the finally block, even after cancellation; when crews are loaded it
            // numbers them and starts a rate lookup.
            SelectedCurrencyChange();
        }

        /// <summary>
        /// Determines whether save can do or not
        /// </summary>
        /// <returns>
        /// True, if yes; else false
        /// </returns>
        private bool CanSave()
        {
            // Enabled once an adjustment is chosen or the navigation context is dirty; when no
            // adjustment is chosen, Save is still stopped by the validation rule.
            return SelectedAdjustment != null || (NavigationContext != null && NavigationContext.IsDirty);
        }

        /// <summary>
        ///  Save bulk adjustments
        /// </summary>
        private async void Save()
        {
            // With no crews loaded, Save does nothing and shows no message.
            if (CrewList != null && CrewList.Any())
            {
                // Validates every row first so that all rows show their errors, not just the first
                // failing one.
                CrewList.ToList().ForEach(x => x.Validate());

                // The single & evaluates both sides, so the missing-adjustment rule runs even when
                // crew validation fails, and the reverse.
                if (Validate() & !CrewList.Any(x => !x.Validate()))
                {
                    string excludedCrews = null;
                    List<PayrollPeriodTransactionDetail> result = null;
                    var items = new List<PayrollPeriodTransactionDetail>();

                    foreach (var item in CrewList)
                    {
                        // Only crews with a cost become transaction details; crews without one are
                        // skipped without a message.
                        if (item.AdjustmentCost != null)
                        {
                            // The cost, already in the payroll currency, is sent as the value;
                            // null IsMultiTransAllowed or IsDeduction flags are sent as false.
                            var detail = new PayrollPeriodTransactionDetail
                                         {
                                             PeriodTransactionHeaderId = item.PpcId,
                                             PayId = _payId,
                                             PayScaleNameId = SelectedAdjustment.PayScaleItemId,
                                             Value = item.AdjustmentCost.Value,
                                             IsMultiTransAllowed = SelectedAdjustment.IsMultiTransAllowed == null ? false : SelectedAdjustment.IsMultiTransAllowed.Value,
                                             IsDeduction = SelectedAdjustment.IsDeduction == null ? false : SelectedAdjustment.IsDeduction.Value,
                                             ClientId = _clientId,
                                             AdjustmentReason = item.AdjustmentReason
                                         };

                            items.Add(detail);
                        }
                    }

                    // When no crew has a cost, nothing is sent and the user is asked to enter one.
                    if (items != null && items.Any())
                    {
                        this.AddIsBusy();
                        this.ReleaseCurrentCancelationToken();
                        CancellationToken token = this.CreateCurrentCancelationToken();

                        try
                        {
                            //Check Any Pay Record Has Been Excluded For Current Pay Id
                            var excludedPpcIds = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(_payId, false, token);
                            // The service returns the pay records excluded for this pay id. Each
                            // matching detail is removed from the batch and its crew is added to
                            // the report.
                            if (excludedPpcIds != null && excludedPpcIds.Any())
                            {
                                int incremental = 0;
                                excludedPpcIds.ForEach(x =>
                                {
                                    var crewToBeExcluded = items.Where(t => t.PeriodTransactionHeaderId == x.PpcId).FirstOrDefault();
                                    if (crewToBeExcluded != null)
                                    {
                                        // Numbers excluded crews from 1 and joins them with a
                                        // comma and a newline; two crews A and B give "1. A, \n2.
                                        // B".
                                        string crewName = ++incremental + ". " + CrewList.Where(xt => xt.PpcId == crewToBeExcluded.PeriodTransactionHeaderId).FirstOrDefault().CrewFullName;
                                        excludedCrews += string.IsNullOrWhiteSpace(excludedCrews) ? crewName : ", \n" + crewName;
                                        items.Remove(crewToBeExcluded);
                                    }
                                });
                            }

                            // If every detail belonged to an excluded crew, nothing is saved and
                            // the failure alert appears along with the exclusion list.
                            if (items.Any())
                            {
                                // A cancellation here leaves result null, which leads to the
                                // failure alert below.
                                try
                                {
                                    //Save Crew Adjusments
                                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveCrewAdjustments(new SaveCrewAdjustmentsRequest() { AdjustmentList = items, IsForBulkAdjustment = true, IsForOffSigners = false }, token);
                                }
                                catch (OperationCanceledException)
                                { }

                                // An empty result means every detail was saved; a non-empty one
                                // lists the details the service rejected.
                                if (result != null)
                                {
                                    if (!result.Any())
                                    {
                                        VMService.DialogService.AlertOnUI(MessageType.Information, "Bulk adjustment saved successfully.");
                                        // Sends a null PayrollItemViewModel to listeners
                                        // registered with the ID of the parent context as token,
                                        // then closes the dialog.
                                        Messenger.Default.Send<PayrollItemViewModel>(null, this.NavigationContext.ParentNavigationContext.ID);
                                        base.CloseAfterSave();
                                    }
                                    else
                                    {
                                        // The crew of each rejected detail is marked as already
                                        // having this pay scale, and revalidation shows that on
                                        // the rows; the dialog stays open.
                                        result.ForEach(x =>
                                        {
                                            CrewList.Where(z => z.PpcId == x.PeriodTransactionHeaderId).FirstOrDefault().IsPayscaleAlreadyAdded = true;
                                        });

                                        CrewList.ToList().ForEach(x => x.Validate());
                                    }
                                }
                                else
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error, "Bulk adjustment save failed.");
                                }
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Bulk adjustment save failed.");
                            }
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            this.RemoveIsBusy();
                        }

                        // Shown whenever any crew was excluded, after the busy state is cleared,
                        // including after a successful save has closed the dialog.
                        if (!string.IsNullOrWhiteSpace(excludedCrews))
                        {
                            VMService.DialogService.Alert(String.Format("Operation has not been performed for the following crew(s) as they have been excluded for the current pay period: \n\n{0}", excludedCrews));
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Please enter cost for atleast one crew.");
                    }
                }
            }
        }

        /// <summary>
        /// Add validation rules
        /// </summary>
        private void AddValidationRules()
        {
            // Returns the message while SelectedAdjustment is null, and null otherwise.
            base.AddPropertyValidation<ManualAdjustmentResponseViewModel>(() => SelectedAdjustment, () =>
            {
                return this.SelectedAdjustment == null ? "Adjustment is missing." : null;
            });
        }

        /// <summary>
        /// Get Account Currency
        /// </summary>
        /// <returns>
        /// A task that represents the asynchronous account currency operation.
        /// </returns>
        private async Task GetAccountCurrency()
        {
            // Replaces the currency list on each call.
            this.AddIsBusy();
            try
            {
                if (CurrencyList != null)
                {
                    CurrencyList.Clear();
                    CurrencyList = null;
                }

                CurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(CreateCurrentCancelationToken());

                if (CurrencyList != null && CurrencyList.Any())
                {
                    CurrencyList.ForEach(currency =>
                    {
                        // The Description of each lookup becomes its Identifier.
                        currency.Description = base.Description = currency.Identifier;
                    });

                    // Picks the first lookup whose Identifier matches the payroll currency by
                    // ordinal comparison, or null. Either way the setter renumbers crews, starts a
                    // rate lookup and rebuilds reasons.
                    SelectedCurrency = CurrencyList.Any(currency => string.Equals(currency.Identifier, Currency)) ? CurrencyList.FirstOrDefault(currency => string.Equals(currency.Identifier, Currency)) : null;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the latest approved rate.
        /// </summary>
        /// <returns>
        /// A task that represents the asynchronous Gets the latest approved rate operation.
        /// </returns>
        private async Task GetLatestApprovedRateAsync()
        {
            List<AmountConversionDetail> conversionRate = null;
            PayrollCrewSummaryResponseViewModel payrollCrewSummaryResponseViewModel = new PayrollCrewSummaryResponseViewModel();
            this.ReleaseCurrentCancelationToken();
            CancellationToken canceltoken = this.CreateCurrentCancelationToken();

            this.AddIsBusy();

            try
            {
                // A request is sent only when both currencies are known; otherwise conversionRate
                // stays null.
                if (SelectedCurrency != null && SelectedCurrency.Identifier != null && Currency != null)
                {
                    // Asks for the rate from the selected currency to the payroll currency on the
                    // rate date, with two decimal places.
                    RoundedCurrencyExchangeAmountsRequest request = new RoundedCurrencyExchangeAmountsRequest
                    {
                        CurrencyDetails = new List<AmountConversionDetail>()
                    {
                        new AmountConversionDetail
                        {
                            ConversionDate = SelectedRateDate,
                            FromCurrency = SelectedCurrency.Identifier,
                            ToCurrency = Currency
                        }
                    },
                        DecimalPoint = 2
                    };

                    conversionRate = await VMService.DataService.AccountsServiceCoreAPI.GetRoundedCurrencyExchangeAmounts(request, canceltoken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // The rate becomes 1 when the selected currency equals the payroll currency, or when
            // no currency is selected and the current rate is not zero.
            if ((ExchangeRate != 0 && SelectedCurrency == null) || (SelectedCurrency != null && SelectedCurrency.Identifier == Currency))
            {
                ExchangeRate = 1;
            }
            else
            {
                // With no returned conversion, for example after cancellation or when a currency
                // is missing, or with a negative current rate, the previous rate is kept.
                if (ExchangeRate >= 0 && conversionRate != null && conversionRate.Any())
                {
                    // Only the first returned conversion is used, rounded to three places, so
                    // 0.81234 becomes 0.812. Assigning it runs the ExchangeRate setter, which
                    // updates every crew and its cost when the value changes.
                    ExchangeRate = Math.Round(conversionRate.Select(x => x.ConversionRate).First(), 3);
                }
            }
        }

        /// <summary>
        /// Selected Currency Change
        /// </summary>
        private void SelectedCurrencyChange()
        {
            // Does nothing until crews are loaded.
            if (CrewList != null && CrewList.Any())
            {
                int count = 0;

                // Numbers the rows from 1 in list order; three crews get 1, 2 and 3.
                CrewList.ToList().ForEach(x => { x.SerialNumber = ++count; });

                // Starts the lookup without waiting for it.
                GetLatestApprovedRate();
            };
        }

        /// <summary>
        /// Update Adjustmnet Cost By Exchange Rate
        /// </summary>
        private void UpdateAdjustmnetCostByExchangeRate()
        {
            // The only caller, the ExchangeRate setter, checks that crews exist before calling
            // this.
            foreach (PayrollCrewSummaryResponseViewModel item in this.CrewList)
            {
                if (ExchangeRate >= 0)
                {
                    // Cost is amount times rate in the payroll currency, so an amount of 200 at
                    // rate 1.25 gives a cost of 250; a null amount gives a null cost.
                    item.AdjustmentCost = item.AdjustmentAmount * ExchangeRate;
                }
            }

            // Reasons quote the rate, so they are rebuilt after every cost change.
            UpdateAdjustmnetReason();
        }

        /// <summary>
        /// Update Adjust mnet Reason
        /// </summary>
        private void UpdateAdjustmnetReason()
        {
            if (CrewList != null)
            {
                // Each part stays null unless it is set below, and string.Format renders a null
                // argument as empty text.
                string adjustmentName = null, adjustmentCurrency = null, currentDate = null, exchangeRate = null;
                // The rate is shown with three decimals and exchangeRate holds its inverse, so a
                // rate of 1.25 gives "1.250" and "0.800".
                string tempExchangeRate = string.Format("{0:0.000}", ExchangeRate);

                // Guarded because dividing a decimal by zero throws DivideByZeroException.
                if (ExchangeRate != 0)
                {
                    exchangeRate = string.Format("{0:0.000}", 1 / ExchangeRate);
                }

                if (SelectedAdjustment != null)
                {
                    adjustmentName = SelectedAdjustment.PayScaleItemName;
                }

                if (SelectedCurrency != null)
                {
                    adjustmentCurrency = SelectedCurrency.Identifier;
                }

                // The reason quotes the rate date, not the current date.
                currentDate = SelectedRateDate.ToString(Constants.ApplicationDateFormat);

                foreach (PayrollCrewSummaryResponseViewModel crew in CrewList)
                {
                    // Rows with no amount keep their reason unchanged.
                    if (crew.AdjustmentAmount != null)
                    {
                        decimal adjAmount = crew.AdjustmentAmount.Value;

                        // A zero rate clears the reason of every row that has an amount.
                        if (ExchangeRate == 0)
                        {
                            crew.AdjustmentReason = null;
                        }
                        else if (crew.IsAdjustmentAmountChanged && crew.AdjustmentAmount != 0 && adjustmentName != null)
                        {
                            // Inside the branch for rows whose non-zero amount was edited while an
                            // adjustment is chosen, an amount that differs from
                            // TempAdjustmentAmount rewrites an existing reason. Bonus, 200, EUR,
                            // rate 1.25 and USD give "Bonus - 200 EUR @EX Rate 1.250EUR i.e.
                            // 0.800EUR to 1 USD" followed by the date.
                            if (crew.AdjustmentAmount != crew.TempAdjustmentAmount && crew.AdjustmentReason != null)
                            {
                                //On Amount Change
                                crew.AdjustmentReason = string.Format("{0} - {1} {2} @EX Rate {3}{2} i.e. {4}{2} to 1 {5} {6}.", adjustmentName, adjAmount, adjustmentCurrency, tempExchangeRate, exchangeRate, Currency, currentDate);
                                crew.IsTempAdjustmentAmountChanged = false;
                            }
                            else if (crew.AdjustmentAmount == crew.TempAdjustmentAmount && crew.AdjustmentReason != null && _advanceExchangeFeatureChanged)
                            {
                                //On Exchange
                                crew.AdjustmentReason = string.Format("{0} - {1} {2} @EX Rate {3}{2} i.e. {4}{2} to 1 {5} {6}.", adjustmentName, adjAmount, adjustmentCurrency, tempExchangeRate, exchangeRate, Currency, currentDate);
                            }
                            else if (crew.AdjustmentReason == null)
                            {
                                //On Validation Msg Ok
                                crew.AdjustmentReason = string.Format("{0} - {1} {2} @EX Rate {3}{2} i.e. {4}{2} to 1 {5} {6}.", adjustmentName, adjAmount, adjustmentCurrency, tempExchangeRate, exchangeRate, Currency, currentDate);
                            }
                        }
                    }
                }

                // The flag is used up here, so the same-amount branch rewrites reasons only once
                // after each change of currency, date, rate or adjustment.
                _advanceExchangeFeatureChanged = false;
            }

            // Runs even when CrewList is null.
            GetTotalAdjustmentCostRecalculated();
        }

        /// <summary>
        /// Get Total AdjustmentCost-Recalculated
        /// </summary>
        private async void GetTotalAdjustmentCostRecalculated()
        {
            // Resumes about 100 ms later, after the caller has finished setting the row values.
            await Task.Delay(100);
            // Does nothing when the provider is missing or returns no grid.
            VGridView instance = VGridView != null ? VGridView.CastInstanceAs<VGridView>() : null;
            if (instance != null)
            {
                instance.CalculateAggregates();
            }
        }

        /// <summary>
        /// Get the toggle button status
        /// </summary>
        private void GetToggleStatus()
        {
            //On Toggling Advanced Switch On
            if (IsAdvancedToggleCheck && !_isToggleOn && !_isToggleOff && !AdvancedToggleEnableAfterConformation)
            {
                // Reached when the toggle is switched on with neither toggle flag set and no
                // earlier confirmation; a null crew list is treated as empty.
                foreach (PayrollCrewSummaryResponseViewModel item in this.CrewList ?? Enumerable.Empty<PayrollCrewSummaryResponseViewModel>())
                {
                    // Can warn once for each edited row that comes before the row that stops the
                    // loop, while no adjustment is chosen.
                    if (this.SelectedAdjustment == null && (item.IsAdjustmentCostChanged || item.IsAdjustmentReasonChanged))
                    {
                        CallAlertForMissingAdjustment();
                    }

                    // The first row whose cost or reason was edited without an edit to its amount
                    // triggers a single confirmation, and the loop stops there.
                    if ((item.IsAdjustmentCostChanged || item.IsAdjustmentReasonChanged) && !item.IsAdjustmentAmountChanged)
                    {
                        // Set before the dialog so the check after the loop sees it and does not
                        // confirm the switch-on directly.
                        IsAdjustmentCostChanged = true;
                        IsAdjustmentReasonChanged = true;

                        var Parameters = new DialogParameters
                        {
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Content = "Applying Ex. Rate will remove all the adjusted values of cost and remark. Do you want to continue?",
                            Closed = (response) =>
                            {
                                // Yes clears the cost and reason of every row, resets the edit
                                // flags and confirms the toggle; No switches the toggle back off.
                                if (response != null && response == true)
                                {
                                    if (CrewList != null)
                                    {
                                        this.CrewList.ForEach((crew) =>
                                        {
                                            crew.IsValidationAdjustmentAmount = true;
                                            crew.ValidationCheck = false;

                                            // Only non-zero costs are cleared; a zero cost stays
                                            // zero.
                                            if (crew.AdjustmentCost != 0 && crew.AdjustmentCost != null)
                                            {
                                                crew.AdjustmentCost = null;
                                            }

                                            if (crew.AdjustmentReason != null)
                                            {
                                                // An empty reason is not null, so the branch in
                                                // UpdateAdjustmnetReason that fills missing reasons
                                                // does not refill it.
                                                crew.AdjustmentReason = string.Empty;
                                            }

                                            crew.ValidationCheck = true;
                                            crew.IsAdjustmentCostChanged = false;
                                            crew.IsAdjustmentReasonChanged = false;
                                            crew.IsAdjustmentAmountChanged = false;
                                        });
                                    }

                                    GetTotalAdjustmentCostRecalculated();
                                    // TempCurrency keeps the payroll currency so that switching
                                    // off can restore it, and _isToggleOff marks the switch-on as
                                    // confirmed.
                                    TempCurrency = Currency;
                                    _isToggleOff = true;
                                    // If the toggle is still on, this assignment changes nothing
                                    // and does not re-enter GetToggleStatus.
                                    IsAdvancedToggleCheck = true;
                                    AdvancedToggleEnableAfterConformation = true;
                                    IsAdjustmentCostChanged = false;
                                    IsAdjustmentReasonChanged = false;
                                    IsAdjustmentAmountChanged = false;
                                }
                                else //On Click No
                                {
                                    _isToggleOff = false;
                                    // Switching the toggle back off re-enters GetToggleStatus with
                                    // both flags false.
                                    IsAdvancedToggleCheck = false;
                                    AdvancedToggleEnableAfterConformation = false;
                                }
                            }
                        };

                        VMService.DialogService.Confirm(Parameters);
                        // The break means only one confirmation is shown per toggle change.
                        break;
                    }
                }

                // When no row needed confirmation, IsAdjustmentCostChanged is still false and the
                // switch-on is accepted directly.
                if (!IsAdjustmentCostChanged)
                {
                    TempCurrency = Currency;
                    _isToggleOff = true;
                    AdvancedToggleEnableAfterConformation = true;
                }
            }

            //After Conformation
            if (IsAdvancedToggleCheck && _isToggleOn && _isToggleOff)
            {
                // Runs when the toggle is on with both flags set. It resets the selection to the
                // payroll currency, a rate of 1 and the current time as the rate date, each
                // through its setter.
                AdvancedToggleEnableAfterConformation = true;
                SelectedCurrency = CurrencyList.Any(currency => string.Equals(currency.Identifier, Currency)) ? CurrencyList.FirstOrDefault(currency => string.Equals(currency.Identifier, Currency)) : null;
                ExchangeRate = 1;
                TempCurrency = Currency;
                SelectedRateDate = DateTime.Now;
            }

            //On Toggling Advanced Switch Off
            if (!IsAdvancedToggleCheck && _isToggleOff && AdvancedToggleEnableAfterConformation)
            {
                // Switching off after a confirmed switch-on first restores the currency saved in
                // TempCurrency.
                Currency = TempCurrency;

                foreach (PayrollCrewSummaryResponseViewModel item in this.CrewList)
                {
                    // The first row with both its amount and its cost edited triggers a single
                    // confirmation.
                    if (item.IsAdjustmentAmountChanged && item.IsAdjustmentCostChanged)
                    {
                        IsAdjustmentAmountChanged = true;
                        IsAdjustmentCostChanged = true;
                        IsAdjustmentReasonChanged = true;

                        var Parameters = new DialogParameters
                        {
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Content = "Applying Ex. Rate will remove all the adjusted values of amount, cost and remark. Do you want to continue?",
                            Closed = (response) =>
                            {
                                // Yes clears amount, cost and reason where present, resets every
                                // flag and runs ToggleOffRemoveRemark; No turns the toggle back on
                                // and keeps it confirmed.
                                if (response != null && response == true)
                                {
                                    if (CrewList != null)
                                    {
                                        this.CrewList.ForEach((crew) =>
                                        {
                                            crew.IsValidationAdjustmentAmount = false;

                                            // Amount and cost are cleared together only for rows
                                            // that have a non-zero amount and a cost.
                                            if (crew.AdjustmentAmount != null && crew.AdjustmentAmount != 0 && crew.AdjustmentCost != null)
                                            {
                                                crew.AdjustmentCost = null;
                                                crew.AdjustmentAmount = null;
                                            }

                                            if (crew.AdjustmentReason != null)
                                            {
                                                crew.AdjustmentReason = string.Empty;
                                            }

                                            crew.IsAdjustmentCostChanged = false;
                                            crew.IsAdjustmentAmountChanged = false;
                                            crew.IsAdjustmentReasonChanged = false;
                                        });
                                    }

                                    // Clearing both flags returns the toggle logic to its starting
                                    // state.
                                    _isToggleOff = false;
                                    _isToggleOn = false;
                                    AdvancedToggleEnableAfterConformation = false;
                                    IsAdvancedToggleCheck = false;
                                    IsAdjustmentAmountChanged = false;
                                    IsAdjustmentCostChanged = false;
                                    IsAdjustmentReasonChanged = false;
                                    ToggleOffRemoveRemark();
                                }
                                else
                                {
                                    if (CrewList != null)
                                    {
                                        this.CrewList.ForEach((crew) =>
                                        {
                                            crew.IsValidationAdjustmentAmount = true;
                                        });
                                    }
                                    _isToggleOff = true;
                                    _isToggleOn = false;
                                    AdvancedToggleEnableAfterConformation = true;
                                    // Turning the toggle back on re-enters GetToggleStatus, but
                                    // with _isToggleOff true and _isToggleOn false no branch there
                                    // matches.
                                    IsAdvancedToggleCheck = true;
                                }
                            }
                        };

                        VMService.DialogService.Confirm(Parameters);
                        break;
                    }
                }

                // When no row needed confirmation, the switch-off is accepted directly: the saved
                // currency is dropped and the confirmation state is cleared.
                if (!IsAdjustmentAmountChanged)
                {
                    TempCurrency = null;
                    _isToggleOff = false;
                    AdvancedToggleEnableAfterConformation = false;
                }
            }

            // Toggle off with only _isToggleOn set and no pending amount edit: the current
            // currency is saved and the toggle is marked confirmed.
            if (!IsAdvancedToggleCheck && _isToggleOn && !_isToggleOff && !IsAdjustmentAmountChanged)
            {
                TempCurrency = Currency;
                AdvancedToggleEnableAfterConformation = true;
            }
        }

        /// <summary>
        ///  When Toggle On, Remove The Remark
        /// </summary>
        private void ToggleOffRemoveRemark()
        {
            // Runs after the switch-off is confirmed and leaves TempCurrency empty rather than
            // null.
            TempCurrency = string.Empty;
            if (CrewList != null)
            {
                this.CrewList.ForEach((crew) =>
                {
                    crew.ValidationCheck = false;

                    // A lifted comparison counts a null amount as not zero, so rows with no amount
                    // are reset too; rows with an amount of exactly 0 keep their values.
                    if (crew.AdjustmentAmount != 0)
                    {
                        crew.AdjustmentReason = string.Empty;
                        crew.AdjustmentCost = null;
                        crew.AdjustmentAmount = null;
                    }

                    crew.ValidationCheck = true;
                });
            }
        }

        /// <summary>
        /// Get the lastes Approved Rate
        /// </summary>
        private async void GetLatestApprovedRate()
        {
            // Lets the synchronous setters start the lookup without awaiting it; they carry on
            // before the rate arrives.
            await GetLatestApprovedRateAsync();
        }

        /// <summary>
        /// When no adjustment is selected
        /// </summary>
        private void CallAlertForMissingAdjustment()
        {
            // Only warns; it does not stop the change that called it.
            if (this.SelectedAdjustment == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Please select adjustment first.");
            }
        }

        /// <summary>
        /// Cleanup Stuff.
        /// </summary>
        public override void Cleanup()
        {
            // Collections and the selected adjustment are released before SelectedCurrency is
            // reset, so the renumbering and reason rebuilding in that setter find no crews.
            if (_adjustmentList != null)
            {
                _adjustmentList.Cleanup();
                _adjustmentList = null;
            }

            if (_crewList != null)
            {
                _crewList.Cleanup();
                _crewList = null;
            }

            if (_selectedAdjustment != null)
            {
                _selectedAdjustment.Cleanup();
                _selectedAdjustment = null;
            }

            // Goes through the setter, which still starts the grid-total refresh.
            SelectedCurrency = null;
            TempCurrency = null;

            if (CurrencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }

            // Dropping the command means a later RaiseCommandChanges skips it.
            this._saveCommand = null;
            base.Cleanup();
        }
    }
}
