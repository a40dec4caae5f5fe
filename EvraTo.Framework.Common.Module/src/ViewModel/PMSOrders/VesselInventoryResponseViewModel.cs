/*
 * Wraps a VesselInventoryResponse entity as a bindable view model and exposes its fields through
 * properties. Each setter writes to the entity, calls AddConditionalIsDirty when the value really
 * changes and raises a change notification. On construction OnInitialised parses the
 * comma-separated UnitCost into a list of supplier prices, takes the cheapest as the base cost,
 * and derives the catalogue-mapping flag from two source fields. After that, each real change to
 * QuantityRequired goes through OnQuantityRequiredChanged, which recomputes EstimatedCostValue,
 * re-notifies the two reorder-level flags and invokes two optional callbacks. Cleanup drops those
 * callbacks before base cleanup runs.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using System.Globalization;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSOrders
{
    /// <summary>
    /// Overseeds the common business logic of a proxy object
    /// </summary>
    public partial class VesselInventoryResponseViewModel: Common.ViewModel.BaseEntityWrapper<VesselInventoryResponse>
    {
        /// <summary>
        /// Passes true for isStartMarkingDirty, so this overload behaves exactly like the
        /// three-argument constructor called with true.
        /// </summary>
        public VesselInventoryResponseViewModel(VesselInventoryResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the supplied entity and, unlike the context-only constructor, never calls
        /// OnCreated, so OnInitialised is the only hook that runs. If Entity is null at that point,
        /// OnInitialised leaves the supplier list and base cost null, and the mapping-flag setter
        /// does nothing.
        /// </summary>
        public VesselInventoryResponseViewModel(VesselInventoryResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The derived values come from the entity passed in. OnInitialised can also write the
            // mapping flag back into that entity through IsBelvitoCatalogItemMapped.
            OnInitialised();
        }

        #region Properties

        public string ComponentId
        {
            // With no entity every getter returns null and every setter is ignored without raising
            // any notification.
            get { return Entity?.ComponentId; }
            set
            {
                if(Entity != null)
                {
                    // The partial Changing hook receives the value by ref and may replace it
                    // before the comparison. The comparison and the store then use the replaced
                    // value.
                    OnComponentIdChanging(ref value);
                    // Only an actual change marks the wrapper dirty and fires the Changed hook.
                    // PropertyChanged below is raised either way, so a rejected or identical value
                    // still makes bindings re-read the entity.
                    if(!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                        OnComponentIdChanged();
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
                if(Entity != null)
                {
                    // The hook runs before the entity value is read for comparison. A hook that
                    // sets value to the current entity value therefore turns the assignment into a
                    // no-op, apart from the notification.
                    OnComponentNameChanging(ref value);
                    if(!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        public string ComponentMaker
        {
            get { return Entity?.ComponentMaker; }
            set
            {
                if(Entity != null)
                {
                    OnComponentMakerChanging(ref value);
                    if(!object.Equals(Entity.ComponentMaker, value))
                    {
                        Entity.ComponentMaker = value;
                        AddConditionalIsDirty();
                        OnComponentMakerChanged();
                    }
                    RaisePropertyChanged(() => ComponentMaker);
                }
            }
        }

        /// <summary>
        /// Bindings and any expression-based notification must name ComponentPostion exactly as it
        /// is declared here, because the notification below carries that name.
        /// </summary>
        public string ComponentPostion
        {
            get { return Entity?.ComponentPostion; }
            set
            {
                if(Entity != null)
                {
                    OnComponentPostionChanging(ref value);
                    if(!object.Equals(Entity.ComponentPostion, value))
                    {
                        Entity.ComponentPostion = value;
                        AddConditionalIsDirty();
                        OnComponentPostionChanged();
                    }
                    RaisePropertyChanged(() => ComponentPostion);
                }
            }
        }

        /// <summary>
        /// object.Equals on strings is ordinal and case-sensitive. Changing only the case, for
        /// example "abc" to "ABC", counts as a change and marks the wrapper dirty, and null and an
        /// empty string are also treated as different values.
        /// </summary>
        public string ComponentClassCode
        {
            get { return Entity?.ComponentClassCode; }
            set
            {
                if(Entity != null)
                {
                    OnComponentClassCodeChanging(ref value);
                    if(!object.Equals(Entity.ComponentClassCode, value))
                    {
                        Entity.ComponentClassCode = value;
                        AddConditionalIsDirty();
                        OnComponentClassCodeChanged();
                    }
                    RaisePropertyChanged(() => ComponentClassCode);
                }
            }
        }

        /// <summary>
        /// This setter changes only the id stored on the entity. It does not reload or re-derive
        /// any other property of the wrapper.
        /// </summary>
        public string VesselInventoryId
        {
            get { return Entity?.VesselInventoryId; }
            set
            {
                if(Entity != null)
                {
                    OnVesselInventoryIdChanging(ref value);
                    if(!object.Equals(Entity.VesselInventoryId, value))
                    {
                        Entity.VesselInventoryId = value;
                        AddConditionalIsDirty();
                        OnVesselInventoryIdChanged();
                    }
                    RaisePropertyChanged(() => VesselInventoryId);
                }
            }
        }

        /// <summary>
        /// The value is not trimmed before comparison, so "Pump" and "Pump " are different values
        /// and the second marks the wrapper dirty, unless the Changing hook alters it.
        /// </summary>
        public string PartName
        {
            get { return Entity?.PartName; }
            set
            {
                if(Entity != null)
                {
                    OnPartNameChanging(ref value);
                    if(!object.Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                        OnPartNameChanged();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        /// <summary>
        /// The value is kept as text, so leading zeros such as "00123" are preserved, and "123"
        /// counts as a different value from "00123".
        /// </summary>
        public string MakerReferenceNumber
        {
            get { return Entity?.MakerReferenceNumber; }
            set
            {
                if(Entity != null)
                {
                    OnMakerReferenceNumberChanging(ref value);
                    if(!object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                        OnMakerReferenceNumberChanged();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }

        public string DrawingPosition
        {
            get { return Entity?.DrawingPosition; }
            set
            {
                if(Entity != null)
                {
                    OnDrawingPositionChanging(ref value);
                    if(!object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                        OnDrawingPositionChanged();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }

        public string PlateSheetNumber
        {
            get { return Entity?.PlateSheetNumber; }
            set
            {
                if(Entity != null)
                {
                    OnPlateSheetNumberChanging(ref value);
                    if(!object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                        OnPlateSheetNumberChanged();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }

        /// <summary>
        /// Stored as free text with no check against any list of units. Any string, including null,
        /// is accepted.
        /// </summary>
        public string MeasurUnit
        {
            get { return Entity?.MeasurUnit; }
            set
            {
                if(Entity != null)
                {
                    OnMeasurUnitChanging(ref value);
                    if(!object.Equals(Entity.MeasurUnit, value))
                    {
                        Entity.MeasurUnit = value;
                        AddConditionalIsDirty();
                        OnMeasurUnitChanged();
                    }
                    RaisePropertyChanged(() => MeasurUnit);
                }
            }
        }

        /// <summary>
        /// IsCritical, IsTechnicalCritical and IsOperationalCritical are three separate entity
        /// fields. Setting any one of them leaves the other two unchanged.
        /// </summary>
        public bool? IsCritical
        {
            get { return Entity?.IsCritical; }
            set
            {
                if(Entity != null)
                {
                    OnIsCriticalChanging(ref value);
                    if(!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// IsQRLessThanMinimumReorderLevel compares against ReorderLevel, not this value, so
        /// MinimunStock has no effect on that flag.
        /// </summary>
        public int? MinimunStock
        {
            get { return Entity?.MinimunStock; }
            set
            {
                if(Entity != null)
                {
                    OnMinimunStockChanging(ref value);
                    if(!object.Equals(Entity.MinimunStock, value))
                    {
                        Entity.MinimunStock = value;
                        AddConditionalIsDirty();
                        OnMinimunStockChanged();
                    }
                    RaisePropertyChanged(() => MinimunStock);
                }
            }
        }

        /// <summary>
        /// This setter raises only ReorderLevel's own notification. IsQRLessThanMinimumReorderLevel
        /// reads this value but is re-notified only from OnQuantityRequiredChanged, so a binding to
        /// the flag picks up a new level the next time QuantityRequired changes.
        /// </summary>
        public int? ReorderLevel
        {
            get { return Entity?.ReorderLevel; }
            set
            {
                if (Entity != null)
                {
                    OnReorderLevelChanging(ref value);
                    if (!object.Equals(Entity.ReorderLevel, value))
                    {
                        Entity.ReorderLevel = value;
                        AddConditionalIsDirty();
                        OnReorderLevelChanged();
                    }
                    RaisePropertyChanged(() => ReorderLevel);
                }
            }
        }

        /// <summary>
        /// Like ReorderLevel, this setter does not re-notify IsQRMoreThanMaximumReorderLevel. The
        /// flag is refreshed only when QuantityRequired changes.
        /// </summary>
        public int? MaximumReorderLevel
        {
            get { return Entity?.MaximumReorderLevel; }
            set
            {
                if (Entity != null)
                {
                    OnMaximumReorderLevelChanging(ref value);
                    if (!object.Equals(Entity.MaximumReorderLevel, value))
                    {
                        Entity.MaximumReorderLevel = value;
                        AddConditionalIsDirty();
                        OnMaximumReorderLevelChanged();
                    }
                    RaisePropertyChanged(() => MaximumReorderLevel);
                }
            }
        }

        /// <summary>
        /// Neither the estimate nor either reorder flag reads this value; it is only stored and
        /// notified.
        /// </summary>
        public int? RecommendedQuantity
        {
            get { return Entity?.RecommendedQuantity; }
            set
            {
                if (Entity != null)
                {
                    OnRecommendedQuantityChanging(ref value);
                    if (!object.Equals(Entity.RecommendedQuantity, value))
                    {
                        Entity.RecommendedQuantity = value;
                        AddConditionalIsDirty();
                        OnRecommendedQuantityChanged();
                    }
                    RaisePropertyChanged(() => RecommendedQuantity);
                }
            }
        }

        /// <summary>
        /// TechnicalMinimumQuantity and OperationalMinimumQuantity are independent fields. This
        /// setter does not compare one with the other or with ReorderLevel.
        /// </summary>
        public int? TechnicalMinimumQuantity
        {
            get { return Entity?.TechnicalMinimumQuantity; }
            set
            {
                if (Entity != null)
                {
                    OnTechnicalMinimumQuantityChanging(ref value);
                    if (!object.Equals(Entity.TechnicalMinimumQuantity, value))
                    {
                        Entity.TechnicalMinimumQuantity = value;
                        AddConditionalIsDirty();
                        OnTechnicalMinimumQuantityChanged();
                    }
                    RaisePropertyChanged(() => TechnicalMinimumQuantity);
                }
            }
        }

        public int? OperationalMinimumQuantity
        {
            get { return Entity?.OperationalMinimumQuantity; }
            set
            {
                if (Entity != null)
                {
                    OnOperationalMinimumQuantityChanging(ref value);
                    if (!object.Equals(Entity.OperationalMinimumQuantity, value))
                    {
                        Entity.OperationalMinimumQuantity = value;
                        AddConditionalIsDirty();
                        OnOperationalMinimumQuantityChanged();
                    }
                    RaisePropertyChanged(() => OperationalMinimumQuantity);
                }
            }
        }

        /// <summary>
        /// Setting QuantityROB does not adjust NewROBQuantity or ReconditionedROBQuantity, and
        /// setting those does not adjust it, because each setter touches only its own entity field.
        /// </summary>
        public int? QuantityROB
        {
            get { return Entity?.QuantityROB; }
            set
            {
                if (Entity != null)
                {
                    OnQuantityROBChanging(ref value);
                    if (!object.Equals(Entity.QuantityROB, value))
                    {
                        Entity.QuantityROB = value;
                        AddConditionalIsDirty();
                        OnQuantityROBChanged();
                    }
                    RaisePropertyChanged(() => QuantityROB);
                }
            }
        }
        
        /// <summary>
        /// The comparison uses float.Equals on the boxed values. That treats NaN as equal to NaN
        /// and 0.0 as equal to -0.0, so assigning either over its twin is not a change and leaves
        /// the stored value as it was.
        /// </summary>
        public float? QuantityRequiredasPerTech
        {
            get { return Entity?.QuantityRequiredasPerTech; }
            set
            {
                if (Entity != null)
                {
                    OnQuantityRequiredasPerTechChanging(ref value);
                    if (!object.Equals(Entity.QuantityRequiredasPerTech, value))
                    {
                        Entity.QuantityRequiredasPerTech = value;
                        AddConditionalIsDirty();
                        OnQuantityRequiredasPerTechChanged();
                    }
                    RaisePropertyChanged(() => QuantityRequiredasPerTech);
                }
            }
        }

        /// <summary>
        /// Neither this value nor QuantityRequiredasPerTech feeds QuantityRequired or
        /// EstimatedCostValue in this class.
        /// </summary>
        public float? QuantityRequiredAsPerOPR
        {
            get { return Entity?.QuantityRequiredAsPerOPR; }
            set
            {
                if (Entity != null)
                {
                    OnQuantityRequiredAsPerOPRChanging(ref value);
                    if (!object.Equals(Entity.QuantityRequiredAsPerOPR, value))
                    {
                        Entity.QuantityRequiredAsPerOPR = value;
                        AddConditionalIsDirty();
                        OnQuantityRequiredAsPerOPRChanged();
                    }
                    RaisePropertyChanged(() => QuantityRequiredAsPerOPR);
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores scale, so assigning 7.50 over a stored 7.5 is not a change and
        /// the entity keeps 7.5. LastPurchaseCostValue falls back to this price, but a change here
        /// does not recompute EstimatedCostValue until QuantityRequired next changes.
        /// </summary>
        public decimal? EstimatedPrice
        {
            get { return Entity?.EstimatedPrice; }
            set
            {
                if (Entity != null)
                {
                    OnEstimatedPriceChanging(ref value);
                    if (!object.Equals(Entity.EstimatedPrice, value))
                    {
                        Entity.EstimatedPrice = value;
                        AddConditionalIsDirty();
                        OnEstimatedPriceChanged();
                    }
                    RaisePropertyChanged(() => EstimatedPrice);
                }
            }
        }

        /// <summary>
        /// LastPurchaseCostValue treats 0 here the same as no last cost. Setting 0 therefore
        /// switches lines without a CatalogueId to EstimatedPrice at the next QuantityRequired
        /// change.
        /// </summary>
        public decimal? LastPurchaseCost
        {
            get { return Entity?.LastPurchaseCost; }
            set
            {
                if (Entity != null)
                {
                    OnLastPurchaseCostChanging(ref value);
                    if (!object.Equals(Entity.LastPurchaseCost, value))
                    {
                        Entity.LastPurchaseCost = value;
                        AddConditionalIsDirty();
                        OnLastPurchaseCostChanged();
                    }
                    RaisePropertyChanged(() => LastPurchaseCost);
                }
            }
        }
        
        /// <summary>
        /// Through object.Equals, null and 0 are different int? values, so clearing a count of 0 to
        /// null is a change that marks the wrapper dirty.
        /// </summary>
        public int? PendingOrderCount
        {
            get { return Entity?.PendingOrderCount; }
            set
            {
                if (Entity != null)
                {
                    OnPendingOrderCountChanging(ref value);
                    if (!object.Equals(Entity.PendingOrderCount, value))
                    {
                        Entity.PendingOrderCount = value;
                        AddConditionalIsDirty();
                        OnPendingOrderCountChanged();
                    }
                    RaisePropertyChanged(() => PendingOrderCount);
                }
            }
        }

        /// <summary>
        /// Negative values are accepted as given; this setter puts no bounds on them.
        /// </summary>
        public int? ExtraStock
        {
            get { return Entity?.ExtraStock; }
            set
            {
                if (Entity != null)
                {
                    OnExtraStockChanging(ref value);
                    if (!object.Equals(Entity.ExtraStock, value))
                    {
                        Entity.ExtraStock = value;
                        AddConditionalIsDirty();
                        OnExtraStockChanged();
                    }
                    RaisePropertyChanged(() => ExtraStock);
                }
            }
        }

        public int? NewROBQuantity
        {
            get { return Entity?.NewROBQuantity; }
            set
            {
                if (Entity != null)
                {
                    OnNewROBQuantityChanging(ref value);
                    if (!object.Equals(Entity.NewROBQuantity, value))
                    {
                        Entity.NewROBQuantity = value;
                        AddConditionalIsDirty();
                        OnNewROBQuantityChanged();
                    }
                    RaisePropertyChanged(() => NewROBQuantity);
                }
            }
        }

        public int? ReconditionedROBQuantity
        {
            get { return Entity?.ReconditionedROBQuantity; }
            set
            {
                if (Entity != null)
                {
                    OnReconditionedROBQuantityChanging(ref value);
                    if (!object.Equals(Entity.ReconditionedROBQuantity, value))
                    {
                        Entity.ReconditionedROBQuantity = value;
                        AddConditionalIsDirty();
                        OnReconditionedROBQuantityChanged();
                    }
                    RaisePropertyChanged(() => ReconditionedROBQuantity);
                }
            }
        }

        /// <summary>
        /// Setting IsDangerousGood to false does not clear DangerousGoodType, because the two
        /// fields are stored separately.
        /// </summary>
        public bool? IsDangerousGood
        {
            get { return Entity?.IsDangerousGood; }
            set
            {
                if (Entity != null)
                {
                    OnIsDangerousGoodChanging(ref value);
                    if (!object.Equals(Entity.IsDangerousGood, value))
                    {
                        Entity.IsDangerousGood = value;
                        AddConditionalIsDirty();
                        OnIsDangerousGoodChanged();
                    }
                    RaisePropertyChanged(() => IsDangerousGood);
                }
            }
        }

        public string DangerousGoodType
        {
            get { return Entity?.DangerousGoodType; }
            set
            {
                if (Entity != null)
                {
                    OnDangerousGoodTypeChanging(ref value);
                    if (!object.Equals(Entity.DangerousGoodType, value))
                    {
                        Entity.DangerousGoodType = value;
                        AddConditionalIsDirty();
                        OnDangerousGoodTypeChanged();
                    }
                    RaisePropertyChanged(() => DangerousGoodType);
                }
            }
        }

        /// <summary>
        /// OrderLineId is a string kept apart from the int OrderLineNumber below. Setting one
        /// leaves the other as it was.
        /// </summary>
        public string OrderLineId
        {
            get { return Entity?.OrderLineId; }
            set
            {
                if (Entity != null)
                {
                    OnOrderLineIdChanging(ref value);
                    if (!object.Equals(Entity.OrderLineId, value))
                    {
                        Entity.OrderLineId = value;
                        AddConditionalIsDirty();
                        OnOrderLineIdChanged();
                    }
                    RaisePropertyChanged(() => OrderLineId);
                }
            }
        }

        public string OrderNumber
        {
            get { return Entity?.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    OnOrderNumberChanging(ref value);
                    if (!object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                        OnOrderNumberChanged();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        public int OrderLineNumber
        {
            // The entity value is not nullable, so with no entity the line number reads 0 instead
            // of null.
            get { return Entity?.OrderLineNumber ?? 0; }
            set
            {
                if (Entity != null)
                {
                    OnOrderLineNumberChanging(ref value);
                    // With no entity the setter does nothing at all, so 0 read from the getter is
                    // never written back.
                    if (!object.Equals(Entity.OrderLineNumber, value))
                    {
                        Entity.OrderLineNumber = value;
                        AddConditionalIsDirty();
                        OnOrderLineNumberChanged();
                    }
                    RaisePropertyChanged(() => OrderLineNumber);
                }
            }
        }

        public int? QuantityRequired
        {
            get { return Entity?.QuantityRequired; }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook sees the raw incoming value. Whatever it leaves in value
                    // is what gets stored and what OnQuantityRequiredChanged uses for the
                    // estimate.
                    OnQuantityRequiredChanging(ref value);
                    if (!object.Equals(Entity.QuantityRequired, value))
                    {
                        Entity.QuantityRequired = value;
                        // The dirty mark is applied before OnQuantityRequiredChanged runs, so any
                        // callback invoked from there runs after AddConditionalIsDirty has already
                        // been called for this change.
                        AddConditionalIsDirty();
                        // Any change to the required quantity goes through
                        // OnQuantityRequiredChanged, which recalculates the estimated cost and
                        // notifies the reorder flags and callbacks.
                        OnQuantityRequiredChanged();
                    }
                    // This notification runs after OnQuantityRequiredChanged. Listeners therefore
                    // receive the estimate, the flag notifications and the callbacks before
                    // QuantityRequired's own notification.
                    RaisePropertyChanged(() => QuantityRequired);
                }
            }
        }

        /// <summary>
        /// Unlike QuantityRequired, a change here does not touch EstimatedCostValue, the reorder
        /// flags or the callbacks.
        /// </summary>
        public int? QuantityEnquired
        {
            get { return Entity?.QuantityEnquired; }
            set
            {
                if (Entity != null)
                {
                    OnQuantityEnquiredChanging(ref value);
                    if (!object.Equals(Entity.QuantityEnquired, value))
                    {
                        Entity.QuantityEnquired = value;
                        AddConditionalIsDirty();
                        OnQuantityEnquiredChanged();
                    }
                    RaisePropertyChanged(() => QuantityEnquired);
                }
            }
        }
        
        public bool? IsTechnicalCritical
        {
            get { return Entity?.IsTechnicalCritical; }
            set
            {
                if (Entity != null)
                {
                    OnIsTechnicalCriticalChanging(ref value);
                    if (!object.Equals(Entity.IsTechnicalCritical, value))
                    {
                        Entity.IsTechnicalCritical = value;
                        AddConditionalIsDirty();
                        OnIsTechnicalCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsTechnicalCritical);
                }
            }
        }

        public bool? IsOperationalCritical
        {
            get { return Entity?.IsOperationalCritical; }
            set
            {
                if (Entity != null)
                {
                    OnIsOperationalCriticalChanging(ref value);
                    if (!object.Equals(Entity.IsOperationalCritical, value))
                    {
                        Entity.IsOperationalCritical = value;
                        AddConditionalIsDirty();
                        OnIsOperationalCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsOperationalCritical);
                }
            }
        }

        public string ModelName
        {
            get { return Entity?.ModelName; }
            set
            {
                if (Entity != null)
                {
                    OnModelNameChanging(ref value);
                    if (!object.Equals(Entity.ModelName, value))
                    {
                        Entity.ModelName = value;
                        AddConditionalIsDirty();
                        OnModelNameChanged();
                    }
                    RaisePropertyChanged(() => ModelName);
                }
            }
        }

        /// <summary>
        /// PartId, CatalogueItemId and CatalogItemSourceId are three distinct entity fields. Of
        /// these, only CatalogItemSourceId feeds the mapping flag.
        /// </summary>
        public string PartId
        {
            get { return Entity?.PartId; }
            set
            {
                if (Entity != null)
                {
                    OnPartIdChanging(ref value);
                    if (!object.Equals(Entity.PartId, value))
                    {
                        Entity.PartId = value;
                        AddConditionalIsDirty();
                        OnPartIdChanged();
                    }
                    RaisePropertyChanged(() => PartId);
                }
            }
        }

        public string SystemAreaName
        {
            get { return Entity?.SystemAreaName; }
            set
            {
                if (Entity != null)
                {
                    OnSystemAreaNameChanging(ref value);
                    if (!object.Equals(Entity.SystemAreaName, value))
                    {
                        Entity.SystemAreaName = value;
                        AddConditionalIsDirty();
                        OnSystemAreaNameChanged();
                    }
                    RaisePropertyChanged(() => SystemAreaName);
                }
            }
        }

        /// <summary>
        /// DateTime.Equals compares ticks only and ignores Kind. The same clock value with a
        /// different Kind therefore counts as unchanged, and the entity keeps its old Kind.
        /// </summary>
        public DateTime? WarrantyDate
        {
            get { return Entity?.WarrantyDate; }
            set
            {
                if (Entity != null)
                {
                    OnWarrantyDateChanging(ref value);
                    if (!object.Equals(Entity.WarrantyDate, value))
                    {
                        Entity.WarrantyDate = value;
                        AddConditionalIsDirty();
                        OnWarrantyDateChanged();
                    }
                    RaisePropertyChanged(() => WarrantyDate);
                }
            }
        }

        /// <summary>
        /// OnQuantityRequiredChanged picks its pricing branch from CatalogueId, not from this id.
        /// </summary>
        public string CatalogueItemId
        {
            get { return Entity?.CatalogueItemId; }
            set
            {
                if (Entity != null)
                {
                    OnCatalogueItemIdChanging(ref value);
                    if (!object.Equals(Entity.CatalogueItemId, value))
                    {
                        Entity.CatalogueItemId = value;
                        AddConditionalIsDirty();
                        OnCatalogueItemIdChanged();
                    }
                    RaisePropertyChanged(() => CatalogueItemId);
                }
            }
        }

        /// <summary>
        /// A null or whitespace CatalogueId sends the estimate to LastPurchaseCostValue, and any
        /// other value uses the cheapest supplier price. Changing it does not recompute
        /// EstimatedCostValue; the new branch applies at the next QuantityRequired change.
        /// </summary>
        public string CatalogueId
        {
            get { return Entity?.CatalogueId; }
            set
            {
                if (Entity != null)
                {
                    OnCatalogueIdChanging(ref value);
                    if (!object.Equals(Entity.CatalogueId, value))
                    {
                        Entity.CatalogueId = value;
                        AddConditionalIsDirty();
                        OnCatalogueIdChanged();
                    }
                    RaisePropertyChanged(() => CatalogueId);
                }
            }
        }

        /// <summary>
        /// Only CatalogueId is tested for blankness when pricing, so a line that has a catalogue
        /// name but no id still takes the last-purchase branch.
        /// </summary>
        public string CatalogueName
        {
            get { return Entity?.CatalogueName; }
            set
            {
                if (Entity != null)
                {
                    OnCatalogueNameChanging(ref value);
                    if (!object.Equals(Entity.CatalogueName, value))
                    {
                        Entity.CatalogueName = value;
                        AddConditionalIsDirty();
                        OnCatalogueNameChanged();
                    }
                    RaisePropertyChanged(() => CatalogueName);
                }
            }
        }

        /// <summary>
        /// Holds the comma-separated supplier prices that are parsed once at construction.
        /// Assigning a new value later updates the entity only; SupplierUnitCosts and
        /// BaseSupplierUnitCost are not rebuilt from it.
        /// </summary>
        public string UnitCost
        {
            get { return Entity?.UnitCost; }
            set
            {
                if (Entity != null)
                {
                    OnUnitCostChanging(ref value);
                    if (!object.Equals(Entity.UnitCost, value))
                    {
                        Entity.UnitCost = value;
                        AddConditionalIsDirty();
                        OnUnitCostChanged();
                    }
                    RaisePropertyChanged(() => UnitCost);
                }
            }
        }

        /// <summary>
        /// This text is not parsed, unlike UnitCost. Nothing here ties the number of suppliers to
        /// the number of prices in UnitCost.
        /// </summary>
        public string Suppliers
        {
            get { return Entity?.Suppliers; }
            set
            {
                if (Entity != null)
                {
                    OnSuppliersChanging(ref value);
                    if (!object.Equals(Entity.Suppliers, value))
                    {
                        Entity.Suppliers = value;
                        AddConditionalIsDirty();
                        OnSuppliersChanged();
                    }
                    RaisePropertyChanged(() => Suppliers);
                }
            }
        }
        
        /// <summary>
        /// OnInitialised compares this value with the enum key using ordinal string equality. A
        /// value that differs only in case or surrounding spaces leaves the mapping flag false.
        /// </summary>
        public string VlkIdCatalogSource
        {
            get { return Entity?.VlkIdCatalogSource; }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdCatalogSourceChanging(ref value);
                    if (!object.Equals(Entity.VlkIdCatalogSource, value))
                    {
                        Entity.VlkIdCatalogSource = value;
                        AddConditionalIsDirty();
                        OnVlkIdCatalogSourceChanged();
                    }
                    RaisePropertyChanged(() => VlkIdCatalogSource);
                }
            }
        }

        /// <summary>
        /// For the mapping flag this id counts as present only when it has at least one
        /// non-whitespace character, so an id made only of spaces reads as absent.
        /// </summary>
        public string CatalogItemSourceId
        {
            get { return Entity?.CatalogItemSourceId; }
            set
            {
                if (Entity != null)
                {
                    OnCatalogItemSourceIdChanging(ref value);
                    if (!object.Equals(Entity.CatalogItemSourceId, value))
                    {
                        Entity.CatalogItemSourceId = value;
                        AddConditionalIsDirty();
                        OnCatalogItemSourceIdChanged();
                    }
                    RaisePropertyChanged(() => CatalogItemSourceId);
                }
            }
        }

        /// <summary>
        /// OnInitialised does not read this field when it derives the mapping flag; only
        /// CatalogItemSourceId and VlkIdCatalogSource are used.
        /// </summary>
        public string BelvitoCategoryId
        {
            get { return Entity?.BelvitoCategoryId; }
            set
            {
                if (Entity != null)
                {
                    OnBelvitoCategoryIdChanging(ref value);
                    if (!object.Equals(Entity.BelvitoCategoryId, value))
                    {
                        Entity.BelvitoCategoryId = value;
                        AddConditionalIsDirty();
                        OnBelvitoCategoryIdChanged();
                    }
                    RaisePropertyChanged(() => BelvitoCategoryId);
                }
            }
        }

        public string PartTypeId
        {
            get { return Entity?.PartTypeId; }
            set
            {
                if (Entity != null)
                {
                    OnPartTypeIdChanging(ref value);
                    if (!object.Equals(Entity.PartTypeId, value))
                    {
                        Entity.PartTypeId = value;
                        AddConditionalIsDirty();
                        OnPartTypeIdChanged();
                    }
                    RaisePropertyChanged(() => PartTypeId);
                }
            }
        }

        /// <summary>
        /// A three-valued flag: null is distinct from false, and moving between the two counts as a
        /// change that marks the wrapper dirty.
        /// </summary>
        public bool? PartHasImage
        {
            get { return Entity?.PartHasImage; }
            set
            {
                if (Entity != null)
                {
                    OnPartHasImageChanging(ref value);
                    if (!object.Equals(Entity.PartHasImage, value))
                    {
                        Entity.PartHasImage = value;
                        AddConditionalIsDirty();
                        OnPartHasImageChanged();
                    }
                    RaisePropertyChanged(() => PartHasImage);
                }
            }
        }

        /// <summary>
        /// OperationImpactName and OperationImpactDesc are stored independently. Setting the name
        /// does not fill or clear the description.
        /// </summary>
        public string OperationImpactName
        {
            get { return Entity?.OperationImpactName; }
            set
            {
                if (Entity != null)
                {
                    OnOperationImpactNameChanging(ref value);
                    if (!object.Equals(Entity.OperationImpactName, value))
                    {
                        Entity.OperationImpactName = value;
                        AddConditionalIsDirty();
                        OnOperationImpactNameChanged();
                    }
                    RaisePropertyChanged(() => OperationImpactName);
                }
            }
        }

        public string OperationImpactDesc
        {
            get { return Entity?.OperationImpactDesc; }
            set
            {
                if (Entity != null)
                {
                    OnOperationImpactDescChanging(ref value);
                    if (!object.Equals(Entity.OperationImpactDesc, value))
                    {
                        Entity.OperationImpactDesc = value;
                        AddConditionalIsDirty();
                        OnOperationImpactDescChanged();
                    }
                    RaisePropertyChanged(() => OperationImpactDesc);
                }
            }
        }

        /// <summary>
        /// Both operands are read through the wrapper properties, so with no entity they are null
        /// and the flag is false. A QuantityRequired equal to ReorderLevel is not below it, so 5
        /// with a level of 5 reads false.
        /// </summary>
        public bool IsQRLessThanMinimumReorderLevel
        {
            // True only when a positive reorder level is set and a required quantity is given
            // below it. A null QuantityRequired or a null or zero ReorderLevel makes the lifted
            // comparisons false. For example, ReorderLevel 5 with QuantityRequired 3 is true, and
            // ReorderLevel 0 with any quantity is false.
            get { return ReorderLevel > 0 && (QuantityRequired < ReorderLevel); }
        }

        /// <summary>
        /// A QuantityRequired equal to the maximum is not above it, so 10 with a maximum of 10
        /// reads false. With no entity both operands are null and the flag is false.
        /// </summary>
        public bool IsQRMoreThanMaximumReorderLevel
        {
            // True only when a positive maximum is set and a required quantity is given above it.
            // For example, a maximum of 10 with QuantityRequired 12 is true; a null maximum is
            // always false.
            get { return MaximumReorderLevel > 0 && (QuantityRequired > MaximumReorderLevel); }
        }

        /// <summary>
        /// Backing field for IsInitialLoad. It starts false and in this class is changed only
        /// through the property setter.
        /// </summary>
        private bool _isInitialLoad;
        /// <summary>
        /// Plain view state, not stored on the entity, so changing it never marks the wrapper
        /// dirty.
        /// </summary>
        public bool IsInitialLoad
        {
            get
            {
                return _isInitialLoad;
            }
            set
            {
                Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }
        }

        /// <summary>
        /// Read-only and not raised on its own. Its value follows LastPurchaseCost and
        /// EstimatedPrice but is only used at the moment QuantityRequired changes.
        /// </summary>
        public decimal LastPurchaseCostValue
        {
            // All three reads go through the wrapper properties, so with no entity attached this
            // value is 0.
            get
            {
                // A recorded last purchase cost is used only when it is present and non-zero;
                // otherwise the estimated price is used, and 0 when that is also null. For
                // example, LastPurchaseCost 0 with EstimatedPrice 7.25 gives 7.25, and
                // LastPurchaseCost 5 gives 5 whatever the estimated price is.
                return (LastPurchaseCost != null && LastPurchaseCost != 0.00M) ? (LastPurchaseCost != null ? LastPurchaseCost.Value : 0.00M)
                    : (EstimatedPrice != null ? EstimatedPrice.Value : 0.00M);
            }
        }

        /// <summary>
        /// Starts null, and within this class only OnQuantityRequiredChanged assigns it, so a newly
        /// built wrapper reports no estimate until QuantityRequired first changes. It lives on the
        /// view model, not the entity, so it is never written to the entity.
        /// </summary>
        private decimal? _estimatedCostValue;
        public decimal? EstimatedCostValue
        {
            get { return _estimatedCostValue; }
            set
            {
                // Set raises PropertyChanged only when the value differs, which keeps repeated
                // recalculations to the same amount from notifying bindings.
                Set(() => EstimatedCostValue, ref _estimatedCostValue, value);
            }
        }

        /// <summary>
        /// Kept on the view model rather than the entity. OnQuantityRequiredChanged reads this
        /// field directly rather than through the property.
        /// </summary>
        private decimal? _baseSupplierUnitCost;
        public decimal? BaseSupplierUnitCost
        {
            get { return _baseSupplierUnitCost; }
            set
            {
                // Assigning this property does not recompute EstimatedCostValue. The new base cost
                // is used the next time QuantityRequired changes.
                Set(() => BaseSupplierUnitCost, ref _baseSupplierUnitCost, value);
            }
        }

        /// <summary>
        /// OnInitialised builds this list once, in the order the prices appear in UnitCost.
        /// Duplicates are kept, so "5,5" gives two entries and IsMultipleSupplierUnitCosts reads
        /// true.
        /// </summary>
        private List<decimal> _supplierUnitCosts;
        /// <summary>
        /// Null when UnitCost was blank at construction. Callers get the same list instance, so
        /// changes they make to it show up here.
        /// </summary>
        public List<decimal> SupplierUnitCosts => _supplierUnitCosts;

        /// <summary>
        /// True only when UnitCost held two or more entries at construction. Zero or one supplier
        /// price reads as false.
        /// </summary>
        public bool IsMultipleSupplierUnitCosts => SupplierUnitCosts != null && SupplierUnitCosts.Count > 1;

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Iniatilize a new wrapper
        /// </summary>
        public VesselInventoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
        : base(new VesselInventoryResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so anything it assigns to the entity is already
            // in place when the supplier costs and catalogue flag are derived.
            OnCreated();

            OnInitialised();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// This runs once from the constructor, after OnCreated. The supplier costs and the
        /// catalogue-mapping flag are computed from whatever UnitCost, CatalogItemSourceId and
        /// VlkIdCatalogSource hold at that moment. Later changes to those properties do not
        /// recompute them.
        /// </summary>
        private void OnInitialised()
        {
            // When UnitCost is null, empty or whitespace, both the list and the base cost stay
            // null. IsMultipleSupplierUnitCosts then reads false, and any cost that multiplies by
            // the base cost comes out as zero.
            if (!string.IsNullOrWhiteSpace(UnitCost))
            {
                // UnitCost is a comma-separated list of supplier prices, one per supplier. Each
                // entry must parse as a decimal in the invariant culture, or decimal.Parse throws
                // and construction fails. For example, "12.50,9.80,15" gives [12.50, 9.80, 15]
                // whatever the current culture is.
                _supplierUnitCosts = UnitCost.Split(',').Select(u => decimal.Parse(u, CultureInfo.InvariantCulture)).ToList();
                // The cheapest supplier price is the base for the estimated cost. For [12.50,
                // 9.80, 15] this is 9.80. Because the list is only built from non-blank text it
                // always has at least one entry here, so Min never runs on an empty list.
                _baseSupplierUnitCost = (SupplierUnitCosts.Min());
            }

            // The item counts as mapped only when it has a source item id and its catalogue source
            // key equals the key for CatalogSource.BELVITO. Either condition failing leaves the
            // flag false.
            IsBelvitoCatalogItemMapped = !string.IsNullOrWhiteSpace(CatalogItemSourceId) && VlkIdCatalogSource == EnumsHelper.GetKeyValue(CatalogSource.BELVITO);
        }

        /// <summary>
        /// Runs only when the QuantityRequired setter actually changes the stored value. Setting
        /// the same value again raises PropertyChanged for QuantityRequired but does not come here,
        /// so the estimate and the two reorder flags are not refreshed in that case.
        /// </summary>
        private void OnQuantityRequiredChanged()
        {
            // A line with a CatalogueId is priced at the cheapest supplier price; a line without
            // one uses LastPurchaseCostValue. Convert.ToDecimal turns a null quantity or a null
            // base cost into 0, so the estimate is 0 rather than null. For example,
            // QuantityRequired 4 with a base cost of 9.80 gives 39.20. A catalogue line whose
            // UnitCost was blank at construction therefore always estimates 0.
            EstimatedCostValue = ((!string.IsNullOrWhiteSpace(CatalogueId)) ?
                (Convert.ToDecimal(QuantityRequired) * Convert.ToDecimal(_baseSupplierUnitCost))
                : (Convert.ToDecimal(QuantityRequired) * LastPurchaseCostValue));

            // The two reorder flags are computed from QuantityRequired and have no setters of
            // their own, so bindings only see new values when change notifications are raised for
            // them here.
            RaisePropertyChanged(() => IsQRLessThanMinimumReorderLevel);
            RaisePropertyChanged(() => IsQRMoreThanMaximumReorderLevel);

            // The per-item callback passes this instance so a listener can tell which line
            // changed. The parameterless callback follows it for listeners that only need to know
            // that something changed.
            RaiseSelectedQuantityRequiredChanged?.Invoke(this);
            // Both callbacks run synchronously. If the per-item listener throws, this one is
            // skipped and the exception leaves the QuantityRequired setter before its own
            // notification, even though the entity already holds the new value.
            RaiseQuantityRequiredChanged?.Invoke();            
        }

        /// <summary>
        /// These are public fields rather than events, so assigning with = replaces any earlier
        /// listener while += chains delegates. Either way, the field is invoked only from
        /// OnQuantityRequiredChanged, on the thread that set QuantityRequired.
        /// </summary>
        public Action RaiseQuantityRequiredChanged;
        /// <summary>
        /// Receives the changed instance and is invoked before RaiseQuantityRequiredChanged.
        /// </summary>
        public Action<VesselInventoryResponseViewModel> RaiseSelectedQuantityRequiredChanged;
        /// <summary>
        /// Both callbacks are cleared before base cleanup so whatever the listeners hold is no
        /// longer referenced from this view model and they are not invoked after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Setting each field to null drops every delegate chained on it at once, rather than
            // removing listeners one by one.
            if (RaiseQuantityRequiredChanged != null)
            {
                RaiseQuantityRequiredChanged = null;
            }

            if (RaiseSelectedQuantityRequiredChanged != null)
            {
                RaiseSelectedQuantityRequiredChanged = null;
            }
            // Base cleanup runs last. By then both callbacks are null, so a QuantityRequired
            // change triggered during base cleanup cannot invoke them.
            base.Cleanup();
        }

        #endregion Methods
        /// <summary>
        /// Each property's Changing and Changed hooks are optional partial methods. When no other
        /// part of the class implements one, C# removes both the declaration and the call, and the
        /// setter then stores the incoming value as given.
        /// </summary>
        partial void OnComponentIdChanging(ref string value);
        partial void OnComponentIdChanged();
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        partial void OnComponentMakerChanging(ref string value);
        partial void OnComponentMakerChanged();
        partial void OnComponentPostionChanging(ref string value);
        partial void OnComponentPostionChanged();
        partial void OnComponentClassCodeChanging(ref string value);
        partial void OnComponentClassCodeChanged();
        partial void OnVesselInventoryIdChanging(ref string value);
        partial void OnVesselInventoryIdChanged();
        partial void OnPartNameChanging(ref string value);
        partial void OnPartNameChanged();
        partial void OnMakerReferenceNumberChanging(ref string value);
        partial void OnMakerReferenceNumberChanged();
        partial void OnDrawingPositionChanging(ref string value);
        partial void OnDrawingPositionChanged();
        partial void OnPlateSheetNumberChanging(ref string value);
        partial void OnPlateSheetNumberChanged();
        partial void OnMeasurUnitChanging(ref string value);
        partial void OnMeasurUnitChanged();
        partial void OnIsCriticalChanging(ref bool? value);
        partial void OnIsCriticalChanged();
        partial void OnMinimunStockChanging(ref int? value);
        partial void OnMinimunStockChanged();
        partial void OnReorderLevelChanging(ref int? value);
        partial void OnReorderLevelChanged();
        partial void OnMaximumReorderLevelChanging(ref int? value);
        partial void OnMaximumReorderLevelChanged();
        partial void OnRecommendedQuantityChanging(ref int? value);
        partial void OnRecommendedQuantityChanged();
        partial void OnTechnicalMinimumQuantityChanging(ref int? value);
        partial void OnTechnicalMinimumQuantityChanged();
        partial void OnOperationalMinimumQuantityChanging(ref int? value);
        partial void OnOperationalMinimumQuantityChanged();
        partial void OnQuantityROBChanging(ref int? value);
        partial void OnQuantityROBChanged();
        partial void OnQuantityRequiredasPerTechChanging(ref float? value);
        partial void OnQuantityRequiredasPerTechChanged();
        partial void OnQuantityRequiredAsPerOPRChanging(ref float? value);
        partial void OnQuantityRequiredAsPerOPRChanged();
        partial void OnEstimatedPriceChanging(ref decimal? value);
        partial void OnEstimatedPriceChanged();
        partial void OnLastPurchaseCostChanging(ref decimal? value);
        partial void OnLastPurchaseCostChanged();
        partial void OnPendingOrderCountChanging(ref int? value);
        partial void OnPendingOrderCountChanged();
        partial void OnExtraStockChanging(ref int? value);
        partial void OnExtraStockChanged();
        partial void OnNewROBQuantityChanging(ref int? value);
        partial void OnNewROBQuantityChanged();
        partial void OnReconditionedROBQuantityChanging(ref int? value);
        partial void OnReconditionedROBQuantityChanged();
        partial void OnIsDangerousGoodChanging(ref bool? value);
        partial void OnIsDangerousGoodChanged();
        partial void OnDangerousGoodTypeChanging(ref string value);
        partial void OnDangerousGoodTypeChanged();
        partial void OnOrderLineIdChanging(ref string value);
        partial void OnOrderLineIdChanged();
        partial void OnOrderNumberChanging(ref string value);
        partial void OnOrderNumberChanged();
        partial void OnOrderLineNumberChanging(ref int value);
        partial void OnOrderLineNumberChanged();
        /// <summary>
        /// QuantityRequired declares only its Changing hook here. Its Changed step is the private
        /// OnQuantityRequiredChanged method in this class, which has a body and runs on every real
        /// change.
        /// </summary>
        partial void OnQuantityRequiredChanging(ref int? value);
        partial void OnQuantityEnquiredChanging(ref int? value);
        partial void OnQuantityEnquiredChanged();
        partial void OnIsTechnicalCriticalChanging(ref bool? value);
        partial void OnIsTechnicalCriticalChanged();
        partial void OnIsOperationalCriticalChanging(ref bool? value);
        partial void OnIsOperationalCriticalChanged();
        partial void OnModelNameChanging(ref string value);
        partial void OnModelNameChanged();
        partial void OnPartIdChanging(ref string value);
        partial void OnPartIdChanged();
        partial void OnSystemAreaNameChanging(ref string value);
        partial void OnSystemAreaNameChanged();
        partial void OnWarrantyDateChanging(ref DateTime? value);
        partial void OnWarrantyDateChanged();
        partial void OnCatalogueItemIdChanging(ref string value);
        partial void OnCatalogueItemIdChanged();
        partial void OnCatalogueIdChanging(ref string value);
        partial void OnCatalogueIdChanged();
        partial void OnCatalogueNameChanging(ref string value);
        partial void OnCatalogueNameChanged();
        partial void OnUnitCostChanging(ref string value);
        partial void OnUnitCostChanged();
        partial void OnSuppliersChanging(ref string value);
        partial void OnSuppliersChanged();
        partial void OnVlkIdCatalogSourceChanging(ref string value);
        partial void OnVlkIdCatalogSourceChanged();
        partial void OnCatalogItemSourceIdChanging(ref string value);
        partial void OnCatalogItemSourceIdChanged();
        partial void OnBelvitoCategoryIdChanging(ref string value);
        partial void OnBelvitoCategoryIdChanged();
        partial void OnPartTypeIdChanging(ref string value);
        partial void OnPartTypeIdChanged();
        partial void OnPartHasImageChanging(ref bool? value);
        partial void OnPartHasImageChanged();
        partial void OnOperationImpactNameChanging(ref string value);
        partial void OnOperationImpactNameChanged();
        partial void OnOperationImpactDescChanging(ref string value);
        partial void OnOperationImpactDescChanged();

        /// <summary>
        /// Unlike the other wrapped properties, this one has no Changing or Changed hooks, and with
        /// no entity it reads false rather than null. OnInitialised assigns it during construction.
        /// </summary>
        public bool IsBelvitoCatalogItemMapped
        {
            get { return Entity != null ? Entity.IsBelvitoCatalogItemMapped : default(bool); }
            set
            {
                if (Entity != null)
                {
                    // When the flag derived in OnInitialised differs from the value the entity
                    // arrived with, this branch stores it and calls AddConditionalIsDirty during
                    // construction. Whether a newly wrapped entity starts dirty then depends on
                    // that call.
                    if (!object.Equals(Entity.IsBelvitoCatalogItemMapped, value))
                    {
                        Entity.IsBelvitoCatalogItemMapped = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBelvitoCatalogItemMapped);
                }
            }
        }
    }
}
