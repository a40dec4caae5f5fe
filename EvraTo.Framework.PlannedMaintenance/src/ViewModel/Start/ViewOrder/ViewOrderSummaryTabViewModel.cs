/*
 * Backs the summary tab of a purchase order view. It loads the order's preview, summary,
 * component, freight, delivery, accessory-work, feedback and tracker data from the purchasing and
 * vessel data services and exposes them as bindable properties and visibility flags. Refresh
 * stores the incoming parameter and starts GetDetail, which cancels any earlier load and then runs
 * two waves of parallel fetches on one shared cancellation token; the second wave reads the stage,
 * status and delivery data set by the first. The private _stage and _orderStatus fields are taken
 * from the loaded preview and decide most computed flags and which optional fetches run. A bool
 * message under the "VesselOrderDetail" token reloads only the summary details, and mapped defects
 * are loaded on demand by a command.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
using PurchaseOrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
    /// <summary>
    /// Tab view model keyed "SUMMARY" and refreshed with a ViewOrderParamters value. Every load
    /// method below reads the identifiers captured by the constructor, so one instance always shows
    /// the same order; Refresh changes only the parameter-derived details.
    /// </summary>
    public class ViewOrderSummaryTabViewModel : TabItemViewModel<ViewOrderParamters>
    {
        #region private and public fields

        #region Private

        /// <summary>
        /// Set once in the constructor from the header's OrderId. It is the only key for the
        /// feedback lookup and is never updated by a reload, so it stays null when no header was
        /// given.
        /// </summary>
        private string _orderId;
        /// <summary>
        /// Last parameter passed to Refresh. ParameterDetails is rebuilt from its priority and
        /// status, and SetupOrderTrackerDetail reads that status to decide which tracker steps get
        /// dates.
        /// </summary>
        private ViewOrderParamters _paramter;
        /// <summary>
        /// Statuses that make IsExpectedOrderStatus true, either as the current delivery status or
        /// as the previous status of an amended or on-hold order. The field is protected, so a
        /// derived tab can change the set before loads run.
        /// </summary>
        protected List<PurchaseOrderStatus> _expectedStatusList = new List<PurchaseOrderStatus>()
        {
             PurchaseOrderStatus.POAckByVessel
            ,PurchaseOrderStatus.POAcknowledged
            ,PurchaseOrderStatus.POSentToSSC
            ,PurchaseOrderStatus.Confirmed
        };
        /// <summary>
        /// Messenger token for tab-switch messages. SelectSelectedTab sends the chosen tab under
        /// this token, so only recipients registered with the same token receive it.
        /// </summary>
        private string _parentId;
        private string _vesselId;
        /// <summary>
        /// The accounting company and order number together identify the order in every purchasing
        /// request made here. GetDetail fetches nothing unless both are non-blank.
        /// </summary>
        private string _accountingCompanyId;
        private string _orderNumber;
        /// <summary>
        /// When this is blank, GetComponentDetail skips its request and ComponentDetail keeps
        /// whatever it held before.
        /// </summary>
        private string _componentId;
        private string _systemAreaId;
        /// <summary>
        /// Fixed tab values exposed read-only through Notes and Memos. Nothing in this class
        /// reassigns them.
        /// </summary>
        private VesselOrderTabs _notes = VesselOrderTabs.Notes;
        private VesselOrderTabs _memos = VesselOrderTabs.Memos;
        /// <summary>
        /// Null until GetOrderDetail receives a detail. Only a returned detail updates it, so a
        /// cancelled or empty reload leaves the previous order's status in place, and every flag
        /// and branch that reads it sees that older value.
        /// </summary>
        protected PurchaseOrderStatus? _orderStatus;
        /// <summary>
        /// Working list that both defect loaders append to. ShowMappedDefects replaces it before
        /// each load, and InitialiseMappedDefects publishes it, sorted, as MappedDefects.
        /// </summary>
        private List<LinkedDefectViewModel> _defectList;
        private DateTime? _receivedDate;
        private string _receivedPort;
        private SpecialisedObservableCollection<AccessoryWorkViewModel> _accessoryWorkList;
        private VesselServiceRequest _serviceDetails;
        private bool _isServiceOrder;
        private SpecialisedObservableCollection<GoodReceiptsFeedback> _feedbackRatingsList;
        private OrderSummaryDetails _parameterDetails;
        private BaseTrackerCollection _orderTrackList;
        private SummaryPurchaseOrderDetailsViewModel _details;
        private OrderPreviewViewModel _orderPreviewDetail;
        private ComponentSearchResponseViewModel _componentDetail;
        /// <summary>
        /// Null until a detail arrives. FreightManaged enables the freight fetch and
        /// IsFreightDetailVisible, and Delivery enables the pick-up lookup. Either one shows the
        /// deliveries section and allows feedback to load.
        /// </summary>
        private PurchaseOrderStage? _stage;
        private SummaryPurchaseOrderFreightCargoViewModel _freightOrderDetails;
        /// <summary>
        /// Written only at the end of GetOrderDeliveriDetails, from the freshly loaded
        /// DeliveryDetail.
        /// </summary>
        private bool _isExpectedOrderStatus;
        private PurchaseOrderSummaryDeliveryDetail _deliveryDetail;
        private OrderPickUpFromDetails _pickUpFromDetail;
        private OrderTrackerDetailViewModel _orderTrackerData;
        /// <summary>
        /// Header handed to the constructor and kept for the whole lifetime of the tab. It is
        /// separate from _orderPreviewDetail, which each load replaces, and it supplies the order
        /// and vessel ids for the defect lookups.
        /// </summary>
        private OrderPreviewViewModel _orderHeaderDetails;
        /// <summary>
        /// Cleared by OnNavigatingViewDefects when a listed defect navigates away; nothing else
        /// here sets it.
        /// </summary>
        private bool _isOpen;
        private bool _isMappedDefectsLoading;
        private SpecialisedObservableCollection<LinkedDefectViewModel> _mappedDefects;
        /// <summary>
        /// Written through the field in GetVesselOrderDetail, so that method raises the change
        /// itself.
        /// </summary>
        private bool _isMDWarningVisible;
        /// <summary>
        /// Backing value for the read-only ShowPriorityReason. Only GetOrderDetail writes it.
        /// </summary>
        private bool _showPriorityReason;
        /// <summary>
        /// Both commands are created lazily on first read and set to null again in Cleanup.
        /// </summary>
        private RelayCommand<VesselOrderTabs> _setSelectedTabCommand;
        private RelayCommand _showMappedDefectsCommand;
        #endregion
        #region Public

        /// <summary>
        /// Seeded from the header in the constructor. No load in this class updates it afterwards.
        /// </summary>
        public DateTime? ReceivedDate
        {
            get
            {
                return _receivedDate;
            }
            set
            {
                // MvvmLight's Set assigns the field and raises PropertyChanged only when the new
                // value differs, and returns whether it did so.
                Set(() => ReceivedDate, ref _receivedDate, value);
            }
        }
        public string ReceivedPort
        {
            get
            {
                return _receivedPort;
            }
            set
            {
                Set(() => ReceivedPort, ref _receivedPort, value);
            }
        }

        /// <summary>
        /// Reused across reloads. GetAccessoryWork creates it only while it is null and otherwise
        /// empties it in place, so bindings keep the same collection instance.
        /// </summary>
        public SpecialisedObservableCollection<AccessoryWorkViewModel> AccessoryWorkList
        {
            get
            {
                return _accessoryWorkList;
            }
            set
            {
                Set(() => AccessoryWorkList, ref _accessoryWorkList, value);
            }
        }
        
        /// <summary>
        /// Provided by the constructor. No load here fetches or replaces it.
        /// </summary>
        public VesselServiceRequest ServiceDetails
        {
            get
            {
                return _serviceDetails;
            }
            set
            {
                Set(() => ServiceDetails, ref _serviceDetails, value);
            }
        }
        /// <summary>
        /// Recomputed from the loaded order type each time GetOrderDetail receives a detail; an
        /// empty reload keeps the previous value.
        /// </summary>
        public bool IsServiceOrder
        {
            get
            {
                return _isServiceOrder;
            }
            set
            {
                Set(() => IsServiceOrder, ref _isServiceOrder, value);
            }
        }

        /// <summary>
        /// Filled by GetVesselOrderFeedBackAndRating and emptied whenever the stage or status does
        /// not qualify for feedback.
        /// </summary>
        public SpecialisedObservableCollection<GoodReceiptsFeedback> FeedbackRatingList
        {
            get
            {
                return _feedbackRatingsList;
            }
            set
            {
                Set(() => FeedbackRatingList, ref _feedbackRatingsList, value);
            }
        }

        /// <summary>
        /// Always returns OrderLines. Unlike Notes and Memos, it has no backing field.
        /// </summary>
        public VesselOrderTabs Orderline
        {
            get
            {
                return VesselOrderTabs.OrderLines;
            }
            
        }
        public VesselOrderTabs Notes
        {
            get
            {
                return _notes;
            }

        }
        public VesselOrderTabs Memos
        {
            get
            {
                return _memos;
            }

        }
        

        /// <summary>
        /// Rebuilt by Refresh from the parameter's priority and status. SetupOrderTrackerDetail
        /// compares its OrderStatus to decide whether the Requested, PartiallyReceived and Closed
        /// steps get dates.
        /// </summary>
        public OrderSummaryDetails ParameterDetails
        {
            get
            {
                return _parameterDetails;
            }

            set
            {
                Set(() => ParameterDetails, ref _parameterDetails, value);
            }
        }


        /// <summary>
        /// Replaced with a new collection each time SetupOrderTrackerDetail builds rows. A null
        /// tracker response leaves the previous collection bound.
        /// </summary>
        public BaseTrackerCollection OrderTrackList
        {
            get
            {
                return _orderTrackList;
            }

            set
            {
                Set(() => OrderTrackList, ref _orderTrackList, value);
            }
        }

        /// <summary>
        /// Replaced on every GetVesselOrderDetail call, by an empty instance if the request returns
        /// nothing or is cancelled.
        /// </summary>
        public SummaryPurchaseOrderDetailsViewModel Details
        {
            get
            {
                return _details;
            }

            set
            {
                Set(() => Details, ref _details, value);
            }
        }

        /// <summary>
        /// Replaced by GetOrderDetail on every load, with an empty instance when no detail is
        /// returned. Several computed flags read it.
        /// </summary>
        public OrderPreviewViewModel OrderPreviewDetail
        {
            get
            {
                return _orderPreviewDetail;
            }

            set
            {
                // HasDefectsMapped depends on this value, so it is re-raised only when the value
                // actually changes.
                if (Set(() => OrderPreviewDetail, ref _orderPreviewDetail, value))
                {
                    RaisePropertyChanged(() => HasDefectsMapped);
                }
            }
        }

        /// <summary>
        /// Replaced only when _componentId is non-blank, with an empty instance when the request
        /// returns nothing.
        /// </summary>
        public ComponentSearchResponseViewModel ComponentDetail
        {
            get
            {
                return _componentDetail;
            }

            set
            {
                Set(() => ComponentDetail, ref _componentDetail, value);
            }
        }

        /// <summary>
        /// Computed from _stage on each read. The change is raised inside GetFreightOrderDetail,
        /// which runs only once the stage is FreightManaged.
        /// </summary>
        public bool IsFreightDetailVisible
        {
            get
            {
                return _stage.HasValue && _stage.Value == PurchaseOrderStage.FreightManaged;
            }
        }

        /// <summary>
        /// Replaced by GetFreightOrderDetail for FreightManaged orders only; for other stages it
        /// keeps its previous value.
        /// </summary>
        public SummaryPurchaseOrderFreightCargoViewModel FreightOrderDetails
        {
            get
            {
                return _freightOrderDetails;
            }

            set
            {
                Set(() => FreightOrderDetails, ref _freightOrderDetails, value);
            }
        }

        /// <summary>
        /// Assigned through the setter, so the view is notified only when the computed result
        /// differs from the last one.
        /// </summary>
        public bool IsExpectedOrderStatus
        {
            get
            {
                return _isExpectedOrderStatus;
            }

            set
            {
                Set(() => IsExpectedOrderStatus, ref _isExpectedOrderStatus, value);
            }
        }

        /// <summary>
        /// Compares the expected date to local time on each read; the view sees a change only when
        /// IsOverdue is raised.
        /// </summary>
        public bool IsOverdue
        {
            get
            {
                bool isLate = false;
                if (DeliveryDetail != null && DeliveryDetail.ExpectedDate.HasValue)
                {
                    // Example: an expected date of yesterday gives true, while a missing delivery
                    // detail or a missing date gives false.
                    isLate = DeliveryDetail.ExpectedDate.Value < DateTime.Now;
                }
                return isLate;
            }
        }

        /// <summary>
        /// Assigned straight from the service result, so it becomes null when the call returns
        /// null. If either delivery request is cancelled, the assignment is skipped and the old
        /// value stays.
        /// </summary>
        public PurchaseOrderSummaryDeliveryDetail DeliveryDetail
        {
            get
            {
                return _deliveryDetail;
            }

            set
            {
                Set(() => DeliveryDetail, ref _deliveryDetail, value);
            }
        }

        /// <summary>
        /// Fetched only at the Delivery stage and set to null for every other stage, so no earlier
        /// pick-up address lingers.
        /// </summary>
        public OrderPickUpFromDetails PickUpFromDetail
        {
            get
            {
                return _pickUpFromDetail;
            }

            set
            {
                Set(() => PickUpFromDetail, ref _pickUpFromDetail, value);
            }
        }

        /// <summary>
        /// Replaced by GetVesselOrderTracker. Once rows are built, SetupOrderTrackerDetail reads
        /// its dates.
        /// </summary>
        public OrderTrackerDetailViewModel OrderTrackerData
        {
            get
            {
                return _orderTrackerData;
            }

            set
            {
                Set(() => OrderTrackerData, ref _orderTrackerData, value);
            }
        }

        /// <summary>
        /// This is a lifted nullable comparison: with _stage null, both comparisons are false and
        /// the section stays hidden.
        /// </summary>
        public bool IsDeliveriesVisible
        {
            get
            {
                return _stage == PurchaseOrderStage.FreightManaged || _stage == PurchaseOrderStage.Delivery;
            }
        }

        /// <summary>
        /// True for Closed or PODelivered according to the header passed in at construction, not
        /// the freshly loaded preview.
        /// </summary>
        public bool IsPDorRVStage
        {
            get
            {
                return this.OrderHeaderDetails !=null && (this.OrderHeaderDetails.OrderStatus == PurchaseOrderStatus.Closed || this.OrderHeaderDetails.OrderStatus == PurchaseOrderStatus.PODelivered);
            }
        }

        /// <summary>
        /// Set once by the constructor. SetMappedDefectsAsync and
        /// GetLinkedDefectCorrectiveActionDetails read its OrderId and VesselId, and
        /// ShowMappedDefects does nothing while it is null.
        /// </summary>
        public OrderPreviewViewModel OrderHeaderDetails
        {
            get
            {
                return _orderHeaderDetails;
            }

            set
            {
                Set(() => OrderHeaderDetails, ref _orderHeaderDetails, value);
            }
        }

        /// <summary>
        /// True only for StandardPlus with a non-blank UrgentOrderReason. GetOrderDetail raises it
        /// after each load.
        /// </summary>
        public bool IsServicePriorityReason
        {
            get
            {
                return this.OrderPreviewDetail != null && this.OrderPreviewDetail.OrderPriority == PurchaseOrderPriority.StandardPlus && !String.IsNullOrWhiteSpace(this.OrderPreviewDetail.UrgentOrderReason);
            }
        }

        /// <summary>
        /// Uses _orderStatus, which stays null until GetOrderDetail returns a detail.
        /// </summary>
        public bool IsPlStage
        {
            get
            {
                return _orderStatus == PurchaseOrderStatus.POCreated;
            }
        }

        /// <summary>
        /// Check if Mapped Defects exist
        /// </summary>
        public bool HasDefectsMapped
        {
            get
            {
                return OrderPreviewDetail != null && OrderPreviewDetail.MappedDefectCount > 0;
            }
        }

        /// <summary>
        /// Set to false when a mapped defect starts navigating to its view; nothing in this class
        /// sets it to true.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return _isOpen;
            }

            set
            {
                Set(() => IsOpen, ref _isOpen, value);
            }
        }

        /// <summary>
        /// True only while the directly mapped defect request is pending. The corrective-action
        /// request running alongside it does not touch this flag.
        /// </summary>
        public bool IsMappedDefectsLoading
        {
            get { return _isMappedDefectsLoading; }
            set { Set(() => IsMappedDefectsLoading, ref _isMappedDefectsLoading, value); }
        }

        /// <summary>
        /// Stays null until InitialiseMappedDefects finds at least one defect. ShowMappedDefects
        /// uses that null as its signal to load.
        /// </summary>
        public SpecialisedObservableCollection<LinkedDefectViewModel> MappedDefects
        {
            get { return _mappedDefects; }
            set { Set(() => MappedDefects, ref _mappedDefects, value); }
        }
        
        /// <summary>
        /// Read-only from the view's side in practice: GetVesselOrderDetail writes the backing
        /// field and raises this name.
        /// </summary>
        public bool IsMDWarningVisible
        {
            get
            {
                return _isMDWarningVisible;
            }
            set
            {
                Set(() => IsMDWarningVisible, ref _isMDWarningVisible, value);
            }
        }

        /// <summary>
        /// Computed in GetOrderDetail and raised there; it has no setter.
        /// </summary>
        public bool ShowPriorityReason
        {
            get
            {
                return _showPriorityReason;
            }
        }

        #endregion
        #endregion

        #region commands
        public RelayCommand<VesselOrderTabs> SetSelectedTabCommand
        {
            get
            {
                // Built on first read and reused after that. Once Cleanup nulls the field, the
                // next read would build a fresh command.
                return _setSelectedTabCommand ?? (_setSelectedTabCommand = new RelayCommand<VesselOrderTabs>(SelectSelectedTab));
            }
        }


        public RelayCommand ShowMappedDefectsCommand
        {
            get
            {
                // Lazily created in the same way as SetSelectedTabCommand and dropped in Cleanup.
                return _showMappedDefectsCommand ?? (_showMappedDefectsCommand = new RelayCommand(ShowMappedDefects));
            }
        }
        #endregion
        #region constructors
        /// <summary>
        /// Captures the identifiers and header used by every later load; the constructor itself
        /// starts no fetch. The message registration below ties this instance to the
        /// "VesselOrderDetail" token until Cleanup.
        /// </summary>
        public ViewOrderSummaryTabViewModel(INavigationContext navigtionContext
                                           , bool canChangeTabOnDirty
                                           , string parentId
                                           , string vesselId
                                           , string accountCompanyId
                                           , string orderNumber
                                           , string componentId
                                           , string systemAreaId
                                           , OrderPreviewViewModel orderHeaderDetail
                                           , VesselServiceRequest serviceDetails) : base(navigtionContext, "SUMMARY", canChangeTabOnDirty, true)
        {
            // Registration is paired with the Unregister in Cleanup; without it the messenger
            // keeps delivering to a disposed tab.
            Messenger.Default.Register<bool>(this, "VesselOrderDetail", RefreshVesselOrderDetail);
            // Each identifier is stored exactly as given. Blank company or order values later make
            // GetDetail skip its fetches.
            _parentId = parentId;
            _vesselId = vesselId;
            _accountingCompanyId = accountCompanyId;
            _componentId = componentId;
            _orderNumber = orderNumber;
            _systemAreaId = systemAreaId;
            // _orderId stays null without a header, and feedback and defect lookups then have no
            // order id.
            if (orderHeaderDetail != null)
            {
                _orderId = orderHeaderDetail.OrderId;
            }
            // ServiceDetails and OrderHeaderDetails go through their setters, so bindings are
            // notified even during construction.
            this.ServiceDetails = serviceDetails;
            this.OrderHeaderDetails = orderHeaderDetail;
            // The null-conditional reads leave the received date and port null when no header is
            // given.
            ReceivedDate = orderHeaderDetail?.ReceivedDate;
            ReceivedPort = orderHeaderDetail?.ReceivedPort;       
            
        }

        /// <summary>
        /// Parameterless constructor for design tools. Outside design mode it leaves every property
        /// at its default and registers no message handler.
        /// </summary>
        public ViewOrderSummaryTabViewModel() : base(DefaultNavigationContext.DesignContext(), "SUMMARY", true)
        {
            if (base.IsInDesignMode)
            {
                ReceivedDate = new DateTime(2018, 10, 5);
                ReceivedPort = "Australia";
                GetDummyData();
            }
        }

        #endregion
        #region private methods

        /// <summary>
        /// Handler for the "VesselOrderDetail" message; reloads only the summary details,
        /// cancelling any current load first, and only when the payload is true.
        /// </summary>
        private void RefreshVesselOrderDetail(bool canRefresh)
        {
            if (canRefresh)
            {
                // Releasing the shared token also cancels a full GetDetail still in progress, not
                // only an earlier refresh.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                // The returned task is kept only in a local, so the handler returns without
                // waiting for the reload.
                var task = GetVesselOrderDetail(token);
            }
        }

        /// <summary>
        /// Sends the chosen tab over the messenger using _parentId as the token, so this tab never
        /// switches tabs itself; the parent registered under that token does.
        /// </summary>
        private void SelectSelectedTab(VesselOrderTabs selectedTab)
        {
            Messenger.Default.Send<VesselOrderTabs>(selectedTab, _parentId);
        }

        /// <summary>
        /// Fills every section with fixed sample values for the designer. It writes _stage and
        /// _orderStatus directly and raises only IsDeliveriesVisible for them.
        /// </summary>
        private void GetDummyData()
        {
            int weight = 50;
            int cbm = 100;

            #region accessory tab data
            AccessoryWorkList = new SpecialisedObservableCollection<AccessoryWorkViewModel>();
            AccessoryWorkList.Add(new AccessoryWorkViewModel(new TableAttribute() { AttributeDescription = "Staging", AttributeName="Staging" }, DefaultNavigationContext.DesignContext(), false));
            AccessoryWorkList.Add(new AccessoryWorkViewModel(new TableAttribute() { AttributeDescription = "Localised Cleaning for hot work" }, DefaultNavigationContext.DesignContext(), false));
            AccessoryWorkList.Add(new AccessoryWorkViewModel(new TableAttribute() { AttributeDescription = "Temporary Ventilation" }, DefaultNavigationContext.DesignContext(), false));
            AccessoryWorkList.Add(new AccessoryWorkViewModel(new TableAttribute() { AttributeDescription = "Temporary Lighting" }, DefaultNavigationContext.DesignContext(), false));
            AccessoryWorkList.Add(new AccessoryWorkViewModel(new TableAttribute() { AttributeDescription = "De-Carbonising" }, DefaultNavigationContext.DesignContext(), false));
            AccessoryWorkList.Add(new AccessoryWorkViewModel(new TableAttribute() { AttributeDescription = "Classification/Flag state Survey" }, DefaultNavigationContext.DesignContext(), false));
            #endregion

            #region service details
            ServiceDetails = new VesselServiceRequest
            {
                ServiceName = "Claening Engine",
                ServiceUnit = "serv",
                ComponentName = "Main engine",
                LastServiceDate = DateTime.Now
            };

            IsServiceOrder = true;

            #endregion

            #region summary table dummy data

            // Sample tracker rows collected here are handed to OrderTrackList further down.
            var dummySummaryDetail = new List<Stats>();

            #endregion

            #region feedback rating

            FeedbackRatingList = new SpecialisedObservableCollection<GoodReceiptsFeedback>();
            FeedbackRatingList.Add(new GoodReceiptsFeedback {FeedbackType = "Packing Quality", OrderRating=3 });
            FeedbackRatingList.Add(new GoodReceiptsFeedback { FeedbackType = "Documentation", OrderRating = 4 });
            FeedbackRatingList.Add(new GoodReceiptsFeedback { FeedbackType = "Comment", OrderComment = "Order was delivered in proper time" });

            #endregion

            // Written through the fields, so only the flags raised below, or read later, see these
            // values.
            _stage = PurchaseOrderStage.FreightManaged;
            _orderStatus = PurchaseOrderStatus.PODelivered;
            RaisePropertyChanged(() => IsDeliveriesVisible);

            dummySummaryDetail.Add(new Stats(NavigationContext) { Status = EnumsHelper.GetDescription(OrderTracker.Created), StatusDate = new DateTime(2017, 1, 17), SubStatus =PurchaseOrderStatus.POCreated});
            dummySummaryDetail.Add(new Stats(NavigationContext) { Status = EnumsHelper.GetDescription(OrderTracker.Requested), StatusDate = new DateTime(2017, 1, 19) ,SubStatus = PurchaseOrderStatus.POReqSubmitted});
            dummySummaryDetail.Add(new Stats(NavigationContext) { Status = EnumsHelper.GetDescription(OrderTracker.Authorised), StatusDate = new DateTime(2017, 1, 23), SubStatus = PurchaseOrderStatus.POAuthorised });
            dummySummaryDetail.Add(new Stats(NavigationContext) { Status = EnumsHelper.GetDescription(OrderTracker.Ordered), SubStatus = PurchaseOrderStatus.POSentToSSC});
            dummySummaryDetail.Add(new Stats(NavigationContext) { Status = EnumsHelper.GetDescription(OrderTracker.ExpectedDelivery), SubStatus = PurchaseOrderStatus.POSentToSSC });
            dummySummaryDetail.Add(new Stats(NavigationContext) { Status = EnumsHelper.GetDescription(OrderTracker.Closed), SubStatus = PurchaseOrderStatus.Closed });

            OrderTrackList = new BaseTrackerCollection(NavigationContext);
            // The projection ignores each row, so the Authorised description is passed as the
            // current step whenever the list has rows.
            OrderTrackList.SetData(dummySummaryDetail, dummySummaryDetail.OrderByDescending(x=>x.StatusDate).Select(y=>EnumsHelper.GetDescription(OrderTracker.Authorised)).FirstOrDefault());


            DeliveryDetail = new PurchaseOrderSummaryDeliveryDetail();
            DeliveryDetail.CompanyDetail = new CompanyDetails();
            DeliveryDetail.CompanyDetail.Address = "Mumbai";
            DeliveryDetail.CompanyDetail.Town = "Dadar";
            DeliveryDetail.CompanyDetail.State = "Maharashtra";
            DeliveryDetail.CompanyDetail.PostalCode = "400021";
            DeliveryDetail.CompanyDetail.Fax = "123456";
            DeliveryDetail.CompanyDetail.Telephone = "654321";
            DeliveryDetail.CompanyDetail.Country = new CompanyCountry { CntDesc = "India" };
            DeliveryDetail.CompanyDetail.Email = "abc@store.example";
            DeliveryDetail.CompanyDetail.CompanyType = CompanyTypeEnum.SSCStore;
            DeliveryDetail.CompanyDetail.CompanyName = "XYZ";

            // Assigning through the setter also raises HasDefectsMapped. The property writes that
            // follow change the same instance.
            OrderPreviewDetail = new OrderPreviewViewModel(DefaultNavigationContext.DesignContext());
            OrderPreviewDetail.OrderType = PurchaseOrderType.PO;
            OrderPreviewDetail.OrderPriority = PurchaseOrderPriority.Urgent;

            Details = new SummaryPurchaseOrderDetailsViewModel(DefaultNavigationContext.DesignContext());
            Details.AttachmentCount = 6;
            Details.HasNotes = true;
            Details.MemoCount = 5;
            Details.AttachmentCount = 6;
            Details.ExpectedDate = new DateTime(2017, 12, 5);
            Details.PortName = "Mumbai";

            ComponentDetail = new ComponentSearchResponseViewModel(DefaultNavigationContext.DesignContext());
            ComponentDetail.ComponentName = "Main Engine";
            ComponentDetail.SerialNo = "S123456";
            ComponentDetail.Model = "FIXED FOAM SYST.";
            ComponentDetail.MakerName = "CASSEN & PLATH";
            ComponentDetail.Designer = "KANGRIM TYPE EM12SD21A1";
            ComponentDetail.IsCritical = false;
                        
            FreightOrderDetails = new SummaryPurchaseOrderFreightCargoViewModel(DefaultNavigationContext.DesignContext());
            FreightOrderDetails.TotalPieces = 2;                        
            FreightOrderDetails.TotalWeight = weight;
            FreightOrderDetails.TotalCBM = cbm;
            FreightOrderDetails.FreightCoyId = "1234";
            FreightOrderDetails.FreightOrderNumber = "56789";
            FreightOrderDetails.TransportMode = "Air";
            FreightOrderDetails.FreightAWBReferenceNumber = "ABC134";
        }

        /// <summary>
        /// Fetches the summary details by accounting company and order number, always replaces
        /// Details, and then recomputes the material declaration warning from the new Details.
        /// </summary>
        private async Task GetVesselOrderDetail(CancellationToken token)
        {
            SummaryPurchaseOrderDetails response = null;
            // Paired with RemoveIsBusy in finally, so each AddIsBusy is balanced whether the call
            // returns, is cancelled or throws. Only cancellation is caught; any other exception
            // leaves the method after the finally and skips the assignments below. The other
            // loaders follow the same pattern.
            AddIsBusy();
            try
            {                
                response = await this.VMService.DataService.PurchasingDataserviceAPI.GetSummaryPoDetails(new GetSummaryPoDetailsRequest { AccountingCompanyId = _accountingCompanyId, OrderNumber = _orderNumber }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }


            if (response != null)
            {
                Details = new SummaryPurchaseOrderDetailsViewModel(response, NavigationContext);
            }
            else
            {
                // On a failed or cancelled call an empty view model replaces the old one, so no
                // previous order's data stays visible.
                Details = new SummaryPurchaseOrderDetailsViewModel(NavigationContext);
            }

            //MD Warning flag
            _isMDWarningVisible = false;
            if (Details != null)
            {
                // Warning shows when the order is hazardous and no material declaration has been
                // received. Set through the field, so the change is raised explicitly below.
                _isMDWarningVisible = !Details.HasMaterialDeclarationReceived && Details.IsHazardousOrder;
            }

            RaisePropertyChanged(() => IsMDWarningVisible);
        }

        /// <summary>
        /// Does nothing when _componentId is blank. Otherwise it always replaces ComponentDetail,
        /// using an empty view model when the result is null or the call was cancelled.
        /// </summary>
        private async Task GetComponentDetail(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                ComponentSearchResponse response = null;
                AddIsBusy();

                try
                {
                    response = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }




                if (response != null)
                {
                    ComponentDetail = new ComponentSearchResponseViewModel(response, NavigationContext);
                }
                else
                {
                    ComponentDetail = new ComponentSearchResponseViewModel(NavigationContext);
                }
            }
        }


        /// <summary>
        /// Called only from GetOrderDetail after _stage is set from the loaded preview. For any
        /// other stage, FreightOrderDetails is left unchanged.
        /// </summary>
        private async Task GetFreightOrderDetail(CancellationToken token)
        {
            if (_stage == PurchaseOrderStage.FreightManaged)
            {
                SummaryPurchaseOrderFreightCargo response = null;
                // Raised before the request, so the freight section can appear while its data is
                // still loading.
                RaisePropertyChanged(() => IsFreightDetailVisible);
                AddIsBusy();
                try
                {
                    response = await this.VMService.DataService.PurchasingDataserviceAPI.GetSummaryPoFreightDetails(new GetSummaryPoFreightDetailsRequest { AccountingCompanyId = _accountingCompanyId, OrderNo = _orderNumber }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    FreightOrderDetails = new SummaryPurchaseOrderFreightCargoViewModel(response, NavigationContext);
                }
                else
                {
                    FreightOrderDetails = new SummaryPurchaseOrderFreightCargoViewModel(NavigationContext);
                }
            }
        }

        /// <summary>
        /// Loads the pick-up and delivery details, then recomputes the deliveries visibility, the
        /// overdue state and IsExpectedOrderStatus from what was loaded.
        /// </summary>
        private async Task GetOrderDeliveriDetails(CancellationToken token)
        {
            AddIsBusy();
            try
            {

                //only if order is delivered to port.
                if (_stage == PurchaseOrderStage.Delivery)
                {
                    // If this call is cancelled, the delivery request below is skipped as well,
                    // PickUpFromDetail and DeliveryDetail keep their old values, and the flags
                    // below are still recomputed.
                    PickUpFromDetail = await this.VMService.DataService.PurchasingDataserviceAPI.GetPickUpFromDetailsByOrder(new GetPickUpFromDetailsByOrderRequest() { AccountingCompanyId = _accountingCompanyId, OrderNumber = _orderNumber }, token);
                }
                else
                {
                    // Clears any pick-up address left over from an earlier order or stage.
                    PickUpFromDetail = null;


                }

                //get from detail
                this.DeliveryDetail = await this.VMService.DataService.PurchasingDataserviceAPI.GetPOSummaryDeliveryDetail(new GetPOSummaryDeliveryDetail() { AccountingCompanyId = _accountingCompanyId, OrderNumber = _orderNumber }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Cancellation and normal completion both reach the recomputation below. Any other
                // exception skips it.
                RemoveIsBusy();
            }

            // Raised after the await because _stage may have been set by GetOrderDetail running
            // alongside in the same wave.
            RaisePropertyChanged(() => IsDeliveriesVisible);

            // IsOverdue is computed from DeliveryDetail and the clock, so it must be re-raised
            // once DeliveryDetail is replaced.
            RaisePropertyChanged(() => IsOverdue);



            // True when the status itself is in _expectedStatusList or is POReqRejected, or when
            // an amended or on-hold order came from one of those. The && binds tighter than ||, so
            // the amended/on-hold test only gates the previous-status check. Example: POOnHold
            // after Confirmed gives true; POOnHold after POCreated gives false.
            IsExpectedOrderStatus = DeliveryDetail !=null && ( 
                                                               (DeliveryDetail.OrderStatus == PurchaseOrderStatus.POAmended || DeliveryDetail.OrderStatus == PurchaseOrderStatus.POOnHold) &&
                                                               (_expectedStatusList.Any(x => x == DeliveryDetail.OrderPreviousStatus) || DeliveryDetail.OrderPreviousStatus == PurchaseOrderStatus.POReqRejected) ||
                                                               _expectedStatusList.Any(x=> x == DeliveryDetail.OrderStatus) ||
                                                               DeliveryDetail.OrderStatus == PurchaseOrderStatus.POReqRejected
                                                             );

        }

        /// <summary>
        /// Loads the order preview, takes the stage, status and service flag from it, chains the
        /// freight fetch, raises the derived flags, and starts the feedback load.
        /// </summary>
        private async Task GetOrderDetail(CancellationToken token)
        {
            OrderPreview detail = null;
            AddIsBusy();//start loader
            try
            {
                detail = await this.VMService.DataService.PurchasingDataserviceAPI.GetOrdersByAccountingCompanyIdAndOrderNumber(new GetOrdersByAccountingCompanyIdAndOrderNumberRequest() { AccountingCompanyId = _accountingCompanyId, OrderNumber = _orderNumber }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();//stop loader
            }
            // A null detail, whether from a cancelled call or an empty response, leaves _stage,
            // _orderStatus and IsServiceOrder unchanged, and the freight fetch does not run.
            if (detail != null)
            {
                OrderPreviewDetail = new OrderPreviewViewModel(detail, NavigationContext);
                // Stage and status drive the visibility flags and the freight, delivery, feedback
                // and tracker branches; they change only when a detail is returned.
                _stage = OrderPreviewDetail.OrderStage;
                _orderStatus = OrderPreviewDetail.OrderStatus;
                // Example: OrderType ServiceRequest gives true, and PO gives false. Every later
                // load recomputes it.
                IsServiceOrder = OrderPreviewDetail.OrderType == PurchaseOrderType.ServiceRequest;

                RaisePropertyChanged(() => IsVisible);

                // Freight is fetched only after the stage is known, since it checks for
                // FreightManaged.
                await GetFreightOrderDetail(token);
            }
            else
            {
                // An empty preview keeps OrderPreviewDetail non-null, so the flag computations
                // below read default values instead of failing.
                OrderPreviewDetail = new OrderPreviewViewModel(NavigationContext);
            }

            // Unlike IsServicePriorityReason, this covers Standard as well as StandardPlus and
            // reads PriorityJustification rather than UrgentOrderReason.
            _showPriorityReason = OrderPreviewDetail != null && (OrderPreviewDetail.OrderPriority == PurchaseOrderPriority.StandardPlus || OrderPreviewDetail.OrderPriority == PurchaseOrderPriority.Standard) && !String.IsNullOrWhiteSpace(OrderPreviewDetail.PriorityJustification);
            // Each of these flags reads _stage, _orderStatus, OrderPreviewDetail or
            // OrderHeaderDetails, so all of them are raised after those values are settled.
            RaisePropertyChanged(() => ShowPriorityReason);
            RaisePropertyChanged(() => IsDeliveriesVisible);
            RaisePropertyChanged(() => IsPDorRVStage);
            RaisePropertyChanged(() => IsServicePriorityReason);
            RaisePropertyChanged(() => IsPlStage);
            // Started without awaiting, so GetDetail can finish before feedback arrives.
            var task = GetVesselOrderFeedBackAndRating(token);

        }

        /// <summary>
        /// Builds the tracker rows from OrderTrackerData; does nothing while it is null. Relies on
        /// _orderStatus from GetOrderDetail.
        /// </summary>
        private void SetupOrderTrackerDetail()
        {
            // Works only from OrderTrackerData. Each row carries its enum key as StagePriority, so
            // the current step can be chosen by stage order instead of by date.
            if (OrderTrackerData != null)
            {
                //true tracker data
                var item = new List<Stats>();
                // Created always takes the tracker's created date, with no status check.
                item.Add(new Stats(NavigationContext) { Status = EnumsHelper.GetDescription(OrderTracker.Created), StatusDate = OrderTrackerData.CreatedDate,StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(OrderTracker.Created))  });

                // Requested is dated only when the status passed in with the parameter is past
                // POCreated; a null ParameterDetails leaves it undated.
                item.Add(new Stats(NavigationContext) { Status = EnumsHelper.GetDescription(OrderTracker.Requested), StatusDate = ParameterDetails !=null && ParameterDetails.OrderStatus != PurchaseOrderStatus.POCreated ? OrderTrackerData.RequestedDate : null, StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(OrderTracker.Requested)) });
                // Authorised takes the tracker's authorise date as given; a null date leaves the
                // step undated.
                item.Add(new Stats(NavigationContext) { Status = EnumsHelper.GetDescription(OrderTracker.Authorised), StatusDate = OrderTrackerData.AuthoriseDate, StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(OrderTracker.Authorised)) });
                // Without an order date, Ordered and ExpectedDelivery are both added undated, so
                // neither can be chosen as current.
                if (OrderTrackerData.OrderDate == null)
                {
                    item.Add(new Stats(NavigationContext) { Status = EnumsHelper.GetDescription(OrderTracker.Ordered), StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(OrderTracker.Ordered)) });
                    item.Add(new Stats(NavigationContext) { Status = EnumsHelper.GetDescription(OrderTracker.ExpectedDelivery), StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(OrderTracker.ExpectedDelivery)) });
                }
                else
                {
                    // Ordered and ExpectedDelivery are dated from the order date and the
                    // due-for-delivery date only when an order date exists.
                    item.Add(new Stats(NavigationContext) { Status = EnumsHelper.GetDescription(OrderTracker.Ordered), StatusDate = OrderTrackerData.OrderDate, StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(OrderTracker.Ordered)) });
                    item.Add(new Stats(NavigationContext) { Status = EnumsHelper.GetDescription(OrderTracker.ExpectedDelivery), StatusDate = OrderTrackerData.DueForDeliveryDate, StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(OrderTracker.ExpectedDelivery)) });
                }
                // The last step is PartiallyReceived for delivered orders and Closed for all
                // others; it gets a date only when the parameter status matches that step.
                if (_orderStatus == PurchaseOrderStatus.PODelivered)
                {
                    // The date depends on ParameterDetails, which comes from the Refresh
                    // parameter, while the choice of row depends on _orderStatus from the loaded
                    // preview.
                    item.Add(new Stats(NavigationContext) { Status = EnumsHelper.GetDescription(OrderTracker.PartiallyReceived), StatusDate = ParameterDetails != null && ParameterDetails.OrderStatus == PurchaseOrderStatus.PODelivered ? OrderTrackerData.ReceivedDate : null, StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(OrderTracker.PartiallyReceived)) });
                }
                else
                {
                    item.Add(new Stats(NavigationContext) { Status = EnumsHelper.GetDescription(OrderTracker.Closed), StatusDate = ParameterDetails != null && ParameterDetails.OrderStatus == PurchaseOrderStatus.Closed ? OrderTrackerData.ReceivedDate : null, StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(OrderTracker.Closed)) });
                }
                // A fresh collection is built on every call instead of updating the previous one.
                OrderTrackList = new BaseTrackerCollection(NavigationContext);
                string status = null;

                //FIX FOR ST-5304
                if (_orderStatus.HasValue && _orderStatus == PurchaseOrderStatus.PODelivered)
                {
                    status = EnumsHelper.GetDescription(OrderTracker.PartiallyReceived);
                }
                else
                {
                    // Current step is the stage with the highest StagePriority that has a date.
                    // Example: Created, Requested and Authorised dated, Ordered not, gives
                    // Authorised.
                    status = item.Where(z => z.StatusDate.HasValue).OrderByDescending(x => x.StagePriority).Select(y => y.Status).FirstOrDefault();
                }

                // SetData receives both the rows and the chosen current step. A null status, when
                // no row is dated, is passed through unchanged.
                OrderTrackList.SetData(item, status);
            }
        }

        /// <summary>
        /// Returns only after both waves finish. Refresh does not await it, so exceptions other
        /// than cancellation end up in an unobserved task.
        /// </summary>
        private async Task GetDetail()
        {
            // Cancels any load still running for an earlier order before a new token is taken, so
            // stale responses end as cancelled rather than landing on this tab.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            // Both identifiers are required; with either blank nothing is fetched and the tab
            // keeps whatever it last showed.
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber))
            {
                // First wave runs in parallel. GetOrderDetail sets _stage and _orderStatus, and
                // GetOrderDeliveriDetails sets DeliveryDetail, so parts that read those inside
                // this wave may still see values from the previous load.
                await Task.WhenAll(this.GetVesselOrderDetail(token), this.GetOrderDetail(token),this.GetComponentDetail(token), this.GetOrderDeliveriDetails(token
                ));
                // Second wave must wait for the first: GetAccessoryWork reads OrderPreviewDetail
                // and DeliveryDetail, and the tracker reads _orderStatus set by GetOrderDetail.
                await Task.WhenAll(this.GetAccessoryWork(token), this.GetVesselOrderTracker(token));
            }
        }

        /// <summary>
        /// Records the parameter, rebuilds ParameterDetails, and starts a full reload without
        /// waiting for it.
        /// </summary>
        public override void Refresh(ViewOrderParamters parameter)
        {

            _paramter = parameter;
            if (Parameter != null)
            {
                // A missing OrderStatus becomes the enum's default value through
                // GetValueOrDefault. The priority is copied as given.
                this.ParameterDetails = new OrderSummaryDetails(new OrderPreview() { OrderPriority = _paramter.OrderPriority, OrderStatus = _paramter.OrderStatus.GetValueOrDefault()}, this.NavigationContext);
            }
            // Not awaited: Refresh returns as soon as the first awaited fetch yields.
            var task = GetDetail();
        }

        /// <summary>
        /// Second-wave loader. It depends on OrderPreviewDetail and DeliveryDetail from the first
        /// wave, and the list is always emptied before it is refilled.
        /// </summary>
        private async Task GetAccessoryWork(CancellationToken token)
        {
            if (AccessoryWorkList == null)
            {
                AccessoryWorkList = new SpecialisedObservableCollection<AccessoryWorkViewModel>(this.NavigationContext);
            }

            // Items are cleaned up before removal so their resources are released on each reload.
            AccessoryWorkList.CleanupItems();
            AccessoryWorkList.Clear();

            // Accessory work applies only to service-request orders whose attribute value is above
            // zero; otherwise the list stays empty after the clear.
            if (OrderPreviewDetail != null && this.OrderPreviewDetail.OrderType == PurchaseOrderType.ServiceRequest && DeliveryDetail != null && DeliveryDetail.AccessoryWorkAttributeValue != null && DeliveryDetail.AccessoryWorkAttributeValue > 0)
            {
                // The attribute table is queried only when the condition above holds; otherwise no
                // request is made.
                List<TableAttribute> accessoryWorks = null;
                AddIsBusy();

                try
                {
                    // Fetches every attribute of the AccessoryWork table. The order's bit set then
                    // picks the ones to list.
                    accessoryWorks = await this.VMService.DataService.SSSharedAPI.GetTableAttributesByName("AccessoryWork", token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // The attribute value is a bit set; only attributes whose BitValue is among its
                // set bits are listed.
                var values = StaticMethods.GetBinaryValuesFromActualValue(DeliveryDetail.AccessoryWorkAttributeValue.GetValueOrDefault());
                // Needs a non-empty attribute list and at least one set bit. A cancelled lookup
                // leaves accessoryWorks null, so the list stays empty.
                if (accessoryWorks != null && accessoryWorks.Any() && values != null && values.Any())
                {
                    // AddRange is given the whole filtered set at once, after the clear above, so
                    // the list never mixes old and new items.
                    AccessoryWorkList.AddRange(accessoryWorks.Where(y => values.Contains(y.BitValue)).Select(x => new AccessoryWorkViewModel(x, NavigationContext, false)).ToList());
                }
            }
        }

        /// <summary>
        /// Started from GetOrderDetail without awaiting and with the same token. It reads the
        /// _stage and _orderStatus just set there, or the previous values when no detail came back.
        /// </summary>
        private async Task GetVesselOrderFeedBackAndRating(CancellationToken token)
        {
            // Feedback is loaded only for Delivery or FreightManaged orders that are delivered or
            // closed; other orders have the list emptied.
            if ((_stage == PurchaseOrderStage.Delivery ||
                _stage == PurchaseOrderStage.FreightManaged) && ((_orderStatus.HasValue && (_orderStatus.Value == PurchaseOrderStatus.PODelivered
                                                                                           || _orderStatus.Value == PurchaseOrderStatus.Closed))))
            {
                //feedback and rating
                if (FeedbackRatingList == null)
                {
                    // Created only on first need. Later loads reuse and empty the same collection.
                    FeedbackRatingList = new SpecialisedObservableCollection<GoodReceiptsFeedback>();
                }

                //array of multiple items includes feedback and rating

                List<GoodReceiptsFeedback> result = null;

                // No busy indicator is shown for this request, and only cancellation is caught.
                try
                {
                    // Keyed by _orderId, which comes from the header passed to the constructor,
                    // not from the accounting company and order number.
                    result = await this.VMService.DataService.PurchasingDataserviceAPI.GetOrderReceiptFeedback(_orderId, token);
                }
                catch (OperationCanceledException) { }

                if (result != null)
                {
                    // On a non-null result the list is emptied first: rated rows that have no
                    // comment, then every row that has a comment, so a row with both appears once,
                    // among the comments.
                    FeedbackRatingList.Cleanup();
                    // Example: rows A (rating 4, no comment), B (rating 3, with a comment) and C
                    // (comment only) give A, then B and C. A row with neither a rating nor a
                    // comment is dropped.
                    if (result.Any(x => x.OrderRating.HasValue))
                    {
                        FeedbackRatingList.AddRange(result.Where(x => x.OrderRating.HasValue &&  string.IsNullOrWhiteSpace(x.OrderComment)));
                    }
                    if (result.Any(x => !string.IsNullOrWhiteSpace(x.OrderComment)))
                    {
                        FeedbackRatingList.AddRange(result.Where(x => !string.IsNullOrWhiteSpace(x.OrderComment)));
                    }
                }
                else
                {
                    // A null result, including a cancelled call, empties the list instead of
                    // keeping an earlier order's feedback.
                    if (FeedbackRatingList != null)
                    {
                        FeedbackRatingList.Cleanup();
                    }
                }
            }
            else
            {
                // Orders outside Delivery or FreightManaged, or not yet delivered or closed, show
                // no feedback.
                if (FeedbackRatingList != null)
                {
                    FeedbackRatingList.Cleanup();
                }
            }
            // Raised once feedback handling ends, whichever branch ran.
            RaisePropertyChanged(() => IsPDorRVStage);
        }

        /// <summary>
        /// Second-wave loader. Rows are rebuilt only for a non-null response. A null response gives
        /// an empty OrderTrackerData and leaves OrderTrackList as it was.
        /// </summary>
        private async Task GetVesselOrderTracker(CancellationToken token)
        {
            OrderTrackerDetail response = null;
            AddIsBusy();
            try
            {
                // This request names the company field CoyId, but it is filled with the same
                // _accountingCompanyId used elsewhere.
                response = await this.VMService.DataService.PurchasingDataserviceAPI.GetOrderTrackerDetail(new GetOrderTrackerDetailRequest() { CoyId = _accountingCompanyId, OrderNumber = _orderNumber }, token);
            }
            catch (OperationCanceledException)
            {

            }

            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {

                OrderTrackerData = new OrderTrackerDetailViewModel(response, NavigationContext);

                // Runs after OrderTrackerData is assigned, because it builds every row from that
                // property and reads _orderStatus from the first wave.
                SetupOrderTrackerDetail();
            }
            else
            {

                OrderTrackerData = new OrderTrackerDetailViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Loads defects only on first use: once MappedDefects is set, later calls do nothing. If
        /// none were found it stays null and each call retries.
        /// </summary>
        private void ShowMappedDefects()
        {
            // Without a header there are no order and vessel ids to query, so the command does
            // nothing.
            if (MappedDefects == null && OrderHeaderDetails != null)
            {
                // A new list is created before loading because both loaders append to it
                // concurrently.
                _defectList = new List<LinkedDefectViewModel>();
                // The task is discarded. ShowMappedDefects returns at once, and MappedDefects
                // appears when loading ends.
                var task = InitialiseMappedDefects();
            }
        }

        /// <summary>
        /// Runs both defect loaders on a fresh token, then attaches navigation handlers and
        /// publishes the merged list.
        /// </summary>
        private async Task InitialiseMappedDefects()
        {
            // Shares the tab's token, so opening defects cancels any summary load still running,
            // and a later reload cancels this one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Balanced by RemoveIsBusy in finally. It covers both parallel requests together.
            this.AddIsBusy();
            try
            {
                // Mapped defects and corrective-action defects are fetched in parallel and merged
                // into _defectList.
                await Task.WhenAll(
                    SetMappedDefectsAsync(token),
                    this.GetLinkedDefectCorrectiveActionDetails(token));
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            //Adding Event Handlers for navigatingViewDefects

            if (_defectList != null && _defectList.Any())
            {
                // Each item closes the popup when it navigates to the defect view; handlers are
                // attached before the items are published.
                _defectList.ForEach(obj => obj.NavigatingViewDefects += OnNavigatingViewDefects);

                // Merged entries are shown sorted by defect number; an empty result leaves
                // MappedDefects null.
                MappedDefects = new SpecialisedObservableCollection<LinkedDefectViewModel>(NavigationContext, _defectList.OrderBy(x => x.DefectNumber));
            }
        }

        /// <summary>
        /// Appends directly mapped defects, each tagged with the header's vessel id. It does
        /// nothing unless the header has both an order id and a vessel id.
        /// </summary>
        private async Task SetMappedDefectsAsync(CancellationToken token)
        {
            if (OrderHeaderDetails != null && !string.IsNullOrWhiteSpace(OrderHeaderDetails.OrderId) && !string.IsNullOrWhiteSpace(OrderHeaderDetails.VesselId))
            {

                List<LinkedDefect> response = null;
                // Set before the request and cleared in finally, so the loading flag drops even on
                // cancellation or failure.
                IsMappedDefectsLoading = true;

                try
                {
                    var request = new GetMappedDefectDetailRequest
                    {
                        VesselId = OrderHeaderDetails.VesselId,
                        OrderId = OrderHeaderDetails.OrderId
                    };
                    response = await VMService.DataService.VesselServiceCoreAPI.GetMappedDefectDetail(request, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    IsMappedDefectsLoading = false;
                }

                if (response != null && response.Any())
                {
                    // Appends only after its own await, so entries from the two loaders arrive in
                    // whichever order the calls finish. The later sort by defect number fixes the
                    // displayed order.
                    this._defectList.AddRange(response.Select(obj => new LinkedDefectViewModel(obj, base.NavigationContext) { VesselId = OrderHeaderDetails.VesselId }));
                }
            }
        }

        /// <summary>
        /// Appends defects linked to this order through corrective actions. It uses the same header
        /// guard as SetMappedDefectsAsync, so both loaders run together or not at all.
        /// </summary>
        private async Task GetLinkedDefectCorrectiveActionDetails(CancellationToken token)
        {

            if (OrderHeaderDetails != null && !string.IsNullOrWhiteSpace(OrderHeaderDetails.OrderId) && !string.IsNullOrWhiteSpace(OrderHeaderDetails.VesselId))
            {
                List<LinkedDefectCorrectiveActionResponse> result = null;
                // Asks for defects linked to this order's purchase order header, using the enum
                // key values for the association type and table. The order id is the only linked
                // key sent.
                var request = new LinkedDefectCorrectiveActionRequest
                {
                    VlkIdAssociationType = EnumsHelper.GetKeyValue(VesselModuleAssociationType.AdditionalFaultInformation),
                    LinkedPkIds = new List<string> { OrderHeaderDetails.OrderId },
                    LinkedTable = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.PurchaseOrderHeader),
                    VesselId = OrderHeaderDetails.VesselId
                };
                try
                {
                    result = await this.VMService.DataService.SSDefectManagerAPI.GetLinkedDefectCorrectiveActionDetails(request, token);
                }
                catch (OperationCanceledException) { }

                if (result != null && result.Any())
                {
                    // Corrective-action results are mapped to LinkedDefect and flagged
                    // IsCorrectiveActionLinked so they can be told apart from directly mapped
                    // defects.
                    this._defectList.AddRange(result.Select(obj =>
                    {
                        // Only the fields listed here are copied into the LinkedDefect. Every
                        // other field keeps its default.
                        var newvm = new LinkedDefectViewModel(new LinkedDefect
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
                            VesselId = OrderHeaderDetails.VesselId,
                            IsCorrectiveActionLinked = true
                        };

                        return newvm;
                    }));
                }
            }
        }

        /// <summary>
        /// Handler attached to each published defect. It closes the open view when that defect
        /// navigates away.
        /// </summary>
        private void OnNavigatingViewDefects(object sender, System.EventArgs e)
        {
            IsOpen = false;
        }
        #endregion
        #region public methods
        /// <summary>
        /// Unregisters from the messenger first so no refresh arrives during teardown, then cleans
        /// up and drops each child view model before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "VesselOrderDetail", RefreshVesselOrderDetail);
            if (AccessoryWorkList != null)
            {
                // Each child is cleaned up before its reference is dropped, and the nulling goes
                // through the setters, so bindings see the change.
                AccessoryWorkList.Cleanup();
                AccessoryWorkList = null;
            }
            if (ParameterDetails != null)
            {
                ParameterDetails.Cleanup();
                ParameterDetails = null;
            }

            // Dropping the commands means a later read of either command property builds a new
            // instance.
            _setSelectedTabCommand = null;

            if (OrderTrackList != null)
            {
                OrderTrackList.Cleanup();
                OrderTrackList = null;
            }

            if (Details != null)
            {
                Details.Cleanup();
                Details = null;
            }

            if (OrderPreviewDetail != null)
            {
                OrderPreviewDetail.Cleanup();
                OrderPreviewDetail = null;
            }
            if (ComponentDetail != null)
            {
                ComponentDetail.Cleanup();
                ComponentDetail = null;
            }

            if (FreightOrderDetails != null)
            {
                FreightOrderDetails.Cleanup();
                FreightOrderDetails = null;
            }

            // These are plain data with no Cleanup; only the reference is dropped.
            if (DeliveryDetail != null)
            {
                DeliveryDetail = null;
            }

            if (PickUpFromDetail != null)
            {
                PickUpFromDetail = null;
            }
            
            if (OrderTrackerData != null)
            {
                OrderTrackerData.Cleanup();
                OrderTrackerData = null;
            }

            _showMappedDefectsCommand = null;
            // Uses the fields directly, so no change notifications are raised for the defect list.
            if (_mappedDefects != null)
            {
                _mappedDefects.Cleanup();
                _mappedDefects = null;
            }
            if (_defectList != null)
            {
                // Each defect view model is cleaned up before the list is cleared and released.
                _defectList.ForEach(obj => obj.Cleanup());
                _defectList.Clear();
                _defectList = null;
            }

            // Base cleanup runs last, after every child view model has been released.
            base.Cleanup();
        }


        #endregion
    }
}
