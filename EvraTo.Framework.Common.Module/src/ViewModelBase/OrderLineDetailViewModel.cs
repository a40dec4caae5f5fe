using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels;
using EvraTo.Framework.Common.ViewModel;
using DS = EvraTo.DataServices.Shared.Contracts.Purchasing;
using Action = System.Action;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Represents the view model for the OrderLineDetail.
    /// </summary>
    public partial class OrderLineDetailViewModel
        : BaseEntityWrapper<OrderLineDetail>
    {
        public OrderLineDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new OrderLineDetail(), context, true)
        {
            OnInitialised();
        }

        public OrderLineDetailViewModel(OrderLineDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public OrderLineDetailViewModel()
        {
        }

        public OrderLineDetailViewModel(OrderLineDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        #region Public Field

        /// <summary>
        /// Occurs when select.
        /// </summary>
        public Action OnSelected;
        #endregion

        #region Private Fields

        /// <summary>
        /// The view attachments command.
        /// </summary>
        private RelayCommand _viewAttachmentsCommand;


        /// <summary>
        /// The get vessel part detail command.
        /// </summary>
        private RelayCommand<string> _getVesselPartDetailCommand;


        /// <summary>
        /// The view unique identifier command.
        /// </summary>
        private RelayCommand _viewUniqueIdentifierCommand;

        /// <summary>
        /// The vessel id.
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// The part details
        /// </summary>
        private PartDetailViewModel _partDetail;

        /// <summary>
        /// The purchase order status.
        /// </summary>
        private PurchaseOrderStatus? _status;

        /// <summary>
        /// The quantity enquired visible.
        /// </summary>
        private bool _quantityEnquiredVisible;

        /// <summary>
        /// The is selected.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// The sub total.
        /// </summary>
        private decimal? _subtotal = null;

        /// <summary>
        /// The suppliers.
        /// </summary>
        private string _suppliers;

        /// <summary>
        /// The is belvito catalog item mapped.
        /// </summary>
        private bool _isBelvitoCatalogItemMapped;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the order line identifier.
        /// </summary>
        /// <value>
        /// The order line identifier.
        /// </value>
        public string OrderLineId
        {
            get => this.Entity?.OrderLineId;
            set
            {
                // With no entity the setter does nothing at all, not even a change notification.
                // The getters fall back to null, or to 0 or false for the non-nullable members.
                if (this.Entity == null) return;
                // Dirty tracking only fires on a real change, but the notification below is raised
                // on every assignment, including an unchanged value.
                if (!Equals(this.Entity.OrderLineId, value))
                {
                    this.Entity.OrderLineId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.OrderLineId);
            }
        }

        /// <summary>
        /// Gets or sets the component position.
        /// </summary>
        /// <value>
        /// The component position.
        /// </value>
        public string ComponentPosition
        {
            get => this.Entity?.ComponentPosition;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.ComponentPosition, value))
                {
                    this.Entity.ComponentPosition = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.ComponentPosition);
            }
        }

        /// <summary>
        /// Gets or sets the component class code.
        /// </summary>
        /// <value>
        /// The component class code.
        /// </value>
        public string ComponentClassCode
        {
            get => this.Entity?.ComponentClassCode;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.ComponentClassCode, value))
                {
                    this.Entity.ComponentClassCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.ComponentClassCode);
            }
        }

        /// <summary>
        /// Gets or sets the component model.
        /// </summary>
        /// <value>
        /// The component model.
        /// </value>
        public string ComponentModel
        {
            get => this.Entity?.ComponentModel;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.ComponentModel, value))
                {
                    this.Entity.ComponentModel = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.ComponentModel);
            }
        }

        /// <summary>
        /// Gets or sets the component maker.
        /// </summary>
        /// <value>
        /// The component maker.
        /// </value>
        public string ComponentMaker
        {
            get => this.Entity?.ComponentMaker;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.ComponentMaker, value))
                {
                    this.Entity.ComponentMaker = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.ComponentMaker);
            }
        }

        /// <summary>
        /// Gets or sets the vessel inventory id.
        /// </summary>
        /// <value>
        /// The vessel inventory id.
        /// </value>
        public string VesselInventoryId
        {
            get => this.Entity?.VesselInventoryId;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.VesselInventoryId, value))
                {
                    this.Entity.VesselInventoryId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.VesselInventoryId);
            }
        }

        /// <summary>
        /// Gets or sets the component identifier.
        /// </summary>
        /// <value>
        /// The component identifier.
        /// </value>
        public string ComponentId
        {
            get => this.Entity?.ComponentId;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.ComponentId, value))
                {
                    this.Entity.ComponentId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.ComponentId);
            }
        }

        /// <summary>
        /// Gets or sets the certificate received.
        /// </summary>
        /// <value>
        /// The certificate received.
        /// </value>
        public bool? CertificateReceived
        {
            get => this.Entity?.CertificateReceived;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.CertificateReceived, value))
                {
                    this.Entity.CertificateReceived = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CertificateReceived);
            }
        }

        /// <summary>
        /// Gets or sets the sequence number.
        /// </summary>
        /// <value>
        /// The sequence number.
        /// </value>
        public int SequenceNumber
        {
            // A missing entity reads as zero here, because this property is non-nullable.
            get => this.Entity?.SequenceNumber ?? 0;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.SequenceNumber, value))
                {
                    this.Entity.SequenceNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.SequenceNumber);
            }
        }

        /// <summary>
        /// Gets or sets the name of the component.
        /// </summary>
        /// <value>
        /// The name of the component.
        /// </value>
        public string ComponentName
        {
            get => this.Entity?.ComponentName;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.ComponentName, value))
                {
                    this.Entity.ComponentName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.ComponentName);
            }
        }

        /// <summary>
        /// Gets or sets the name of the part.
        /// </summary>
        /// <value>
        /// The name of the part.
        /// </value>
        public string PartName
        {
            get => this.Entity?.PartName;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.PartName, value))
                {
                    this.Entity.PartName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.PartName);
            }
        }

        /// <summary>
        /// Gets or sets the maker reference.
        /// </summary>
        /// <value>
        /// The maker reference.
        /// </value>
        public string MakerReference
        {
            get => this.Entity?.MakerReference;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.MakerReference, value))
                {
                    this.Entity.MakerReference = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.MakerReference);
            }
        }

        /// <summary>
        /// Gets or sets the drawing position.
        /// </summary>
        /// <value>
        /// The drawing position.
        /// </value>
        public string DrawingPosition
        {
            get => this.Entity?.DrawingPosition;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.DrawingPosition, value))
                {
                    this.Entity.DrawingPosition = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.DrawingPosition);
            }
        }

        /// <summary>
        /// Gets or sets the plate sheet number.
        /// </summary>
        /// <value>
        /// The plate sheet number.
        /// </value>
        public string PlateSheetNumber
        {
            get => this.Entity?.PlateSheetNumber;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.PlateSheetNumber, value))
                {
                    this.Entity.PlateSheetNumber = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.PlateSheetNumber);
            }
        }

        /// <summary>
        /// Gets or sets the orderline notes.
        /// </summary>
        /// <value>
        /// The orderline notes.
        /// </value>
        public string OrderlineNotes
        {
            get => this.Entity?.OrderlineNotes;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OrderlineNotes, value))
                {
                    this.Entity.OrderlineNotes = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.OrderlineNotes);
            }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public string Unit
        {
            get => this.Entity?.Unit;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.Unit, value))
                {
                    this.Entity.Unit = value;
                    AddConditionalIsDirty();
                    // The unit-changed hook only runs when the value actually differs, and it
                    // raises SubTotal so bound totals refresh.
                    OnUnitChanged();
                }
                RaisePropertyChanged(() => this.Unit);
            }
        }

        /// <summary>
        /// Gets or sets the technical minimum stock.
        /// </summary>
        /// <value>
        /// The technical minimum stock.
        /// </value>
        public int? TechnicalMinimumStock
        {
            get => this.Entity?.TechnicalMinimumStock;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.TechnicalMinimumStock, value))
                {
                    this.Entity.TechnicalMinimumStock = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.TechnicalMinimumStock);
            }
        }

        /// <summary>
        /// Gets or sets the operational minimum stock.
        /// </summary>
        /// <value>
        /// The operational minimum stock.
        /// </value>
        public int? OperationalMinimumStock
        {
            get => this.Entity?.OperationalMinimumStock;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OperationalMinimumStock, value))
                {
                    this.Entity.OperationalMinimumStock = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.OperationalMinimumStock);
            }
        }

        /// <summary>
        /// Gets or sets the Rob.
        /// </summary>
        /// <value>
        /// The Rob.
        /// </value>
        public int? ROB
        {
            get => this.Entity?.ROB;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.ROB, value))
                {
                    this.Entity.ROB = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.ROB);
            }
        }

        /// <summary>
        /// Gets or sets the quantity requested.
        /// </summary>
        /// <value>
        /// The quantity requested.
        /// </value>
        public int? QuantityRequested
        {
            get => this.Entity?.QuantityRequested;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.QuantityRequested, value))
                {
                    this.Entity.QuantityRequested = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.QuantityRequested);
            }
        }

        /// <summary>
        /// Gets or sets the quantity enquired.
        /// </summary>
        /// <value>
        /// The quantity enquired.
        /// </value>
        public int? QuantityEnquired
        {
            get => this.Entity?.QuantityEnquired;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.QuantityEnquired, value))
                {
                    this.Entity.QuantityEnquired = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.QuantityEnquired);
            }
        }

        /// <summary>
        /// Gets or sets the quantity ordered.
        /// </summary>
        /// <value>
        /// The quantity ordered.
        /// </value>
        public int? QuantityOrdered
        {
            get => this.Entity?.QuantityOrdered;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.QuantityOrdered, value))
                {
                    this.Entity.QuantityOrdered = value;
                    AddConditionalIsDirty();
                    // Raises SubTotal only on a real change. SubTotal has no setter and no backing
                    // state, so it has to be notified from here.
                    OnQuantityOrderedChanged();
                }
                RaisePropertyChanged(() => this.QuantityOrdered);
            }
        }

        /// <summary>
        /// Gets or sets the unit price.
        /// </summary>
        /// <value>
        /// The unit price.
        /// </value>
        public decimal? UnitPrice
        {
            get => this.Entity?.UnitPrice;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.UnitPrice, value))
                {
                    this.Entity.UnitPrice = value;
                    AddConditionalIsDirty();
                    RaisePropertyChanged(() => this.SubTotal);
                }
                RaisePropertyChanged(() => this.UnitPrice);
            }
        }

        /// <summary>
        /// Gets the sub total.
        /// </summary>
        /// <value>
        /// The sub total.
        /// </value>
        public decimal? SubTotal
        {
            // Recomputed on every read from the entity rather than cached, so a null quantity or
            // price counts as zero: 3 ordered at a null price gives 0, and 3 at 12.50 gives 37.50.
            // The result is stored in the field and returned, so it is never null.
            get => this._subtotal = this.QuantityOrdered.GetValueOrDefault() * this.UnitPrice.GetValueOrDefault();
        }

        /// <summary>
        /// Gets or sets the quantity received.
        /// </summary>
        /// <value>
        /// The quantity received.
        /// </value>
        public int? QuantityReceived
        {
            get => this.Entity?.QuantityReceived;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.QuantityReceived, value))
                {
                    this.Entity.QuantityReceived = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.QuantityReceived);
            }
        }

        /// <summary>
        /// Gets or sets the vessel currency.
        /// </summary>
        /// <value>
        /// The vessel currency.
        /// </value>
        public string VesselCurrency
        {
            get => this.Entity?.VesselCurrency;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.VesselCurrency, value))
                {
                    this.Entity.VesselCurrency = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.VesselCurrency);
            }
        }

        /// <summary>
        /// Gets or sets the minimum reorder level.
        /// </summary>
        /// <value>
        /// The minimum reorder level.
        /// </value>
        public int? MinimumReorderLevel
        {
            get => this.Entity?.MinimumReorderLevel;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.MinimumReorderLevel, value))
                {
                    this.Entity.MinimumReorderLevel = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.MinimumReorderLevel);
            }
        }

        /// <summary>
        /// Gets or sets the is critical.
        /// </summary>
        /// <value>
        /// The is critical.
        /// </value>
        public bool? IsCritical
        {
            get => this.Entity?.IsCritical;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.IsCritical, value))
                {
                    this.Entity.IsCritical = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.IsCritical);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is deleted.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is deleted; otherwise, <c>false</c>.
        /// </value>
        public bool IsDeleted
        {
            // A missing entity reads as not deleted.
            get => this.Entity?.IsDeleted ?? false;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.IsDeleted, value))
                {
                    this.Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.IsDeleted);
            }
        }

        /// <summary>
        /// Gets or sets the name of the system area.
        /// </summary>
        /// <value>
        /// The name of the system area.
        /// </value>
        public string SystemAreaName
        {
            get => this.Entity?.SystemAreaName;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.SystemAreaName, value))
                {
                    this.Entity.SystemAreaName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.SystemAreaName);
            }
        }

        /// <summary>
        /// Gets or sets the warranty date.
        /// </summary>
        /// <value>
        /// The warranty date.
        /// </value>
        public DateTime? WarrantyDate
        {
            get => this.Entity?.WarrantyDate;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.WarrantyDate, value))
                {
                    this.Entity.WarrantyDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.WarrantyDate);
            }
        }

        /// <summary>
        /// Gets or sets the catalogue identifier.
        /// </summary>
        /// <value>
        /// The catalogue identifier.
        /// </value>
        public string CatalogueId
        {
            get => this.Entity?.CatalogueId;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.CatalogueId, value))
                {
                    this.Entity.CatalogueId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CatalogueId);
            }
        }

        /// <summary>
        /// Gets or sets the name of the catalogue.
        /// </summary>
        /// <value>
        /// The name of the catalogue.
        /// </value>
        public string CatalogueName
        {
            get => this.Entity?.CatalogueName;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.CatalogueName, value))
                {
                    this.Entity.CatalogueName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CatalogueName);
            }
        }

        /// <summary>
        /// Gets or sets the attachment count.
        /// </summary>
        /// <value>
        /// The attachment count.
        /// </value>
        public int AttachmentCount
        {
            // A missing entity reads as zero attachments.
            get => this.Entity?.AttachmentCount ?? 0;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.AttachmentCount, value))
                {
                    this.Entity.AttachmentCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.AttachmentCount);
            }
        }

        /// <summary>
        /// Gets or sets the mapped unique identifier count.
        /// </summary>
        /// <value>
        /// The mapped unique identifier count.
        /// </value>
        public int MappedUniqueIdentifierCount
        {
            // A missing entity reads as zero mapped identifiers.
            get => this.Entity?.MappedUniqueIdentifierCount ?? 0;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.MappedUniqueIdentifierCount, value))
                {
                    this.Entity.MappedUniqueIdentifierCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.MappedUniqueIdentifierCount);
            }
        }

        /// <summary>
        /// Gets or sets the cid identifier.
        /// </summary>
        /// <value>
        /// The cid identifier.
        /// </value>
        public string CidId
        {
            get => this.Entity?.CidId;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.CidId, value))
                {
                    this.Entity.CidId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CidId);
            }
        }

        /// <summary>
        /// Gets or sets the vlk catalog item source identifier.
        /// </summary>
        /// <value>
        /// The vlk catalog item source identifier.
        /// </value>
        public string VlkCatalogItemSourceId
        {
            get => this.Entity?.VlkCatalogItemSourceId;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.VlkCatalogItemSourceId, value))
                {
                    this.Entity.VlkCatalogItemSourceId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.VlkCatalogItemSourceId);
            }
        }


        /// <summary>
        /// Gets or sets the catalog item source identifier.
        /// </summary>
        /// <value>
        /// The catalog item source identifier.
        /// </value>
        public string CatalogItemSourceId
        {
            get => this.Entity?.CatalogItemSourceId;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.CatalogItemSourceId, value))
                {
                    this.Entity.CatalogItemSourceId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CatalogItemSourceId);
            }
        }

        /// <summary>
        /// Gets or sets the catalog source identifier.
        /// </summary>
        /// <value>
        /// The catalog source identifier.
        /// </value>
        public string CatalogSourceId
        {
            get => this.Entity?.CatalogSourceId;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.CatalogSourceId, value))
                {
                    this.Entity.CatalogSourceId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.CatalogSourceId);
            }
        }

        /// <summary>
        /// Gets or sets the vlk identifier catalog source.
        /// </summary>
        /// <value>
        /// The vlk identifier catalog source.
        /// </value>
        public string VlkIdCatalogSource
        {
            get => this.Entity?.VlkIdCatalogSource;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.VlkIdCatalogSource, value))
                {
                    this.Entity.VlkIdCatalogSource = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.VlkIdCatalogSource);
            }
        }

        /// <summary>
        /// Gets or sets the mla identifier operation type.
        /// </summary>
        /// <value>
        /// The mla identifier operation type.
        /// </value>
        public string MlaIdOperationType
        {
            get => this.Entity?.MlaIdOperationType;
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.MlaIdOperationType, value))
                {
                    this.Entity.MlaIdOperationType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => this.MlaIdOperationType);
            }
        }

        /// <summary>
        /// Gets or sets the name of the operation impact.
        /// </summary>
        /// <value>
        /// The name of the operation impact.
        /// </value>
        public string OperationImpactName
        {
            get => this.Entity?.OperationImpactName;
            set
            {
                if (this.Entity == null) return;
                // The changing hook receives the value by reference and may replace it before the
                // equality check, so the stored value can differ from the one that was assigned.
                OnOperationImpactNameChanging(ref value);
                if (!Equals(this.Entity.OperationImpactName, value))
                {
                    this.Entity.OperationImpactName = value;
                    AddConditionalIsDirty();
                    OnOperationImpactNameChanged();
                }
                RaisePropertyChanged(() => this.OperationImpactName);
            }
        }

        /// <summary>
        /// Gets or sets the description of the operation impact.
        /// </summary>
        /// <value>
        /// The description of the operation impact.
        /// </value>
        public string OperationImpactDesc
        {
            get => this.Entity?.OperationImpactDesc;
            set
            {
                if (this.Entity == null) return;
                // Same by-reference hook as for the impact name: the value compared and stored is
                // the one left after OnOperationImpactDescChanging.
                OnOperationImpactDescChanging(ref value);
                if (!Equals(this.Entity.OperationImpactDesc, value))
                {
                    this.Entity.OperationImpactDesc = value;
                    AddConditionalIsDirty();
                    OnOperationImpactDescChanged();
                }
                RaisePropertyChanged(() => this.OperationImpactDesc);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Bases the on initialised.
        /// </summary>
        private void OnInitialised()
        {
            // Suppliers is left unset when the entity list is null or empty, so the joined text is
            // only built from at least one entry.
            if (this.Entity.Suppliers != null && this.Entity.Suppliers.Any())
            {
                // Entries are joined with a bare comma and no space, so two suppliers read as
                // "A,B".
                Suppliers = string.Join(",", this.Entity.Suppliers);

            }
            // Set on the field, not through a setter, so the change notification is raised by hand
            // on the next line. A line counts as mapped only when it has a catalog item source id
            // and its catalog source key equals the key of CatalogSource.Marcus.
            _isBelvitoCatalogItemMapped = !string.IsNullOrWhiteSpace(CatalogItemSourceId) && this.VlkIdCatalogSource == EnumsHelper.GetKeyValue(CatalogSource.Marcus);
            RaisePropertyChanged(() => this.IsBelvitoCatalogItemMapped);
            // Validations are registered after the values above are set up, and they read
            // QuantityRequested from the current entity each time they run.
            AddValidations();
        }

        /// <summary>
        /// Onunits the changed.
        /// </summary>
        private void OnUnitChanged()
        {
            // SubTotal has no setter, so bindings only refresh through this notification.
            RaisePropertyChanged(() => this.SubTotal);
        }

        /// <summary>
        /// Onquantities the ordered changed.
        /// </summary>
        private void OnQuantityOrderedChanged()
        {
            // Quantity ordered is one factor of SubTotal, and this notification is the only way
            // its bindings learn of the change.
            RaisePropertyChanged(() => this.SubTotal);
        }

        /// <summary>
        /// Gets the view attachments command.
        /// </summary>
        /// <value>
        /// The view attachments command.
        /// </value>
        public RelayCommand ViewAttachmentsCommand
        {
            // Created on first access and reused afterwards. Cleanup clears the field, so a read
            // after cleanup builds a new command.
            get => this._viewAttachmentsCommand ?? (this._viewAttachmentsCommand = new RelayCommand(this.ViewAttachments));
        }

        /// <summary>
        /// Gets the get vessel part detail command.
        /// </summary>
        /// <value>
        /// The get vessel part detail command.
        /// </value>
        public RelayCommand<string> GetVesselPartDetailCommand
        {
            // The command parameter is the vessel part id handed to GetVesselPartDetail.
            get => this._getVesselPartDetailCommand ?? (this._getVesselPartDetailCommand = new RelayCommand<string>(GetVesselPartDetail));
        }

        /// <summary>
        /// Gets the view unique identifier command.
        /// </summary>
        /// <value>
        /// The view unique identifier command.
        /// </value>
        public RelayCommand ViewUniqueIdentifierCommand
        {
            // Executability comes from CanViewUniqueIdentifier, so the view only enables the
            // command when that check allows it.
            get => this._viewUniqueIdentifierCommand ?? (this._viewUniqueIdentifierCommand = new RelayCommand(this.ViewUniqueIdentifier, this.CanViewUniqueIdentifier));
        }


        /// <summary>
        /// Gets a value indicating whether this instance is QTY higher.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is QTY higher; otherwise, <c>false</c>.
        /// </value>
        public bool IsQtyHigher
        {
            // False unless both quantities have a value, so a missing enquired or ordered quantity
            // never flags a line as higher. For example, 5 ordered against 4 enquired is true, and
            // 5 against null is false.
            get => this.QuantityOrdered.HasValue && this.QuantityEnquired.HasValue ? this.QuantityOrdered.GetValueOrDefault() > this.QuantityEnquired.GetValueOrDefault() : false;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is qty lower.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is qty lower; otherwise, <c>false</c>.
        /// </value>
        public bool IsQtyLower
        {
            // Mirrors IsQtyHigher. It is false when either quantity is null, and both flags are
            // false when the quantities are equal.
            get => this.QuantityOrdered.HasValue && this.QuantityEnquired.HasValue ? this.QuantityOrdered.GetValueOrDefault() < this.QuantityEnquired.GetValueOrDefault() : false;

        }

        /// <summary>
        /// Views the attachments.
        /// </summary>
        private void ViewAttachments()
        {
            // Attachments are keyed by this line: ParentId is the wrapper ID and SourceId is the
            // order line id. The template view model gets a fresh receipt response filled from the
            // current field values.
            ViewDocumentsParameters attachments = new ViewDocumentsParameters(base.NavigationContext)
            {
                AttachmentsParameters = this.GetAttachmentParameters(),
                ParentId = this.ID,
                SourceId = this.OrderLineId,
                TemplateViewModel = new OrderLineAttachmentViewModel(base.NavigationContext,
                new GoodReceiptDetailResponseViewModel(new GoodReceiptDetailResponse()
                {
                    OrderLineId = this.OrderLineId,
                    PartName = this.PartName,
                    PlateSheetNo = this.PlateSheetNumber,
                    MakerRefNo = this.MakerReference,
                    ROB = this.ROB,
                    Unit = this.Unit,
                    UnitCost = this.UnitPrice,
                    DrawingPosition = this.DrawingPosition
                }, base.NavigationContext, false))
            };
            // Opens the shared attachments dialog in this view model's navigation context.
            base.VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(base.NavigationContext, attachments);
        }

        /// <summary>
        /// Gets the attachment parameters.
        /// </summary>
        /// <returns></returns>
        private AttachmentParameters GetAttachmentParameters()
        {
            // These settings are never a final save, and always use the purchasing sub module and
            // the receipt attachment category for this vessel and order line.
            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.Purchasing,
                VesselId = this.VesselId,
                Category = DocumentCategory.AttachmentReceipt,
                SourceId = this.OrderLineId,
                EtxId = "GLAS00000149"
            };
        }


        void GetVesselPartDetail(string vesselPartId)
        {
            var task = GetVesselPartDetailAsync(vesselPartId);
        }

        /// <summary>
        /// Gets the vessel part detail asynchronous.
        /// </summary>
        /// <param name="vesselPartId">The vessel part identifier.</param>
        /// <returns></returns>
        async Task GetVesselPartDetailAsync(string vesselPartId)
        {
            // The busy count is raised first and lowered at the end. A cancelled request is
            // swallowed by the catch, so the count is still lowered on that path; any other
            // exception from the service lowers the count and is then rethrown.
            this.AddIsBusy();
            // Any earlier request's token is released before a new one is created, so only the
            // latest part lookup holds the current token.
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();

            DS.PartDetail partdetails = null;
            try
            {
                partdetails = await base.VMService.DataService.PurchasingDataserviceAPI.GetVesselPartDetail(new GetVesselPartDetailRequest
                {
                    VesselPartId = vesselPartId
                }, cancelToken);
            }
            catch (OperationCanceledException) { }
            catch (Exception) { this.RemoveIsBusy(); throw; }

            // PartDetail is only replaced when the service returned data. A null result or a
            // cancelled request keeps the previous part detail shown.
            if (partdetails != null)
            {
                // The barcode text is the prefix followed by the vessel part id returned by the
                // service, not the id that was passed in.
                this.PartDetail = new PartDetailViewModel(partdetails, base.NavigationContext)
                {
                    BarcodeText = "SPK" + (partdetails != null ? partdetails.VesselPartId : string.Empty)
                };
            }
            else
                partdetails = new DS.PartDetail();
            // Reached on success, on a null result and on cancellation alike, which keeps
            // AddIsBusy and RemoveIsBusy paired on those paths.
            this.RemoveIsBusy();
        }

        /// <summary>
        /// Adds the validations.
        /// </summary>
        private void AddValidations()
        {
            // Blank is reported before the range check, so a null quantity gets the blank message
            // rather than the zero message. An empty string means the value is valid, so 1 and
            // above pass while 0 and negatives fail.
            AddPropertyValidation(() => this.QuantityRequested,
                () => !this.QuantityRequested.HasValue ? "Quantity requested cannot be blank." :
                this.QuantityRequested.Value <= 0 ? "Quantity requested should be greater than zero." : string.Empty);
        }

        /// <summary>
        /// The unique identifier dialog is offered only when identifiers are mapped to this line.
        /// </summary>
        private bool CanViewUniqueIdentifier()
        {
            return MappedUniqueIdentifierCount > 0;
        }

        /// <summary>
        /// Views the unique identifier.
        /// </summary>
        private void ViewUniqueIdentifier()
        {
            // The requested quantity sent to the dialog is the quantity received, with a null
            // taken as 0, and the order line id goes into RodId.
            var parameter = new PMSNavigationParameter()
            {
                VesselId = this.VesselId,
                DrawingPosition = this.DrawingPosition,
                PlateSheetNo = this.PlateSheetNumber,
                VivId = this.VesselInventoryId,
                ReqQuantity = this.QuantityReceived ?? 0,
                MakerRefNo = this.MakerReference,
                RodId = this.OrderLineId,
                PartName = this.PartName,
            };

            // Opens the unique identifier dialog in this view model's navigation context.
            base.VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewUniqueIdentifierDialog(base.NavigationContext, parameter);
        }

        /// <summary>
        /// Clean up override method
        /// </summary>
        public override void Cleanup()
        {
            // The selection callback is dropped so that nothing can still call back into this
            // instance after cleanup.
            if (this.OnSelected != null)
            {
                this.OnSelected = null;
            }
            // The part detail is cleaned up before the reference is cleared, so its own resources
            // are released first.
            if (this.PartDetail != null)
            {
                this.PartDetail.Cleanup();
                this.PartDetail = null;
            }

            // The commands are cleared before the base cleanup. A later read of a command property
            // creates a new one lazily.
            this._viewAttachmentsCommand = null;
            this._getVesselPartDetailCommand = null;
            this._viewUniqueIdentifierCommand = null;
            // Base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }
        #endregion
        partial void OnOperationImpactNameChanging(ref string value);
        partial void OnOperationImpactNameChanged();
        partial void OnOperationImpactDescChanging(ref string value);
        partial void OnOperationImpactDescChanged();

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public PartDetailViewModel PartDetail
        {
            get { return _partDetail; }
            set
            {
                _partDetail = value;
                RaisePropertyChanged(() => PartDetail);
            }
        }

        public string Suppliers
        {
            get { return _suppliers; }
            set
            {
                _suppliers = value;
                RaisePropertyChanged(() => Suppliers);
            }
        }

        public bool IsBelvitoCatalogItemMapped
        {
            get { return _isBelvitoCatalogItemMapped; }
            set
            {
                _isBelvitoCatalogItemMapped = value;
                RaisePropertyChanged(() => IsBelvitoCatalogItemMapped);
            }
        }

        private bool _isComponentSelectable;

        public bool IsComponentSelectable
        {
            get { return _isComponentSelectable; }
            set { Set(() => IsComponentSelectable, ref _isComponentSelectable, value); }
        }

        public override bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (OnSelected != null)
                    {
                        OnSelected();
                    }
                }
            }
        }

        private EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? _statusValue;

        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? Status
        {
            get { return _statusValue; }
            set { Set(() => Status, ref _statusValue, value); }
        }
    }
}
