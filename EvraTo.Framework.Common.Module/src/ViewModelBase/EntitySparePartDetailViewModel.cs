/*
 * Wraps one spare-part record so a screen can bind to it and edit it, writing each edit straight
 * into the wrapped record and relying on the base wrapper for dirty marking and change
 * notification. The constructors lead to two paths: the caller either supplies a record or gets a
 * new empty one. Both paths then call OnInitialised once to build the barcode text from the
 * record's EpiId. BarcodeText lives in a field of this view model, not in the record, and editing
 * it never marks the record dirty. Paired fields, such as a quantity and its unit, are stored
 * independently, with no conversion or cross-check between them.
 */
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntitySparePartDetailViewModel: BaseEntityWrapper<EntitySparePartDetail>
    {
        /// <summary>
        /// Shorthand that chains to the constructor further down, which creates a new empty record,
        /// with isStartMarkingDirty set to true.
        /// </summary>
        public EntitySparePartDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's record as given. The third base argument is false here, whereas the
        /// constructor that builds a new record passes true.
        /// </summary>
        public EntitySparePartDetailViewModel(EntitySparePartDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so Entity already holds the supplied record. A
            // record whose EpiId is "A12" therefore yields a BarcodeText of "SPKA12", not just the
            // prefix.
            OnInitialised();
        }

        /// <summary>
        /// Shorthand for wrapping an existing record with isStartMarkingDirty set to true.
        /// </summary>
        public EntitySparePartDetailViewModel(EntitySparePartDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Backing field for the barcode text; OnInitialised assigns it through the BarcodeText
        /// property, which is declared in another part of this partial class.
        /// </summary>
        private string _barcodeText;

        /// <summary>
        /// Every property below follows one pattern. With no wrapped entity, the getter returns the
        /// type's default and the setter does nothing at all. Otherwise the value is written
        /// through and the wrapper is marked dirty only when the value really changed, while the
        /// change notification is raised on every set so bound controls re-read the value.
        /// </summary>
        public string EpiId
        {
            get { return Entity?.EpiId; }
            set
            {
                if (Entity != null)
                {
                    // Equals is the static object.Equals, so two nulls compare equal and a null
                    // never throws here. Assigning null over null therefore leaves the dirty state
                    // untouched.
                    if (!Equals(Entity.EpiId, value))
                    {
                        // The record is updated before AddConditionalIsDirty is called, so that
                        // call runs with the new value already stored.
                        Entity.EpiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EpiId);
                }
            }
        }
        public string PartName
        {
            get { return Entity?.PartName; }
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
        public string MakerReferenceNumber
        {
            get { return Entity?.MakerReferenceNumber; }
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
            get { return Entity?.PlateSheetNumber; }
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
            get { return Entity?.DrawingPosition; }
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
        public string UnitOfMeasurement
        {
            get { return Entity?.UnitOfMeasurement; }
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
        /// Boolean flags read as false when there is no entity, rather than throwing, because the
        /// getter short-circuits on the null check.
        /// </summary>
        public bool IsStockItem
        {
            get { return Entity != null && Entity.IsStockItem; }
            set
            {
                if (Entity != null)
                {
                    // Both bools are boxed for object.Equals, but the result matches a plain
                    // comparison. Setting true over true stores nothing and leaves the dirty state
                    // alone, while the notification below is still raised.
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
        /// Nullable ints are boxed before the comparison. Null against 0 counts as a change, and 5
        /// against 5 does not.
        /// </summary>
        public int? OperationalMinStock
        {
            get { return Entity?.OperationalMinStock; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OperationalMinStock, value))
                    {
                        Entity.OperationalMinStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalMinStock);
                }
            }
        }
        /// <summary>
        /// No check ties this to OperationalMinStock. A technical minimum of 2 beside an
        /// operational minimum of 10, or a negative value, is stored exactly as given.
        /// </summary>
        public int? TechnicalMinStock
        {
            get { return Entity?.TechnicalMinStock; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TechnicalMinStock, value))
                    {
                        Entity.TechnicalMinStock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TechnicalMinStock);
                }
            }
        }
        /// <summary>
        /// Clearing this flag leaves DangerousGoodsDescription untouched. The two are written
        /// independently, so a false flag can sit beside a non-empty description.
        /// </summary>
        public bool IsDangerousGoods
        {
            get { return Entity != null && Entity.IsDangerousGoods; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDangerousGoods, value))
                    {
                        Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDangerousGoods);
                }
            }
        }
        public string DangerousGoodsDescription
        {
            get { return Entity?.DangerousGoodsDescription; }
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
        /// <summary>
        /// As with the dangerous-goods pair, turning this flag off does not clear CertificateName,
        /// and a certificate name can be set while the flag is false.
        /// </summary>
        public bool IsCertificateRequired
        {
            get { return Entity != null && Entity.IsCertificateRequired; }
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
            get { return Entity?.CertificateName; }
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
            get { return Entity?.HarmonizedNumber; }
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
        /// Decimal equality ignores scale, so setting 1.50 over 1.5 counts as no change and does
        /// not mark the record dirty, although the new value is not stored either.
        /// </summary>
        public decimal? HarmonizedWeight
        {
            get { return Entity?.HarmonizedWeight; }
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
        /// Volume and VolumeUnit are set separately, and nothing converts one when the other
        /// changes. Changing VolumeUnit leaves a Volume of 3 as 3.
        /// </summary>
        public decimal? Volume
        {
            get { return Entity?.Volume; }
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
            get { return Entity?.VolumeUnit; }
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
        /// Setting Weight does not touch HarmonizedWeight or WeightUnit. Each of the three is
        /// compared and marked dirty on its own.
        /// </summary>
        public decimal? Weight
        {
            get { return Entity?.Weight; }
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
            get { return Entity?.WeightUnit; }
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
        /// The count is stored bare, and ShelfLifeDurationUnit must be set on its own to give it
        /// meaning. As with the other nullable ints, moving from null to 0 counts as a change.
        /// </summary>
        public int? ShelfLifeDuration
        {
            get { return Entity?.ShelfLifeDuration; }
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
            get { return Entity?.ShelfLifeDurationUnit; }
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
        /// Uses the same scale-insensitive decimal comparison as HarmonizedWeight, so setting 10.0
        /// over 10 is ignored. No relation to LastSalesCost is checked.
        /// </summary>
        public decimal? LastPurchaseCost
        {
            get { return Entity?.LastPurchaseCost; }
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
        public decimal? LastSalesCost
        {
            get { return Entity?.LastSalesCost; }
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
        /// This path always wraps a newly created EntitySparePartDetail, so Entity is non-null
        /// afterwards and every setter writes through. The third base argument is true here, unlike
        /// in the constructor that takes a record.
        /// </summary>
        public EntitySparePartDetailViewModel(INavigationContext context,
            bool isStartMarkingDirty) : base(new EntitySparePartDetail(), context, true, isStartMarkingDirty, true)
        {
            // Placed after the base call so that Entity is already assigned when OnInitialised
            // reads EpiId from it.
            OnInitialised();
        }
        /// <summary>
        /// This runs once, from the constructor, when Entity is still the fresh record. So EpiId is
        /// most likely still unset and the text is just "SPK". A later change to EpiId does not
        /// rebuild the barcode text.
        /// </summary>
        private void OnInitialised()
        {
            // The null check keeps the prefix alone when there is no entity. Concatenating a null
            // EpiId also yields just "SPK", so both paths give the same result.
            BarcodeText = "SPK" + (Entity != null ? Entity.EpiId : string.Empty);
        }

        /// <summary>
        /// Unlike the record-backed properties, this one keeps its value in _barcodeText. It works
        /// even with no entity, never compares old and new values, and never calls
        /// AddConditionalIsDirty.
        /// </summary>
        public string BarcodeText
        {
            get { return _barcodeText; }
            set
            {
                _barcodeText = value;
                // Raised on every assignment, including one that repeats the current text, so
                // bound controls always re-read the value.
                RaisePropertyChanged(() => BarcodeText);
            }
        }
    }
}
