/*
 * Wraps one onboard crew account transaction amount record as a bindable view model and turns it
 * into a LandingPageDetails tile for a landing page. Each entity property passes reads and writes
 * through to the wrapped entity. A write that changes the value calls AddConditionalIsDirty.
 * OnInitialised runs at the end of every constructor that takes an entity or creates one. It
 * builds the shared parameter dictionary and the tile, and picks a KPI from the transaction type.
 * A tile click goes through ActionMethod to the ActionCommandMethod callback. Cleanup clears that
 * callback and the dictionary before the base cleanup.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System.Collections.Generic;
    using EvraTo.Contracts.Custom.CrewOnBoard;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using System;
    using AccountTransactionAmountOverview = EvraTo.Framework.Common.Model.Marine.OnboardCrewing.AccountTransactionAmountOverview;

    public partial class AccountTransactionAmountOverviewViewModel : BaseEntityWrapper<AccountTransactionAmountOverview>
    {
        /// <summary>
        /// Wraps an existing entity and passes isStartMarkingDirty on to the base. No vessel id,
        /// vessel name or account type is set here, so the tile's parameters hold null vessel
        /// values and the tile uses the transaction-type branch.
        /// </summary>
        public AccountTransactionAmountOverviewViewModel(AccountTransactionAmountOverview entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Same as the constructor above, with isStartMarkingDirty fixed to true.
        /// </summary>
        public AccountTransactionAmountOverviewViewModel(AccountTransactionAmountOverview entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Public callback field rather than an event. ActionMethod reads it only when a tile
        /// command runs, so a handler assigned after construction still receives clicks. Cleanup
        /// sets it back to null.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        #region Fields
        private string _vesselName;
        /// <summary>
        /// Assigned once at the end of OnInitialised from GetKPIForTransactionType, using the
        /// entity's transaction type at that moment.
        /// </summary>
        private KPI _accTransactionType;
        private string _vesId;
        private Dictionary<string, object> _paramters;
        /// <summary>
        /// Set only by the vessel constructor. When it is Captain or EngineRoom, the tile shows the
        /// person's id and name instead of the transaction type.
        /// </summary>
        private OBAccountType? _accountType;
        #endregion
        #region Properties
        /// <summary>
        /// Every entity-backed property below follows one pattern. With a null Entity the getter
        /// returns null or a default, and the setter does nothing at all. AddConditionalIsDirty
        /// runs only when Equals finds a real change, yet the change notification is raised on
        /// every set.
        /// </summary>
        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public OBTransactionType TransactionType
        {
            // The null-coalescing yields the enum's zero value when there is no entity, because
            // the property itself is not nullable.
            get { return Entity?.TransactionType ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionType, value))
                    {
                        Entity.TransactionType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionType);
                }
            }
        }
        public string TransactionTypeId
        {
            get { return Entity?.TransactionTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionTypeId, value))
                    {
                        Entity.TransactionTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionTypeId);
                }
            }
        }
        public string TransactionTypeName
        {
            get { return Entity?.TransactionTypeName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionTypeName, value))
                    {
                        Entity.TransactionTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionTypeName);
                }
            }
        }
        public decimal? Amount
        {
            get { return Entity?.Amount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }
        public DateTime? TransactionDate
        {
            get { return Entity?.TransactionDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionDate, value))
                    {
                        Entity.TransactionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionDate);
                }
            }
        }
        public string AccountTypeId
        {
            get { return Entity?.AccountTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountTypeId, value))
                    {
                        Entity.AccountTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountTypeId);
                }
            }
        }
        public string Month
        {
            get { return Entity?.Month; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Month, value))
                    {
                        Entity.Month = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Month);
                }
            }
        }
        public string PsnId
        {
            get { return Entity?.PsnId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PsnId, value))
                    {
                        Entity.PsnId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsnId);
                }
            }
        }

        public string PsnName
        {
            get { return Entity?.PsnName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PsnName, value))
                    {
                        Entity.PsnName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PsnName);
                }
            }
        }
        public bool IsDeduction
        {
            get { return Entity?.IsDeduction ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeduction, value))
                    {
                        Entity.IsDeduction = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeduction);
                }
            }
        }
        #endregion
        /// <summary>
        /// Creates a fresh empty entity. Unlike the wrapping constructor, it passes true as the
        /// base's third argument.
        /// </summary>
        public AccountTransactionAmountOverviewViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AccountTransactionAmountOverview(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs after the fields it reads are set, which is why the vessel constructor assigns the
        /// vessel id, vessel name and account type before calling it. Values changed later do not
        /// flow into the dictionary or the tile.
        /// </summary>
        private void OnInitialised()
        {
            // An existing dictionary is kept as is. A new one is built only the first time, with
            // the vessel id, the vessel name and a true IsVesselClickedKey flag.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
                Paramters.Add("VesselId", VesId);
                Paramters.Add("VesselName", _vesselName);
                Paramters.Add("IsVesselClickedKey", true);
            }
            // Example: account type null, TransactionType Overtime, a blank TransactionTypeId and
            // Amount 12.5m give DecimalValue 12.5, Id from EnumsHelper.GetKeyValue(Overtime) and
            // the Overtime description. A null Amount gives 0. For Captain or EngineRoom, Id and
            // Description come from PsnId and PsnName instead.
            LandingPageDetails overDueTraining = new LandingPageDetails()
            {
                DecimalValue = Convert.ToDouble(Amount ?? 0),
                Id = (_accountType.HasValue && (_accountType.Value == OBAccountType.Captain || _accountType.Value == OBAccountType.EngineRoom) ? Entity.PsnId : string.IsNullOrWhiteSpace(Entity.TransactionTypeId) ? EnumsHelper.GetKeyValue(TransactionType) : Entity.TransactionTypeId),
            CommandData = new Action<LandingPageDetails>(ActionMethod),
            ParametersData = Paramters,
            Description = (_accountType.HasValue && (_accountType.Value == OBAccountType.Captain || _accountType.Value == OBAccountType.EngineRoom) ? Entity.PsnName : EnumsHelper.GetDescription(TransactionType))
            };
            // The tile receives the same dictionary instance as Paramters, not a copy.
            AccountTransactionType = overDueTraining;
            // The tile's Type holds the OBAccountType when one was given, otherwise the
            // OBTransactionType, so readers of Type must handle both enums.
            if (_accountType.HasValue) {
                AccountTransactionType.Type = _accountType;
            }
            else {
            AccountTransactionType.Type = TransactionType;
            }
            _accTransactionType = GetKPIForTransactionType();
        }

        public string TransactionTypeDescription
        {
            get
            {
                // Computed on each read from the current TransactionType. No change notification
                // is raised for it when TransactionType changes.
                return EnumsHelper.GetDescription(TransactionType);
            }
        }

        /// <summary>
        /// Sets the vessel id, vessel name and account type first, so OnInitialised puts them into
        /// the parameters and chooses the person or transaction branch correctly.
        /// </summary>
        public AccountTransactionAmountOverviewViewModel(AccountTransactionAmountOverview entity, string vesselId, string vesselName, INavigationContext context, OBAccountType? accountType = null) : base(entity, context, true, false, true)
        {
            _vesselName = vesselName;
            VesId = vesselId;
            _accountType = accountType;
            OnInitialised();
        }

        /// <summary>
        /// Acts as the tile's command target. It forwards the clicked details to
        /// ActionCommandMethod when a handler is assigned and does nothing otherwise.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            ActionCommandMethod?.Invoke(details);
        }

        /// <summary>
        /// Maps each transaction type to a KPI. Several types share a KPI: Billings and
        /// SlopChestPurchase both give SignOffDue, and Overtime, AllotmentsRemittances and
        /// PortExpenses all give ApprovalPending. Every Deduction* subtype gives OnBoard.
        /// </summary>
        public KPI GetKPIForTransactionType()
        {
            // OnBoard is both the starting value and the default branch, so any type not listed,
            // including the zero value, maps to OnBoard.
            KPI returnVal = KPI.OnBoard;
            switch (TransactionType)
            {
                case OBTransactionType.Wages:
                case OBTransactionType.WagesOther:
                    returnVal = KPI.OnBoard;
                    break;
                case OBTransactionType.Overtime:
                    returnVal = KPI.ApprovalPending;
                    break;
                case OBTransactionType.Deductions:
                    returnVal = KPI.CrewChangeSignOffOD;
                    break;
                case OBTransactionType.CashAdvances:
                    returnVal = KPI.OnBoard;
                    break;
                case OBTransactionType.Others:
                    returnVal = KPI.AvailabilityRequest;
                    break;
                case OBTransactionType.AllotmentsRemittances:
                    returnVal = KPI.ApprovalPending;
                    break;
                case OBTransactionType.Reimbursements:
                    returnVal = KPI.AvailabilityRequest;
                    break;
                case OBTransactionType.Billings:
                    returnVal = KPI.SignOffDue;
                    break;
                case OBTransactionType.SlopChestPurchase:
                    returnVal = KPI.SignOffDue;
                    break;
                case OBTransactionType.SlopChestRepaid:
                    returnVal = KPI.Planned;
                    break;
                case OBTransactionType.PortExpenses:
                    returnVal = KPI.ApprovalPending;
                    break;
                case OBTransactionType.TravelRelatedExpenses:
                    returnVal = KPI.OnBoard;
                    break;
                case OBTransactionType.Repatriation:
                    returnVal = KPI.Planned;
                    break;
                case OBTransactionType.DeductionSlopchest:
                case OBTransactionType.DeductionMail:
                case OBTransactionType.DeductionCash:
                case OBTransactionType.DeductionOther:
                case OBTransactionType.DeductionAllotment:
                case OBTransactionType.DeductionTravel:
                case OBTransactionType.DeductionTaxes:
                case OBTransactionType.DeductionPortExpense:
                case OBTransactionType.DeductionReimbursements:
                case OBTransactionType.DeductionBilling:
                case OBTransactionType.DeductionWages:
                case OBTransactionType.DeductionOvertime:
                case OBTransactionType.DeductionEFT:
                case OBTransactionType.DeductionNews:
                    returnVal = KPI.OnBoard;
                    break;
                default:
                    returnVal = KPI.OnBoard;
                    break;
            }
            return returnVal;
        }
        /// <summary>
        /// Releases the callback and the tile, then clears the parameter dictionary, and only then
        /// calls the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            if (AccountTransactionType != null)
            {
                AccountTransactionType.Cleanup();
            }
            // Clearing this dictionary also empties the tile's ParametersData, because both hold
            // the same instance.
            if(_paramters != null)
            {
                _paramters.Clear();
                _paramters = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Held only in this view model, separate from VesselId, which writes to the entity.
        /// Setting it never calls AddConditionalIsDirty.
        /// </summary>
        public string VesId
        {
            get { return _vesId; }
            set
            {
                _vesId = value;
                RaisePropertyChanged(() => VesId);
            }
        }

        /// <summary>
        /// Replacing the dictionary after construction does not update the tile's ParametersData,
        /// which keeps the earlier instance.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set
            {
                _paramters = value;
                RaisePropertyChanged(() => Paramters);
            }
        }

        private LandingPageDetails _accountTransactionType;

        /// <summary>
        /// Set by OnInitialised and cleaned up in Cleanup. Assigning a new value raises a change
        /// notification but does not clean up the previous tile.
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
