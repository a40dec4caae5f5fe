/*
 * Holds the memos of one order, identified by AccountingCompanyId and OrderNumber; both must be
 * set before a refresh because they form the request. Refresh loads the memo details from the
 * purchasing data service, wraps each one in an OrderMemoDetailViewModel, appends them and selects
 * the first item. Add navigates to the create-memo view with the same identifiers plus the order
 * stage. Selection changes are forwarded to the public SelectedItemChanged callback, which is
 * cleared on cleanup.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
    public class OrderMemoCollectionViewModel : BaseEntityCollection<OrderMemoDetailViewModel>
    {
        public Action SelectedItemChanged;
        private string _accountingCompanyId;
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }


        private string _orderNumber;
        public string OrderNumber
        {
            get { return _orderNumber; }
            set { Set(() => OrderNumber, ref _orderNumber, value); }
        }

        private PurchaseOrderStage _orderStage;
        public PurchaseOrderStage OrderStage
        {
            get { return _orderStage; }
            set { Set(() => OrderStage, ref _orderStage, value); }
        }

        public OrderMemoCollectionViewModel(INavigationContext context)
            : base(context)
        {

        }



        protected override async Task Refresh(CancellationToken token)
        {
            List<OrderMemoDetail> memoDetail = null;
            AddIsBusy();
            try
            {
                var request = new GetOrderMemoDetailRequest
                {
                    AccountingCompanyId = _accountingCompanyId,
                    OrderNumber = _orderNumber
                };
                // The request reads the backing fields directly, so it uses whatever values were
                // set before Refresh ran.
                memoDetail = await VMService.DataService.PurchasingDataserviceAPI.GetOrderMemoDetail(request, token);               
            }
            catch (OperationCanceledException)
            {
                //operation should be canceled, this is expected
            }
            finally
            {
                // Runs on success, on cancellation and on any other exception; other exceptions
                // still propagate out of Refresh once the busy count is released.
                RemoveIsBusy();
            }
            // A null result (after cancellation) or an empty one leaves the collection and the
            // selection as they were.
            if (memoDetail != null && memoDetail.Any())
            {
                AddRange(memoDetail.Select(x => new OrderMemoDetailViewModel(x, NavigationContext)));

                if (Items != null && Items.Any())
                {
                    // Picks the first entry of Items after the append, which is not necessarily
                    // one of the memos just added.
                    SelectedItem = Items.FirstOrDefault();
                }
            }
        }



        protected override void ExecuteAdd()
        {
            var navigationParameter = new CreateMemoParameter
            {
                AccountingCompanyId = _accountingCompanyId,
                OrderNumber = _orderNumber,
                OrderStage = _orderStage,
                IsFromOffice = false
            };

            VMService.ModuleNavigationService.Common.NavigateCreateOrderMemoView(NavigationContext, navigationParameter);
        }

        protected override void OnSelectedItemChanged()
        {
            // The callback is optional; the null check avoids a NullReferenceException when
            // nothing is subscribed.
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged();
            }
        }

        public override void Cleanup()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged = null;
            }
            base.Cleanup();
        }
    }
}
