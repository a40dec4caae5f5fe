using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.IService.ModuleNavigation;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Sdcontracts.Enums.ProcurementBudget;
using Contracts.Enums;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    /// <summary>
    /// Wraps a WHOrderResponse for display. Entity-backed properties write through to Entity, while
    /// the freight, stage and status values live only in this view model and never mark it dirty.
    /// </summary>
    public class WHOrderResponseViewModel : BaseEntityWrapper<WHOrderResponse>
    {

        #region Fields
        private string _purchaseOrderStage;
        private string _orderStatus;
        private string _freightOrderNumber;
        private string _freightCoyId;
        RelayCommand _navigateOrderCommand;
        RelayCommand _navigateFreightOrderCommand;
        #endregion

        #region Properties
        public string VesselId
        {
            get => Entity?.VesselId;
            // With no Entity the value is dropped and nothing is raised. An equal value skips the
            // dirty mark but still raises PropertyChanged. The other entity-backed setters follow
            // the same pattern.
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.VesselId, value))
                    { Entity.VesselId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }


        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.VesselName, value))
                    { Entity.VesselName = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }


        public string OrderId
        {
            get => Entity?.OrderId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.OrderId, value))
                    { Entity.OrderId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }


        public string OrderNumber
        {
            get => Entity?.OrderNumber;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    { Entity.OrderNumber = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }


        public System.Nullable<System.DateTime> OrderDate
        {
            get => Entity?.OrderDate;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.OrderDate, value))
                    { Entity.OrderDate = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }


        public string OrderTitle
        {
            get => Entity?.OrderTitle;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.OrderTitle, value))
                    { Entity.OrderTitle = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => OrderTitle);
                }
            }
        }


        public System.Nullable<System.DateTime> OrderDeliveryDate
        {
            get => Entity?.OrderDeliveryDate;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.OrderDeliveryDate, value))
                    { Entity.OrderDeliveryDate = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => OrderDeliveryDate);
                }
            }
        }


        public System.Nullable<System.DateTime> WarehouseExpectedDate
        {
            get => Entity?.WarehouseExpectedDate;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.WarehouseExpectedDate, value))
                    { Entity.WarehouseExpectedDate = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => WarehouseExpectedDate);
                }
            }
        }


        public System.Nullable<int> NumberOfPieces
        {
            get => Entity?.NumberOfPieces;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.NumberOfPieces, value))
                    { Entity.NumberOfPieces = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => NumberOfPieces);
                }
            }
        }


        public System.Nullable<decimal> OrderWeight
        {
            get => Entity?.OrderWeight;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.OrderWeight, value))
                    { Entity.OrderWeight = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => OrderWeight);
                }
            }
        }


        public System.Nullable<decimal> OrderCbm
        {
            get => Entity?.OrderCbm;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.OrderCbm, value))
                    { Entity.OrderCbm = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => OrderCbm);
                }
            }
        }


        public string SupplierName
        {
            get => Entity?.SupplierName;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.SupplierName, value))
                    { Entity.SupplierName = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => SupplierName);
                }
            }
        }


        public string AccountingCompanyId
        {
            get => Entity?.AccountingCompanyId;
            set
            {
                if (Entity is not null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    { Entity.AccountingCompanyId = value; AddConditionalIsDirty(); }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Null when there is no entity or no order date. Month abbreviations follow the current
        /// culture, because no culture is passed to ToString.
        /// </summary>
        public string OrderFilterdDate
        {
            get
            {
                if (Entity != null && Entity.OrderDate.HasValue)
                {
                    return Entity.OrderDate.Value.ToString("dd MMM yyyy");
                }
                return null;
            }
        }

        /// <summary>
        /// Same rules as OrderFilterdDate, applied to WarehouseExpectedDate.
        /// </summary>
        public string WarehouseExpectedFilterdDate
        {
            get
            {
                if (Entity != null && Entity.WarehouseExpectedDate.HasValue)
                {
                    return Entity.WarehouseExpectedDate.Value.ToString("dd MMM yyyy");
                }
                return null;
            }
        }

        public string PurchaseOrderStage
        {
            get
            {
                return _purchaseOrderStage;
            }

            set
            {
                Set(() => PurchaseOrderStage, ref _purchaseOrderStage, value);
            }
        }

        /// <summary>
        /// Converts the stored key to a member name through EnumsHelper, then parses it. If the
        /// entity or OrderPriority is null, the enum's default member is returned. Enum.Parse
        /// throws when given a null or unknown name.
        /// </summary>
        public PurchaseOrderPriority WHOrderPriority => Entity is not null && Entity.OrderPriority is not null ? (PurchaseOrderPriority)Enum
                                                          .Parse(typeof(PurchaseOrderPriority), EnumsHelper
                                                            .GetEnumItemFromKeyValue(typeof(PurchaseOrderPriority), Entity.OrderPriority)) : default;

        /// <summary>
        /// Same conversion as WHOrderPriority, using OrderStatus and PurchaseOrderStatus.
        /// </summary>
        public PurchaseOrderStatus WhOrderStatus => Entity is not null && Entity.OrderStatus is not null ? (PurchaseOrderStatus)Enum
                                                          .Parse(typeof(PurchaseOrderStatus), EnumsHelper
                                                            .GetEnumItemFromKeyValue(typeof(PurchaseOrderStatus), Entity.OrderStatus)) : default;
        #endregion

        #region Constructors
        /// <summary>
        /// isStartMarkingDirty defaults to true.
        /// </summary>
        public WHOrderResponseViewModel(WHOrderResponse entity,
                  INavigationContext context)
                  : this(entity, context, true)
        { }

        public WHOrderResponseViewModel(WHOrderResponse entity,
                      INavigationContext context,
                      bool isStartMarkingDirty)
                      : base(entity, context, false, isStartMarkingDirty, true)
        {
            // no view - don't raise notification
            OnInitialised();
        }

        /// <summary>
        /// Starts from a new empty WHOrderResponse, with isStartMarkingDirty defaulting to true.
        /// </summary>
        public WHOrderResponseViewModel(INavigationContext context)
            : this(context, true)
        { }

        public WHOrderResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new WHOrderResponse(), context, true, isStartMarkingDirty, true)
        {
            // view - raise notification
            OnInitialised();
        }

        /// <summary>
        /// Registers no validation rules, because OnInitialised is not called here.
        /// </summary>
        public WHOrderResponseViewModel()
        { }
        #endregion

        /// <summary>
        /// Called by both constructors that pass a context, so validation rules exist only on those
        /// paths.
        /// </summary>
        void OnInitialised()
        {
            AddValidationsRule();
        }
        #region Properties
        public string OrderStatus
        {
            get
            {
                return _orderStatus;
            }

            set
            {
                Set(() => OrderStatus, ref _orderStatus, value);
            }
        }

        /// <summary>
        /// Whole calendar days from the delivery date to today, in local time, with both times of
        /// day ignored. A delivery dated three days ago at 23:59 gives 3. A future delivery date
        /// gives a negative number, and a missing date gives 0.
        /// </summary>
        public int StorageDays
        {
            get
            {
                return OrderDeliveryDate != null && OrderDeliveryDate.HasValue ? DateTime.Today.Date.Subtract(OrderDeliveryDate.Value.Date).Days : 0;
            }
        }

        /// <summary>
        /// String concatenation turns a null part into an empty string. "C1" and "1001" give "C1 -
        /// 1001", while a missing order number gives "C1 - ".
        /// </summary>
        public string AccountingCompanyIdAndOrderNumber
        {
            get
            {
                return AccountingCompanyId + " - " + OrderNumber;
            }
        }

        public string FreightOrderNumber
        {
            get
            {
                return _freightOrderNumber;
            }

            set
            {
                Set(() => FreightOrderNumber, ref _freightOrderNumber, value);
            }
        }

        public string FreightCoyId
        {
            get
            {
                return _freightCoyId;
            }

            set
            {
                Set(() => FreightCoyId, ref _freightCoyId, value);
            }
        }

        public string FOAccountingCompanyIdAndOrderNumber
        {
            get
            {
                // Unlike AccountingCompanyIdAndOrderNumber, this returns an empty string unless
                // both parts are present.
                return !string.IsNullOrWhiteSpace(FreightCoyId) && !string.IsNullOrWhiteSpace(FreightOrderNumber) ? FreightCoyId + " - " + FreightOrderNumber : string.Empty;
            }
        }

        #region Commands
        /// <summary>
        /// Each command is created on first access and cached until Cleanup clears it.
        /// </summary>
        public RelayCommand NavigateOrderCommand => _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand(NavigateOrder, CanNavigateOrder));

        public RelayCommand NavigateFreightOrderCommand => _navigateFreightOrderCommand ?? (_navigateFreightOrderCommand = new RelayCommand(NavigateFreightOrder, CanNavigateFreightOrder));


        bool CanNavigateOrder()
        {
            return Entity != null && !string.IsNullOrEmpty(Entity.OrderNumber) && !string.IsNullOrEmpty(Entity.AccountingCompanyId);
        }

        void NavigateOrder()
        {
            // The guard is repeated because Execute can be called without a prior CanExecute
            // check.
            if (CanNavigateOrder())
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(Entity.OrderNumber, Entity.AccountingCompanyId);
            }
        }

        bool CanNavigateFreightOrder()
        {
            // Reads the view-model fields, not Entity, so this works even when there is no entity.
            return !string.IsNullOrEmpty(FreightOrderNumber) && !string.IsNullOrEmpty(FreightCoyId);
        }

        void NavigateFreightOrder()
        {
            if (CanNavigateFreightOrder())
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(FreightOrderNumber, FreightCoyId);
            }
        }
        #endregion
        #endregion
        void AddValidationsRule()
        {
            // The explicit null test is needed because a lifted comparison such as null <= 0 is
            // false, so a missing value would otherwise pass. Zero or negative values also fail; a
            // weight of 0.5 passes.
            ValidationRules.Add(GetPropertyName(() => NumberOfPieces), () => NumberOfPieces == null || NumberOfPieces <= 0 ? "Pieces are mandatory." : null);
            ValidationRules.Add(GetPropertyName(() => OrderWeight), () => OrderWeight == null || OrderWeight <= 0 ? "Weight is mandatory." : null);
        }

        /// <summary>
        /// The cached commands are dropped before base cleanup, so a later access to either command
        /// property builds a new one.
        /// </summary>
        public override void Cleanup()
        {
            _navigateOrderCommand = null;
            _navigateFreightOrderCommand = null;
            base.Cleanup();
        }
    }
}
