/*
 * Drives the summary step of the add-goods-receipt wizard. When the step is selected it copies the
 * shared order lines, counts them by status for parts and for services, and fills the part and
 * service lists shown to the user. A line whose Unit is exactly "serv" counts as a service and
 * every other line as a part, and that split runs through every count and filter. Six flags pick
 * which lines each list shows (selected, not selected, or all), and a flag refills its list from
 * the local copy when it turns true. A command opens the vessel listing for the shared vessel id,
 * and Cleanup releases the collections.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using PurchaseOrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType;


namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddGoodsReceipt
{
    public class AddGoodsReceiptSummaryWizardStepViewModel : WizardStepViewModel<GoodReceiptViewModelWrapper>
    {

        #region Fields
        /// <summary>
        /// Local copy of SharedData.PartList with selected lines first. OnSelected rebuilds it, and
        /// every filter setter and count reads from it instead of the shared list.
        /// </summary>
        SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper> _Localparts;
        /// <summary>
        /// Status rows for part lines: partially received, received and not received, rebuilt in
        /// that order on each selection.
        /// </summary>
        SpecialisedObservableCollection<OrderLineStatsEntity> _orderLineStatus;
        /// <summary>
        /// The same three status rows, computed over service lines only.
        /// </summary>
        SpecialisedObservableCollection<OrderLineStatsEntity> _serviceLineStatus;
        RelayCommand _navigateVesselCommand;
        #endregion
        #region Properties

        public SpecialisedObservableCollection<OrderLineStatsEntity> OrderLineStatus
        {
            get
            {
                return _orderLineStatus;
            }

            set
            {
                Set<SpecialisedObservableCollection<OrderLineStatsEntity>>(() => OrderLineStatus, ref _orderLineStatus, value);
            }
        }
        public SpecialisedObservableCollection<OrderLineStatsEntity> ServiceLineStatus
        {
            get
            {
                return _serviceLineStatus;
            }

            set
            {
                Set<SpecialisedObservableCollection<OrderLineStatsEntity>>(() => ServiceLineStatus, ref _serviceLineStatus, value);
            }
        }

        DateTime _goodsReceiptDate;
        public DateTime GoodsReceiptDate
        {
            get
            {
                return _goodsReceiptDate;
            }

            set
            {
                Set<DateTime>(() => GoodsReceiptDate, ref _goodsReceiptDate, value);
            }
        }

        SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper> _partList;
        public SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper> PartList
        {
            get
            {
                return _partList;
            }

            set
            {
                Set<SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper>>(() => PartList, ref _partList, value);
            }
        }
        SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper> _serviceList;
        public SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper> ServiceList
        {
            get
            {
                return _serviceList;
            }

            set
            {
                Set<SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper>>(() => ServiceList, ref _serviceList, value);
            }
        }

        /// <summary>
        /// Not raised by any setter here. The view learns of a new value only through the
        /// RaisePropertyChanged call in OnSelected.
        /// </summary>
        public bool IsCommentVisible
        {
            get
            {
                // True when at least one rating entry has IsRating false. A null SharedData or
                // RatingList gives false instead of throwing.
                return SharedData != null && SharedData.RatingList != null &&  SharedData.RatingList.Any(x => !x.IsRating);
            }
        }
        bool _isPartReceived;
        public bool IsPartReceived
        {
            get
            {
                return _isPartReceived;
            }

            set
            {
                // Set returns true only when the value actually changes, so the list is refilled
                // only on a real change and only when the flag becomes true; setting it false
                // leaves PartList as it was.
                if (Set<bool>(() => IsPartReceived, ref _isPartReceived, value))
                {
                    if (IsPartReceived)
                    {
                        // If _Localparts is empty, PartList keeps its previous contents rather
                        // than being cleared.
                        if (PartList != null && _Localparts!=null && _Localparts.Any())
                        {
                            PartList.Clear();
                            // Keeps part lines the user selected. The comparison with "serv" is an
                            // exact ordinal match, so a unit such as "SERV" counts as a part.
                            PartList.AddRange(_Localparts.Where(x => x.IsSelect && x.Unit!= "serv"));
                        }
                    }
                }
            }
        }
        bool _isPartNotReceived;
        public bool IsPartNotReceived
        {
            get
            {
                return _isPartNotReceived;
            }

            set
            {
                if (Set<bool>(() => IsPartNotReceived, ref _isPartNotReceived, value))
                {
                    if (IsPartNotReceived)
                    {
                        if (PartList != null && _Localparts != null && _Localparts.Any())
                        {
                            PartList.Clear();
                            // Keeps part lines that were not selected. In OnSelected the
                            // not-received count uses this same rule, IsSelect false, not the line
                            // status.
                            PartList.AddRange(_Localparts.Where(x => !x.IsSelect && x.Unit != "serv"));
                        }
                    }
                }
            }
        }
        bool _isAllPart;
        public bool IsAllPart
        {
            get
            {
                return _isAllPart;
            }

            set
            {
                if (Set<bool>(() => IsAllPart, ref _isAllPart, value))
                {
                    if (IsAllPart)
                    {
                        if (PartList != null && _Localparts != null && _Localparts.Any())
                        {
                            PartList.Clear();
                            // Keeps every part line whatever its selection. _Localparts lists
                            // selected lines first, so those appear at the top.
                            PartList.AddRange(_Localparts.Where(x =>x.Unit != "serv"));
                        }
                    }
                }
            }
        }
        bool _isServiceReceived;
        public bool IsServiceReceived
        {
            get
            {
                return _isServiceReceived;
            }

            set
            {
                if (Set<bool>(() => IsServiceReceived, ref _isServiceReceived, value))
                {
                    if (IsServiceReceived)
                    {
                        if (ServiceList != null && _Localparts != null && _Localparts.Any())
                        {
                            ServiceList.Clear();
                            // Same pattern as IsPartReceived, but fills ServiceList with selected
                            // lines whose Unit is "serv".
                            ServiceList.AddRange(_Localparts.Where(x => x.IsSelect && x.Unit == "serv"));
                        }
                    }
                }
            }
        }
        bool _isServiceNotReceived;
        public bool IsServicNotReceived
        {
            get
            {
                return _isServiceNotReceived;
            }

            set
            {
                if (Set<bool>(() => IsServicNotReceived, ref _isServiceNotReceived, value))
                {
                    if (IsServicNotReceived)
                    {
                        if (ServiceList != null && _Localparts != null && _Localparts.Any())
                        {
                            ServiceList.Clear();
                            // Keeps service lines that were not selected, matching the
                            // not-received count in ServiceLineStatus.
                            ServiceList.AddRange(_Localparts.Where(x => !x.IsSelect && x.Unit == "serv"));
                        }
                    }
                }
            }
        }
        bool _isAllService;
        public bool IsAllService
        {
            get
            {
                return _isAllService;
            }

            set
            {
                if (Set<bool>(() => IsAllService, ref _isAllService, value))
                {
                    if (IsAllService)
                    {
                        if (ServiceList != null && _Localparts != null && _Localparts.Any())
                        {
                            ServiceList.Clear();
                            // Keeps every service line. OnSelected sets this flag to true, so this
                            // is the view a user sees first.
                            ServiceList.AddRange(_Localparts.Where(x => x.Unit == "serv"));
                        }
                    }
                }
            }
        }
        public bool IsPartListAvailble
        {
            get
            {
                // True only when some part line is selected and also has IsGoodsReceiptEnable set.
                // Service lines never count. OnSelected raises the change after it rebuilds
                // _Localparts.
                return _Localparts != null && _Localparts.Any(x => x.Unit != "serv" && x.IsSelect && x.IsGoodsReceiptEnable);
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Creates every collection up front, so the filter setters and OnSelected find non-null
        /// lists. Their contents stay empty until the step is selected.
        /// </summary>
        public AddGoodsReceiptSummaryWizardStepViewModel(INavigationContext context, Action raiseCommandChangesAction, GoodReceiptViewModelWrapper sharedObject, int index)
            : base(context, "Summary", raiseCommandChangesAction, sharedObject, index)
        {
            PartList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper>();
            ServiceList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper>();
            _Localparts = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper>();
            OrderLineStatus = new SpecialisedObservableCollection<OrderLineStatsEntity>();
            ServiceLineStatus = new SpecialisedObservableCollection<OrderLineStatsEntity>();
        }
        /// <summary>
        /// Parameterless constructor for the designer. It uses a design navigation context, no
        /// command refresh callback, no shared object and step index 4, and loads sample lines only
        /// in design mode.
        /// </summary>
        public AddGoodsReceiptSummaryWizardStepViewModel() : base(NavigationContext.DesignContext(), "Summary", null, null, 4)
        {
            if (IsInDesignMode)
            {
                LoadDummyData();
            }
        }

        #endregion

        #region Methods

        public RelayCommand NavigateVesselCommand
        {
            get
            {
                // Created on first access and cached. No can-execute check is passed, so the
                // command is always enabled and NavigateVessel does the guarding itself.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
            }
        }

        private void NavigateVessel()
        {
            if (CanNavigateVessel())
            {
                // Navigates only when the shared data holds a non-blank vessel id; otherwise the
                // command does nothing.
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(SharedData.VesselId);
            }
        }

        private bool CanNavigateVessel()
        {
            return (SharedData != null) && (!string.IsNullOrWhiteSpace(SharedData.VesselId));
        }

        private void LoadDummyData()
        {

            // Replaces SharedData with a new sample wrapper that has notes, ratings and a service
            // order type, so the designer can render the summary without live data.
            SharedData = new GoodReceiptViewModelWrapper();
            SharedData.AttachmentsList = new Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition.SupportingDocumentsListViewModel();
            SharedData.DelieveryNotes = "Test";
            SharedData.PackingQualityRatings = 3;
            SharedData.DocumentationRatings = 4;
            SharedData.OrderType = PurchaseOrderType.Service;

            PartList = new SpecialisedObservableCollection<GoodReceiptDetailResponseViewModelWrapper>
            {
               new GoodReceiptDetailResponseViewModelWrapper(  new Contracts.Custom.PlannedMaintenance.GoodReceiptDetailResponse() {
                   OrderLineNumber = 1,
                   ComponentName = "Main Engine",
                   ComponentClassCode = "ABCD",
                   ComponentModel = "Model1",
                   ComponentMaker = "Ford",
                   Status = PurchaseOrderStatus.Received,
                   PartName = "Piston with Piston Rings",
                   MakerRefNo = "23556",
                   DrawingPosition = "DF 888",
                   PlateSheetNo = "P90103-0008",
                   VivId = "PHOA00000390",
                   ReceivedQty = 6,
                   QuantityOrdered = 6,
                   PoorQuality = true,
                   IncorrectItem = false,
                   CertificateRequired = true,
                   ReceivedPort = "Mumbai",
                   ReceivedDate = DateTime.Now,
                   PackingQuality = 2,
                   DamagedQuantity = 0,
                   Unit = "PCS",
                   WarrantyDate = DateTime.Now.AddYears(1)
               }, new SpareLocationEditableCollection(),
               NavigationContext.DesignContext(), true) {OrderStatusColor = KPI.Blue,IsSelect=true},

               new GoodReceiptDetailResponseViewModelWrapper(  new Contracts.Custom.PlannedMaintenance.GoodReceiptDetailResponse() {
                   OrderLineNumber = 2,
                   ComponentName = "Main Engine",
                   ComponentClassCode = "GVGH121",
                   ComponentModel = "Model2",
                   ComponentMaker = "TATA",
                   Status = PurchaseOrderStatus.Sent,
                   PartName = "Piston with Piston Rings",
                   MakerRefNo = "23556",
                   DrawingPosition = "UT 866",
                   PlateSheetNo = "P90103-0008",
                   VivId = "PHOA00000391",
                   ReceivedQty = 0,
                   QuantityOrdered = 6,
                   PoorQuality = false,
                   IncorrectItem = false,
                   CertificateRequired = true,
                   ReceivedPort = "Mumbai",
                   ReceivedDate = DateTime.Now,
                   PackingQuality = 3,
                   DamagedQuantity = 0,
                   Unit = "PCS",
                   WarrantyDate = DateTime.Now.AddYears(1)
               }, new SpareLocationEditableCollection(),
               NavigationContext.DesignContext(), true) { OrderStatusColor = KPI.Amber,IsSelect=true},

               new GoodReceiptDetailResponseViewModelWrapper(  new Contracts.Custom.PlannedMaintenance.GoodReceiptDetailResponse() {
                   OrderLineNumber = 1,
                   ComponentName = "Main Engine",
                   ComponentClassCode = "GIUYH121",
                   ComponentModel = "Model3",
                   ComponentMaker = "ALFA",
                   Status = PurchaseOrderStatus.PartiallyReceived,
                   PartName = "Piston with Piston Rings",
                   MakerRefNo = "23556",
                   DrawingPosition = "DF 888",
                   PlateSheetNo = "P90103-0008",
                   VivId = "PHOA00000390",
                   ReceivedQty = 6,
                   QuantityOrdered = 6,
                   PoorQuality = false,
                   IncorrectItem = false,
                   CertificateRequired = false,
                   ReceivedPort = "Mumbai",
                   ReceivedDate = DateTime.Now,
                   PackingQuality = 3,
                   DamagedQuantity = 0,
                   Unit = "PCS",
                   WarrantyDate = DateTime.Now.AddYears(1)
               }, new SpareLocationEditableCollection(),
               NavigationContext.DesignContext(), true)  {IsSelect=true, OrderStatusColor = KPI.Green },

                  new GoodReceiptDetailResponseViewModelWrapper(  new Contracts.Custom.PlannedMaintenance.GoodReceiptDetailResponse() {
                   OrderLineNumber = 1,
                   ComponentName = "Main Engine",
                   ComponentClassCode = "POYH121",
                   ComponentModel = "Model4",
                   ComponentMaker = "ALFA",
                   Status = PurchaseOrderStatus.Rejected,
                   PartName = "Piston with Piston Rings",
                   MakerRefNo = "23556",
                   DrawingPosition = "DF 888",
                   PlateSheetNo = "P90103-0008",
                   VivId = "PHOA00000390",
                   ReceivedQty = 6,
                   QuantityOrdered = 6,
                   PoorQuality = true,
                   IncorrectItem = true,
                   CertificateRequired = true,
                   ReceivedPort = "Mumbai",
                   ReceivedDate = DateTime.Now,
                   PackingQuality = 3,
                   DamagedQuantity = 6,
                   Unit = "PCS",
                   WarrantyDate = DateTime.Now.AddYears(1)
               }, new SpareLocationEditableCollection(),
               NavigationContext.DesignContext(), true) { IsSelect=true,OrderStatusColor = KPI.Red },
            };
            // Design data only: both lists point to the same collection instance, so the designer
            // shows the sample lines in the parts and the services area.
            ServiceList = PartList;
            OrderLineStatus = new SpecialisedObservableCollection<OrderLineStatsEntity>();
            OrderLineStatus.Add(new OrderLineStatsEntity
            {
                ForegroundColor = KPI.Blue,
                OrdersCount = PartList.Count(x => x.Status == PurchaseOrderStatus.PartiallyReceived),
                Statistics = OrderLinesStatisticType.PartiallyReceived
            });
            OrderLineStatus.Add(new OrderLineStatsEntity
            {
                ForegroundColor = KPI.Green,
                OrdersCount = PartList.Count(x => x.Status == PurchaseOrderStatus.Received),
                Statistics = OrderLinesStatisticType.Received
            });
            OrderLineStatus.Add(new OrderLineStatsEntity
            {
                ForegroundColor = KPI.Red,
                OrdersCount = PartList.Count(x => x.Status != PurchaseOrderStatus.Received || x.Status != PurchaseOrderStatus.PartiallyReceived),
                Statistics = OrderLinesStatisticType.NotReceived,
                IsLastItem = true
            });
            // As with the lists, both status areas share one collection in design data.
            ServiceLineStatus = OrderLineStatus;
        }

        protected override void OnSelected()
        {
            // Clears and refills the existing collection instead of replacing it, so the view
            // stays bound to the same instance.
            _Localparts.Clear();
            // OrderBy on !IsSelect puts false (selected) before true, and the sort is stable. For
            // example [A unselected, B selected, C unselected] becomes [B, A, C].
            _Localparts.AddRange(SharedData.PartList.OrderBy(part => !part.IsSelect).ToList());
            // Both status collections are cleared even when no lines exist, so an empty order
            // shows no rows instead of stale counts.
            OrderLineStatus.Clear();
            ServiceLineStatus.Clear();
            if (_Localparts != null && _Localparts.Any())
            {
                // The partially received and received counts go by Status and ignore selection.
                // For example, parts P1 (PCS, Received, selected) and P2 (PCS, Sent, unselected)
                // give partially received 0, received 1 and not received 1.
                OrderLineStatus.Add(new OrderLineStatsEntity
                {
                    ForegroundColor = KPI.Blue,
                    OrdersCount = _Localparts.Count(x=>x.Unit!="serv" && x.Status== PurchaseOrderStatus.PartiallyReceived),
                    Statistics = OrderLinesStatisticType.PartiallyReceived
                });
                OrderLineStatus.Add(new OrderLineStatsEntity
                {
                    ForegroundColor = KPI.Green,
                    OrdersCount = _Localparts.Count(x => x.Unit != "serv" && x.Status == PurchaseOrderStatus.Received),
                    Statistics = OrderLinesStatisticType.Received
                });
                // Not received here means not selected in the earlier step, whatever the line
                // status. IsLastItem marks this as the final row of the set.
                OrderLineStatus.Add(new OrderLineStatsEntity
                {
                    ForegroundColor = KPI.Amber,
                    OrdersCount = _Localparts.Count(x => x.Unit != "serv" && !x.IsSelect),
                    Statistics = OrderLinesStatisticType.NotReceived,
                    IsLastItem = true
                });
                // Service rows repeat the three part counts over lines whose Unit is "serv". With
                // one service S1 (PartiallyReceived, selected), they read 1, 0 and 0.
                ServiceLineStatus.Add(new OrderLineStatsEntity
                {
                    ForegroundColor = KPI.Blue,
                    OrdersCount = _Localparts.Count(x => x.Status == PurchaseOrderStatus.PartiallyReceived && x.Unit == "serv"),
                    Statistics = OrderLinesStatisticType.PartiallyReceived
                });
                ServiceLineStatus.Add(new OrderLineStatsEntity
                {
                    ForegroundColor = KPI.Green,
                    OrdersCount = _Localparts.Count(x => x.Status == PurchaseOrderStatus.Received && x.Unit == "serv"),
                    Statistics = OrderLinesStatisticType.Received
                });
                ServiceLineStatus.Add(new OrderLineStatsEntity
                {
                    ForegroundColor = KPI.Amber,
                    OrdersCount = _Localparts.Count(x => !x.IsSelect && x.Unit == "serv"),
                    Statistics = OrderLinesStatisticType.NotReceived,
                    IsLastItem = true
                });

            }
            // IsCommentVisible has no backing field or setter, so this is the only place its value
            // is pushed to the view.
            RaisePropertyChanged(() => IsCommentVisible);
            // Set returns false when the value does not change, so setting IsAllPart or
            // IsAllService to true when it is already true would not refill its list. Each list
            // whose flag is already true is refilled here directly; otherwise setting the flag to
            // true fills it through its setter.
            if (IsAllPart && IsAllService)
            {
                PartList.Clear();
                ServiceList.Clear();
                PartList.AddRange(_Localparts.Where(x => x.Unit != "serv"));
                ServiceList.AddRange(_Localparts.Where(x => x.Unit == "serv"));
            }
            else
            {
                if (IsAllPart)
                {
                    PartList.Clear();
                    PartList.AddRange(_Localparts.Where(x => x.Unit != "serv"));
                }
                if (IsAllService)
                {
                    ServiceList.Clear();
                    ServiceList.AddRange(_Localparts.Where(x => x.Unit == "serv"));
                }
                // On first selection both flags are false, so these assignments change them and
                // their setters fill both lists. The refills above cover flags that were already
                // true.
                IsAllPart = true;
                IsAllService = true;
            }
            // Raised last, after _Localparts has been rebuilt, so the view reads the availability
            // computed from the current lines.
            RaisePropertyChanged(()=>IsPartListAvailble);
        }


        /// <summary>
        /// Cleans up each owned collection and then nulls its field. OnSelected uses _Localparts
        /// and the status collections without checking them for null, so it must run only before
        /// this method.
        /// </summary>
        public override void Cleanup()
        {
            if (_partList != null)
            {
                _partList.Cleanup();
                _partList = null;
            }
            if (_Localparts != null)
            {
                _Localparts.Cleanup();
                _Localparts = null;
            }
            if (_orderLineStatus != null)
            {
                _orderLineStatus.Cleanup();
                _orderLineStatus = null;
            }
            if (_serviceList != null)
            {
                _serviceList.Cleanup();
                _serviceList = null;
            }
            if (_serviceLineStatus != null)
            {
                _serviceLineStatus.Cleanup();
                _serviceLineStatus = null;
            }
            // Drops the cached command, so a later read of NavigateVesselCommand would create a
            // new one.
            _navigateVesselCommand = null;
            
            base.Cleanup();
        }
        #endregion
    }
}
