/*
 * Side panel that shows one selected order memo in full. Refresh receives the selected memo view
 * model, refetches its full record by MorId and replaces OrderMemo with a view model built from
 * the result, or with an empty one when nothing came back. Reset and Cleanup both clean up and
 * clear the current memo. The parameterless constructor fills in a sample memo for the designer
 * only.
 */
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System;
using System.Threading;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
    public class VesselMemoSideDetailsViewModel : BaseDetailsViewModel<OrderMemoDetailViewModel>
    {
        private OrderMemoDetailViewModel _orderMemo;
        public OrderMemoDetailViewModel OrderMemo
        {
            get { return _orderMemo; }
            set { Set(() => OrderMemo, ref _orderMemo, value); }
        }


        public VesselMemoSideDetailsViewModel(INavigationContext context, bool isDetailVisible)
            : base(context)
        {
            IsVisible = isDetailVisible;
        }

        public VesselMemoSideDetailsViewModel()
            : base(DefaultNavigationContext.DesignContext())
        {
            // Sample data is built only in design mode; at run time this constructor leaves
            // OrderMemo null.
            if (IsInDesignMode)
            {
                OrderMemo = new OrderMemoDetailViewModel(new OrderMemoDetail
                {
                    Title = "Requisition Authorized",
                    Category = OrderMemoType.Purchasing,
                    MemoDate = DateTime.Now,
                    SenderRole = "Buyer",
                    From = "Vessel",
                    To = "Office",
                    Message =
                        "Requisition Authorized by Jane Doe"
                }, DefaultNavigationContext.DesignContext());

            }
        }

        protected override void Reset()
        {
            if (OrderMemo != null)
            {
                OrderMemo.Cleanup();
                OrderMemo = null;
            }
        }

        protected override async Task Refresh(OrderMemoDetailViewModel entity, CancellationToken token)
        {
            // A null entity means nothing is fetched and OrderMemo keeps its current value.
            if (entity != null)
            {
                OrderMemoDetail data = null;
                AddIsBusy();
                try
                {
                    // Only MorId is taken from the passed memo; the full record comes from the
                    // data service.
                    data = await VMService.DataService.PurchasingDataserviceAPI.GetOrderMemoDetailById(entity.MorId, token);
                    
                }
                catch (OperationCanceledException)
                {
                    //operation should be canceled, this is expected
                }

                finally
                {
                    //remove busy
                    RemoveIsBusy();
                }
                

                // On cancellation data stays null, so an empty memo built from the context alone
                // replaces the shown one. Any other exception propagates after the busy count is
                // released and leaves OrderMemo unchanged.
                if (data != null)
                {
                    OrderMemo = new OrderMemoDetailViewModel(data, NavigationContext);
                }
                else
                {
                    OrderMemo = new OrderMemoDetailViewModel(NavigationContext);
                }


            }
        }

        public override void Cleanup()
        {
            if (OrderMemo != null)
            {
                OrderMemo.Cleanup();
                OrderMemo = null;
            }
            base.Cleanup();
        }

    }
}
