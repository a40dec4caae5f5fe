/*
 * Wraps an ENTInventorySparepartDetails entity for data binding. Each public property reads from
 * Entity and writes back to it, calls AddConditionalIsDirty only when the value actually differs,
 * and calls RaisePropertyChanged on every assignment made while an entity is present.
 * OnInitialised turns null IsRented and IsCritical flags into false, registers the field
 * validation rules and sets the cost-availability flags; for a rented part it also rebuilds
 * SelectedRentedCompany from the stored company id and name. Changing IsRented to false or null
 * clears the rented company selection and fields, and changing IsDangerousGoods calls a partial
 * hook. ExecuteSave defaults IsCritical to false on the entity being saved, then sends it through
 * the purchasing data service and asks for the record to be fetched again after saving.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ENTInventorySparepartDetailsViewModel : BaseEntityWrapper<ENTInventorySparepartDetails>
    {
        private Lookup _selectedMeasurementUnit;
        private bool _isDangerousGoodsSelected;
        /// <summary>
        /// Backing store for SelectedRentedCompany. It lives only in this wrapper, not in the
        /// entity: OnInitialised fills it from RentedCompanyId and RentedCompanyName, and
        /// OnIsRentedChanged resets it together with them.
        /// </summary>
        private BaseScrollItem<CompanySearchResponse> _selectedRentedCompany;
        /// <summary>
        /// Captured in OnInitialised from whether LastPurchaseCost has a value. OnInitialised
        /// writes this field directly and raises the notification itself instead of using the
        /// setter.
        /// </summary>
        private bool _isEstimatedCostAvailable;
        private string _fileName;
        private bool _isImageUploaded;
        /// <summary>
        /// Set in OnInitialised through the IsLastSalesCostAvailable setter from whether
        /// LastSalesCost has a value.
        /// </summary>
        private bool _isLastSalesCostAvailable;
        /// <summary>
        /// Same pattern as every entity-backed property below. With no Entity the getter yields
        /// null and the setter discards the value without notifying. Otherwise Equals(object,
        /// object) compares old and new, so assigning the current value skips AddConditionalIsDirty
        /// but still raises the notification.
        /// </summary>
        public string CoyId
        {
            get => Entity?.CoyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
          
        public string EpiId
        {
            get => Entity?.EpiId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EpiId, value))
                    {
                        Entity.EpiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EpiId);
                }
            }
        }
         
        /// <summary>
        /// Required field: CreateValidations reports "Product name cannot be blank." when this is
        /// null, empty or whitespace only, e.g. "   ".
        /// </summary>
        public string PartName
        {
            get => Entity?.PartName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }
         
        /// <summary>
        /// Required field: CreateValidations reports a message when this is null, empty or
        /// whitespace only.
        /// </summary>
        public string MakerReferenceNumber
        {
            get => Entity?.MakerReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }
         
        public string PlateSheetNumber
        {
            get => Entity?.PlateSheetNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlateSheetNumber, value))
                    {
                        Entity.PlateSheetNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlateSheetNumber);
                }
            }
        }
         
        public string DrawingPosition
        {
            get => Entity?.DrawingPosition;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
         
        /// <summary>
        /// Required field with the same blank check as PartName and MakerReferenceNumber.
        /// </summary>
        public string UnitOfMeasurement
        {
            get => Entity?.UnitOfMeasurement;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitOfMeasurement, value))
                    {
                        Entity.UnitOfMeasurement = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitOfMeasurement);
                }
            }
        }
         
        /// <summary>
        /// Non-nullable flag: the ?? false turns the missing-entity case into false instead of
        /// null.
        /// </summary>
        public bool IsStockItem
        {
            get => Entity?.IsStockItem ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsStockItem, value))
                    {
                        Entity.IsStockItem = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsStockItem);
                }
            }
        }
         
        /// <summary>
        /// Only a real change calls OnIsDangerousGoodsChanged, after the dirty mark and before the
        /// notification; assigning the same value again does not run the hook. This flag also
        /// decides whether DangerousGoodsId is validated.
        /// </summary>
        public bool IsDangerousGoods
        {
            get => Entity?.IsDangerousGoods ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDangerousGoods, value))
                    {
                        Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                        OnIsDangerousGoodsChanged();
                    }
                    RaisePropertyChanged(() => IsDangerousGoods);
                }
            }
        }
         
        /// <summary>
        /// Required only while IsDangerousGoods is true; with the flag false an empty id passes
        /// validation.
        /// </summary>
        public string DangerousGoodsId
        {
            get => Entity?.DangerousGoodsId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DangerousGoodsId, value))
                    {
                        Entity.DangerousGoodsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DangerousGoodsId);
                }
            }
        }
         
        public string DangerousGoodsDescription
        {
            get => Entity?.DangerousGoodsDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DangerousGoodsDescription, value))
                    {
                        Entity.DangerousGoodsDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DangerousGoodsDescription);
                }
            }
        }
         
        public bool IsCertificateRequired
        {
            get => Entity?.IsCertificateRequired ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCertificateRequired, value))
                    {
                        Entity.IsCertificateRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCertificateRequired);
                }
            }
        }
        
        public string CertificateName
        {
            get => Entity?.CertificateName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CertificateName, value))
                    {
                        Entity.CertificateName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateName);
                }
            }
        }
        
        public string HarmonizedNumber
        {
            get => Entity?.HarmonizedNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HarmonizedNumber, value))
                    {
                        Entity.HarmonizedNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HarmonizedNumber);
                }
            }
        }
        
        /// <summary>
        /// Nullable decimals compare by numeric value through Equals, so changing 1.0 to 1.00
        /// counts as no change and is not marked dirty.
        /// </summary>
        public decimal? HarmonizedWeight
        {
            get => Entity?.HarmonizedWeight;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HarmonizedWeight, value))
                    {
                        Entity.HarmonizedWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HarmonizedWeight);
                }
            }
        }
         
        /// <summary>
        /// Any value here makes VolumeUnit required: Volume = 3 with VolumeUnit empty fails
        /// validation, while Volume = null lets VolumeUnit stay blank.
        /// </summary>
        public decimal? Volume
        {
            get => Entity?.Volume;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Volume, value))
                    {
                        Entity.Volume = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Volume);
                }
            }
        }
         
        public string VolumeUnit
        {
            get => Entity?.VolumeUnit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VolumeUnit, value))
                    {
                        Entity.VolumeUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VolumeUnit);
                }
            }
        }
        
        /// <summary>
        /// Pairs with WeightUnit in CreateValidations the same way Volume pairs with VolumeUnit.
        /// </summary>
        public decimal? Weight
        {
            get => Entity?.Weight;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Weight, value))
                    {
                        Entity.Weight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Weight);
                }
            }
        }
        
        public string WeightUnit
        {
            get => Entity?.WeightUnit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WeightUnit, value))
                    {
                        Entity.WeightUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WeightUnit);
                }
            }
        }
        /// <summary>
        /// Any value, including 0, makes ShelfLifeDurationUnit required, because the rule tests
        /// HasValue and not the size of the duration.
        /// </summary>
        public int? ShelfLifeDuration
        {
            get => Entity?.ShelfLifeDuration;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShelfLifeDuration, value))
                    {
                        Entity.ShelfLifeDuration = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShelfLifeDuration);
                }
            }
        }
        
        public string ShelfLifeDurationUnit
        {
            get => Entity?.ShelfLifeDurationUnit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShelfLifeDurationUnit, value))
                    {
                        Entity.ShelfLifeDurationUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShelfLifeDurationUnit);
                }
            }
        }
      
        /// <summary>
        /// OnInitialised derives IsEstimatedCostAvailable from whether this has a value, so a cost
        /// of 0 still counts as available.
        /// </summary>
        public decimal? LastPurchaseCost
        {
            get => Entity?.LastPurchaseCost;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastPurchaseCost, value))
                    {
                        Entity.LastPurchaseCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastPurchaseCost);
                }
            }
        }
      
        /// <summary>
        /// Nullable flag. OnInitialised turns null into false through this setter, and ExecuteSave
        /// does the same directly on the entity being saved.
        /// </summary>
        public bool? IsCritical
        {
            get => Entity?.IsCritical;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
         
        public string PartTypeId
        {
            get => Entity?.PartTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartTypeId, value))
                    {
                        Entity.PartTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartTypeId);
                }
            }
        }
        
        public decimal? AverageCost
        {
            get => Entity?.AverageCost;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AverageCost, value))
                    {
                        Entity.AverageCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AverageCost);
                }
            }
        }
        
        public int? AverageLeadTimeInDays
        {
            get => Entity?.AverageLeadTimeInDays;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AverageLeadTimeInDays, value))
                    {
                        Entity.AverageLeadTimeInDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AverageLeadTimeInDays);
                }
            }
        }
       
        /// <summary>
        /// A real change calls OnIsRentedChanged after the dirty mark. Trace for true to null: the
        /// entity gets null and OnIsRentedChanged assigns false. That re-enters this setter, stores
        /// false and runs the hook again, which clears the company fields. The outer hook then sees
        /// false and clears them once more, so IsRented is notified twice.
        /// </summary>
        public bool? IsRented
        {
            get => Entity?.IsRented;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRented, value))
                    {
                        Entity.IsRented = value;
                        AddConditionalIsDirty();
                        OnIsRentedChanged();
                    }
                    RaisePropertyChanged(() => IsRented);
                }
            }
        }
      
        public int? LeadDays
        {
            get => Entity?.LeadDays;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LeadDays, value))
                    {
                        Entity.LeadDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LeadDays);
                }
            }
        }
        /// <summary>
        /// Cleared together with RentedCompanyId and SelectedRentedCompany whenever IsRented
        /// changes to false. OnInitialised reads both company fields to rebuild the selected
        /// company.
        /// </summary>
        public string RentedCompanyName
        {
            get => Entity?.RentedCompanyName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RentedCompanyName, value))
                    {
                        Entity.RentedCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RentedCompanyName);
                }
            }
        }
       
        public string RentedCompanyId
        {
            get => Entity?.RentedCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RentedCompanyId, value))
                    {
                        Entity.RentedCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RentedCompanyId);
                }
            }
        }
        
        public string Comment
        {
            get => Entity?.Comment;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }
        
        /// <summary>
        /// Non-nullable int: the getter yields 0 when there is no Entity, which cannot be told
        /// apart from a stored 0.
        /// </summary>
        public int ROB
        {
            get => Entity?.ROB ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ROB, value))
                    {
                        Entity.ROB = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ROB);
                }
            }
        }
       
        public string EttId
        {
            get => Entity?.EttId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }
       
        public int? MinimumStock
        {
            get => Entity?.MinimumStock;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MinimumStock, value))
                    {
                        Entity.MinimumStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinimumStock);
                }
            }
        }
       
        public int? MaximumStock
        {
            get => Entity?.MaximumStock;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MaximumStock, value))
                    {
                        Entity.MaximumStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MaximumStock);
                }
            }
        }
        
        public int? ReorderLevel
        {
            get => Entity?.ReorderLevel;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReorderLevel, value))
                    {
                        Entity.ReorderLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReorderLevel);
                }
            }
        }
       
        /// <summary>
        /// OnInitialised sets IsLastSalesCostAvailable from whether this has a value.
        /// </summary>
        public decimal? LastSalesCost
        {
            get => Entity?.LastSalesCost;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LastSalesCost, value))
                    {
                        Entity.LastSalesCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LastSalesCost);
                }
            }
        }
        
        
        /// <summary>
        /// Must run after Entity is assigned, since every step reads or writes through the
        /// entity-backed properties. The nullable flags go through their setters, so a stored null
        /// counts as a change. IsRented null becomes false, is marked dirty and runs
        /// OnIsRentedChanged, which also clears the rented company fields. A stored true or false
        /// is left as it is and only re-notified.
        /// </summary>
        private void OnInitialised()
        {
            IsRented = IsRented.HasValue ? IsRented.Value : false;
            IsCritical = IsCritical.HasValue ? IsCritical.Value : false;
            // The rules are lambdas, so they read the current property values whenever a
            // validation is evaluated, not the values at registration.
            CreateValidations();
            // Writing the field and raising the notification by hand has the same effect as going
            // through the IsEstimatedCostAvailable setter.
            _isEstimatedCostAvailable = LastPurchaseCost.HasValue;
            RaisePropertyChanged(() => IsEstimatedCostAvailable);
            IsLastSalesCostAvailable = LastSalesCost.HasValue;
            // Entity must be non-null here: without it the assignments above are ignored, IsRented
            // stays null and .Value throws InvalidOperationException. A rented part gets a
            // SelectedRentedCompany built from the stored company id and name.
            if (IsRented.Value==true)
            {
                SelectedRentedCompany = new BaseScrollItem<CompanySearchResponse>()
                {
                    Entity = new CompanySearchResponse()
                    {
                        CompanyId = RentedCompanyId,
                        CompanyName = RentedCompanyName
                    }
                };
            }
        }

        /// <summary>
        /// Treats null as false. A null is first replaced by false through the setter, and any
        /// false then clears the selected company and both stored company fields. Setting IsRented
        /// to true leaves the company fields as they are.
        /// </summary>
        private void OnIsRentedChanged()
        {
            if (!IsRented.HasValue)
            {
                IsRented = false;
            }
            if (IsRented.HasValue && IsRented.Value == false)
            {
                SelectedRentedCompany = null;
                RentedCompanyId = null;
                RentedCompanyName = null;
            }
        }

        /// <summary>
        /// Works on the entity passed in rather than on the wrapper properties, so the IsCritical
        /// default is written without AddConditionalIsDirty or a notification. The request sets
        /// RefetchAfterSave, the cancellation token is passed on to the data service call, and that
        /// call's response is returned.
        /// </summary>
        protected override async System.Threading.Tasks.Task<UpdateResponse<ENTInventorySparepartDetails>> ExecuteSave(ENTInventorySparepartDetails entity, System.Threading.CancellationToken token)
        {
            // A null IsCritical becomes false; true or false is kept.
            entity.IsCritical = !entity.IsCritical.HasValue ? false : entity.IsCritical;

            Framework.Common.Model.Purchasing.SaveEntSparePartDetailRequest request = new Framework.Common.Model.Purchasing.SaveEntSparePartDetailRequest()
            {
                EntityInventory = entity,
                RefetchAfterSave=true

            };
            return await VMService.DataService.PurchasingDataserviceAPI.SaveEntSparePartDetail(request, token);
        }

        /// <summary>
        /// Each rule pairs a property with a lambda that returns a message when its check fails and
        /// string.Empty otherwise. The first three are unconditional required fields. The rest
        /// require a unit or an id only when the related amount has a value or the dangerous-goods
        /// flag is set. For example, Weight = 2.5 with WeightUnit = "" gives "Weight unit cannot be
        /// blank.", while Weight = null gives string.Empty.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => PartName, () => string.IsNullOrWhiteSpace(PartName) ? "Product name cannot be blank." : string.Empty);
            AddPropertyValidation(() => MakerReferenceNumber, () => string.IsNullOrWhiteSpace(MakerReferenceNumber) ? "Reference number cannot be blank." : string.Empty);
            AddPropertyValidation(() => UnitOfMeasurement, () => string.IsNullOrWhiteSpace(UnitOfMeasurement) ? "Measurement unit cannot be blank." : string.Empty);
            AddPropertyValidation(() => ShelfLifeDurationUnit, () => ShelfLifeDuration.HasValue && string.IsNullOrWhiteSpace(ShelfLifeDurationUnit) ? "Shelf life duration unit cannot be blank." : string.Empty);
            AddPropertyValidation(() => WeightUnit, () => Weight.HasValue && string.IsNullOrWhiteSpace(WeightUnit) ? "Weight unit cannot be blank." : string.Empty);
            AddPropertyValidation(() => VolumeUnit, () => Volume.HasValue && string.IsNullOrWhiteSpace(VolumeUnit) ? "Volume unit cannot be blank." : string.Empty);
            AddPropertyValidation(() => DangerousGoodsId, () => IsDangerousGoods && string.IsNullOrWhiteSpace(DangerousGoodsId) ? "Dangerous goods cannot be blank." : string.Empty);

        }



        /// <summary>
        /// Declared without a body here; if no other part of this partial class implements it, the
        /// call from the IsDangerousGoods setter has no effect.
        /// </summary>
        partial void OnIsDangerousGoodsChanged();

        /// <summary>
        /// Not backed by the entity. Setting it leaves RentedCompanyId and RentedCompanyName
        /// unchanged, calls no dirty tracking, and raises the notification on every assignment,
        /// even of the same item.
        /// </summary>
        public BaseScrollItem<CompanySearchResponse> SelectedRentedCompany
        {
            get { return _selectedRentedCompany; }
            set
            {
                _selectedRentedCompany = value;
                RaisePropertyChanged(() => SelectedRentedCompany);
            }
        }

        /// <summary>
        /// Holds its own value, apart from LastPurchaseCost. The setter notifies on every
        /// assignment and does not call AddConditionalIsDirty.
        /// </summary>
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
        /// Same always-notify setter as IsEstimatedCostAvailable. Unlike the estimated-cost flag,
        /// OnInitialised sets this one through the setter.
        /// </summary>
        public bool IsLastSalesCostAvailable
        {
            get { return _isLastSalesCostAvailable; }
            set
            {
                _isLastSalesCostAvailable = value;
                RaisePropertyChanged(() => IsLastSalesCostAvailable);
            }
        }
    }
   
}
