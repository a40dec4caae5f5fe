/*
 * Presents one VesselLubeOilGradeDetail for binding: component, grade, TBN value, grade category,
 * unit, the system-oil flags and capacity, and the cylinder-oil feed rate flags and limits. Every
 * property writes through to the entity with the same steps: do nothing without an entity, compare
 * old and new with Equals, assign and mark dirty on a difference, then raise PropertyChanged for
 * that one property. No validation rules, dependent notifications or save logic are set up here,
 * so any link between the flags and the numeric limits lives outside this class.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    /// <summary>
    /// Wraps a VesselLubeOilGradeDetail holding per-component grade settings: system oil capacity
    /// and cylinder oil feed rate limits.
    /// </summary>
    public class VesselLubeOilGradeDetailViewModel : BaseEntityWrapper<VesselLubeOilGradeDetail>
    {
        /// <summary>
        /// Null-safe pass-through: with no entity, reference and decimal properties read as null
        /// and writes are ignored.
        /// </summary>
        public String ComponentId
        {
            get
            {
                // Entity?. turns a missing entity into null rather than an exception, so bindings
                // can read before an entity is assigned.
                return Entity?.ComponentId;
            }
            set
            {

                if (Entity != null)
                {
                    // Marks dirty only on a real change, so reloading identical values leaves the
                    // record clean.
                    if (!Equals(Entity.ComponentId, value))
                    {
                        // The assignment comes before AddConditionalIsDirty, so the entity already
                        // holds the new value when the record is marked dirty.
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }

                    // Notifies even when the value is unchanged.
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        /// <summary>
        /// ComponentName is kept separately from ComponentId; setting one leaves the other as it
        /// was, so changing the component means setting both.
        /// </summary>
        public String ComponentName
        {
            get
            {
                return Entity?.ComponentName;
            }
            set
            {

                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public String GrdId
        {
            get
            {
                return Entity?.GrdId;
            }
            set
            {

                if (Entity != null)
                {
                    // GrdId and GradeName follow the same rule as the component pair: the id and
                    // the name are never updated together here.
                    if (!Equals(Entity.GrdId, value))
                    {
                        Entity.GrdId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GrdId);
                }
            }
        }
        public String GradeName
        {
            get
            {
                return Entity?.GradeName;
            }
            set
            {

                if (Entity != null)
                {
                    if (!Equals(Entity.GradeName, value))
                    {
                        Entity.GradeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GradeName);
                }
            }
        }
        /// <summary>
        /// Null means no value was given, which is different from zero.
        /// </summary>
        public decimal? GradeTbnValue
        {
            get
            {
                return Entity?.GradeTbnValue;
            }
            set
            {

                if (Entity != null)
                {
                    // Equals on boxed decimals compares numeric value, not scale: with 1.0 stored,
                    // assigning 1.00 is not a change, so the entity keeps 1.0 and no dirty mark is
                    // added, though PropertyChanged still fires.
                    if (!Equals(Entity.GradeTbnValue, value))
                    {
                        Entity.GradeTbnValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GradeTbnValue);
                }
            }
        }
        public String VlkIdGradeCategory
        {
            get
            {
                return Entity?.VlkIdGradeCategory;
            }
            set
            {

                if (Entity != null)
                {
                    // VlkIdGradeCategory and GradeCategory are stored independently; nothing here
                    // derives one from the other.
                    if (!Equals(Entity.VlkIdGradeCategory, value))
                    {
                        Entity.VlkIdGradeCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VlkIdGradeCategory);
                }
            }
        }
        public String GradeCategory
        {
            get
            {
                return Entity?.GradeCategory;
            }
            set
            {

                if (Entity != null)
                {
                    if (!Equals(Entity.GradeCategory, value))
                    {
                        Entity.GradeCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GradeCategory);
                }
            }
        }
        public String UnitId
        {
            get
            {
                return Entity?.UnitId;
            }
            set
            {

                if (Entity != null)
                {
                    // UnitId and UnitDescription follow the same independent pair pattern.
                    if (!Equals(Entity.UnitId, value))
                    {
                        Entity.UnitId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnitId);
                }
            }
        }
        public String UnitDescription
        {
            get
            {
                return Entity?.UnitDescription;
            }
            set
            {

                if (Entity != null)
                {
                    if (!Equals(Entity.UnitDescription, value))
                    {
                        Entity.UnitDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnitDescription);
                }
            }
        }
        /// <summary>
        /// Reads as false when there is no entity, so a missing entity looks the same as equipment
        /// that does not use system oil.
        /// </summary>
        public bool EquipmentUsesSystemOil
        {
            get
            {
                // The ternary is needed because bool is not nullable, unlike the string and
                // decimal? getters that can pass null straight through.
                return Entity != null ? Entity.EquipmentUsesSystemOil : false;
            }
            set
            {

                if (Entity != null)
                {
                    // Both bools are boxed for Equals, which compares their values, so setting
                    // true over true adds no dirty mark.
                    if (!Equals(Entity.EquipmentUsesSystemOil, value))
                    {
                        Entity.EquipmentUsesSystemOil = value;
                        AddConditionalIsDirty();
                    }

                    // Only this property is announced; MaxEquipmentSystemOil and other related
                    // values get no PropertyChanged from this setter, so bound views of them are
                    // not refreshed by this change.
                    RaisePropertyChanged(() => EquipmentUsesSystemOil);
                }
            }
        }
        /// <summary>
        /// Also false without an entity. Nothing here links this flag to EquipmentUsesSystemOil or
        /// MaxEquipmentSystemOil; any such dependency is left to callers.
        /// </summary>
        public bool GradeCategoryCaptureSumpOilInSystem
        {
            get
            {
                return Entity != null ? Entity.GradeCategoryCaptureSumpOilInSystem : false;
            }
            set
            {

                if (Entity != null)
                {
                    if (!Equals(Entity.GradeCategoryCaptureSumpOilInSystem, value))
                    {
                        Entity.GradeCategoryCaptureSumpOilInSystem = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GradeCategoryCaptureSumpOilInSystem);
                }
            }
        }
        /// <summary>
        /// No check here that the value is positive, or that it is set when EquipmentUsesSystemOil
        /// is true.
        /// </summary>
        public decimal? MaxEquipmentSystemOil
        {
            get
            {
                return Entity?.MaxEquipmentSystemOil;
            }
            set
            {

                if (Entity != null)
                {
                    // Null and zero are different values to Equals: with null stored, entering 0
                    // marks dirty, and clearing 0 back to null marks dirty again.
                    if (!Equals(Entity.MaxEquipmentSystemOil, value))
                    {
                        Entity.MaxEquipmentSystemOil = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MaxEquipmentSystemOil);
                }
            }
        }
        /// <summary>
        /// False without an entity. It is stored independently of the feed rate limits below.
        /// </summary>
        public bool EquipmentCloFeedRateApplicable
        {
            get
            {
                // Uses the same false-on-null ternary as the other flags, so a bound checkbox
                // shows unchecked for a missing entity.
                return Entity != null ? Entity.EquipmentCloFeedRateApplicable : false;
            }
            set
            {

                if (Entity != null)
                {
                    if (!Equals(Entity.EquipmentCloFeedRateApplicable, value))
                    {
                        Entity.EquipmentCloFeedRateApplicable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EquipmentCloFeedRateApplicable);
                }
            }
        }
        public bool GradeCategoryCaptureCylinderOilFeedRate
        {
            get
            {
                return Entity != null ? Entity.GradeCategoryCaptureCylinderOilFeedRate : false;
            }
            set
            {

                if (Entity != null)
                {
                    // Like the other flags, this one is not read by any setter or rule in this
                    // class.
                    if (!Equals(Entity.GradeCategoryCaptureCylinderOilFeedRate, value))
                    {
                        Entity.GradeCategoryCaptureCylinderOilFeedRate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GradeCategoryCaptureCylinderOilFeedRate);
                }
            }
        }
        /// <summary>
        /// Nothing here requires max to be at least min. For example, max 0.8 with min 1.2 is
        /// accepted as is.
        /// </summary>
        public decimal? MaxCloFeedRateApplicable
        {
            get
            {
                return Entity?.MaxCloFeedRateApplicable;
            }
            set
            {

                if (Entity != null)
                {
                    // Each limit is compared on its own; changing the max never re-evaluates or
                    // touches the min.
                    if (!Equals(Entity.MaxCloFeedRateApplicable, value))
                    {
                        Entity.MaxCloFeedRateApplicable = value;
                        AddConditionalIsDirty();
                    }

                    // Notifies only MaxCloFeedRateApplicable; a view showing a min-to-max range
                    // must also listen to MinCloFeedRateApplicable to stay current.
                    RaisePropertyChanged(() => MaxCloFeedRateApplicable);
                }
            }
        }
        /// <summary>
        /// Null leaves the lower bound unset, and it is not cross-checked against
        /// MaxCloFeedRateApplicable.
        /// </summary>
        public decimal? MinCloFeedRateApplicable
        {
            get
            {
                return Entity?.MinCloFeedRateApplicable;
            }
            set
            {

                if (Entity != null)
                {
                    // Null to a number, a number to null, or one number to another each counts as
                    // a change and marks dirty.
                    if (!Equals(Entity.MinCloFeedRateApplicable, value))
                    {
                        Entity.MinCloFeedRateApplicable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => MinCloFeedRateApplicable);
                }
            }
        }
        /// <summary>
        /// The property name matches the entity member it maps to and must stay as it is for
        /// bindings to resolve.
        /// </summary>
        public String GradeCategoryParamter
        {
            get
            {
                return Entity?.GradeCategoryParamter;
            }
            set
            {

                if (Entity != null)
                {
                    // Strings are compared by contents with ordinal rules, so a change in letter
                    // case alone, such as "abc" to "ABC", counts as a change and marks dirty.
                    if (!Equals(Entity.GradeCategoryParamter, value))
                    {
                        Entity.GradeCategoryParamter = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GradeCategoryParamter);
                }
            }
        }

        /// <summary>
        /// Passes only the entity and context, leaving the remaining base parameters at their
        /// defaults; unlike the request wrappers, no OnInitialised call follows and no validation
        /// is set up.
        /// </summary>
        public VesselLubeOilGradeDetailViewModel(VesselLubeOilGradeDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Relies on the base parameterless constructor for Entity; while Entity is null, every
        /// string and decimal getter reads null, every bool getter reads false and every setter
        /// does nothing.
        /// </summary>
        public VesselLubeOilGradeDetailViewModel()
        {
        }
    }
}
