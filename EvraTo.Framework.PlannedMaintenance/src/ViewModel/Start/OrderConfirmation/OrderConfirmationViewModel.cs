/*
 * Offers a short list of order confirmation choices and reports the chosen one back to the view
 * that opened it. Refresh reads ParentId and IsFromOrderRequisitionKey from the navigation
 * dictionary. A requisition gets save-as-draft and authorise options, the latter carrying a
 * permission flag from the module security key; otherwise the title becomes "Finish" and
 * partial-delivery and close-order options are listed. Every option gets SendConfirmedType as its
 * callback, which sends the chosen response through the MVVM Light Messenger with the parent id as
 * token and then closes the view.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Ioc;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.OrderConfirmation
{
    public class OrderConfirmationViewModel : BaseNavigationViewModel
    {
        #region properties

        /// <summary>
        /// Used as the messenger token when an option is chosen; it stays null until Refresh has
        /// run.
        /// </summary>
        private string _parentId;
        private bool _isRequsition;
        private SpecialisedObservableCollection<OrderConfirmationResponse> _orderConfirmation;

        public bool IsRequisition
        {
            get { return _isRequsition; }
            set { Set(() => IsRequisition, ref _isRequsition, value); }
        }

        public SpecialisedObservableCollection<OrderConfirmationResponse> OrderConfirmation
        {
            get { return _orderConfirmation; }
            set { Set(() => OrderConfirmation, ref _orderConfirmation, value); }
        }

        #endregion properties

        #region Constructors

        public OrderConfirmationViewModel() : base("Requisition", "Requisition", null)
        {
            // Design-time only: builds a sample list with a design context; at run time the
            // collection is left null until Refresh.
            if (IsInDesignMode)
            {
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                OrderConfirmation = new SpecialisedObservableCollection<OrderConfirmationResponse>(context);
                IsRequisition = false;

                if (IsRequisition)
                {
                    OrderConfirmation.Add(new OrderConfirmationResponse(context, SendConfirmedType)
                    {
                        StatusName = EnumsHelper.GetKeyValue(OrderConfirmationTypes.SaveAsDraft),
                        StatusDescription = EnumsHelper.GetDescription(OrderConfirmationTypes.SaveAsDraft),
                        OrderStatus = PurchaseOrderStatus.Requisition
                    });
                    OrderConfirmation.Add(new OrderConfirmationResponse(context, SendConfirmedType)
                    {
                        StatusName = EnumsHelper.GetKeyValue(OrderConfirmationTypes.Authorise),
                        StatusDescription = EnumsHelper.GetDescription(OrderConfirmationTypes.Authorise),
                        OrderStatus = PurchaseOrderStatus.AuthorisedRequisition,
                        IsAuthoriseRequisition = true,
                    });
                }
                else
                {
                    Title = "Finish";
                    OrderConfirmation.Add(new OrderConfirmationResponse(context, SendConfirmedType)
                    {
                        StatusName = EnumsHelper.GetKeyValue(OrderConfirmationTypes.PartialDeleivery),
                        StatusDescription = EnumsHelper.GetDescription(OrderConfirmationTypes.PartialDeleivery),
                        OrderStatus = PurchaseOrderStatus.PartialDelivery
                    });
                    OrderConfirmation.Add(new OrderConfirmationResponse(context, SendConfirmedType)
                    {
                        StatusName = EnumsHelper.GetKeyValue(OrderConfirmationTypes.CloseOrder),
                        StatusDescription = EnumsHelper.GetDescription(OrderConfirmationTypes.CloseOrder),
                        OrderStatus = PurchaseOrderStatus.Close
                    });
                }
            }
        }

        #endregion Constructors

        #region Command Execution

        private void SendConfirmedType(OrderConfirmationResponse orderConfirmationRequest)
        {
            // The parent id is the token, so only recipients registered with that same token
            // receive the chosen response; the view closes right after sending.
            Messenger.Default.Send(orderConfirmationRequest, _parentId);
            CloseAfterSave();
        }

        protected override void Refresh(object parameter)
        {
            // Any parameter that is not a string-to-object dictionary is ignored and the list
            // stays as it is.
            if (parameter is Dictionary<string, object> parameters)
            {
                // Both keys must be present, and IsFromOrderRequisitionKey must hold a boxed bool;
                // otherwise the indexer or the unboxing cast throws before any option is added.
                _parentId = Convert.ToString(parameters["ParentId"]);
                IsRequisition = (bool)parameters["IsFromOrderRequisitionKey"];

                // The collection is created only once and the options below are appended to
                // whatever it already holds, not swapped in.
                if (OrderConfirmation == null)
                {
                    OrderConfirmation = new SpecialisedObservableCollection<OrderConfirmationResponse>(NavigationContext);
                }
                if (IsRequisition)
                {
                    OrderConfirmation.Add(new OrderConfirmationResponse(NavigationContext, SendConfirmedType)
                    {
                        StatusName = EnumsHelper.GetKeyValue(OrderConfirmationTypes.SaveAsDraft),
                        StatusDescription = EnumsHelper.GetDescription(OrderConfirmationTypes.SaveAsDraft),
                        OrderStatus = PurchaseOrderStatus.Requisition
                    });
                    OrderConfirmation.Add(new OrderConfirmationResponse(NavigationContext, SendConfirmedType)
                    {
                        StatusName = EnumsHelper.GetKeyValue(OrderConfirmationTypes.Authorise),
                        StatusDescription = EnumsHelper.GetDescription(OrderConfirmationTypes.Authorise),
                        OrderStatus = PurchaseOrderStatus.AuthorisedRequisition,
                        IsAuthoriseRequisition = true,
                        HasAuthoriseRequisitionAccess = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "58A9485F-A958-4A61-AE2A-9B7A4CA29734").Permission,
                    });
                }
                else
                {
                    // Only the delivery branch changes the title; the requisition branch leaves it
                    // as set earlier.
                    Title = "Finish";
                    OrderConfirmation.Add(new OrderConfirmationResponse(NavigationContext, SendConfirmedType)
                    {
                        StatusName = EnumsHelper.GetKeyValue(OrderConfirmationTypes.PartialDeleivery),
                        StatusDescription = EnumsHelper.GetDescription(OrderConfirmationTypes.PartialDeleivery),
                        OrderStatus = PurchaseOrderStatus.PartialDelivery
                    });
                    OrderConfirmation.Add(new OrderConfirmationResponse(NavigationContext, SendConfirmedType)
                    {
                        StatusName = EnumsHelper.GetKeyValue(OrderConfirmationTypes.CloseOrder),
                        StatusDescription = EnumsHelper.GetDescription(OrderConfirmationTypes.CloseOrder),
                        OrderStatus = PurchaseOrderStatus.Close
                    });
                }
            }
        }

        #endregion Refresh

        public override void Cleanup()
        {
            // The collection is cleaned up before the reference is cleared, then the base class
            // does its own cleanup.
            if (_orderConfirmation != null)
            {
                _orderConfirmation.Cleanup();
                _orderConfirmation = null;
            }

            base.Cleanup();
        }
    }
}
