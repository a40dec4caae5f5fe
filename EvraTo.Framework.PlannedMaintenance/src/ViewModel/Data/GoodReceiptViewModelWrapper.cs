/*
 * Holds the state of a goods receipt for a purchase order as bindable properties layered on the
 * GoodReceiptViewModel base: order header, vessel, component, part lines, feedback ratings,
 * attachments, service details and port. Every settable property goes through Set, so bound views
 * are notified when a value changes. ExecuteSave overrides the base save hook and sends the
 * GoodReceipt entity to the purchasing data service. NavigateVesselCommand opens the vessel item
 * for the current vessel id, and changing VesselHeaderDetail refreshes command state through
 * RaiseCommandChanges. Cleanup releases each child view model and then lets the base class tear
 * itself down.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using System.Threading;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations;
using System.ComponentModel;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddGoodsReceipt;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.ManagedEnumerations.Agent.CheckIn;
using EvraTo.Framework.Common.Model.Approval;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Net.Http;
using System.Net.Http.Headers;
using EvraTo.Framework.Common.Model.Document;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Adds the planned maintenance fields to the shared goods receipt view model; the entity,
    /// navigation context and dirty-marking flag are handed to the base constructor.
    /// </summary>
    public class GoodReceiptViewModelWrapper : Common.Module.ViewModelBase.GoodReceiptViewModel
    {
        #region Private Members

        private bool _trackSerialNumber;
        private bool _isForCloud;
        private string _comments;
        private List<ComponentHierarchyResponseViewModel> _systemAreaHierarchyList;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private OrderPreviewViewModel _orderHeaderDetail;
        private ComponentSearchResponse _componentDetails;
        private string _vesselId;
        private string _vesselName;
        private string _componentName;
        private PurchaseOrderType _orderType;
        private SupportingDocumentsListViewModel _attachmentsList;
        private bool _isForSave;
        /// <summary>
        /// Part lines of the receipt, one wrapper per order line; the whole collection is released
        /// through its own Cleanup when this view model is cleaned up.
        /// </summary>
        private SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper> _partList;
        private int _packingQualityRatings;
        private int _documentationRatings;
        private bool _isWizardStepBack;
        private DateTime? _requestedDate;
        private string _receiptNotes;
        /// <summary>
        /// Feedback rows for the receipt; each row carries its own IsRating flag, which separates
        /// rated rows from free comment rows.
        /// </summary>
        private SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper> _ratingList;
        private string _orderId;
        private DateTime? _lastReceivedDate;
        private string _lastReceivedPort;
        private VesselServiceRequest _serviceDetails;
        private bool? _orderCertificateRequired;
        private PortLookupWrapper _selectedPort;
        /// <summary>
        /// Backing field for the lazily built command; it stays null until NavigateVesselCommand is
        /// first read, and Cleanup resets it to null.
        /// </summary>
        private RelayCommand _navigateVesselCommand;

        #endregion
        #region Public Properties

        public bool TrackSerialNumber
        {
            get { return _trackSerialNumber; }
            set
            {
                Set(() => TrackSerialNumber, ref _trackSerialNumber, value);
            }
        }

        public string Comments
        {
            get { return _comments; }
            set
            {
                Set(() => Comments, ref _comments, value);
            }
        }

        public List<ComponentHierarchyResponseViewModel> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set
            {
                Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                // Set returns true only when the stored value actually changed, so command states
                // are re-evaluated on a real change and not when the same header is assigned
                // again.
                if (Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public OrderPreviewViewModel OrderHeaderDetail
        {
            get { return _orderHeaderDetail; }
            set
            {
                Set(() => OrderHeaderDetail, ref _orderHeaderDetail, value);
            }
        }

        public ComponentSearchResponse ComponentDetails
        {
            get { return _componentDetails; }
            set
            {
                Set(() => ComponentDetails, ref _componentDetails, value);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        public string ComponentName
        {
            get { return _componentName; }
            set
            {
                Set(() => ComponentName, ref _componentName, value);
            }
        }

        public PurchaseOrderType OrderType
        {
            get { return _orderType; }
            set
            {
                Set(() => OrderType, ref _orderType, value);
            }
        }

        public SupportingDocumentsListViewModel AttachmentsList
        {
            get { return _attachmentsList; }
            set
            {
                Set(() => AttachmentsList, ref _attachmentsList, value);
            }
        }

        public bool IsForSave
        {
            get { return _isForSave; }
            set
            {
                Set(() => IsForSave, ref _isForSave, value);
            }
        }

        public SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper> PartList
        {
            get { return _partList; }
            set
            {
                Set(() => PartList, ref _partList, value);
            }
        }

        public int PackingQualityRatings
        {
            get { return _packingQualityRatings; }
            set
            {
                Set(() => PackingQualityRatings, ref _packingQualityRatings, value);
            }
        }

        public int DocumentationRatings
        {
            get { return _documentationRatings; }
            set
            {
                Set(() => DocumentationRatings, ref _documentationRatings, value);
            }
        }


        public bool IsWizardStepBack
        {
            get { return _isWizardStepBack; }
            set
            {
                Set(() => IsWizardStepBack, ref _isWizardStepBack, value);
            }
        }

        public DateTime? RequestedDate
        {
            get { return _requestedDate; }
            set
            {
                Set(() => RequestedDate, ref _requestedDate, value);
            }
        }

        public string ReceiptNotes
        {
            get { return _receiptNotes; }
            set
            {
                Set(() => ReceiptNotes, ref _receiptNotes, value);
            }
        }

        public SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper> RatingList
        {
            get { return _ratingList; }
            set
            {
                Set(() => RatingList, ref _ratingList, value);
            }
        }

        public string OrderId
        {
            get { return _orderId; }
            set
            {
                Set(() => OrderId, ref _orderId, value);
            }
        }

        public DateTime? LastReceivedDate
        {
            get { return _lastReceivedDate; }
            set
            {
                Set(() => LastReceivedDate, ref _lastReceivedDate, value);
            }
        }

        public string LastReceivedPort
        {
            get { return _lastReceivedPort; }
            set
            {
                Set(() => LastReceivedPort, ref _lastReceivedPort, value);
            }
        }

        public VesselServiceRequest ServiceDetails
        {
            get { return _serviceDetails; }
            set
            {
                Set(() => this.ServiceDetails, ref _serviceDetails, value);
            }
        }

        public bool? OrderCertificateRequired
        {
            get { return _orderCertificateRequired; }
            set
            {
                Set(() => OrderCertificateRequired, ref _orderCertificateRequired, value);
            }
        }

        /// <summary>
        /// Computed from OrderType on each read and never stored; for example, OrderType Service
        /// gives true and SPR gives false.
        /// </summary>
        public bool IsService
        {
            get
            {
                return OrderType == PurchaseOrderType.Service;
            }
        }

        public PortLookupWrapper SelectedPort
        {
            get { return _selectedPort; }
            set
            {
                Set(() => SelectedPort, ref _selectedPort, value);
            }
        }

        /// <summary>
        /// Built on first read and reused after that; the RelayCommand is created without a
        /// can-execute predicate, so NavigateVessel checks the vessel id itself when it runs.
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            get
            {
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        #endregion
        #region Constructors
        /// <summary>
        /// The entity, context and isStartMarkingDirty go straight to the base constructor;
        /// isForCloud is kept in _isForCloud.
        /// </summary>
        public GoodReceiptViewModelWrapper(GoodReceipt entity, INavigationContext context, bool isStartMarkingDirty = true, bool isForCloud = false) : base(entity, context, isStartMarkingDirty)
        {
            _isForCloud = isForCloud;

        }       

        /// <summary>
        /// Builds on a design navigation context. Outside design mode every property keeps its
        /// default. In design mode the vessel, component, hierarchy, order header, ratings, service
        /// details and part lines are filled with fixed values so the view renders populated.
        /// </summary>
        public GoodReceiptViewModelWrapper() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                this.VesselId = "MUMB00008428";
                this.VesselName = "Alic";
                this.ComponentDetails = new ComponentSearchResponse()
                {
                    ComponentCode = "Comp",
                    ComponentName = "Main Engine",
                    ComponentPosition = "DF54",
                    Designer = "Heavy Hundai INd ELctro EL.",
                    MakerName = "HYUNDAI HEAVY INDUSTRIES CO. LTD",
                    Model = "6570MC-C7",
                    SerialNo = "DF125",
                    IsCritical = true,
                    WarrantyDate = DateTime.Now,
                };

                this.SystemAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>()
                {                  
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse(){ Name = "Main Engine" }, NavigationContext.DesignContext()),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse(){ Name = "Cylinder Units" }, NavigationContext.DesignContext()),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse(){ Name = "Cylinder Cover" }, NavigationContext.DesignContext()),
                };
                // The header view model wraps an OrderPreview contract together with its own
                // design context, like the other child view models built here.
                this.OrderHeaderDetail = new OrderPreviewViewModel(new OrderPreview()
                {
                    AccountingCompanyId = "3225",
                    OrderNumber = "90025",
                    OrderPriority = PurchaseOrderPriority.Routine,
                    OrderStatus = PurchaseOrderStatus.StockUpdated,
                    OrderTitle = "Order 1",
                    RequisitionDate = DateTime.Now,
                    OrderType = PurchaseOrderType.SPR,
                    AccountId = "1235"
                }, NavigationContext.DesignContext());

                // Two rows are marked as ratings and one as a comment through IsRating. They use
                // the context-only constructor, so no rating validation is attached to them.
                this.RatingList = new SpecialisedObservableCollection<GoodReceiptsFeedbackViewModelWrapper>()
                {
                    new GoodReceiptsFeedbackViewModelWrapper(NavigationContext.DesignContext()){ FeedbackTypeId = "GlS000005", FeedbackType = "Packing",  OrderRating = 3, IsRating= true},
                    new GoodReceiptsFeedbackViewModelWrapper(NavigationContext.DesignContext()){ FeedbackTypeId = "GlS000006", FeedbackType = "Documentation",  OrderRating = 4, IsRating = true},
                    new GoodReceiptsFeedbackViewModelWrapper(NavigationContext.DesignContext()){ FeedbackTypeId = "GlS000007", FeedbackType = "Comment", IsRating= false},
                };


                this.ServiceDetails = new VesselServiceRequest()
                {
                    VesselInventoryId = "PBEA00001476",
                    ServiceName= "Lifeboat Inspection",
                    ComponentName ="Free fall Life Boat Davit Winch",
                    ServiceDescription ="Lifeboat inspection-\r\n1 GENERAL\r\n1.1  Any inspection, servicing and repair should be carried out according to the system for inspection and services developed by the manufacturer.\r\n1.2  A full set of maintenance manuals and associated documentation issued by the manufacturer should be available on board for use in all operation involved in the inspection, maintenance, adjustment and re-setting of the lifeboat and associated equipment, such as davits and release gear.\r\n1.3  The manufacturer’s system for inspection and service should include the following items as a minimum.\r\n2  THOROUGH EXAMINATION\r\n2.1 As items listed in checklists for the weekly/monthly inspections also form the first part  of the thorough examination, the inspection of these items should be performed by the  ships’ crew in the presence of the manufacturer’s representative or a person appropriately    trained and certified by the manufacturer for the work to be done.\r\n2.2 Inspection and maintenance records of inspections and routine maintenance carried out by the ship’s crew and the applicable certificated for the launching appliances and equipment should be available.\r\n2.3 Repairs and replacement of parts should be carried out in accordance with the manufacturer’s requirement and standards.\r\nLifeboat\r\n2.4  The following items should be examined and checked for satisfactory condition and operation:\r\n1 condition of lifeboat structure including fixed and loose equipment;\r\n2 engine and propulsion system;\r\n3 sprinkler system, where fitted;\r\n4 air supply system, where fitted;\r\n5 maneuvering system;\r\n6 power supply system; and\r\n7 bailing system."
                };
                // Two part lines with received and damaged quantities and empty location
                // collections, both selected and enabled for receipt.
                this.PartList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper>()
                {
                    new GoodReceiptDetailResponseViewModelWrapper()
                    {
                        OrderLineNumber = 1,
                        ComponentName = "Main Engine",
                        PartName = "Piston with Piston Rings",
                        MakerRefNo = "23556",
                        DrawingPosition = "DF 888",
                        PlateSheetNo = "P90103-0008",
                        VivId="PHOA00000390",
                        ReceivedQty=6,
                        Unit="PCS",
                        DamagedQuantity= 2,
                        IsSelect =true,
                        IsGoodsReceiptEnable = true,
                        LocationList = new SpareLocationEditableCollection()
                    },
                    new GoodReceiptDetailResponseViewModelWrapper()
                    {
                        OrderLineNumber = 2,
                        ComponentName = "Main Engine",
                        PartName = "Piston with Piston Rings",
                        MakerRefNo = "23556",
                        DrawingPosition = "UT 866",
                        PlateSheetNo = "P90103-0008",
                        VivId="PHOA00000391",
                        ReceivedQty=6,
                        Unit="PCS",
                        DamagedQuantity= 1,
                        IsSelect =true,
                        IsGoodsReceiptEnable = true,
                        LocationList = new SpareLocationEditableCollection()
                    }
                };
                this.OrderCertificateRequired = false;
                // Setting OrderType to Service makes IsService read true in design mode.
                this.OrderType = PurchaseOrderType.Service;
                this.ReceiptNotes = "Received";
            }
        }
        #endregion

        #region Protected Overrides
        /// <summary>
        /// Wraps the entity in a GoodReceiptRequest and awaits SaveReceiptOfOrder on the purchasing
        /// data service, passing the cancellation token through. Returns the service's response, or
        /// null if the operation is cancelled.
        /// </summary>
        protected override async Task<UpdateResponse<GoodReceipt>> ExecuteSave(GoodReceipt entity, CancellationToken token)
        {
            // Starts as null so that a cancelled call still has a value to return.
            UpdateResponse<GoodReceipt> result = null;
            try
            {
                GoodReceiptRequest request = new GoodReceiptRequest()
                {
                    Item = entity,
                    RefetchAfterSave = true
                };
                result = await VMService.DataService
                    .PurchasingDataserviceAPI.SaveReceiptOfOrder(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            // Null here means the save was cancelled; any other exception from the service is not
            // caught and reaches the caller.
            return result;
        }
        /// <summary>
        /// Adds the vessel navigation command to the base command refresh. Reading the property
        /// creates the command on first use, so this call also instantiates it.
        /// base.RaiseCommandChanges runs afterwards so the base commands are refreshed as well.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if(NavigateVesselCommand!=null)
            {
                NavigateVesselCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// The same fixed text is returned whatever the saved entity contains.
        /// </summary>
        protected override string GetSuccessSaveMessage(GoodReceipt entity)
        {
            return "Goods Receipt added successfully.";
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Repeats the vessel id check because the command has no can-execute predicate. With an id
        /// that is null, empty or only spaces nothing happens; otherwise the module navigation
        /// service opens the vessel listing item for that id.
        /// </summary>
        private void NavigateVessel()
        {
            if (CanNavigateVessel())
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(_vesselId);
            }
        }

        /// <summary>
        /// True only for an id with at least one non-whitespace character; for example, "" and "
        /// " both give false, while "V1" gives true.
        /// </summary>
        private bool CanNavigateVessel()
        {
            return !string.IsNullOrWhiteSpace(_vesselId);
        }
        #endregion

        /// <summary>
        /// Releases children one at a time. View models and collections get their own Cleanup
        /// before their field is nulled, the hierarchy list is cleared, and plain data objects are
        /// simply dropped. Fields are written directly, bypassing Set, so no change notifications
        /// fire during teardown. base.Cleanup runs last, after this wrapper's own references are
        /// gone.
        /// </summary>
        public override void Cleanup()
        {
            if (_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList.Clear();
                _systemAreaHierarchyList = null;
            }
            if(_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_orderHeaderDetail != null)
            {
                _orderHeaderDetail.Cleanup();
                _orderHeaderDetail = null;
            }
            if (_componentDetails != null)
            {
                _componentDetails = null;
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
            if(_ratingList!=null)
            {
                _ratingList.Cleanup();
                _ratingList = null;
            }
            if(_serviceDetails != null)
            {
                _serviceDetails = null;
            }
            if (_selectedPort != null)
            {
                _selectedPort.Cleanup();
                _selectedPort = null;
            }
            // Once this is null, a later read of NavigateVesselCommand would build a new command.
            _navigateVesselCommand = null;
            base.Cleanup();
        }
    }
}
