/*
 * Wraps one vessel order search result so that a grid row can bind to it. Most properties read and
 * write straight through to the wrapped entity, while tooltip text, selection, weight, pieces,
 * volume, vessel id and linked-defect state are kept only in this object. Every constructor ends
 * in OnInitialised, which derives the tooltip strings, the marketplace flag and the
 * pending-certificate flag once, from the entity values present at that moment. Commands are built
 * on first read and open the order details, open the links dialog, load the mapped defects or load
 * the latest memo. The defect and memo loads run as unawaited tasks that share the base class's
 * current cancellation token and busy counter. Cleanup releases the commands, the selection
 * delegate, the loaded defects and the memo before calling the base cleanup.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.PMSOrders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using VesselModuleAssociationTable = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Enumerations.Purchasing;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Marine.DefectManager;
    using EvraTo.Framework.Common.Model.Marine.PMSOrders;
    using EvraTo.Framework.Common.Model.VesselDetails;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;

    /// <summary>
    /// Model: VesselOrderSearchResponse
    /// </summary>
    public partial class VesselOrderSearchResponseViewModel : Framework.Common.ViewModel.BaseEntityWrapper<Framework.Common.Model.Marine.PMSOrders.VesselOrderSearchResponse>
    {
        #region REGION - Partial Wrapper Class Methods

        #region Declaration

        /// <summary>
        /// This delegate will be invoked when user selects order from order selection in telerik grid
        /// </summary>
        public Action OnSelectionChanged;
        /// <summary>
        /// Staging list for the defects callout. ShowMappedDefects creates it empty, the two
        /// concurrent loads in InitialiseMappedDefects append to it, and only afterwards are its
        /// items sorted into MappedDefects.
        /// </summary>
        private List<LinkedDefectViewModel> _defectList;

        /// <summary>
        /// This field indicates the field used for UI.
        /// </summary>
        private string _coyIdOrderNo;

        /// <summary>
        /// This field indicates the field used for UI.
        /// </summary>
        private string _coyIdFONumber;

        /// <summary>
        /// This field indicates the field used for UI.
        /// Flag to track the selection of order in order selection grid.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// This field indicates the field used for UI.
        /// </summary>
        private string _purchaseOrderTypeDescription;

        /// <summary>
        /// This field indicates the field used for UI.
        /// </summary>
        private decimal _weight;

        /// <summary>
        /// This field indicates the field used for UI.
        /// </summary>
        private int _pieces;

        /// <summary>
        /// This field indicates the field used for UI.
        /// </summary>
        private int _orderCBM;

        /// <summary>
        /// Not part of the wrapped entity. Only the constructor that takes a vesselId, or a later
        /// assignment, fills it. NavigateOrderDetail, both defect loads and the links-dialog
        /// CanExecute all need it to be non-blank.
        /// </summary>
        private string _vesselId;

        private bool _isAlreadyLinked;

        /// <summary>
        /// Stays null until a defect load returns at least one defect. ShowMappedDefects treats
        /// null as the sign that loading is still needed.
        /// </summary>
        private SpecialisedObservableCollection<LinkedDefectViewModel> _mappedDefects;
        /// <summary>
        /// Open state of the defects callout. OnNavigatingViewDefects sets it to false when a
        /// listed defect is opened.
        /// </summary>
        private bool _isOpen;
        private bool _hasPendingCertificates;
        /// <summary>
        /// Has no public setter. OnInitialised computes it once and announces the change by hand.
        /// </summary>
        private bool _isMarketPlaceOrder;
        /// <summary>
        /// Null until ShowOrderMemoMessage has loaded a memo. Once it is set, later requests reuse
        /// it and make no new service call.
        /// </summary>
        private OrderMemoDetailViewModel _orderLatestMemoDetail;
        /// <summary>
        /// Each command field is filled on the first read of its property and nulled in Cleanup, so
        /// a read after cleanup builds a new command.
        /// </summary>
        private RelayCommand _navigateOrderDetailsCommand;
        private RelayCommand _viewOrderCommand;
        private RelayCommand _showMappedDefectsCommand;
        private RelayCommand _navigateSSLinksDialogCommand;
        private RelayCommand _showOrderMemoMessageCommand;

        #endregion

        #region Property - Public
        /// <summary>
        /// Entity pass-through. With no entity, the getter yields null and the setter does nothing.
        /// With an entity, the Changing hook may replace the incoming value by ref, and
        /// Object.Equals decides whether it changed, treating two nulls as equal. Only a real
        /// change writes the entity, marks the row dirty and fires the Changed hook. Every
        /// entity-backed property below repeats this shape.
        /// </summary>
        public string OrdId
        {
            get
            {
                return Entity?.OrdId;
            }
            set
            {
                if (Entity != null)
                {
                    // Runs before the comparison, so if a hook coerces the value, both the
                    // comparison and the stored value use the coerced form.
                    this.OnOrdIdChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.OrdId, value);

                    if (changed)
                    {
                        this.Entity.OrdId = value;

                        // Reached only on a real change, so assigning the current value again
                        // never dirties the row.
                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnOrdIdChanged(); }
                    // Raised even when the value did not change, so bindings refresh on every
                    // assignment made while an entity is present.
                    this.RaisePropertyChanged(() => OrdId);
                }
            }
        }
        
        /// <summary>
        /// Used to build both tooltips in OnInitialised, and sent as the accounting company id in
        /// navigation and memo requests.
        /// </summary>
        public string CoyId
        {
            get
            {
                return Entity?.CoyId;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnCoyIdChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.CoyId, value);

                    if (changed)
                    {
                        this.Entity.CoyId = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnCoyIdChanged(); }
                    this.RaisePropertyChanged(() => CoyId);
                }
            }
        }
        
        /// <summary>
        /// Besides the tooltip, the links-dialog CanExecute and the memo request both depend on
        /// this value.
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return Entity?.OrderNumber;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnOrderNumberChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.OrderNumber, value);

                    if (changed)
                    {
                        this.Entity.OrderNumber = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnOrderNumberChanged(); }
                    this.RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        
        /// <summary>
        /// Nullable enum getters return null, not a default enum member, when the entity is
        /// missing. PurchaseOrderTypeDescription and OrderStatusText check HasValue for that
        /// reason.
        /// </summary>
        public Nullable<PurchaseOrderType> PurchaseOrderType
        {
            get
            {
                return Entity == null ? null : Entity.PurchaseOrderType;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnPurchaseOrderTypeChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.PurchaseOrderType, value);

                    if (changed)
                    {
                        this.Entity.PurchaseOrderType = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnPurchaseOrderTypeChanged(); }
                    this.RaisePropertyChanged(() => PurchaseOrderType);
                }
            }
        }
        
        /// <summary>
        /// Consulted only by OrderStatusColor, where AOGCharterer turns a row with a status into
        /// the red card.
        /// </summary>
        public Nullable<PurchaseOrderPriority> PurchaseOrderPriority
        {
            get
            {
                return Entity == null ? null : Entity.PurchaseOrderPriority;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnPurchaseOrderPriorityChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.PurchaseOrderPriority, value);

                    if (changed)
                    {
                        this.Entity.PurchaseOrderPriority = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnPurchaseOrderPriorityChanged(); }
                    this.RaisePropertyChanged(() => PurchaseOrderPriority);
                }
            }
        }
        
        /// <summary>
        /// Feeds three derived values: OrderStatusText, OrderStatusColor, and the
        /// pending-certificate flag that is computed once at construction.
        /// </summary>
        public Nullable<PurchaseOrderStatus> PurchaseOrderStatus
        {
            get
            {
                return Entity == null ? null : Entity.PurchaseOrderStatus;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnPurchaseOrderStatusChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.PurchaseOrderStatus, value);

                    if (changed)
                    {
                        this.Entity.PurchaseOrderStatus = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnPurchaseOrderStatusChanged(); }
                    this.RaisePropertyChanged(() => PurchaseOrderStatus);
                }
            }
        }
        
        public string OrderName
        {
            get
            {
                return Entity?.OrderName;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnOrderNameChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.OrderName, value);

                    if (changed)
                    {
                        this.Entity.OrderName = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnOrderNameChanged(); }
                    this.RaisePropertyChanged(() => OrderName);
                }
            }
        }
        
        public Nullable<DateTime> RequisitionDate
        {
            get
            {
                return Entity == null ? null : Entity.RequisitionDate;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnRequisitionDateChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.RequisitionDate, value);

                    if (changed)
                    {
                        this.Entity.RequisitionDate = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnRequisitionDateChanged(); }
                    this.RaisePropertyChanged(() => RequisitionDate);
                }
            }
        }
        
        public string ExpectedDeliveryPort
        {
            get
            {
                return Entity?.ExpectedDeliveryPort;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnExpectedDeliveryPortChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.ExpectedDeliveryPort, value);

                    if (changed)
                    {
                        this.Entity.ExpectedDeliveryPort = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnExpectedDeliveryPortChanged(); }
                    this.RaisePropertyChanged(() => ExpectedDeliveryPort);
                }
            }
        }
        
        public Nullable<DateTime> ExpectDeliveryDate
        {
            get
            {
                return Entity == null ? null : Entity.ExpectDeliveryDate;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnExpectDeliveryDateChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.ExpectDeliveryDate, value);

                    if (changed)
                    {
                        this.Entity.ExpectDeliveryDate = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnExpectDeliveryDateChanged(); }
                    this.RaisePropertyChanged(() => ExpectDeliveryDate);
                }
            }
        }
        
        public Nullable<DateTime> OrderReceivedDate
        {
            get
            {
                return Entity == null ? null : Entity.OrderReceivedDate;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnOrderReceivedDateChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.OrderReceivedDate, value);

                    if (changed)
                    {
                        this.Entity.OrderReceivedDate = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnOrderReceivedDateChanged(); }
                    this.RaisePropertyChanged(() => OrderReceivedDate);
                }
            }
        }
        
        public Nullable<DateTime> OrderDate
        {
            get
            {
                return Entity == null ? null : Entity.OrderDate;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnOrderDateChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.OrderDate, value);

                    if (changed)
                    {
                        this.Entity.OrderDate = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnOrderDateChanged(); }
                    this.RaisePropertyChanged(() => OrderDate);
                }
            }
        }
        
        public Nullable<PurchaseOrderStage> PurchaseOrderStage
        {
            get
            {
                return Entity == null ? null : Entity.PurchaseOrderStage;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnPurchaseOrderStageChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.PurchaseOrderStage, value);

                    if (changed)
                    {
                        this.Entity.PurchaseOrderStage = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnPurchaseOrderStageChanged(); }
                    this.RaisePropertyChanged(() => PurchaseOrderStage);
                }
            }
        }
        
        public string AccountId
        {
            get
            {
                return Entity?.AccountId;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnAccountIdChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.AccountId, value);

                    if (changed)
                    {
                        this.Entity.AccountId = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnAccountIdChanged(); }
                    this.RaisePropertyChanged(() => AccountId);
                }
            }
        }
        
        public string AccountCodeDescription
        {
            get
            {
                return Entity?.AccountCodeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnAccountCodeDescriptionChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.AccountCodeDescription, value);

                    if (changed)
                    {
                        this.Entity.AccountCodeDescription = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnAccountCodeDescriptionChanged(); }
                    this.RaisePropertyChanged(() => AccountCodeDescription);
                }
            }
        }
        
        public string DepartmentId
        {
            get
            {
                return Entity?.DepartmentId;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnDepartmentIdChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.DepartmentId, value);

                    if (changed)
                    {
                        this.Entity.DepartmentId = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnDepartmentIdChanged(); }
                    this.RaisePropertyChanged(() => DepartmentId);
                }
            }
        }
        
        public string DepartmentName
        {
            get
            {
                return Entity?.DepartmentName;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnDepartmentNameChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.DepartmentName, value);

                    if (changed)
                    {
                        this.Entity.DepartmentName = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnDepartmentNameChanged(); }
                    this.RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        
        /// <summary>
        /// Passed unchanged to both navigation calls, together with ComponentId, so the target view
        /// receives the same system area and component as this row.
        /// </summary>
        public string SystemAreaId
        {
            get
            {
                return Entity?.SystemAreaId;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnSystemAreaIdChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.SystemAreaId, value);

                    if (changed)
                    {
                        this.Entity.SystemAreaId = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnSystemAreaIdChanged(); }
                    this.RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        
        public string ComponentId
        {
            get
            {
                return Entity?.ComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnComponentIdChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.ComponentId, value);

                    if (changed)
                    {
                        this.Entity.ComponentId = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnComponentIdChanged(); }
                    this.RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        
        public string ReceivedAtPort
        {
            get
            {
                return Entity?.ReceivedAtPort;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnReceivedAtPortChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.ReceivedAtPort, value);

                    if (changed)
                    {
                        this.Entity.ReceivedAtPort = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnReceivedAtPortChanged(); }
                    this.RaisePropertyChanged(() => ReceivedAtPort);
                }
            }
        }
        
        public Nullable<DateTime> RequestedDate
        {
            get
            {
                return Entity == null ? null : Entity.RequestedDate;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnRequestedDateChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.RequestedDate, value);

                    if (changed)
                    {
                        this.Entity.RequestedDate = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnRequestedDateChanged(); }
                    this.RaisePropertyChanged(() => RequestedDate);
                }
            }
        }
        
        /// <summary>
        /// When blank at construction, OnInitialised leaves CoyIdFONumber unset.
        /// </summary>
        public string FreightOrderNumber
        {
            get
            {
                return Entity?.FreightOrderNumber;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnFreightOrderNumberChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.FreightOrderNumber, value);

                    if (changed)
                    {
                        this.Entity.FreightOrderNumber = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnFreightOrderNumberChanged(); }
                    this.RaisePropertyChanged(() => FreightOrderNumber);
                }
            }
        }
        
        public string ParentComponentId
        {
            get
            {
                return Entity?.ParentComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnParentComponentIdChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.ParentComponentId, value);

                    if (changed)
                    {
                        this.Entity.ParentComponentId = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnParentComponentIdChanged(); }
                    this.RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }
        
        /// <summary>
        /// SetPendingCertificates compares this with the key value of
        /// OrderCertificateStatus.Pending. Only the value present at construction affects
        /// HasPendingCertificates.
        /// </summary>
        public string CertificateStatus
        {
            get
            {
                return Entity?.CertificateStatus;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnCertificateStatusChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.CertificateStatus, value);

                    if (changed)
                    {
                        this.Entity.CertificateStatus = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnCertificateStatusChanged(); }
                    this.RaisePropertyChanged(() => CertificateStatus);
                }
            }
        }
        
        public Nullable<bool> IsComponentActive
        {
            get
            {
                return Entity == null ? null : Entity.IsComponentActive;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnIsComponentActiveChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.IsComponentActive, value);

                    if (changed)
                    {
                        this.Entity.IsComponentActive = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnIsComponentActiveChanged(); }
                    this.RaisePropertyChanged(() => IsComponentActive);
                }
            }
        }
        
        public Nullable<bool> IsComponentDeleted
        {
            get
            {
                return Entity == null ? null : Entity.IsComponentDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnIsComponentDeletedChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.IsComponentDeleted, value);

                    if (changed)
                    {
                        this.Entity.IsComponentDeleted = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnIsComponentDeletedChanged(); }
                    this.RaisePropertyChanged(() => IsComponentDeleted);
                }
            }
        }
        
        /// <summary>
        /// Non-nullable flags read false when the entity is missing, so a row without an entity
        /// looks like an order with nothing mapped.
        /// </summary>
        public bool HasDefectsMapped
        {
            get
            {
                return Entity != null && Entity.HasDefectsMapped;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnHasDefectsMappedChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.HasDefectsMapped, value);

                    if (changed)
                    {
                        this.Entity.HasDefectsMapped = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnHasDefectsMappedChanged(); }
                    this.RaisePropertyChanged(() => HasDefectsMapped);
                }
            }
        }
        
        public bool ApplicableForDryDock
        {
            get
            {
                return Entity != null && Entity.ApplicableForDryDock;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnApplicableForDryDockChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.ApplicableForDryDock, value);

                    if (changed)
                    {
                        this.Entity.ApplicableForDryDock = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnApplicableForDryDockChanged(); }
                    this.RaisePropertyChanged(() => ApplicableForDryDock);
                }
            }
        }
        
        public string UserId
        {
            get
            {
                return Entity?.UserId;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnUserIdChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.UserId, value);

                    if (changed)
                    {
                        this.Entity.UserId = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnUserIdChanged(); }
                    this.RaisePropertyChanged(() => UserId);
                }
            }
        }
        
        public string UserName
        {
            get
            {
                return Entity?.UserName;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnUserNameChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.UserName, value);

                    if (changed)
                    {
                        this.Entity.UserName = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnUserNameChanged(); }
                    this.RaisePropertyChanged(() => UserName);
                }
            }
        }
        
        public string UserRole
        {
            get
            {
                return Entity?.UserRole;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnUserRoleChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.UserRole, value);

                    if (changed)
                    {
                        this.Entity.UserRole = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnUserRoleChanged(); }
                    this.RaisePropertyChanged(() => UserRole);
                }
            }
        }
        
        /// <summary>
        /// OnInitialised compares this with the key value of CatalogSource.MarketPlace to decide
        /// IsMarketPlaceOrder. A change after construction does not recompute that flag.
        /// </summary>
        public string VlkIdCatalogSource
        {
            get
            {
                return Entity?.VlkIdCatalogSource;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnVlkIdCatalogSourceChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.VlkIdCatalogSource, value);

                    if (changed)
                    {
                        this.Entity.VlkIdCatalogSource = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnVlkIdCatalogSourceChanged(); }
                    this.RaisePropertyChanged(() => VlkIdCatalogSource);
                }
            }
        }
        
        public bool HasLinksMapped
        {
            get
            {
                return Entity != null && Entity.HasLinksMapped;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnHasLinksMappedChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.HasLinksMapped, value);

                    if (changed)
                    {
                        this.Entity.HasLinksMapped = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnHasLinksMappedChanged(); }
                    this.RaisePropertyChanged(() => HasLinksMapped);
                }
            }
        }
        
        public Nullable<bool> IsRequestAdditionalInfo
        {
            get
            {
                return Entity == null ? null : Entity.IsRequestAdditionalInfo;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnIsRequestAdditionalInfoChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.IsRequestAdditionalInfo, value);

                    if (changed)
                    {
                        this.Entity.IsRequestAdditionalInfo = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnIsRequestAdditionalInfoChanged(); }
                    this.RaisePropertyChanged(() => IsRequestAdditionalInfo);
                }
            }
        }
        
        /// <summary>
        /// Reads 0 without an entity, the same as an order with no linked items.
        /// </summary>
        public Int32 LinkedItemsCount
        {
            get
            {
                return Entity == null ? 0 : Entity.LinkedItemsCount;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnLinkedItemsCountChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.LinkedItemsCount, value);

                    if (changed)
                    {
                        this.Entity.LinkedItemsCount = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnLinkedItemsCountChanged(); }
                    this.RaisePropertyChanged(() => LinkedItemsCount);
                }
            }
        }
        
        public string CatalogSourceId
        {
            get
            {
                return Entity?.CatalogSourceId;
            }
            set
            {
                if (Entity != null)
                {
                    this.OnCatalogSourceIdChanging(ref value);
                    
                    bool changed = !Object.Equals(this.Entity.CatalogSourceId, value);

                    if (changed)
                    {
                        this.Entity.CatalogSourceId = value;

                        this.AddConditionalIsDirty();
                    }

                    if (changed) { this.OnCatalogSourceIdChanged(); }
                    this.RaisePropertyChanged(() => CatalogSourceId);
                }
            }
        }
        
        /// <summary>
        /// It is used for tooltip purpose.
        /// </summary>
        public string CoyIdOrderNo
        {
            // Filled once in OnInitialised from CoyId and OrderNumber. Changing either of them
            // later does not rebuild this text.
            get { return _coyIdOrderNo; }

            set
            {
                this.Set(() => CoyIdOrderNo, ref _coyIdOrderNo, value);
            }
        }
        /// <summary>
        /// It is used for tooltip purpose.
        /// </summary>
        public string CoyIdFONumber
        {
            // Stays null unless the order had a non-blank freight order number at construction.
            get { return _coyIdFONumber; }

            set
            {
                this.Set(() => CoyIdFONumber, ref _coyIdFONumber, value);
            }
        }

        /// <summary>
        /// Property for catching order selection/deselection, this property is used in order selection screen. It is required to implement bulk operations. 
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                // Set returns true only on a real change, so selecting an already selected row
                // neither calls the hook nor marks it dirty. AddIsDirty is unconditional here,
                // unlike the AddConditionalIsDirty used by the entity-backed setters.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    this.OnIsSelectedChanged();
                 
                    //This is required as we need to watch all the changes even this is a search result
                    this.AddIsDirty();
                }
            }
        }

        public string PurchaseOrderTypeDescription
        {
            get
            {
                // Recomputed from the current PurchaseOrderType on every read and stored in the
                // field as a side effect. It is null when no type is set.
                return  _purchaseOrderTypeDescription = PurchaseOrderType.HasValue ? EnumsHelper.GetDescription(PurchaseOrderType.Value) : null;
            }
        }

        /// <summary>
        /// The description of the order's status, or null when it has none.
        /// </summary>
        public string OrderStatusText
        {
            get
            {
                // Same rule as the type description: the enum description when a status is
                // present, otherwise null. Nothing is cached.
                return PurchaseOrderStatus.HasValue ? EnumsHelper.GetDescription(PurchaseOrderStatus.Value) : null;
            }
        }

        /// <summary>
        /// This property will return the color as per the order status. This property is read only.
        /// </summary>
        public KPI OrderStatusColor
        {
            get
            {
                // Three cases. No status gives Purple. Any status with priority AOGCharterer gives
                // Red. Any other status gives Yellow.
                if (PurchaseOrderStatus != null)
                {
                    // Lifted nullable comparison: a null priority never equals AOGCharterer. For
                    // example, status set with priority null gives false here and falls through to
                    // Yellow.
                    if (PurchaseOrderPriority == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority.AOGCharterer)
                    {
                        return KPI.Red;// AOG - Red Card
                    }

                    return KPI.Yellow;
                }
                else
                {
                    return KPI.Purple;//Not Ordered - Purple Card
                }
            }
        }

        /// <summary>
        /// Exposes weight
        /// </summary>
        public decimal Weight
        {
            // Weight, Pieces and OrderCBM are held only in this object, not in the entity. Change
            // notification fires only when Set sees a different value.
            get
            {
                return _weight;
            }

            set
            {
                this.Set(() => Weight, ref _weight, value);
            }
        }

        /// <summary>
        /// Exposes pieces
        /// </summary>
        public int Pieces
        {
            get
            {
                return _pieces;
            }

            set
            {
                this.Set(() => Pieces, ref _pieces, value);
            }
        }

        /// <summary>
        /// Exposes order cbm
        /// </summary>
        public int OrderCBM
        {
            get
            {
                return _orderCBM;
            }

            set
            {
                this.Set(() => OrderCBM, ref _orderCBM, value);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            // Assigned before OnInitialised by the vessel-id constructor. The other constructors
            // leave it null.
            set { this.Set(() => VesselId, ref _vesselId, value); }
        }


        public bool IsAlreadyLinked
        {
            get
            {
                return _isAlreadyLinked;
            }

            set
            {
                this.Set(() => IsAlreadyLinked, ref _isAlreadyLinked, value);
            }
        }

        /// <summary>
        /// InitialiseMappedDefects replaces the whole collection instead of adding items one by
        /// one, so a binding sees one change per load.
        /// </summary>
        public SpecialisedObservableCollection<LinkedDefectViewModel> MappedDefects
        {
            get
            {
                return _mappedDefects;
            }

            set
            {
                this.Set(() => MappedDefects, ref _mappedDefects, value);
            }
        }

        public bool IsOpen
        {
            get
            {
                return _isOpen;
            }
            set
            {
                this.Set(() => IsOpen, ref _isOpen, value);
            }
        }

        /// <summary>
        /// Filled by SetPendingCertificates during construction. The public setter lets a caller
        /// override that one-time result.
        /// </summary>
        public bool HasPendingCertificates
        {
            get
            {
                return _hasPendingCertificates;
            }

            set
            {
                this.Set(() => HasPendingCertificates, ref _hasPendingCertificates, value);
            }
        }

        public bool IsMarketPlaceOrder
        {
            get
            {
                // Reflects the catalog source at construction only; there is no setter to change
                // it afterwards.
                return _isMarketPlaceOrder;
            }
        }

        /// <summary>
        /// Set only after a successful memo load. Cleanup clears it through this property, which
        /// raises a change notification.
        /// </summary>
        public OrderMemoDetailViewModel OrderlatestMemoDetail
        {
            get
            {
                return _orderLatestMemoDetail;
            }

            set
            {
                this.Set(() => OrderlatestMemoDetail, ref _orderLatestMemoDetail, value);
            }
        }

        public RelayCommand NavigateOrderDetailsCommand
        {
            get
            {
                // Built on first read. The same instance is returned until Cleanup nulls the
                // field.
                return _navigateOrderDetailsCommand ?? (_navigateOrderDetailsCommand = new RelayCommand(NavigateOrderDetail));
            }
        }

        /// <summary>
        /// Unlike NavigateOrderDetailsCommand, this command navigates without checking that CoyId
        /// and VesselId are present.
        /// </summary>
        public RelayCommand ViewOrderCommand
        {
            get
            {
                return _viewOrderCommand ?? (_viewOrderCommand = new RelayCommand(ViewOrder));
            }
        }

        /// <summary>
        /// Executes a load only while MappedDefects is still null, so a loaded list is never
        /// fetched again.
        /// </summary>
        public RelayCommand ShowMappedDefectsCommand
        {
            get
            {
                return _showMappedDefectsCommand ?? (_showMappedDefectsCommand = new RelayCommand(ShowMappedDefects));
            }
        }

        
        public RelayCommand NaviagteSSLinksDialogCommand
        {
            get
            {
                // The only command here with a CanExecute. RelayCommand asks
                // CanNaviagteSSLinksDialog, which needs both a vessel id and an order number.
                return _navigateSSLinksDialogCommand ?? (_navigateSSLinksDialogCommand = new RelayCommand(NaviagteSSLinksDialog, CanNaviagteSSLinksDialog));
            }
        }

        /// <summary>
        /// A successful load is kept, so this command reaches the service at most once per row
        /// unless a load fails or is cancelled.
        /// </summary>
        public RelayCommand ShowOrderMemoMessageCommand
        {
            get
            {
                return _showOrderMemoMessageCommand ?? (_showOrderMemoMessageCommand = new RelayCommand(ShowOrderMemoMessage));
            }
        }

        #endregion Property - Public

        #region Constructor - Default
        /// <summary>
        /// Builds a blank entity. This is the only constructor that calls OnCreated, and it calls
        /// it before OnInitialised. The derived fields therefore come from the empty entity:
        /// CoyIdOrderNo becomes " - ".
        /// </summary>
        public VesselOrderSearchResponseViewModel(Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new Framework.Common.Model.Marine.PMSOrders.VesselOrderSearchResponse(), context, true, isStartMarkingDirty, true)
        { 	OnCreated(); 		OnInitialised(); }

        /// <summary>
        /// Assigns VesselId before OnInitialised, so the row can navigate and load defects as soon
        /// as it is built.
        /// </summary>
        public VesselOrderSearchResponseViewModel(Framework.Common.Model.Marine.PMSOrders.VesselOrderSearchResponse entity, Framework.Common.Services.INavigationContext context, string vesselId) : base(entity, context, true, true) { 	VesselId = vesselId; 	OnInitialised(); }

        /// <summary>
        /// Delegates with a null vessel id, so VesselId stays null until it is assigned separately.
        /// </summary>
        public VesselOrderSearchResponseViewModel(Framework.Common.Model.Marine.PMSOrders.VesselOrderSearchResponse entity, Framework.Common.Services.INavigationContext context) : this(entity, context, null)
        {
        }

        /// <summary>
        /// Passes isNew through to the base constructor and sets no vessel id.
        /// </summary>
        public VesselOrderSearchResponseViewModel(Framework.Common.Model.Marine.PMSOrders.VesselOrderSearchResponse entity, Framework.Common.Services.INavigationContext context, bool isNew) : base(entity, context, isNew)
        {
            OnInitialised();
        }


        /// <summary>
        /// Derives the state that depends on the entity values at construction. Every constructor
        /// calls it last, so later property changes do not re-run these derivations.
        /// </summary>
        private void OnInitialised()
        {
            // Concatenation turns null parts into empty text. CoyId "A1" and OrderNumber "1001"
            // give "A1 - 1001"; a missing CoyId gives " - 1001".
            CoyIdOrderNo = CoyId + " - " + OrderNumber;
            // Without this guard a blank freight number would produce a dangling "A1 - ". With it,
            // the field stays as it was.
            if (!String.IsNullOrWhiteSpace(FreightOrderNumber))
            {
                CoyIdFONumber = CoyId + " - " + FreightOrderNumber;
            }

            // True only when the catalog source is non-blank and equals the marketplace key value.
            // The blank check short-circuits the enum lookup.
            _isMarketPlaceOrder = (!String.IsNullOrWhiteSpace(VlkIdCatalogSource) && VlkIdCatalogSource == EnumsHelper.GetKeyValue(CatalogSource.MarketPlace));
            // IsMarketPlaceOrder has no setter that raises notification, so the change is raised
            // by hand after the field is written.
            this.RaisePropertyChanged(() => IsMarketPlaceOrder);
            SetPendingCertificates();
        }

        private void SetPendingCertificates()
        {
            // Both conditions must hold: status CertificateReceived and certificate status equal
            // to the Pending key value. A null status or a null certificate status gives false.
            HasPendingCertificates = PurchaseOrderStatus == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.CertificateReceived && CertificateStatus == EnumsHelper.GetKeyValue(OrderCertificateStatus.Pending);
        }
        #endregion Constructor - Default

        #region Methods - Private

        /// <summary>
        /// Backs NavigateOrderDetailsCommand. It opens the order details only when the row can
        /// identify the company and the vessel.
        /// </summary>
        private void NavigateOrderDetail()
        {
            // If either value is blank, the command silently does nothing. OrderNumber is not
            // checked here.
            if (!String.IsNullOrWhiteSpace(CoyId) && !String.IsNullOrWhiteSpace(VesselId))
            {
                // Passes the row's own ID as the parent id, together with the component and system
                // area ids.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNumber, CoyId, this.ID, ComponentId, SystemAreaId);
            }
        }

        /// <summary>
        /// Backs ViewOrderCommand. Same call as NavigateOrderDetail, but any value, blank or not,
        /// is passed through unchecked.
        /// </summary>
        private void ViewOrder()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, OrderNumber, CoyId, this.ID, ComponentId, SystemAreaId);
        }

        private void ShowMappedDefects()
        {
            // A null collection means nothing has been loaded yet, or the last load found no
            // defects. Once a non-empty list is loaded, later executions do nothing.
            if (MappedDefects == null)
            {
                // A fresh list, so nothing from an earlier load that found no defects is carried
                // over.
                _defectList = new List<LinkedDefectViewModel>();
                // The task is not awaited, so the command returns at once. Exceptions other than
                // cancellation stay on the returned task.
                var task = InitialiseMappedDefects();
            }
        }

        /// <summary>
        /// Runs both defect sources together, then publishes the combined, sorted result.
        /// </summary>
        private async Task InitialiseMappedDefects()
        {
            // Drops the token of any earlier load started from this row, including a memo load,
            // before creating the one that both requests share.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // Pairs with RemoveIsBusy in finally, so the busy count drops even when a request is
            // cancelled or throws.
            AddIsBusy();
            try
            {
                // Both requests append to _defectList, and WhenAll completes when both have
                // finished. A cancellation in either one is caught inside that method and only
                // leaves its part empty.
                await Task.WhenAll(SetMappedDefectsAsync(token), GetLinkedDefectCorrectiveActionDetails(token));
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // Runs after the busy state is released. With no defects, MappedDefects stays null, so
            // the next execution tries again.
            if (_defectList != null && _defectList.Any())
            {
                // Wires each defect so that opening it closes the callout through
                // OnNavigatingViewDefects.
                _defectList.ForEach(obj => obj.NavigatingViewDefects += OnNavigatingViewDefects);
                // Sorting by DefectNumber merges the directly mapped defects and the
                // corrective-action defects into one ordered list.
                MappedDefects = new SpecialisedObservableCollection<LinkedDefectViewModel>(this.NavigationContext, _defectList.OrderBy(x => x.DefectNumber));
            }
        }

        /// <summary>
        /// First defect source: defects mapped directly to this order, fetched by vessel id and
        /// order id.
        /// </summary>
        private async Task SetMappedDefectsAsync(System.Threading.CancellationToken token)
        {
            // Without both an order id and a vessel id, no request is made and nothing is added.
            if (!String.IsNullOrWhiteSpace(OrdId) && !String.IsNullOrWhiteSpace(VesselId))
            {
                var response = default(List<EvraTo.Contracts.Custom.DefectManager.LinkedDefect>);
                try
                {
                    GetMappedDefectDetailRequest request = new GetMappedDefectDetailRequest()
                    {
                        VesselId = this.VesselId,
                        OrderId = OrdId
                    };
                    // A cancelled request leaves response null, and the check below treats that as
                    // no results.
                    response = await VMService.DataService.VesselServiceCoreAPI.GetMappedDefectDetail(request, token);
                }
                catch (OperationCanceledException) { }

                if (response != null && response.Any())
                {
                    // Each result is wrapped with this row's vessel id, so later navigation from
                    // the defect knows its vessel.
                    _defectList.AddRange(response.Select(obj => new LinkedDefectViewModel(obj, this.NavigationContext) { VesselId = VesselId }));
                }
            }
        }

        /// <summary>
        /// Second defect source: defects whose corrective actions are linked to this order.
        /// </summary>
        private async Task GetLinkedDefectCorrectiveActionDetails(System.Threading.CancellationToken token)
        {
            if (!String.IsNullOrWhiteSpace(this.OrdId) && !String.IsNullOrWhiteSpace(this.VesselId))
            {
                var result = default(List<LinkedDefectCorrectiveActionResponse>);

                // Asks for links of association type PMSOrder in the PMSOrders table, for a
                // one-element list holding this order's id.
                var request = new LinkedDefectCorrectiveActionRequest()
                {
                    VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.PMSOrder),
                    LinkedPkIds = new List<string>() { this.OrdId },
                    LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PMSOrders),
                    VesselId = this.VesselId
                };
                try
                {
                    result = await VMService.DataService.SSDefectManagerAPI.GetLinkedDefectCorrectiveActionDetails(request, token);
                }
                catch (OperationCanceledException) { }

                if (result != null && result.Any())
                {
                    // Copies the response into a LinkedDefect so both sources share one view-model
                    // type. DefectDueDate maps to DueDate, and DefectStatusShortCode and
                    // DefectStatus map to StatusShortCode and StatusDescription.
                    _defectList.AddRange(result.Select(obj => new LinkedDefectViewModel(new EvraTo.Contracts.Custom.DefectManager.LinkedDefect()
                    {
                        Category = obj.Category,
                        DefectName = obj.DefectName,
                        DueDate = obj.DefectDueDate,
                        DwoId = obj.DwoId,
                        DefectNumber = obj.DefectNumber,
                        StatusShortCode = obj.DefectStatusShortCode,
                        StatusDescription = obj.DefectStatus,
                        PlannedFor = obj.PlannedFor
                    }, this.NavigationContext)
                    {
                        // IsCorrectiveActionLinked marks entries from this source. The
                        // mapped-defect path leaves that flag unset.
                        VesselId = this.VesselId,
                        IsCorrectiveActionLinked = true
                    }));
                }
            }
        }

        /// <summary>
        /// The links dialog opens for an order with a vessel and an order number.
        /// </summary>
        private bool CanNaviagteSSLinksDialog()
        {
            // Whitespace-only values count as missing, the same as null.
            return !string.IsNullOrWhiteSpace(this.VesselId) && !string.IsNullOrWhiteSpace(OrderNumber);
        }

        /// <summary>
        /// A mapped defect is being opened: the defects callout closes first.
        /// </summary>
        private void OnNavigatingViewDefects(object sender, System.EventArgs e)
        {
            IsOpen = false;
        }

        /// <summary>
        /// Backs the links-dialog command. It runs only when CanNaviagteSSLinksDialog allows.
        /// </summary>
        private void NaviagteSSLinksDialog()
        {
            // Carries the same identifiers as the order-details navigation, with CoyId sent as the
            // accounting company id and this row's ID as the parent id.
            PMSNavigationParameter pmsNavigationParameter = new PMSNavigationParameter()
            {
                VesselId = VesselId,
                OrderNumber = OrderNumber,
                AccountingCompanyId = CoyId,
                ParentId = ID,
                ComponentId = ComponentId,
                SystemAreaId = SystemAreaId
            };
            // Unlike the order-details calls, this navigation also receives the navigation
            // context.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToOpenViewSSLinkDialog(NavigationContext,
                                                                                              pmsNavigationParameter);
        }

        /// <summary>
        /// Backs ShowOrderMemoMessageCommand. It starts a memo load only when none has succeeded
        /// yet.
        /// </summary>
        private void ShowOrderMemoMessage()
        {
            // A failed or cancelled load leaves the memo null, so the next execution tries again.
            if (OrderlatestMemoDetail == null)
            {
                // Uses the same token slot as defect loading, so starting a memo load replaces the
                // token that an in-flight defect load was given.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // Not awaited, so the command returns immediately while the load runs.
                var task = GetOrderLatestMemoDetailAsync(token);
            }
        }

        /// <summary>
        /// Fetches the latest memo for this order and keeps it in OrderlatestMemoDetail. The busy
        /// count is held for the duration of the request.
        /// </summary>
        private async Task GetOrderLatestMemoDetailAsync(System.Threading.CancellationToken token)
        {
            OrderMemoDetail response = null;

            // OrderNumber and CoyId are sent as they are, with no blank check, unlike the defect
            // and links paths.
            OrderMemoDetailRequest request = new OrderMemoDetailRequest()
            {
                OrderNumber = OrderNumber,
                AccountingCompanyId = CoyId
            };
            AddIsBusy();
            try
            {
                response =
                    await VMService.DataService.SSMarinePMSOrdersAPI.GetOrderLatestMemoMessageDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A null response, including the one left by cancellation, sets nothing.
            if (response != null)
            {
                OrderlatestMemoDetail = new OrderMemoDetailViewModel(response, NavigationContext);
            }
        }

        #endregion Methods - Private

        #region Methods - Public
        /// <summary>
        /// This method is used for bulk processing of orders in order selection screen. It manually sets the IsSelected property.
        /// </summary>
        /// <param name="isSelected">Determines if order is selected or not.</param>
        public void ChangeSelection(bool isSelected)
        {
            // Writes the field directly instead of calling Set, so OnIsSelectedChanged and
            // AddIsDirty do not run. Only the notification below is raised, which leaves the row's
            // dirty state untouched during bulk selection.
            _isSelected = isSelected;
            this.RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// This method will be executed when the model changes. This is added since changed event doen't give notification when we are using ChangeSelection method.
        /// </summary>
        private void RaiseOnSelectionChanged()
        {
            // Invokes the delegate only when a handler is attached, so a row with no listener does
            // nothing here.
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged();
            }
        }

		#endregion
		 
        /// <summary>
        /// Releases what this class holds, in a fixed order, before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            // Command fields and the selection delegate are dropped, so later reads build new
            // commands and no old handler is invoked.
            _navigateOrderDetailsCommand = null;
            _showMappedDefectsCommand = null;
            _navigateSSLinksDialogCommand = null;
            _showOrderMemoMessageCommand = null;
            OnSelectionChanged = null;
            // The collection and the staging list are each cleaned and cleared on their own. Both
            // can be null when no defect load ever succeeded.
            if (_mappedDefects != null)
            {
                _mappedDefects.Cleanup();
                _mappedDefects = null;
            }
            if (_defectList != null)
            {
                _defectList.ForEach(obj => obj.Cleanup());
                _defectList.Clear();
                _defectList = null;
            }

            // Cleared through the property, so setting it to null raises a change notification.
            if (OrderlatestMemoDetail != null)
            {
                OrderlatestMemoDetail.Cleanup();
                OrderlatestMemoDetail = null;
            }

            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }


        #endregion REGION - Partial Wrapper Class Methods
        /// <summary>
        /// Hooks for each entity-backed property. Changing receives the value by ref and can
        /// replace it before the comparison; Changed runs only after a real change. If no other
        /// part of this partial class implements a hook, calls to it are dropped and do nothing.
        /// </summary>
        partial void OnOrdIdChanging(ref string value);
        partial void OnOrdIdChanged();
        partial void OnCoyIdChanging(ref string value);
        partial void OnCoyIdChanged();
        partial void OnOrderNumberChanging(ref string value);
        partial void OnOrderNumberChanged();
        partial void OnPurchaseOrderTypeChanging(ref Nullable<PurchaseOrderType> value);
        partial void OnPurchaseOrderTypeChanged();
        partial void OnPurchaseOrderPriorityChanging(ref Nullable<PurchaseOrderPriority> value);
        partial void OnPurchaseOrderPriorityChanged();
        partial void OnPurchaseOrderStatusChanging(ref Nullable<PurchaseOrderStatus> value);
        partial void OnPurchaseOrderStatusChanged();
        partial void OnOrderNameChanging(ref string value);
        partial void OnOrderNameChanged();
        partial void OnRequisitionDateChanging(ref Nullable<DateTime> value);
        partial void OnRequisitionDateChanged();
        partial void OnExpectedDeliveryPortChanging(ref string value);
        partial void OnExpectedDeliveryPortChanged();
        partial void OnExpectDeliveryDateChanging(ref Nullable<DateTime> value);
        partial void OnExpectDeliveryDateChanged();
        partial void OnOrderReceivedDateChanging(ref Nullable<DateTime> value);
        partial void OnOrderReceivedDateChanged();
        partial void OnOrderDateChanging(ref Nullable<DateTime> value);
        partial void OnOrderDateChanged();
        partial void OnPurchaseOrderStageChanging(ref Nullable<PurchaseOrderStage> value);
        partial void OnPurchaseOrderStageChanged();
        partial void OnAccountIdChanging(ref string value);
        partial void OnAccountIdChanged();
        partial void OnAccountCodeDescriptionChanging(ref string value);
        partial void OnAccountCodeDescriptionChanged();
        partial void OnDepartmentIdChanging(ref string value);
        partial void OnDepartmentIdChanged();
        partial void OnDepartmentNameChanging(ref string value);
        partial void OnDepartmentNameChanged();
        partial void OnSystemAreaIdChanging(ref string value);
        partial void OnSystemAreaIdChanged();
        partial void OnComponentIdChanging(ref string value);
        partial void OnComponentIdChanged();
        partial void OnReceivedAtPortChanging(ref string value);
        partial void OnReceivedAtPortChanged();
        partial void OnRequestedDateChanging(ref Nullable<DateTime> value);
        partial void OnRequestedDateChanged();
        partial void OnFreightOrderNumberChanging(ref string value);
        partial void OnFreightOrderNumberChanged();
        partial void OnParentComponentIdChanging(ref string value);
        partial void OnParentComponentIdChanged();
        partial void OnCertificateStatusChanging(ref string value);
        partial void OnCertificateStatusChanged();
        partial void OnIsComponentActiveChanging(ref Nullable<bool> value);
        partial void OnIsComponentActiveChanged();
        partial void OnIsComponentDeletedChanging(ref Nullable<bool> value);
        partial void OnIsComponentDeletedChanged();
        partial void OnHasDefectsMappedChanging(ref bool value);
        partial void OnHasDefectsMappedChanged();
        partial void OnApplicableForDryDockChanging(ref bool value);
        partial void OnApplicableForDryDockChanged();
        partial void OnUserIdChanging(ref string value);
        partial void OnUserIdChanged();
        partial void OnUserNameChanging(ref string value);
        partial void OnUserNameChanged();
        partial void OnUserRoleChanging(ref string value);
        partial void OnUserRoleChanged();
        partial void OnVlkIdCatalogSourceChanging(ref string value);
        partial void OnVlkIdCatalogSourceChanged();
        partial void OnHasLinksMappedChanging(ref bool value);
        partial void OnHasLinksMappedChanged();
        partial void OnIsRequestAdditionalInfoChanging(ref Nullable<bool> value);
        partial void OnIsRequestAdditionalInfoChanged();
        partial void OnLinkedItemsCountChanging(ref Int32 value);
        partial void OnLinkedItemsCountChanged();
        partial void OnCatalogSourceIdChanging(ref string value);
        partial void OnCatalogSourceIdChanged();
    }
}
