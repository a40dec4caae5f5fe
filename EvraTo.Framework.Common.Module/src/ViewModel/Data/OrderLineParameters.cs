/*
 * Holds a large set of bindable values for one order line: vessel, component, order and catalogue
 * identifiers, mode flags, lists of order lines and spare parts, and marketplace data. It also
 * holds navigation contexts and callback delegates, with no logic beyond storing them. Most values
 * are properties that store through Set. The callbacks and IsValidateFromCatalogue are plain
 * public fields that the owner assigns and invokes directly. One constructor takes a real
 * navigation context, and the parameterless one uses a design context and fills sample values when
 * running in the designer. Cleanup empties and drops the lists this object owns, cleans up
 * SelectedPart, drops the navigation-context references and then calls base.Cleanup, while every
 * other property keeps its value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Marine.Maintainer.PortOrLocationMaintainer;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class OrderLineParameters : BaseViewModel
    {

        #region Variables
        /// <summary>
        /// Holds the backing field for IsFromDefectManager, declared here and exposed lower down.
        /// It starts false, so callers must opt in explicitly.
        /// </summary>
        private bool _isFromDefectManager = false;
        /// <summary>
        /// Only replacing the whole collection goes through Set, because nothing here listens to
        /// changes made inside the collection. Cleanup neither clears nor nulls this collection, so
        /// it stays referenced until the object itself is released.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _componentDetailList;
        public SpecialisedObservableCollection<Lookup> ComponentDetailList
        {
            get { return _componentDetailList; }
            set { Set(() => ComponentDetailList, ref _componentDetailList, value); }
        }
        private bool _sendMessageForRefresh;
        public bool SendMessageForRefresh
        {
            get { return _sendMessageForRefresh; }
            set { Set(() => SendMessageForRefresh, ref _sendMessageForRefresh, value); }
        }
        private bool _isPopupOriginComponent;

        public bool IsPopupOriginComponent
        {
            get { return _isPopupOriginComponent; }
            set { Set(() => IsPopupOriginComponent, ref _isPopupOriginComponent, value); }
        }
        /// <summary>
        /// Assigning a part hands it to this object, because Cleanup calls SelectedPart.Cleanup.
        /// The same instance should not still be in use elsewhere when this object is cleaned up.
        /// </summary>
        private VesselInventoryResponseWrapper _selectedPart;

        /// <summary>
        /// The inventory part the order line is raised for.
        /// </summary>
        public VesselInventoryResponseWrapper SelectedPart
        {
            get { return _selectedPart; }
            set { Set(() => SelectedPart, ref _selectedPart, value); }
        }
        private string _parentId;

        public string ParentId
        {
            get { return _parentId; }
            set { Set(() => ParentId, ref _parentId, value); }
        }
        /// <summary>
        /// Ownership of these lists passes to this object. Cleanup clears them in place, so any
        /// caller still holding the same list reference will see it emptied.
        /// </summary>
        private List<VesselInventoryRequest> _orderLinesRequest;
        public List<VesselInventoryRequest> OrderLinesRequest
        {
            get { return _orderLinesRequest; }
            set { Set(() => OrderLinesRequest, ref _orderLinesRequest, value); }
        }
        /// <summary>
        /// Cleanup empties this list in place, so a caller that passed in its own list sees that
        /// list cleared as well.
        /// </summary>
        private List<VesselInventoryResponse> _defectSparesList;
        public List<VesselInventoryResponse> DefectSparesList
        {
            get { return _defectSparesList; }
            set { Set(() => DefectSparesList, ref _defectSparesList, value); }
        }
        private bool _isFromPurchaseBasket;
        /// <summary>
        /// The property name is spelled "Form" while its field is spelled "From". Bindings and
        /// callers must use the property name exactly as written here.
        /// </summary>
        public bool IsFormPurchaseBasket
        {
            get { return _isFromPurchaseBasket; }
            set { Set(() => IsFormPurchaseBasket, ref _isFromPurchaseBasket, value); }
        }
        /// <summary>
        /// VesselId, ComponentName, OrderNumber, ComponentDetails and IsEditMode get sample values
        /// from the parameterless constructor in design mode only. At runtime VesselId starts null,
        /// like every other string here.
        /// </summary>
        private string _vesselId;
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        private string _componentId;
        public string ComponentId
        {
            get { return _componentId; }
            set { Set(() => ComponentId, ref _componentId, value); }
        }

        private string _componentName;
        public string ComponentName
        {
            get { return _componentName; }
            set { Set(() => ComponentName, ref _componentName, value); }
        }

        private string _accountingCompanyId;
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        private string _orderNumber;
        public string OrderNumber
        {
            get { return _orderNumber; }
            set { Set(() => OrderNumber, ref _orderNumber, value); }
        }
        private bool _isEditMode;
        public bool IsEditMode
        {
            get { return _isEditMode; }
            set { Set(() => IsEditMode, ref _isEditMode, value); }
        }

        private string _currencyName;
        public string CurrencyName
        {
            get { return _currencyName; }
            set { Set(() => CurrencyName, ref _currencyName, value); }
        }

        private string _vesselInventoryId;
        public string VesselInventoryId
        {
            get { return _vesselInventoryId; }
            set { Set(() => VesselInventoryId, ref _vesselInventoryId, value); }
        }

        private string _VesselName;
        public string VesselName
        {
            get { return _VesselName; }
            set { Set(() => VesselName, ref _VesselName, value); }
        }

        /// <summary>
        /// Cleanup clears this list in place and then nulls the field directly. Another holder of
        /// the same list therefore sees it emptied, and bindings on Orderlines are not told that it
        /// became null.
        /// </summary>
        private List<VesselInventoryResponseWrapper> _orderlines;
        public List<VesselInventoryResponseWrapper> Orderlines
        {
            get { return _orderlines; }
            set { Set(() => Orderlines, ref _orderlines, value); }
        }

        private ComponentSearchResponse _componentDetails;
        public ComponentSearchResponse ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }
        /// <summary>
        /// Until assigned, OrderType holds default(PurchaseOrderType), the enum value zero, and
        /// nothing here checks it against the other mode flags.
        /// </summary>
        private PurchaseOrderType _orderType;
        public PurchaseOrderType OrderType
        {
            get { return _orderType; }
            set { Set(() => OrderType, ref _orderType, value); }
        }
        private string _systemAreaId;
        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set { Set(() => SystemAreaId, ref _systemAreaId, value); }
        }
        private bool _navigateToOrderLine;
        public bool NavigateToOrderLine
        {
            get { return _navigateToOrderLine; }
            set { Set(() => NavigateToOrderLine, ref _navigateToOrderLine, value); }
        }
        /// <summary>
        /// RequestedDate is nullable and starts null, so readers must handle the case where no date
        /// was set, for example by checking HasValue first.
        /// </summary>
        private DateTime? _requestedDate;
        public DateTime? RequestedDate
        {
            get { return _requestedDate; }
            set { Set(() => RequestedDate, ref _requestedDate, value); }
        }

        private string _orderId;
        public string OrderId
        {
            get { return _orderId; }
            set { Set(() => OrderId, ref _orderId, value); }
        }

        private bool _isCopyOrder;
        public bool IsCopyOrder
        {
            get { return _isCopyOrder; }
            set { Set(() => IsCopyOrder, ref _isCopyOrder, value); }
        }
        private string _coyId;
        public string CoyId
        {
            get { return _coyId; }
            set { Set(() => CoyId, ref _coyId, value); }
        }
        /// <summary>
        /// This is a plain public delegate field, not an event. Invoking it while it is unassigned
        /// throws, so callers should check it for null first.
        /// </summary>
        public Action<ServicesForOrderResponseViewModel> ServiceSelectionChanged;

        private bool _isRecommendedOrderLineOpen;
        public bool IsRecommendedOrderLineOpen
        {
            get { return _isRecommendedOrderLineOpen; }
            set { Set(() => IsRecommendedOrderLineOpen, ref _isRecommendedOrderLineOpen, value); }
        }
        private string _vesselCertificateLogId;
        public string VesselCertificateLogId
        {
            get { return _vesselCertificateLogId; }
            set { Set(() => VesselCertificateLogId, ref _vesselCertificateLogId, value); }
        }
        private string _vesselCertificateId;
        public string VesselCertificateId
        {
            get { return _vesselCertificateId; }
            set { Set(() => VesselCertificateId, ref _vesselCertificateId, value); }
        }
        private bool _isFromCertificate;
        public bool IsFromCertificate
        {
            get { return _isFromCertificate; }
            set { Set(() => IsFromCertificate, ref _isFromCertificate, value); }
        }
        private string _parentComponentId;
        public string ParentComponentId
        {
            get { return _parentComponentId; }
            set { Set(() => ParentComponentId, ref _parentComponentId, value); }
        }
        public bool IsFromDefectManager
        {
            get { return _isFromDefectManager; }
            set { Set(() => IsFromDefectManager, ref _isFromDefectManager, value); }
        }
        private bool _isNewService;
        public bool IsNewService
        {
            get { return _isNewService; }
            set { Set(() => IsNewService, ref _isNewService, value); }
        }
        private bool _isFromCheckSpares;
        public bool IsFromCheckSpares
        {
            get { return _isFromCheckSpares; }
            set { Set(() => IsFromCheckSpares, ref _isFromCheckSpares, value); }
        }
        /// <summary>
        /// AddedPartIds starts null, and nothing here creates it, adds to it or removes duplicates.
        /// A caller must assign a list before adding IDs to it, and Cleanup leaves that list in
        /// place.
        /// </summary>
        private List<string> _addedPartIds;
        public List<string> AddedPartIds
        {
            get { return _addedPartIds; }
            set { Set(() => AddedPartIds, ref _addedPartIds, value); }
        }
        /// <summary>
        /// Assigning ParentNavigationContext goes through Set, but Cleanup nulls the field
        /// directly. Bindings on this property, and likewise on OrderLineStepNavigationContext, are
        /// therefore not told when Cleanup drops the reference.
        /// </summary>
        private INavigationContext _parentNavigationContext;
        public INavigationContext ParentNavigationContext
        {
            get { return _parentNavigationContext; }
            set { Set(() => ParentNavigationContext, ref _parentNavigationContext, value); }
        }
        /// <summary>
        /// These callback fields are public delegates that the owner assigns. Cleanup never resets
        /// them, so they keep their targets alive until this object itself is released.
        /// </summary>
        public Action<CreateCatalogItemInventoryRequest> OnMappedMarketPlaceItem;
        /// <summary>
        /// IsCatalogueId is a bool flag that is independent of the string CatalogueId and the list
        /// CatalogueIds. Setting any one of the three leaves the other two unchanged.
        /// </summary>
        private bool _isCatalogueId;
        public bool IsCatalogueId
        {
            get { return _isCatalogueId; }
            set { Set(() => IsCatalogueId, ref _isCatalogueId, value); }
        }
        /// <summary>
        /// Cleanup clears this list in place and nulls the field without notification, in the same
        /// way it handles OrderLinesRequest.
        /// </summary>
        private List<AvailableCatalogResponse> _catalogueIds;
        public List<AvailableCatalogResponse> CatalogueIds
        {
            get { return _catalogueIds; }
            set { Set(() => CatalogueIds, ref _catalogueIds, value); }
        }
        /// <summary>
        /// The delegate takes a string and a bool. What they carry is decided by whoever assigns
        /// and invokes it, because the code here only stores the delegate.
        /// </summary>
        public Action<string, bool> OnSaveNoCatalogOrderLineReason;
        /// <summary>
        /// This is a public field rather than a Set-backed property, so changing it raises no
        /// change notification and bindings will not update.
        /// </summary>
        public bool IsValidateFromCatalogue;
        private INavigationContext _orderLineStepNavigationContext;
        public INavigationContext OrderLineStepNavigationContext
        {
            get { return _orderLineStepNavigationContext; }
            set { Set(() => OrderLineStepNavigationContext, ref _orderLineStepNavigationContext, value); }
        }
        private string _catalogueId;
        public string CatalogueId
        {
            get { return _catalogueId; }
            set { Set(() => CatalogueId, ref _catalogueId, value); }
        }
        /// <summary>
        /// The setter only stores the value through Set. Cleanup neither nulls CatalogueDetails nor
        /// calls any cleanup on it.
        /// </summary>
        private CatalogueDetailsResponseViewModel _catalogueDetails;
        public CatalogueDetailsResponseViewModel CatalogueDetails
        {
            get { return _catalogueDetails; }
            set
            {
                Set(() => CatalogueDetails, ref _catalogueDetails, value);
            }
        }
        /// <summary>
        /// These are public fields and not events. An owner that assigns with = replaces any
        /// handler already attached, while += combines handlers, and any code holding this object
        /// can invoke them.
        /// </summary>
        public Action<SearchSparePartResponseViewModel> OnPartSelected;
        public Action<CreateRequisitionRequest> OnAfterSave;
        #endregion

        #region Constructor
        /// <summary>
        /// Every field is left at its default value, so strings, lists and contexts start null and
        /// flags start false. Callers set what they need through the properties afterwards.
        /// </summary>
        public OrderLineParameters(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Uses the design-time navigation context so the designer can construct the object without
        /// arguments. The sample values below are filled in only when running in design mode.
        /// </summary>
        public OrderLineParameters() : base(NavigationContext.DesignContext())
        {
            // IsInDesignMode is false at runtime. Outside the designer, this constructor therefore
            // yields an object with all defaults that still passes the design navigation context
            // to the base.
            if (IsInDesignMode)
            {
                ComponentName = "Main Engine";
                VesselId = "GLAS00000007";
                OrderNumber = "46546";
                // The designer shows this sample component. It is assigned through the
                // ComponentDetails setter, in the same way as the sample strings above.
                ComponentDetails = new ComponentSearchResponse
                {
                    ComponentName = "Main Engine",
                    Model = "6570MC-C7",
                    MakerName = "Hyundai Heavy Industries Co. Ltd",
                    SerialNo = "41016A/04/016-200",
                    IsCritical = true,
                    Designer = "Aalborg Boilers"
                };
                IsEditMode = false;
            }
        }
        #endregion
        /// <summary>
        /// Releases owned state before calling base.Cleanup. The lists are cleared and then the
        /// fields are nulled directly, which bypasses Set, so no change notification is raised for
        /// those.
        /// </summary>
        public override void Cleanup()
        {
            if (_orderlines != null)
            {
                _orderlines.Clear();
                _orderlines = null;
            }
            // ComponentDetails goes through its property setter, so bindings are notified that the
            // value became null.
            if (ComponentDetails != null)
            {
                ComponentDetails = null;
            }
            if (_orderLinesRequest != null)
            {
                _orderLinesRequest.Clear();
                _orderLinesRequest = null;
            }
            if (DefectSparesList != null)
            {
                // Unlike the field-based branches, this one uses the property: Clear runs on the
                // list the getter returns, and the null assignment then goes through Set, so
                // bindings on DefectSparesList are notified.
                DefectSparesList.Clear();
                DefectSparesList = null;
            }
            // Only the references to the navigation contexts are dropped here. The contexts
            // themselves are not cleaned up because this object does not own them.
            if (_parentNavigationContext != null)
            {
                _parentNavigationContext = null;
            }
            if (_orderLineStepNavigationContext != null)
            {
                _orderLineStepNavigationContext = null;
            }
            if (_catalogueIds != null)
            {
                _catalogueIds.Clear();
                _catalogueIds = null;
            }
            // SelectedPart is owned by this object, so it is cleaned up before its reference is
            // cleared.
            if(SelectedPart !=null)
            {
                // SelectedPart.Cleanup must run before the setter nulls the reference. If the two
                // lines were reversed, the Cleanup call would be made on null and throw.
                SelectedPart.Cleanup();
                SelectedPart = null;
            }
            // base.Cleanup runs last, after this class has released its own fields, so the
            // Set-based setters used above complete before the base class does its own cleanup.
            base.Cleanup();
        }

        /// <summary>
        /// Cleanup never touches this property or any declared after it, including the token,
        /// marketplace data and lists below. They keep their values until the object is released.
        /// </summary>
        private bool _isFinalSave;
        public bool IsFinalSave
        {
            get { return _isFinalSave; }
            set { Set(() => IsFinalSave, ref _isFinalSave, value); }
        }

        private bool _isShowAddNewPartView;
        public bool IsShowAddNewPartView
        {
            get { return _isShowAddNewPartView; }
            set { Set(() => IsShowAddNewPartView, ref _isShowAddNewPartView, value); }
        }


        /// <summary>
        /// The type is written with its full namespace because no using directive above imports
        /// EvraTo.Framework.Common.Model.Marketplace. MarketPlaceCategoryDetail below is written
        /// the same way.
        /// </summary>
        private EvraTo.Framework.Common.Model.Marketplace.BelvitoTokenResponse _belvitoToken;

        public EvraTo.Framework.Common.Model.Marketplace.BelvitoTokenResponse BelvitoToken
        {
            get { return _belvitoToken; }
            set { Set(() => BelvitoToken, ref _belvitoToken, value); }
        }

        private bool _isBelvitoCatalogAvailable;

        public bool IsBelvitoCatalogAvailable
        {
            get { return _isBelvitoCatalogAvailable; }
            set { Set(() => IsBelvitoCatalogAvailable, ref _isBelvitoCatalogAvailable, value); }
        }

        private bool _isCataloguePreSelected;

        public bool IsCataloguePreSelected
        {
            get { return _isCataloguePreSelected; }
            set { Set(() => IsCataloguePreSelected, ref _isCataloguePreSelected, value); }
        }

        private bool _isFromHotelDefect;

        public bool IsFromHotelDefect
        {
            get { return _isFromHotelDefect; }
            set { Set(() => IsFromHotelDefect, ref _isFromHotelDefect, value); }
        }

        private bool _isRequisition;

        public bool IsRequisition
        {
            get { return _isRequisition; }
            set { Set(() => IsRequisition, ref _isRequisition, value); }
        }

        private bool _addPartWithoutLocation;

        public bool AddPartWithoutLocation
        {
            get { return _addPartWithoutLocation; }
            set { Set(() => AddPartWithoutLocation, ref _addPartWithoutLocation, value); }
        }

        private bool _isItemAddedInBasket;

        public bool IsItemAddedInBasket
        {
            get { return _isItemAddedInBasket; }
            set { Set(() => IsItemAddedInBasket, ref _isItemAddedInBasket, value); }
        }

        private string _mapToInventoryViewId;

        public string MapToInventoryViewId
        {
            get { return _mapToInventoryViewId; }
            set { Set(() => MapToInventoryViewId, ref _mapToInventoryViewId, value); }
        }

        private EvraTo.Framework.Common.Model.Marketplace.MarketplaceCategoryDetail _marketPlaceCategoryDetail;

        public EvraTo.Framework.Common.Model.Marketplace.MarketplaceCategoryDetail MarketPlaceCategoryDetail
        {
            get { return _marketPlaceCategoryDetail; }
            set { Set(() => MarketPlaceCategoryDetail, ref _marketPlaceCategoryDetail, value); }
        }

        private List<EvraTo.Framework.Common.Model.Marine.PMSOrders.MarketPlaceTextResponse> _marketPlaceTexts;

        public List<EvraTo.Framework.Common.Model.Marine.PMSOrders.MarketPlaceTextResponse> MarketPlaceTexts
        {
            get { return _marketPlaceTexts; }
            set { Set(() => MarketPlaceTexts, ref _marketPlaceTexts, value); }
        }

        private List<EvraTo.Contracts.Custom.Catalogue.CatalogueDetailsResponse> _marketplaceMatchedProducts;

        public List<EvraTo.Contracts.Custom.Catalogue.CatalogueDetailsResponse> MarketplaceMatchedProducts
        {
            get { return _marketplaceMatchedProducts; }
            set { Set(() => MarketplaceMatchedProducts, ref _marketplaceMatchedProducts, value); }
        }

        /// <summary>
        /// The assigned list is stored as the same reference. Items the owner later adds to that
        /// list show through SelectedTreeHierarchy but raise nothing here, because only replacing
        /// the list goes through Set.
        /// </summary>
        private List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse> _selectedTreeHierarchy;

        public List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse> SelectedTreeHierarchy
        {
            get { return _selectedTreeHierarchy; }
            set { Set(() => SelectedTreeHierarchy, ref _selectedTreeHierarchy, value); }
        }

        private string _syaId;

        public string SyaId
        {
            get { return _syaId; }
            set { Set(() => SyaId, ref _syaId, value); }
        }

        /// <summary>
        /// Unlike the public field IsValidateFromCatalogue, this flag is a Set-backed property, so
        /// assigning it goes through the same notification path as the other properties.
        /// </summary>
        private bool _validateShipsureCatalogItemInMarketPlace;

        public bool ValidateShipsureCatalogItemInMarketPlace
        {
            get { return _validateShipsureCatalogItemInMarketPlace; }
            set { Set(() => ValidateShipsureCatalogItemInMarketPlace, ref _validateShipsureCatalogItemInMarketPlace, value); }
        }
    }
}
