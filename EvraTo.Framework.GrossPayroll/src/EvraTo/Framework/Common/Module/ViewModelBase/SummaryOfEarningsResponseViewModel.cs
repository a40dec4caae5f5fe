/*
 * Exposes one summary-of-earnings row to bindable UI code by forwarding each property to the
 * wrapped entity. Every setter writes through to the entity, calls AddConditionalIsDirty only when
 * the value really changes, and raises PropertyChanged even when it does not. Unlike the other
 * wrappers, the constructors here add no initialisation step and no validation rules. Everything
 * beyond the property forwarding is left to the base constructor.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// No value here is derived or cached on the wrapper; every read goes straight to Entity.
    /// </summary>
    public class SummaryOfEarningsResponseViewModel : BaseEntityWrapper<SummaryOfEarningsResponse>
    {
        #region Properties
        /// <summary>
        /// When Entity is null the getter yields null and the setter silently ignores the
        /// assignment.
        /// </summary>
        public string CrewId
        {
            get { return this.Entity != null ? this.Entity.CrewId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    // The equality guard means re-assigning the current value never reaches
                    // AddConditionalIsDirty.
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification sits outside the equality check, so bindings refresh on
                    // every assignment made while an entity is present.
                    this.RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public string SetId
        {
            get { return this.Entity != null ? this.Entity.SetId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SetId, value))
                    {
                        this.Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SetId);
                }
            }
        }

        public string VesselName
        {
            get { return this.Entity != null ? this.Entity.VesselName : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string CoyId
        {
            get { return this.Entity != null ? this.Entity.CoyId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        public string CurrencyId
        {
            get { return this.Entity != null ? this.Entity.CurrencyId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrencyId, value))
                    {
                        this.Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CurrencyId);
                }
            }
        }

        public string CrewPid
        {
            get { return this.Entity != null ? this.Entity.CrewPid : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewPid, value))
                    {
                        this.Entity.CrewPid = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewPid);
                }
            }
        }

        public string CrewName
        {
            get { return this.Entity != null ? this.Entity.CrewName : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewName, value))
                    {
                        this.Entity.CrewName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewName);
                }
            }
        }

        public string CrewRank
        {
            get { return this.Entity != null ? this.Entity.CrewRank : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewRank, value))
                    {
                        this.Entity.CrewRank = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewRank);
                }
            }
        }

        public string CrewRankCategory
        {
            get { return this.Entity != null ? this.Entity.CrewRankCategory : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewRankCategory, value))
                    {
                        this.Entity.CrewRankCategory = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewRankCategory);
                }
            }
        }

        public string CrewNationality
        {
            get { return this.Entity != null ? this.Entity.CrewNationality : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewNationality, value))
                    {
                        this.Entity.CrewNationality = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewNationality);
                }
            }
        }

        /// <summary>
        /// A non-nullable decimal, so a wrapper with no entity reads as 0. Boxed decimals compare
        /// by value, so setting 12.0 over 12 counts as no change and the entity keeps 12.
        /// </summary>
        public decimal CrewOnboardDays
        {
            get { return this.Entity != null ? this.Entity.CrewOnboardDays : default(decimal); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewOnboardDays, value))
                    {
                        this.Entity.CrewOnboardDays = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewOnboardDays);
                }
            }
        }

        public string PayScaleItemName
        {
            get { return this.Entity != null ? this.Entity.PayScaleItemName : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayScaleItemName, value))
                    {
                        this.Entity.PayScaleItemName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayScaleItemName);
                }
            }
        }

        /// <summary>
        /// Follows the same rules as CrewOnboardDays: 0 when there is no entity, and a change only
        /// when the numeric value differs.
        /// </summary>
        public decimal PayScaleAmount
        {
            get { return this.Entity != null ? this.Entity.PayScaleAmount : default(decimal); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayScaleAmount, value))
                    {
                        this.Entity.PayScaleAmount = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayScaleAmount);
                }
            }
        }

        /// <summary>
        /// Stored as given and not recalculated here from CrewOnboardDays or PayScaleAmount;
        /// keeping those fields consistent is up to whoever sets them.
        /// </summary>
        public decimal CrewTotalEarnings
        {
            get { return this.Entity != null ? this.Entity.CrewTotalEarnings : default(decimal); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewTotalEarnings, value))
                    {
                        this.Entity.CrewTotalEarnings = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CrewTotalEarnings);
                }
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Shortcut that always starts with isStartMarkingDirty set to true.
        /// </summary>
        public SummaryOfEarningsResponseViewModel(SummaryOfEarningsResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity, passing false as the third base argument, where the
        /// blank-entity constructor passes true.
        /// </summary>
        public SummaryOfEarningsResponseViewModel(SummaryOfEarningsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SummaryOfEarningsResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates and wraps a new, empty entity whose strings start null and whose decimals start
        /// at 0.
        /// </summary>
        public SummaryOfEarningsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SummaryOfEarningsResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Passes nothing to the base, so only the base's own parameterless constructor runs.
        /// </summary>
        public SummaryOfEarningsResponseViewModel()
        {
        }
        #endregion
    }
}
