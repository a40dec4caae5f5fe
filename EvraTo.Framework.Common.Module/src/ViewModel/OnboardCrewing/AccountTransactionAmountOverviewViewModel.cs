/*
 * Wraps an onboard account-transaction amount entity in a bindable view model and turns it into a
 * landing-page tile. The wrapped properties read through to the entity. When an entity is present,
 * each setter runs a Changing hook, writes and marks dirty only on a real change, runs a Changed
 * hook, and then raises a notification. Every constructor ends in OnInitialised, which builds the
 * navigation parameter dictionary, fills the LandingPageDetails tile from the entity and the
 * optional account type, and caches a KPI picked from TransactionType. Clicks on the tile reach
 * ActionCommandMethod through ActionMethod, and Cleanup releases the handler, the tile and the
 * dictionary before the base cleanup.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using System.Windows;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using Input = Telerik.Windows.Controls.Input;
using Model = EvraTo.Framework.Common.Model;
using ModelMarine = EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using System.ComponentModel;
using EvraTo.Framework.Common.DataServices;
using System.Linq.Expressions;
using EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.OnboardCrewing
{
    public partial class AccountTransactionAmountOverviewViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<ModelMarine.OnboardCrewing.AccountTransactionAmountOverview>
    {
        /// <summary>
        /// Handler for tile clicks. The tile stores the ActionMethod method rather than this field,
        /// and ActionMethod reads the field at click time, so a handler assigned after construction
        /// still receives the click.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// Only the vessel-aware constructor sets this. Under the other constructors it stays null,
        /// so the "VesselName" entry in Paramters is null.
        /// </summary>
        private readonly string _vesselName;
        /// <summary>
        /// Computed once at the end of OnInitialised from the TransactionType value at that moment.
        /// Later changes to TransactionType do not recompute it.
        /// </summary>
        private EvraTo.Framework.Common.Model.KPI _accTransactionType;
        private string _vesId;
        /// <summary>
        /// Null until OnInitialised creates it. Cleanup clears it and sets it back to null.
        /// </summary>
        private Dictionary<string, object> _paramters = null;
        /// <summary>
        /// When this is Payables or Receivables, the tile shows the person (PsnId and PsnName)
        /// instead of the transaction type.
        /// </summary>
        private readonly EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountType? _accountType = null;

        #region Model Wrapper

        /// <summary>
        /// Every wrapped property below follows this pattern. With no entity, the getter returns
        /// the type's empty value and the setter does nothing at all, not even a notification.
        /// </summary>
        public string VesselId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.VesselId;
            }

            set
            {

                if (this.Entity != null)
                {
                    // The Changing hook takes the value by ref, so it can replace the incoming
                    // value before the comparison. A partial method with no body declared makes
                    // this call do nothing.
                    this.OnVesselIdChanging(ref value);
                    // Object.Equals handles null on either side. Setting null over null, or an
                    // equal value, skips the write, the dirty flag and the Changed hook.
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }
                   // Raised whenever an entity exists, even when the value was equal and nothing
                   // was written.
                   this.RaisePropertyChanged(() => VesselId); 
                }
            }
        }

        public EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType TransactionType
        {
            get
            {
                // Without an entity this falls back to the enum value 0, whichever member that is.
                return this.Entity == null ? 0 : this.Entity.TransactionType;
            }

            set
            {

                if (this.Entity != null)
                {
                    this.OnTransactionTypeChanging(ref value);
                    if (!Object.Equals(this.Entity.TransactionType, value))
                    {
                        this.Entity.TransactionType = value;
                        this.AddConditionalIsDirty();
                        this.OnTransactionTypeChanged();
                    }
                    this.RaisePropertyChanged(() => TransactionType);
                }
            }
        }

        public string TransactionTypeId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TransactionTypeId;
            }

            set
            {

                if (this.Entity != null)
                {
                    this.OnTransactionTypeIdChanging(ref value);
                    if (!Object.Equals(this.Entity.TransactionTypeId, value))
                    {
                        this.Entity.TransactionTypeId = value;
                        this.AddConditionalIsDirty();
                        this.OnTransactionTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => TransactionTypeId);
                }
            }
        }

        public string TransactionTypeName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.TransactionTypeName;
            }

            set
            {

                if (this.Entity != null)
                {
                    this.OnTransactionTypeNameChanging(ref value);
                    if (!Object.Equals(this.Entity.TransactionTypeName, value))
                    {
                        this.Entity.TransactionTypeName = value;
                        this.AddConditionalIsDirty();
                        this.OnTransactionTypeNameChanged();
                    }
                    this.RaisePropertyChanged(() => TransactionTypeName);
                }
            }
        }

        /// <summary>
        /// At initialisation the tile copies this value into DecimalValue, with null read as 0.
        /// Later edits do not update the tile.
        /// </summary>
        public decimal? Amount
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Amount;
            }

            set
            {

                if (this.Entity != null)
                {
                    this.OnAmountChanging(ref value);
                    if (!Object.Equals(this.Entity.Amount, value))
                    {
                        this.Entity.Amount = value;
                        this.AddConditionalIsDirty();
                        this.OnAmountChanged();
                    }
                    this.RaisePropertyChanged(() => Amount);
                }
            }
        }

		public DateTime? TransactionDate
		{
			get
			{
				return this.Entity == null ? null : this.Entity.TransactionDate;
			}

			set
			{

				if (this.Entity != null)
				{
					this.OnTransactionDateChanging(ref value);
					if (!Object.Equals(this.Entity.TransactionDate, value))
					{
						this.Entity.TransactionDate = value;
						this.AddConditionalIsDirty();
						this.OnTransactionDateChanged();
					}
					this.RaisePropertyChanged(() => TransactionDate);
				}
			}
		}

        /// <summary>
        /// Holds an account-type id as a string on the entity. It is independent of the
        /// _accountType enum that drives the tile.
        /// </summary>
        public string AccountTypeId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.AccountTypeId;
            }

            set
            {

                if (this.Entity != null)
                {
                    this.OnAccountTypeIdChanging(ref value);
                    if (!Object.Equals(this.Entity.AccountTypeId, value))
                    {
                        this.Entity.AccountTypeId = value;
                        this.AddConditionalIsDirty();
                        this.OnAccountTypeIdChanged();
                    }
                    this.RaisePropertyChanged(() => AccountTypeId);
                }
            }
        }

        public string Month
        {
            get
            {
                return this.Entity == null ? null : this.Entity.Month;
            }

            set
            {

                if (this.Entity != null)
                {
                    this.OnMonthChanging(ref value);
                    if (!Object.Equals(this.Entity.Month, value))
                    {
                        this.Entity.Month = value;
                        this.AddConditionalIsDirty();
                        this.OnMonthChanged();
                    }
                    this.RaisePropertyChanged(() => Month);
                }
            }
        }

        public string PsnId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PsnId;
            }

            set
            {

                if (this.Entity != null)
                {
                    this.OnPsnIdChanging(ref value);
                    if (!Object.Equals(this.Entity.PsnId, value))
                    {
                        this.Entity.PsnId = value;
                        this.AddConditionalIsDirty();
                        this.OnPsnIdChanged();
                    }
                    this.RaisePropertyChanged(() => PsnId);
                }
            }
        }


        public string PsnName
        {
            get
            {
                return this.Entity == null ? null : this.Entity.PsnName;
            }

            set
            {

                if (this.Entity != null)
                {
                    this.OnPsnNameChanging(ref value);
                    if (!Object.Equals(this.Entity.PsnName, value))
                    {
                        this.Entity.PsnName = value;
                        this.AddConditionalIsDirty();
                        this.OnPsnNameChanged();
                    }
                    this.RaisePropertyChanged(() => PsnName);
                }
            }
        }

        /// <summary>
        /// Without an entity this reads as false, which cannot be told apart from a stored false.
        /// </summary>
        public bool IsDeduction
        {
            get
            {
                return this.Entity == null ? false : this.Entity.IsDeduction;
            }

            set
            {

                if (this.Entity != null)
                {
                    this.OnIsDeductionChanging(ref value);
                    if (!Object.Equals(this.Entity.IsDeduction, value))
                    {
                        this.Entity.IsDeduction = value;
                        this.AddConditionalIsDirty();
                        this.OnIsDeductionChanged();
                    }
                    this.RaisePropertyChanged(() => IsDeduction);
                }
            }
        }

        #endregion

        #region Instantiable Methods

        /// <summary>
        /// Read-only. Its only writer is the assignment of _accTransactionType in OnInitialised.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI AccTransactionType
        {
            get { return _accTransactionType; }
        }

        /// <summary>
        /// A vessel id kept on the view model, separate from the entity's VesselId. OnInitialised
        /// copies it into Paramters only when it builds a new dictionary.
        /// </summary>
        public string VesId
        {
            get { return _vesId; }
            set
            {
                Set(() => VesId, ref _vesId, value);
            }
        }

        /// <summary>
        /// Worked out from TransactionType on every read. It does not cache the text.
        /// </summary>
        public string TransactionTypeDescription
        {
            get { return TransactionType.GetDescription(); }
        }

        /// <summary>
        /// OnInitialised fills this only when it is still null, so a dictionary assigned beforehand
        /// is kept as it is.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get
            {
                return _paramters;
            }
            set
            {
                Set(() => Paramters, ref _paramters, value);
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Starts from a new, empty entity. This is the only constructor that calls OnCreated, and
        /// it does so before OnInitialised. VesId, the vessel name and the account type stay null
        /// here, so the tile is built from TransactionType alone.
        /// </summary>
        public AccountTransactionAmountOverviewViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ModelMarine.OnboardCrewing.AccountTransactionAmountOverview(), context, true, isStartMarkingDirty, true)
        {
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// VesId, _vesselName and _accountType must be assigned before OnInitialised runs, because
        /// it reads all three. Assigning them afterwards would leave the dictionary and the tile
        /// without them.
        /// </summary>
        public AccountTransactionAmountOverviewViewModel(ModelMarine.OnboardCrewing.AccountTransactionAmountOverview entity, string vesselId, string vesselName, INavigationContext context, EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountType? accountType = null)
            : base(entity, context, true, false, true)
        {
            _vesselName = vesselName;
            // Goes through the VesId setter and its Set helper rather than writing _vesId
            // directly.
            VesId = vesselId;
            _accountType = accountType;
            this.OnInitialised();
        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true.
        /// </summary>
        public AccountTransactionAmountOverviewViewModel(ModelMarine.OnboardCrewing.AccountTransactionAmountOverview entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the other constructors pass true.
        /// </summary>
        public AccountTransactionAmountOverviewViewModel(ModelMarine.OnboardCrewing.AccountTransactionAmountOverview entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        #endregion

        #region Partial Methods
        /// <summary>
        /// Only the parameterless-entity constructor calls this.
        /// </summary>
        partial void OnCreated();
        #endregion

        /// <summary>
        /// Unlike the property getters, this method reads Entity members directly. The constructors
        /// that take an entity therefore expect it to be non-null.
        /// </summary>
        private void OnInitialised()
        {
            // "IsVesselClickedKey" is always true. "VesselId" and "VesselName" hold whatever VesId
            // and _vesselName contain at this point, which may be null.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>()
                {
                    {"VesselId",VesId},
                    { "VesselName", _vesselName },
                    { "IsVesselClickedKey", true }
                };
            }


            // Example: with _accountType set to Payables, Id is PsnId and Description is PsnName.
            // With no account type and an empty or blank TransactionTypeId, Id comes from
            // TransactionType.GetKeyValue() and Description from GetDescription(). An Amount of
            // 12.5 gives a DecimalValue of 12.5, and a null Amount gives 0.
            AccountTransactionType = new LandingPageDetails()
            {
                DecimalValue = System.Convert.ToDouble(Amount ?? 0),
                Id = _accountType.HasValue && (_accountType.Value == EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountType.Payables || _accountType.Value == EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountType.Receivables) ? Entity.PsnId : string.IsNullOrWhiteSpace(Entity.TransactionTypeId) ? TransactionType.GetKeyValue() : Entity.TransactionTypeId,
                CommandData = ActionMethod,
                ParametersData = Paramters,
                Description = _accountType.HasValue && (_accountType.Value == EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountType.Payables || _accountType.Value == EvraTo.DataServices.Shared.Enumerations.Vessel.OBAccountType.Receivables) ? Entity.PsnName : TransactionType.GetDescription()
            };

            // Type takes the supplied account type, which is Payables, Receivables or any other
            // value. Only without one does it fall back to the entity's transaction type.
            if (_accountType.HasValue)
            {
                AccountTransactionType.Type = _accountType;
            }
            else
            {
                AccountTransactionType.Type = TransactionType;
            }
            // Runs after the tile is built and stores a snapshot of the current TransactionType's
            // KPI.
            _accTransactionType = GetKPIForTransactionType();
        }


        /// <summary>
        /// The tile's command target. If no handler is assigned, the null-conditional call makes
        /// the click a no-op.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            ActionCommandMethod?.Invoke(details);
        }

        /// <summary>
        /// Maps a transaction type to a KPI. BestEmergency goes to OperationalCost,
        /// OperationalCostSupplies and CrewRelatedCharges. BestSMCAuditHygiene goes to
        /// PortPreparation. BestDrills goes to PortAgency and PortAgencyVendor. BestSMCAudit goes
        /// to Logistics and LogisticsSupplies. BestInspection goes to CrewRelatedIncome and
        /// CrewRelatedExpenses. Every other case returns None.
        /// </summary>
        public EvraTo.Framework.Common.Model.KPI GetKPIForTransactionType()
        {
            // Every branch overwrites this starting value, so it matters only as a definite
            // assignment.
            EvraTo.Framework.Common.Model.KPI kpi = EvraTo.Framework.Common.Model.KPI.None;

            switch (TransactionType)
            {
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.None:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.Income:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                // The operational-cost pair and CrewRelatedCharges share BestEmergency, so one KPI
                // can stand for several transaction types.
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.OperationalCost:
                    kpi = EvraTo.Framework.Common.Model.KPI.BestEmergency;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.PortPreparation:
                    kpi = EvraTo.Framework.Common.Model.KPI.BestSMCAuditHygiene;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.Balance:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.PortAgency:
                    kpi = EvraTo.Framework.Common.Model.KPI.BestDrills;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.OperationalCostSupplies:
                    kpi = EvraTo.Framework.Common.Model.KPI.BestEmergency;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.PortAgencyVendor:
                    kpi = EvraTo.Framework.Common.Model.KPI.BestDrills;
                    break;
                // For example, a TransactionType of Logistics or LogisticsSupplies returns
                // BestSMCAudit.
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.Logistics:
                    kpi = EvraTo.Framework.Common.Model.KPI.BestSMCAudit;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.LogisticsSupplies:
                    kpi = EvraTo.Framework.Common.Model.KPI.BestSMCAudit;
                    break;
                // CrewRelatedIncome and CrewRelatedExpenses both map to BestInspection, even
                // though one is income and the other expense.
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.CrewRelatedIncome:
                    kpi = EvraTo.Framework.Common.Model.KPI.BestInspection;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.CrewRelatedCharges:
                    kpi = EvraTo.Framework.Common.Model.KPI.BestEmergency;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.FlightFare:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.CrewRelatedExpenses:
                    kpi = EvraTo.Framework.Common.Model.KPI.BestInspection;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.CarTaxi:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.BankCharges:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.Others:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.MlcLiabilities:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.ClosingBalance:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.RepatriationFlightFare:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.ProvisionOfMedicalCare:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.IncomeFromServices:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.StoresandProvisions:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.CurrencyExchange:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.BasicWages:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.Overtime:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.Leave:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.Travel:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.Prospective:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;//Prospective
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.Miscellaneous:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;//Miscellaneous
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.LiveryCharges:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;//Livery
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.HRAForms:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;//HRAForms
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.Hospitalization:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;//Hospitalization
                case EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType.OutstandingReceivables:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;//OutstandingReceivables
                // Catches any value not listed above, such as a member not named in this switch or
                // an integer cast to the enum, and returns None.
                default:
                    kpi = EvraTo.Framework.Common.Model.KPI.None;
                    break;
            }

            return kpi;
        }


        /// <summary>
        /// Detaches the click handler first, so the tile cannot reach a handler while being torn
        /// down. It then cleans up the tile and empties and drops the dictionary before the base
        /// cleanup. The AccountTransactionType reference and the cached KPI are left in place.
        /// </summary>
        public override void Cleanup()
        {
            if (this.ActionCommandMethod != null)
            {
                this.ActionCommandMethod = null;
            }
            if (this.AccountTransactionType != null)
            {
                this.AccountTransactionType.Cleanup();
            }
            if (_paramters != null)
            {
                // Writes the backing field directly rather than the Paramters setter, so this
                // raises no property notification. Anything else holding this dictionary sees it
                // emptied.
                _paramters.Clear();
                _paramters = null;
            }

            base.Cleanup();
        }
        /// <summary>
        /// Hook pairs for each wrapped property. Changing receives the value by ref before
        /// comparison. Changed runs only after the entity has been written and the dirty flag
        /// added.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnTransactionTypeChanging(ref EvraTo.DataServices.Shared.Enumerations.Vessel.OBTransactionType value);
        partial void OnTransactionTypeChanged();
        partial void OnTransactionTypeIdChanging(ref string value);
        partial void OnTransactionTypeIdChanged();
        partial void OnTransactionTypeNameChanging(ref string value);
        partial void OnTransactionTypeNameChanged();
        partial void OnAmountChanging(ref decimal? value);
        partial void OnAmountChanged();
        partial void OnTransactionDateChanging(ref DateTime? value);
        partial void OnTransactionDateChanged();
        partial void OnAccountTypeIdChanging(ref string value);
        partial void OnAccountTypeIdChanged();
        partial void OnMonthChanging(ref string value);
        partial void OnMonthChanged();
        partial void OnPsnIdChanging(ref string value);
        partial void OnPsnIdChanged();
        partial void OnPsnNameChanging(ref string value);
        partial void OnPsnNameChanged();
        partial void OnIsDeductionChanging(ref bool value);
        partial void OnIsDeductionChanged();

        private LandingPageDetails _accountTransactionType;

        /// <summary>
        /// Replaced once per OnInitialised call. The setter raises a notification on every
        /// assignment, even when the same reference is assigned again, unlike the Set helper that
        /// VesId and Paramters use.
        /// </summary>
        public LandingPageDetails AccountTransactionType
        {
            get { return _accountTransactionType; }
            set
            {
                _accountTransactionType = value;
                RaisePropertyChanged(() => AccountTransactionType);
            }
        }

    }
}
