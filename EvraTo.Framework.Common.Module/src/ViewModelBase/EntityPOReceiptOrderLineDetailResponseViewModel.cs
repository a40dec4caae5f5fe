/*
 * Wraps an EntityPOReceiptOrderLineDetailResponse for binding. Each pass-through property reads
 * from and writes to the wrapped Entity, marks the wrapper dirty only on a real change, and raises
 * change notification. OnInitialised derives two service amounts from the ordered quantity, unit
 * price, total price and discount. GetSparePartDetailCommand starts a one-time background load of
 * spare part details into EntityPartDetails. ViewSpareCommand navigates to a read-only spare
 * screen using EppId and EpiId. Cleanup releases the part detail view model and the cached
 * commands before handing over to the base class.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityPOReceiptOrderLineDetailResponseViewModel : BaseEntityWrapper<EntityPOReceiptOrderLineDetailResponse>
    {
        Action _onSelect;

        private bool _isSelect = false;

        #region property
        /// <summary>
        /// The pass-through properties below share one pattern. The getter returns the type's
        /// default when Entity is null, and the setter does nothing at all in that case. Otherwise
        /// the setter writes the value and calls AddConditionalIsDirty only when object.Equals
        /// reports a difference.
        /// </summary>
        public string OrderLineId
        {
            get { return Entity != null ? Entity.OrderLineId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderLineId, value))
                    {
                        Entity.OrderLineId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the equality check, so assigning the same value again still
                    // notifies bindings but does not mark the wrapper dirty.
                    RaisePropertyChanged(() => this.OrderLineId);
                }
            }
        }

        public int OrderLineNo
        {
            // Returns 0 when Entity is null, which cannot be told apart from a stored line number
            // of 0.
            get { return Entity != null ? Entity.OrderLineNo : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderLineNo, value))
                    {
                        Entity.OrderLineNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrderLineNo);
                }
            }
        }

        public string ProductName
        {
            get { return Entity != null ? Entity.ProductName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProductName, value))
                    {
                        Entity.ProductName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ProductName);
                }
            }
        }

        public string RefNo
        {
            get { return Entity != null ? Entity.RefNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RefNo, value))
                    {
                        Entity.RefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RefNo);
                }
            }
        }

        public string SerialNo
        {
            get { return Entity != null ? Entity.SerialNo : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SerialNo, value))
                    {
                        Entity.SerialNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SerialNo);
                }
            }
        }

        public string UOM
        {
            get { return Entity != null ? Entity.UOM : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UOM, value))
                    {
                        Entity.UOM = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UOM);
                }
            }
        }

        public string OrderStatus
        {
            get { return Entity != null ? Entity.OrderStatus : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderStatus, value))
                    {
                        Entity.OrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrderStatus);
                }
            }
        }

        /// <summary>
        /// Multiplied by UnitPrice in OnInitialised, where the int is converted to decimal, so that
        /// product is computed in decimal arithmetic.
        /// </summary>
        public int OrderedQty
        {
            get { return Entity != null ? Entity.OrderedQty : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderedQty, value))
                    {
                        Entity.OrderedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OrderedQty);
                }
            }
        }

        public int ReceivedQty
        {
            get { return Entity != null ? Entity.ReceivedQty : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceivedQty, value))
                    {
                        Entity.ReceivedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReceivedQty);
                }
            }
        }

        /// <summary>
        /// Nullable; when null, OnInitialised's ServiceTotalAmount and the outstanding amount
        /// derived from it both become null.
        /// </summary>
        public decimal? UnitPrice
        {
            get { return Entity != null ? Entity.UnitPrice : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitPrice, value))
                    {
                        Entity.UnitPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UnitPrice);
                }
            }
        }

        /// <summary>
        /// Read by OnInitialised as a percentage of ServiceTotalAmount; null skips the percentage
        /// step rather than treating it as zero.
        /// </summary>
        public decimal? Discount
        {
            get { return Entity != null ? Entity.Discount : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Discount, value))
                    {
                        Entity.Discount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Discount);
                }
            }
        }

        /// <summary>
        /// Subtracted from ServiceTotalAmount in OnInitialised; a null here makes the outstanding
        /// amount null.
        /// </summary>
        public decimal? TotalPrice
        {
            get { return Entity != null ? Entity.TotalPrice : default(decimal?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TotalPrice, value))
                    {
                        Entity.TotalPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalPrice);
                }
            }
        }

        public DateTime ReceivedDate
        {
            // Non-nullable, so a missing Entity yields DateTime.MinValue rather than null.
            get { return Entity != null ? Entity.ReceivedDate : default(DateTime); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceivedDate, value))
                    {
                        Entity.ReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReceivedDate);
                }
            }
        }

        public int? DamagedQty 
        {
            get { return Entity != null ? Entity.DamagedQty : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DamagedQty, value))
                    {
                        Entity.DamagedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DamagedQty);
                }
            }
        }

        public int? InvoicedQty
        {
            get { return Entity != null ? Entity.InvoicedQty : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoicedQty, value))
                    {
                        Entity.InvoicedQty = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoicedQty);
                }
            }
        }

        public bool IsAsset
        {
            get { return Entity != null ? Entity.IsAsset : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAsset, value))
                    {
                        Entity.IsAsset = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsAsset);
                }
            }
        }
        /// <summary>
        /// Feeds IsAssetOrInvoice together with IsAsset, but changing either one notifies only for
        /// itself, not for IsAssetOrInvoice.
        /// </summary>
        public bool IsInvoiced
        {
            get { return Entity != null ? Entity.IsInvoiced : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsInvoiced, value))
                    {
                        Entity.IsInvoiced = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsInvoiced);
                }
            }
        }
        /// <summary>
        /// Passed together with EppId to the spare navigation in ViewSpares.
        /// </summary>
        public string EpiId
        {
            get { return Entity != null ? Entity.EpiId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EpiId, value))
                    {
                        Entity.EpiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EpiId);
                }
            }
        }

        public string EppId
        {
            get { return Entity != null ? Entity.EppId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EppId, value))
                    {
                        Entity.EppId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EppId);
                }
            }
        }
        
        public string StatusDescription
        {
            get { return Entity != null ? Entity.StatusDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.StatusDescription);
                }
            }
        }
        #endregion
        #region private methods

        /// <summary>
        /// ServiceTotalAmount is OrderedQty × UnitPrice. The outstanding amount is
        /// (ServiceTotalAmount − TotalPrice) minus Discount percent of ServiceTotalAmount. Example:
        /// OrderedQty 10, UnitPrice 5, TotalPrice 45 and Discount 10 give a total of 50 and a
        /// difference of 5. The percentage part is 50 × 10 / 100 = 5, so the result is 0. With
        /// Discount null the result is just the difference, 5. Nullable arithmetic is lifted, so a
        /// null operand yields null instead of throwing.
        /// </summary>
        void OnInitialised()
        {
            //Get Service Total Amount:
            decimal DecimalPlaces = 100;
            // Set through the property so bindings see the total before the outstanding amount is
            // computed from it.
            ServiceTotalAmount = (OrderedQty * UnitPrice);
            decimal? serviceDiscountAmnt = ((ServiceTotalAmount - TotalPrice));

            //Get Service DiscountedOutstandingAmount:
            if (Discount !=  null)
            {
                // Dividing by 100 turns Discount into a fraction of the total.
                ServiceDiscountedOutstandingAmnt = serviceDiscountAmnt - ServiceTotalAmount * Discount / DecimalPlaces;
            }
            else
            {
                ServiceDiscountedOutstandingAmnt = serviceDiscountAmnt;
            }
        }
        #endregion

        #region properties
        bool _isAssetOrInvoice = false;
        /// <summary>
        /// The getter reads the entity flags directly and never returns _isAssetOrInvoice. The
        /// setter only stores that field and notifies, which makes bindings re-read the
        /// entity-based value.
        /// </summary>
        public bool IsAssetOrInvoice
        {
            get
            {
                return Entity.IsAsset == true || Entity.IsInvoiced == true;
            }
            set
            {
                // MvvmLight's Set assigns the field and raises PropertyChanged only when the new
                // value differs from the stored one.
                Set(() => this.IsAssetOrInvoice, ref this._isAssetOrInvoice, value);
            }
        }

        private EvraTo.Framework.Common.Model.KPI _orderStatusColor;

        /// <summary>
        /// Stays null until GetPartDetailAsync assigns it through EntityPartDetails. Once set,
        /// later load requests return immediately until Cleanup resets it.
        /// </summary>
        private EntitySparePartDetailViewModel _entityPartDetails;

        /// <summary>
        /// A computed value with no backing in Entity. Setting it never marks the wrapper dirty,
        /// and it notifies on every assignment.
        /// </summary>
        public decimal? ServiceTotalAmount
        {
            get
            {
                return _serviceTotalAmount;
            }
            set
            {
                _serviceTotalAmount = value;
                RaisePropertyChanged(() => this.ServiceTotalAmount);
            }
        }
        /// <summary>
        /// Can go negative when the percentage discount exceeds the gap between ordered value and
        /// TotalPrice. For example, total 50, TotalPrice 50 and Discount 10 give 0 − 5 = −5.
        /// </summary>
        public decimal? ServiceDiscountedOutstandingAmnt
        {
            get
            {
                return _serviceDiscountedOutstandingAmnt;
            }
            set
            {
                _serviceDiscountedOutstandingAmnt = value;
                RaisePropertyChanged(() => this.ServiceDiscountedOutstandingAmnt);
            }
        }

        private decimal? _serviceTotalAmount;

        private decimal? _serviceDiscountedOutstandingAmnt;
        #endregion

        RelayCommand<string> _getSparePartDetailCommand;
        /// <summary>
        /// Created on first read and cached. Cleanup nulls the field, so a later read builds a
        /// fresh command bound to GetSparePartDetail.
        /// </summary>
        public RelayCommand<string> GetSparePartDetailCommand
        {
            get
            {
                return _getSparePartDetailCommand
                       ?? (_getSparePartDetailCommand = new RelayCommand<string>(GetSparePartDetail));

            }
        }
        /// <summary>
        /// Loads spare part details at most once per instance: if EntityPartDetails is already set,
        /// it returns without a service call. A cancelled request is swallowed and, like a null
        /// result, produces an empty EntitySparePartDetailViewModel. The property is therefore
        /// still filled, and later calls stop loading.
        /// </summary>
        private async Task GetPartDetailAsync(string selectedPartId)
        {
            if (_entityPartDetails == null)
            {
                EntitySparePartDetail entitySparePartDetail = null;

                // The previously held token is released before a new one is created for this
                // request.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    entitySparePartDetail = await this.VMService.DataService.PurchasingDataserviceAPI.GetEntitySparePartDetail(selectedPartId, token);
                }
                catch (OperationCanceledException oc)
                {
                }
                finally
                {
                    // In finally, so the busy marker added above is removed on success, on
                    // cancellation or on any other exception.
                    RemoveIsBusy();
                }
                // Assigned through EntityPartDetails rather than the field so that bindings are
                // notified of the loaded part.
                if (entitySparePartDetail != null)
                {
                    this.EntityPartDetails = new EntitySparePartDetailViewModel(entitySparePartDetail, NavigationContext);

                }
                else
                {
                    this.EntityPartDetails = new EntitySparePartDetailViewModel(NavigationContext);

                }
            }
        }


        RelayCommand<string> _viewSpareCommand;
        /// <summary>
        /// Lazily created and cached like GetSparePartDetailCommand, and likewise cleared in
        /// Cleanup.
        /// </summary>
        public RelayCommand<string> ViewSpareCommand => _viewSpareCommand ?? (_viewSpareCommand = new RelayCommand<string>(ViewSpares));

        /// <summary>
        /// The command parameter supplies coyId, while EppId and EpiId come from the wrapped
        /// entity. isView: true opens the add/edit spare screen for viewing.
        /// </summary>
        private void ViewSpares(string coyId)
        {
            this.VMService.ModuleNavigationService.Purchasing.NavigateEntityAddEditSpare(this.NavigationContext, coyId, EppId, EpiId, isView: true);
        }

        /// <summary>
        /// The child part-detail view model is cleaned up before it is dropped. Both cached
        /// commands are cleared so their delegates no longer reference this instance. base.Cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_onSelect != null)
            {
                _onSelect = null;
            }
            if (_entityPartDetails != null)
            {
                _entityPartDetails.Cleanup();
                _entityPartDetails = null;
            }
            _viewSpareCommand = null;
            _getSparePartDetailCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Notifies on every assignment with no equality check, including when the same instance is
        /// set again.
        /// </summary>
        public EntitySparePartDetailViewModel EntityPartDetails
        {
            get { return _entityPartDetails; }
            set
            {
                _entityPartDetails = value;
                RaisePropertyChanged(() => EntityPartDetails);
            }
        }

        /// <summary>
        /// Blank ids are ignored. The load is not awaited; the part arrives through the
        /// EntityPartDetails change notification.
        /// </summary>
        private void GetSparePartDetail(string selectedPartId)
        {
            if (!string.IsNullOrWhiteSpace(selectedPartId))
            {
                Task dummyFuncAsync = GetPartDetailAsync(selectedPartId);
            }
        }
    }
}
