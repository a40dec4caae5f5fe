/*
 * Backs the order progress screen. RefreshAsync reads the order identity from a navigation
 * dictionary, loads the tracking details into OrderTracker, and then builds Parameter from the
 * same values. AuthoriseCommand uses Parameter in two ways: it can run only when Parameter has a
 * company and an order number, and it passes Parameter on to the authorisation dialog. Initialise
 * must run before RefreshAsync, because RefreshAsync uses OrderTracker without checking it for
 * null.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PurchaseOrderTracker
{
    public class OrderTrackerNavigationViewModel : BaseNavigationViewModel
    {
        #region Global Variables/Instances

        private string _coyId;
        private string _orderNumber;
        private PurchaseOrderStatus? _orderStatus;
        private PurchaseOrderStage _orderStage;
        private CommonOrderTrackingDetailViewModel _orderTracker;
        private string _vesselId;
        private OrderPreviewViewModel _parameter;
        #endregion Global Variables/Instances

        #region ModelProperty
        
        public CommonOrderTrackingDetailViewModel OrderTracker
        {
            get { return _orderTracker; }
            set { Set(() => OrderTracker, ref _orderTracker, value); }
        }

        public OrderPreviewViewModel Parameter
        {
            get { return _parameter; }
            // The command's enabled state is re-evaluated only when Parameter actually changes,
            // and only if the command has been created already.
            set { if (Set(() => Parameter, ref _parameter, value)) _authoriseCommand?.RaiseCanExecuteChanged(); }
        }

        #endregion ModelProperty

        #region Command

        private RelayCommand _authoriseCommand;
        public RelayCommand AuthoriseCommand
        {
            // The command is created on first access with CanNavigateOrdAuthoristion as its
            // enabled check.
            get { return _authoriseCommand ?? (_authoriseCommand = new RelayCommand(NavigateOrdAuthoristion, CanNavigateOrdAuthoristion)); }
        }

        #endregion Command

        #region Initialize

        /// <summary>
        /// The tracker is created before the base initialisation, so it already exists by the time
        /// a refresh can use it.
        /// </summary>
        protected override void Initialise()
        {
            OrderTracker = new CommonOrderTrackingDetailViewModel(NavigationContext);
            base.Initialise();
        }

         /// <summary>
         /// A parameter that is not a Dictionary&lt;string, object&gt; skips all loading and goes
         /// straight to the base refresh.
         /// </summary>
         public override async Task RefreshAsync(object parameter)
        {
            if (parameter is Dictionary<string, object> navigationParameters)
            {
                // Each key is optional. A missing key keeps the value from an earlier refresh or a
                // property setter, and a present value must have the cast type, or the cast
                // throws.
                if (navigationParameters.ContainsKey("CoyId"))
                {
                    _coyId = (string)navigationParameters["CoyId"];
                }

                if (navigationParameters.ContainsKey("OrderNumber"))
                {
                    _orderNumber = (string)navigationParameters["OrderNumber"];
                }

                if (navigationParameters.ContainsKey("PurchaseOrderStage"))
                {
                    _orderStage = (PurchaseOrderStage)navigationParameters["PurchaseOrderStage"];
                }

               if (navigationParameters.ContainsKey("SupplierOrderStatusId"))
                {
                    _orderStatus = (PurchaseOrderStatus)navigationParameters["SupplierOrderStatusId"];
                }

                if (navigationParameters.ContainsKey("VesselId"))
                {
                    _vesselId = (string)navigationParameters["VesselId"];
                }

                // The title changes only when both the order number and the company id are
                // present; otherwise the earlier title stays.
                if (!string.IsNullOrWhiteSpace(_orderNumber) && !string.IsNullOrWhiteSpace(_coyId))
                {
                    Title = Description = $"Order Progress";
                }
                // The current token is released and a new one created before the load, so this
                // load does not run under the token of an earlier refresh.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();
                // A missing order status becomes the enum's default value. The tracker's preview
                // has no VesselId, while the Parameter built next carries one.
                await OrderTracker.Refresh(new OrderPreviewViewModel(new OrderPreview() { AccountingCompanyId = _coyId, OrderNumber = _orderNumber, OrderStage = _orderStage, OrderStatus = _orderStatus.GetValueOrDefault() }, NavigationContext), token);
                // Parameter is assigned only after the tracker load completes, so the authorise
                // command stays in its earlier state until then.
                Parameter = new OrderPreviewViewModel(new OrderPreview() { AccountingCompanyId = _coyId, OrderNumber = _orderNumber, OrderStage = _orderStage, OrderStatus = _orderStatus.GetValueOrDefault(), VesselId = _vesselId }, NavigationContext);
            }

            base.Refresh(parameter);
        }

        #endregion Initialize

        #region Private Member Function(s)

        /// <summary>
        /// The dialog receives the current Parameter under the "SharedObject" key.
        /// </summary>
        private void NavigateOrdAuthoristion()
        {
            var nameValueCollection = new Dictionary<string, object>
                {
                    { "SharedObject" , Parameter }
                };

              VMService.ModuleNavigationService.Common.NavigateAuthorisationOrderTrackDialog(NavigationContext, nameValueCollection);
        }

        /// <summary>
        /// Example: an order number of "PO1" with a blank company id returns false, so the command
        /// is disabled.
        /// </summary>
        public bool CanNavigateOrdAuthoristion()
        {
            return Parameter != null && Parameter.Entity != null && !string.IsNullOrWhiteSpace(Parameter.AccountingCompanyId) && !string.IsNullOrWhiteSpace(Parameter.OrderNumber);
        }
        #endregion Private Member Function(s)

        /// <summary>
        /// The tracker is cleaned before it is dropped. Parameter and the command are only
        /// dereferenced.
        /// </summary>
        public override void Cleanup()
        {
            if (_orderTracker != null)
            {
                _orderTracker.Cleanup();
                _orderTracker = null;
            }

            if (_parameter != null)
            {
                _parameter = null;
            }

            _authoriseCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// These setters write the same fields that RefreshAsync fills. They always raise a change
        /// notification and do not rebuild Parameter or update the command.
        /// </summary>
        public string OrderNumber
        {
            get { return _orderNumber; }
            set
            {
                _orderNumber = value;
                RaisePropertyChanged(() => OrderNumber);
            }
        }

        public PurchaseOrderStatus? OrderStatus
        {
            get { return _orderStatus; }
            set
            {
                _orderStatus = value;
                RaisePropertyChanged(() => OrderStatus);
            }
        }

        public PurchaseOrderStage OrderStage
        {
            get { return _orderStage; }
            set
            {
                _orderStage = value;
                RaisePropertyChanged(() => OrderStage);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}
