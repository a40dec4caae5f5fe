/*
 * Holds one invoice memo for display. Refresh shows the memo it is given directly without calling
 * any service, Reset and Cleanup drop it, and design mode fills in a sample memo.
 */
using System;
using System.Threading;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModel.InvoicePosting
{
    public class InvoiceMemoDetailViewModel : BaseDetailsViewModel<InvoiceMemoResponse>
    {
        #region Private Properties

        /// <summary>
        /// Bound memo; null after Reset or Cleanup.
        /// </summary>
        private InvoiceMemoResponse _memoDetail;

        #endregion

        #region Public Properties

        public InvoiceMemoResponse MemoDetail
        {
            get { return _memoDetail; }
            set { Set(() => MemoDetail, ref _memoDetail, value); }
        }

        #endregion

        #region Initialization

        public InvoiceMemoDetailViewModel()
        {
            // Design-time data only; the parameterless constructor does nothing outside the
            // designer.
            if (IsInDesignMode)
            {
                MemoDetail = new InvoiceMemoResponse();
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
        /// Creates the memo detail of the context; the caller decides whether it starts visible.
        /// </summary>
        public InvoiceMemoDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isDetailVisible)
            : base(context)
        {
            IsVisible = isDetailVisible;
        }

        #endregion

        #region BaseClassOverrideMethods

        protected override void Reset()
        {
            if (MemoDetail != null)
            { MemoDetail = null; }
        }

        /// <summary>
        /// The assignment's value is the entity itself, so this returns an already completed task
        /// and ignores the token.
        /// </summary>
        protected override Task Refresh(InvoiceMemoResponse entity, CancellationToken token)
        {
           return Task.FromResult(MemoDetail = entity);
        }

        #endregion

        #region CleanUp

        public override void Cleanup()
        {
            if (MemoDetail != null)
            {
                MemoDetail = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
