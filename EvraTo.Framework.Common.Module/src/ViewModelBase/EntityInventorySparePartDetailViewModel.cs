/*
 * Exposes the catalogue data of an EntityInventorySparePartDetail as bindable properties:
 * identity, drawing references, hazard and certificate flags, customs data, size, shelf life and
 * cost. Each setter writes through to the wrapped entity only on a change and then calls
 * AddConditionalIsDirty. It raises a notification for every accepted write. With no entity, writes
 * are dropped, and reads give null, or false for three of the flags. Paired values, such as an
 * amount and its unit or a flag and its description, are stored independently with no
 * cross-checks. No constructor is declared, so instances come from the implicit parameterless one.
 */
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class EntityInventorySparePartDetailViewModel : BaseEntityWrapper<EntityInventorySparePartDetail>
    {
        public string EpiId
        {
            get => Entity?.EpiId;
            set
            {
                // Every setter in this class returns here when no entity is wrapped, before any
                // comparison, dirty marking or notification.
                if (Entity == null) return;
                if (!Equals(Entity.EpiId, value))
                {
                    Entity.EpiId = value;
                    AddConditionalIsDirty();
                }
                // The notification fires whether or not the value changed, so writing the same
                // text again still refreshes bindings without marking the part dirty.
                RaisePropertyChanged(() => EpiId);
            }
        }
        public string PartName
        {
            get => Entity?.PartName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PartName, value))
                {
                    Entity.PartName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PartName);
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
        public string PlateSheetNumber
        {
            get => Entity?.PlateSheetNumber;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PlateSheetNumber, value))
                {
                    Entity.PlateSheetNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlateSheetNumber);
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
        /// <summary>
        /// The same concept appears as MeasurUnit on EntityInventoryResponseViewModel, so views
        /// binding both wrappers need different paths.
        /// </summary>
        public string UnitOfMeasurement
        {
            get => Entity?.UnitOfMeasurement;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.UnitOfMeasurement, value))
                {
                    Entity.UnitOfMeasurement = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => UnitOfMeasurement);
            }
        }
        public bool IsStockItem
        {
            // The null-coalescing turns a missing entity into false. A view therefore shows the
            // flag as off, rather than unknown, before an entity is wrapped.
            get => Entity?.IsStockItem ?? false;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsStockItem, value))
                {
                    Entity.IsStockItem = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsStockItem);
            }
        }
        /// <summary>
        /// This flag and DangerousGoodsDescription are set separately. Clearing the flag leaves any
        /// description in place, and nothing here requires a description when the flag is on.
        /// </summary>
        public bool IsDangerousGoods
        {
            get => Entity?.IsDangerousGoods ?? false;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsDangerousGoods, value))
                {
                    Entity.IsDangerousGoods = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsDangerousGoods);
            }
        }
        public string DangerousGoodsDescription
        {
            get => Entity?.DangerousGoodsDescription;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.DangerousGoodsDescription, value))
                {
                    Entity.DangerousGoodsDescription = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DangerousGoodsDescription);
            }
        }
        /// <summary>
        /// This flag and CertificateName are independent. Turning the flag off neither clears nor
        /// validates the certificate name.
        /// </summary>
        public bool IsCertificateRequired
        {
            get => Entity?.IsCertificateRequired ?? false;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsCertificateRequired, value))
                {
                    Entity.IsCertificateRequired = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsCertificateRequired);
            }
        }
        public string CertificateName
        {
            get => Entity?.CertificateName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CertificateName, value))
                {
                    Entity.CertificateName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CertificateName);
            }
        }
        public string HarmonizedNumber
        {
            get => Entity?.HarmonizedNumber;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.HarmonizedNumber, value))
                {
                    Entity.HarmonizedNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => HarmonizedNumber);
            }
        }
        public decimal? HarmonizedWeight
        {
            get => Entity?.HarmonizedWeight;
            set
            {
                if (Entity == null) return;
                // The decimals are boxed and compared numerically, so 1.0 and 1.00 are equal.
                // Writing 1.00 over 1.0 skips AddConditionalIsDirty and keeps the entity's stored
                // 1.0, but still raises the notification.
                if (!Equals(Entity.HarmonizedWeight, value))
                {
                    Entity.HarmonizedWeight = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => HarmonizedWeight);
            }
        }
        /// <summary>
        /// The amount and VolumeUnit are stored independently. Changing one leaves the other as it
        /// was, and no conversion takes place.
        /// </summary>
        public decimal? Volume
        {
            get => Entity?.Volume;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Volume, value))
                {
                    Entity.Volume = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Volume);
            }
        }
        public string VolumeUnit
        {
            get => Entity?.VolumeUnit;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.VolumeUnit, value))
                {
                    Entity.VolumeUnit = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VolumeUnit);
            }
        }
        /// <summary>
        /// Weight is paired with WeightUnit in the same way as Volume with VolumeUnit: each is
        /// written on its own, and changing the unit does not rescale the number.
        /// </summary>
        public decimal? Weight
        {
            get => Entity?.Weight;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Weight, value))
                {
                    Entity.Weight = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Weight);
            }
        }
        public string WeightUnit
        {
            get => Entity?.WeightUnit;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.WeightUnit, value))
                {
                    Entity.WeightUnit = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => WeightUnit);
            }
        }
        /// <summary>
        /// The duration is a bare count whose meaning comes from ShelfLifeDurationUnit; for
        /// example, 6 with a unit of months and 6 with a unit of days hold the same number here.
        /// </summary>
        public int? ShelfLifeDuration
        {
            get => Entity?.ShelfLifeDuration;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ShelfLifeDuration, value))
                {
                    Entity.ShelfLifeDuration = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ShelfLifeDuration);
            }
        }
        public string ShelfLifeDurationUnit
        {
            get => Entity?.ShelfLifeDurationUnit;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ShelfLifeDurationUnit, value))
                {
                    Entity.ShelfLifeDurationUnit = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ShelfLifeDurationUnit);
            }
        }
        /// <summary>
        /// Null and zero are distinct here: setting 0 over null counts as a change and marks the
        /// part dirty.
        /// </summary>
        public decimal? LastPurchaseCost
        {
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
        /// <summary>
        /// Unlike the other flags, this one exposes bool? and does not coalesce to false. Null
        /// passes through both when the entity holds no value and when no entity is wrapped.
        /// </summary>
        public bool? IsCritical
        {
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
    }
}
