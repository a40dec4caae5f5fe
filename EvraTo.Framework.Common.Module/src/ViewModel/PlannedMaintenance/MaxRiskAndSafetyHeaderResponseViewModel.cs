/*
 * Wraps a max-risk and safety header response for binding. It exposes the entity's rating id,
 * description, risk factor and safety precaution count, and derives a traffic-light rating from
 * the description. Each entity-backed setter does nothing without an entity, lets its changing
 * hook adjust the value, writes and marks dirty only on a real change, then calls the changed
 * hook. Every constructor ends with OnInitialised, which turns the description's leading digit
 * into MaxCount and RiskColor at that moment.
 */
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class MaxRiskAndSafetyHeaderResponseViewModel : BaseEntityWrapper<MaxRiskAndSafetyHeaderResponse>
    {
		/// <summary>
		/// Traffic-light rating derived from the leading digit of MaxRiskFactorDesc, set only
		/// during construction.
		/// </summary>
		private KPI _riskColor;
        /// <summary>
        /// The base Set helper raises the change notice only when the new value differs from the
        /// stored one.
        /// </summary>
        public KPI RiskColor
        {
            get
            {
                return _riskColor;
            }
            set
            {
                Set(() => RiskColor, ref _riskColor, value);
            }
        }
        
        /// <summary>
        /// Leading digit of MaxRiskFactorDesc, kept separately from MaxRiskFactor, which comes from
        /// the entity.
        /// </summary>
        private Int32 _maxCount;
        /// <summary>
        /// Stays 0 when the description is blank at construction; RiskColor is then left at its
        /// field default rather than passed through GetRiskColor.
        /// </summary>
        public Int32 MaxCount
        {
            get
            {
                return _maxCount;
            }
            set
            {
                Set(() => MaxCount, ref _maxCount, value);
            }
        }





        public String MaxRiskFactorRatId
        {
            get { return Entity?.MaxRiskFactorRatId; }
            set
            {
                if (Entity != null)
                {
                    // The changing hook receives the value by reference and may replace it before
                    // the equality check, so dirty marking uses the adjusted value.
                    OnMaxRiskFactorRatIdChanging(ref value);
                    if (!Object.Equals(Entity.MaxRiskFactorRatId, value))
                    {
                        Entity.MaxRiskFactorRatId = value;
                        AddConditionalIsDirty();
                        OnMaxRiskFactorRatIdChanged();
                    }
                    RaisePropertyChanged(() => MaxRiskFactorRatId);
                }
            }
        }


        /// <summary>
        /// Setting a new description here does not rerun OnInitialised, so MaxCount and RiskColor
        /// keep the values worked out at construction.
        /// </summary>
        public String MaxRiskFactorDesc
        {
            get { return Entity?.MaxRiskFactorDesc; }
            set
            {
                if (Entity != null)
                {
                    OnMaxRiskFactorDescChanging(ref value);
                    if (!Object.Equals(Entity.MaxRiskFactorDesc, value))
                    {
                        Entity.MaxRiskFactorDesc = value;
                        AddConditionalIsDirty();
                        OnMaxRiskFactorDescChanged();
                    }
                    RaisePropertyChanged(() => MaxRiskFactorDesc);
                }
            }
        }


        public Int32 MaxRiskFactor
        {
            // Without an entity this reads 0, which looks the same as a real factor of 0.
            get { return Entity == null ? 0 : Entity.MaxRiskFactor; }
            set
            {
                if (Entity != null)
                {
                    OnMaxRiskFactorChanging(ref value);
                    if (!Object.Equals(Entity.MaxRiskFactor, value))
                    {
                        Entity.MaxRiskFactor = value;
                        AddConditionalIsDirty();
                        OnMaxRiskFactorChanged();
                    }
                    RaisePropertyChanged(() => MaxRiskFactor);
                }
            }
        }


        public Int32 SafetyPrecautionsCount
        {
            // Like MaxRiskFactor, this reads 0 when there is no entity.
            get { return Entity == null ? 0 : Entity.SafetyPrecautionsCount; }
            set
            {
                if (Entity != null)
                {
                    OnSafetyPrecautionsCountChanging(ref value);
                    if (!Object.Equals(Entity.SafetyPrecautionsCount, value))
                    {
                        Entity.SafetyPrecautionsCount = value;
                        AddConditionalIsDirty();
                        OnSafetyPrecautionsCountChanged();
                    }
                    RaisePropertyChanged(() => SafetyPrecautionsCount);
                }
            }
        }
        



		/// <summary>
		/// The wrapper always starts with a new, empty entity, so OnInitialised sees whatever
		/// OnCreated leaves in MaxRiskFactorDesc.
		/// </summary>
		public MaxRiskAndSafetyHeaderResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
                : base(new MaxRiskAndSafetyHeaderResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
			OnInitialised();
        }

        private void OnInitialised()
        {
            if(!string.IsNullOrWhiteSpace(MaxRiskFactorDesc))
            {
                // Only the first character is parsed, so a description such as "4 - Medium" gives
                // 4. A non-digit first character makes Convert.ToInt32 throw a FormatException.
                MaxCount = Convert.ToInt32(MaxRiskFactorDesc.Substring(0, 1));
                // For example, a description starting with "5" gives MaxCount 5 and so KPI.Poor,
                // while one starting with "2" gives KPI.Good.
                RiskColor = GetRiskColor(MaxCount);
            }
        }

        private KPI GetRiskColor(int riskCount)
        {
            // Ratings 1 to 2 are Good, 3 to 4 Fair and 5 to 6 Poor. Any other value, including 0
            // or 7 and above, falls back to Good.
            switch (riskCount)
            {
                case 1:
                case 2:
                    return KPI.Good;
                case 3:
                case 4:
                    return KPI.Fair;
                case 5:
                case 6:
                    return KPI.Poor;
                default:
                    return KPI.Good;
            }
        }
        /// <summary>
        /// These hooks are called by the setters above. A hook with no implementation does nothing,
        /// so an unimplemented changing hook leaves the value as it was passed.
        /// </summary>
        partial void OnMaxRiskFactorRatIdChanging(ref String value);
        partial void OnMaxRiskFactorRatIdChanged();
        partial void OnMaxRiskFactorDescChanging(ref String value);
        partial void OnMaxRiskFactorDescChanged();
        partial void OnMaxRiskFactorChanging(ref Int32 value);
        partial void OnMaxRiskFactorChanged();
        partial void OnSafetyPrecautionsCountChanging(ref Int32 value);
        partial void OnSafetyPrecautionsCountChanged();

        /// <summary>
        /// Delegates to the new-entity constructor with isStartMarkingDirty set to true.
        /// </summary>
        public MaxRiskAndSafetyHeaderResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Delegates to the entity constructor with isStartMarkingDirty set to true.
        /// </summary>
        public MaxRiskAndSafetyHeaderResponseViewModel(MaxRiskAndSafetyHeaderResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the given entity as it is. Unlike the new-entity constructor, it passes false as
        /// the base's third argument and never calls OnCreated.
        /// </summary>
        public MaxRiskAndSafetyHeaderResponseViewModel(MaxRiskAndSafetyHeaderResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The rating comes straight from the description that the passed entity already holds.
            OnInitialised();
        }
    }
}
