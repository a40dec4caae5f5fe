/*
 * Holds the state of a vessel requisition being created, copied or edited, on top of the shared
 * CreateRequisitionRequestViewModel base, and adds the save path that sends it to the purchasing
 * data service. Most members are bindable properties whose setters go through MvvmLight's Set, so
 * views are notified only on real changes. ExecuteSave sets the edit-mode flag and, when
 * LinkedDefects has items, rebuilds the entity's defect links before calling
 * AddEditRequisitionDetail; GetSuccessSaveMessage words its message from that flag and
 * IsCopyOrder. Turning off the defect/work-order link while details are mapped prompts the user
 * and, on confirmation, marks every linked certificate, work order and defect as deleted. Cleanup
 * releases child view models and collections before handing over to the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkCertificate;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Local;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using SparePartScrollCollectionViewModel = EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition.SparePartScrollCollectionViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
	#region CreateRequisitionRequestViewModelWrapper
    /// <summary>
    /// Extends the shared requisition view model with the vessel, component, part, supplier and
    /// linked-record state used while building a requisition; members such as OrderName, PortName
    /// and VMService are inherited from the base class.
    /// </summary>
    public class CreateRequisitionRequestViewModelWrapper : EvraTo.Framework.Common.Module.ViewModelBase.CreateRequisitionRequestViewModel
    {
        #region ViewModelProperties

        private bool _isFromPurchaseBasket;
		/// <summary>
		/// Like most properties here, the setter uses MvvmLight's Set, which stores the value and
		/// raises PropertyChanged only when it differs from the current one by the default equality
		/// comparer, so assigning the same value again is silent.
		/// </summary>
		public bool IsFromPurchaseBasket
        {
            get { return _isFromPurchaseBasket; }
            set { Set(() => IsFromPurchaseBasket, ref _isFromPurchaseBasket, value); }
        }
        private EvraTo.Framework.Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel _vesselHeaderDetail;
		/// <summary>
		/// Creates reference to vessel header details
		/// </summary>  
		public EvraTo.Framework.Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                // Set returns true only for a real change, so command availability is re-evaluated
                // when a different vessel header arrives, not when the same instance is assigned
                // again.
                if (Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value))
                    RaiseCommandChanges();
            }
        }
        /// <summary>
        /// Nullable, so an absent cost stays distinct from zero; in the design-time constructor it
        /// is the sum over PartList.
        /// </summary>
        private decimal? _lastPurchaseCost;
        public decimal? LastPurchaseCost
        {
            get { return _lastPurchaseCost; }
            set
            {
                Set(() => LastPurchaseCost, ref _lastPurchaseCost, value);
            }
        }

        private string _currencyName;
        public string CurrencyName
        {
            get { return _currencyName; }
            set { Set(() => CurrencyName, ref _currencyName, value); }
        }
        /// <summary>
        /// Read through its backing field by SetMissingDetails, and cleared in Cleanup without a
        /// change notification.
        /// </summary>
        private ComponentSearchResponse _componentDetails;
        public ComponentSearchResponse ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }
        /// <summary>
        /// A plain List, so Set notifies only when the whole list is replaced; adding or removing
        /// items in place does not update bound views.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _systemAreaHierarchyList;
        public List<ComponentHierarchyResponseViewModel> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }
        private SpecialisedObservableCollection<VesselInventoryResponseWrapper> _partList;
        public SpecialisedObservableCollection<VesselInventoryResponseWrapper> PartList
        {
            get { return _partList; }
            set { Set(() => PartList, ref _partList, value); }
        }
        private OrderPreviewViewModel _orderHeaderDetail;
        public OrderPreviewViewModel OrderHeaderDetail
        {
            get { return _orderHeaderDetail; }
            set { Set(() => OrderHeaderDetail, ref _orderHeaderDetail, value); }
        }
        private SupportingDocumentsListViewModel _attachmentsList;
        public SupportingDocumentsListViewModel AttachmentsList
        {
            get { return _attachmentsList; }
            set { Set(() => AttachmentsList, ref _attachmentsList, value); }
        }
        private string _vesselName;
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        private SpecialisedObservableCollection<Lookup> _componentDetailList;
        public SpecialisedObservableCollection<Lookup> ComponentDetailList
        {
            get { return _componentDetailList; }
            set { Set(() => ComponentDetailList, ref _componentDetailList, value); }
        }
        /// <summary>
        /// Backing field for ShowHeaderOrderLinesDropdown, declared here rather than beside its
        /// property; it starts false until the property is assigned.
        /// </summary>
        private bool _showHeaderOrderLinesDropdown = false; 
        private SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel> _mappedComponentList;
        public SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel> MappedComponentList
        {
            get { return _mappedComponentList; }
            set { Set(() => MappedComponentList, ref _mappedComponentList, value); }
        }

        private Enumerations.CertificateRequired _isCertificatesRequired;
        /// <summary>
        /// Property IsCertificatesRequired
        /// </summary>
        public Enumerations.CertificateRequired IsCertificatesRequired
        {
            get { return _isCertificatesRequired; }
            set { Set(() => IsCertificatesRequired, ref _isCertificatesRequired, value); }
        }


        private string _departmentName;
		public string DepartmentName
        {
            get { return _departmentName; }
            set { Set(() => DepartmentName, ref _departmentName, value); }
        }
        private bool _isEditMode;
        public bool IsEditMode
        {
            get { return _isEditMode; }
            set { Set(() => IsEditMode, ref _isEditMode, value); }
        }
        private bool _isCopyOrder;
        public bool IsCopyOrder
        {
            get { return _isCopyOrder; }
            set { Set(() => IsCopyOrder, ref _isCopyOrder, value); }
        }

        private VesselServiceRequest _serviceDetails;
        public VesselServiceRequest ServiceDetails
        {
            get { return _serviceDetails; }
            set { Set(() => this.ServiceDetails, ref _serviceDetails, value); }
        }

        private bool _isRecommendedOrderLineOpen;
        public bool IsRecommendedOrderLineOpen
        {
            get { return _isRecommendedOrderLineOpen; }
            set { Set(() => IsRecommendedOrderLineOpen, ref _isRecommendedOrderLineOpen, value); }
        }
        private SpecialisedObservableCollection<AccessoryWorkViewModel> _accessoryWorkList;
        public SpecialisedObservableCollection<AccessoryWorkViewModel> AccessoryWorkList
        {
            get { return _accessoryWorkList; }
            set { Set(() => AccessoryWorkList, ref _accessoryWorkList, value); }
        }
        private bool _isWizardStepBack;
        public bool IsWizardStepBack
        {
            get { return _isWizardStepBack; }
            set { Set(() => IsWizardStepBack, ref _isWizardStepBack, value); }
        }

        private bool _isFromCheckSpares;
        public bool IsFromCheckSpares
        {
            get { return _isFromCheckSpares; }
            set { Set(() => IsFromCheckSpares, ref _isFromCheckSpares, value); }
        }
        private string _sparePartType;
        public string SparePartType
        {
            get { return _sparePartType; }
            set { Set(() => SparePartType, ref _sparePartType, value); }
        }
        /// <summary>
        /// Written only by SetMissingDetails in this class, and empty when nothing is missing.
        /// </summary>
        private string _missingDescription;
        public string MissingDescription
        {
            get { return _missingDescription; }
            set { Set(() => MissingDescription, ref _missingDescription, value); }
        }

        private bool _isBelvitoCatalogAvailable;
        public bool IsBelvitoCatalogAvailable
        {
            get { return _isBelvitoCatalogAvailable; }
            set { Set(() => IsBelvitoCatalogAvailable, ref _isBelvitoCatalogAvailable, value); }
        }

        /// <summary>
        /// Plain auto-property: replacing the token raises no PropertyChanged, so views bound to it
        /// are not notified.
        /// </summary>
        public EvraTo.Framework.Common.Model.Marketplace.BelvitoTokenResponse BelvitoToken { get; set; }

        /// <summary>
        /// The property has no setter; SetMarketPlaceTagText is the only member that writes this
        /// field, and it raises the change itself.
        /// </summary>
        private string _belvitoCatalogTagText;
        
        public string BelvitoCatalogTagText { get { return _belvitoCatalogTagText; } }

        /// <summary>
        /// The date format the order lines' delivery dates are written in.
        /// </summary>
        public string DateFormat => EvraTo.Framework.Common.ModuleNavigation.AccountsReceivable.Constants.ApplicationDateFormat;

        private bool _showComponentHeader;
        public bool ShowComponentHeader
        {
            get
            {
                return _showComponentHeader;
            }
            set
            {
                Set(() => ShowComponentHeader, ref _showComponentHeader, value);
            }
        }

        public bool ShowHeaderOrderLinesDropdown
        {
            get
            {
                return _showHeaderOrderLinesDropdown;
            }
            set
            {
                Set(() => ShowHeaderOrderLinesDropdown, ref _showHeaderOrderLinesDropdown, value);
            }
        }

        private SparePartScrollCollectionViewModel _selectedItemBasket;
        public SparePartScrollCollectionViewModel SelectedItemBasket
        {
            get { return _selectedItemBasket; }
            set { Set(() => SelectedItemBasket, ref _selectedItemBasket, value); }
        }

        /// <summary>
        /// Stored, not derived from PartList or any other collection in this class, so it changes
        /// only when assigned.
        /// </summary>
        private int _linesSelectedCount;
        public int LinesSelectedCount
        {
            get { return _linesSelectedCount; }
            set { Set(() => LinesSelectedCount, ref _linesSelectedCount, value); }
        }

        private ServicesForOrderResponseViewModel _selectedServiceComponent;
        public ServicesForOrderResponseViewModel SelectedServiceComponent
        {
            get { return _selectedServiceComponent; }
            set { Set(() => SelectedServiceComponent, ref _selectedServiceComponent, value); }
        }

        private string _completeNote;
        public string CompleteNote
        {
            get { return _completeNote; }
            set { Set(() => CompleteNote, ref _completeNote, value); }
        }

        private BelvitoSupplierDetailViewModel _prefferedSupplier;
        public BelvitoSupplierDetailViewModel PrefferedSupplier
        {
            get { return _prefferedSupplier; }
            set { Set(() => PrefferedSupplier, ref _prefferedSupplier, value); }
        }

        private bool _isCataloguePreSelected;
        public bool IsCataloguePreSelected
        {
            get { return _isCataloguePreSelected; }
            set { Set(() => IsCataloguePreSelected, ref _isCataloguePreSelected, value); }
        }

        private bool _hasAnyMarketPlaceOffersAvailableOnSelectedPort;
        public bool HasAnyMarketPlaceOffersAvailableOnSelectedPort
        {
            get { return _hasAnyMarketPlaceOffersAvailableOnSelectedPort; }
            set { Set(() => HasAnyMarketPlaceOffersAvailableOnSelectedPort, ref _hasAnyMarketPlaceOffersAvailableOnSelectedPort, value); }
        }

        private string _selectedPortUnCode;

        public string SelectedPortUnCode
        {
            get { return _selectedPortUnCode; }
            set { Set(() => SelectedPortUnCode, ref _selectedPortUnCode, value); }
        }

        private bool _hasMarketPlaceSuppliers;
        public bool HasMarketPlaceSuppliers
        {
            get { return _hasMarketPlaceSuppliers; }
            set { Set(() => HasMarketPlaceSuppliers, ref _hasMarketPlaceSuppliers, value); }
        }

        private bool _hasDefaultSuppliers;
        public bool HasDefaultSuppliers
        {
            get { return _hasDefaultSuppliers; }
            set { Set(() => HasDefaultSuppliers, ref _hasDefaultSuppliers, value); }
        }

        private bool _hasCatalogSuppliers;
        public bool HasCatalogSuppliers
        {
            get { return _hasCatalogSuppliers; }
            set
            {
                Set(() => HasCatalogSuppliers, ref _hasCatalogSuppliers, value);
            }
        }

        private SpecialisedObservableCollection<LinkedDefectViewModel> _linkedDefects;
        public SpecialisedObservableCollection<LinkedDefectViewModel> LinkedDefects
        {
            get { return _linkedDefects; }
            set { Set(() => LinkedDefects, ref _linkedDefects, value); }
        }
        private SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> _workOrderList;
        public SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> WorkOrderList
        {
            get { return _workOrderList; }
            set { Set(() => WorkOrderList, ref _workOrderList, value); }
        }
        private SpecialisedObservableCollection<CommonVesselCertificatePreviewViewModel> _certificateList;
        public SpecialisedObservableCollection<CommonVesselCertificatePreviewViewModel> CertificateList
        {
            get { return _certificateList; }
            set { Set(() => CertificateList, ref _certificateList, value); }
        }

        /// <summary>
        /// Compared against zero in OnIsDefectWorkOrderLinkedChanged to decide whether unlinking
        /// needs a confirmation; UnmapAllList sets it back to 0.
        /// </summary>
        private int _additionalDetailsCount;
        public int AdditionalDetailsCount
        {
            get { return _additionalDetailsCount; }
            set { Set(() => AdditionalDetailsCount, ref _additionalDetailsCount, value); }
        }
        private CatalogueHeaderDetailViewModel _catalogHeaderDetail;
        public CatalogueHeaderDetailViewModel CatalogHeaderDetail
        {
            get { return _catalogHeaderDetail; }
            set { Set(() => CatalogHeaderDetail, ref _catalogHeaderDetail, value); }
        }

        private bool _showCatalogHeaderDetail;
        public bool ShowCatalogHeaderDetail
        {
            get
            {
                return _showCatalogHeaderDetail;
            }
            set
            {
                Set(() => ShowCatalogHeaderDetail, ref _showCatalogHeaderDetail, value);
            }
        }

        private SpecialisedObservableCollection<BelvitoSupplierDetailViewModel> _marketPlaceSuppliers;
        public SpecialisedObservableCollection<BelvitoSupplierDetailViewModel> MarketPlaceSuppliers
        {
            get { return _marketPlaceSuppliers; }
            set { Set(() => MarketPlaceSuppliers, ref _marketPlaceSuppliers, value); }
        }

        #endregion ViewModelProperties

        #region Constructor

        /// <summary>
        /// isStartMarkingDirty is passed straight to the base. Storing the handler in the inherited
        /// OnIsDefectWorkOrderLinkedChangedAction is the only way the confirmation logic below is
        /// reached, since that private method is referenced nowhere else in this class.
        /// </summary>
        public CreateRequisitionRequestViewModelWrapper(EvraTo.DataServices.Shared.Contracts.Purchasing.CreateRequisitionRequest entity, INavigationContext context, bool isStartMarkingDirty = true
            ) : base(entity, context, isStartMarkingDirty)
        {
            OnIsDefectWorkOrderLinkedChangedAction = OnIsDefectWorkOrderLinkedChanged;
        }

        // Design-time constructor filled with sample data.
		public CreateRequisitionRequestViewModelWrapper()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // A single Random instance feeds the sample IDs and quantities, so each design-time
            // load shows different values.
            Random ran_object = new Random();
            this.CurrencyName = "USD";
            this.VesselName = "Alic";
            this.OrderName = "Order 1";
            this.OrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.Purchase_Order;
            this.AccountCode = "AA0183 -  SAMPLE TRADING CO (PORT CITY)";
            this.PortName = "Mumbai";
            this.ExpectedDeliveryDate = DateTime.Now.Date;
            this.OrderPriority = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority.Important;
            this.Project = "Marine";
            this.VesselId = "MUMB00008428";
            this.AttachmentsList = new SupportingDocumentsListViewModel();
            this.IsCertificatesRequired = Enumerations.CertificateRequired.Yes;
            this.OrderNotes = "Test";
            this.DepartmentName = "Medical";
            this.PortName = "Mumbai";
            this.ComponentDetails = new ComponentSearchResponse() { ComponentCode = "Comp", ComponentName = "Main Engine", ComponentPosition = "DF54", Designer = "Heavy Hundai INd ELctro EL.", MakerName = "HYUNDAI HEAVY INDUSTRIES CO. LTD", Model = "6570MC-C7", SerialNo = "DF125", IsCritical = true, WarrantyDate = DateTime.Now };
            this.SystemAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>() { new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "Main Engine" }, this.NavigationContext), new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "Cylinder Units" }, this.NavigationContext), new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() { Name = "Cylinder Cover" }, this.NavigationContext) };
            this.OrderHeaderDetail = new OrderPreviewViewModel(new EvraTo.DataServices.Shared.Contracts.Purchasing.OrderPreview() { AccountingCompanyId = "3225", OrderNumber = "90025", OrderPriority = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority.Important, OrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Pending_Procurement, OrderTitle = "Order 1", RequisitionDate = DateTime.Now, OrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.Purchase_Order, AccountId="1235" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            this.PartList = new SpecialisedObservableCollection<VesselInventoryResponseWrapper>();
            // Next(1, 5) yields 1 to 4, so with integer division 1000 / n is 1000, 500, 333 or
            // 250; IsCritical is therefore true only when 3 or 4 is drawn, and LastPurchaseCost
            // takes one of those four values, each from its own independent draw.
            this.PartList.Add(new VesselInventoryResponseWrapper(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()) { ComponentId = "CPSS00000" + ran_object.Next(100, 999), ComponentName = "Test Component " + ran_object.Next(1, 10), DrawingPosition = "PST1", EstimatedCostValue = ran_object.Next(1, 500), IsCritical = (1000 / ran_object.Next(1, 5)) < 500, MakerReferenceNumber = "GL-5478-56", MeasurUnit = "PC", MinimunStock = ran_object.Next(1, 50), PartName = "spare04", PendingOrderCount = ran_object.Next(1, 30), PlateSheetNumber = "GL - 5478 - 56", QuantityROB = ran_object.Next(1, 15), RecommendedQuantity = ran_object.Next(1, 30), VesselInventoryId = "FKAT0000000" + ran_object.Next(1, 10), OrderLineNumber = 1, ModelName = "XYZ", OperationalMinimumQuantity = ran_object.Next(1, 10), TechnicalMinimumQuantity = ran_object.Next(1, 10), QuantityRequired = ran_object.Next(1, 45), LastPurchaseCost = 1000 / ran_object.Next(1, 5), ReorderLevel = ran_object.Next(1, 8), IsDangerousGood = true });
            this.MappedComponentList = new SpecialisedObservableCollection<SearchJobMapComponentResponseViewModel>();
            this.MappedComponentList.Add(new SearchJobMapComponentResponseViewModel(new SearchJobMapComponentResponse() { ComponentName = "Main Engine", SerialNumber= "001545", Position = "poastion 1", ClassId = "Class 1", Maker = "Maker 1" }, this.NavigationContext));
            // Computed after PartList is filled; with the single sample part this equals that
            // part's LastPurchaseCostValue.
            this.LastPurchaseCost = this.PartList.Sum(x => x.LastPurchaseCostValue);
            this.ServiceDetails = new VesselServiceRequest()
            {
                VesselInventoryId = "PBEA00001476",

                /* Header Details */
                ServiceName = "Lifeboat Inspection",
                ComponentName = "Free fall Life Boat Davit Winch",

                /* Service Details */
                ServiceDescription = "Lifeboat inspection-\r\n" +
