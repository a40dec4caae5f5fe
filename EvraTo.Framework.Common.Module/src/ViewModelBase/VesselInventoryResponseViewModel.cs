/*
 * Wraps a vessel inventory response entity so its fields can be bound and edited. Each property
 * reads from and writes to the wrapped entity, marks it dirty only when the value really changes,
 * and raises a change notification whenever an entity is present. OnInitialised parses the
 * comma-separated unit cost text into supplier costs, keeps the lowest as the base cost, and
 * derives the catalog mapping flag. A change to QuantityRequired recomputes the estimated cost,
 * refreshes the reorder check and calls two listener delegates, which Cleanup later clears.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using VesselInventoryResponse = EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselInventoryResponse;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselInventoryResponseViewModel : BaseEntityWrapper<VesselInventoryResponse>
    {
        /// <summary>
        /// Called with no arguments after each real change of QuantityRequired, once the estimated
        /// cost has been recomputed.
        /// </summary>
        public Action RaiseQuantityRequiredChanged;
        /// <summary>
        /// Same moment as RaiseQuantityRequiredChanged, but passes this row so a listener shared by
        /// many rows can tell which one changed.
        /// </summary>
        public Action<VesselInventoryResponseViewModel> RaiseSelectedQuantityRequiredChanged;
        private bool _isInitialLoad;
        /// <summary>
        /// Backing value for EstimatedCostValue, recomputed from QuantityRequired in
        /// OnQuantityRequiredChanged.
        /// </summary>
        private decimal? _estimatedCostValue;
        /// <summary>
        /// Lowest parsed supplier cost; stays null when UnitCost is blank, and Convert.ToDecimal
        /// then turns that null into 0.
        /// </summary>
        private decimal? _baseSupplierUnitCost;
        /// <summary>
        /// Supplier costs parsed from UnitCost, in the order they appear in the text.
        /// </summary>
        List<decimal> _supplierUnitCosts;
        #region Properties
        /// <summary>
        /// Every property of this form forwards to Entity: with no entity the setter does nothing,
        /// and a dirty mark is added only when the value differs, but the notification is raised on
        /// every set.
        /// </summary>
        public bool? IsCritical { get => Entity?.IsCritical; set { if (Entity != null) { if (!Equals(Entity?.IsCritical, value)) { Entity.IsCritical = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsCritical); } } }
        public int? MinimunStock { get => Entity?.MinimunStock; set { if (Entity != null) { if (!Equals(Entity?.MinimunStock, value)) { Entity.MinimunStock = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MinimunStock); } } }
        public int? ReorderLevel { get => Entity?.ReorderLevel; set { if (Entity != null) { if (!Equals(Entity?.ReorderLevel, value)) { Entity.ReorderLevel = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReorderLevel); } } }
        public int? RecommendedQuantity { get => Entity?.RecommendedQuantity; set { if (Entity != null) { if (!Equals(Entity?.RecommendedQuantity, value)) { Entity.RecommendedQuantity = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => RecommendedQuantity); } } }
        public int? TechnicalMinimumQuantity { get => Entity?.TechnicalMinimumQuantity; set { if (Entity != null) { if (!Equals(Entity?.TechnicalMinimumQuantity, value)) { Entity.TechnicalMinimumQuantity = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TechnicalMinimumQuantity); } } }
        public int? OperationalMinimumQuantity { get => Entity?.OperationalMinimumQuantity; set { if (Entity != null) { if (!Equals(Entity?.OperationalMinimumQuantity, value)) { Entity.OperationalMinimumQuantity = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => OperationalMinimumQuantity); } } }
        public int? QuantityROB { get => Entity?.QuantityROB; set { if (Entity != null) { if (!Equals(Entity?.QuantityROB, value)) { Entity.QuantityROB = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => QuantityROB); } } }
        public float? QuantityRequiredasPerTech { get => Entity?.QuantityRequiredasPerTech; set { if (Entity != null) { if (!Equals(Entity?.QuantityRequiredasPerTech, value)) { Entity.QuantityRequiredasPerTech = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => QuantityRequiredasPerTech); } } }
        public float? QuantityRequiredAsPerOPR { get => Entity?.QuantityRequiredAsPerOPR; set { if (Entity != null) { if (!Equals(Entity?.QuantityRequiredAsPerOPR, value)) { Entity.QuantityRequiredAsPerOPR = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => QuantityRequiredAsPerOPR); } } }
        public decimal? EstimatedPrice { get => Entity?.EstimatedPrice; set { if (Entity != null) { if (!Equals(Entity?.EstimatedPrice, value)) { Entity.EstimatedPrice = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => EstimatedPrice); } } }
        public decimal? LastPurchaseCost { get => Entity?.LastPurchaseCost; set { if (Entity != null) { if (!Equals(Entity?.LastPurchaseCost, value)) { Entity.LastPurchaseCost = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LastPurchaseCost); } } }
        public int? PendingOrderCount { get => Entity?.PendingOrderCount; set { if (Entity != null) { if (!Equals(Entity?.PendingOrderCount, value)) { Entity.PendingOrderCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PendingOrderCount); } } }
        public int? ExtraStock { get => Entity?.ExtraStock; set { if (Entity != null) { if (!Equals(Entity?.ExtraStock, value)) { Entity.ExtraStock = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ExtraStock); } } }
        public int? NewROBQuantity { get => Entity?.NewROBQuantity; set { if (Entity != null) { if (!Equals(Entity?.NewROBQuantity, value)) { Entity.NewROBQuantity = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => NewROBQuantity); } } }
        public int? ReconditionedROBQuantity { get => Entity?.ReconditionedROBQuantity; set { if (Entity != null) { if (!Equals(Entity?.ReconditionedROBQuantity, value)) { Entity.ReconditionedROBQuantity = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ReconditionedROBQuantity); } } }
        public bool? IsDangerousGood { get => Entity?.IsDangerousGood; set { if (Entity != null) { if (!Equals(Entity?.IsDangerousGood, value)) { Entity.IsDangerousGood = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsDangerousGood); } } }
        /// <summary>
        /// Unlike its neighbours, a real change here also runs OnQuantityRequiredChanged, before
        /// the notification for QuantityRequired itself.
        /// </summary>
        public int? QuantityRequired { get => Entity?.QuantityRequired; set { if (Entity != null) { if (!Equals(Entity?.QuantityRequired, value)) { Entity.QuantityRequired = value; AddConditionalIsDirty(); OnQuantityRequiredChanged(); } RaisePropertyChanged(() => QuantityRequired); } } }
        public int? QuantityEnquired { get => Entity?.QuantityEnquired; set { if (Entity != null) { if (!Equals(Entity?.QuantityEnquired, value)) { Entity.QuantityEnquired = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => QuantityEnquired); } } }
        public bool? IsTechnicalCritical { get => Entity?.IsTechnicalCritical; set { if (Entity != null) { if (!Equals(Entity?.IsTechnicalCritical, value)) { Entity.IsTechnicalCritical = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsTechnicalCritical); } } }
        public bool? IsOperationalCritical { get => Entity?.IsOperationalCritical; set { if (Entity != null) { if (!Equals(Entity?.IsOperationalCritical, value)) { Entity.IsOperationalCritical = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsOperationalCritical); } } }
        public DateTime? WarrantyDate { get => Entity?.WarrantyDate; set { if (Entity != null) { if (!Equals(Entity?.WarrantyDate, value)) { Entity.WarrantyDate = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => WarrantyDate); } } }
        /// <summary>
        /// Parses UnitCost and sets the mapping flag; the cost list is written to the backing field
        /// directly, so no SupplierUnitCosts notification is raised here.
        /// </summary>
        private void OnInitialised()
        {
            #region UI Helpers
            if (!string.IsNullOrWhiteSpace(UnitCost))
            {
                // Every comma-separated entry must parse as a decimal under the invariant culture.
                // An empty or malformed entry makes decimal.Parse throw and stops initialisation.
                _supplierUnitCosts = UnitCost.Split(',').Select(u => decimal.Parse(u, CultureInfo.InvariantCulture)).ToList();
                // For example "12.5,10,11" yields [12.5, 10, 11] and a base cost of 10.
                _baseSupplierUnitCost = _supplierUnitCosts.Min();
            }

            // True only when a source item id is present and the catalog source equals the key of
            // the Belvito enum member; since this goes through the setter, a different stored
            // value marks the entity dirty.
            IsBelvitoCatalogItemMapped = !string.IsNullOrWhiteSpace(CatalogItemSourceId) && VlkIdCatalogSource == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.CatalogSource.Belvito);
            #endregion
        }
        private void OnQuantityRequiredChanged()
        {
            // With a catalogue id the cheapest supplier cost is used, otherwise the last purchase
            // cost; a null QuantityRequired converts to 0, giving 0. For example quantity 3 with
            // costs [12.5, 10] gives 30.
            EstimatedCostValue = !string.IsNullOrWhiteSpace(CatalogueId) ?
                                 Convert.ToDecimal(QuantityRequired) * Convert.ToDecimal(_baseSupplierUnitCost) :
                                 Convert.ToDecimal(QuantityRequired) * LastPurchaseCostValue;
            // This check depends on QuantityRequired, so its notification has to be raised by hand
            // here.
            RaisePropertyChanged(() => IsQRLessThanMinimumReorderLevel);
            // Listeners run after EstimatedCostValue is updated, so they read the new cost.
            RaiseQuantityRequiredChanged?.Invoke();
            RaiseSelectedQuantityRequiredChanged?.Invoke(this);
        }


        #endregion
        #region UI Helpers
        /// <summary>
        /// A null QuantityRequired makes the lifted comparison false, while a null ReorderLevel
        /// counts as 0; quantity 2 with reorder level 5 gives true.
        /// </summary>
        public bool IsQRLessThanMinimumReorderLevel => this.QuantityRequired < this.ReorderLevel.GetValueOrDefault();

        /// <summary>
        /// A null or zero last purchase cost falls back to EstimatedPrice, and 0 when that is also
        /// null; last cost 0 with estimated price 8 gives 8.
        /// </summary>
        public decimal LastPurchaseCostValue => LastPurchaseCost != null && LastPurchaseCost != 0 ? (LastPurchaseCost ?? 0.00M) : (EstimatedPrice ?? 0M); 

        public bool IsMultipleSupplierUnitCosts
        {
            get
            {
                // True only when UnitCost held more than one comma-separated cost.
                return SupplierUnitCosts != null && SupplierUnitCosts.Count > 1;
            }
        }
        #endregion
        /// <summary>
        /// Drops the listener delegates so this row no longer calls into, or holds, its listeners
        /// before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            
            if (RaiseQuantityRequiredChanged != null)
            {
                RaiseQuantityRequiredChanged = null;
            }
            if (RaiseSelectedQuantityRequiredChanged != null)
            {
                RaiseSelectedQuantityRequiredChanged = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Cost shown for the current quantity; it is not stored on the entity and does not mark it
        /// dirty.
        /// </summary>
        public decimal? EstimatedCostValue
        {
            get { return _estimatedCostValue; }
            set
            {
                // Notifies on every assignment, even when the value is unchanged.
                _estimatedCostValue = value;
                RaisePropertyChanged(() => EstimatedCostValue);
            }
        }

        /// <summary>
        /// Chooses the cost basis in OnQuantityRequiredChanged; changing it does not recompute the
        /// estimate until QuantityRequired changes.
        /// </summary>
        public string CatalogueId
        {
            get { return Entity != null ? Entity.CatalogueId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogueId, value))
                    {
                        Entity.CatalogueId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CatalogueId);
                }
            }
        }

        /// <summary>
        /// Comma-separated list of supplier costs; setting it does not re-parse SupplierUnitCosts
        /// or the base cost, which OnInitialised derives.
        /// </summary>
        public string UnitCost
        {
            get { return Entity != null ? Entity.UnitCost : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitCost, value))
                    {
                        Entity.UnitCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UnitCost);
                }
            }
        }

        /// <summary>
        /// Together with VlkIdCatalogSource this decides IsBelvitoCatalogItemMapped in
        /// OnInitialised.
        /// </summary>
        public string CatalogItemSourceId
        {
            get { return Entity != null ? Entity.CatalogItemSourceId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogItemSourceId, value))
                    {
                        Entity.CatalogItemSourceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CatalogItemSourceId);
                }
            }
        }

        /// <summary>
        /// Compared with the key of the Belvito catalog source when the mapping flag is derived.
        /// </summary>
        public string VlkIdCatalogSource
        {
            get { return Entity != null ? Entity.VlkIdCatalogSource : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VlkIdCatalogSource, value))
                    {
                        Entity.VlkIdCatalogSource = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VlkIdCatalogSource);
                }
            }
        }

        /// <summary>
        /// Filled by OnInitialised through the backing field, so this setter is bypassed there.
        /// </summary>
        public List<decimal> SupplierUnitCosts
        {
            get { return _supplierUnitCosts; }
            set { Set(() => SupplierUnitCosts, ref _supplierUnitCosts, value); }
        }

        /// <summary>
        /// Stored on the entity rather than only computed, so deriving it in OnInitialised can add
        /// a dirty mark.
        /// </summary>
        public bool IsBelvitoCatalogItemMapped
        {
            get { return Entity != null ? Entity.IsBelvitoCatalogItemMapped : default(bool); }
            set
            {
                if (Entity != null)
                {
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
