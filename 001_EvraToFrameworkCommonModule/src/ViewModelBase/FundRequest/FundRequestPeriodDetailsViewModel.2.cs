using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    /// <summary>
    /// Wraps one vessel's budget period for a fund request. Entity-backed setters mark the wrapper
    /// dirty only when the value really changes, but always raise change notification. Any change
    /// handler runs before that notification.
    /// </summary>
    public class FundRequestPeriodDetailsViewModel : BaseEntityWrapper<FundRequestPeriodDetails>
    {
        #region Properties

        public string AccountCompanyId
        {
            get 
            {
                return Entity == null ? null : Entity.AccountCompanyId; 
            }
            set 
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCompanyId, value))
                    {
                        Entity.AccountCompanyId = value;
                        AddConditionalIsDirty();
                    }
                   
                    RaisePropertyChanged(() => AccountCompanyId);
                }
            }
        }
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
        public bool IsExcludeVesselFromFundRequest
        {
            get
            {
                return Entity == null ? false : Entity.IsExcludeVesselFromFundRequest;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsExcludeVesselFromFundRequest, value))
                    {
                        Entity.IsExcludeVesselFromFundRequest = value;
                        AddConditionalIsDirty();
                        OnIsExcludeVesselFromFundRequestChanged();
                    }

                    RaisePropertyChanged(() => IsExcludeVesselFromFundRequest);
                }
            }
        }
        public bool IsOverrideBudgetPeriod
        {
            get
            {
                return Entity == null ? false : Entity.IsOverrideBudgetPeriod;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOverrideBudgetPeriod, value))
                    {
                        Entity.IsOverrideBudgetPeriod = value;
                        AddConditionalIsDirty();
                        OnIsOverrideBudgetPeriodChanged();
                    }

                    RaisePropertyChanged(() => IsOverrideBudgetPeriod);
                }
            }
        }
        public string VesselName
        {
            get
            {
                return Entity == null ? null : Entity.VesselName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        /// <summary>
        /// With no entity this returns a default DateTime instead of null. ManagementEndDate does
        /// the same.
        /// </summary>
        public DateTime? ManagementStartDate
        {
            get
            {
                return Entity == null ? new DateTime() : Entity.ManagementStartDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagementStartDate, value))
                    {
                        Entity.ManagementStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementStartDate);
                }
            }
        }
        public DateTime? ManagementEndDate
        {
            get
            {
                return Entity == null ? new DateTime() : Entity.ManagementEndDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ManagementEndDate, value))
                    {
                        Entity.ManagementEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ManagementEndDate);
                }
            }
        }
        public string FrmId
        {
            get
            {
                return Entity == null ? null : Entity.FrmId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FrmId, value))
                    {
                        Entity.FrmId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrmId);
                }
            }
        }
        public string BadId
        {
            get
            {
                return Entity == null ? null : Entity.BadId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BadId, value))
                    {
                        Entity.BadId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BadId);
                }
            }
        }
        /// <summary>
        /// Zero means no override. OnOverrideBudgetDaysChanged then takes the effective day count
        /// from FRPeriod.
        /// </summary>
        public int? OverrideBudgetDays
        {
            get
            {
                return Entity == null ? 0 : Entity.OverrideBudgetDays;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverrideBudgetDays, value))
                    {
                        Entity.OverrideBudgetDays = value;
                        AddConditionalIsDirty();
                        OnOverrideBudgetDaysChanged();
                    }
                    RaisePropertyChanged(() => OverrideBudgetDays);
                }
            }
        }

        /// <summary>
        /// Joins company id and vessel name, e.g. "C01" and "V1" give "C01 - V1". With no entity it
        /// is just " - ".
        /// </summary>
        public string DisplayText
        {
            get => AccountCompanyId + " - " + VesselName;

        }

        private int? _overrideDays;
        /// <summary>
        /// Effective day count, derived in OnOverrideBudgetDaysChanged. It is held here only and
        /// never marks the wrapper dirty.
        /// </summary>
        public int? OverrideDays
        {
            get => _overrideDays;
            set
            {
                Set(() => OverrideDays, ref _overrideDays, value);
            }
        }

        private int _frPeriod;
        public int FRPeriod
        {
            get => _frPeriod;
            set
            {
                // Set returns true only on a real change, so the effective days are recomputed
                // only then.
                if (Set(() => FRPeriod, ref _frPeriod, value))
                    OnOverrideBudgetDaysChanged();
            }
        }
        /// <summary>
        /// Called with false after a day-count change and with true after an override amount
        /// change.
        /// </summary>
        public Action<bool> PeriodDaysChanged;
        public bool IsDraftStatus
        {
            // True only when the entity's BudgetStatus string equals the key of
            // BudgetStatus.Draft.
            get => Entity != null && !string.IsNullOrWhiteSpace(Entity.BudgetStatus) && Entity.BudgetStatus == EnumsHelper.GetKeyValue(BudgetStatus.Draft);
        }
        public string BudgetSplit
        {
            get
            {
                return Entity == null ? null : Entity.BudgetSplit;
            }
          
        }
        public DateTime? BudgetStartDate
        {
            get
            {
                return Entity == null ? null : Entity.BudgetStartDate;
            }

        }
        public DateTime? BudgetEndDate
        {
            get
            {
                return Entity == null ? null : Entity.BudgetEndDate;
            }

        }
        public DateTime? RunCostEnd
        {
            get
            {
                return Entity == null ? null : Entity.RunCostEnd;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RunCostEnd, value))
                    {
                        Entity.RunCostEnd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunCostEnd);
                }
            }
        }

        public decimal? FrmOverrideBudgetAmount
        {
            get
            {
                return Entity == null ? (decimal?)null : Entity.FrmOverrideBudgetAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FrmOverrideBudgetAmount, value))
                    {
                        Entity.FrmOverrideBudgetAmount = value;
                        AddConditionalIsDirty();
                        OnFrmOverrideBudgetAmountChanged();
                    }
                    RaisePropertyChanged(() => FrmOverrideBudgetAmount);
                }
            }
        }

        private bool _isRoundingBudgetChanged;
        public bool IsRoundingBudgetChanged
        {
            get => _isRoundingBudgetChanged;
            set
            {
                Set(() => IsRoundingBudgetChanged, ref _isRoundingBudgetChanged, value);
            }
        }



        #endregion

        #region Action
        public Action IsExcludeFromFundReqChanged;

        #endregion

        #region Constructors
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public FundRequestPeriodDetailsViewModel(FundRequestPeriodDetails entity, INavigationContext context)
            : this(entity, context, true)
        { }
        public FundRequestPeriodDetailsViewModel(FundRequestPeriodDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();


        }

        public FundRequestPeriodDetailsViewModel(INavigationContext context)
            : this(context, true)
        { }
        public FundRequestPeriodDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FundRequestPeriodDetails(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Registers no validation. While Entity is null, getters return their fallbacks and
        /// setters do nothing.
        /// </summary>
        public FundRequestPeriodDetailsViewModel()
        {

        }
        #endregion

        #region Event Handlers
        private void OnIsExcludeVesselFromFundRequestChanged()
        {
            if (IsExcludeFromFundReqChanged != null)
            {
                IsExcludeFromFundReqChanged();
            }

        }



        #endregion

        #region Methods
        /// <summary>
        /// Runs after the entity already holds the new flag. Turning the override off zeroes
        /// OverrideBudgetDays, which resets OverrideDays to FRPeriod and raises
        /// PeriodDaysChanged(false) before this alert. The alert appears on every toggle, on or
        /// off.
        /// </summary>
        private void OnIsOverrideBudgetPeriodChanged()
        {
            if(!IsOverrideBudgetPeriod)
            {
                OverrideBudgetDays = 0;
            }
            VMService.DialogService.Alert("Please adjust the Rounded budget manually, as you are overriding the budget days.");

        }

        /// <summary>
        /// Example: with FRPeriod 90, OverrideBudgetDays 0 gives 90 and OverrideBudgetDays 60 gives
        /// 60. A null override is not equal to 0, so it gives null.
        /// </summary>
        private void OnOverrideBudgetDaysChanged()
        {
            if (OverrideBudgetDays == 0)
            {
                OverrideDays = FRPeriod;
            }
            else
            {
                OverrideDays = OverrideBudgetDays;
            }

            if (PeriodDaysChanged != null)
            {
                PeriodDaysChanged(false);
            }
        }
        private void OnInitialised()
        {
            // Only null or zero is rejected, and only while IsOverrideBudgetPeriod is set.
            AddPropertyValidation(() => OverrideBudgetDays, () =>
            {
                if (IsOverrideBudgetPeriod&&(OverrideBudgetDays == null || OverrideBudgetDays == 0)) { return "Override budget days should be greater than zero"; }
                return null;
            });
        }
        /// <summary>
        /// A null amount compares as not greater than zero, so null, zero and negative amounts all
        /// clear IsRoundingBudgetChanged.
        /// </summary>
        private void OnFrmOverrideBudgetAmountChanged()
        {
            if (FrmOverrideBudgetAmount > 0)
                IsRoundingBudgetChanged = true;
            else
                IsRoundingBudgetChanged = false;
            // Skipped while IsDirty is false, even though the amount itself has just changed.
            if (PeriodDaysChanged != null && IsDirty)
            {
                PeriodDaysChanged(true);
            }
        }

        /// <summary>
        /// Drops the exclusion callback before base cleanup, so this instance no longer references
        /// its subscriber.
        /// </summary>
        public override void Cleanup()
        {
            IsExcludeFromFundReqChanged = null;
            base.Cleanup();

        }
        #endregion
    }
}
