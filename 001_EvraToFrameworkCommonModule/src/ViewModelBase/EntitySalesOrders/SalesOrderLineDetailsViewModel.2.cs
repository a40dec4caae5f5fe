using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.ModelHelper;
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// View model for one sales order line. It exposes the entity's fields with dirty tracking,
    /// validates quantity and unit price, derives the net amount and a KPI level, and loads
    /// spare-part details on demand.
    /// </summary>
    public class SalesOrderLineDetailsViewModel : BaseEntityWrapper<SalesOrderLineDetails>
    {
        #region Private Fields
        private List<PurchasingAttributeLookupCodeDetail> _orderLineStatusList;
        private string _orderLineStatusName;
        private string _orderLineStatusDescription;
        private string _productName;
        private string _productCategory;
        private string _referenceNumber;
        private string _unitId;
        private string _chhId;
        private GeneralLedgerVoucherAccount _accountEntity;
        private bool _isAuxCountUpdateOnAccountChange;
        private EntitySparePartDetailViewModel _entityPartDetails;
        private int _auxReadCount;
        private int? _remainingOnBoard;
        private RelayCommand<string> _getSparePartDetailCommand;
        #endregion Private Fields

        #region Public Properties
        public string SorId
        {
            get { return Entity?.SorId; }
            set
            {
                // With no entity the assignment is dropped silently and no change is raised. The
                // same rule holds for every entity-backed property below.
                if (Entity != null)
                {
                    // The entity is only marked dirty when the value really differs. The change
                    // notification below is raised even for an equal value, so bindings still
                    // refresh.
                    if (!Equals(Entity.SorId, value))
                    {
                        Entity.SorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorId);
                }
            }
        }

        public string CoyId
        {
            get { return Entity?.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string SloOrderNo
        {
            get { return Entity?.SloOrderNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SloOrderNo, value))
                    {
                        Entity.SloOrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SloOrderNo);
                }
            }
        }

        public string EpiId
        {
            get { return Entity?.EpiId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EpiId, value))
                    {
                        Entity.EpiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EpiId);
                }
            }
        }

        public string EppId
        {
            get { return Entity?.EppId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EppId, value))
                    {
                        Entity.EppId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EppId);
                }
            }
        }

        public int? SorQuantity
        {
            get { return Entity?.SorQuantity; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorQuantity, value))
                    {
                        Entity.SorQuantity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorQuantity);
                }
            }
        }

        public decimal? SorUnitPrice
        {
            get { return Entity?.SorUnitPrice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorUnitPrice, value))
                    {
                        Entity.SorUnitPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorUnitPrice);
                }
            }
        }

        public decimal? SorDiscount
        {
            get { return Entity?.SorDiscount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorDiscount, value))
                    {
                        Entity.SorDiscount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorDiscount);
                }
            }
        }

        public string AccId
        {
            get { return Entity?.AccId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        public string SorVessel
        {
            get { return Entity?.SorVessel; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorVessel, value))
                    {
                        Entity.SorVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorVessel);
                }
            }
        }

        public string SorDepartment
        {
            get { return Entity?.SorDepartment; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorDepartment, value))
                    {
                        Entity.SorDepartment = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorDepartment);
                }
            }
        }

        public string SorEmployee
        {
            get { return Entity?.SorEmployee; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorEmployee, value))
                    {
                        Entity.SorEmployee = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorEmployee);
                }
            }
        }

        public string SorProject
        {
            get { return Entity?.SorProject; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorProject, value))
                    {
                        Entity.SorProject = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorProject);
                }
            }
        }

        public string SorGroup
        {
            get { return Entity?.SorGroup; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorGroup, value))
                    {
                        Entity.SorGroup = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorGroup);
                }
            }
        }

        public string SorExpense
        {
            get { return Entity?.SorExpense; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorExpense, value))
                    {
                        Entity.SorExpense = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorExpense);
                }
            }
        }

        public string SorAux7
        {
            get { return Entity?.SorAux7; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorAux7, value))
                    {
                        Entity.SorAux7 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorAux7);
                }
            }
        }

        public string SorAux8
        {
            get { return Entity?.SorAux8; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorAux8, value))
                    {
                        Entity.SorAux8 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorAux8);
                }
            }
        }

        public string SorAux9
        {
            get { return Entity?.SorAux9; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorAux9, value))
                    {
                        Entity.SorAux9 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorAux9);
                }
            }
        }

        public string SorHdmc1
        {
            get { return Entity?.SorHdmc1; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorHdmc1, value))
                    {
                        Entity.SorHdmc1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorHdmc1);
                }
            }
        }

        public string SorHdmc3
        {
            get { return Entity?.SorHdmc3; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorHdmc3, value))
                    {
                        Entity.SorHdmc3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorHdmc3);
                }
            }
        }

        public int? SorLineNo
        {
            get { return Entity?.SorLineNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorLineNo, value))
                    {
                        Entity.SorLineNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorLineNo);
                }
            }
        }

        public string SorText
        {
            get { return Entity?.SorText; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorText, value))
                    {
                        Entity.SorText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorText);
                }
            }
        }

        public string SorStatus
        {
            get { return Entity?.SorStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorStatus, value))
                    {
                        Entity.SorStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorStatus);
                }
            }
        }

        public DateTime? SorDeliveryDate
        {
            get { return Entity?.SorDeliveryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SorDeliveryDate, value))
                    {
                        Entity.SorDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorDeliveryDate);
                }
            }
        }

        public int? RequestedQty
        {
            get { return Entity?.RequestedQty; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestedQty, value))
                    {
                        Entity.RequestedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestedQty);
                }
            }
        }

        public int? OrderedQty
        {
            get { return Entity?.OrderedQty; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderedQty, value))
                    {
                        Entity.OrderedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderedQty);
                }
            }
        }

        public int? ReceivedQty
        {
            get { return Entity?.ReceivedQty; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReceivedQty, value))
                    {
                        Entity.ReceivedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedQty);
                }
            }
        }
        /// <summary>
        /// Lookup codes that map the stored status key to a display name and description. They are
        /// supplied by the constructor that takes a chhId.
        /// </summary>
        public List<PurchasingAttributeLookupCodeDetail> OrderLineStatusList
        {
            get { return _orderLineStatusList; }
            set
            {
                Set(() => OrderLineStatusList, ref _orderLineStatusList, value);
            }
        }

        public string OrderLineStatusName
        {
            get { return _orderLineStatusName; }
            set
            {
                Set(() => OrderLineStatusName, ref _orderLineStatusName, value);
            }
        }
        public string OrderLineStatusDescription
        {
            get { return _orderLineStatusDescription; }
            set
            {
                Set(() => OrderLineStatusDescription, ref _orderLineStatusDescription, value);
            }
        }

        public string ProductName
        {
            get { return _productName; }
            set
            {
                Set(() => ProductName, ref _productName, value);
            }
        }
        public string ProductCategory
        {
            get { return _productCategory; }
            set
            {
                Set(() => ProductCategory, ref _productCategory, value);
            }
        }

        public string ReferenceNumber
        {
            get { return _referenceNumber; }
            set
            {
                Set(() => ReferenceNumber, ref _referenceNumber, value);
            }
        }

        public string UnitId
        {
            get { return _unitId; }
            set
            {
                Set(() => UnitId, ref _unitId, value);
            }
        }
        /// <summary>
        /// Read-only and worked out on each read. It has no setter and no backing field.
        /// </summary>
        public decimal? NetAmount
        {
            // Discount is a percentage taken off the unit price before multiplying by quantity,
            // and any null counts as 0. Example: price 10, discount 15, quantity 4 gives (10 -
            // 1.5) * 4 = 34. A null quantity or price gives 0, and a null discount gives the full
            // price.
            get { return ((SorUnitPrice ?? 0) - (SorUnitPrice ?? 0) * (SorDiscount ?? 0) / 100) * (SorQuantity ?? 0); }
        }

        public GeneralLedgerVoucherAccount AccountEntity
        {
            get { return _accountEntity; }
            set
            {
                Set(() => AccountEntity, ref _accountEntity, value);
            }
        }

        public EntitySparePartDetailViewModel EntityPartDetails
        {
            get { return _entityPartDetails; }
            set
            {
                Set(() => EntityPartDetails, ref _entityPartDetails, value);
            }
        }

        public int AuxReadCount
        {
            get { return _auxReadCount; }
            set
            {
                Set(() => AuxReadCount, ref _auxReadCount, value);
            }
        }

        public int? RemainingOnBoard
        {
            get { return _remainingOnBoard; }
            set
            {
                Set(() => RemainingOnBoard, ref _remainingOnBoard, value);
            }
        }

        public KPI SalesOrderLineStatus
        {
            get
            {
                // Compares the stored status key with the key strings of the two enum members.
                // Invoiced and PartiallyDelivered show a warning; every other status, including
                // null, shows success. This getter reads Entity directly, so it needs an entity.
                if (Entity.SorStatus == EnumsHelper.GetKeyValue(EntitySalesOrderLineStatus.Invoiced) || Entity.SorStatus == EnumsHelper.GetKeyValue(EntitySalesOrderLineStatus.PartiallyDelivered))
                {
                    return KPI.Warning;
                }
                return KPI.Success;
            }
        }

        /// <summary>
        /// Created on first access and cached in the field until Cleanup clears it.
        /// </summary>
        public RelayCommand<string> GetSparePartDetailCommand => _getSparePartDetailCommand ?? (_getSparePartDetailCommand = new RelayCommand<string>(GetSparePartDetail));

        #endregion

        #region Constructor

        /// <summary>
        /// Chains to the existing-entity constructor first, so the validations are registered
        /// before the status lookup. The list must be assigned before SetOrderLineStatus, which
        /// reads it.
        /// </summary>
        public SalesOrderLineDetailsViewModel(SalesOrderLineDetails entity, INavigationContext context, string chhId, 
            List<PurchasingAttributeLookupCodeDetail> _orderLineStatus)
            : this(entity, context, true)
        {
            _chhId = chhId;
            OrderLineStatusList = _orderLineStatus;

            // The status name and description are filled in only here. Setting SorStatus later
            // does not change them.
            SetOrderLineStatus();
        }

        /// <summary>
        /// Wraps an existing entity. It passes false as the third base argument, where the
        /// constructor for a new entity passes true.
        /// </summary>
        public SalesOrderLineDetailsViewModel(SalesOrderLineDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }        

        public SalesOrderLineDetailsViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Creates a fresh empty SalesOrderLineDetails. Its quantity and unit price start null, so
        /// both validations report blank until they are filled in.
        /// </summary>
        public SalesOrderLineDetailsViewModel(INavigationContext context,bool isStartMarkingDirty)
            : base(new SalesOrderLineDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();            
        }

        /// <summary>
        /// OnInitialised is not called here, so no quantity or unit price rules are registered.
        /// </summary>
        public SalesOrderLineDetailsViewModel()
        {
        }

        /// <summary>
        /// Looks up the entity's status key among the lookup codes by PatId. A null list or no
        /// matching code leaves the name and description as they were.
        /// </summary>
        private void SetOrderLineStatus()
        {
            if (OrderLineStatusList != null)
            {
                var status = OrderLineStatusList.FirstOrDefault(x => x.PatId == Entity.SorStatus);
                if (status != null)
                {
                    OrderLineStatusName = status.PatName;
                    OrderLineStatusDescription = status.PatDescription;
                }
            }
        }

        private void OnInitialised()
        {
            // Null reports the blank message, and zero or a negative number reports the
            // greater-than message. Only a positive quantity passes.
            AddPropertyValidation(() => SorQuantity, () =>
            {
                if (SorQuantity != null && SorQuantity <= 0)
                {
                    return "Quantity should be greater than 0.";
                }
                else if (SorQuantity == null)
                {
                    return "Quantity cannot be blank.";
                }
                else
                {
                    return null;
                }
            });

            // Only a missing price is rejected. Zero and negative unit prices pass.
            AddPropertyValidation(() => SorUnitPrice, () =>
            {
                if (SorUnitPrice == null)
                {
                    return "Unit price cannot be blank.";
                }
                else
                {
                    return null;
                }
            });
        }

        private void GetSparePartDetail(string selectedPartId)
        {
            // Null, empty or whitespace ids are ignored and nothing is loaded.
            if (!string.IsNullOrWhiteSpace(selectedPartId))
            {
                // The task is not awaited. The command returns at once, and the result arrives
                // through the EntityPartDetails change notification.
                Task dummyFuncAsync = GetPartDetailAsync(selectedPartId);
            }
        }

        /// <summary>
        /// Loads at most once per view model. Once EntityPartDetails is set, later calls do nothing
        /// even when given a different part id.
        /// </summary>
        private async Task GetPartDetailAsync(string selectedPartId)
        {
            if (_entityPartDetails == null)
            {
                EntitySparePartDetail entitySparePartDetail = null;
                // Any earlier token is released before a fresh one is created for this request.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                // Each AddIsBusy is paired with the RemoveIsBusy in finally, so the busy state is
                // cleared after success, cancellation or an exception.
                AddIsBusy();
                try
                {
                    entitySparePartDetail = await VMService.DataService.PurchasingDataserviceAPI.GetEntitySparePartDetail(selectedPartId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (entitySparePartDetail != null)
                {
                    EntityPartDetails = new EntitySparePartDetailViewModel(entitySparePartDetail, NavigationContext);
                }
                else
                {
                    EntityPartDetails = new EntitySparePartDetailViewModel(NavigationContext);
                }
            }
        }

        /// <summary>
        /// Cleans up the child detail view model before dropping it. Fields are cleared directly,
        /// so no change notifications are raised during cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_entityPartDetails != null)
            {
                _entityPartDetails.Cleanup();
                _entityPartDetails = null;
            }
            _accountEntity = null;
            // Clearing the cached command means the next access to GetSparePartDetailCommand
            // builds a new one.
            _getSparePartDetailCommand = null;
            // The base cleanup runs last, after this class has released its own references.
            base.Cleanup();
        }


        #endregion Constructor
    }
}
