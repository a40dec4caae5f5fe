/*
 * Wraps one per-dimension model value of a vessel so a view can bind to it. The entity-backed
 * properties read and write straight through to the wrapped entity, while ModuleColorKPI and
 * IsSelected live in fields. Each setter first passes the incoming value through a changing hook.
 * It then compares that value with the entity's and, only on a real change, stores it, marks the
 * wrapper dirty and calls the changed hook, raising PropertyChanged either way. Every constructor
 * ends in OnInitialised, which maps the colour string to a KPI once, from the entity as it stands
 * at that moment.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard
{
    public partial class SentinelDashboardVesselModelValueDetailViewModel : BaseEntityWrapper<SentinelDashboardVesselModelValueDetail>
    {
        #region members vars

        /// <summary>
        /// Assigned only in OnInitialised and has no setter, so no later property assignment
        /// changes it.
        /// </summary>
        private KPI _moduleColorKPI;
        /// <summary>
        /// Pure view state kept outside the entity, so toggling selection never marks the wrapper
        /// dirty.
        /// </summary>
        private bool _isSelected;
        #endregion

        #region properties

        #region SentinelDashboardVesselModelValueDetail

        /// <summary>
        /// With no entity, assignments are silently dropped and no notification is raised.
        /// </summary>
        public String VesselId
        {
            get => Entity != null ? Entity.VesselId : null;
            set
            {
                if (Entity != null)
                {
                    // The hook takes the value by ref and can rewrite it, and the rewritten value
                    // is what gets compared and stored.
                    OnVesselIdChanging(ref value);
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Reached only when the stored value really differs, so reassigning an
                        // equal value leaves the dirty state alone.
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    // Raised even when nothing changed, so bindings refresh on every assignment
                    // made while an entity is present.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public String ModelDimensionId
        {
            get => Entity != null ? Entity.ModelDimensionId : null;
            set
            {
                if (Entity != null)
                {
                    OnModelDimensionIdChanging(ref value);
                    if (!Equals(Entity.ModelDimensionId, value))
                    {
                        Entity.ModelDimensionId = value;
                        AddConditionalIsDirty();
                        OnModelDimensionIdChanged();
                    }
                    RaisePropertyChanged(() => ModelDimensionId);
                }
            }
        }
        public String ModelDimensionName
        {
            get => Entity != null ? Entity.ModelDimensionName : null;
            set
            {
                if (Entity != null)
                {
                    OnModelDimensionNameChanging(ref value);
                    if (!Equals(Entity.ModelDimensionName, value))
                    {
                        Entity.ModelDimensionName = value;
                        AddConditionalIsDirty();
                        OnModelDimensionNameChanged();
                    }
                    RaisePropertyChanged(() => ModelDimensionName);
                }
            }
        }
        /// <summary>
        /// Equality here uses decimal value comparison, which ignores scale: with 1.0 stored,
        /// assigning 1.00 counts as unchanged, and the entity keeps 1.0.
        /// </summary>
        public decimal? ModelValue
        {
            get => Entity?.ModelValue;
            set
            {
                if (Entity != null)
                {
                    OnModelValueChanging(ref value);
                    if (!Equals(Entity.ModelValue, value))
                    {
                        Entity.ModelValue = value;
                        AddConditionalIsDirty();
                        OnModelValueChanged();
                    }
                    RaisePropertyChanged(() => ModelValue);
                }
            }
        }
        public String ModelValueColor
        {
            get => Entity != null ? Entity.ModelValueColor : null;
            set
            {
                if (Entity != null)
                {
                    OnModelValueColorChanging(ref value);
                    if (!Equals(Entity.ModelValueColor, value))
                    {
                        Entity.ModelValueColor = value;
                        AddConditionalIsDirty();
                        OnModelValueColorChanged();
                    }
                    RaisePropertyChanged(() => ModelValueColor);
                }
            }
        }
        /// <summary>
        /// Reads null both when there is no entity and when the entity holds no order, so callers
        /// cannot tell those two cases apart from this value.
        /// </summary>
        public int? SortOrder
        {
            get => Entity?.SortOrder;
            set
            {
                if (Entity != null)
                {
                    OnSortOrderChanging(ref value);
                    if (!Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                        OnSortOrderChanged();
                    }
                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }
        /// <summary>
        /// Reads as false when there is no entity; the vessel row uses this to decide whether any
        /// override is active.
        /// </summary>
        public bool HasActiveOverride
        {
            get => Entity?.HasActiveOverride ?? false;
            set
            {
                if (Entity != null)
                {
                    OnHasActiveOverrideChanging(ref value);
                    // Compares boxed bools, so assigning the flag's current value skips the dirty
                    // marking and the changed hook.
                    if (!Equals(Entity.HasActiveOverride, value))
                    {
                        Entity.HasActiveOverride = value;
                        AddConditionalIsDirty();
                        OnHasActiveOverrideChanged();
                    }
                    RaisePropertyChanged(() => HasActiveOverride);
                }
            }
        }
        /// <summary>
        /// Read-only and derived from ModelValueColor in OnInitialised, so changing the colour
        /// later does not update it.
        /// </summary>
        public KPI ModuleColorKPI
        {
            get => _moduleColorKPI;
        }

        public bool IsSelected
        {
            get => _isSelected;
            // Set raises PropertyChanged only when the value actually changes, unlike the
            // entity-backed setters above.
            set => Set(() => IsSelected, ref _isSelected, value);
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// A new empty entity is always wrapped here, so the initial colour derivation sees the
        /// defaults of that new entity.
        /// </summary>
        public SentinelDashboardVesselModelValueDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SentinelDashboardVesselModelValueDetail(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // OnCreated runs first so that any setup it does is in place before the KPI is
            // derived.
            OnCreated();

            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Uses the same colour mapping as the vessel row but with no sort rank; an unrecognised or
        /// blank colour maps to no rating.
        /// </summary>
        private void OnInitialised()
        {
            // Null, empty and whitespace-only strings all end here; for example " " gives NoRating
            // without reaching the enum comparisons.
            if (String.IsNullOrWhiteSpace(ModelValueColor))
            {
                _moduleColorKPI = KPI.NoRating;
            }
            else
            {
                // Exact, case-sensitive string match against the enum's key value; any other
                // string is treated as no rating.
                if (ModelValueColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.DarkGreen))
                {
                    // The dark green key maps to the plain Green KPI, because KPI has no separate
                    // dark variant in this mapping.
                    _moduleColorKPI = KPI.Green;
                }
                else if (ModelValueColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.LightGreen))
                {
                    _moduleColorKPI = KPI.LightGreen;
                }
                else if (ModelValueColor == EnumsHelper.GetKeyValue(SentinelDashboardColor.Orange))
                {
                    _moduleColorKPI = KPI.Orange;
                }
                else
                {
                    _moduleColorKPI = KPI.NoRating;
                }
            }
            // Raised once per initialisation, even when the KPI equals its previous value.
            RaisePropertyChanged(() => ModuleColorKPI);
        }
        /// <summary>
        /// A partial method with no implementing declaration makes its calls do nothing, and the
        /// ref value then passes through unchanged.
        /// </summary>
        partial void OnVesselIdChanging(ref String value);
        partial void OnVesselIdChanged();
        partial void OnModelDimensionIdChanging(ref String value);
        partial void OnModelDimensionIdChanged();
        partial void OnModelDimensionNameChanging(ref String value);
        partial void OnModelDimensionNameChanged();
        partial void OnModelValueChanging(ref decimal? value);
        partial void OnModelValueChanged();
        partial void OnModelValueColorChanging(ref String value);
        partial void OnModelValueColorChanged();
        partial void OnSortOrderChanging(ref int? value);
        partial void OnSortOrderChanged();
        partial void OnHasActiveOverrideChanging(ref bool value);
        partial void OnHasActiveOverrideChanged();

        /// <summary>
        /// Wraps an existing entity with dirty marking switched on by default.
        /// </summary>
        public SentinelDashboardVesselModelValueDetailViewModel(SentinelDashboardVesselModelValueDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes isNew false and validateOnPropertyChanged true to the base by position. Unlike
        /// the new-entity constructor, it does not call OnCreated.
        /// </summary>
        public SentinelDashboardVesselModelValueDetailViewModel(SentinelDashboardVesselModelValueDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The KPI reflects the supplied entity's colour at construction; later colour changes
            // do not reach it.
            OnInitialised();
        }

        /// <summary>
        /// Chains to the new-entity constructor with dirty marking switched on.
        /// </summary>
        public SentinelDashboardVesselModelValueDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
