/*
 * Wraps an OBCrewBankingDetails entity for WPF binding: each entity-backed property reads from and
 * writes to the wrapped entity, marks the wrapper dirty only when the value really changes, and
 * raises change notification on every set while an entity is present. Several view-only flags kept
 * in fields (IsBeneficiary, IsFromAllotment and the pay-centre settings) decide which validation
 * rules fail, and IsBeneficiary also clears whichever allottee field no longer applies.
 * CreateValidations registers the base rules. SetPayCentreValidations adds bank-code and branch
 * rules based on PayCentreId and IsInAPS as they stand when it runs, so those must be set first.
 * Saving goes through ExecuteSave, which hands the entity to the onboard crew data service and
 * rewraps the service's success flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Shared.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Class;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OBCrewBankingDetailsViewModel : BaseEntityWrapper<OBCrewBankingDetails>
    {
        bool _isInitialLoad = true;

        #region Properties
        /// <summary>
        /// Every entity-backed property below follows this shape. When no entity is wrapped, the
        /// getter returns the type's default (null, false or default value) and the setter does
        /// nothing at all, not even notify. With an entity, object.Equals compares old and new so
        /// AddConditionalIsDirty runs only on a real change, yet RaisePropertyChanged fires on
        /// every set, so bindings are refreshed even when the same value is written again.
        /// </summary>
        [WpfDispatcher]
        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        [WpfDispatcher]
        public string AllotmentId
        {
            get
            {
                return Entity == null ? null : Entity.AllotmentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AllotmentId, value))
                    {
                        Entity.AllotmentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AllotmentId);
                }
            }
        }

        /// <summary>
        /// Free-text allottee. It is cleared through this setter, and so marks the wrapper dirty,
        /// when IsBeneficiary turns true, and the AlloteeName rule requires it only while
        /// IsBeneficiary is false.
        /// </summary>
        [WpfDispatcher]
        public string AlloteeName
        {
            get
            {
                return Entity == null ? null : Entity.AlloteeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AlloteeName, value))
                    {
                        Entity.AlloteeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AlloteeName);
                }
            }
        }

        /// <summary>
        /// Checked together with BankId and CountryId by the BankName rule in CreateValidations: a
        /// name is needed only when no BankId is set, and a typed name must be longer than two
        /// characters after trimming when a country is chosen.
        /// </summary>
        [WpfDispatcher]
        public string BankName
        {
            get
            {
                return Entity == null ? null : Entity.BankName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankName, value))
                    {
                        Entity.BankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankName);
                }
            }
        }

        [WpfDispatcher]
        public string Country
        {
            get
            {
                return Entity == null ? null : Entity.Country;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Country, value))
                    {
                        Entity.Country = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Country);
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, the incoming value is first passed by reference to
        /// OnAmountChanging and rounded to two decimals, so both the equality check and the stored
        /// value use the rounded figure. Writing 10.126 stores 10.13; writing 10.13 afterwards is
        /// then no change and leaves the dirty state untouched, though a notification is still
        /// raised.
        /// </summary>
        [WpfDispatcher]
        public float? Amount
        {
            get
            {
                return Entity == null ? default(float?) : Entity.Amount;
            }
            set
            {
                if (Entity != null)
                {
                    OnAmountChanging(ref value);
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        /// <summary>
        /// This is the only entity setter with a side effect beyond dirty marking. On a real change
        /// it calls OnIsActiveChanged after AddConditionalIsDirty, so an IsActiveChange callback
        /// already sees the new value, and the callback runs before the property change
        /// notification.
        /// </summary>
        [WpfDispatcher]
        public bool IsActive
        {
            get
            {
                return Entity == null ? false : Entity.IsActive;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                        OnIsActiveChanged();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
                
            }
        }

        /// <summary>
        /// Required in every case by CreateValidations; blank or whitespace-only text fails.
        /// </summary>
        [WpfDispatcher]
        public string Description
        {
            get
            {
                return Entity == null ? null : Entity.Description;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        [WpfDispatcher]
        public bool IsFixedAllotment
        {
            get
            {
                return Entity == null ? false : Entity.IsFixedAllotment;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFixedAllotment, value))
                    {
                        Entity.IsFixedAllotment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFixedAllotment);
                }
            }
        }

        /// <summary>
        /// Nullable, so unlike the plain bool properties it can tell unset (null) apart from false;
        /// with no entity the getter also returns null.
        /// </summary>
        [WpfDispatcher]
        public bool? IsSalaryAccount
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.IsSalaryAccount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSalaryAccount, value))
                    {
                        Entity.IsSalaryAccount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSalaryAccount);
                }
            }
        }

        [WpfDispatcher]
        public int? DeductionPriority
        {
            get
            {
                return Entity == null ? default(int?) : Entity.DeductionPriority;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DeductionPriority, value))
                    {
                        Entity.DeductionPriority = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeductionPriority);
                }
            }
        }

        /// <summary>
        /// Required only while IsFromAllotment is true; otherwise the CrewId rule accepts blank.
        /// </summary>
        [WpfDispatcher]
        public string CrewId
        {
            get
            {
                return Entity == null ? null : Entity.CrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Required unconditionally by CreateValidations.
        /// </summary>
        [WpfDispatcher]
        public string AccountNumber
        {
            get
            {
                return Entity == null ? null : Entity.AccountNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountNumber, value))
                    {
                        Entity.AccountNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountNumber);
                }
            }
        }

        /// <summary>
        /// When this is set, a blank BankName passes validation, since the BankName rule only
        /// demands a name when BankId is also blank.
        /// </summary>
        [WpfDispatcher]
        public string BankId
        {
            get
            {
                return Entity == null ? null : Entity.BankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankId, value))
                    {
                        Entity.BankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankId);
                }
            }
        }

        [WpfDispatcher]
        public string BankIBANCode
        {
            get
            {
                return Entity == null ? null : Entity.BankIBANCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankIBANCode, value))
                    {
                        Entity.BankIBANCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankIBANCode);
                }
            }
        }

        /// <summary>
        /// Gets a required rule only if SetPayCentreValidations ran with the one PayCentreId it
        /// checks for, and that rule fails only while IsPayCentreValidation is true.
        /// </summary>
        [WpfDispatcher]
        public string BankShortCode
        {
            get
            {
                return Entity == null ? null : Entity.BankShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankShortCode, value))
                    {
                        Entity.BankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankShortCode);
                }
            }
        }

        /// <summary>
        /// Required by CreateValidations; a non-blank value also enables the BankName length check
        /// when BankId is blank.
        /// </summary>
        [WpfDispatcher]
        public string CountryId
        {
            get
            {
                return Entity == null ? null : Entity.CountryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CountryId, value))
                    {
                        Entity.CountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CountryId);
                }
            }
        }

        /// <summary>
        /// Gets a required rule only if SetPayCentreValidations ran while IsInAPS was true, and
        /// that rule fails only while IsPayCentreValidation is true.
        /// </summary>
        [WpfDispatcher]
        public string BankBranch
        {
            get
            {
                return Entity == null ? null : Entity.BankBranch;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankBranch, value))
                    {
                        Entity.BankBranch = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankBranch);
                }
            }
        }

        [WpfDispatcher]
        public string BankAddress
        {
            get
            {
                return Entity == null ? null : Entity.BankAddress;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankAddress, value))
                    {
                        Entity.BankAddress = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankAddress);
                }
            }
        }

        [WpfDispatcher]
        public string BankCity
        {
            get
            {
                return Entity == null ? null : Entity.BankCity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankCity, value))
                    {
                        Entity.BankCity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankCity);
                }
            }
        }

        [WpfDispatcher]
        public string BankPostalCode
        {
            get
            {
                return Entity == null ? null : Entity.BankPostalCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BankPostalCode, value))
                    {
                        Entity.BankPostalCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BankPostalCode);
                }
            }
        }

        [WpfDispatcher]
        public string CorrespondentInstructions
        {
            get
            {
                return Entity == null ? null : Entity.CorrespondentInstructions;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CorrespondentInstructions, value))
                    {
                        Entity.CorrespondentInstructions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CorrespondentInstructions);
                }
            }
        }

        [WpfDispatcher]
        public string ForwardInstructions
        {
            get
            {
                return Entity == null ? null : Entity.ForwardInstructions;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ForwardInstructions, value))
                    {
                        Entity.ForwardInstructions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ForwardInstructions);
                }
            }
        }

        [WpfDispatcher]
        public string CurrencyCode
        {
            get
            {
                return Entity == null ? null : Entity.CurrencyCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyCode, value))
                    {
                        Entity.CurrencyCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyCode);
                }
            }
        }

        /// <summary>
        /// Counterpart of AlloteeName: cleared when IsBeneficiary turns false and required only
        /// while IsBeneficiary is true, so each toggle empties the field that no longer applies.
        /// </summary>
        [WpfDispatcher]
        public string CrewNOKId
        {
            get
            {
                return Entity == null ? null : Entity.CrewNOKId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewNOKId, value))
                    {
                        Entity.CrewNOKId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewNOKId);
                }
            }
        }

        [WpfDispatcher]
        public string SetId
        {
            get
            {
                return Entity == null ? null : Entity.SetId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        /// <summary>
        /// Stored as text. SelectedAccountCurrency resolves it to a Lookup and writes back through
        /// this setter, so picking a currency marks the wrapper dirty just as typing one would.
        /// Required by CreateValidations.
        /// </summary>
        [WpfDispatcher]
        public string AccountCurrency
        {
            get
            {
                return Entity == null ? null : Entity.AccountCurrency;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCurrency, value))
                    {
                        Entity.AccountCurrency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCurrency);
                }
            }
        }

        /// <summary>
        /// Non-nullable, so with no entity the getter returns default(DateTime), which is
        /// DateTime.MinValue, rather than null.
        /// </summary>
        [WpfDispatcher]
        public DateTime TransactionMonth
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.TransactionMonth;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionMonth, value))
                    {
                        Entity.TransactionMonth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionMonth);
                }
            }
        }

        [WpfDispatcher]
        public string OahId
        {
            get
            {
                return Entity == null ? null : Entity.OahId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OahId, value))
                    {
                        Entity.OahId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OahId);
                }
            }
        }

        [WpfDispatcher]
        public string TransactionId
        {
            get
            {
                return Entity == null ? null : Entity.TransactionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TransactionId, value))
                    {
                        Entity.TransactionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionId);
                }
            }
        }

        [WpfDispatcher]
        public bool IsDeleted
        {
            get
            {
                return Entity == null ? false : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        [WpfDispatcher]
        public bool? IsFromHtmlWebApp
        {
            get
            {
                return Entity == null ? default(bool?) : Entity.IsFromHtmlWebApp;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsFromHtmlWebApp, value))
                    {
                        Entity.IsFromHtmlWebApp = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsFromHtmlWebApp);
                }
            }
        }

        [WpfDispatcher]
        public bool IsAllotmentDeleted
        {
            get
            {
                return Entity == null ? false : Entity.IsAllotmentDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAllotmentDeleted, value))
                    {
                        Entity.IsAllotmentDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAllotmentDeleted);
                }
            }
        }

        /// <summary>
        /// Audit fields such as this one and UpdatedBy also go through AddConditionalIsDirty, so
        /// writing them marks the wrapper dirty like any user edit.
        /// </summary>
        [WpfDispatcher]
        public DateTime? UpdatedOn
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.UpdatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }

        [WpfDispatcher]
        public string UpdatedBy
        {
            get
            {
                return Entity == null ? null : Entity.UpdatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        #endregion

        /// <summary>
        /// Single public callback invoked by OnIsActiveChanged. Assigning it with = replaces any
        /// earlier handler, while += combines handlers; if it is left null, an IsActive change
        /// simply skips it.
        /// </summary>
        public Action IsActiveChange;

        #region Constructor

        /// <summary>
        /// Wraps a caller-supplied entity; if that entity is null, all entity-backed getters return
        /// defaults and their setters are ignored. OnInitialised runs after the base constructor
        /// has received the entity and context.
        /// </summary>
        public OBCrewBankingDetailsViewModel(OBCrewBankingDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a new, empty OBCrewBankingDetails, so Entity is not null and every setter
        /// takes effect. It also differs from the other constructor by passing true as the third
        /// base argument.
        /// </summary>
        public OBCrewBankingDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OBCrewBankingDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Rounds a present value to two decimals by widening it to double, applying Math.Round
        /// with its default midpoint-to-even rule, and narrowing back to float; null passes through
        /// unchanged. Because the float is widened first, a value typed as 2.675 is held in binary
        /// slightly below that and becomes 2.67.
        /// </summary>
        private void OnAmountChanging(ref float? value)
        {
            if (value.HasValue)
            {
                value = (float)(Math.Round(value.GetValueOrDefault(), 2));
            }
        }

        private void OnIsActiveChanged()
        {
            if (IsActiveChange != null)
            {
                IsActiveChange();
            }
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Sends the entity to SaveOBCrewAllotmentDetails with the caller's cancellation token and
        /// converts the boolean response into the wrapper's typed response. Result is the same
        /// entity instance that was passed in, and only OperationSuccess is carried over from the
        /// service. If the service returns null, so does this method, and the caller gets no
        /// response object at all.
        /// </summary>
        protected override async Task<UpdateResponse<OBCrewBankingDetails>> ExecuteSave(OBCrewBankingDetails entity, System.Threading.CancellationToken token)
        {
            UpdateResponse<bool> response = await VMService.DataService.VesselOnboardCrewService.SaveOBCrewAllotmentDetails(entity,token);
            // A non-null response is rewrapped even when OperationSuccess is false, so callers
            // must check that flag and not only test for null.
            if (response != null)
            {
                return new UpdateResponse<OBCrewBankingDetails>()
                {
                    Result = entity,
                    OperationSuccess = response.OperationSuccess
                };
            }
            return null;
        }
        #endregion
        /// <summary>
        /// View-only flag kept outside the entity, so toggling it never marks the wrapper dirty by
        /// itself; only the field clearing in IsBeneficiaryChanged does.
        /// </summary>
        private bool _isBeneficiary;
        public bool IsBeneficiary
        {
            get
            {
                return _isBeneficiary;
            }
            set
            {
                if (_isBeneficiary !=value)
                {
                    _isBeneficiary = value;
                    IsBeneficiaryChanged();
                }

                RaisePropertyChanged(() => IsBeneficiary);
            }
        }
        /// <summary>
        /// Runs only on a real toggle, before notification. True clears the free-text AlloteeName
        /// and false clears CrewNOKId, matching the rules in CreateValidations that require
        /// CrewNOKId only when true and AlloteeName only when false. Clearing goes through the
        /// property setters, so it marks the wrapper dirty and notifies.
        /// </summary>
        private void IsBeneficiaryChanged()
        {
            if (IsBeneficiary)
            {
                AlloteeName = null;
            }
            else
            {
                CrewNOKId = null;
            }
        }
        /// <summary>
        /// Switches the CrewId rule on. Its setter, like those of IsFBWAlreadyExists and the
        /// pay-centre properties, has no equality check and raises notification on every write.
        /// </summary>
        private bool _isFromAllotment;
        public bool IsFromAllotment
        {
            get
            {
                return _isFromAllotment;
            }
            set
            {
                _isFromAllotment = value;
                RaisePropertyChanged(() => IsFromAllotment);
            }
        }
        private bool _isFBWAlreadyExists;
        public bool IsFBWAlreadyExists
        {
            get
            {
                return _isFBWAlreadyExists;
            }
            set
            {
                _isFBWAlreadyExists = value;
                RaisePropertyChanged(() => IsFBWAlreadyExists);
            }
        }
        /// <summary>
        /// Registers one rule per property via AddPropertyValidation. Each lambda reads the
        /// properties when it is invoked, not when it is registered, so the rules that consult
        /// IsFromAllotment or IsBeneficiary follow those flags as they change. A rule returns a
        /// message when the value fails.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => CrewId, () =>
            {
                if (string.IsNullOrWhiteSpace(CrewId) && IsFromAllotment)
                {
                    return "Crew cannot be blank.";
                }
                return null;
            });
            AddPropertyValidation(() => CrewNOKId, () =>
            {
                if (string.IsNullOrWhiteSpace(CrewNOKId) && IsBeneficiary)
                {
                    return "Beneficiary/Allotee cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => AlloteeName, () =>
            {
                if (string.IsNullOrWhiteSpace(AlloteeName) && !IsBeneficiary)
                {
                    return "Beneficiary/Allotee cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => Description, () =>
            {
                if (string.IsNullOrWhiteSpace(Description))
                {
                    return "Description cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => AccountNumber, () =>
            {
                if (string.IsNullOrWhiteSpace(AccountNumber))
                {
                    return "Account number cannot be blank.";
                }
                return null;
            });

            AddPropertyValidation(() => CountryId, () =>
            {
                if (string.IsNullOrWhiteSpace(CountryId))
                {
                    return "Country cannot be blank.";
                }
                return null;
            });

            // Three cases. No name and no BankId fails. A typed name with no BankId but with a
            // CountryId fails when its trimmed length is two or less, so " AB " fails but "ABC"
            // passes. Any other combination passes, including a name with a BankId.
            AddPropertyValidation(() => BankName, () =>
              {
                  string errorMessage = string.Empty;
                  if (string.IsNullOrWhiteSpace(BankName) && string.IsNullOrWhiteSpace(BankId))
                  {
                      return "Bank name cannot be blank.";
                  }
                  else if (!string.IsNullOrWhiteSpace(BankName) && string.IsNullOrWhiteSpace(BankId) && !string.IsNullOrWhiteSpace(CountryId))
                  {
                      if (BankName.Trim().Length <= 2)
                      {
                          return "Bank name should be greater than 2 characters.";
                      }
                  }
                  return errorMessage;
              });

            AddPropertyValidation(() => AccountCurrency, () =>
            {
                if (string.IsNullOrWhiteSpace(AccountCurrency))
                {
                    return "Currency cannot be blank.";
                }
                return null;
            });
        }

        /// <summary>
        /// Cached Lookup for AccountCurrency; the getter keeps it in step with the text instead of
        /// trusting the field.
        /// </summary>
        private Lookup _selectedAccountCurrency;
        public Lookup SelectedAccountCurrency
        {
            // A blank AccountCurrency clears the cache and returns null. Otherwise the cache
            // service is queried only when nothing is cached or the cached LookupText differs: a
            // cached "EUR" with AccountCurrency now "USD" triggers a new lookup, while repeated
            // reads with "USD" reuse the cached object.
            get
            {
                if (string.IsNullOrWhiteSpace(AccountCurrency))
                {
                    _selectedAccountCurrency = null;
                }
                else if (_selectedAccountCurrency == null || _selectedAccountCurrency.LookupText != AccountCurrency)
                {
                    _selectedAccountCurrency = VMService.LookupCacheService.GetLookupByLookupText(LookupType.Currency, AccountCurrency);
                }
                return _selectedAccountCurrency;
            }
            // Stores the chosen Lookup and pushes its LookupText (or null) into AccountCurrency,
            // whose setter handles dirty marking and its own notification. The getter then keeps
            // this cached object because its text now matches.
            set
            {
                _selectedAccountCurrency = value;
                AccountCurrency = value == null ? null : value.LookupText;
                RaisePropertyChanged(() => SelectedAccountCurrency);
            }
        }

        private string _contractId;

        #region PaycentreValidations
        /// <summary>
        /// Pay-centre context set from outside: PayCentreId and IsInAPS decide which rules
        /// SetPayCentreValidations adds, and IsPayCentreValidation decides whether those rules
        /// fail.
        /// </summary>
        private string _payCentreId;
        private bool? _isInAPS;
        private bool? _isShipManOfficePayCentre;
        private bool _isPayCentreValidation;

        /// <summary>
        /// Reads PayCentreId and IsInAPS once, when called, so both must be set beforehand; later
        /// changes to them do not add or remove rules. The added rules check IsPayCentreValidation
        /// when they are evaluated, so that flag can be switched on or off after this call.
        /// </summary>
        public void SetPayCentreValidations()
        {
            // Exact, case-sensitive match against one fixed pay centre id; any other id, or a
            // blank one, adds no swift-code rule.
            if (!string.IsNullOrWhiteSpace(PayCentreId) && PayCentreId.Equals("GLAS00000001"))
            {
                AddPropertyValidation(() => BankShortCode, () =>
                {
                    if (IsPayCentreValidation && string.IsNullOrWhiteSpace(BankShortCode))
                    {
                        return "Swift code cannot be blank.";
                    }
                    return null;
                });
            }

            // GetValueOrDefault turns a null IsInAPS into false, so only an explicit true adds the
            // branch rule.
            if (IsInAPS.GetValueOrDefault())
            {
                AddPropertyValidation(() => BankBranch, () =>
                {
                    if (IsPayCentreValidation && string.IsNullOrWhiteSpace(BankBranch))
                    {
                        return "Bank branch cannot be blank.";
                    }
                    return null;
                });
            }
        }
        #endregion

        /// <summary>
        /// Like IsInAPS and IsPayCentreValidation, this is held in a field rather than on the
        /// entity, so setting it never marks the wrapper dirty.
        /// </summary>
        public string PayCentreId
        {
            get { return _payCentreId; }
            set
            {
                _payCentreId = value;
                RaisePropertyChanged(() => PayCentreId);
            }
        }

        public bool? IsInAPS
        {
            get { return _isInAPS; }
            set
            {
                _isInAPS = value;
                RaisePropertyChanged(() => IsInAPS);
            }
        }

        public bool IsPayCentreValidation
        {
            get { return _isPayCentreValidation; }
            set
            {
                _isPayCentreValidation = value;
                RaisePropertyChanged(() => IsPayCentreValidation);
            }
        }
    }
}
