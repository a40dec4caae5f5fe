/*
 * Wraps a vessel inventory part record for editing and binding. Most properties read from and
 * write to the wrapped Entity, mark the wrapper dirty through AddConditionalIsDirty when the value
 * really changes, and raise a change notification. A few setters run follow-up handlers that clear
 * dependent fields, swap the MinimumStock validation rule or fire public Action callbacks. Every
 * constructor runs OnInitialised, which derives display flags from the loaded record, counts
 * barcodes and registers the per-property validation rules with the base class. ExecuteSave
 * supplies the save call to the vessel service API, and Cleanup releases callbacks and nested view
 * models before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Properties;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.Spares;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using EvraTo.Contracts;
using EvraTo.Framework.Resource.Dialogs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselInventoryViewModel : BaseEntityWrapper<VesselInventory>
    {
        /// <summary>
        /// Wraps the given record, marked new or not, with change tracking from the start or not.
        /// </summary>
        public VesselInventoryViewModel(VesselInventory entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew, bool isStartMarkingDirty)
            : base(entity, context, isNew, isStartMarkingDirty, true)
        {
            // OnInitialised runs only after the base constructor has stored the entity, because it
            // reads entity-backed properties to seed flags and register validation rules; every
            // other constructor reaches it as well.
            OnInitialised();
        }

        /// <summary>
        /// Set only by the constructor that also takes isRequestFromCommonMap.
        /// </summary>
        private bool _isRequisition;
        /// <summary>
        /// Public callback invoked by RaiseValueChanged when it is not null; Cleanup sets it to
        /// null so the wrapper stops holding a reference to the subscriber.
        /// </summary>
        public Action OnValueChanged;
        /// <summary>
        /// Invoked from the TrackSerialNumber setter only when the stored value actually changes;
        /// cleared in Cleanup.
        /// </summary>
        public Action TrackSerialNumberChanged;
        /// <summary>
        /// Invoked from OnIsDangerousGoodsChanged after any DglId clearing is done, so listeners
        /// see the final state; cleared in Cleanup.
        /// </summary>
        public Action OnIsDangerousGoodsSelectChanged;
        /// <summary>
        /// Cached count of non-deleted barcodes on the entity, refreshed by
        /// SetAssociatedBarcodeCount rather than recomputed on each read.
        /// </summary>
        private int _associatedBarcodesCount;
        private int _vesselStock;
        /// <summary>
        /// Gates the VesselStock range rule: while false, any stock value passes validation.
        /// </summary>
        private bool _isValidateVesselStock;
        private string _componentImageFileName;
        private bool _isUploaded;
        private string _spareType;
        /// <summary>
        /// Lookup selections held only as references here; Cleanup sets them to null.
        /// </summary>
        private Lookup _selectedMeasurementUnit;
        private MaintenanceAttributeLookup _selectedPartTypeId;
        /// <summary>
        /// These three flags are seeded in OnInitialised from the entity's nullable values, with
        /// null read as false; the entity-backed setters in this class do not update them.
        /// </summary>
        private bool _isCertificateSelected;
        private bool _isDangerousGoodsSelected;
        private bool _isCriticalSelected;
        private bool _isCopied;
        private int? _quantityRequired;
        private bool _isEstimatedCostAvailable;
        /// <summary>
        /// Set once in OnInitialised: true only when the part is critical and the view is not the
        /// vessel view.
        /// </summary>
        private bool _isCriticalMandatory;
        /// <summary>
        /// Read directly by the MakerReferenceNumber rule and by Validate; when true the part may
        /// leave its maker reference blank.
        /// </summary>
        private bool _isServiceUnitSelected;
        private bool _isErrorTraingleVisible;
        /// <summary>
        /// Nested view model held by this wrapper; Cleanup calls its Cleanup before dropping the
        /// reference.
        /// </summary>
        private ConsumableGradeDetailViewModel _lubeOilConsumableDetail;
        /// <summary>
        /// Both catalogue flags are seeded in OnInitialised from whether the related identifiers
        /// are non-blank.
        /// </summary>
        private bool _isValidatedFromShipsureCatalogue;
        private bool _isValidatedFromMarketPlace;
        private VesselPreviewViewModel _vesselDetail;
        /// <summary>
        /// Dangerous-goods type references exposed through ChildDangerousGoodsType and
        /// ParentDangerousGoodsType; Cleanup sets both to null.
        /// </summary>
        private DangerousGoodsType _childDangerousGoodsType;
        private DangerousGoodsType _parentDangerousGoodsType;

        /// <summary>
        /// Gets or sets a value indicating whether a certificate is required.
        /// </summary>
       
        public bool? IsCertificateRequired
        {
            // Reads through the entity; with no entity the getter yields null instead of throwing.
            get => Entity?.IsCertificateRequired;
            set
            {
                // With no entity the assigned value is dropped and nothing is raised. Most
                // entity-backed properties below use the same sequence: guard, compare, store,
                // mark dirty, notify.
                if (Entity != null)
                {
                    // object.Equals on the boxed nullables treats null and null as equal, so
                    // re-assigning the current value skips both the dirty mark and the follow-up
                    // handler; going from true to null counts as a change.
                    if (!object.Equals(Entity.IsCertificateRequired, value))
                    {
                        Entity.IsCertificateRequired = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new value, because the handler reads
                        // IsCertificateRequired to decide whether to clear CertificateName.
                        OnIsCertificateRequiredChanged();
                    }
                    // Raised even when the value did not change, so bindings re-read the property
                    // on every assignment.
                    RaisePropertyChanged(() => IsCertificateRequired);
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is dangerous goods.
        /// </summary>
      
        public bool? IsDangerousGoods
        {
            get => Entity?.IsDangerousGoods;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDangerousGoods, value))
                    {
                        Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                        // The handler clears DglId when the flag is no longer true and then fires
                        // OnIsDangerousGoodsSelectChanged; it must follow the assignment above so
                        // it sees the new flag.
                        OnIsDangerousGoodsChanged();
                    }
                    RaisePropertyChanged(() => IsDangerousGoods);
                }
            }
        }
        /// <summary>
        /// Gets or sets the harmonized weight.
        /// </summary>
       
        public decimal? HarmonizedWeight
        {
            get => Entity?.HarmonizedWeight;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HarmonizedWeight, value))
                    {
                        Entity.HarmonizedWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HarmonizedWeight);
                }
            }
        }
        /// <summary>
        /// Gets or sets the estimated cost.
        /// </summary>
       
        public decimal? EstimatedCost
        {
            // Only OnInitialised derives IsEstimatedCostAvailable from this value; assigning a
            // cost here leaves that flag as it was.
            get => Entity?.EstimatedCost;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EstimatedCost, value))
                    {
                        Entity.EstimatedCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EstimatedCost);
                }
            }
        }
        /// <summary>
        /// Gets or sets the last purchase date.
        /// </summary>
       
        public DateTime? LastPurchaseDate
        {
            get => Entity?.LastPurchaseDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastPurchaseDate, value))
                    {
                        Entity.LastPurchaseDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastPurchaseDate);
                }
            }
        }
        /// <summary>
        /// Gets or sets the average cost.
        /// </summary>
       
        public decimal? AverageCost
        {
            get => Entity?.AverageCost;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AverageCost, value))
                    {
                        Entity.AverageCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AverageCost);
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether [include in stock report].
        /// </summary>
       
        public bool? IncludeInStockReport
        {
            get => Entity?.IncludeInStockReport;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncludeInStockReport, value))
                    {
                        Entity.IncludeInStockReport = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncludeInStockReport);
                }
            }
        }
        /// <summary>
        /// Gets or sets the remaining on board.
        /// </summary>
        public int? RemainingOnBoard
        {
            // Unlike UpdateRemainingOnBoard, assignment through this property marks the wrapper
            // dirty when the value changes.
            get => Entity?.RemainingOnBoard;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RemainingOnBoard, value))
                    {
                        Entity.RemainingOnBoard = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemainingOnBoard);
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is critical.
        /// </summary>
       
        public bool? IsCritical
        {
            get => Entity?.IsCritical;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        // The handler clears TechnicalMinimumStock when the part stops being
                        // critical, and removes or re-adds the MinimumStock rule to match the new
                        // value.
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        /// <summary>
        /// Gets or sets the minimum stock.
        /// </summary>
         public int? MinimumStock
        {
            // Checked by the MinimumStock rule whenever IsCritical is true, and read by the
            // OperationalMinimumStock rule as its lower bound.
            get => Entity?.MinimumStock;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MinimumStock, value))
                    {
                        Entity.MinimumStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinimumStock);
                }
            }
        }
        /// <summary>
        /// Gets or sets the recommended rob.
        /// </summary>
        
        public int? RecommendedROB
        {
            get => Entity?.RecommendedROB;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RecommendedROB, value))
                    {
                        Entity.RecommendedROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecommendedROB);
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is technical critical.
        /// </summary>
       
        public bool? IsTechnicalCritical
        {
            get => Entity?.IsTechnicalCritical;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsTechnicalCritical, value))
                    {
                        Entity.IsTechnicalCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTechnicalCritical);
                }
            }
        }
        /// <summary>
        /// Gets or sets the technical minimum stock.
        /// </summary>
        public int? TechnicalMinimumStock
        {
            // Set to null by OnIsCriticalChanged when IsCritical stops being true; that assignment
            // goes through this setter, so it also marks the wrapper dirty.
            get => Entity?.TechnicalMinimumStock;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TechnicalMinimumStock, value))
                    {
                        Entity.TechnicalMinimumStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalMinimumStock);
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is operational critical.
        /// </summary>
       
        public bool? IsOperationalCritical
        {
            get => Entity?.IsOperationalCritical;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOperationalCritical, value))
                    {
                        Entity.IsOperationalCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOperationalCritical);
                }
            }
        }
        /// <summary>
        /// Gets or sets the operational minimum stock.
        /// </summary>
        
        public int? OperationalMinimumStock
        {
            // Validated against MinimumStock, and when above zero it makes MlaIdOperationType
            // required.
            get => Entity?.OperationalMinimumStock;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OperationalMinimumStock, value))
                    {
                        Entity.OperationalMinimumStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalMinimumStock);
                }
            }
        }
        /// <summary>
        /// Gets or sets the minimum reorder level.
        /// </summary>
       
        public int? MinimumReorderLevel
        {
            get => Entity?.MinimumReorderLevel;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MinimumReorderLevel, value))
                    {
                        Entity.MinimumReorderLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinimumReorderLevel);
                }
            }
        }
        /// <summary>
        /// Gets or sets the maximum reorder level.
        /// </summary>
       
        public int? MaximumReorderLevel
        {
            get => Entity?.MaximumReorderLevel;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MaximumReorderLevel, value))
                    {
                        Entity.MaximumReorderLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaximumReorderLevel);
                }
            }
        }
        /// <summary>
        /// Gets or sets the weight.
        /// </summary>
       
        public decimal? Weight
        {
            // Any weight value, including 0, makes WeightMeasurementUnitId required.
            get => Entity?.Weight;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Weight, value))
                    {
                        Entity.Weight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Weight);
                }
            }
        }
        /// <summary>
        /// Gets or sets the volume.
        /// </summary>
       
        public decimal? Volume
        {
            // Any volume value, including 0, makes VolumeMeasuementUnitId required.
            get => Entity?.Volume;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Volume, value))
                    {
                        Entity.Volume = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Volume);
                }
            }
        }
        /// <summary>
        /// Gets or sets the shelf life duration.
        /// </summary>
        
        public int? ShelfLifeDuration
        {
            // Any duration value, including 0, makes MlaIdShelfLifeDuration required.
            get => Entity?.ShelfLifeDuration;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ShelfLifeDuration, value))
                    {
                        Entity.ShelfLifeDuration = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShelfLifeDuration);
                }
            }
        }
        /// <summary>
        /// Gets or sets the lead days.
        /// </summary>
        
        public int? LeadDays
        {
            get => Entity?.LeadDays;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LeadDays, value))
                    {
                        Entity.LeadDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeadDays);
                }
            }
        }
        /// <summary>
        /// Gets or sets the consumption rate.
        /// </summary>
       
        public int? ConsumptionRate
        {
            get => Entity?.ConsumptionRate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ConsumptionRate, value))
                    {
                        Entity.ConsumptionRate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConsumptionRate);
                }
            }
        }
        /// <summary>
        /// Gets or sets the average lead time in days.
        /// </summary>
        
        public int? AverageLeadTimeInDays
        {
            get => Entity?.AverageLeadTimeInDays;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AverageLeadTimeInDays, value))
                    {
                        Entity.AverageLeadTimeInDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AverageLeadTimeInDays);
                }
            }
        }
        /// <summary>
        /// Called when [initialised].  
        /// </summary>
        private void OnInitialised()
        {
            // SpareType is derived here from the stored IsConsumable; the IsConsumable setter does
            // not recompute it.
            SpareType = IsConsumable ? "Consumable" : "Spare";
            // The fields are written directly, so no notification is raised for these flags here;
            // a null on the entity reads as false.
            _isCertificateSelected = IsCertificateRequired.GetValueOrDefault();
            _isDangerousGoodsSelected = IsDangerousGoods.GetValueOrDefault();
            _isCriticalSelected = IsCritical.GetValueOrDefault();
            // IsVesselView comes from the base class; a critical part outside the vessel view is
            // flagged as critical-mandatory.
            _isCriticalMandatory = !IsVesselView && _isCriticalSelected;
            // Exact, case-sensitive comparison: only a unit stored as "serv" marks a service unit,
            // which exempts MakerReferenceNumber from being required.
            IsServiceUnitSelected = MeasurementUnit == "serv";
            // Only a null cost counts as missing; an estimated cost of 0 still makes it available.
            _isEstimatedCostAvailable = EstimatedCost != null;
            RaisePropertyChanged(() => IsEstimatedCostAvailable);
            // Either catalog source identifier being non-blank is enough; whitespace-only values
            // count as blank.
            _isValidatedFromMarketPlace = !string.IsNullOrWhiteSpace(VlkIdCatalogSource) || !string.IsNullOrWhiteSpace(CatalogItemSourceId);
            RaisePropertyChanged(() => IsValidatedFromMarketPlace);
            _isValidatedFromShipsureCatalogue = !string.IsNullOrWhiteSpace(CatalogueItemId);
            RaisePropertyChanged(() => IsValidatedFromShipsureCatalogue);
            // Takes the barcode count from the entity's current barcode list.
            SetAssociatedBarcodeCount();
            // Registers the property rules; each rule body reads the current values whenever it is
            // evaluated, not the values seen during initialisation.
            CreateValidations();
        }
        /// <summary>
        /// Called when [is consumable changed].
        /// </summary>
        private void OnIsConsumableChanged()
        {
            // Example: IsConsumable true gives IncludeInStockReport false, SpareType "Consumable"
            // and both the certificate and dangerous-goods selection flags true; IsConsumable
            // false gives the reverse. IncludeInStockReport goes through its setter, so a change
            // marks the wrapper dirty.
            IncludeInStockReport = !IsConsumable;
            SpareType = IsConsumable ? "Consumable" : "Spare";
            IsCertificateSelected = IsConsumable;
            IsDangerousGoodsSelected = IsConsumable;
        }
        private void OnIsCertificateRequiredChanged()
        {
            // Anything other than true, including null, counts as not required and discards the
            // certificate name; the CertificateName setter marks the wrapper dirty only if a name
            // was present.
            if (IsCertificateRequired != true)
            {
                CertificateName = null;
            }
        }
        /// <summary>
        /// Called when [is dangerous goods changed].
        /// </summary>
        private void OnIsDangerousGoodsChanged()
        {
            // Null is treated like false, so clearing the flag also discards the hazardous goods
            // identifier.
            if (IsDangerousGoods != true)
            {
                DglId = null;
            }
            // Fires whether the flag turned on or off; listeners read the new state themselves.
            OnIsDangerousGoodsSelectChanged?.Invoke();
        }
        /// <summary>
        /// Called when [is critical changed].
        /// </summary>
        private void OnIsCriticalChanged()
        {
            // Resolves to "MinimumStock", the key under which ValidationRules holds that
            // property's rule.
            var propertyName = PropertyName<VesselInventoryViewModel>(x => x.MinimumStock);
            // Null counts as not critical. Example: IsCritical going from true to false clears
            // TechnicalMinimumStock and drops the MinimumStock rule, so a blank or zero minimum
            // stock no longer reports an error.
            if (!IsCritical.GetValueOrDefault())
            {
                TechnicalMinimumStock = null;
                if (ValidationRules.ContainsKey(propertyName))
                {
                    ValidationRules.Remove(propertyName);
                }
            }
            else if(!ValidationRules.ContainsKey(propertyName))
            {
                 // Added only when missing, so turning critical on repeatedly keeps a single rule.
                 // This replacement exempts the vessel view from the blank check but still rejects
                 // zero or negative values: with IsVesselView true, a null MinimumStock passes and
                 // 0 fails.
                 AddPropertyValidation(() => MinimumStock, () =>
                {
                    return !IsVesselView && IsCritical.GetValueOrDefault() && !MinimumStock.HasValue ? "Technical minimum cannot be blank." :
                           IsCritical.GetValueOrDefault() && MinimumStock.HasValue && MinimumStock <= 0 ? "Technical minimum should be greater than zero." : string.Empty;
                });
            }
            // Notified even when the rule set did not change, so bindings re-read MinimumStock
            // after a rule was added or removed.
            RaisePropertyChanged(() => MinimumStock);
        }
        /// <summary>
        /// Executes the save.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        protected override async Task<UpdateResponse<VesselInventory>> ExecuteSave(VesselInventory entity, CancellationToken token)
        {
            // The record is always sent as not deleted, whatever IsDeleted held on the entity
            // being saved.
            entity.IsDeleted = false;
            // Awaits the vessel service call with the caller's token and returns its update
            // response as received.
            return await VMService.DataService.VesselServiceCoreAPI.SaveSparePartDetail(entity, true, token);
        }
        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // Uses the same condition as the blank check of the MakerReferenceNumber rule, so the
            // triangle shows for a missing maker reference but not for its length limit; it is set
            // before the base validation runs.
            IsErrorTraingleVisible = !_isServiceUnitSelected && string.IsNullOrWhiteSpace(MakerReferenceNumber);
            return base.Validate();
        }

        /// <summary>
        /// Raises the track serial number value changed.
        /// </summary>
        private void RaiseTrackSerialNumberChanged()
        {
            // Nothing happens when no listener is attached.
            if (TrackSerialNumberChanged != null)
            {
                TrackSerialNumberChanged();
            }
        }
        /// <summary>
        /// Sets the associated barcode count.
        /// </summary>
        public void SetAssociatedBarcodeCount()
        {
            if (Entity != null)
            {
                // With a null or empty barcode list the stored count and its notification are left
                // as they were rather than reset to zero.
                if (Entity.InventoryBarcodes != null && Entity.InventoryBarcodes.Any())
                {
                    // Only barcodes not flagged deleted are counted: three barcodes with one
                    // deleted gives 2.
                    _associatedBarcodesCount = Entity.InventoryBarcodes.Count(barcode => !barcode.IsDeleted);
                    RaisePropertyChanged(() => AssociatedBarcodesCount);
                }
            }
        }
        /// <summary>
        /// Creates the validations.
        /// </summary>
        private void CreateValidations()
        {
            // The initial MinimumStock rule has no vessel-view exemption and may later be removed
            // or replaced under the same key by OnIsCriticalChanged. Example: IsCritical true with
            // MinimumStock null gives the blank message, with 0 gives the greater-than-zero
            // message; IsCritical null or false always passes.
            AddPropertyValidation(() => MinimumStock, () =>
            {
                return IsCritical.HasValue && IsCritical.Value && !MinimumStock.HasValue ? "Technical minimum cannot be blank." :
                       IsCritical.HasValue && IsCritical.Value && MinimumStock.HasValue && MinimumStock <= 0 ? "Technical minimum should be greater than zero." : string.Empty;
            });
            // Each rule returns an empty string when the property is valid and its message
            // otherwise.
            AddPropertyValidation(() => VesselInventoryName, () =>
            {
                // Blank or whitespace-only names fail first; the length limit counts characters
                // after trimming, so a 100-character name with surrounding spaces passes.
                if (string.IsNullOrWhiteSpace(VesselInventoryName))
                {
                    return "Part name cannot be blank.";
                }
                else if (!string.IsNullOrWhiteSpace(VesselInventoryName) && VesselInventoryName.Trim().Length > 100)
                {
                    return "Part name max length should be less than or equal to 100.";
                }
                else
                    return string.Empty;
            });
            AddPropertyValidation(() => MakerReferenceNumber, () =>
            {
                // Service-unit parts may leave the maker reference blank, but the 50-character
                // limit after trimming applies to every part.
                if (!_isServiceUnitSelected && string.IsNullOrWhiteSpace(MakerReferenceNumber))
                {
                    return "Maker reference number cannot be blank.";
                }
                else if (!string.IsNullOrWhiteSpace(MakerReferenceNumber) && MakerReferenceNumber.Trim().Length > 50)
                {
                    return "Maker reference number max length should be less than 50";
                }
                else
                    return string.Empty;
            });
            // Every part needs a measurement unit, including service units.
            AddPropertyValidation(() => MeasurementUnit, () =>
            {
                if (string.IsNullOrWhiteSpace(MeasurementUnit))
                {
                    return "Measurement unit cannot be blank.";
                }
                else
                    return string.Empty;
            });
            AddPropertyValidation(() => MlaIdShelfLifeDuration, () =>
            {
                // The unit is required only once a shelf life duration is entered; a duration of 0
                // still counts as entered.
                if (ShelfLifeDuration.HasValue && string.IsNullOrWhiteSpace(MlaIdShelfLifeDuration))
                {
                    return "Shelf life duration unit cannot be blank.";
                }
                else
                    return string.Empty;
            });
            AddPropertyValidation(() => WeightMeasurementUnitId, () =>
            {
                // A weight of any value, even 0, requires its unit; without a weight the unit may
                // stay blank.
                if (Weight.HasValue && string.IsNullOrWhiteSpace(WeightMeasurementUnitId))
                {
                    return "Weight unit cannot be blank.";
                }
                else
                    return string.Empty;
            });
            AddPropertyValidation(() => VolumeMeasuementUnitId, () =>
            {
                // Same pattern for volume: any entered volume requires its unit.
                if (Volume.HasValue && string.IsNullOrWhiteSpace(VolumeMeasuementUnitId))
                {
                    return "Volume unit cannot be blank.";
                }
                else
                    return string.Empty;
            });
            AddPropertyValidation(() => DglId, () =>
            {
                // Only a true flag makes the hazardous goods identifier required; null or false
                // pass.
                if (IsDangerousGoods.HasValue && IsDangerousGoods.Value && string.IsNullOrWhiteSpace(DglId))
                {
                    return "Hazardous goods cannot be blank.";
                }
                else
                    return string.Empty;
            });
            AddPropertyValidation(() => OperationalMinimumStock, () =>
            {
                // Example: MinimumStock 10 with OperationalMinimumStock 5 fails; 0, 10, 12 or null
                // pass, since a null operand makes the lifted comparisons false. With MinimumStock
                // null the rule never fails.
                return MinimumStock.HasValue && OperationalMinimumStock > 0 && OperationalMinimumStock < MinimumStock ? "Operational minimum should be zero or greater than or equal to technical minimum." : string.Empty;
            });
            AddPropertyValidation(() => MlaIdOperationType, () =>
            {
                // A null operational minimum is read as 0, so the operation type is required only
                // for a positive value.
                if ((OperationalMinimumStock ?? 0) > 0 && string.IsNullOrWhiteSpace(MlaIdOperationType))
                {
                    return "Operational Impact cannot be empty.";
                }
                else
                    return string.Empty;
            });
            AddPropertyValidation(() => VesselStock, () =>
            {
                // Applies only while IsValidateVesselStock is on: 999999 passes and 1000000 fails.
                if (_isValidateVesselStock && VesselStock > 999999)
                {
                    return "Vessel stock cannot be greater than 999,999.";
                }
                else
                    return string.Empty;
            });
            AddPropertyValidation(() => SubstanceName, () =>
            {
                // Substance name is required only for the single refrigerant type code compared
                // here; any other or blank type passes.
                if (string.IsNullOrWhiteSpace(SubstanceName) && !string.IsNullOrWhiteSpace(EncIdRefrigerantType) && EncIdRefrigerantType == "ENV_MAN00039")
                {
                    return "Substance name cannot be blank.";
                }
                else
                    return string.Empty;
            });
            AddPropertyValidation(() => PartTypeId, () =>
            {
                // PartTypeId is required for every part.
                if (string.IsNullOrWhiteSpace(PartTypeId))
                {
                    return "Part type cannot be blank.";
                }
                else
                    return string.Empty;
            });
            AddPropertyValidation(() => DrawingPosition, () =>
            {
                // Drawing position and plate sheet number are optional, but each is limited to 50
                // characters after trimming.
                if (!string.IsNullOrWhiteSpace(DrawingPosition) && DrawingPosition.Trim().Length > 50)
                {
                    return "Drawing Position max length should be less than or equal to 50.";
                }
                else
                    return string.Empty;
            });
            AddPropertyValidation(() => PlateSheetNumber, () =>
            {
                if (!string.IsNullOrWhiteSpace(PlateSheetNumber) && PlateSheetNumber.Trim().Length > 50)
                {
                    return "Plate Sheet Number max length should be less than or equal to 50.";
                }
                else
                    return string.Empty;
            });
        }
        /// <summary>
        /// Notifies the model properties are updated.
        /// </summary>
        public void OnPropertiesUpdated()
        {
            // Raises notifications for these five text properties only; call it after entity
            // fields were changed without going through the wrapper's setters, which would
            // otherwise leave bindings showing stale values.
            RaisePropertyChanged(() => VesselInventoryName);
            RaisePropertyChanged(() => PlateSheetNumber);
            RaisePropertyChanged(() => DrawingPosition);
            RaisePropertyChanged(() => MakerReferenceNumber);
            RaisePropertyChanged(() => CatalogueName);
        }
        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="expression">The expression.</param>
        /// <returns></returns>
        public static string PropertyName<T>(Expression<Func<T, object>> expression)
        {
            // A reference-typed member arrives as a plain MemberExpression.
            MemberExpression body = expression.Body as MemberExpression;
            if (body == null)
            {
                // A value-typed member such as int? is boxed to object, so the body is a
                // conversion node wrapping the member access; unwrapping it yields the member. Any
                // other shape, such as a method call, makes the cast or the Member access throw.
                body = ((UnaryExpression)expression.Body).Operand as MemberExpression;
            }
            // For x => x.MinimumStock this returns "MinimumStock".
            return body.Member.Name;
        }

        /// <summary>
        /// Raises the value changed.
        /// </summary>
        private void RaiseValueChanged()
        {
            // Nothing happens when no listener is attached.
            OnValueChanged?.Invoke();
        }
        /// <summary>
        /// Updates the rob.
        /// </summary>
        public void UpdateRemainingOnBoard(int? newROB)
        {
            // With no entity the new value is ignored.
            if (Entity != null)
            {
                // Writes the entity directly, skipping the equality check and
                // AddConditionalIsDirty, so a value set this way does not mark the wrapper dirty;
                // the notification is still raised.
                Entity.RemainingOnBoard = newROB;
                RaisePropertyChanged(() => RemainingOnBoard);
            }
        }
        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Detaches the public callbacks so this wrapper no longer holds references to their
            // subscribers.
            if (OnValueChanged != null)
            {
                OnValueChanged = null;
            }
            if (_selectedMeasurementUnit != null)
            {
                _selectedMeasurementUnit = null;
            }
            if (_selectedPartTypeId != null)
            {
                _selectedPartTypeId = null;
            }
            if (_lubeOilConsumableDetail != null)
            {
                // The nested view model is cleaned up before the reference is dropped.
                _lubeOilConsumableDetail.Cleanup();
                _lubeOilConsumableDetail = null;
            }
            if (_vesselDetail != null)
            {
                _vesselDetail?.Cleanup();
                _vesselDetail = null;
            }
            TrackSerialNumberChanged = null;
            OnIsDangerousGoodsSelectChanged = null;
            if (_childDangerousGoodsType != null)
            {
                _childDangerousGoodsType = null;
            }
            if (_parentDangerousGoodsType != null)
            {
                _parentDangerousGoodsType = null;
            }
            // Base cleanup runs last, after this wrapper's own references are released.
            base.Cleanup();
        }

        public string VesId
        {
            // Same entity-backed pattern as the properties above: null without an entity, dirty
            // mark only on a real change.
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesId);
                }
            }
        }

        public string VivId
        {
            get { return Entity != null ? Entity.VivId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VivId);
                }
            }
        }

        /// <summary>
        /// The setter replaces the count derived by SetAssociatedBarcodeCount with whatever the
        /// caller supplies.
        /// </summary>
        public int AssociatedBarcodesCount
        {
            get { return _associatedBarcodesCount; }
            set
            {
                _associatedBarcodesCount = value;
                RaisePropertyChanged(() => AssociatedBarcodesCount);
            }
        }

        /// <summary>
        /// Checked against 999999 only while IsValidateVesselStock is true; the setter notifies on
        /// every assignment without marking the wrapper dirty.
        /// </summary>
        public int VesselStock
        {
            get { return _vesselStock; }
            set
            {
                _vesselStock = value;
                RaisePropertyChanged(() => VesselStock);
            }
        }

        /// <summary>
        /// Holds "Consumable" or "Spare" when set by this class's own handlers.
        /// </summary>
        public string SpareType
        {
            get { return _spareType; }
            set
            {
                _spareType = value;
                RaisePropertyChanged(() => SpareType);
            }
        }

        /// <summary>
        /// Plain view flags: their setters raise a notification on every assignment and never touch
        /// the entity or the dirty state.
        /// </summary>
        public bool IsCertificateSelected
        {
            get { return _isCertificateSelected; }
            set
            {
                _isCertificateSelected = value;
                RaisePropertyChanged(() => IsCertificateSelected);
            }
        }

        public bool IsDangerousGoodsSelected
        {
            get { return _isDangerousGoodsSelected; }
            set
            {
                _isDangerousGoodsSelected = value;
                RaisePropertyChanged(() => IsDangerousGoodsSelected);
            }
        }

        public bool IsEstimatedCostAvailable
        {
            get { return _isEstimatedCostAvailable; }
            set
            {
                _isEstimatedCostAvailable = value;
                RaisePropertyChanged(() => IsEstimatedCostAvailable);
            }
        }

        /// <summary>
        /// Seeded from MeasurementUnit in OnInitialised; the setter stores the flag without
        /// changing MeasurementUnit, and the MakerReferenceNumber rule reads it on each evaluation.
        /// </summary>
        public bool IsServiceUnitSelected
        {
            get { return _isServiceUnitSelected; }
            set
            {
                _isServiceUnitSelected = value;
                RaisePropertyChanged(() => IsServiceUnitSelected);
            }
        }

        /// <summary>
        /// Set by Validate from the service-unit flag and the maker reference; the setter also lets
        /// views reset it.
        /// </summary>
        public bool IsErrorTraingleVisible
        {
            get { return _isErrorTraingleVisible; }
            set
            {
                _isErrorTraingleVisible = value;
                RaisePropertyChanged(() => IsErrorTraingleVisible);
            }
        }

        /// <summary>
        /// Seeded in OnInitialised from CatalogueItemId; assigning CatalogueItemId afterwards does
        /// not update it.
        /// </summary>
        public bool IsValidatedFromShipsureCatalogue
        {
            get { return _isValidatedFromShipsureCatalogue; }
            set
            {
                _isValidatedFromShipsureCatalogue = value;
                RaisePropertyChanged(() => IsValidatedFromShipsureCatalogue);
            }
        }

        /// <summary>
        /// Seeded in OnInitialised from the two catalog source identifiers; assigning them
        /// afterwards does not update it.
        /// </summary>
        public bool IsValidatedFromMarketPlace
        {
            get { return _isValidatedFromMarketPlace; }
            set
            {
                _isValidatedFromMarketPlace = value;
                RaisePropertyChanged(() => IsValidatedFromMarketPlace);
            }
        }

        public string DrawingPosition
        {
            get { return Entity != null ? Entity.DrawingPosition : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DrawingPosition);
                }
            }
        }

        /// <summary>
        /// SpareType is derived from this value only in OnInitialised, so the setter here stores
        /// and notifies without updating it.
        /// </summary>
        public bool IsConsumable
        {
            get { return Entity != null ? Entity.IsConsumable : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsConsumable, value))
                    {
                        Entity.IsConsumable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsConsumable);
                }
            }
        }

        /// <summary>
        /// Required unless the service unit flag is set, and also read by Validate to set
        /// IsErrorTraingleVisible.
        /// </summary>
        public string MakerReferenceNumber
        {
            get { return Entity != null ? Entity.MakerReferenceNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MakerReferenceNumber);
                }
            }
        }

        public string PlateSheetNumber
        {
            get { return Entity != null ? Entity.PlateSheetNumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlateSheetNumber);
                }
            }
        }

        /// <summary>
        /// A value of "serv" sets IsServiceUnitSelected, but only when OnInitialised runs.
        /// </summary>
        public string MeasurementUnit
        {
            get { return Entity != null ? Entity.MeasurementUnit : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MeasurementUnit, value))
                    {
                        Entity.MeasurementUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MeasurementUnit);
                }
            }
        }

        public string VesselInventoryName
        {
            get { return Entity != null ? Entity.VesselInventoryName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselInventoryName, value))
                    {
                        Entity.VesselInventoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselInventoryName);
                }
            }
        }

        /// <summary>
        /// Cleared to null by OnIsDangerousGoodsChanged when IsDangerousGoods stops being true.
        /// </summary>
        public string DglId
        {
            get { return Entity != null ? Entity.DglId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DglId, value))
                    {
                        Entity.DglId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DglId);
                }
            }
        }

        public string MlaIdOperationType
        {
            get { return Entity != null ? Entity.MlaIdOperationType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdOperationType, value))
                    {
                        Entity.MlaIdOperationType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MlaIdOperationType);
                }
            }
        }

        /// <summary>
        /// A non-blank value marks the part as validated from the catalogue when OnInitialised
        /// runs.
        /// </summary>
        public string CatalogueItemId
        {
            get { return Entity != null ? Entity.CatalogueItemId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogueItemId, value))
                    {
                        Entity.CatalogueItemId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CatalogueItemId);
                }
            }
        }

        public string CatalogueName
        {
            get { return Entity != null ? Entity.CatalogueName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CatalogueName, value))
                    {
                        Entity.CatalogueName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CatalogueName);
                }
            }
        }

        public string WeightMeasurementUnitId
        {
            get { return Entity != null ? Entity.WeightMeasurementUnitId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WeightMeasurementUnitId, value))
                    {
                        Entity.WeightMeasurementUnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WeightMeasurementUnitId);
                }
            }
        }

        public string VolumeMeasuementUnitId
        {
            get { return Entity != null ? Entity.VolumeMeasuementUnitId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VolumeMeasuementUnitId, value))
                    {
                        Entity.VolumeMeasuementUnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VolumeMeasuementUnitId);
                }
            }
        }

        public string MlaIdShelfLifeDuration
        {
            get { return Entity != null ? Entity.MlaIdShelfLifeDuration : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MlaIdShelfLifeDuration, value))
                    {
                        Entity.MlaIdShelfLifeDuration = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MlaIdShelfLifeDuration);
                }
            }
        }

        public string PartTypeId
        {
            get { return Entity != null ? Entity.PartTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PartTypeId, value))
                    {
                        Entity.PartTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PartTypeId);
                }
            }
        }

        /// <summary>
        /// Compared with a single code by the SubstanceName rule.
        /// </summary>
        public string EncIdRefrigerantType
        {
            get { return Entity != null ? Entity.EncIdRefrigerantType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EncIdRefrigerantType, value))
                    {
                        Entity.EncIdRefrigerantType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EncIdRefrigerantType);
                }
            }
        }

        public string SubstanceName
        {
            get { return Entity != null ? Entity.SubstanceName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SubstanceName, value))
                    {
                        Entity.SubstanceName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SubstanceName);
                }
            }
        }

        /// <summary>
        /// Either this or CatalogItemSourceId being non-blank at initialisation sets
        /// IsValidatedFromMarketPlace.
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

        public bool IsValidateVesselStock
        {
            get { return _isValidateVesselStock; }
            // MVVM Light's Set raises the notification only when the value differs and, unlike the
            // entity-backed setters, does not mark the wrapper dirty.
            set { Set(() => IsValidateVesselStock, ref _isValidateVesselStock, value); }
        }

        /// <summary>
        /// Discarded by OnIsCertificateRequiredChanged when the certificate requirement is turned
        /// off.
        /// </summary>
        public string CertificateName
        {
            get { return Entity != null ? Entity.CertificateName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CertificateName, value))
                    {
                        Entity.CertificateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateName);
                }
            }
        }

        /// <summary>
        /// Existing record with change marking on from the start.
        /// </summary>
        public VesselInventoryViewModel(VesselInventory entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing record, not marked new, and lets the caller decide whether dirty
        /// marking starts immediately.
        /// </summary>
        public VesselInventoryViewModel(VesselInventory entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts a new, empty record with change marking on.
        /// </summary>
        public VesselInventoryViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh VesselInventory marked as new before initialisation runs.
        /// </summary>
        public VesselInventoryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselInventory(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the new-record constructor, so OnInitialised and the validation rules are in
        /// place before these two values are assigned; nothing run during initialisation can see
        /// them.
        /// </summary>
        public VesselInventoryViewModel(INavigationContext context, bool isRequestFromCommonMap, bool isRequisition) : this(context, true)
        {
            IsRequestFromCommonMap = isRequestFromCommonMap;
            _isRequisition = isRequisition;
        }

        /// <summary>
        /// Get-only: fixed at construction and false for every constructor except the
        /// three-argument one.
        /// </summary>
        public bool IsRequestFromCommonMap { get; }

        public string Comments
        {
            get { return Entity != null ? Entity.Comments : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Comments, value))
                    {
                        Entity.Comments = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comments);
                }
            }
        }

        public string ParId
        {
            get { return Entity != null ? Entity.ParId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParId, value))
                    {
                        Entity.ParId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParId);
                }
            }
        }

        /// <summary>
        /// Reference held on the wrapper only; Set notifies on change and Cleanup drops it.
        /// </summary>
        public EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.DangerousGoodsType ChildDangerousGoodsType
        {
            get { return _childDangerousGoodsType; }
            set { Set(() => ChildDangerousGoodsType, ref _childDangerousGoodsType, value); }
        }

        public string DangerousGoods
        {
            get { return Entity != null ? Entity.DangerousGoods : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DangerousGoods, value))
                    {
                        Entity.DangerousGoods = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DangerousGoods);
                }
            }
        }

        private bool _isCopiedValue;

        /// <summary>
        /// Held on the wrapper, not on the entity; Set notifies only on change and never marks the
        /// wrapper dirty.
        /// </summary>
        public bool IsCopied
        {
            get { return _isCopiedValue; }
            set { Set(() => IsCopied, ref _isCopiedValue, value); }
        }

        public bool IsSpareImageAvailable
        {
            get { return Entity != null ? Entity.IsSpareImageAvailable : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSpareImageAvailable, value))
                    {
                        Entity.IsSpareImageAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsSpareImageAvailable);
                }
            }
        }

        /// <summary>
        /// Replacing it through Set does not clean up the previous instance; only Cleanup calls
        /// Cleanup on the instance held at that time.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Spares.ConsumableGradeDetailViewModel LubeOilConsumableDetail
        {
            get { return _lubeOilConsumableDetail; }
            set { Set(() => LubeOilConsumableDetail, ref _lubeOilConsumableDetail, value); }
        }

        private int _quantityRequiredValue;

        /// <summary>
        /// Held on the wrapper only, not stored on the entity; Set notifies on change.
        /// </summary>
        public int QuantityRequired
        {
            get { return _quantityRequiredValue; }
            set { Set(() => QuantityRequired, ref _quantityRequiredValue, value); }
        }

        public string RentedCompanyId
        {
            get { return Entity != null ? Entity.RentedCompanyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RentedCompanyId, value))
                    {
                        Entity.RentedCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RentedCompanyId);
                }
            }
        }

        public string RentedCompanyName
        {
            get { return Entity != null ? Entity.RentedCompanyName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RentedCompanyName, value))
                    {
                        Entity.RentedCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RentedCompanyName);
                }
            }
        }

        public bool TrackSerialNumber
        {
            get { return Entity != null ? Entity.TrackSerialNumber : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TrackSerialNumber, value))
                    {
                        Entity.TrackSerialNumber = value;
                        AddConditionalIsDirty();
                        // Fires after the entity holds the new value and the wrapper is marked
                        // dirty, so listeners see both.
                        RaiseTrackSerialNumberChanged();
                    }
                    RaisePropertyChanged(() => this.TrackSerialNumber);
                }
            }
        }

        private EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel _vesselDetailValue;

        public EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel VesselDetail
        {
            get { return _vesselDetailValue; }
            set { Set(() => VesselDetail, ref _vesselDetailValue, value); }
        }

        public EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance.DangerousGoodsType ParentDangerousGoodsType
        {
            get { return _parentDangerousGoodsType; }
            // Set notifies only on change; Cleanup drops this reference together with the child
            // type.
            set { Set(() => ParentDangerousGoodsType, ref _parentDangerousGoodsType, value); }
        }
    }
}
