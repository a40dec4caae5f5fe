/*
 * Wraps one crew expense line entity for display and editing: the Entity-backed properties write
 * through to the ExpenseDetail, mark the row dirty and raise change notifications, while plain
 * fields hold display data supplied by the owning list. The entity constructor runs OnInitialised,
 * which adds validations, builds the vessel and accounting-company lookups and restores their
 * selections from the stored company and account values. Choosing a vessel or accounting company
 * sets the company ids, resolves a chart header id and rebuilds the account-code lookup, whose
 * selection feeds AccountId and AccountDescription. Amount and currency changes recompute
 * CalculatedValue, fetch a USD conversion and update IsTotalPayOutExeceeded against
 * CrewExpenseMaximumUSDPayout. Two flags gate the lookup handlers: nothing happens until
 * SetIsInitialised(true), and _assignValueFromMappingDetails suppresses them while mapping data is
 * being applied.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using GalaSoft.MvvmLight;
using CrewExpenseStatusEnum = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseStatusEnum;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Details of an expense line
    /// </summary>
    public partial class ExpenseDetailsViewModel : BaseEntityWrapper<ExpenseDetail>, IScrollItem, ICleanup
    {
        /// <summary>
        /// Set by the owning list: called when the line is ticked, and when its currency or expense
        /// date changes.
        /// </summary>
        public Action<ExpenseDetailsViewModel> SelectedCheckBoxChange;
        public Action<ExpenseDetailsViewModel> SelectedCurrencyExpenseDateChanged;

        /// <summary>
        /// Account-code mapping rows for VesselId, fetched on the first activity change and reused
        /// while non-empty; searched by activity, or by category, chart header and activity, to
        /// prefill company and account.
        /// </summary>
        private List<MappedAccountCodeDetailsResponse> _mappedAccountCodeDetails;
        /// <summary>
        /// Conversion results from the last completed rate fetch; UpdateIsTotalPayOutExeceeded
        /// picks the entry whose FromCurrency matches the line's Currency.
        /// </summary>
        private List<AmountConversionDetail> _convertedValues;
        /// <summary>
        /// Payout limit in USD set by the owner; compared with the line amount, either directly or
        /// after conversion.
        /// </summary>
        private int? _crewExpenseMaximumUSDPayout;
        private string _vesselId;

        #region Variable Declaration
        /// <summary>
        /// False until the owner calls SetIsInitialised(true); while false, the lookup handlers and
        /// mapping methods return without changing anything, so selections restored during
        /// construction do not overwrite the stored company ids.
        /// </summary>
        private bool _isInitialised = false;
        /// <summary>
        /// True only inside SetMappedAccountCodeDetails, so that lookup selections it makes from
        /// code do not trigger the handlers that clear ChartHeaderId and the company fields.
        /// </summary>
        private bool _assignValueFromMappingDetails = false;
        private bool _isCheckBoxSelected = false;
        private string _vesselName;
        private string _coyId;
        private string _foreName;
        private string _surName;
        private CrewExpenseCategory _lineCategoryListSelectedItem;
        private CrewExpenseCategory _lineActivityListSelectedItem;
        private Lookup _curListSelectedItem;
        private ChartDetailAccountLookupControlViewModel _accountLookupControl;
        private bool _canEditExpenseLineDetails;
        private string _crewName;
        private string _crewId;
        #endregion
        /// <summary>
        /// Leaves Entity unset and skips OnInitialised: Entity-backed getters return defaults,
        /// their setters do nothing, and the lookup controls stay null.
        /// </summary>
        public ExpenseDetailsViewModel()
        {
            
        }
        public bool HaveKpi { get; internal set; }
        public bool CanEditExpenseLineDetails
        {
            get
            {
                return _canEditExpenseLineDetails;
            }
            set
            {
                _canEditExpenseLineDetails = value;
            }
        }

        public string CrewName
        {
            get
            {
                return _crewName;
            }
            set
            {
                _crewName = value;
            }
        }

        public string CrewId
        {
            get
            {
                return _crewId;
            }
            set
            {
                _crewId = value;
            }
        }

        #region Entity Properties
        /// <summary>
        /// Bound flag for the recharge type; AccountingCompanyTypeSelectedItem sets it true for the
        /// CoyCompany type and false for EntityCompany. The notification is raised on every set,
        /// even when the value is unchanged.
        /// </summary>
        public bool IsCompanyTypeSelectedEntity
        {
            get
            {
                return _isCompanyTypeSelectedEntity;
            }
            set
            {
                if (_isCompanyTypeSelectedEntity != value)
                {
                    _isCompanyTypeSelectedEntity = value;
                }

                RaisePropertyChanged(() => IsCompanyTypeSelectedEntity);
            }
        }
        private bool _isCompanyTypeSelectedEntity;
        /// <summary>
        /// Recharge type selection, validated as required in AddPropertyValidations.
        /// </summary>
        public Lookup AccountingCompanyTypeSelectedItem
        {
            get
            {
                return _accountingCompanyTypeSelectedItem;
            }
            set
            {
                if (_accountingCompanyTypeSelectedItem != value)
                {
                    _accountingCompanyTypeSelectedItem = value;
                    var selectedItem = _accountingCompanyTypeSelectedItem;
                    // Only the two known identifiers change IsCompanyTypeSelectedEntity; a null
                    // selection or any other identifier leaves the flag as it was.
                    if (selectedItem != null && selectedItem.Identifier == EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyType.EntityCompany))
                    {
                        IsCompanyTypeSelectedEntity = false;
                    }
                    else if (selectedItem != null && selectedItem.Identifier == EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyType.CoyCompany))
                    {
                        IsCompanyTypeSelectedEntity = true;
                    }
                }

                RaisePropertyChanged(() => AccountingCompanyTypeSelectedItem);
            }
        }
        Lookup _accountingCompanyTypeSelectedItem;

        /// <summary>
        /// Vessel lookup built in OnInitialised with VesselLookup_SelectedItemChanged as its
        /// callback; it carries the company for the CoyCompany recharge type.
        /// </summary>
        public CrewExpenseAllVesselLookupControlViewModel VesselCompanyLookup
        {
            get
            {
                return _VesselCompanyLookup;
            }
            set
            {
                if (_VesselCompanyLookup != value)
                {
                    _VesselCompanyLookup = value;
                }

                RaisePropertyChanged(() => VesselCompanyLookup);
            }
        }
        private CrewExpenseAllVesselLookupControlViewModel _VesselCompanyLookup;

        /// <summary>
        /// Backing field of AccountingCompanyLookup; at most one of this and
        /// AllEntityAccountingCompany is created in OnInitialised.
        /// </summary>
        public AccountingCompanyLookupControlViewModel _accountingCompanyLookup;

        public AccountingCompanyLookupControlViewModel AccountingCompanyLookupSelectedItem
        {
            get
            {
                return _accountingCompanyLookupSelectedItem;
            }
            set
            {
                if (_accountingCompanyLookupSelectedItem != value)
                {
                    _accountingCompanyLookupSelectedItem = value;
                }

                RaisePropertyChanged(() => AccountingCompanyLookupSelectedItem);
            }
        }
        public AccountingCompanyLookupControlViewModel _accountingCompanyLookupSelectedItem;
        /// <summary>
        /// Shows the account-code lookup; starts from whether ChartHeaderId is set and is then
        /// updated by the vessel and accounting-company handlers.
        /// </summary>
        public bool IsAccountCodeLookUpVisible
        {
            get
            {
                return _isAccountCodeLookUpVisible;
            }
            set
            {
                if (_isAccountCodeLookUpVisible != value)
                {
                    _isAccountCodeLookUpVisible = value;
                }

                RaisePropertyChanged(() => IsAccountCodeLookUpVisible);
            }
        }
        private bool _isAccountCodeLookUpVisible;
        /// <summary>
        /// Company lookup created instead of AccountingCompanyLookup when the security-key
        /// permission is granted; both report to AccountingCompanyLookup_SelectedItemChanged.
        /// </summary>
        public AllEntityAccountingCompanyLookupControlViewModel AllEntityAccountingCompany
        {
            get
            {
                return _allEntityAccountingCompany;
            }
            set
            {
                if (_allEntityAccountingCompany != value)
                {
                    _allEntityAccountingCompany = value;
                }

                RaisePropertyChanged(() => AllEntityAccountingCompany);
            }
        }
        private AllEntityAccountingCompanyLookupControlViewModel _allEntityAccountingCompany;
        /// <summary>
        /// True when the account code was filled from mapping details by
        /// SetMappedAccountCodeDetails; any manual account selection resets it to false.
        /// </summary>
        public bool IsAccountCodeAssignedFromMappingDetails
        {
            get
            {
                return _isAccountCodeAssignedFromMappingDetails;
            }
            set
            {
                if (_isAccountCodeAssignedFromMappingDetails != value)
                {
                    _isAccountCodeAssignedFromMappingDetails = value;
                }

                RaisePropertyChanged(() => IsAccountCodeAssignedFromMappingDetails);
            }
        }
        private bool _isAccountCodeAssignedFromMappingDetails;
        /// <summary>
        /// The reason fields are plain view state with no entity backing; ReasonDescription is
        /// seeded in OnInitialised from the rejection or correction description.
        /// </summary>
        public string ReasonShortCode {
            get
            {
                return _reasonShortCode;
            }
            set
            {
                    _reasonShortCode = value;
                RaisePropertyChanged(() => ReasonShortCode);
            }
        }
        private string _reasonShortCode;

        public string ReasonColorCode
        {
            get
            {
                return _reasonColorCode;
            }
            set
            {
                _reasonColorCode = value;
                RaisePropertyChanged(() => ReasonColorCode);
            }
        }
        private string _reasonColorCode;
        public string ReasonDescription {
            get
            {
                return _reasonDescription;
            }
            set
            {
                _reasonDescription = value;
                RaisePropertyChanged(() => ReasonDescription);
            }
        }
        private string _reasonDescription;
        /// <summary>
        /// Set by UpdateIsTotalPayOutExeceeded when the line's amount, in USD or converted, is
        /// above CrewExpenseMaximumUSDPayout.
        /// </summary>
        public bool IsTotalPayOutExeceeded
        {
            get
            {
                return _isTotalPayOutExeceeded;
            }
            set
            {
                    _isTotalPayOutExeceeded = value;
                RaisePropertyChanged(() => IsTotalPayOutExeceeded);
            }
        }
        private bool _isTotalPayOutExeceeded;


        /// <summary>
        /// Foreign Key
        /// </summary>
        public Nullable<int> ExpenseHeaderId
        {
            get
            {
                // Entity-backed properties share one pattern: the getter falls back to the type's
                // default when Entity is null, and the setter then does nothing at all, not even a
                // notification.
                return (Entity != null) ? Entity.ExpenseHeaderId : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    // Only a real change writes the entity and calls AddConditionalIsDirty, so
                    // re-setting the same value does not mark the row dirty; the notification
                    // below is still raised.
                    if (!Object.Equals(Entity.ExpenseHeaderId, value))
                    {
                        Entity.ExpenseHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpenseHeaderId);
                }
            }
        }

        /// <summary>
        /// Represents Items in Expense Images
        /// </summary>
        public Int32 ExpenseImagesItems
        {
            get
            {
                return (Entity != null) ? Entity.ExpenseImagesItems : default(Int32);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExpenseImagesItems, value))
                    {
                        Entity.ExpenseImagesItems = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpenseImagesItems);
                }
            }
        }

        /// <summary>
        /// Free text description for an expense line
        /// </summary>
        public String Description
        {
            get
            {
                return (Entity != null) ? Entity.Description : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// The date this expense was created
        /// </summary>
        public Nullable<System.DateTime> CreatedOn
        {
            get
            {
                return (Entity != null) ? Entity.CreatedOn : default(Nullable<System.DateTime>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        /// <summary>
        /// Monetry value of the expense
        /// </summary>
        public decimal Amount
        {
            get
            {
                return (Entity != null) ? Entity.Value : default(decimal);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        // A changed Amount recomputes CalculatedValue and the payout flag through
                        // OnValueChanged before Amount's own notification is raised.
                        AddConditionalIsDirty();
                        // perform some work when Amount changes
                        OnValueChanged();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        /// <summary>
        /// Status of the expense
        /// </summary>
        public Nullable<int> StatusId
        {
            get
            {
                // Unlike the other nullable properties, this returns 0 rather than null when
                // Entity is null, so the status-based properties see 0 instead of no status.
                return (Entity != null) ? Entity.StatusId : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusId, value))
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusId);
                    // StatusCode is derived from StatusId, so its notification is raised here as
                    // well.
                    RaisePropertyChanged(() => StatusCode);
                }
            }
        }

        /// <summary>
        /// Links to the Accounts module to be able to assoc an expense with a bunch of cash
        /// </summary>
        public String AccountId
        {
            get
            {
                return (Entity != null) ? Entity.AccountId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }
        public String AccountDescription
        {
            get
            {
                return (Entity != null) ? Entity.AccountDescription : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountDescription, value))
                    {
                        Entity.AccountDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountDescription);
                }
            }
        }

        /// <summary>
        /// The date this expense was spent/came into being
        /// </summary>
        public Nullable<System.DateTime> ExpenseDate
        {
            get
            {
                return (Entity != null) ? Entity.ExpenseDate : default(Nullable<System.DateTime>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExpenseDate, value))
                    {
                        Entity.ExpenseDate = value;
                        AddConditionalIsDirty();
                        OnExpenseDateChanged();
                    }
                    RaisePropertyChanged(() => ExpenseDate);
                }
            }
        }

        /// <summary>
        /// Description if KPI is rejected
        /// </summary>
        public String RejectionDescription
        {
            get
            {
                return (Entity != null) ? Entity.RejectionDescription : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RejectionDescription, value))
                    {
                        Entity.RejectionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RejectionDescription);
                }
            }
        }

        /// <summary>
        /// Tells us under what type of event an expense line can be placed (C/O or JC)
        /// </summary>
        public Nullable<int> EventTypeId
        {
            get
            {
                return (Entity != null) ? Entity.EventTypeId : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EventTypeId, value))
                    {
                        Entity.EventTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EventTypeId);
                }
            }
        }

        /// <summary>
        /// Free text for reject remarks
        /// </summary>
        public String RejectionRemarks
        {
            get
            {
                return (Entity != null) ? Entity.RejectionRemarks : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RejectionRemarks, value))
                    {
                        Entity.RejectionRemarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RejectionRemarks);
                }
            }
        }

        /// <summary>
        /// Description if KPI is rejected
        /// </summary>
        public String CorrectionDescription
        {
            get
            {
                return (Entity != null) ? Entity.CorrectionDescription : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CorrectionDescription, value))
                    {
                        Entity.CorrectionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CorrectionDescription);
                }
            }
        }

        /// <summary>
        /// The currency exchange rate
        /// </summary>
        public Nullable<decimal> ExchangeRate
        {
            get
            {
                return (Entity != null) ? Entity.ExchangeRate : default(Nullable<decimal>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExchangeRate, value))
                    {
                        Entity.ExchangeRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExchangeRate);
                }
            }
        }

        /// <summary>
        /// Supports foreign currency types
        /// </summary>
        public String Currency
        {
            get
            {
                return (Entity != null) ? Entity.Currency : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Currency, value))
                    {
                        // A new currency notifies the owner and, unless StatusId is 10, starts a
                        // USD rate fetch in the background, so Currency's notification below is
                        // raised before the rates arrive.
                        Entity.Currency = value;
                        AddConditionalIsDirty();

                        // perform some work when Currency changes
                        OnCurrencyChanged();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        /// <summary>
        /// The calculated value based on any foriegn currency type
        /// </summary>
        public Nullable<decimal> CalculatedValue
        {
            get
            {
                return (Entity != null) ? Entity.CalculatedValue : default(Nullable<decimal>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CalculatedValue, value))
                    {
                        Entity.CalculatedValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CalculatedValue);
                }
            }
        }

        /// <summary>
        /// Chart Header Id
        /// </summary>
        public String ChartHeaderId
        {
            get
            {
                return (Entity != null) ? Entity.ChartHeaderId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ChartHeaderId, value))
                    {
                        Entity.ChartHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ChartHeaderId);
                }
            }
        }

        /// <summary>
        /// A entity to which this expense can be linked to
        /// </summary>
        public String CompanyAccountingId
        {
            get
            {
                return (Entity != null) ? Entity.CompanyAccountingId : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyAccountingId, value))
                    {
                        Entity.CompanyAccountingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyAccountingId);
                }
            }
        }
        public String CompanyAccountingDescription
        {
            get
            {
                return (Entity != null) ? Entity.CompanyAccountingDescription : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyAccountingDescription, value))
                    {
                        Entity.CompanyAccountingDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyAccountingDescription);
                }
            }
        }

        /// <summary>
        /// One of the clasif ication levels that we use, dependant on the category above it
        /// </summary>
        public Nullable<int> ActivityId
        {
            get
            {
                return (Entity != null) ? Entity.ActivityId : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;
                        AddConditionalIsDirty();
                        // The hook runs after the entity value is stored and the row is marked
                        // dirty, so it sees the new ActivityId.
                        OnActivityIdChanged();
                    }
                    RaisePropertyChanged(() => ActivityId);
                }
            }
        }

        /// <summary>
        /// One classification level above activity
        /// </summary>
        public Nullable<int> CategoryId
        {
            get
            {
                return (Entity != null) ? Entity.CategoryId : default(Nullable<int>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CategoryId, value))
                    {
                        Entity.CategoryId = value;
                        AddConditionalIsDirty();
                        // The hook runs after the entity value is stored and the row is marked
                        // dirty, so it sees the new CategoryId.
                        OnCategoryIdChanged();
                    }
                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        /// <summary>
        /// Auxiliary code for the account id
        /// </summary>
        public String AuxCode
        {
            get
            {
                return (Entity != null) ? Entity.AuxCode : default(String);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AuxCode, value))
                    {
                        Entity.AuxCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxCode);
                }
            }
        }

        /// <summary>
        /// List of Expense Details Attachments
        /// </summary>
        public List<CrewExpenseDetailsAttachments> ExpenseImages
        {
            get
            {
                return (Entity != null) ? Entity.ExpenseImages : default(List<CrewExpenseDetailsAttachments>);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExpenseImages, value))
                    {
                        Entity.ExpenseImages = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpenseImages);
                }
            }
        }

        /// <summary>
        /// Primary key
        /// </summary>
        public Int32 Id
        {
            get
            {
                return (Entity != null) ? Entity.Id : default(Int32);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Id, value))
                    {
                        Entity.Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Id);
                }
            }
        }
        #endregion
        #region Actions

        /// <summary>
        /// Notifies the owner first, then starts a rate fetch when a currency is set; StatusId 10
        /// skips the fetch, as it also skips the payout check in OnValueChanged.
        /// </summary>
        private void OnCurrencyChanged()
        {
            if (SelectedCurrencyExpenseDateChanged != null)
            {
                SelectedCurrencyExpenseDateChanged(this);
            }
            if (!string.IsNullOrWhiteSpace(Currency) && StatusId != 10)
            {
                // The task is not awaited: FetchCalculatedRates stores ConvertedValues and
                // re-evaluates IsTotalPayOutExeceeded itself when the service call completes.
                var faskCalculatedRateTask = FetchCalculatedRates();
            }
        }


        /// <summary>
        /// Example: ExchangeRate 1.25 and Amount 80 set CalculatedValue to 100; with no rate, or a
        /// rate of 0 or less, CalculatedValue keeps its previous value.
        /// </summary>
        private void OnValueChanged()
        {
            if (ExchangeRate.HasValue && ExchangeRate.Value > 0)
            {
                CalculatedValue = ExchangeRate.Value * Amount;
            }
            // The payout check uses the ConvertedValues already held, so after an amount change a
            // non-USD line is compared with the rate from the last fetch.
            if (StatusId != 10)
            {
                UpdateIsTotalPayOutExeceeded();
            }
        }
        /// <summary>
        /// Called once from the entity constructor, before the owner can call
        /// SetIsInitialised(true); if the lookups pass the selections restored here to their
        /// callbacks, the handlers return early and leave CompanyAccountingId and ChartHeaderId as
        /// loaded.
        /// </summary>
        private void OnInitialised()
        {
            //Add Property Validation
            AddPropertyValidations();
            //Vessel Name
            VesselCompanyLookup = new CrewExpenseAllVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
            //Initializing AccountsCompany
            bool isAccountExpenseAssignPermissionEnabled = VMService.ModuleService.GetSecurityKey("CrewMaintenance", "0151F6F2-1C1A-4946-A906-D2877E7977A1").Permission;
            // The security-key permission decides which company lookup exists:
            // AllEntityAccountingCompany when granted, AccountingCompanyLookup otherwise. Later
            // code checks AccountingCompanyLookup first and falls back to the other.
            if (isAccountExpenseAssignPermissionEnabled)
            {
                AllEntityAccountingCompany = new AllEntityAccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompanyLookup_SelectedItemChanged);
            }
            else
            {
                AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompanyLookup_SelectedItemChanged);
            }
            // The account lookup is shown only when the loaded line already has a chart header id.
            IsAccountCodeLookUpVisible = !string.IsNullOrWhiteSpace(ChartHeaderId);
      
            // Stored selections are restored only when CompanyAccountingType holds the id of a
            // defined CrewExpenseAccountingCompanyType; otherwise no lookup gets a selection and
            // no account lookup is built here.
            if (Entity != null && Entity.CompanyAccountingType.HasValue && EnumsHelper.HasValidEnumById<CrewExpenseAccountingCompanyType>(Entity.CompanyAccountingType.Value.ToString()))
            {
                // The CoyCompany type is restored into the vessel lookup, using the stored company
                // id as both vessel id and accounting company id and the stored description as the
                // vessel name.
                if (Entity.CompanyAccountingType.Value.ToString() == EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyType.CoyCompany))
                {
                    VesselCompanyLookup.SelectedItem = new BaseScrollItem<VesselDetailsForLookupViewModel>(
                        new VesselDetailsForLookupViewModel(
                            new VesselDetailsForLookup
                            {
                                AccountingCompanyId = CompanyAccountingId,
                                VesselName = CompanyAccountingDescription,
                                VesselId = CompanyAccountingId
                            },
                            NavigationContext), NavigationContext);
                }
                else if (Entity.CompanyAccountingType.Value.ToString() == EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyType.EntityCompany))
                {
                    // The EntityCompany type goes into whichever company lookup was created above.
                    if (AccountingCompanyLookup != null)
                    {
                        AccountingCompanyLookup.SelectedItem
                            = new AccountingCompanyPreviewViewModel(new AccountingCompanyPreview
                            {
                                AccountingCompanyId = CompanyAccountingId,
                                AccountingCompanyName = CompanyAccountingDescription
                            }, NavigationContext, false);
                    }
                    else if (AllEntityAccountingCompany != null)
                    {
                        AllEntityAccountingCompany.SelectedItem
                            = new AccountingCompanyPreviewViewModel(new AccountingCompanyPreview
                            {
                                AccountingCompanyId = CompanyAccountingId,
                                AccountingCompanyName = CompanyAccountingDescription
                            }, NavigationContext, false);
                    }
                }
                // The account lookup needs ChartHeaderId and must exist before the account
                // selection below, which is skipped while AccountLookupControl is null.
                if (!string.IsNullOrWhiteSpace(ChartHeaderId))
                {
                    InitialiseAccountCodeLookup();
                }
                // The stored account is restored only when both its id and its description are
                // present.
                if (!string.IsNullOrWhiteSpace(AccountId) && !string.IsNullOrWhiteSpace(AccountDescription) && AccountLookupControl!=null)
                {
                    AccountLookupControl.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                    {
                        AccountId = AccountId,
                        ChartDescription = AccountDescription
                    }, NavigationContext, false);
                }
            }
            // A rejection description, even an empty one, takes precedence; the correction
            // description is used only when the rejection description is null.
            ReasonDescription = RejectionDescription ?? CorrectionDescription;
        }
        /// <summary>
        /// Forwards the change to the owner only; unlike OnCurrencyChanged it starts no rate fetch.
        /// </summary>
        private void OnExpenseDateChanged()
        {
            if (SelectedCurrencyExpenseDateChanged != null)
            {
                SelectedCurrencyExpenseDateChanged(this);
            }
        }
        /// <summary>
        /// Built as SurName, a comma and a space, then ForeName; a null part becomes empty text, so
        /// a line with only a surname shows the surname followed by a comma and space.
        /// </summary>
        public string CrewFullName
        {
            get
            {
                return SurName + ", " + ForeName;
            }
        }
        /// <summary>
        /// Joins vessel name, created date as dd MMM yyyy, description, category name, amount and
        /// the selected currency's identifier with " - " separators; a missing date, category or
        /// currency becomes empty text. The currency comes from CurListSelectedItem, not the
        /// Currency property, and Amount uses the current culture's number format.
        /// </summary>
        public string SelectedLineItemDetails
        {
            get
            {
                var formattedDate = CreatedOn.HasValue ? CreatedOn.Value.Date.ToString("dd MMM yyyy") : string.Empty;
                var category = LineCategoryListSelectedItem != null ? LineCategoryListSelectedItem.Name : string.Empty;
                var curr = CurListSelectedItem != null ? CurListSelectedItem.Identifier : string.Empty;
                return VesselName + " - " + formattedDate + " - " + Description + " - " + category + " - " + Amount.ToString() + " " + curr;
            }
        }
        /// <summary>
        /// Maps StatusId to a KPI colour; no id, or an id outside the listed statuses, gives GREY.
        /// SentForPayment and Paid share ORGANGE_RED.
        /// </summary>
        public KPI StatusCode
        {
            get
            {
                if (StatusId.HasValue)
                {
                    // A plain int-to-enum cast does not throw for undefined values; such values
                    // match no case and fall through to GREY.
                    var crewExpenseStatusEnum = (CrewExpenseStatusEnum)StatusId.Value;
                    switch (crewExpenseStatusEnum)
                    {
                        case CrewExpenseStatusEnum.Draft:
                            return KPI.GREY;
                        case CrewExpenseStatusEnum.Submitted:
                            return KPI.Green;
                        case CrewExpenseStatusEnum.CorrectionRequired:
                            return KPI.ORANGE;
                        case CrewExpenseStatusEnum.Approved:
                            return KPI.BLUE;
                        case CrewExpenseStatusEnum.Processed:
                            return KPI.PURPLE;
                        case CrewExpenseStatusEnum.Rejected:
                            return KPI.Red;
                        case CrewExpenseStatusEnum.InProcess:
                            return KPI.Yellow;
                        case CrewExpenseStatusEnum.Validate:
                            return KPI.LIGHT_BLUE;
                        case CrewExpenseStatusEnum.SentForPayment:
                            return KPI.ORGANGE_RED;
                        case CrewExpenseStatusEnum.Paid:
                            return KPI.ORGANGE_RED;
                    }
                }
                return KPI.GREY;
            }
        }
        /// <summary>
        /// Short status codes for the list; Processed and Paid both give "P", and a missing or
        /// unlisted status gives null.
        /// </summary>
        public string ShortCode
        {
            get
            {
                if (StatusId.HasValue)
                {
                    var crewExpenseStatusEnum = (CrewExpenseStatusEnum)StatusId.Value;

                    switch (crewExpenseStatusEnum)
                    {
                        //Initial Code Alphabet Values from Enum Description
                        case CrewExpenseStatusEnum.Draft:
                            return "DR";
                        case CrewExpenseStatusEnum.Submitted:
                            return "S";
                        case CrewExpenseStatusEnum.CorrectionRequired:
                            return "CR";
                        case CrewExpenseStatusEnum.Approved:
                            return "A";
                        case CrewExpenseStatusEnum.Processed:
                            return "P";
                        case CrewExpenseStatusEnum.Rejected:
                            return "RJ";
                        case CrewExpenseStatusEnum.InProcess:
                            return "IP";
                        case CrewExpenseStatusEnum.Validate:
                            return "V";
                        case CrewExpenseStatusEnum.SentForPayment:
                            return "SP";
                        case CrewExpenseStatusEnum.Paid:
                            return "P";

                    }
                }
                return null;
            }
        }
        public string StatusDescription
        {
            get
            {
                // Null when there is no status or it is 0; otherwise the status key from
                // EnumsHelper, followed by " - " and CorrectionDescription when that is not blank.
                return StatusId.HasValue && StatusId.Value != 0 ? EnumsHelper.GetKeyValue((CrewExpenseStatusEnum)StatusId.Value)
                    + (!string.IsNullOrWhiteSpace(CorrectionDescription) ? " - " + CorrectionDescription : string.Empty) : null;
            }
        }
        /// <summary>
        /// Requests one conversion of the current Amount from Currency to USD, rounded to 2 decimal
        /// places, and stores the service's list in ConvertedValues.
        /// </summary>
        private async Task FetchCalculatedRates()
        {
            // The request is dated DateTime.Today and carries Amount as it is when the list is
            // built.
            List<AmountConversionDetail> conversionDetailsList = new List<AmountConversionDetail>
            {
                new AmountConversionDetail
                {
                    FromCurrency = Currency,
                    ToCurrency = "USD",
                    ConversionDate = DateTime.Today,
                    FromCurrencyAmount = Amount
                },

            };
            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy state is released
            // even on cancellation or error.
            AddIsBusy();
            try
            {
                var request = new Framework.Common.DataServiceContracts.Custom.Accounts.RoundedCurrencyExchangeAmountsRequest
                {
                    CurrencyDetails = conversionDetailsList,
                    DecimalPoint = 2
                };
                // On cancellation the exception is swallowed and ConvertedValues keeps its
                // previous list; the payout check below still runs with it.
                ConvertedValues = await VMService.DataService.AccountsServiceCoreAPI.GetRoundedCurrencyExchangeAmounts(request,
                    GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // Runs after the busy state is released, also after a cancelled request, and
            // regardless of StatusId.
            UpdateIsTotalPayOutExeceeded();
        }
        /// <summary>
        /// Clears the selection of each company lookup that exists, under the same guard as the
        /// lookup handlers: only after initialisation and outside mapping assignment.
        /// </summary>
        private void ResetCompanyLookupSelectedItems()
        {
            if (_isInitialised && !_assignValueFromMappingDetails)
            {
                if (VesselCompanyLookup != null && VesselCompanyLookup.SelectedItem != null)
                {
                    VesselCompanyLookup.SelectedItem = null;
                }
                if (AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null)
                {
                    AccountingCompanyLookup.SelectedItem = null;
                }
                if (AllEntityAccountingCompany != null && AllEntityAccountingCompany.SelectedItem != null)
                {
                    AllEntityAccountingCompany.SelectedItem = null;
                }
            }
        }
        private void IsCheckBoxSelectedChanged()
        {
            if (SelectedCheckBoxChange != null)
            {
                SelectedCheckBoxChange(this);
            }
        }
        /// <summary>
        /// Sets the check box from code; this still goes through the setter, so
        /// SelectedCheckBoxChange is called and IsCheckBoxSelected is announced twice.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            IsCheckBoxSelected = value;
            RaisePropertyChanged(() => IsCheckBoxSelected);
        }
        /// <summary>
        /// Every set, even to the same value, raises a notification and then calls
        /// SelectedCheckBoxChange.
        /// </summary>
        public bool IsCheckBoxSelected
        {
            get
            {
                return _isCheckBoxSelected;
            }

            set
            {
                _isCheckBoxSelected = value;
                RaisePropertyChanged(() => IsCheckBoxSelected);
                IsCheckBoxSelectedChanged();
            }
        }

        #endregion
        /// <summary>
        ///  AccountCode lookup selected item
        /// </summary>
        public void AccountCodeLookup_SelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            // Any account selection, including clearing it, marks the code as no longer coming
            // from mapping details.
            IsAccountCodeAssignedFromMappingDetails = false;
            if (selectedItem != null && selectedItem.Entity != null && selectedItem.Entity.AccountId != null)
            {
                // Selecting the account already held changes nothing, so AccountDescription and
                // the dirty flag stay as they were; the string comparison is ordinal and
                // case-sensitive.
                if (!selectedItem.Entity.AccountId.Equals(AccountId))
                {
                    AccountId = selectedItem.Entity.AccountId;
                    AccountDescription = selectedItem.Entity.ChartDescription;
                }
            }
            else
            {
                // A null selection, or one without an account id, clears both fields, which then
                // fails the AccountId validation.
                AccountId = null;
                AccountDescription = null;
            }
        }
        /// <summary>
        /// Registers one rule per property; each rule returns a message when invalid and null when
        /// valid, reading the current value when it is evaluated.
        /// </summary>
        private void AddPropertyValidations()
        {
            AddPropertyValidation(() => AccountId, () =>
            {
                if (string.IsNullOrWhiteSpace(AccountId))
                {
                    return "Account code cannot be blank";
                }

                return null;
            });
            AddPropertyValidation(() => Description, () =>
            {
                if (string.IsNullOrWhiteSpace(Description))
                {
                    return "Description cannot be blank";
                }

                return null;
            });
            AddPropertyValidation(() => AccountingCompanyTypeSelectedItem, () =>
            {
                if (AccountingCompanyTypeSelectedItem == null)
                {
                    return "Recharge type cannot be blank";
                }

                return null;
            });
            AddPropertyValidation(() => LineActivityListSelectedItem, () =>
            {
                if (LineActivityListSelectedItem == null)
                {
                    return "Expense activity cannot be blank.";
                }

                return null;
            });
            AddPropertyValidation(() => CompanyAccountingId, () =>
            {
                if (string.IsNullOrWhiteSpace(CompanyAccountingId))
                {
                    return "Coy Id cannot be blank";
                }

                return null;
            });
            AddPropertyValidation(() => LineCategoryListSelectedItem, () =>
            {
                if (LineCategoryListSelectedItem == null)
                {
                    return "Expense category cannot be blank.";
                }

                return null;
            });
            // Only exactly 0 fails; a negative amount passes this rule.
            AddPropertyValidation(() => Amount, () =>
            {
                if (Amount == 0)
                {
                    return "Expense amount cannot be zero or blank.";
                }

                return null;
            });
        }
        /// <summary>
        /// Handles a vessel choice: clears ChartHeaderId, copies the vessel's accounting company id
        /// and name into the company fields, drops the account lookup, then fetches the accounting
        /// company to get its chart header id and rebuild the account lookup. It is async void, so
        /// callers do not wait for it.
        /// </summary>
        public async void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselDetailsForLookupViewModel> selectedVessel)
        {
            // Ignored before SetIsInitialised(true) and while mapping details are being applied,
            // so those selections keep their own company and chart header values.
            if (_isInitialised && !_assignValueFromMappingDetails)
            {
                //sets _ChartHeaderId to null
                ChartHeaderId = null;
                // Both company fields are cleared when the vessel or its Entity is null.
                CompanyAccountingId = selectedVessel != null && selectedVessel.Entity != null ? selectedVessel.Entity.AccountingCompanyId : null;
                CompanyAccountingDescription = selectedVessel != null && selectedVessel.Entity != null ? selectedVessel.Entity.VesselName : null;
                // The old account lookup belongs to the previous company's chart and is discarded
                // before the new one is known; AccountId itself is not cleared here.
                CleanupAccountCodeLookup();
                AccCompanyDetail chartHeaderDetails = null;
                AddIsBusy();
                try
                {
                    if (selectedVessel != null)
                    {
                        // selectedVessel.Entity is checked again here before it is dereferenced.
                        if (selectedVessel.Entity != null)
                        {
                            chartHeaderDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(selectedVessel.Entity.AccountingCompanyId, GetCurrentCancellationToken());
                        }
                        // The lookup is shown for any non-null vessel, even when its Entity is
                        // null and no company was fetched.
                        IsAccountCodeLookUpVisible = true;
                    }
                    else
                    {
                        IsAccountCodeLookUpVisible = false;
                    }
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                // assign ChhId 
                if (chartHeaderDetails != null && chartHeaderDetails.ChhId != null)
                {
                    // Only a fetched company with a chart header id gets a new account lookup;
                    // after cancellation or a missing ChhId, ChartHeaderId stays null and no
                    // account lookup exists.
                    ChartHeaderId = chartHeaderDetails.ChhId;
                    InitialiseAccountCodeLookup();
                }
            }
        }

        /// <summary>
        /// Initialise AccountCode Lookup
        /// </summary>
        private void InitialiseAccountCodeLookup()
        {
            // Does nothing without a chart header id; otherwise each call creates a new control
            // and replaces AccountLookupControl, so a selection on the previous control does not
            // carry over.
            if (!string.IsNullOrWhiteSpace(ChartHeaderId))
            {
                AccountLookupControl =
                        new ChartDetailAccountLookupControlViewModel(NavigationContext,
                            AccountCodeLookup_SelectedItemChanged,
                            "CrewExpenseLineDetails");


                // The filter limits the lookup to active, non-paying accounts of this chart header
                // with the posting type shown; ChartHeaderId is copied in, so a later change to it
                // needs another call.
                AccountLookupControl.Filter = new ChartAccountDetailRequest
                {
                    ChartHeaderId = ChartHeaderId,
                    ChdPosting = EnumsHelper.GetKeyValue(AccountType.Income), // ==0 (account must be an income account)
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true
                };
            }
        }
        /// <summary>
        /// Same flow as the vessel handler, except the chart header id comes straight from the
        /// chosen company, so no service call is made.
        /// </summary>
        private void AccountingCompanyLookup_SelectedItemChanged(AccountingCompanyPreviewViewModel accountingCompany)
        {
            if (_isInitialised && !_assignValueFromMappingDetails)
            {
                // ChartHeaderId is nulled before the company fields change, so a null selection
                // leaves no chart header.
                ChartHeaderId = null;
                CompanyAccountingId = accountingCompany != null ? accountingCompany.AccountingCompanyId : null;
                CompanyAccountingDescription = accountingCompany != null ? accountingCompany.AccountingCompanyName : null;
                CleanupAccountCodeLookup();
                // A null selection leaves the account lookup removed, but
                // IsAccountCodeLookUpVisible keeps its previous value.
                if (accountingCompany != null && accountingCompany.Entity != null)
                {
                    ChartHeaderId = accountingCompany.ChartHeaderId;
                    InitialiseAccountCodeLookup();
                    IsAccountCodeLookUpVisible = true;
                }
            }
        }
        /// <summary>
        /// After an activity change, finds the first mapping row for that activity and applies its
        /// recharge type and company, without setting the account code. It is async void, so
        /// callers continue before the mapping fetch finishes.
        /// </summary>
        private async void OnExpenseLineActivityCategoryChangedRequested(int? activityId)
        {
            // Needs initialisation and an activity id; a null activity id leaves the line
            // unchanged.
            if (_isInitialised && activityId.HasValue)
            {
                //if current expense header and entity id Account code allignment combination does not has any value
                //Get Expense Account code alignment for latest combination
                if (_mappedAccountCodeDetails == null || !_mappedAccountCodeDetails.Any())
                {
                    // Fetched once for the current VesselId and cached; a null or empty result is
                    // fetched again on the next call.
                    _mappedAccountCodeDetails = await FetchExpenseAccountCodeMappingDetailsAsync(VesselId);
                }

                if (_mappedAccountCodeDetails != null && _mappedAccountCodeDetails.Any())
                {
                    // The first row with this activity wins; category and chart header are not
                    // considered here.
                    var mappedAccountCodeDetails = _mappedAccountCodeDetails.FirstOrDefault(x => x.ActivityId == activityId.Value);
                    if (mappedAccountCodeDetails != null)
                    {
                        // autoAssignCoyId true and autoAssignAccountCode false: the company fields
                        // are filled and any current account selection is cleared.
                        SetMappedAccountCodeDetails(mappedAccountCodeDetails, true, false);
                    }
                }
            }
        }
        /// <summary>
        /// Uses only the cached mappings and fetches nothing, so it has no effect until an activity
        /// change has loaded them. A match must agree on category, the current ChartHeaderId and
        /// the current ActivityId.
        /// </summary>
        private void AssignMappedAccountDetailsBasedOnCategoryId(int? categoryId)
        {
            if (_isInitialised && _mappedAccountCodeDetails != null && _mappedAccountCodeDetails.Any() && categoryId.HasValue && ActivityId.HasValue && !string.IsNullOrWhiteSpace(ChartHeaderId))
            {
                MappedAccountCodeDetailsResponse mappedAccountCodeDetails = null;
                mappedAccountCodeDetails = _mappedAccountCodeDetails.FirstOrDefault(x => x.CategoryId == categoryId.Value && x.Chhid == ChartHeaderId && x.ActivityId == ActivityId);
                if (mappedAccountCodeDetails != null)
                {
                    // Assigns the account code from the mapping while leaving the company
                    // untouched.
                    SetMappedAccountCodeDetails(mappedAccountCodeDetails, false, true);
                }
                else
                {
                    // No matching row: the mapping flag is reset and the account selection is
                    // cleared.
                    IsAccountCodeAssignedFromMappingDetails = false;
                    if (AccountLookupControl != null && AccountLookupControl.SelectedItem != null)
                    {
                        AccountLookupControl.SelectedItem = null;
                    }
                }
            }
        }
        /// <summary>
        /// Applies a mapping row: sets the recharge type, optionally the company (autoAssignCoyId)
        /// and optionally the account code (autoAssignAccountCode). A row without RechargeType only
        /// clears the account selection.
        /// </summary>
        private void SetMappedAccountCodeDetails(MappedAccountCodeDetailsResponse mappedAccountCodeDetailsResponse, bool autoAssignCoyId, bool autoAssignAccountCode)
        {
            if (mappedAccountCodeDetailsResponse != null && mappedAccountCodeDetailsResponse.RechargeType.HasValue)
            {
                // Kept true during the assignments so that lookup handlers fired by the selections
                // below leave the fields set here alone; reset to false at the end.
                _assignValueFromMappingDetails = true;

                //Set radiobutton according to recharge type from mapping details
                if (mappedAccountCodeDetailsResponse.RechargeType.Value.ToString() == EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyType.EntityCompany))
                {
                    // The flag is set before AccountingCompanyTypeSelectedItem so the branches
                    // below see it; that property's setter then sets the same value again.
                    IsCompanyTypeSelectedEntity = false;
                    AccountingCompanyTypeSelectedItem = new Lookup
                    {
                        Identifier = EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyType.EntityCompany),
                        Description = EnumsHelper.GetDescription(CrewExpenseAccountingCompanyType.EntityCompany)
                    };
                }
                else if (mappedAccountCodeDetailsResponse.RechargeType.Value.ToString() == EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyType.CoyCompany))
                {
                    IsCompanyTypeSelectedEntity = true;
                    AccountingCompanyTypeSelectedItem = new Lookup
                    {
                        Identifier = EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyType.CoyCompany),
                        Description = EnumsHelper.GetDescription(CrewExpenseAccountingCompanyType.CoyCompany)
                    };
                }

                //Assign company Account id from mapping details
                if (!string.IsNullOrEmpty(mappedAccountCodeDetailsResponse.Coyid))
                {
                    // With the vessel type, the line's own vessel (VesselId, VesselName, CoyId) is
                    // preferred when all three are set; otherwise the company from the mapping row
                    // is used.
                    if (autoAssignCoyId && IsCompanyTypeSelectedEntity)
                    {
                        if (!string.IsNullOrWhiteSpace(VesselId) && !string.IsNullOrWhiteSpace(VesselName) && !string.IsNullOrWhiteSpace(CoyId))
                        {
                            // The guard is dropped before selecting the line's vessel, so if the
                            // lookup calls VesselLookup_SelectedItemChanged, that handler runs and
                            // fetches the chart header for CoyId.
                            _assignValueFromMappingDetails = false;
                            VesselCompanyLookup.SelectedItem = new BaseScrollItem<VesselDetailsForLookupViewModel>(
                        new VesselDetailsForLookupViewModel(
                            new VesselDetailsForLookup
                            {
                                AccountingCompanyId = CoyId,
                                VesselName = VesselName,
                                VesselId = VesselId
                            },
                            NavigationContext), NavigationContext);
                            CompanyAccountingDescription = VesselName;
                            CompanyAccountingId = CoyId;
                        }
                        else
                        {
                            // Mapping-row path: Coyid serves as both vessel id and accounting
                            // company id, and ChartHeaderId comes from the row, so no fetch is
                            // needed.
                            VesselCompanyLookup.SelectedItem = new BaseScrollItem<VesselDetailsForLookupViewModel>(
                        new VesselDetailsForLookupViewModel(
                            new VesselDetailsForLookup
                            {
                                AccountingCompanyId = mappedAccountCodeDetailsResponse.Coyid,
                                VesselName = mappedAccountCodeDetailsResponse.CoyName,
                                VesselId = mappedAccountCodeDetailsResponse.Coyid
                            },
                            NavigationContext), NavigationContext);
                            CompanyAccountingDescription = mappedAccountCodeDetailsResponse.CoyName;
                            CompanyAccountingId = mappedAccountCodeDetailsResponse.Coyid;
                            // Taken from the mapping row only in this fallback path; the
                            // line's-own-vessel path leaves the chart header to the vessel
                            // handler.
                            ChartHeaderId = mappedAccountCodeDetailsResponse.Chhid;
                        }
                    }
                    else if (autoAssignCoyId && !IsCompanyTypeSelectedEntity)
                    {
                        // Entity type: the mapping company goes into whichever company lookup
                        // exists; if neither exists, nothing is assigned.
                        if (AccountingCompanyLookup != null)
                        {
                            AccountingCompanyLookup.SelectedItem
                                = new AccountingCompanyPreviewViewModel(new AccountingCompanyPreview
                                {
                                    AccountingCompanyId = mappedAccountCodeDetailsResponse.Coyid,
                                    AccountingCompanyName = mappedAccountCodeDetailsResponse.CoyName
                                }, NavigationContext, false);
                            CompanyAccountingDescription = mappedAccountCodeDetailsResponse.CoyName;
                            CompanyAccountingId = mappedAccountCodeDetailsResponse.Coyid;
                            ChartHeaderId = mappedAccountCodeDetailsResponse.Chhid;
                        }
                        else if (AllEntityAccountingCompany != null)
                        {
                            AllEntityAccountingCompany.SelectedItem
                                = new AccountingCompanyPreviewViewModel(new AccountingCompanyPreview
                                {
                                    AccountingCompanyId = mappedAccountCodeDetailsResponse.Coyid,
                                    AccountingCompanyName = mappedAccountCodeDetailsResponse.CoyName
                                }, NavigationContext, false);
                            CompanyAccountingDescription = mappedAccountCodeDetailsResponse.CoyName;
                            CompanyAccountingId = mappedAccountCodeDetailsResponse.Coyid;
                            ChartHeaderId = mappedAccountCodeDetailsResponse.Chhid;
                        }
                    }
                    // A lookup is built whenever ChartHeaderId is set, so the account code can
                    // still be picked when autoAssignAccountCode is false.
                    if (!string.IsNullOrEmpty(ChartHeaderId))
                    {
                        InitialiseAccountCodeLookup();
                    }
                    //Assign Account Id
                    if (autoAssignAccountCode && !string.IsNullOrEmpty(ChartHeaderId))
                    {
                        // Builds the account lookup a second time, then selects the mapped account
                        // if it has both id and description; only then is the mapping flag set
                        // true.
                        InitialiseAccountCodeLookup();
                        if (!string.IsNullOrWhiteSpace(mappedAccountCodeDetailsResponse.AccId) && !string.IsNullOrWhiteSpace(mappedAccountCodeDetailsResponse.AccDescription) && AccountLookupControl != null)
                        {
                            AccountLookupControl.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                            {
                                AccountId = mappedAccountCodeDetailsResponse.AccId,
                                ChartDescription = mappedAccountCodeDetailsResponse.AccDescription
                            }, NavigationContext, false);
                            IsAccountCodeAssignedFromMappingDetails = true;
                        }
                    }
                    else
                    {
                        // Reached when account assignment was not requested or there is no chart
                        // header: the flag is reset and any current account selection cleared; if
                        // the control passes that to its callback, AccountId and
                        // AccountDescription are cleared too.
                        IsAccountCodeAssignedFromMappingDetails = false;
                        if (AccountLookupControl != null && AccountLookupControl.SelectedItem != null)
                        {
                            AccountLookupControl.SelectedItem = null;
                        }
                    }
                }
                // Also reached when Coyid is empty, in which case only the recharge type was
                // changed.
                _assignValueFromMappingDetails = false;
            }
            else
            {
                // Without a recharge type the row is not applied; only the account selection is
                // cleared.
                IsAccountCodeAssignedFromMappingDetails = false;
                if (AccountLookupControl != null && AccountLookupControl.SelectedItem != null)
                {
                    AccountLookupControl.SelectedItem = null;
                }
            }
        }
        /// <summary>
        /// Returns the mapping rows for the vessel, or null if the request is cancelled; the busy
        /// state is held for the duration of the call.
        /// </summary>
        private async Task<List<MappedAccountCodeDetailsResponse>> FetchExpenseAccountCodeMappingDetailsAsync(string vesselId)
        {
            AddIsBusy();
            List<MappedAccountCodeDetailsResponse> result = null;
            try
            {
                // The search is keyed only by vessel id.
                result = await VMService.DataService.CrewExpensesService.GetMappedAccountCodeDetails(new AccountCodeMappingSearchRequest
                {
                    VesselId = vesselId

                },
                    GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // Null after cancellation, which the caller treats like an empty result.
            return result;
        }
        /// <summary>
        /// Example, USD: Amount 600 with a limit of 500 sets the flag. Otherwise the first
        /// ConvertedValues entry whose FromCurrency matches Currency supplies ConversionRate: rate
        /// 1.1 times Amount 500 gives 550, over 500. No matching entry, no limit or no conversions
        /// gives false.
        /// </summary>
        private void UpdateIsTotalPayOutExeceeded()
        {
            if (Currency == "USD")
            {
                IsTotalPayOutExeceeded = Amount > CrewExpenseMaximumUSDPayout.Value;
            }
            else if (CrewExpenseMaximumUSDPayout.HasValue && ConvertedValues != null && ConvertedValues.Any())
            {
                // Currency codes are compared exactly, and the rate is multiplied by the current
                // unrounded Amount.
                var convertedValue = ConvertedValues.FirstOrDefault(x => x.FromCurrency == Currency);
                IsTotalPayOutExeceeded = convertedValue != null && (convertedValue.ConversionRate * Amount) > CrewExpenseMaximumUSDPayout.Value;
            }
            else
            {
                IsTotalPayOutExeceeded = false;
            }
        }
        #region ICleanup Members

        /// <summary>
        /// Releases the row: lookup controls get their own Cleanup before being dropped, selections
        /// and cached lists are cleared, and both owner delegates are set to null; base.Cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (LineCategoryListSelectedItem != null)
            {
                LineCategoryListSelectedItem.Cleanup();
                LineCategoryListSelectedItem = null;
            }
            if (LineActivityListSelectedItem != null)
            {
                LineActivityListSelectedItem.Cleanup();
                LineActivityListSelectedItem = null;
            }
            if (CurListSelectedItem != null)
            {
                CurListSelectedItem = null;
            }
            if (AccountLookupControl != null)
            {
                AccountLookupControl.Cleanup();
                AccountLookupControl = null;
            }
            if (AccountingCompanyTypeSelectedItem != null)
            {
                AccountingCompanyTypeSelectedItem = null;
            }
            if (VesselCompanyLookup != null)
            {
                VesselCompanyLookup.Cleanup();
                VesselCompanyLookup = null;
            }
            if (AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.Cleanup();
                AccountingCompanyLookup = null;
            }
            if (AccountingCompanyLookupSelectedItem != null)
            {
                AccountingCompanyLookupSelectedItem = null;
            }
            // With the delegates dropped, later checkbox, currency or date changes no longer reach
            // the owner.
            if (SelectedCheckBoxChange != null)
            {
                SelectedCheckBoxChange = null;
            }
            if (SelectedCurrencyExpenseDateChanged != null)
            {
                SelectedCurrencyExpenseDateChanged = null;
            }
            if (AllEntityAccountingCompany != null)
            {
                AllEntityAccountingCompany.Cleanup();
                AllEntityAccountingCompany = null;
            }
            CleanupAccountCodeLookup();
            if (_mappedAccountCodeDetails != null)
            {
                // The lists are cleared in place as well as dropped, which also empties them for
                // any other reference to the same list objects.
                _mappedAccountCodeDetails.Clear();
                _mappedAccountCodeDetails = null;
            }
            if (ConvertedValues != null)
            {
                ConvertedValues.Clear();
                ConvertedValues = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Clears the account selection before cleaning the control, then removes it; used when the
        /// company changes and during Cleanup.
        /// </summary>
        private void CleanupAccountCodeLookup()
        {
            if (AccountLookupControl != null)
            {
                AccountLookupControl.SelectedItem = null;
                AccountLookupControl.Cleanup();
                AccountLookupControl = null;
            }
        }
        #endregion
        /// <summary>
        /// Hooks called by the ActivityId and CategoryId setters after a real change; a partial
        /// method with no body does nothing when called.
        /// </summary>
        partial void OnActivityIdChanged();
        partial void OnCategoryIdChanged();

        /// <summary>
        /// The vessel and crew fields below are plain view data set by the owner, not stored on the
        /// entity and not marking the row dirty; VesselName, VesselId and CoyId feed the vessel
        /// branch of SetMappedAccountCodeDetails.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        public string CoyId
        {
            get { return _coyId; }
            set
            {
                _coyId = value;
                RaisePropertyChanged(() => CoyId);
            }
        }

        public string ForeName
        {
            get { return _foreName; }
            set
            {
                _foreName = value;
                RaisePropertyChanged(() => ForeName);
            }
        }

        public string SurName
        {
            get { return _surName; }
            set
            {
                _surName = value;
                RaisePropertyChanged(() => SurName);
            }
        }

        /// <summary>
        /// Category selection used by validation and SelectedLineItemDetails; setting it does not
        /// change CategoryId.
        /// </summary>
        public CrewExpenseCategory LineCategoryListSelectedItem
        {
            get { return _lineCategoryListSelectedItem; }
            set
            {
                _lineCategoryListSelectedItem = value;
                RaisePropertyChanged(() => LineCategoryListSelectedItem);
            }
        }

        /// <summary>
        /// Activity selection used by validation; setting it does not change ActivityId.
        /// </summary>
        public CrewExpenseCategory LineActivityListSelectedItem
        {
            get { return _lineActivityListSelectedItem; }
            set
            {
                _lineActivityListSelectedItem = value;
                RaisePropertyChanged(() => LineActivityListSelectedItem);
            }
        }

        /// <summary>
        /// Currency selection whose Identifier appears in SelectedLineItemDetails; it is separate
        /// from the Currency property.
        /// </summary>
        public Lookup CurListSelectedItem
        {
            get { return _curListSelectedItem; }
            set
            {
                _curListSelectedItem = value;
                RaisePropertyChanged(() => CurListSelectedItem);
            }
        }

        /// <summary>
        /// Rebuilt by InitialiseAccountCodeLookup whenever a chart header is known and removed by
        /// CleanupAccountCodeLookup; it may be null, so callers check it first.
        /// </summary>
        public ChartDetailAccountLookupControlViewModel AccountLookupControl
        {
            get { return _accountLookupControl; }
            set
            {
                _accountLookupControl = value;
                RaisePropertyChanged(() => AccountLookupControl);
            }
        }

        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set
            {
                _accountingCompanyLookup = value;
                RaisePropertyChanged(() => AccountingCompanyLookup);
            }
        }

        /// <summary>
        /// The line's amount converted to USD, used to check the payout limit.
        /// </summary>
        public List<AmountConversionDetail> ConvertedValues
        {
            get { return _convertedValues; }
            set
            {
                _convertedValues = value;
                RaisePropertyChanged(() => ConvertedValues);
            }
        }

        /// <summary>
        /// Compared with the amount in UpdateIsTotalPayOutExeceeded; setting it does not re-run
        /// that check.
        /// </summary>
        public int? CrewExpenseMaximumUSDPayout
        {
            get { return _crewExpenseMaximumUSDPayout; }
            set
            {
                _crewExpenseMaximumUSDPayout = value;
                RaisePropertyChanged(() => CrewExpenseMaximumUSDPayout);
            }
        }

        /// <summary>
        /// Key for FetchExpenseAccountCodeMappingDetailsAsync; changing it does not reset the
        /// cached mappings.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        private string _crewNationality;
        public string CrewNationality
        {
            get { return _crewNationality; }
            // MVVM Light's Set raises a notification only when the value differs, unlike the
            // hand-written setters above.
            set { Set(() => CrewNationality, ref _crewNationality, value); }
        }

        private string _crewMobisationCell;
        public string CrewMobisationCell
        {
            get { return _crewMobisationCell; }
            set { Set(() => CrewMobisationCell, ref _crewMobisationCell, value); }
        }

        private bool _isHeaderPaymentMethodSelected;
        public bool IsHeaderPaymentMethodSelected
        {
            get { return _isHeaderPaymentMethodSelected; }
            set { Set(() => IsHeaderPaymentMethodSelected, ref _isHeaderPaymentMethodSelected, value); }
        }

        /// <summary>
        /// Marks whether the row has finished loading; changes before that are not user edits.
        /// </summary>
        public void SetIsInitialised(bool isInitialised)
        {
            // The owner calls this with true after loading; until then the lookup and mapping
            // handlers ignore changes.
            _isInitialised = isInitialised;
        }

        public ExpenseDetailsViewModel(ExpenseDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has set up the wrapper, so OnInitialised can read
            // Entity and NavigationContext.
            OnInitialised();
        }
    }
}