"1 GENERAL\r\n" +
"1.1  Any inspection, servicing and repair should be carried out according to the system for inspection and services developed by the manufacturer.\r\n" +
"1.2  A full set of maintenance manuals and associated documentation issued by the manufacturer should be available on board for use in all operation involved in the inspection, maintenance, adjustment and re-setting of the lifeboat and associated equipment, such as davits and release gear.\r\n" +
"1.3  The manufacturer’s system for inspection and service should include the following items as a minimum.\r\n" +
"2  THOROUGH EXAMINATION\r\n" +
"2.1 As items listed in checklists for the weekly/monthly inspections also form the first part  of the thorough examination, the inspection of these items should be performed by the  ships’ crew in the presence of the manufacturer’s representative or a person appropriately    trained and certified by the manufacturer for the work to be done.\r\n" +
"2.2 Inspection and maintenance records of inspections and routine maintenance carried out by the ship’s crew and the applicable certificated for the launching appliances and equipment should be available.\r\n" +
"2.3 Repairs and replacement of parts should be carried out in accordance with the manufacturer’s requirement and standards.\r\n" +
"Lifeboat\r\n" +
"2.4  The following items should be examined and checked for satisfactory condition and operation:\r\n" +
"1 condition of lifeboat structure including fixed and loose equipment;\r\n" +
"2 engine and propulsion system;\r\n" +
"3 sprinkler system, where fitted;\r\n" +
"4 air supply system, where fitted;\r\n" +
"5 maneuvering system;\r\n" +
"6 power supply system; and\r\n" +
"7 bailing system."
            };
           
            this.AccessoryWorkList = new SpecialisedObservableCollection<AccessoryWorkViewModel>();
            AccessoryWorkList.Add(new AccessoryWorkViewModel(new EvraTo.DataServices.Shared.Contracts.Common.TableAttribute(), EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false) { AttributeName ="Staging", AttributeDescription="Staging" });
        }

        #endregion Constructor

        #region Private/Internal Methods

        /// <summary>
        /// Builds MissingDescription into one sentence from the Model and SerialNo of
        /// ComponentDetails plus the caller's IsMakerNull flag. The result is empty when nothing is
        /// missing. When ComponentDetails is null, only the maker reference can be reported.
        /// </summary>
        public void SetMissingDetails(bool IsMakerNull)
        {
            // Reset first so text from a previous call never carries over.
            MissingDescription = "";
            if (_componentDetails != null && string.IsNullOrWhiteSpace(_componentDetails.Model))
            {
                MissingDescription = "Missing details can delay the order delivery process.\nIt is highly recommended to update Model No.";
            }
            if (_componentDetails != null && string.IsNullOrWhiteSpace(_componentDetails.SerialNo))
            {
                // The separator depends on IsMakerNull: when the maker reference will follow,
                // Serial No. is joined with a comma so the maker clause takes the final "and".
                // Example: Model and Serial missing with the maker present gives "...update Model
                // No. and Serial No."; all three missing gives "...update Model No., Serial No.
                // and Maker's Ref No.".
                MissingDescription = string.IsNullOrWhiteSpace(MissingDescription) ? "Missing details can delay the order delivery process.\nIt is highly recommended to update Serial No." : (IsMakerNull ? MissingDescription + ", Serial No." : MissingDescription + " and Serial No.");
            }
            // When nothing else is missing, the maker reference opens the sentence itself;
            // otherwise it is appended with "and". With IsMakerNull false the text is left as it
            // was.
            MissingDescription = (string.IsNullOrWhiteSpace(MissingDescription) && IsMakerNull) ? "Missing details can delay the order delivery process.\nIt is highly recommended to update  Maker's Ref No." : (IsMakerNull ? MissingDescription + " and Maker's Ref No." : MissingDescription);
            // The closing phrase is added only when something was reported, so a component whose
            // Model, SerialNo and maker reference are all present ends with an empty string.
            MissingDescription = !string.IsNullOrWhiteSpace(MissingDescription) ? (MissingDescription + " before creating the requisition.") : "";
        }

        /// <summary>
        /// Writes the backing field directly and raises the property change manually, because
        /// BelvitoCatalogTagText has no setter.
        /// </summary>
        public void SetMarketPlaceTagText(string marketPlaceTagText) 
        {
            _belvitoCatalogTagText = marketPlaceTagText;
            this.RaisePropertyChanged(() => this.BelvitoCatalogTagText);
        }

        protected override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Prompts only when the link flag has been turned off while AdditionalDetailsCount is
        /// above zero; turning it on, or off with nothing mapped, does nothing.
        /// </summary>
        private void OnIsDefectWorkOrderLinkedChanged()
        {
            if (AdditionalDetailsCount > 0 && !IsDefectWorkOrderLinked)
            {
                // The user's answer is handled in the callback passed to Confirm, not in this
                // method's own flow.
                VMService.DialogService.Confirm("You have additional details mapped do you want to unmap all?", (obj) =>
                {
                    // GetValueOrDefault treats a null answer like No, so the mappings are kept and
                    // the link flag is restored.
                    if (obj.GetValueOrDefault())
                    {
                        UnmapAllList();
                    }
                    else
                    {
                        // Restoring the flag undoes the user's unlink; because the flag is now
                        // true, the condition above no longer holds, so this handler would not
                        // prompt again for that value.
                        IsDefectWorkOrderLinked = true;
                    }
                });
            }
        }

        /// <summary>
        /// Sets IsDeleted on the items instead of removing them, so they stay in their collections.
        /// For defects, ExecuteSave turns deleted items that already carry a DrqId into removal
        /// requests.
        /// </summary>
        private void UnmapAllList()
        {
            // The Any checks only skip the loop when every item is already deleted; the end state
            // is the same either way.
            if (CertificateList != null && CertificateList.Any(x => x.IsDeleted != true))
            {
                CertificateList.ForEach(x => x.IsDeleted = true);
            }
            if (WorkOrderList != null && WorkOrderList.Any(x => x.IsDeleted == false))
            {
                WorkOrderList.ForEach(x => x.IsDeleted = true);
            }
            if (LinkedDefects != null && LinkedDefects.Any(x => x.IsDeleted == false))
            {
                LinkedDefects.ForEach(x => x.IsDeleted = true);
            }
            // Zeroing the count keeps a later unlink from prompting while nothing is mapped.
            AdditionalDetailsCount = 0;
        }
        #endregion Private/Internal Methods

        #region IDisposable
        /// <summary>
        /// Releases children in turn: each non-null child view model or collection listed here gets
        /// its own Cleanup before its reference is dropped, and base.Cleanup runs last, after all
        /// of them.
        /// </summary>
        public override void Cleanup()
        {

            // Backing fields are cleared directly, bypassing Set, so no PropertyChanged is raised
            // during teardown. SystemAreaHierarchyList is the exception: it is cleared and reset
            // through its property, which does notify.
            if (_componentDetails != null)
            {
                _componentDetails = null;
            }
            if (SystemAreaHierarchyList != null)
            {
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }
            if (_partList != null)
            {
                _partList.Cleanup();
                _partList = null;
            }
            if (_attachmentsList != null)
            {
                _attachmentsList.Cleanup();
                _attachmentsList = null;
            }
            if (_componentDetailList != null)
            {
                _componentDetailList.Cleanup();
                _componentDetailList = null;
            }
            if(_serviceDetails != null)
            {
                _serviceDetails = null;
            }
            if(_accessoryWorkList != null)
            {
                _accessoryWorkList.Cleanup();
                _accessoryWorkList = null;
            }
            if (_selectedItemBasket != null)
            {
                _selectedItemBasket.Cleanup();
                _selectedItemBasket = null;
            }
            if (_linkedDefects != null)
            {
                _linkedDefects.Cleanup();
                _linkedDefects = null;
            }
            if (_workOrderList != null)
            {
                _workOrderList.Cleanup();
                _workOrderList = null;
            }
            if (_certificateList != null)
            {
                _certificateList.Cleanup();
                _certificateList = null;
            }
            if (_catalogHeaderDetail != null)
            {
                _catalogHeaderDetail.Cleanup();
                _catalogHeaderDetail = null;
            }
            if (_marketPlaceSuppliers != null)
            {
                _marketPlaceSuppliers.Cleanup();
                _marketPlaceSuppliers = null;
            }
            base.Cleanup();
        }

        #endregion IDisposable

        #region Async Task

        /// <summary>
        /// Prepares the entity and sends it to AddEditRequisitionDetail with RefetchAfterSave set.
        /// Returns the service's response, or null if the call is cancelled; other exceptions from
        /// the data service are not caught here and reach the caller.
        /// </summary>
        protected override async Task<UpdateResponse<EvraTo.DataServices.Shared.Contracts.Purchasing.CreateRequisitionRequest>> ExecuteSave(EvraTo.DataServices.Shared.Contracts.Purchasing.CreateRequisitionRequest entity, CancellationToken token)
        {
            UpdateResponse<EvraTo.DataServices.Shared.Contracts.Purchasing.CreateRequisitionRequest> result = null;

            // Writes the field rather than the property, so IsEditMode changes without a
            // PropertyChanged notification. A requisition that already has an OrderId counts as an
            // edit, one without it as new. GetSuccessSaveMessage reads this value.
            _isEditMode = entity == null || entity.OrderId != null;
            // LinkDefects is replaced only when LinkedDefects has items; with a null or empty
            // collection, whatever the entity already carries is sent unchanged.
            if (LinkedDefects != null && LinkedDefects.Any())
            {
                entity.LinkDefects = new List<LinkedDefectRequisitionRequest>();
                foreach (LinkedDefectViewModel x in LinkedDefects)
                {
                    // Only changes are sent: a live defect with no DrqId is a new link, and a
                    // deleted one with a DrqId is a removal. Live existing links and new links
                    // removed before saving are left out. A live item whose DrqId is an empty
                    // string matches neither test and is left out too.
                    if (x.DrqId == null && !x.IsDeleted)
                    {
                        entity.LinkDefects.Add(new LinkedDefectRequisitionRequest()
                        {
                            DwoId = x.DwoId,
                            DrqId = x.DrqId,
                            OrderId = entity.OrderId,
                            IsDeleted=x.IsDeleted
                        });

                    }
                    else if (!String.IsNullOrEmpty(x.DrqId) && x.IsDeleted)
                    {
                        entity.LinkDefects.Add(new LinkedDefectRequisitionRequest()
                        {
                            DwoId = x.DwoId,
                            DrqId = x.DrqId,
                            OrderId = entity.OrderId,
                            IsDeleted=x.IsDeleted
                        });
                    }
                }
            }
            try
            {
                var request = new EvraTo.Framework.Common.Model.Purchasing.AddEditRequisitionDetailRequest() { Item = entity, RefetchAfterSave = true };

                result = await VMService.DataService.PurchasingDataserviceAPI.AddEditRequisitionDetail(request, token);
            }
            catch (OperationCanceledException)
            {
               
            }
            // After a cancellation the result is still null, so a null response means the save did
            // not complete.
            return result;
        }

        /// <summary>
        /// Picks one message by priority: edit over copy, and copy over a new requisition; a null
        /// entity yields an empty string. Example: a new requisition with AccountingCompanyId 3225
        /// and OrderNumber 90025 gives "Requisition created successfully. A new requisition 3225 -
        /// 90025 has been created."
        /// </summary>
        protected override string GetSuccessSaveMessage(EvraTo.DataServices.Shared.Contracts.Purchasing.CreateRequisitionRequest entity)
        {
            string message = string.Empty;
            if (entity != null)
            {
                if(IsEditMode)
                {
                    message = "Order edited successfully.";
                }
                else if (IsCopyOrder)
                {
                    message = string.Format("Order copied successfully. A new requisition {0} - {1} has been created.", entity.AccountingCompanyId, entity.OrderNumber);
                }
                else {
                    message = string.Format("Requisition created successfully. A new requisition {0} - {1} has been created.",
                    entity.AccountingCompanyId, entity.OrderNumber);
                }
            }

            return message;
        }

        #endregion Async Task

        private bool _isApplicableForDryDock;

        public bool IsApplicableForDryDock
        {
            get { return _isApplicableForDryDock; }
            set { Set(() => IsApplicableForDryDock, ref _isApplicableForDryDock, value); }
        }

        /// <summary>
        /// The setter only raises PropertyChanged; it does not call
        /// OnIsDefectWorkOrderLinkedChanged, which runs only through the delegate registered in the
        /// constructor.
        /// </summary>
        private bool _isDefectWorkOrderLinked;

        public bool IsDefectWorkOrderLinked
        {
            get { return _isDefectWorkOrderLinked; }
            set { Set(() => IsDefectWorkOrderLinked, ref _isDefectWorkOrderLinked, value); }
        }
    }
	#endregion CreateRequisitionRequestViewModelWrapper
}
