/*
 * Displays one invoice memo in a detail pane. The base class's Refresh hands in the entity, which
 * is stored synchronously in MemoDetail and returned as an already completed task. Reset and
 * Cleanup both clear MemoDetail, and Cleanup then runs base cleanup. Visibility comes from the
 * constructor argument; the parameterless constructor fills sample memo text for design mode.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.PostFixtureARInvoiceDetails
{
    public class PFARInvoiceMemoDetailViewModel : BaseDetailsViewModel<InvoiceMemoResponse>
    {
        /// <summary>
        /// The setter raises a change notification, so the view updates when a memo is assigned or
        /// cleared.
        /// </summary>
        private InvoiceMemoResponse _memoDetail;
        public InvoiceMemoResponse MemoDetail
        {
            get { return _memoDetail; }
            set
            {
                Set(() => MemoDetail, ref _memoDetail, value);
            }
        }
        /// <summary>
        /// Visibility is fixed by the caller at construction and is not changed by Refresh.
        /// </summary>
        public PFARInvoiceMemoDetailViewModel(INavigationContext context, bool isDetailVisible)
            : base(context)
        {
            IsVisible = isDetailVisible;
        }

        public PFARInvoiceMemoDetailViewModel()
        {
            // Outside design mode this constructor leaves MemoDetail null and does not set
            // IsVisible.
            if (IsInDesignMode)
            {
                MemoDetail = new InvoiceMemoResponse();
                MemoDetail.Title = "Memo Title";
                MemoDetail.MemoCategory = "For Information Only";
                MemoDetail.MemoDate = DateTime.Now;
                MemoDetail.SentFrom = "Vessel";
                MemoDetail.SentTo = "Office";
                MemoDetail.MemoMessage = "Pls supply us 2 magnetrons. " + "\n" +
                        "1 for X-band radar" +
                        "\n" +
                        "1 for S-band radar" +
                        "\n" +
                        "This items included in budget 2016 " +
                        "\n" +
                        "For present momet X-band on time - 021190 H" +
                        "\n" +
                        "tx time - 005602 " +
                        "\n" +
                        "S-band on time - 047998 H" +
                        "\n" +
                        "tx time - 007919 H";
                IsVisible = true;                
            }
        }

        protected override void Reset()
        {
            // Assigning null raises a change notification, so a bound view empties.
            if (MemoDetail != null)
                MemoDetail = null;
        }

        protected override System.Threading.Tasks.Task Refresh(InvoiceMemoResponse entity,System.Threading.CancellationToken token)
        {
            // The assignment and the returned task complete synchronously, and the token is not
            // consulted. A null entity clears the memo.
            return System.Threading.Tasks.Task.FromResult<InvoiceMemoResponse>(MemoDetail = entity);           
        }
        public override void Cleanup()
        {
            // Clearing the memo before base.Cleanup lets bound views see it go while the base
            // class is still set up.
            if (MemoDetail != null)
                MemoDetail = null;
            base.Cleanup();
        }
    }
}
