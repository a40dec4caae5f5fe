/*
 * Shows one memo in the memo tab's detail pane. Refresh stores the given memo view model as
 * MemoDetail and completes at once, and Reset only drops the reference. Cleanup also calls the
 * memo's own Cleanup before the base teardown. The parameterless constructor fills MemoDetail with
 * sample text in design mode and does nothing otherwise.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.EntitySalesInvoiceViewDialog
{
    public class EntitySalesInvoiceMemoDetailViewModel : BaseDetailsViewModel<InvoiceMemoResponseViewModel>
    {
        private InvoiceMemoResponseViewModel _memoDetail;
        public InvoiceMemoResponseViewModel MemoDetail
        {
            get { return _memoDetail; }
            set { Set(() => MemoDetail, ref _memoDetail, value); }
        }

        public EntitySalesInvoiceMemoDetailViewModel()
        {
            if (IsInDesignMode)
            {
                MemoDetail = new InvoiceMemoResponseViewModel(new InvoiceMemoResponse(), NavigationContext);
                MemoDetail.Title = "Memo Title";
                MemoDetail.MemoCategory = "For Information Only";
                MemoDetail.MemoDate = DateTime.Now;
                MemoDetail.SentFrom = "Vessel";
                MemoDetail.SentTo = "Office";
                MemoDetail.MemoMessage = "Pls supply us 2 magnetrons. \n1 for X-band radar\n1 for S-band radar\nThis items included in budget 2016 \nFor present momet X-band on time - 021190 H\ntx time - 005602 \nS-band on time - 047998 H\ntx time - 007919 H";
                IsVisible = true;

            }
        }

        /// <summary>
        /// isDetailVisible sets the initial visibility. Apart from the design-time constructor,
        /// this class sets IsVisible nowhere else.
        /// </summary>
        public EntitySalesInvoiceMemoDetailViewModel(INavigationContext context, bool isDetailVisible)
            : base(context)
        {
            IsVisible = isDetailVisible;
        }

        protected override Task Refresh(InvoiceMemoResponseViewModel entity, CancellationToken token)
        {
           // The assignment's value is the entity itself, so the returned task is already complete
           // and carries the same reference. The token is not consulted.
           return Task.FromResult(MemoDetail = entity);
        }

        protected override void Reset()
        {
            // Unlike Cleanup, this does not call the memo's own Cleanup.
            if (MemoDetail != null)
            {
                MemoDetail = null;
            }
        }

        public override void Cleanup()
        {
            if (MemoDetail != null)
            {
                MemoDetail.Cleanup();
                MemoDetail = null;
            }
            base.Cleanup();
        }
    }
}
