/*
 * Wraps one lube oil grade-wise equipment summary record for data binding and nests further
 * records of the same type beneath it. Every scalar property reads from and writes to the wrapped
 * Entity. It marks the wrapper dirty only when the value really changes, and it raises a change
 * notification on each assignment made while an entity is present. On construction, OnInitialised
 * turns the entity's EquipmentWiseGradeData into child view models of this same class, and each
 * child repeats that step for its own children, so the whole tree is wrapped at once. Cleanup
 * tears the child collection down before handing over to the base class.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.DataServices.Shared.Enumerations;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    public partial class LubeOilGradeWiseEquipmentSummaryViewModel : BaseEntityWrapper<LubeOilGradeWiseEquipmentSummary>
    {

        #region Property "ComponentId"
        /// <summary>
        /// Like every entity-backed property below, the getter returns null instead of throwing
        /// when no entity is wrapped. In that case the setter silently drops the value: nothing is
        /// stored, nothing is marked dirty and no notification fires.
        /// </summary>
        public string ComponentId
        {
            get
            {
                return (Entity == null) ? null : Entity.ComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals decides whether the value is new, and two nulls count as
                    // equal, so assigning null over null changes nothing and does not mark the
                    // wrapper dirty.
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised after the equality check, not inside it, so bound controls
                    // are notified even when the same value is assigned again; only the dirty mark
                    // depends on a real change.
                    this.RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        #endregion

        #region Property "ComponentName"
        public string ComponentName
        {
            get
            {
                return (Entity == null) ? null : Entity.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        #endregion

        #region Property "GrdId"
        /// <summary>
        /// GrdId and GradeName are stored independently, so setting one neither updates nor
        /// notifies the other.
        /// </summary>
        public string GrdId
        {
            get
            {
                return (Entity == null) ? null : Entity.GrdId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GrdId, value))
                    {
                        Entity.GrdId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => GrdId);
                }
            }
        }
        #endregion

        #region Property "GradeName"
        public string GradeName
        {
            get
            {
                return (Entity == null) ? null : Entity.GradeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GradeName, value))
                    {
                        Entity.GradeName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => GradeName);
                }
            }
        }
        #endregion

        #region Property "GradeTbnValue"
        /// <summary>
        /// Nullable decimal properties follow the same pattern, and the getter yields an empty
        /// decimal? when no entity is wrapped.
        /// </summary>
        public decimal? GradeTbnValue
        {
            get
            {
                return (Entity == null) ? default(decimal?) : Entity.GradeTbnValue;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the boxed decimals numerically, so setting 1.00 when
                    // 1.0 is stored counts as no change: the stored value keeps its old scale and
                    // the wrapper is not marked dirty, though the notification below still fires.
                    if (!object.Equals(Entity.GradeTbnValue, value))
                    {
                        Entity.GradeTbnValue = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => GradeTbnValue);
                }
            }
        }
        #endregion

        #region Property "VlkIdGradeCategory"
        /// <summary>
        /// VlkIdGradeCategory and GradeCategory are separate entity values, and nothing here keeps
        /// them in step with each other.
        /// </summary>
        public string VlkIdGradeCategory
        {
            get
            {
                return (Entity == null) ? null : Entity.VlkIdGradeCategory;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VlkIdGradeCategory, value))
                    {
                        Entity.VlkIdGradeCategory = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VlkIdGradeCategory);
                }
            }
        }
        #endregion

        #region Property "GradeCategory"
        public string GradeCategory
        {
            get
            {
                return (Entity == null) ? null : Entity.GradeCategory;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GradeCategory, value))
                    {
                        Entity.GradeCategory = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => GradeCategory);
                }
            }
        }
        #endregion

        #region Property "UnitId"
        /// <summary>
        /// UnitId and UnitDescription are likewise written independently, so a caller changing the
        /// unit must set both.
        /// </summary>
        public string UnitId
        {
            get
            {
                return (Entity == null) ? null : Entity.UnitId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitId, value))
                    {
                        Entity.UnitId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UnitId);
                }
            }
        }
        #endregion

        #region Property "UnitDescription"
        public string UnitDescription
        {
            get
            {
                return (Entity == null) ? null : Entity.UnitDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitDescription, value))
                    {
                        Entity.UnitDescription = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UnitDescription);
                }
            }
        }
        #endregion

        #region Property "LastMonthRob"
        public decimal? LastMonthRob
        {
            get
            {
                return (Entity == null) ? default(decimal?) : Entity.LastMonthRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastMonthRob, value))
                    {
                        Entity.LastMonthRob = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => LastMonthRob);
                }
            }
        }
        #endregion

        #region Property "OpeningStock"
        /// <summary>
        /// OpeningStock, LastMonthRob, SumpOilInSystem, Supply and Consumption are plain
        /// pass-throughs, and none of them triggers any recalculation in this class.
        /// </summary>
        public decimal? OpeningStock
        {
            get
            {
                return (Entity == null) ? default(decimal?) : Entity.OpeningStock;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OpeningStock, value))
                    {
                        Entity.OpeningStock = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => OpeningStock);
                }
            }
        }
        #endregion

        #region Property "SumpOilInSystem"
        public decimal? SumpOilInSystem
        {
            get
            {
                return (Entity == null) ? default(decimal?) : Entity.SumpOilInSystem;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SumpOilInSystem, value))
                    {
                        Entity.SumpOilInSystem = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => SumpOilInSystem);
                }
            }
        }
        #endregion

        #region Property "Supply"
        public decimal? Supply
        {
            get
            {
                return (Entity == null) ? default(decimal?) : Entity.Supply;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Supply, value))
                    {
                        Entity.Supply = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Supply);
                }
            }
        }
        #endregion

        #region Property "Consumption"
        public decimal? Consumption
        {
            get
            {
                return (Entity == null) ? default(decimal?) : Entity.Consumption;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Consumption, value))
                    {
                        Entity.Consumption = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Consumption);
                }
            }
        }
        #endregion

        #region Property "CurrentRob"
        public decimal? CurrentRob
        {
            get
            {
                return (Entity == null) ? default(decimal?) : Entity.CurrentRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrentRob, value))
                    {
                        Entity.CurrentRob = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => CurrentRob);
                }
            }
        }
        #endregion

        #region Property "AdjustmentQuantity"
        public decimal? AdjustmentQuantity
        {
            get
            {
                return (Entity == null) ? default(decimal?) : Entity.AdjustmentQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AdjustmentQuantity, value))
                    {
                        Entity.AdjustmentQuantity = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AdjustmentQuantity);
                }
            }
        }
        #endregion

        #region Property "MlaIdReason"
        /// <summary>
        /// MlaIdReason and Reason are set separately, and neither setter looks at
        /// AdjustmentQuantity.
        /// </summary>
        public string MlaIdReason
        {
            get
            {
                return (Entity == null) ? null : Entity.MlaIdReason;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdReason, value))
                    {
                        Entity.MlaIdReason = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MlaIdReason);
                }
            }
        }
        #endregion

        #region Property "Reason"
        public string Reason
        {
            get
            {
                return (Entity == null) ? null : Entity.Reason;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => Reason);
                }
            }
        }
        #endregion

        #region Property "TotalRob"
        /// <summary>
        /// TotalRob is held as its own entity value; nothing here derives it from the stock,
        /// supply, consumption or adjustment figures, so changing those leaves TotalRob and
        /// CurrentRob untouched.
        /// </summary>
        public decimal? TotalRob
        {
            get
            {
                return (Entity == null) ? default(decimal?) : Entity.TotalRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalRob, value))
                    {
                        Entity.TotalRob = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => TotalRob);
                }
            }
        }
        #endregion

        #region Property "MinCylinderOilFeedRate"
        /// <summary>
        /// The two feed-rate properties are set independently of each other and of AverageBHP.
        /// </summary>
        public decimal? MinCylinderOilFeedRate
        {
            get
            {
                return (Entity == null) ? default(decimal?) : Entity.MinCylinderOilFeedRate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MinCylinderOilFeedRate, value))
                    {
                        Entity.MinCylinderOilFeedRate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MinCylinderOilFeedRate);
                }
            }
        }
        #endregion

        #region Property "MaxCylinderOilFeedRate"
        public decimal? MaxCylinderOilFeedRate
        {
            get
            {
                return (Entity == null) ? default(decimal?) : Entity.MaxCylinderOilFeedRate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaxCylinderOilFeedRate, value))
                    {
                        Entity.MaxCylinderOilFeedRate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MaxCylinderOilFeedRate);
                }
            }
        }
        #endregion

        #region Property "AverageBHP"
        public decimal? AverageBHP
        {
            get
            {
                return (Entity == null) ? default(decimal?) : Entity.AverageBHP;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AverageBHP, value))
                    {
                        Entity.AverageBHP = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => AverageBHP);
                }
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// This constructor starts from a brand-new entity and passes isStartMarkingDirty through
        /// to the base. The child collection is built only if the new entity already carries
        /// EquipmentWiseGradeData; otherwise EquipmentWiseGradeData stays null.
        /// </summary>
        public LubeOilGradeWiseEquipmentSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new LubeOilGradeWiseEquipmentSummary(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }


        #endregion


        #region OnInitialised
        /// <summary>
        /// Both constructors call this after the base has stored the entity, because it reads
        /// Entity.EquipmentWiseGradeData.
        /// </summary>
        private void OnInitialised()
        {
            // A null or empty source leaves EquipmentWiseGradeData as it was, so consumers must
            // handle a null collection rather than an empty one.
            if (Entity.EquipmentWiseGradeData != null && Entity.EquipmentWiseGradeData.Any())
            {
                // Each child entity is wrapped with the two-argument constructor, which runs
                // OnInitialised again. For example, a summary with three equipment entries, each
                // holding two grade entries, yields three child view models with two grandchildren
                // apiece, all sharing this wrapper's NavigationContext.
                EquipmentWiseGradeData = new SpecialisedObservableCollection<LubeOilGradeWiseEquipmentSummaryViewModel>(NavigationContext, Entity.EquipmentWiseGradeData.Select(x => new LubeOilGradeWiseEquipmentSummaryViewModel(x, NavigationContext)));
            }
        }
        #endregion

        /// <summary>
        /// This backing field for the child collection is null until OnInitialised finds data or a
        /// caller assigns one, and it is null again after Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<LubeOilGradeWiseEquipmentSummaryViewModel> _equipmentWiseGradeData;


        public SpecialisedObservableCollection<LubeOilGradeWiseEquipmentSummaryViewModel> EquipmentWiseGradeData
        {
            get { return _equipmentWiseGradeData; }
            // This goes through Set, as IsExpanded does, so a change is reported for the whole
            // collection reference, not for items inside it.
            set { Set(() => EquipmentWiseGradeData, ref _equipmentWiseGradeData, value); }
        }

        /// <summary>
        /// This is view-only state for showing or hiding the child rows. It is not stored on the
        /// entity, so changing it neither touches Entity nor calls AddConditionalIsDirty.
        /// </summary>
        private bool _isExpanded;

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

        /// <summary>
        /// The child collection is cleaned and released before base.Cleanup while this wrapper is
        /// still intact. The field is written directly, so nulling it raises no property change.
        /// </summary>
        public override void Cleanup()
        {
            if (_equipmentWiseGradeData != null)
            {
                _equipmentWiseGradeData.Cleanup();
                _equipmentWiseGradeData = null;
            }
            base.Cleanup();
        }


        /// <summary>
        /// This constructor wraps an existing entity, which is the path OnInitialised uses for
        /// every child, and the base receives only the entity and context.
        /// </summary>
        public LubeOilGradeWiseEquipmentSummaryViewModel(LubeOilGradeWiseEquipmentSummary entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }
    }
}
