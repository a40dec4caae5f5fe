using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;

using EvraTo.Framework.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.CrewExpenses;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.Data
{
    /// <summary>
    /// View model class that wraps all expense details items for the current crew expense.
    /// </summary>
    public class CrewExpenseDetailsEditableCollectionViewModel : BaseEditableCollection<CrewExpenseDetailsWrapper>
    {
        private List<AmountConversionDetail> _convertedValues;

        private static readonly List<int> _validStatusForEditExpenseLineDetails = new()
        {
            (int)CrewExpenseHeaderStatus.Draft, (int)CrewExpenseHeaderStatus.SentBackToCrew
        };

        private static readonly List<int> _validOverrideEditStatus = new()
        {
            (int)CrewExpenseHeaderStatus.Draft, (int)CrewExpenseHeaderStatus.SentBackToCrew,
            (int)CrewExpenseHeaderStatus.ValidatePending,
            (int)CrewExpenseHeaderStatus.ValidateAwaitingPaymentApproval
        };

        /// <summary>
        /// Agent callback to raise commands
        /// </summary>
        private Action _raiseCommandChanges;

        /// <summary>
        /// Contains the current header's ID.
        /// </summary>
        private int? _expenseHeaderId;

        /// <summary>
        /// Contains the current header's Currency.
        /// </summary>
        private string _expenseHeaderCurrency;

        /// <summary>
        /// Contains the current header's submitted date.
        /// </summary>
        private DateTime? _expenseHeaderSubmittedDate;

        /// <summary>
        /// current header vessel id
        /// </summary>
        private string _expenseHeaderVesselId;

        /// <summary>
        /// current header vessel name
        /// </summary>
        private string _expenseHeaderVesselName;

        /// <summary>
        /// current header coy id
        /// </summary>
        private string _expenseHeaderCoyId;

        /// <summary>
        /// Reason shortcode color code details.
        /// </summary>
        private List<CrewStatusColorDetail> _reasonColorCodeDetails;

        /// <summary>
        /// current header activity id
        /// </summary>
        private int? _expenseHeaderActivityId;

        /// <summary>
        /// current header line item ids
        /// </summary>
        private List<int> _lineItemIds;

        /// <summary>
        /// Flag to enaable allow modification of records after validate
        /// </summary>
        private bool _isAllowModificationAfterValidate;

        /// <summary>
        /// backing field for crewExpenseMaximumUSDPayout
        /// </summary>
        private int? _crewExpenseMaximumUSDPayout;

        /// <summary>
        /// contains the list of deleted records.
        /// </summary>
        private List<CrewExpenseDetailsWrapper> DeletedRecords { get; set; }

        /// <summary>
        /// Contains the mapped account code details.
        /// </summary>
        private List<MappedAccountCodeDetailsResponse> _mappedAccountCodeDetails { get; set; }

        /// <summary>
        /// Carries maximum Amount In USD allowed for Payout.
        /// </summary>
        public int? CrewExpenseMaximumUSDPayout
        {
            get { return _crewExpenseMaximumUSDPayout; }
            set { Set(() => CrewExpenseMaximumUSDPayout, ref _crewExpenseMaximumUSDPayout, value); }
        }

        /// <summary>
        /// Flag to indicate whether all vms are selected. - used for show item
        /// </summary>
        private bool _isAllSelected;

        /// <summary>
        /// Contains all the currencies.
        /// </summary>
        private List<Lookup> _currencyList;

        /// <summary>
        /// Contains all the expense categories.
        /// </summary>
        private List<Lookup> _categoryList;

        /// <summary>
        /// Contains all the activity.
        /// </summary>
        private List<Lookup> _activityList;

        /// <summary>
        /// Gets or sets a value indicating whether all vms are selected.
        /// </summary>
        /// <value>The new is all selected.</value>
        public bool IsAllSelected
        {
            get
            {
                return _isAllSelected;
            }

            set
            {
                if (Set(() => IsAllSelected, ref _isAllSelected, value))
                {
                    OnIsAllSelectedChanged();
                }
            }
        }

        /// <summary>
        /// Property to hold list of currencies.
        /// </summary>
        public List<Lookup> CurrencyList
        {
            get { return _currencyList; }
            set { Set(() => CurrencyList, ref _currencyList, value); }
        }

        /// <summary>
        /// Property to hold list of expense categories.
        /// </summary>
        public List<Lookup> CategoryList
        {
            get { return _categoryList; }
            set { Set(() => CategoryList, ref _categoryList, value); }
        }

        /// <summary>
        /// Property to hold list of activities.
        /// </summary>
        public List<Lookup> ActivityList
        {
            get { return _activityList; }
            set { Set(() => ActivityList, ref _activityList, value); }
        }

        /// <summary>
        /// Property to hold list of company types.
        /// </summary>
        public List<Lookup> ExpenseCompanyTypeList
        {
            get
            {
                // A new list is built on each read, so the company-type lookup above enumerates
                // the enum again for every call.
                return EnumsHelper.GetValues<CrewExpenseAccountingCompanyTypeShortCode>().Select(x => new Lookup()
                    {
                        Description = EnumsHelper.GetDescription(x),
                        Identifier = EnumsHelper.GetKeyValue(x)
                    })
                    .ToList().ToList();
            }
        }


        /// <summary>
        /// flag to connotate is remark column is to show.
        /// </summary>
        private bool _isRemarksColumnVisisble;

        /// <summary>
        /// Flag to connotate if the column has to be set visible.
        /// </summary>
        public bool IsRemarksColumnVisisble
        {
            get { return _isRemarksColumnVisisble; }
            set { Set(() => IsRemarksColumnVisisble, ref _isRemarksColumnVisisble, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewExpenseDetailsEditableCollectionViewModel"/> class.
        /// </summary>
        /// <param name="expenseHeaderId">The expense header identifier.</param>
        /// <param name="context">The navigation context.</param>
        /// <param name="currencyList">The currency list.</param>
        /// <param name="raiseCommandChanges">Callback to raise command changes.</param>
        /// <param name="expenseHeaderCurrency">expense header currency</param>
        /// <param name="expenseHeaderSubmittedDate">expense header submitted date</param>
        /// <param name="activityList">The activity list</param>
        /// <param name="categoryList">The category list</param>
        /// <param name="expenseHeaderActivityId">expense header Activity id</param>
        /// <param name="reasonColorCodeDetails">Reason shortcode color code details.</param>
        /// <param name="lineItemIds">Refund line item ids</param>

        public CrewExpenseDetailsEditableCollectionViewModel(
            int? expenseHeaderId, INavigationContext context,
             List<Lookup> currencyList,
            Action raiseCommandChanges, string expenseHeaderCurrency
            , DateTime? expenseHeaderSubmittedDate, List<Lookup> activityList,
            List<Lookup> categoryList, int? expenseHeaderActivityId,
            List<CrewStatusColorDetail> reasonColorCodeDetails, List<int> lineItemIds) : base(context)
        {
            _expenseHeaderId = expenseHeaderId;
            CurrencyList = currencyList;
            _raiseCommandChanges = raiseCommandChanges;
            _expenseHeaderCurrency = expenseHeaderCurrency;
            _expenseHeaderSubmittedDate = expenseHeaderSubmittedDate;
            DeletedRecords = new List<CrewExpenseDetailsWrapper>();
            ActivityList = activityList;
            CategoryList = categoryList;
            _expenseHeaderActivityId = expenseHeaderActivityId;
            _reasonColorCodeDetails = reasonColorCodeDetails;
            IsRemarksColumnVisisble = false;
            _lineItemIds = lineItemIds;
            var permissionModel =
                    VMService.ModuleService.GetSecurityKey("CrewMaintenance", "03167825-93BF-4165-B314-B5606BB83AA1");
            _isAllowModificationAfterValidate = permissionModel.Permission;
        }

        /// <summary>
        /// Calculates the exchange rate for expense line details.
        /// </summary>
        /// <param name="currency">The currency.</param>
        /// <param name="submittedDate">The submitted date.</param>
        public async void CalculateExchangeRateForExpenseLineDetails(string currency, DateTime? submittedDate)
        {
            _expenseHeaderCurrency = currency;
            _expenseHeaderSubmittedDate = submittedDate;
            // Lines without a currency are left out of the request and keep their earlier rate and
            // calculated value.
            if (Items != null && Items.Any(x => !string.IsNullOrWhiteSpace(x.Currency)))
            {
                var amountDetails = new List<AmountConversionDetail>();
                List<AmountConversionDetail> conversionDetails = null;
                foreach (var item in Items.Where(x => !string.IsNullOrWhiteSpace(x.Currency)))
                {
                    amountDetails.Add(new AmountConversionDetail()
                    {
                        FromCurrency = item.Currency,
                        ToCurrency = currency,
                        ConversionDate = _expenseHeaderSubmittedDate.HasValue ? _expenseHeaderSubmittedDate.Value : DateTime.Now,
                        FromCurrencyAmount = item.Value,
                        FieldIdentifier = item.ID
                    });
                }

                AddIsBusy();
                try
                {
                    // Get converted value
                    var request = new RoundedCurrencyExchangeAmountsRequest()
                    {
                        CurrencyDetails = amountDetails,
                        DecimalPoint = 2
                    };
                    // Each request carries the line ID as FieldIdentifier so that results can be
                    // matched back to lines. A cancelled call leaves the results null, and then no
                    // line is changed.
                    conversionDetails = await VMService.DataService.AccountsServiceCoreAPI.GetRoundedCurrencyExchangeAmounts(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (conversionDetails != null && conversionDetails.Any())
                {
                    foreach (var item in conversionDetails)
                    {
                        CrewExpenseDetailsWrapper lineItem = this.FirstOrDefault(x => x.ID == item.FieldIdentifier);
                        if (lineItem != null)
                        {
                            // exchange rate needs to be rounded to 4 decimal points as this is to be stored in database
                            // can't use CalculatedValue as it needs to be there as with decimal values
                            // so we are calculating using ToCurrencyAmount and FromCurrencyAmount (which is same as lineItem.Value)
                            lineItem.ExchangeRate = item.FromCurrencyAmount == decimal.Zero ? decimal.Zero : Math.Round(item.ToCurrencyAmount / item.FromCurrencyAmount, 4);
                            lineItem.CalculatedValue = item.ToCurrencyAmount;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when all selected changed.
        /// </summary>
        private void OnIsAllSelectedChanged()
        {
            // Cancelled lines and lines that can't be edited are never selected in bulk.
            this
                .Where(item => !item.IsCancelled && item.CanEditExpenseLineDetails)
                .ToList().ForEach(item => item.UpdateIsSelectedInternally(IsAllSelected));
        }

        /// <summary>
        /// Creates the Crew Expense Details VM.
        /// </summary>
        /// <param name="details">The details.</param>
        /// <returns>CrewExpenseDetailsWrapper.</returns>
        private CrewExpenseDetailsWrapper CreateVm(CrewExpenseDetails details)
        {
            CrewExpenseDetailsWrapper vmItem = null;
            if (details != null)
            {
                vmItem = new CrewExpenseDetailsWrapper(details, NavigationContext);

                CrewStatusColorDetail crewStatusColorDetail = null;

                // A color detail's type is text and is compared as an int. An event type of 0 or
                // null gets no reason color or short code.
                if (vmItem.EventTypeId != null && vmItem.EventTypeId != 0)
                {
                    //Search crewStatusColorDetail from _reasonColorCodeDetails which is equal with vmItem.EventTypeId whith out taking into consideration legacy type.
                    crewStatusColorDetail = this._reasonColorCodeDetails.FirstOrDefault(x =>
                        !string.IsNullOrWhiteSpace(x.ColorCodeType) &&
                        x.ColorCodeType.ToInt() == vmItem.EventTypeId);
                }

                if (crewStatusColorDetail != null)
                {
                    vmItem.ReasonColorCode = crewStatusColorDetail.BackgroundColor;
                    vmItem.ReasonShortCode = crewStatusColorDetail.ColorCodeDescription;
                }

            }
            else
            {
                vmItem = new CrewExpenseDetailsWrapper(NavigationContext);
                vmItem.ExpenseHeaderId = this._expenseHeaderId.HasValue ? this._expenseHeaderId.Value : 0;
                vmItem.SelectedExpenseLineDate = DateTime.Now;
                // A new line inherits the header activity and runs the mapping lookup with
                // skipRechargeTypeSelection false, so the mapped recharge type may replace the
                // company type chosen for it.
                if (_expenseHeaderActivityId.HasValue && _expenseHeaderActivityId.Value != 0)
                {
                    vmItem.SelectedExpenseActivity = _expenseHeaderActivityId.Value.ToString();
                    OnExpenseLineActivityCategoryChangedRequested(vmItem, this._expenseHeaderActivityId, null, false);
                }
            }

            // Set up subscriptions
            vmItem.PropertyChanged += OnItemPropertyChanged;
            vmItem.IsSelectedChanged += OnItemIsSelectedChanged;
            vmItem.ExpenseCategoryDescByIdRequested += OnExpenseCategoryDescByIdRequested;
            vmItem.ExpenseActivityDescByIdRequested += OnExpenseActivityDescByIdRequested;
            vmItem.ExpenseActivityShortCodeByIdRequested += OnExpenseActivityShortCodeByIdRequested;
            vmItem.ExpenseCompanyTypeDescByIdRequested += OnExpenseCompanyTypeDescByIdRequested;
            vmItem.ExternalChanges += RaiseCommandChanges;
            vmItem.OnExpenseLineCurrencyChanged += RefreshExchangeCurrencyDetails;
            vmItem.OnExpenseLineValueChanged += RefreshExchangeCurrencyDetails;

            vmItem.UpdateExpenseCategoryDescInternally();
            vmItem.UpdateExpenseActivityDescInternally();
            vmItem.UpdateAccountingCompanyTypeInternally();
            // Lines with no status or status 0 are never editable. Without the override
            // permission, only Draft and SentBackToCrew lines can be edited. With it, the two
            // validate states are editable too.
            vmItem.CanEditExpenseLineDetails = vmItem.StatusId != null && vmItem.StatusId != 0 &&
            (((_isAllowModificationAfterValidate == false) && _validStatusForEditExpenseLineDetails.Contains(vmItem.StatusId.Value))
             || _isAllowModificationAfterValidate == true && _validOverrideEditStatus.Contains(vmItem.StatusId.Value));
            vmItem.OnExpenseLineActivityCategoryChangedRequested +=
                OnExpenseLineActivityCategoryChangedRequested;

            vmItem.UpdateExpenseHeaderAssignmentDetails(this._expenseHeaderVesselName, this._expenseHeaderVesselId,
                this._expenseHeaderCoyId);

            // A new line defaults to the Vessel company type only when the header's vessel id,
            // vessel name and company id are all set.
            if (details == null && !string.IsNullOrEmpty(this._expenseHeaderVesselId) &&
                !string.IsNullOrEmpty(this._expenseHeaderVesselName) &&
                !string.IsNullOrEmpty(this._expenseHeaderCoyId))
            {
                vmItem.SelectedCompanyType =
                    EnumsHelper.GetKeyValue(
                        CrewExpenseAccountingCompanyType.Vessel);
            }

            if (details?.StatusId != null && details.StatusId != (int)CrewExpenseLineStatus.Valid && CrewExpenseMaximumUSDPayout != null &&
               !string.IsNullOrWhiteSpace(details.Currency) && (_convertedValues != null && _convertedValues.Any(x => x.FromCurrency == details.Currency
               && x.FromCurrencyAmount == details.Value)))
            {
                // Only lines not yet Valid are flagged. The flag is read from the USD conversions
                // fetched at load, and the first one with the same currency and amount is used.
                // Two lines with equal currency and value therefore share one conversion. Example:
                // if the limit is 500 and a line converts to 500.01 USD, the line is flagged; at
                // exactly 500 it is not.
                vmItem.IsTotalPayOutExeceeded = (_convertedValues.Where(x => x.FromCurrency == details.Currency
             && x.FromCurrencyAmount == details.Value).First().ToCurrencyAmount) > (decimal)CrewExpenseMaximumUSDPayout!;
            }
            // Everything set above counts as the starting state, not as a user edit.
            vmItem.SetStartMarkDirty();
            return vmItem;
        }

        /// <summary>
        /// Created to recalculate  exchange rate.
        /// </summary>
        /// <param name="crewExpense">CrewExpenseDetailsViewModel</param>
        private async void RefreshExchangeCurrencyDetails(CrewExpenseDetailsViewModel crewExpense)
        {
            // A rate is asked for only when the line has a currency and a non-zero value and the
            // header has both a currency and a submitted date. Without a currency or with a zero
            // value, the rate and converted value are reset to zero. If only the header data is
            // missing, the line keeps its old figures.
            if (crewExpense != null && !string.IsNullOrWhiteSpace(crewExpense.Currency) && crewExpense.Value != decimal.Zero &&
                   _expenseHeaderSubmittedDate != null && !string.IsNullOrWhiteSpace(_expenseHeaderCurrency))
            {
                var amountDetails = new List<AmountConversionDetail>();
                List<AmountConversionDetail> conversionDetails = null;
                amountDetails.Add(new AmountConversionDetail()
                {
                    FromCurrency = crewExpense.Currency,
                    ToCurrency = _expenseHeaderCurrency,
                    ConversionDate = _expenseHeaderSubmittedDate.Value,
                    FromCurrencyAmount = crewExpense.Value,
                });
                // The USD leg is skipped only when both the line and the header are in USD. The
                // first request already gives the USD amount in that case, and the payout check
                // below then finds it by ToCurrency.
                if (crewExpense.Currency != "USD" || _expenseHeaderCurrency != "USD")
                {
                    amountDetails.Add(new AmountConversionDetail()
                    {
                        FromCurrency = crewExpense.Currency,
                        ToCurrency = "USD",
                        ConversionDate = _expenseHeaderSubmittedDate.Value,
                        FromCurrencyAmount = crewExpense.Value,
                    });
                }

                AddIsBusy();
                try
                {
                    // Get converted value
                    var request = new RoundedCurrencyExchangeAmountsRequest()
                    {
                        CurrencyDetails = amountDetails,
                        DecimalPoint = 2
                    };
                    conversionDetails = await VMService.DataService.AccountsServiceCoreAPI.GetRoundedCurrencyExchangeAmounts(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (conversionDetails != null && conversionDetails.Any())
                {
                    // The first result is taken as the header-currency conversion, which relies on
                    // the response keeping request order. The USD result is found by its target
                    // currency. When the header is USD, both lookups hit the same entry.
                    var currencyDetails = conversionDetails.First();
                    var usdPayOutConversionDetails = conversionDetails.Where(x => x.ToCurrency == "USD").FirstOrDefault();
                    // exchange rate needs to be rounded to 4 decimal points as this is to be stored in database
                    // can't use CalculatedValue as it needs to be there as with decimal values
                    // so we are calculating using ToCurrencyAmount and FromCurrencyAmount (which is same as crewExpense.Value)
                    crewExpense.ExchangeRate = Math.Round(currencyDetails.ToCurrencyAmount / currencyDetails.FromCurrencyAmount, 4);
                    crewExpense.CalculatedValue = currencyDetails.ToCurrencyAmount;
                    // The flag is recomputed on every value or currency change, so it also clears
                    // when the amount drops under the limit. It is always false for Valid lines
                    // and when no limit is set.
                    crewExpense.IsTotalPayOutExeceeded = crewExpense.StatusId != (int)CrewExpenseLineStatus.Valid && usdPayOutConversionDetails != null && CrewExpenseMaximumUSDPayout != null && usdPayOutConversionDetails.ToCurrencyAmount > (decimal)CrewExpenseMaximumUSDPayout!;
                }

            }
            else if (crewExpense != null && (string.IsNullOrWhiteSpace(crewExpense.Currency) || crewExpense.Value == decimal.Zero))
            {
                crewExpense.ExchangeRate = decimal.Zero;
                crewExpense.CalculatedValue = decimal.Zero;
            }
        }

        /// <summary>
        /// Called when expense category description was requested.
        /// </summary>
        /// <param name="categoryId">The category identifier.</param>
        /// <returns>The expense category description.</returns>
        private string OnExpenseCategoryDescByIdRequested(string categoryId)
        {
            return _categoryList != null && _categoryList.Any(type => Equals(type.Identifier, categoryId))
                ? _categoryList.First(type => Equals(type.Identifier, categoryId)).Description
                : string.Empty;
        }

        /// <summary>
        /// Called when expense activity description was requested.
        /// </summary>
        /// <param name="activityId">The activity identifier.</param>
        /// <returns>The expense activity description.</returns>
        private string OnExpenseActivityDescByIdRequested(string activityId)
        {
            return _activityList != null && _activityList.Any(type => Equals(type.Identifier, activityId))
                ? _activityList.First(type => Equals(type.Identifier, activityId)).Description
                : string.Empty;
        }

        /// <summary>
        /// Called when expense activity short code details were requested.
        /// </summary>
        /// <param name="activityId">The activity identifier.</param>
        /// <returns>The expense activity short code.</returns>
        private string OnExpenseActivityShortCodeByIdRequested(string activityId)
        {
            return _activityList != null && _activityList.Any(type => Equals(type.Identifier, activityId))
                ? _activityList.First(type => Equals(type.Identifier, activityId)).ShortCode
                : string.Empty;
        }

        /// <summary>
        /// Called when expense company type description was requested.
        /// </summary>
        /// <param name="companyTypeId">The company type identifier.</param>
        /// <returns>The expense company type description.</returns>
        private string OnExpenseCompanyTypeDescByIdRequested(string companyTypeId)
        {
            return ExpenseCompanyTypeList != null && ExpenseCompanyTypeList.Any(type => Equals(type.Identifier, companyTypeId))
                ? ExpenseCompanyTypeList.First(type => Equals(type.Identifier, companyTypeId)).Description
                : string.Empty;
        }

        /// <summary>
        /// Called when item property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">property changed arguments.</param>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Called when item selected changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void OnItemIsSelectedChanged(object sender, EventArgs e)
        {
            UpdateIsAllSelectedInternally();
        }

        /// <summary>
        /// Updates the is all selected.
        /// </summary>
        private void UpdateIsAllSelectedInternally()
        {
            // This is false when every line is cancelled or there are no lines. It writes the
            // field directly so that changing selection on the items does not set every item's
            // selection again.
            _isAllSelected = this.Any(item => !item.IsCancelled) && this.Where(item => !item.IsCancelled).All(item => item.IsSelected);
            RaisePropertyChanged(() => IsAllSelected);
        }

        /// <summary>
        /// Called when is all details valid.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if all is valid; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAllDetailsValid()
        {
            // An empty collection is invalid. Validate runs on every line that is not cancelled,
            // even after one fails, so that all errors are shown.
            var isValid = this.Any();
            if (isValid)
            {
                foreach (var details in this.Where(item => !item.IsCancelled))
                {
                    isValid = (details.Validate() && isValid);
                }
            }
            return isValid;
        }

        /// <summary>
        /// Get all the Crew Expense Line Details Async.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        private async Task GetCrewExpenseLineDetailsAsync(CancellationToken token)
        {
            if (_expenseHeaderId != null && _expenseHeaderId != 0)
            {
                AddIsBusy();

                List<CrewExpenseDetails> result = null;
                try
                {
                    result = await VMService.DataService.CrewExpensesService.GetCrewExpenseLineDetailsByHeaderId(_expenseHeaderId.GetValueOrDefault(), token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // If line ids are given, only those lines are shown. An empty or null id list
                // keeps every line.
                if (result != null && result.Any() && (_lineItemIds != null && _lineItemIds.Any()))
                {
                    result = result.Where(x => _lineItemIds.Contains(x.Id)).ToList();
                }
                if (result != null && result.Any())
                {
                    if (result != null && result.Any())
                    {
                        // USD conversions must be loaded before the lines are built, because
                        // CreateVm reads them to set the payout flag.
                        _convertedValues = await GetTotlaValueConvertedIntoUSD(result.ToList());
                    }
                    AddRange(result.Select(detail => CreateVm(detail)));
                    // The remarks column is shown only when some Rejected or Corrected line
                    // carries a rejection or correction id.
                    IsRemarksColumnVisisble = result.Any(x => (x.RejectionId.GetValueOrDefault() != 0 || x.CorrectionId.GetValueOrDefault() != 0) &&
                    (x.StatusId == (int)CrewExpenseLineStatus.Rejected || x.StatusId == (int)CrewExpenseLineStatus.Corrected));

                }
                else
                {
                    IsRemarksColumnVisisble = false;
                }
            }
        }

        /// <summary>
        /// Fetch converted amount into USD
        /// </summary>
        private async Task<List<AmountConversionDetail>> GetTotlaValueConvertedIntoUSD(List<CrewExpenseDetails> crewExpenseDetails)
        {
            List<AmountConversionDetail> result = null;
            var conversionDetailsList = new List<AmountConversionDetail>();

            foreach (var item in crewExpenseDetails)
            {
                AmountConversionDetail conversionDetails = new()
                {
                    FromCurrency = item.Currency,
                    ToCurrency = "USD",
                    ConversionDate = DateTime.Today,
                    FromCurrencyAmount = item.Value
                };
                conversionDetailsList.Add(conversionDetails);
            }

            AddIsBusy();
            try
            {
                // Get converted value
                var request = new RoundedCurrencyExchangeAmountsRequest()
                {
                    CurrencyDetails = conversionDetailsList,
                    DecimalPoint = 2
                };
                result = await VMService.DataService.AccountsServiceCoreAPI.GetRoundedCurrencyExchangeAmounts(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return result;
        }


        /// <summary>
        /// Sets the expense header vessel id.
        /// </summary>
        /// <param name="vesselId">The vessel id.</param>
        /// <param name="vesselname">The vesselname.</param>
        /// <param name="accountingId">The accountingId.</param>
        public void SetExpenseHeaderVesselId(string vesselId, string vesselname, string accountingId)
        {
            // The cached mappings are per vessel, so they are dropped when the vessel changes or
            // is cleared. That forces a new fetch the next time a line's activity or category
            // changes.
            if (string.IsNullOrWhiteSpace(vesselId) || !string.Equals(_expenseHeaderVesselId, vesselId))
            {
                if (_mappedAccountCodeDetails != null)
                {
                    _mappedAccountCodeDetails.Clear();
                    _mappedAccountCodeDetails = null;
                }
            }

            this._expenseHeaderVesselId = vesselId;
            this._expenseHeaderVesselName = vesselname;
            this._expenseHeaderCoyId = accountingId;
        }

        /// <summary>
        /// Sets the expense header coy id.
        /// </summary>
        /// <param name="coyId">The coy id.</param>
        public void SetExpenseHeaderCoyIdForLineItems(string coyId)
        {
            this._expenseHeaderCoyId = coyId;
        }

        /// <summary>
        /// Sets the expense header activity id.
        /// </summary>
        /// <param name="activityId">The activity id.</param>
        public void SetExpenseHeaderActivityIdForLineItems(int? activityId)
        {
            this._expenseHeaderActivityId = activityId;
        }

        /// <summary>
        /// Assigns the values to expense line item based on mapped acc code details
        /// </summary>
        /// <param name="expenseLineItem"></param>
        /// <param name="mappedAccountCodeDetailsResponse"></param>
        /// <param name="autoAssignCoyId">Whether to auto assign coy id</param>
        /// <param name="autoAssignAccountCode">Whether to auto assign account code</param>
        /// <param name="skipRechargeTypeSelection">Whether to skip recharge type selection</param>
        private void SetMappedAccountCodeDetails(CrewExpenseDetailsViewModel expenseLineItem,
            MappedAccountCodeDetailsResponse mappedAccountCodeDetailsResponse, bool autoAssignCoyId,
            bool autoAssignAccountCode, bool skipRechargeTypeSelection)
        {
            if (expenseLineItem != null && mappedAccountCodeDetailsResponse != null &&
                mappedAccountCodeDetailsResponse.RechargeType != null)
            {
                // This flag is raised while mapped values are applied and lowered at the end. It
                // lets the line tell these writes apart from user edits.
                expenseLineItem.AssignValueFromMappingDetails = true;
                if (!skipRechargeTypeSelection)
                {
                    expenseLineItem.SelectedCompanyType = mappedAccountCodeDetailsResponse.RechargeType.Value.ToString();
                }

                if (!string.IsNullOrEmpty(mappedAccountCodeDetailsResponse.Coyid))
                {
                    // The company is set through the lookup that fits the recharge type: the
                    // vessel lookup for Vessel, and for HeadOffice the entity lookup or, failing
                    // that, the all-entities lookup.
                    if (autoAssignCoyId &&
                        expenseLineItem.SelectedCompanyType ==
                        EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyType.Vessel))
                    {
                        expenseLineItem.VesselCompanyLookup.SelectedItem =
                            new BaseScrollItem<VesselDetailsForLookupViewModel>(
                                new VesselDetailsForLookupViewModel(new VesselDetailsForLookup()
                                {
                                    AccountingCompanyId = mappedAccountCodeDetailsResponse.Coyid,
                                    VesselName = mappedAccountCodeDetailsResponse.CoyName,
                                    VesselId = mappedAccountCodeDetailsResponse.Coyid,
                                }, NavigationContext), NavigationContext);
                        expenseLineItem.CompanyAccountingDescription = mappedAccountCodeDetailsResponse.CoyName;
                        expenseLineItem.CompanyAccountingId = mappedAccountCodeDetailsResponse.Coyid;
                        expenseLineItem.ChartHeaderId = mappedAccountCodeDetailsResponse.Chhid;
                        if (!string.IsNullOrWhiteSpace(expenseLineItem.ChartHeaderId))
                        {
                            // The account code lookup can only be built once a chart header is
                            // known.
                            expenseLineItem.InitialiseAccountCodeLookup();
                        }
                    }
                    else if (autoAssignCoyId &&
                             expenseLineItem.SelectedCompanyType ==
                             EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyType.HeadOffice))
                    {
                        if (expenseLineItem.EntityAccountingCompanyLookup != null)
                        {
                            expenseLineItem.EntityAccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel(
                                new AccountingCompanyPreview()
                                {
                                    AccountingCompanyId = mappedAccountCodeDetailsResponse.Coyid,
                                    AccountingCompanyName = mappedAccountCodeDetailsResponse.CoyName
                                }, NavigationContext, false);
                            expenseLineItem.CompanyAccountingDescription = mappedAccountCodeDetailsResponse.CoyName;
                            expenseLineItem.CompanyAccountingId = mappedAccountCodeDetailsResponse.Coyid;
                            expenseLineItem.ChartHeaderId = mappedAccountCodeDetailsResponse.Chhid;
                        }
                        else if (expenseLineItem.AllEntityAccountingCompany != null)
                        {
                            expenseLineItem.AllEntityAccountingCompany.SelectedItem = new AccountingCompanyPreviewViewModel(
                                new AccountingCompanyPreview()
                                {
                                    AccountingCompanyId = mappedAccountCodeDetailsResponse.Coyid,
                                    AccountingCompanyName = mappedAccountCodeDetailsResponse.CoyName
                                }, NavigationContext, false);
                            expenseLineItem.CompanyAccountingDescription = mappedAccountCodeDetailsResponse.CoyName;
                            expenseLineItem.CompanyAccountingId = mappedAccountCodeDetailsResponse.Coyid;
                            expenseLineItem.ChartHeaderId = mappedAccountCodeDetailsResponse.Chhid;
                        }
                        if (!string.IsNullOrWhiteSpace(expenseLineItem.ChartHeaderId))
                        {
                            expenseLineItem.InitialiseAccountCodeLookup();
                        }

                    }

                    // A mapped account is applied only when both its id and its description are
                    // present. Otherwise any account already chosen is cleared, so a stale code
                    // does not stay on the line.
                    if (autoAssignAccountCode && !string.IsNullOrEmpty(expenseLineItem.ChartHeaderId))
                    {
                        if (!string.IsNullOrWhiteSpace(mappedAccountCodeDetailsResponse.AccId) &&
                            !string.IsNullOrWhiteSpace(mappedAccountCodeDetailsResponse.AccDescription) &&
                            expenseLineItem.AccountLookup != null)
                        {
                            expenseLineItem.AccountLookup.SelectedItem =
                                new ChartAccountDetailResponseViewModel(
                                    new Contracts.Custom.Accounts.ChartAccountDetailResponse()
                                    {
                                        AccountId = mappedAccountCodeDetailsResponse.AccId,
                                        ChartDescription = mappedAccountCodeDetailsResponse.AccDescription
                                    }, NavigationContext, false);
                            expenseLineItem.IsAccountCodeAssignedFromMappingDetails = true;
                        }
                        else
                        {
                            expenseLineItem.IsAccountCodeAssignedFromMappingDetails = false;
                            if (expenseLineItem.AccountLookup != null && expenseLineItem.AccountLookup.SelectedItem != null)
                            {
                                expenseLineItem.AccountLookup.SelectedItem = null;
                            }
                        }
                    }
                    else
                    {
                        expenseLineItem.IsAccountCodeAssignedFromMappingDetails = false;
                        if (expenseLineItem.AccountLookup != null &&
                            expenseLineItem.AccountLookup.SelectedItem != null)
                        {
                            expenseLineItem.AccountLookup.SelectedItem = null;
                        }
                    }
                }
                else
                {
                    expenseLineItem.IsAccountCodeAssignedFromMappingDetails = false;
                    if (expenseLineItem.AccountLookup != null &&
                        expenseLineItem.AccountLookup.SelectedItem != null)
                    {
                        expenseLineItem.AccountLookup.SelectedItem = null;
                    }
                }

                expenseLineItem.AssignValueFromMappingDetails = false;
            }
        }

        /// <summary>
        /// Called when selected changed in expense line by user.
        /// </summary>
        /// <param name="crewExpenseDetails">The crew expense details.</param>
        /// <param name="activityId">The new activity id.</param>
        /// <param name="categoryId">The new category id.</param>
        /// <param name="skipRechargeTypeSelection">Whether to skip recharge type selection</param>
        private async void OnExpenseLineActivityCategoryChangedRequested(CrewExpenseDetailsViewModel crewExpenseDetails,
            int? activityId, int? categoryId, bool skipRechargeTypeSelection)
        {
            // Fetch mapping details if not already fetched
            if (_mappedAccountCodeDetails == null || !_mappedAccountCodeDetails.Any())
            {
                _mappedAccountCodeDetails =
                    await FetchExpenseAccountCodeMappingDetailsAsync(_expenseHeaderVesselId, activityId, categoryId);
            }

            if (_mappedAccountCodeDetails != null && _mappedAccountCodeDetails.Any())
            {
                // A null activity or category matches any mapping. The first match wins.
                var mappedAccountCodeDetails = _mappedAccountCodeDetails.FirstOrDefault(x =>
                    (activityId == null || x.ActivityId == activityId.Value) &&
                    (categoryId == null || x.CategoryId == categoryId.Value));
                if (mappedAccountCodeDetails != null)
                {
                    // The company is auto-assigned only when an activity was given, and the
                    // account code only when a category was given.
                    SetMappedAccountCodeDetails(crewExpenseDetails, mappedAccountCodeDetails, activityId != null,
                        categoryId != null, skipRechargeTypeSelection);
                }
                else if (crewExpenseDetails != null)
                {
                    crewExpenseDetails.IsAccountCodeAssignedFromMappingDetails = false;
                    if (crewExpenseDetails.AccountLookup != null && crewExpenseDetails.AccountLookup.SelectedItem != null)
                    {
                        crewExpenseDetails.AccountLookup.SelectedItem = null;
                    }
                }
            }
        }

        /// <summary>
        /// Get the account code mapping details for the vessel.
        /// </summary>
        /// <returns>The mapped account code details.</returns>
        private async Task<List<MappedAccountCodeDetailsResponse>> FetchExpenseAccountCodeMappingDetailsAsync(
            string vesselId = null,
            int? activityId = null, int? categoryId = null)
        {
            AddIsBusy();
            List<MappedAccountCodeDetailsResponse> result = null;
            try
            {
                result = await VMService.DataService.CrewExpensesService.GetMappedAccountCodeDetails(new AccountCodeMappingSearchRequest()
                {
                    VesselId = vesselId
                }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return result;
        }

        /// <summary>
        /// Refresh Expense activity items from server.
        /// </summary>
        /// <param name="token">The cancellation token.</param>
        /// <returns>Thread awaitable task.</returns>
        public override async Task RefreshItems(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Fetch Crew Expense Line Details
                await GetCrewExpenseLineDetailsAsync(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Create a special item
        /// </summary>
        /// <returns>The newly created item.</returns>
        public override object Create()
        {
            return CreateVm(null);
        }

        /// <summary>
        /// Called when [cancel].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="oldValues">The old values.</param>
        protected override void Cancel(CrewExpenseDetailsWrapper item, IDictionary<string, object> oldValues)
        {
            // Only an item that was never added, such as a cancelled new line, is cleaned up here.
            if (item != null && !Contains(item))
            {
                item.Cleanup();
            }
        }

        /// <summary>
        /// Validate an item.
        /// </summary>
        /// <param name="item">The item to be validated.</param>
        /// <param name="oldValues">The old values.</param>
        /// <returns>true if valid else false.</returns>
        protected override bool ValidateItem(CrewExpenseDetailsWrapper item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }

        /// <summary>
        /// Gets a value indicating whether this instance can delete.
        /// </summary>
        /// <returns>true if can delete else false.</returns>
        protected override bool CanDelete()
        {
            return this.Any(detail => !detail.IsCancelled && detail.IsSelected);
        }

        /// <summary>
        /// Execute delete command
        /// </summary>
        protected override void ExecuteDelete()
        {
            // Deleted lines are marked cancelled and kept in DeletedRecords, not dropped, so the
            // removals stay known after they leave the list.
            var deletedRecords = this.Where(detail => detail.IsSelected).ToList();
            deletedRecords.ForEach(item => item.IsCancelled = true);
            DeletedRecords.AddRange(deletedRecords);
            RemoveRange(deletedRecords);
            UpdateIsAllSelectedInternally();
        }

        /// <summary>
        /// Raises the callback for command changes.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // The owner is notified first, then the base class updates its own commands.
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            _raiseCommandChanges = null;
            if (CurrencyList != null)
            {
                CurrencyList.Clear();
                CurrencyList = null;
            }
            if (CategoryList != null)
            {
                CategoryList.Clear();
                CategoryList = null;
            }
            if (ActivityList != null)
            {
                ActivityList.Clear();
                ActivityList = null;
            }
            if (DeletedRecords != null)
            {
                DeletedRecords.ForEach(item =>
                {
                    item.PropertyChanged -= OnItemPropertyChanged;
                    item.Cleanup();
                });
                DeletedRecords = null;
            }

            // Only the PropertyChanged handler is detached from live lines. The other item events
            // stay subscribed.
            this.ToList().ForEach(x => x.PropertyChanged -= OnItemPropertyChanged);

            if (_mappedAccountCodeDetails != null)
            {
                _mappedAccountCodeDetails.Clear();
                _mappedAccountCodeDetails = null;
            }
            if (_reasonColorCodeDetails != null)
            {
                _reasonColorCodeDetails.Clear();
                _reasonColorCodeDetails = null;
            }
            if (_lineItemIds != null)
            {
                _lineItemIds.Clear();
                _lineItemIds = null;
            }
            if (_convertedValues != null)
            {
                _convertedValues.Clear();
                _convertedValues = null;
            }

            base.Cleanup();
        }
    }
}
