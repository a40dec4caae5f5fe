/*
 * Exposes one vessel's fund-request period record to the UI. Identifiers and names read and write
 * through to the wrapped entity, while OverrideDays, FRPeriod and IsRoundingBudgetChanged live
 * only on the view model. Changing either of the two flags runs that flag's own change method
 * between marking dirty and notifying, and a new FRPeriod reruns OnOverrideBudgetDaysChanged.
 * Every constructor that takes a context calls OnInitialised after the base has attached the
 * entity, while the parameterless one does not. Cleanup clears the IsExcludeFromFundReqChanged
 * callback before the base cleanup runs.
 */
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
    public partial class FundRequestPeriodDetailsViewModel : BaseEntityWrapper<FundRequestPeriodDetails>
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
        /// <summary>
        /// Reads false, not null, without an entity. The change method runs only when the flag
        /// truly flips, and by then the entity already holds the new value and
        /// AddConditionalIsDirty has run.
        /// </summary>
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
                        // Reassigning true over true skips this call, yet PropertyChanged below is
                        // still raised.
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
                        // As with the exclusion flag, this handler sees the new value already
                        // stored on the entity.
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
        /// Joins company id and vessel name, e.g. "C01" and "V1" give "C01 - V1". With no entity it
        /// is just " - ".
        /// </summary>
        public string DisplayText
        {
            // The AccountCompanyId and VesselName setters raise only their own names, never
            // DisplayText, so a binding on this read-only text is not told when either part
            // changes.
            get => AccountCompanyId + " - " + VesselName;

        }
        /// <summary>
        /// Effective day count, derived in OnOverrideBudgetDaysChanged. It is held here only and
        /// never marks the wrapper dirty.
        /// </summary>
        public int? OverrideDays
        {
            // Being int?, null stays distinct from 0 days.
            get => _overrideDays;
            set
            {
                Set(() => OverrideDays, ref _overrideDays, value);
            }
        }
        /// <summary>
        /// Because _frPeriod is an int, assigning the value it already holds, for example 0 over 0,
        /// skips the recomputation of the effective days.
        /// </summary>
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
        /// Has no setter, so the value changes only on the entity itself, and nothing here raises
        /// PropertyChanged for it.
        /// </summary>
        public string BudgetSplit
        {
            get
            {
                return Entity == null ? null : Entity.BudgetSplit;
            }
          
        }
        /// <summary>
        /// Kept on the view model only; a change raises PropertyChanged but neither touches the
        /// entity nor marks the wrapper dirty.
        /// </summary>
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

        #endregion

        #region Constructors
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public FundRequestPeriodDetailsViewModel(FundRequestPeriodDetails entity, INavigationContext context)
            : this(entity, context, true)
        { }
        /// <summary>
        /// Takes the entity as supplied and passes false in the slot where the fresh-entity
        /// constructor passes true.
        /// </summary>
        public FundRequestPeriodDetailsViewModel(FundRequestPeriodDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            // Called after the base constructor, so it runs with Entity already set to the
            // supplied record.
            OnInitialised();


        }

        public FundRequestPeriodDetailsViewModel(INavigationContext context)
            : this(context, true)
        { }
        /// <summary>
        /// Creates the FundRequestPeriodDetails itself, so right after construction Entity is not
        /// null.
        /// </summary>
        public FundRequestPeriodDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new FundRequestPeriodDetails(), context, true, isStartMarkingDirty)
        {
            // Same initialisation as the existing-entity path, run against the new empty record.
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
        #endregion
        #region Methods

        /// <summary>
        /// Drops the exclusion callback before base cleanup, so this instance no longer references
        /// its subscriber.
        /// </summary>
        public override void Cleanup()
        {
            // Cleared first, so the callback is already detached when base.Cleanup runs.
            IsExcludeFromFundReqChanged = null;
            base.Cleanup();

        }
        #endregion
    }
}
