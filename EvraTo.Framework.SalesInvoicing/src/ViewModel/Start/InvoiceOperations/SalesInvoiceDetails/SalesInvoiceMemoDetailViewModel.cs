/*
 * Holds one invoice memo for a detail panel. The base detail view model passes an entity to
 * Refresh, which stores it in MemoDetail for binding. Reset drops the memo, and Cleanup cleans it
 * up before the base teardown runs. The parameterless constructor fills in sample values only in
 * design mode, so a designer has something to show.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SalesInvoiceDetails
{
    public class SalesInvoiceMemoDetailViewModel : BaseDetailsViewModel<InvoiceMemoResponseViewModel>
    {
        #region fields

        /// <summary>
        /// Backing field for MemoDetail. It is null until Refresh supplies a memo, and null again
        /// after Reset or Cleanup.
        /// </summary>
        private InvoiceMemoResponseViewModel _memoDetail;
        #endregion fields

        #region properties
        public InvoiceMemoResponseViewModel MemoDetail
        {
            get { return _memoDetail; }
            set { Set(() => MemoDetail, ref _memoDetail, value); }
        }

        #endregion properties

        /// <summary>
        /// Initializes a new instance of the SalesInvoiceMemoDetailViewModel class.
        /// </summary>
        public SalesInvoiceMemoDetailViewModel()
        {
            // Only a design surface takes this branch. At run time the parameterless constructor
            // leaves MemoDetail null.
            if (IsInDesignMode)
            {
                MemoDetail = new InvoiceMemoResponseViewModel(new DataServices.Shared.Contracts.Accounts.InvoiceMemoResponse(), NavigationContext);
                MemoDetail.Title = "Memo Title";
                MemoDetail.MemoCategory = "For Information Only";
                MemoDetail.MemoDate = DateTime.Now;
                MemoDetail.SentFrom = "Vessel";
                MemoDetail.SentTo = "Office";
                MemoDetail.MemoMessage = "Pls supply us 2 magnetrons. \n1 for X-band radar\n1 for S-band radar\nThis items included in budget 2016 \nFor present momet X-band on time - 021190 H\ntx time - 005602 \nS-band on time - 047998 H\ntx time - 007919 H";
                IsVisible = true;


            }
        }



        #region Constructor
        /// <summary>
        /// Initializes a new instance of the SalesInvoiceMemoDetailViewModel class.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="isDetailVisible"></param>
        public SalesInvoiceMemoDetailViewModel(Common.Services.INavigationContext context, bool isDetailVisible)
            : base(context)
        {
            // The caller decides whether the detail panel is shown. Within this class, only the
            // constructors assign IsVisible.
            IsVisible = isDetailVisible;
        }


        #endregion constructor

        /// <summary>
        /// Nothing is loaded here. The entity is assigned at once and wrapped in a completed task,
        /// so the token is never observed and awaiting the call returns immediately.
        /// </summary>
        protected override Task Refresh(InvoiceMemoResponseViewModel entity, CancellationToken token)
        {
            return Task.FromResult(MemoDetail = entity);
        }

        /// <summary>
        /// Only clears the reference. Unlike Cleanup below, it does not run the memo's own Cleanup.
        /// </summary>
        protected override void Reset()
        {
            if (MemoDetail != null)
                MemoDetail = null;
        }

        /// <summary>
        /// Cleans up the memo before dropping the reference, then lets the base class finish its
        /// teardown last.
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
