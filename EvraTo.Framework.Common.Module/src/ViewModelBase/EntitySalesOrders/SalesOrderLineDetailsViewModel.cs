/*
 * Wraps a sales order line for editing. Quantity, unit price, discount, delivery date and the
 * requested, ordered and received quantities pass through to the entity with change-only dirty
 * tracking. OnInitialised registers validation for quantity and unit price, while NetAmount and
 * SalesOrderLineStatus are derived on read. SetOrderLineStatus copies the display name and
 * description of the line's status from OrderLineStatusList. GetPartDetailAsync loads spare part
 * detail through the data service at most once until Cleanup releases that child view model and
 * the cached command, so a later use starts afresh.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SalesOrder;
using Telerik.Windows.Data;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using System.Collections.Generic;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    public partial class SalesOrderLineDetailsViewModel : BaseEntityWrapper<SalesOrderLineDetails>
    {
        #region Constructor
        /// <summary>
        /// The quantity message depends on the order of the tests. SorQuantity &lt;= 0 is false for
        /// null under lifted comparison, so null falls through to the blank message. A value of 0
        /// or -1 gives the greater-than-0 message, and 5 passes.
        /// </summary>
        void OnInitialised()
        {
            AddPropertyValidation(() => SorQuantity, () => SorQuantity <= 0 ? "Quantity should be greater than 0." : SorQuantity == null ? "Quantity cannot be blank." : null);
            // Only a missing unit price is rejected; zero or negative prices pass.
            AddPropertyValidation(() => SorUnitPrice, () => SorUnitPrice == null ? "Unit price cannot be blank." : null);
        }
        #endregion

        #region abstract Implementations

        #endregion

        #region Public Property
        List<PurchasingAttributeLookupCodeDetail> _orderLineStatusList;
        /// <summary>
        /// Like the other pass-through properties, the setter ignores writes when there is no
        /// entity and raises notification even when the value is unchanged.
        /// </summary>
        public int? SorQuantity
        {
            get
            {
                return Entity?.SorQuantity;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SorQuantity, value))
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
            get
            {
                return Entity?.SorUnitPrice;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SorUnitPrice, value))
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
            get
            {
                return Entity?.SorDiscount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SorDiscount, value))
                    {
                        Entity.SorDiscount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorDiscount);
                } 
            }
        }

        public int? SorLineNo
        {
            get
            {
                return Entity?.SorLineNo;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SorLineNo, value))
                    {
                        Entity.SorLineNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorLineNo);
                } 
            }
        }

        public DateTime? SorDeliveryDate
        {
            get
            {
                return Entity?.SorDeliveryDate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SorDeliveryDate, value))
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
            get
            {
                return Entity?.RequestedQty;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequestedQty, value))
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
            get
            {
                return Entity?.OrderedQty;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderedQty, value))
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
            get
            {
                return Entity?.ReceivedQty;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceivedQty, value))
                    {
                        Entity.ReceivedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReceivedQty);
                } 
            }
        }

        /// <summary>
        /// Derived on read with nulls treated as 0, so it is 0 without an entity. SorDiscount is a
        /// percentage: price 50, discount 20 and quantity 4 give (50 - 50*20/100) * 4 = 160.
        /// </summary>
        public decimal? NetAmount
        {
            get
            {
                return ((SorUnitPrice ?? 0) - (SorUnitPrice ?? 0) * (SorDiscount ?? 0) / 100) * (SorQuantity ?? 0);
            }
        }

        /// <summary>
        /// Invoiced and PartiallyDelivered lines are flagged Important, and every other status is
        /// Normal. Entity is dereferenced directly, so this getter needs a non-null Entity.
        /// </summary>
        public KPI SalesOrderLineStatus
        {
            get
            {
                if (Entity.SorStatus == EnumsHelper.GetKeyValue(EntitySalesOrderLineStatus.Invoiced) || Entity.SorStatus == EnumsHelper.GetKeyValue(EntitySalesOrderLineStatus.PartiallyDelivered))
                {
                    return KPI.Important;
                }
                return KPI.Normal;
            }
        }

        #endregion

        #region Private/internal field
        string _orderLineStatusName;
        string _orderLineStatusDescription;
        private string _productName, _productCategory, _referenceNumber, _unitId, _chhId;
        private GeneralLedgerVoucherAccount _accountEntity;


        bool _isAuxCountUpdateOnAccountChange;
        #endregion

        #region Command

        /// <summary>
        /// Looks up the first status entry whose PatId equals the line's SorStatus. When the list
        /// is null or holds no match, OrderLineStatusName and OrderLineStatusDescription keep
        /// whatever values they had.
        /// </summary>
        private void SetOrderLineStatus()
        {
            if (OrderLineStatusList !=  null)
            {
                var orderLineStatus = OrderLineStatusList.FirstOrDefault(x => x.PatId == Entity.SorStatus);
                if (orderLineStatus != null)
                {
                    OrderLineStatusName = orderLineStatus.PatName;
                    OrderLineStatusDescription = orderLineStatus.PatDescription;
                }
            }
        }

        #endregion

        #region Method
        EntitySparePartDetailViewModel _entityPartDetails;

        /// <summary>
        /// The guard tests the _entityPartDetails field, so once a detail view model exists, later
        /// calls return at once whatever selectedPartId they pass, until Cleanup clears the field.
        /// The current cancellation token is released before a new one is created for this request.
        /// The busy count added here is removed in finally on every outcome.
        /// </summary>
        private async Task GetPartDetailAsync(string selectedPartId)
        {
            if (_entityPartDetails == null)
            {
                EntitySparePartDetail entitySparePartDetail = null;
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // A cancelled request is swallowed and leaves entitySparePartDetail null. Any
                    // other exception leaves the method after RemoveIsBusy, with EntityPartDetails
                    // unchanged.
                    entitySparePartDetail = await VMService.DataService.PurchasingDataserviceAPI.GetEntitySparePartDetail(selectedPartId, token);

                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // If the service gave nothing back or the call was cancelled, an empty detail view
                // model built from NavigationContext is set instead, so EntityPartDetails gets a
                // value either way.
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
        /// The child part detail view model is cleaned before its reference is dropped, and
        /// base.Cleanup runs last. Nulling the command field makes GetSparePartDetailCommand build
        /// a new RelayCommand on its next access.
        /// </summary>
        public override void Cleanup()
        {
            if (_entityPartDetails != null)
            {
                _entityPartDetails.Cleanup();
                _entityPartDetails = null;
            }
            _accountEntity = null;
            _getSparePartDetailCommand = null;
            base.Cleanup();
        }

        private int _auxReadCount;

        #endregion

        int? _remainingOnBoard;

        RelayCommand<string> _getSparePartDetailCommand;
        /// <summary>
        /// Created on first access and cached in _getSparePartDetailCommand, so every later read
        /// returns the same instance until Cleanup clears it.
        /// </summary>
        public RelayCommand<string> GetSparePartDetailCommand
        {
            get
            {
                return _getSparePartDetailCommand ?? (_getSparePartDetailCommand = new RelayCommand<string>(GetSparePartDetail));
            }
        }
    }
}
