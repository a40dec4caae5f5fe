/*
 * Detail view model for one memo that is already loaded: Refresh stores the passed memo view model
 * in MemoDetail and makes no service call. Reset and Cleanup both clean the current memo before
 * clearing it, and Cleanup then runs the base cleanup. Visibility comes from the runtime
 * constructor's flag, and the parameterless constructor fills a sample memo in design mode.
 */
using System.Threading;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityARInvoiceDetails
{
    public class EntityARInvoiceMemoDetailViewModel : BaseDetailsViewModel<InvoiceMemoResponseViewModel>
    {
        private InvoiceMemoResponseViewModel _memoDetail;
        public InvoiceMemoResponseViewModel MemoDetail
        {
            get { return _memoDetail; }
            set { Set(() => MemoDetail, ref _memoDetail, value); }
        }
     
        /// <summary>
        /// isDetailVisible sets the initial IsVisible.
        /// </summary>
        public EntityARInvoiceMemoDetailViewModel(INavigationContext context, bool isDetailVisible)
            : base(context)
        {
            IsVisible = isDetailVisible;
        }

        /// <summary>
        /// Design-time constructor; outside design mode it leaves MemoDetail null.
        /// </summary>
        public EntityARInvoiceMemoDetailViewModel()
        {
            if (IsInDesignMode)
            {
                MemoDetail = new InvoiceMemoResponseViewModel(new InvoiceMemoResponse(), NavigationContext);
                MemoDetail.Title = "Memo Title";
                MemoDetail.MemoCategory = "For Information Only";
                MemoDetail.MemoDate = System.DateTime.Now;
                MemoDetail.SentFrom = "Vessel";
                MemoDetail.SentTo = "Office";
                MemoDetail.MemoMessage = "Pls supply us 2 magnetrons. \n1 for X-band radar\n1 for S-band radar\nThis items included in budget 2016 \nFor present momet X-band on time - 021190 H\ntx time - 005602 \nS-band on time - 047998 H\ntx time - 007919 H";
                IsVisible = true;
            }
        }

        /// <summary>
        /// Cleans the memo before dropping it; IsVisible is left as it was.
        /// </summary>
        protected override void Reset()
        {
            if (MemoDetail != null)
            {
                MemoDetail.Cleanup();
                MemoDetail = null;
            }
        }

        /// <summary>
        /// Assigns synchronously and returns an already completed task whose result is the memo; a
        /// null entity leaves MemoDetail null.
        /// </summary>
        protected override System.Threading.Tasks.Task Refresh(InvoiceMemoResponseViewModel entity, CancellationToken token)
        {
            return System.Threading.Tasks.Task.FromResult(MemoDetail = entity);
        }

        /// <summary>
        /// Cleans the memo here, then lets the base class clean its own state.
        /// </summary>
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
