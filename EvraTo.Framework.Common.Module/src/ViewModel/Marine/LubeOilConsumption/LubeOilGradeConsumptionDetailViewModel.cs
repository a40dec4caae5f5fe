/*
 * Wraps one lube oil grade consumption record for a component so a view can bind to it, edit it
 * and track unsaved changes. Each property reads from and writes through to the wrapped entity.
 * Edits to sump oil, consumption, cylinder oil feed rates and average BHP are also copied into a
 * list of attribute rows, keyed by grade, component and attribute. CalculateTotalROB derives the
 * current and total remaining-on-board figures from the stock, supply and consumption values.
 * Setup happens once in the constructors: it builds the attribute rows, fixes the two edit flags
 * and registers the non-negative checks. Cleanup releases the rows and the command.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.LubeOilConsumption;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption
{
    public partial class LubeOilGradeConsumptionDetailViewModel : BaseEntityWrapper<LubeOilGradeConsumptionDetail>
    {
        /// <summary>
        /// Computed once in OnInitialised from the entity's flags. A later change to those flags
        /// through their setters does not update these fields.
        /// </summary>
        bool _isCloFeedRateEditable;
        bool _isSystemSumpOilEditable;
        /// <summary>
        /// Every entity-backed property follows the same pattern. When Entity is null, the getter
        /// returns null and the setter does nothing, without any notification. The entity is
        /// written and marked dirty only when object.Equals reports a difference. The change
        /// notification is raised even when the value is unchanged.
        /// </summary>
        public string ComponentId
        {
            get { return Entity?.ComponentId; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string ComponentName
        {
            get { return Entity?.ComponentName; }
            set
            {
                if (Entity is not null)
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

        /// <summary>
        /// Part of the key used to find attribute rows. Changing it later does not re-key rows that
        /// were already added, so the next sync handler call looks for and adds a row under the new
        /// value.
        /// </summary>
        public string GrdId
        {
            get { return Entity?.GrdId; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.GrdId, value))
                    {
                        Entity.GrdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GrdId);
                }
            }
        }

        public string GradeName
        {
            get { return Entity?.GradeName; }
            set
            {
                if (Entity is not null)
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
        /// Equality goes through object.Equals, which compares decimals by value. For example,
        /// assigning 1.00 when 1.0 is stored counts as no change, so nothing is marked dirty and
        /// the entity keeps 1.0.
        /// </summary>
        public decimal? GradeTbnValue
        {
            get { return Entity?.GradeTbnValue; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.GradeTbnValue, value))
                    {
                        Entity.GradeTbnValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GradeTbnValue);
                }
            }
        }

        /// <summary>
        /// CalculateTotalROB falls back to this value only when OpeningStock is null. An
        /// OpeningStock of 0 still takes precedence over it.
        /// </summary>
        public decimal? LastMonthRob
        {
            get { return Entity?.LastMonthRob; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.LastMonthRob, value))
                    {
                        Entity.LastMonthRob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastMonthRob);
                }
            }
        }

        /// <summary>
        /// Its nullable value counts as false when the system sump oil edit flag is worked out in
        /// OnInitialised.
        /// </summary>
        public bool? ComponentUsesSystemOil
        {
            get { return Entity?.ComponentUsesSystemOil; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.ComponentUsesSystemOil, value))
                    {
                        Entity.ComponentUsesSystemOil = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentUsesSystemOil);
                }
            }
        }

        /// <summary>
        /// A real change first marks the entity dirty, then copies the new value into the
        /// SumpOilInSystem attribute row, and only then raises the notification. This means
        /// listeners see the row already synced.
        /// </summary>
        public decimal? SumpOilInSystem
        {
            get { return Entity?.SumpOilInSystem; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.SumpOilInSystem, value))
                    {
                        Entity.SumpOilInSystem = value;
                        AddConditionalIsDirty();
                        OnSumpOilInSystemChanged();
                    }
                    RaisePropertyChanged(() => SumpOilInSystem);
                }
            }
        }

        /// <summary>
        /// Added, not subtracted, in CalculateTotalROB. A null value counts as zero there.
        /// </summary>
        public decimal? Supply
        {
            get { return Entity?.Supply; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.Supply, value))
                    {
                        Entity.Supply = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Supply);
                }
            }
        }

        /// <summary>
        /// A real change is mirrored into the Consumption attribute row through
        /// OnConsumptionChanged. A negative value is flagged by the validation registered in
        /// AddValidation.
        /// </summary>
        public decimal? Consumption
        {
            get { return Entity?.Consumption; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.Consumption, value))
                    {
                        Entity.Consumption = value;
                        AddConditionalIsDirty();
                        OnConsumptionChanged();
                    }
                    RaisePropertyChanged(() => Consumption);
                }
            }
        }

        /// <summary>
        /// Its change hook is a partial method, so what happens beyond the dirty mark depends on
        /// the body supplied for it. CalculateTotalROB adds this value onto CurrentRob to produce
        /// TotalRob.
        /// </summary>
        public decimal? AdjustmentQuantity
        {
            get { return Entity?.AdjustmentQuantity; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AdjustmentQuantity, value))
                    {
                        Entity.AdjustmentQuantity = value;
                        AddConditionalIsDirty();
                        OnAdjustmentQuantityChanged();
                    }
                    RaisePropertyChanged(() => AdjustmentQuantity);
                }
            }
        }

        /// <summary>
        /// CalculateTotalROB assigns through this setter. The result is therefore marked dirty only
        /// when it differs from the stored total.
        /// </summary>
        public decimal? TotalRob
        {
            get { return Entity?.TotalRob; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.TotalRob, value))
                    {
                        Entity.TotalRob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRob);
                }
            }
        }

        public int? RunningHours
        {
            get { return Entity?.RunningHours; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.RunningHours, value))
                    {
                        Entity.RunningHours = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RunningHours);
                }
            }
        }

        /// <summary>
        /// Like AdjustmentQuantity, its extra change behaviour rests on a partial hook.
        /// UpdateAdjustmentQuantityAttributeEntry copies this value onto the TotalRob attribute
        /// row.
        /// </summary>
        public string MlaIdReason
        {
            get { return Entity?.MlaIdReason; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.MlaIdReason, value))
                    {
                        Entity.MlaIdReason = value;
                        AddConditionalIsDirty();
                        OnMlaIdReasonChanged();
                    }
                    RaisePropertyChanged(() => MlaIdReason);
                }
            }
        }

        public string Reason
        {
            get { return Entity?.Reason; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }

        public string VlkIdGradeCategory
        {
            get { return Entity?.VlkIdGradeCategory; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.VlkIdGradeCategory, value))
                    {
                        Entity.VlkIdGradeCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VlkIdGradeCategory);
                }
            }
        }

        public string GradeCategory
        {
            get { return Entity?.GradeCategory; }
            set
            {
                if (Entity is not null)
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

        /// <summary>
        /// Takes precedence over LastMonthRob as the starting stock in CalculateTotalROB whenever
        /// it is not null.
        /// </summary>
        public decimal? OpeningStock
        {
            get { return Entity?.OpeningStock; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.OpeningStock, value))
                    {
                        Entity.OpeningStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OpeningStock);
                }
            }
        }

        /// <summary>
        /// CalculateTotalROB writes Entity.CurrentRob directly instead of going through this
        /// setter. That recalculation therefore never marks the entity dirty for this property.
        /// </summary>
        public decimal? CurrentRob
        {
            get { return Entity?.CurrentRob; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.CurrentRob, value))
                    {
                        Entity.CurrentRob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentRob);
                }
            }
        }

        /// <summary>
        /// Copied onto every attribute row that a sync handler creates or updates. Changing it
        /// alone does not refresh rows already in the list.
        /// </summary>
        public string UnitId
        {
            get { return Entity?.UnitId; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.UnitId, value))
                    {
                        Entity.UnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitId);
                }
            }
        }

        public string UnitDescription
        {
            get { return Entity?.UnitDescription; }
            set
            {
                if (Entity is not null)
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
        /// Synced into the MinCyOilFeedRateApplicable attribute row on change. This is a different
        /// entity field from MinCloFeedRateApplicable, which only stores its own value.
        /// </summary>
        public decimal? MinCylinderOilFeedRate
        {
            get { return Entity?.MinCylinderOilFeedRate; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.MinCylinderOilFeedRate, value))
                    {
                        Entity.MinCylinderOilFeedRate = value;
                        AddConditionalIsDirty();
                        OnMinCylinderOilFeedRateChanged();
                    }
                    RaisePropertyChanged(() => MinCylinderOilFeedRate);
                }
            }
        }

        /// <summary>
        /// Synced into the MaxCyOilFeedRateApplicable attribute row on change and validated to be
        /// non-negative.
        /// </summary>
        public decimal? MaxCylinderOilFeedRate
        {
            get { return Entity?.MaxCylinderOilFeedRate; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.MaxCylinderOilFeedRate, value))
                    {
                        Entity.MaxCylinderOilFeedRate = value;
                        AddConditionalIsDirty();
                        OnMaxCylinderOilFeedRateChanged();
                    }
                    RaisePropertyChanged(() => MaxCylinderOilFeedRate);
                }
            }
        }

        /// <summary>
        /// The bool getters return false rather than null when Entity is null, so the edit flags
        /// computed from them come out false for a missing entity.
        /// </summary>
        public bool GradeCategoryCaptureSumpOilInSystem
        {
            get { return Entity != null && Entity.GradeCategoryCaptureSumpOilInSystem; }
            set
            {
                if (Entity is not null)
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

        public decimal? MaxEquipmentSystemOil
        {
            get { return Entity?.MaxEquipmentSystemOil; }
            set
            {
                if (Entity is not null)
                {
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
        /// Combined with GradeCategoryCaptureCylinderOilFeedRate in OnInitialised.
        /// IsCloFeedRateEditable is true only when both are true.
        /// </summary>
        public bool EquipmentCloFeedRateApplicable
        {
            get { return Entity != null && Entity.EquipmentCloFeedRateApplicable; }
            set
            {
                if (Entity is not null)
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
            get { return Entity != null && Entity.GradeCategoryCaptureCylinderOilFeedRate; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.GradeCategoryCaptureCylinderOilFeedRate, value))
                    {
                        Entity.GradeCategoryCaptureCylinderOilFeedRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GradeCategoryCaptureCylinderOilFeedRate);
                }
            }
        }

        public decimal? MaxCloFeedRateApplicable
        {
            get { return Entity?.MaxCloFeedRateApplicable; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.MaxCloFeedRateApplicable, value))
                    {
                        Entity.MaxCloFeedRateApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaxCloFeedRateApplicable);
                }
            }
        }

        public decimal? MinCloFeedRateApplicable
        {
            get { return Entity?.MinCloFeedRateApplicable; }
            set
            {
                if (Entity is not null)
                {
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
        /// Synced into the AvgBhp attribute row on change and checked to be non-negative.
        /// </summary>
        public decimal? AverageBHP
        {
            get { return Entity?.AverageBHP; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AverageBHP, value))
                    {
                        Entity.AverageBHP = value;
                        AddConditionalIsDirty();
                        OnAverageBHPChanged();
                    }
                    RaisePropertyChanged(() => AverageBHP);
                }
            }
        }

        public bool AverageBHPApplicable
        {
            get { return Entity != null && Entity.AverageBHPApplicable; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AverageBHPApplicable, value))
                    {
                        Entity.AverageBHPApplicable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AverageBHPApplicable);
                }
            }
        }

        /// <summary>
        /// Stored and marked dirty like the other entity fields. The order lines command looks only
        /// at SupplyLorId and not at this count.
        /// </summary>
        public int? OrderLinesCount
        {
            get { return Entity?.OrderLinesCount; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.OrderLinesCount, value))
                    {
                        Entity.OrderLinesCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderLinesCount);
                }
            }
        }

        /// <summary>
        /// NavigateToViewOrderLines does nothing while this is null, empty or whitespace.
        /// </summary>
        public string SupplyLorId
        {
            get { return Entity?.SupplyLorId; }
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.SupplyLorId, value))
                    {
                        Entity.SupplyLorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplyLorId);
                }
            }
        }

        /// <summary>
        /// Created lazily on first access to the property and dropped in Cleanup. If the property
        /// is read again after Cleanup, a new command is built.
        /// </summary>
        RelayCommand _navigateToViewOrderLinesCommand;
        public RelayCommand NavigateToViewOrderLinesCommand => _navigateToViewOrderLinesCommand ?? (_navigateToViewOrderLinesCommand = new RelayCommand(NavigateToViewOrderLines));

        /// <summary>
        /// Stays null when the entity arrives with no rows. The first sync handler that runs
        /// creates an empty list through the property setter, which raises the change notification
        /// once.
        /// </summary>
        List<LubeOilGradeConsumptionRobDetailViewModel> _gradeConsumptionAndRobData;
        public List<LubeOilGradeConsumptionRobDetailViewModel> GradeConsumptionAndRobData
        {
            get { return _gradeConsumptionAndRobData; }
            set { Set(() => this.GradeConsumptionAndRobData, ref _gradeConsumptionAndRobData, value); }
        }

        /// <summary>
        /// Held only on the view model, not on the entity. Setting it neither marks the record
        /// dirty nor is saved with the entity. It is passed along when navigating to order lines.
        /// </summary>
        string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }

            set { Set(() => this.VesselId, ref _vesselId, value); }
        }

        #region PVs
        /// <summary>
        /// Expose the fields fixed during initialisation. Each notification is raised explicitly in
        /// OnInitialised, because these read-only properties have no setter to raise it.
        /// </summary>
        public bool IsCloFeedRateEditable => _isCloFeedRateEditable;
        public bool IsSystemSumpOilEditable => _isSystemSumpOilEditable;
        #endregion

        /// <summary>
        /// Wraps a fresh empty entity, so no attribute rows exist yet and both edit flags start
        /// false unless the entity's defaults say otherwise.
        /// </summary>
        public LubeOilGradeConsumptionDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LubeOilGradeConsumptionDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();

        }

        /// <summary>
        /// Wraps a grade's consumption detail loaded from the vessel.
        /// </summary>
        public LubeOilGradeConsumptionDetailViewModel(LubeOilGradeConsumptionDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Both constructors call this after the base constructor has set Entity, and it
        /// dereferences Entity directly. It converts stored rows into row view models, fixes the
        /// two edit flags and registers validation, in that order.
        /// </summary>
        private void OnInitialised()
        {
            // Both the null check and the Any check leave GradeConsumptionAndRobData null when
            // there are no rows, instead of creating an empty list.
            if (Entity.LubeOilGradeConsumptionRobDetails is not null && Entity.LubeOilGradeConsumptionRobDetails.Any())
            {
                GradeConsumptionAndRobData = Entity.LubeOilGradeConsumptionRobDetails.Select(x => new LubeOilGradeConsumptionRobDetailViewModel(x,NavigationContext)).ToList();
            }
            // For example, a component that has the feed rate applicable, under a grade category
            // that does not capture the feed rate, gives false here.
            _isCloFeedRateEditable = EquipmentCloFeedRateApplicable && GradeCategoryCaptureCylinderOilFeedRate;
            RaisePropertyChanged(() => IsCloFeedRateEditable);

            _isSystemSumpOilEditable = ComponentUsesSystemOil.GetValueOrDefault() && GradeCategoryCaptureSumpOilInSystem;
            RaisePropertyChanged(() => IsSystemSumpOilEditable);

            AddValidation();
        }

        /// <summary>
        /// Keeps exactly one SumpOilInSystem row per grade and component in the list. It updates
        /// the matching row's value and unit, or appends a new row when none matches. Because
        /// FirstOrDefault is used, only the first row found is updated if duplicates were loaded.
        /// </summary>
        private void OnSumpOilInSystemChanged()
        {
            if (GradeConsumptionAndRobData == null)
            {
                GradeConsumptionAndRobData = new List<LubeOilGradeConsumptionRobDetailViewModel>();
            }

            var gradeConsumption = GradeConsumptionAndRobData.FirstOrDefault(x =>
                x.GrdId == GrdId && x.ComponentId == ComponentId && x.MlaIdAttribute == LubeOilConsumptionAttribute.SumpOilInSystem.GetKeyValue());

            if (gradeConsumption != null)
            {
                gradeConsumption.AttributeNumericValue = SumpOilInSystem;
                gradeConsumption.UnitId = UnitId;
            }
            else
            {
                LubeOilGradeConsumptionRobDetailViewModel newGradeRob = new LubeOilGradeConsumptionRobDetailViewModel(NavigationContext)
                {
                    GrdId = GrdId,
                    ComponentId = ComponentId,
                    MlaIdAttribute = LubeOilConsumptionAttribute.SumpOilInSystem.GetKeyValue(),
                    AttributeNumericValue = SumpOilInSystem,
                    UnitId = UnitId

                };
                GradeConsumptionAndRobData.Add(newGradeRob);
            }
        }

        /// <summary>
        /// Same find-or-add sync as the sump oil handler, keyed on the Consumption attribute. A
        /// null Consumption is written through as a null value and does not remove the row.
        /// </summary>
        private void OnConsumptionChanged()
        {
            if (GradeConsumptionAndRobData == null)
            {
                GradeConsumptionAndRobData = new List<LubeOilGradeConsumptionRobDetailViewModel>();
            }

            var gradeConsumption = GradeConsumptionAndRobData.FirstOrDefault(x =>
                x.GrdId == GrdId && x.ComponentId == ComponentId && x.MlaIdAttribute == LubeOilConsumptionAttribute.Consumption.GetKeyValue());

            if (gradeConsumption != null)
            {
                gradeConsumption.AttributeNumericValue = Consumption;
                gradeConsumption.UnitId = UnitId;
            }
            else
            {
                LubeOilGradeConsumptionRobDetailViewModel newGradeRob = new LubeOilGradeConsumptionRobDetailViewModel(NavigationContext)
                {
                    GrdId = GrdId,
                    ComponentId = ComponentId,
                    MlaIdAttribute = LubeOilConsumptionAttribute.Consumption.GetKeyValue(),
                    AttributeNumericValue = Consumption,
                    UnitId = UnitId

                };
                GradeConsumptionAndRobData.Add(newGradeRob);
            }
        }

        /// <summary>
        /// Finds or adds the row for the MinCyOilFeedRateApplicable attribute key and copies
        /// MinCylinderOilFeedRate and UnitId into it.
        /// </summary>
        private void OnMinCylinderOilFeedRateChanged()
        {
            if (GradeConsumptionAndRobData == null)
            {
                GradeConsumptionAndRobData = new List<LubeOilGradeConsumptionRobDetailViewModel>();
            }

            var gradeConsumption = GradeConsumptionAndRobData.FirstOrDefault(x =>
                x.GrdId == GrdId && x.ComponentId == ComponentId && x.MlaIdAttribute == LubeOilConsumptionAttribute.MinCyOilFeedRateApplicable.GetKeyValue());

            if (gradeConsumption != null)
            {
                gradeConsumption.AttributeNumericValue = MinCylinderOilFeedRate;
                gradeConsumption.UnitId = UnitId;
            }
            else
            {
                LubeOilGradeConsumptionRobDetailViewModel newGradeRob = new LubeOilGradeConsumptionRobDetailViewModel(NavigationContext)
                {
                    GrdId = GrdId,
                    ComponentId = ComponentId,
                    MlaIdAttribute = LubeOilConsumptionAttribute.MinCyOilFeedRateApplicable.GetKeyValue(),
                    AttributeNumericValue = MinCylinderOilFeedRate,
                    UnitId = UnitId

                };
                GradeConsumptionAndRobData.Add(newGradeRob);
            }
        }

        /// <summary>
        /// Finds or adds the row for the MaxCyOilFeedRateApplicable attribute key, under the same
        /// grade and component match as the other handlers.
        /// </summary>
        private void OnMaxCylinderOilFeedRateChanged()
        {
            if (GradeConsumptionAndRobData == null)
            {
                GradeConsumptionAndRobData = new List<LubeOilGradeConsumptionRobDetailViewModel>();
            }

            var gradeConsumption = GradeConsumptionAndRobData.FirstOrDefault(x =>
                x.GrdId == GrdId && x.ComponentId == ComponentId && x.MlaIdAttribute == LubeOilConsumptionAttribute.MaxCyOilFeedRateApplicable.GetKeyValue());

            if (gradeConsumption != null)
            {
                gradeConsumption.AttributeNumericValue = MaxCylinderOilFeedRate;
                gradeConsumption.UnitId = UnitId;
            }
            else
            {
                LubeOilGradeConsumptionRobDetailViewModel newGradeRob = new LubeOilGradeConsumptionRobDetailViewModel(NavigationContext)
                {
                    GrdId = GrdId,
                    ComponentId = ComponentId,
                    MlaIdAttribute = LubeOilConsumptionAttribute.MaxCyOilFeedRateApplicable.GetKeyValue(),
                    AttributeNumericValue = MaxCylinderOilFeedRate,
                    UnitId = UnitId

                };
                GradeConsumptionAndRobData.Add(newGradeRob);
            }
        }

        /// <summary>
        /// Finds or adds the AvgBhp row. Its value is AverageBHP, including null when the field is
        /// cleared.
        /// </summary>
        private void OnAverageBHPChanged()
        {
            if (GradeConsumptionAndRobData == null)
            {
                GradeConsumptionAndRobData = new List<LubeOilGradeConsumptionRobDetailViewModel>();
            }

            var gradeConsumption = GradeConsumptionAndRobData.FirstOrDefault(x =>
                x.GrdId == GrdId && x.ComponentId == ComponentId && x.MlaIdAttribute == LubeOilConsumptionAttribute.AvgBhp.GetKeyValue());

            if (gradeConsumption != null)
            {
                gradeConsumption.AttributeNumericValue = AverageBHP;
                gradeConsumption.UnitId = UnitId;
            }
            else
            {
                LubeOilGradeConsumptionRobDetailViewModel newGradeRob = new LubeOilGradeConsumptionRobDetailViewModel(NavigationContext)
                {
                    GrdId = GrdId,
                    ComponentId = ComponentId,
                    MlaIdAttribute = LubeOilConsumptionAttribute.AvgBhp.GetKeyValue(),
                    AttributeNumericValue = AverageBHP,
                    UnitId = UnitId

                };
                GradeConsumptionAndRobData.Add(newGradeRob);
            }
        }

        /// <summary>
        /// CurrentRob is the starting stock plus sump oil, minus consumption, plus supply, with
        /// nulls as zero. For example, OpeningStock null, LastMonthRob 100, sump 20, consumption 30
        /// and supply 50 give 140. An adjustment of -5 then makes TotalRob 135. Entity must be
        /// non-null.
        /// </summary>
        public void CalculateTotalROB()
        {
            Entity.CurrentRob = (OpeningStock ?? LastMonthRob ?? 0) + SumpOilInSystem.GetValueOrDefault() - Consumption.GetValueOrDefault() + Supply.GetValueOrDefault();
            // Raised by hand because the line above sets the entity field directly and skips the
            // property setter.
            RaisePropertyChanged(() => CurrentRob);
            TotalRob = (CurrentRob ?? 0) + (AdjustmentQuantity ?? 0);
        }

        /// <summary>
        /// Unlike the other sync handlers, this one matches on grade and the TotalRob attribute
        /// only, without the component. The row stores AdjustmentQuantity as its value, together
        /// with MlaIdReason and the unit. ComponentId is set only when a new row is created.
        /// </summary>
        private void UpdateAdjustmentQuantityAttributeEntry()
        {
            if (GradeConsumptionAndRobData == null)
            {
                GradeConsumptionAndRobData = new List<LubeOilGradeConsumptionRobDetailViewModel>();
            }

            var gradeConsumption = GradeConsumptionAndRobData.FirstOrDefault(x =>
                x.GrdId == GrdId && x.MlaIdAttribute == LubeOilConsumptionAttribute.TotalRob.GetKeyValue());

            if (gradeConsumption != null)
            {
                gradeConsumption.AttributeNumericValue = AdjustmentQuantity;
                gradeConsumption.MlaIdReason = MlaIdReason;
                gradeConsumption.UnitId = UnitId;
            }
            else
            {
                LubeOilGradeConsumptionRobDetailViewModel newGradeRob = new LubeOilGradeConsumptionRobDetailViewModel(NavigationContext)
                {
                    GrdId = GrdId,
                    ComponentId = ComponentId,
                    MlaIdAttribute = LubeOilConsumptionAttribute.TotalRob.GetKeyValue(),
                    AttributeNumericValue = AdjustmentQuantity,
                    MlaIdReason = MlaIdReason,
                    UnitId = UnitId

                };
                GradeConsumptionAndRobData.Add(newGradeRob);
            }
        }

        /// <summary>
        /// Registers one check for each of the five synced numeric fields. Each check returns an
        /// empty string when the value is valid. A null value passes, because a lifted comparison
        /// with null yields false. Zero passes, and only values below zero return the message.
        /// </summary>
        private void AddValidation()
        {
            AddPropertyValidation(() => Consumption, () =>
            {
                if (Consumption < 0 && Consumption != null)
                {
                    return "Please enter grade consumption quantity greater than or equal to 0.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => SumpOilInSystem, () =>
            {
                if (SumpOilInSystem < 0 && SumpOilInSystem != null)
                {
                    return "Please enter sump oil in system greater than or equal to 0.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => MinCylinderOilFeedRate, () =>
            {
                if (MinCylinderOilFeedRate < 0 && MinCylinderOilFeedRate != null)
                {
                    return "Please enter min cylinder oil feed rate greater than or equal to 0.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => MaxCylinderOilFeedRate, () =>
            {
                if (MaxCylinderOilFeedRate < 0 && MaxCylinderOilFeedRate != null)
                {
                    return "Please enter max cylinder oil feed rate greater than or equal to 0.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => AverageBHP, () =>
            {
                if (AverageBHP < 0 && AverageBHP != null)
                {
                    return "Please enter avg. BHP greater than or equal to 0.";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// Passes VesselId and SupplyLorId to the order lines dialog as a navigation parameter.
        /// VesselId may still be null if it was never assigned.
        /// </summary>
        private void NavigateToViewOrderLines()
        {
            if (!string.IsNullOrWhiteSpace(SupplyLorId))
            {
                var para = new LubeOilNavigationParameter()
                {
                    VesselId = VesselId,
                    LorId = SupplyLorId
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToViewLubeOilSupplyOrderLinesDialogView(NavigationContext, para);
            }
        }

        /// <summary>
        /// Cleans up each row view model before clearing and dropping the list. It then drops the
        /// command before the base cleanup runs. Cleanup goes through the field, so no change
        /// notification is raised.
        /// </summary>
        public override void Cleanup()
        {
            if (_gradeConsumptionAndRobData is not null)
            {
                _gradeConsumptionAndRobData.ForEach(x => x.Cleanup());
                _gradeConsumptionAndRobData.Clear();
                _gradeConsumptionAndRobData = null;
            }
            _navigateToViewOrderLinesCommand = null;
            base.Cleanup();
        }
        /// <summary>
        /// Hooks with no arguments, called only after a real change has been written to the entity
        /// and marked dirty. They run before the property's own notification.
        /// </summary>
        partial void OnAdjustmentQuantityChanged();
        partial void OnMlaIdReasonChanged();
    }
}
