/*
 * Wraps a catalogue detail response entity so a WPF view can bind to its catalogue, part, section,
 * pricing and document fields, and adds derived order values. Each entity-backed property reads
 * through to the entity, writes only when the value differs and marks the wrapper dirty. On
 * construction, the comma-separated UnitCost string is parsed into a list of supplier costs, and
 * the lowest one becomes the base unit cost. Each change to the required quantity multiplies that
 * quantity by the base cost to give the estimated cost, then notifies a subscriber through a
 * delegate. Three lazily created commands start background work: downloading and opening a cloud
 * document, navigating to the product image view, and loading the mapped vessel part detail once.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.IO;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.Framework.Common.Model.Data;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using System.Windows.Controls;




namespace EvraTo.Framework.Common.Module.ViewModelBase
{

    public partial class CatalogueDetailsResponseViewModel : BaseEntityWrapper<CatalogueDetailsResponse>, IDragData
    {
        /// <summary>
        /// Takes no entity and does not call OnInitialised or AddValidationRules, so supplier costs
        /// are not parsed and no validation is registered.
        /// </summary>
        public CatalogueDetailsResponseViewModel()
        {
        }

        /// <summary>
        /// Registers validation but does not call OnInitialised. With this constructor,
        /// SupplierUnitCosts, BaseSupplierUnitCost and IsBelvitoProductImageAvailable keep their
        /// defaults until set explicitly.
        /// </summary>
        public CatalogueDetailsResponseViewModel(CatalogueDetailsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            AddValidationRules();
        }

        /// <summary>
        /// Wraps a loaded CatalogueDetailsResponse.
        /// </summary>
        public CatalogueDetailsResponseViewModel(CatalogueDetailsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs in the constructor body, after the base constructor has stored the entity, so
            // UnitCost and ProductImageUrl are read from the wrapped entity.
            OnInitialised();
            AddValidationRules();
        }

        /// <summary>
        /// Wraps a freshly constructed entity. OnInitialised then finds whatever UnitCost and
        /// ProductImageUrl that new entity carries, so no supplier costs are parsed when UnitCost
        /// is blank.
        /// </summary>
        public CatalogueDetailsResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new CatalogueDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
            AddValidationRules();
        }

        /// <summary>
        /// Invoked with this instance after each real change of RequiredQuantity, once
        /// EstimatedCostValue has been recomputed. Cleanup sets it to null so the subscriber is no
        /// longer referenced.
        /// </summary>
        public Action<CatalogueDetailsResponseViewModel> RaiseQuantityRequiredChanged;
        #region Properties

        /// <summary>
        /// Sets the pattern used by every entity-backed property below. The getter returns null
        /// when there is no entity. The setter does nothing at all without an entity; otherwise it
        /// writes and marks dirty only when the value differs, and it raises PropertyChanged either
        /// way.
        /// </summary>
        public string CatId
        {
            get
            {
                return Entity == null ? null : Entity.CatId;
            }
            set
            {
                if (Entity != null)
                {
                    // The static object.Equals treats two nulls as equal and a single null as
                    // different, so clearing an already-null value does not mark the wrapper
                    // dirty.
                    if (!Equals(Entity.CatId, value))
                    {
                        Entity.CatId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so bindings refresh on every
                    // assignment while the dirty state moves only on a real change.
                    RaisePropertyChanged(() => CatId);
                }
            }
        }

        public string VivId
        {
            get
            {
                return Entity == null ? null : Entity.VivId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public string CidId
        {
            get
            {
                return Entity == null ? null : Entity.CidId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CidId, value))
                    {
                        Entity.CidId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CidId);
                }
            }
        }

        public string CatalogueName
        {
            get
            {
                return Entity == null ? null : Entity.CatalogueName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CatalogueName, value))
                    {
                        Entity.CatalogueName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CatalogueName);
                }
            }
        }

        public string PartName
        {
            get
            {
                return Entity == null ? null : Entity.PartName;
            }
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
            get
            {
                return Entity == null ? null : Entity.MakerReferenceNumber;
            }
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

        public string DglId
        {
            get
            {
                return Entity == null ? null : Entity.DglId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DglId, value))
                    {
                        Entity.DglId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DglId);
                }
            }
        }

        public string DangerousGoodsDescription
        {
            get
            {
                return Entity == null ? null : Entity.DangerousGoodsDescription;
            }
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

        public string DrawingPosition
        {
            get
            {
                return Entity == null ? null : Entity.DrawingPosition;
            }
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

        public string Description
        {
            get
            {
                return Entity == null ? null : Entity.Description;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Nullable&lt;T&gt;.Equals returns true when both sides have no value, so a null-to-null
        /// assignment is not treated as a change, matching the string properties.
        /// </summary>
        public bool? CertificateRequired
        {
            get
            {
                return Entity == null ? null : Entity.CertificateRequired;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.CertificateRequired.Equals(value))
                    {
                        Entity.CertificateRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateRequired);
                }
            }
        }

        public string CertificateName
        {
            get
            {
                return Entity == null ? null : Entity.CertificateName;
            }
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
            get
            {
                return Entity == null ? null : Entity.HarmonizedNumber;
            }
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

        public decimal? HarmonizedWeight
        {
            get
            {
                return Entity == null ? null : Entity.HarmonizedWeight;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.HarmonizedWeight.Equals(value))
                    {
                        Entity.HarmonizedWeight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HarmonizedWeight);
                }
            }
        }

        public string UnitOfMeasurement
        {
            get
            {
                return Entity == null ? null : Entity.UnitOfMeasurement;
            }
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
        /// Only this setter triggers the cost recalculation. Setting the same value again changes
        /// nothing, because OnRequiredQuantityChanged sits inside the inequality check.
        /// </summary>
        public int? RequiredQuantity
        {
            get
            {
                return Entity == null ? null : Entity.RequiredQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.RequiredQuantity.Equals(value))
                    {
                        Entity.RequiredQuantity = value;
                        AddConditionalIsDirty();
                        // Runs after the entity holds the new quantity, because the recalculation
                        // reads RequiredQuantity back through this property.
                        OnRequiredQuantityChanged();
                    }
                    RaisePropertyChanged(() => RequiredQuantity);
                }
            }
        }

        public decimal? UnitPrice
        {
            get
            {
                return Entity == null ? null : Entity.UnitPrice;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.UnitPrice.Equals(value))
                    {
                        Entity.UnitPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitPrice);
                }
            }
        }

        public decimal? BaseUnitCost
        {
            get
            {
                return Entity == null ? null : Entity.BaseUnitCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.BaseUnitCost.Equals(value))
                    {
                        Entity.BaseUnitCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseUnitCost);
                }
            }
        }

        public bool? IsDeleted
        {
            get
            {
                return Entity == null ? null : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsDeleted.Equals(value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public string PlateSheetNumber
        {
            get
            {
                return Entity == null ? null : Entity.PlateSheetNumber;
            }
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

        public bool? IsDangerousGoods
        {
            get
            {
                return Entity == null ? null : Entity.IsDangerousGoods;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsDangerousGoods.Equals(value))
                    {
                        Entity.IsDangerousGoods = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDangerousGoods);
                }
            }
        }

        public string SupplierId
        {
            get
            {
                return Entity == null ? null : Entity.SupplierId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierId, value))
                    {
                        Entity.SupplierId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierId);
                }
            }
        }

        public string CurrencyId
        {
            get
            {
                return Entity == null ? null : Entity.CurrencyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        public string ComponentName
        {
            get
            {
                return Entity == null ? null : Entity.ComponentName;
            }
            set
            {
                if (Entity != null)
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

        public int? MinOrderQuantity
        {
            get
            {
                return Entity == null ? null : Entity.MinOrderQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.MinOrderQuantity.Equals(value))
                    {
                        Entity.MinOrderQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MinOrderQuantity);
                }
            }
        }

        public string EttId
        {
            get
            {
                return Entity == null ? null : Entity.EttId;
            }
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

        public int? CloudDocumentStatus
        {
            get
            {
                return Entity == null ? null : Entity.CloudDocumentStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.CloudDocumentStatus.Equals(value))
                    {
                        Entity.CloudDocumentStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CloudDocumentStatus);
                }
            }
        }

        /// <summary>
        /// This raw comma-separated string is parsed only in OnInitialised. Assigning a new value
        /// here updates the entity but leaves SupplierUnitCosts and BaseSupplierUnitCost as they
        /// were.
        /// </summary>
        public string UnitCost
        {
            get
            {
                return Entity == null ? null : Entity.UnitCost;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitCost, value))
                    {
                        Entity.UnitCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitCost);
                }
            }
        }

        public string ParentSectionName
        {
            get
            {
                return Entity == null ? null : Entity.ParentSectionName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentSectionName, value))
                    {
                        Entity.ParentSectionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentSectionName);
                }
            }
        }

        public string ParentSectionId
        {
            get
            {
                return Entity == null ? null : Entity.ParentSectionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentSectionId, value))
                    {
                        Entity.ParentSectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentSectionId);
                }
            }
        }

        public string SectionId
        {
            get
            {
                return Entity == null ? null : Entity.SectionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionId, value))
                    {
                        Entity.SectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionId);
                }
            }
        }

        public string SectionName
        {
            get
            {
                return Entity == null ? null : Entity.SectionName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionName, value))
                    {
                        Entity.SectionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionName);
                }
            }
        }

        public string SectionDocumentId
        {
            get
            {
                return Entity == null ? null : Entity.SectionDocumentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionDocumentId, value))
                    {
                        Entity.SectionDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionDocumentId);
                }
            }
        }

        /// <summary>
        /// A non-nullable int, so the getter falls back to 0 rather than null when there is no
        /// entity.
        /// </summary>
        public int SectionCloudDocumentStatus
        {
            get
            {
                return Entity == null ? 0 : Entity.SectionCloudDocumentStatus;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.SectionCloudDocumentStatus.Equals(value))
                    {
                        Entity.SectionCloudDocumentStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionCloudDocumentStatus);
                }
            }
        }

        /// <summary>
        /// Falls back to false when there is no entity, unlike the bool? properties, which return
        /// null.
        /// </summary>
        public bool IsDiscontinued
        {
            get
            {
                return Entity == null ? false : Entity.IsDiscontinued;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsDiscontinued.Equals(value))
                    {
                        Entity.IsDiscontinued = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDiscontinued);
                }
            }
        }

        public decimal? PackSize
        {
            get
            {
                return Entity == null ? null : Entity.PackSize;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.PackSize.Equals(value))
                    {
                        Entity.PackSize = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackSize);
                }
            }
        }

        public string PackSizeUnit
        {
            get
            {
                return Entity == null ? null : Entity.PackSizeUnit;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackSizeUnit, value))
                    {
                        Entity.PackSizeUnit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackSizeUnit);
                }
            }
        }

        public string EAN_No
        {
            get
            {
                return Entity == null ? null : Entity.EAN_No;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EAN_No, value))
                    {
                        Entity.EAN_No = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EAN_No);
                }
            }
        }

        public int? VivRob
        {
            get
            {
                return Entity == null ? null : Entity.VivRob;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Entity.VivRob.Equals(value))
                    {
                        Entity.VivRob = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VivRob);
                }
            }
        }

        public string BelvitoProductId
        {
            get
            {
                return Entity == null ? null : Entity.BelvitoProductId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BelvitoProductId, value))
                    {
                        Entity.BelvitoProductId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BelvitoProductId);
                }
            }
        }

        public string Availability
        {
            get
            {
                return Entity == null ? null : Entity.Availability;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Availability, value))
                    {
                        Entity.Availability = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Availability);
                }
            }
        }

        /// <summary>
        /// IsBelvitoProductImageAvailable is derived from this URL only during OnInitialised.
        /// Changing the URL afterwards does not update that flag.
        /// </summary>
        public string ProductImageUrl
        {
            get
            {
                return Entity == null ? null : Entity.ProductImageUrl;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProductImageUrl, value))
                    {
                        Entity.ProductImageUrl = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProductImageUrl);
                }
            }
        }

        public string InternalReferenceNumber
        {
            get
            {
                return Entity == null ? null : Entity.InternalReferenceNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InternalReferenceNumber, value))
                    {
                        Entity.InternalReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InternalReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Derives the supplier cost list, the lowest cost and the product image flag from the
        /// entity's current values. It is called only by the two constructors that take
        /// isStartMarkingDirty.
        /// </summary>
        private void OnInitialised()
        {
            if (!string.IsNullOrWhiteSpace(UnitCost))
            {
                // UnitCost holds the supplier prices as one comma-separated string, e.g.
                // "12.50,9.80,11" gives the list [12.50, 9.80, 11]. Any part that Decimal.Parse
                // cannot read throws here. That covers a trailing comma, which leaves an empty
                // part. Parsing uses the invariant culture, so the dot is the decimal separator
                // whatever the current culture.
                _supplierUnitCosts = UnitCost.Split(',').Select(u => Decimal.Parse(u, CultureInfo.InvariantCulture)).ToList();
                // Parses the string a second time and takes the minimum, e.g. [12.50, 9.80, 11]
                // gives 9.80. When UnitCost is blank, the base cost stays null.
                BaseSupplierUnitCost = UnitCost.Split(',').Select(u => Decimal.Parse(u, CultureInfo.InvariantCulture)).ToList().Min();
            }
            // Written to the backing field, so the change notification is raised by hand on the
            // next line.
            _isBelvitoProductImageAvailable = !String.IsNullOrWhiteSpace(ProductImageUrl);
            RaisePropertyChanged(() => IsBelvitoProductImageAvailable);
        }

        /// <summary>
        /// Holds RequiredQuantity times BaseSupplierUnitCost, recomputed on each quantity change;
        /// it is not persisted to the entity.
        /// </summary>
        private decimal? _estimatedCostValue;
        private decimal? _baseSupplierUnitCost;
        /// <summary>
        /// Stays null until OnInitialised parses a non-blank UnitCost. OnInitialised assigns the
        /// field directly, so no SupplierUnitCosts notification is raised at that point.
        /// </summary>
        private List<decimal> _supplierUnitCosts;
        /// <summary>
        /// Exists only while a document download is in progress; it is created by CreateProgess and
        /// cleared by CleanupProgess.
        /// </summary>
        private ProgressIndicator _progress;
        private int _orderLineNumber;
        private bool _isSelected;
        private bool _isSorted;
        private string _orderLineId;
        /// <summary>
        /// Both attachment view models are owned here: Cleanup calls their Cleanup and drops the
        /// references.
        /// </summary>
        private DocumentDetailCollectionViewModel _attachments;
        private DocumentDetailViewModel _imageAttachment;
        private bool _isBelvitoProductImageAvailable;
        /// <summary>
        /// Acts as a cache. Once a part detail has loaded, GetMappedInventoryDetail does not fetch
        /// it again.
        /// </summary>
        private PartDetailViewModel _partDetail;
        /// <summary>
        /// Must be set through VesselId before the image command runs, otherwise the navigation
        /// parameter carries a null vessel id.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Recomputes the estimated cost from the current quantity and the lowest supplier cost,
        /// then notifies the subscriber.
        /// </summary>
        private void OnRequiredQuantityChanged()
        {
            // RequiredQuantity is boxed to object, so a null quantity converts to 0 instead of
            // throwing.
            var quantity = Convert.ToDecimal(RequiredQuantity);
            // decimal times decimal? gives decimal?, e.g. quantity 4 with a base cost of 9.80
            // gives 39.20. A null base cost (no parsed UnitCost) gives a null estimate.
            EstimatedCostValue = quantity * BaseSupplierUnitCost;
            if (RaiseQuantityRequiredChanged != null)
            {
                RaiseQuantityRequiredChanged(this);
            }
        }
        /// <summary>
        /// Is true only when the parsed list holds two or more costs, e.g. "12.50,9.80" but not
        /// "12.50". It is computed on each read and raises no notification of its own.
        /// </summary>
        public bool IsMultipleSupplierUnitCosts
        {
            get
            {
                return this.SupplierUnitCosts != null && this.SupplierUnitCosts.Count > 1;
            }
        }
        private RelayCommand _viewFileCommand;
        public RelayCommand ViewFileCommand
        {
            get
            {
                // Created on first access and then reused. The can-execute check is CanViewFile,
                // so the command is disabled while EttId is blank.
                return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));
            }
        }
        private RelayCommand _viewBelvitoProductImageCommand;
        public RelayCommand ViewBelvitoProductImageCommand
        {
            get
            {
                // Is created without a can-execute predicate, so it can run even when
                // IsBelvitoProductImageAvailable is false.
                return _viewBelvitoProductImageCommand ?? (_viewBelvitoProductImageCommand = new RelayCommand(ViewMarketPlaceProductImage));
            }
        }
        private RelayCommand _getMappedInventoryDetailCommand;
        public RelayCommand GetMappedInventoryDetailCommand
        {
            get
            {
                // Created lazily on first access. Repeat executions are filtered inside
                // GetMappedInventoryDetail rather than by a can-execute check.
                return _getMappedInventoryDetailCommand ?? (_getMappedInventoryDetailCommand = new RelayCommand(GetMappedInventoryDetail));
            }
        }
        #endregion

        /// <summary>
        /// Registers one rule, on RequiredQuantity. Its message depends on whether the value is
        /// null or zero, and any other value gives an empty message.
        /// </summary>
        public void AddValidationRules()
        {
            // e.g. null gives "cannot be blank", 0 gives "should be greater than zero", and 5
            // gives string.Empty.
            AddPropertyValidation(() => RequiredQuantity, () => RequiredQuantity == null ? "Quantity required cannot be blank." : RequiredQuantity == 0 ? "Quantity required should be greater than zero." : string.Empty);
        }

        private bool CanViewFile()
        {
            return !string.IsNullOrWhiteSpace(EttId);
        }

        /// <summary>
        /// Is the execute handler of ViewFileCommand. The task is not awaited, so exceptions other
        /// than cancellation surface only on that task.
        /// </summary>
        private void ViewFile()
        {
            // The download runs in the background; ViewDocument handles busy state.
            var task = ViewDocument();
        }

        /// <summary>
        /// View the document
        /// </summary>
        /// <returns></returns>
        public async Task ViewDocument()
        {
            // Downloads the document identified by EttId into a local path and hands that path to
            // Process.Start. The progress indicator exists for the length of the download and is
            // torn down at the end.
            if (CanViewFile())
            {
                // Without an EttId there is nothing to download. The progress cleanup below still
                // runs.
                if (!string.IsNullOrWhiteSpace(EttId))
                {
                    string documentPath = null;

                    // The previous token is released before a new one is created. The new token is
                    // passed to the download and lets it be cancelled.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();

                    // The indicator is created before the call so that the download service
                    // receives a non-null Progress to report into.
                    CreateProgess();
                    AddIsBusy();
                    try
                    {
                        // A cancelled download is swallowed, which leaves documentPath null, so
                        // nothing is opened and no alert is shown.
                        documentPath = await VMService.DataService.DocumentService.DownloadCloudDocument(EttId, null, EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.C, Progress, cancelToken);
                    }
                    catch(OperationCanceledException)
                    {

                    }
                    finally
                    {
                        // The busy flag is released here, once for the single AddIsBusy.
                        RemoveIsBusy();
                    }

                    // A blank path means nothing is opened and no message appears. A message
                    // appears only when a path came back but the file is not on disk.
                    if (!string.IsNullOrWhiteSpace(documentPath))
                    {
                        if (File.Exists(documentPath))
                        {
                            System.Diagnostics.Process.Start(documentPath);
                        }
                        else
                        {
                            // Shown on the UI through the dialog service, because this code may
                            // resume off the UI thread after the await.
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Document does not exist.");
                        }
                    }
                }
                // Also runs when the progress indicator has already raised ProgressComplete. The
                // null check in CleanupProgess makes that second call do nothing.
                CleanupProgess();
            }
        }

        /// <summary>
        /// Fires when the indicator reports completion and tears it down, so the view can drop it
        /// before ViewDocument finishes.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Unsubscribes before clearing the reference, so a completed indicator does not keep this
        /// view model reachable through its event.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Does nothing when an indicator already exists, so repeated calls never attach the
        /// handler twice.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Builds a navigation parameter from this item's ids, image URL and part fields, then asks
        /// the navigation service to show the spare image view.
        /// </summary>
        private void ViewMarketPlaceProductImage()
        {
            var vm = new PMSNavigationParameter()
            {
                VesselId = _vesselId,
                VivId = VivId,
                CatalogItemId = CidId,
                ImageUrl = ProductImageUrl,
                PartDetail = new SparePartDetail { VesselInventoryName = PartName, MakerReferenceNumber = MakerReferenceNumber, DrawingPosition = DrawingPosition, PlateSheetNumber = PlateSheetNumber },
            };
            // Passes this view model's navigation context, so the image view opens within the same
            // navigation scope.
            VMService.ModuleNavigationService.Common.NavigateViewSpareImageView(NavigationContext, vm);
        }

        /// <summary>
        /// Writes the selection field directly and raises IsSelected's notification, which leaves
        /// the dirty state untouched.
        /// </summary>
        public void SetPrivateIsSelected(bool value)
        {
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Starts the part detail load only when none is cached and VivId is present. The returned
        /// task is not awaited.
        /// </summary>
        private void GetMappedInventoryDetail()
        {
            // A part detail that has already loaded is kept, so executing the command again does
            // not trigger a second request.
            if(PartDetail != null)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(VivId))
            {
                return;
            }

            var processTask = GetMappedInventoryDetailAsync();
        }

        /// <summary>
        /// Fetches the vessel part detail for VivId and wraps it in a PartDetailViewModel. The busy
        /// flag is raised before the request and released in finally.
        /// </summary>
        private async Task GetMappedInventoryDetailAsync()
        {
            // Busy is raised first, so the flag is already set even while the cancellation token
            // is being replaced.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.Purchasing.PartDetail partdetails = null;

            try
            {
                // A cancelled request is swallowed and leaves partdetails null, so PartDetail
                // stays null and a later command execution can try again.
                partdetails = await VMService.DataService.PurchasingDataserviceAPI.GetVesselPartDetail(new Common.Model.Purchasing.GetVesselPartDetailRequest { VesselPartId = VivId }, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (partdetails != null)
            {
                // The barcode text is "SPK" followed by the part id, e.g. VesselPartId "123" gives
                // "SPK123" and a null id gives "SPK".
                PartDetail = new PartDetailViewModel(partdetails, NavigationContext) { BarcodeText = "SPK" + (partdetails?.VesselPartId ?? string.Empty) };
            }
        }

        /// <summary>
        /// Releases the progress handler, the quantity delegate, the cost list, the owned
        /// attachment view models and the cached commands, then calls the base Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            CleanupProgess();
            // Dropping the delegate stops quantity changes after cleanup from calling into a
            // subscriber that may already be gone.
            if (RaiseQuantityRequiredChanged != null)
            {
                RaiseQuantityRequiredChanged = null;
            }
            // The list is cleared before the reference is dropped, so any holder of the same list
            // instance sees it empty.
            _supplierUnitCosts?.Clear();
            _supplierUnitCosts = null;
            _imageAttachment?.Cleanup();
            _imageAttachment = null;
            _attachments?.Cleanup();
            _attachments = null;
            // The command fields are nulled, so any access after cleanup builds fresh commands
            // through the lazy getters.
            _viewFileCommand = null;
            _viewBelvitoProductImageCommand = null;
            _getMappedInventoryDetailCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Is set by OnRequiredQuantityChanged and raises on every assignment, including when the
        /// value is the same.
        /// </summary>
        public decimal? EstimatedCostValue
        {
            get { return _estimatedCostValue; }
            set
            {
                _estimatedCostValue = value;
                RaisePropertyChanged(() => EstimatedCostValue);
            }
        }

        /// <summary>
        /// Is set to the lowest parsed supplier cost by OnInitialised, and is the multiplier used
        /// for EstimatedCostValue.
        /// </summary>
        public decimal? BaseSupplierUnitCost
        {
            get { return _baseSupplierUnitCost; }
            set
            {
                _baseSupplierUnitCost = value;
                RaisePropertyChanged(() => BaseSupplierUnitCost);
            }
        }

        /// <summary>
        /// Assigning here raises SupplierUnitCosts only. IsMultipleSupplierUnitCosts and
        /// BaseSupplierUnitCost are not refreshed.
        /// </summary>
        public List<decimal> SupplierUnitCosts
        {
            get { return _supplierUnitCosts; }
            set
            {
                _supplierUnitCosts = value;
                RaisePropertyChanged(() => SupplierUnitCosts);
            }
        }

        /// <summary>
        /// Is bound while a download runs and is set to null by CleanupProgess; each assignment
        /// raises a notification.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        /// <summary>
        /// Is derived in OnInitialised from ProductImageUrl, and can be overridden here.
        /// </summary>
        public bool IsBelvitoProductImageAvailable
        {
            get { return _isBelvitoProductImageAvailable; }
            set
            {
                _isBelvitoProductImageAvailable = value;
                RaisePropertyChanged(() => IsBelvitoProductImageAvailable);
            }
        }

        /// <summary>
        /// Is filled by GetMappedInventoryDetailAsync, and its non-null value stops further loads.
        /// </summary>
        public PartDetailViewModel PartDetail
        {
            get { return _partDetail; }
            set
            {
                _partDetail = value;
                RaisePropertyChanged(() => PartDetail);
            }
        }

        /// <summary>
        /// Is the source of the vessel id placed in the image navigation parameter.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Is a view-side flag that lives only in this wrapper and never touches the entity.
        /// </summary>
        public bool IsSorted
        {
            get { return _isSorted; }
            set
            {
                _isSorted = value;
                RaisePropertyChanged(() => IsSorted);
            }
        }


        /// <summary>
        /// This property and the three below go through Set rather than raising the notification
        /// directly like the properties above. The collection is cleaned up and dropped in Cleanup.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Attachments.DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => Attachments, ref _attachments, value); }
        }

        /// <summary>
        /// Backs OrderLineId; it is separate from the _orderLineId field declared earlier.
        /// </summary>
        private string _orderLineIdValue;

        public string OrderLineId
        {
            get { return _orderLineIdValue; }
            set { Set(() => OrderLineId, ref _orderLineIdValue, value); }
        }

        private int _orderLineNumberValue;

        /// <summary>
        /// Backs its value with _orderLineNumberValue, not the earlier _orderLineNumber field.
        /// </summary>
        public int OrderLineNumber
        {
            get { return _orderLineNumberValue; }
            set { Set(() => OrderLineNumber, ref _orderLineNumberValue, value); }
        }

        /// <summary>
        /// Is owned by this view model and cleaned up in Cleanup, like Attachments.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModelBase.DocumentDetailViewModel ImageAttachment
        {
            get { return _imageAttachment; }
            set { Set(() => ImageAttachment, ref _imageAttachment, value); }
        }
    }
}
