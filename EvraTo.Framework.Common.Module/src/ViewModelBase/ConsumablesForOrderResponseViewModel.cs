/*
 * Wraps a ConsumablesForOrderResponse entity for data binding. Most properties pass straight
 * through to the entity with dirty tracking and change notification, while order-line state such
 * as the required quantity, estimated cost and catalogue source lives in the wrapper's own fields.
 * OnInitialised parses the supplier price list into a cheapest price and sets the
 * catalogue-mapping flag from the catalogue source fields. OnQuantityRequiredChanged multiplies
 * the required quantity by either the last purchase cost or that cheapest price, stores
 * EstimatedCostValue, and then invokes the RaiseQuantityRequiredChanged callback. The catalogue
 * source fields must hold their values before OnInitialised runs, or the flag comes out false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ConsumablesForOrderResponseViewModel : BaseEntityWrapper<ConsumablesForOrderResponse>
    {
        /// <summary>
        /// Invoked after EstimatedCostValue has been recomputed, so a subscriber reading the cost
        /// in this callback sees the value for the new quantity.
        /// </summary>
        public Action RaiseQuantityRequiredChanged;
        /// <summary>
        /// These two values are kept in the wrapper, not in the entity, so changing them writes
        /// nothing into ConsumablesForOrderResponse and never calls AddConditionalIsDirty.
        /// </summary>
        private int? _quantityRequired;
        private decimal? _estimatedCostValue;

        /// <summary>
        /// Every wrapper property follows one pattern: with no Entity the setter does nothing and
        /// raises no notification; otherwise the entity is written and marked dirty only when the
        /// value differs, while PropertyChanged is raised on every assignment, even an unchanged
        /// one.
        /// </summary>
        public string ComponentId
        {
            get => Entity?.ComponentId;
            set
            {
                if (Entity == null) return;
                // Equals(object, object) compares strings and boxed nullables by value, so
                // assigning the same text or number again leaves the entity and its dirty state
                // untouched; two nulls also count as equal.
                if (!Equals(Entity.ComponentId, value))
                {
                    Entity.ComponentId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ComponentId);
            }
        }

        public string ComponentName
        {
            get => Entity?.ComponentName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ComponentName, value))
                {
                    Entity.ComponentName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ComponentName);
            }
        }

        public string VesselInventoryId
        {
            get => Entity?.VesselInventoryId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VesselInventoryId, value))
                {
                    Entity.VesselInventoryId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselInventoryId);
            }
        }

        public string ConsumableName
        {
            get => Entity?.ConsumableName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ConsumableName, value))
                {
                    Entity.ConsumableName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ConsumableName);
            }
        }

        public string MakerReferenceNumber
        {
            get => Entity?.MakerReferenceNumber;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.MakerReferenceNumber, value))
                {
                    Entity.MakerReferenceNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MakerReferenceNumber);
            }
        }

        public string DrawingPosition
        {
            get => Entity?.DrawingPosition;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DrawingPosition, value))
                {
                    Entity.DrawingPosition = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DrawingPosition);
            }
        }

        public string MeasurUnit
        {
            get => Entity?.MeasurUnit;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.MeasurUnit, value))
                {
                    Entity.MeasurUnit = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MeasurUnit);
            }
        }

        public bool? IsCritical
        {
            // With no entity the getter yields null rather than false, so a binding cannot tell a
            // missing entity from an unset flag.
            get => Entity?.IsCritical;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsCritical, value))
                {
                    Entity.IsCritical = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsCritical);
            }
        }

        public int? QuantityROB
        {
            // QuantityROB is stored on the entity and tracked as dirty, unlike QuantityRequired,
            // which lives only in the wrapper.
            get => Entity?.QuantityROB;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.QuantityROB, value))
                {
                    Entity.QuantityROB = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => QuantityROB);
            }
        }

        public decimal? EstimatedPrice
        {
            get => Entity?.EstimatedPrice;
            set
            {
                if (Entity == null) return;
                // Decimal equality ignores scale, so assigning 1.00 when the entity holds 1.0
                // counts as unchanged and does not mark the wrapper dirty, though PropertyChanged
                // is still raised.
                if (!Equals(Entity.EstimatedPrice, value))
                {
                    Entity.EstimatedPrice = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EstimatedPrice);
            }
        }

        public decimal? LastPurchaseCost
        {
            // For items with a blank CatalogueId, this is the price that OnQuantityRequiredChanged
            // multiplies by the quantity, so a null here yields a null estimate.
            get => Entity?.LastPurchaseCost;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.LastPurchaseCost, value))
                {
                    Entity.LastPurchaseCost = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => LastPurchaseCost);
            }
        }

        public int? PendingOrderCount
        {
            get => Entity?.PendingOrderCount;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PendingOrderCount, value))
                {
                    Entity.PendingOrderCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PendingOrderCount);
            }
        }

        public bool? IsDangerousGood
        {
            get => Entity?.IsDangerousGood;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsDangerousGood, value))
                {
                    Entity.IsDangerousGood = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsDangerousGood);
            }
        }

        public string DangerousGoodType
        {
            get => Entity?.DangerousGoodType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DangerousGoodType, value))
                {
                    Entity.DangerousGoodType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DangerousGoodType);
            }
        }

        public string ModelName
        {
            get => Entity?.ModelName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ModelName, value))
                {
                    Entity.ModelName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ModelName);
            }
        }

        public string SystemAreaName
        {
            get => Entity?.SystemAreaName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SystemAreaName, value))
                {
                    Entity.SystemAreaName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SystemAreaName);
            }
        }

        public string CatalogueItemId
        {
            get => Entity?.CatalogueItemId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CatalogueItemId, value))
                {
                    Entity.CatalogueItemId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatalogueItemId);
            }
        }

        public string CatalogueId
        {
            // OnQuantityRequiredChanged tests this with IsNullOrWhiteSpace, so an id made only of
            // spaces counts as no catalogue and switches the estimate to LastPurchaseCost.
            get => Entity?.CatalogueId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CatalogueId, value))
                {
                    Entity.CatalogueId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatalogueId);
            }
        }

        public string CatalogueName
        {
            get => Entity?.CatalogueName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CatalogueName, value))
                {
                    Entity.CatalogueName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatalogueName);
            }
        }

        /// <summary>
        /// Holds a comma-separated list of supplier unit prices rather than a single number;
        /// OnInitialised parses it and keeps the lowest price for cost estimates.
        /// </summary>
        public string UnitCost
        {
            get => Entity?.UnitCost;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.UnitCost, value))
                {
                    Entity.UnitCost = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => UnitCost);
            }
        }

        public string Suppliers
        {
            // OnInitialised reads only UnitCost, not this list, so the cheapest price is chosen
            // without regard to which supplier offers it.
            get => Entity?.Suppliers;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Suppliers, value))
                {
                    Entity.Suppliers = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Suppliers);
            }
        }

        /// <summary>
        /// Filled only when UnitCost has text; otherwise both fields stay null and a
        /// catalogue-based estimate falls back to a zero unit cost.
        /// </summary>
        private List<decimal> _supplierUnitCosts;
        /// <summary>
        /// Stays null until OnInitialised finds UnitCost text; Convert.ToDecimal then treats that
        /// null as 0 in the catalogued estimate.
        /// </summary>
        private decimal? _baseSupplierUnitCost;
        /// <summary>
        /// Runs once after the entity is set, so a later change to UnitCost does not refresh the
        /// parsed prices or the cheapest price.
        /// </summary>
        private void OnInitialised()
        {
            // Null, empty or whitespace-only UnitCost skips parsing, and the two price fields keep
            // whatever they held before.
            if (!string.IsNullOrWhiteSpace(UnitCost))
            {
                // Each comma-separated piece must parse as a decimal under the invariant culture, or
                // decimal.Parse throws. Example: "12.50,9.75,11" gives prices 12.50, 9.75 and 11,
                // and the base cost becomes 9.75.
                _supplierUnitCosts = UnitCost.Split(',').Select(s => decimal.Parse(s, CultureInfo.InvariantCulture)).ToList();
                // Min cannot meet an empty sequence, because Split always returns at least one
                // piece. A price written with a decimal comma, such as "12,50", is split into 12
                // and 50, giving a base cost of 12. A trailing comma leaves an empty piece that
                // decimal.Parse rejects.
                _baseSupplierUnitCost = _supplierUnitCosts.Min();
            }

            // The flag is set only when a source item id is present and the catalogue source key
            // equals the key for CatalogSource.BELVITO.
            IsBelvitoCatalogItemMapped = !string.IsNullOrWhiteSpace(CatalogItemSourceId) && VlkIdCatalogSource == EnumsHelper.GetKeyValue(CatalogSource.BELVITO);
        }

        private string _catalogItemSourceId;
        private string _vlkIdCatalogSource;
        /// <summary>
        /// These order-line fields live only in the wrapper and are not written to the entity, so
        /// they are not covered by AddConditionalIsDirty.
        /// </summary>
        private bool _isSelected;
        private int _orderLineNumber;
        private bool _isDeleted;
        private bool _isBelvitoCatalogItemMapped;

        public bool IsBelvitoCatalogItemMapped
        {
            // Only OnInitialised computes this flag. Later changes to CatalogItemSourceId or
            // VlkIdCatalogSource leave it as it was until OnInitialised runs again.
            get { return _isBelvitoCatalogItemMapped; }
            set
            {
                // Unlike the entity-backed properties, this setter has no equality check, so every
                // assignment raises PropertyChanged.
                _isBelvitoCatalogItemMapped = value;
                RaisePropertyChanged(() => IsBelvitoCatalogItemMapped);
            }
        }
        /// <summary>
        /// Chooses the price basis by CatalogueId: an item with no catalogue uses the last purchase
        /// cost, a catalogued item uses the cheapest supplier price.
        /// </summary>
        private void OnQuantityRequiredChanged()
        {
            // Without a catalogue, a null LastPurchaseCost makes the estimate null; with a
            // catalogue, Convert.ToDecimal turns a null quantity or null base cost into 0, giving
            // 0 rather than null. Example: quantity 4 and base cost 9.75 give 39.00; quantity 4
            // with LastPurchaseCost 10 and no catalogue gives 40.
            EstimatedCostValue = string.IsNullOrWhiteSpace(CatalogueId) ? LastPurchaseCost * Convert.ToDecimal(QuantityRequired) : Convert.ToDecimal(QuantityRequired) * Convert.ToDecimal(_baseSupplierUnitCost);
            // The EstimatedCostValue setter has already raised its own PropertyChanged by now, so
            // bound views show the new cost before the callback runs. With no subscriber, the
            // null-conditional call does nothing.
            RaiseQuantityRequiredChanged?.Invoke();
        }

        private string _orderLineId;

        /// <summary>
        /// QuantityRequired is not stored on the entity, so editing it never marks the wrapper
        /// dirty.
        /// </summary>
        public int? QuantityRequired
        {
            get { return _quantityRequired; }
            set
            {
                // Assigning a quantity only stores and notifies; EstimatedCostValue is recomputed
                // solely in OnQuantityRequiredChanged, which reads this value at that moment.
                _quantityRequired = value;
                RaisePropertyChanged(() => QuantityRequired);
            }
        }

        /// <summary>
        /// A value assigned directly here is replaced the next time OnQuantityRequiredChanged runs.
        /// </summary>
        public decimal? EstimatedCostValue
        {
            get { return _estimatedCostValue; }
            set
            {
                // No equality check, so PropertyChanged fires even when the recomputed cost equals
                // the old one.
                _estimatedCostValue = value;
                RaisePropertyChanged(() => EstimatedCostValue);
            }
        }

        public string CatalogItemSourceId
        {
            get { return _catalogItemSourceId; }
            set
            {
                // Setting this does not recompute IsBelvitoCatalogItemMapped; it is read only in
                // OnInitialised.
                _catalogItemSourceId = value;
                RaisePropertyChanged(() => CatalogItemSourceId);
            }
        }

        public string VlkIdCatalogSource
        {
            get { return _vlkIdCatalogSource; }
            set
            {
                // Compared with EnumsHelper.GetKeyValue(CatalogSource.BELVITO) by exact string
                // equality, so a value that differs only in case or has surrounding spaces leaves
                // the mapping flag false.
                _vlkIdCatalogSource = value;
                RaisePropertyChanged(() => VlkIdCatalogSource);
            }
        }
    }
}
