/*
 * Holds the single invoice memo shown in the memo detail panel. Refresh does not fetch anything;
 * it just takes the InvoiceMemoResponseViewModel it is given. Reset and Cleanup clear it. Whether
 * the panel starts visible is decided by the caller through the constructor flag. The
 * parameterless constructor fills sample values for the designer.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Documents;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Interfaces;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using MemoDetail = EvraTo.Contracts.Custom.Crew.MemoDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails
{
    public class EntityInvoiceMemoDetailViewModel : BaseDetailsViewModel<InvoiceMemoResponseViewModel>
    {
        private InvoiceMemoResponseViewModel _memoDetail;

        public InvoiceMemoResponseViewModel MemoDetail
        {
            get
            {
                return _memoDetail;
            }
            set
            {
                Set(() => MemoDetail, ref _memoDetail, value);
            }
        }

        public EntityInvoiceMemoDetailViewModel(INavigationContext context, bool isDetailVisible)
            : base(context)
        {
            // The memo tab builds this with false, and it copies IsVisible into its own
            // IsMemoDetailVisible once memos load.
            IsVisible = isDetailVisible;
        }

        /// <summary>
        /// This is used by the designer. Outside design mode the memo stays null.
        /// </summary>
        public EntityInvoiceMemoDetailViewModel()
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

        protected override void Reset()
        {
            if (MemoDetail != null)
            {
                MemoDetail = null;
            }
        }

        /// <summary>
        /// No I/O happens here and the token is ignored. The task is already complete, and its
        /// result is the same entity that was assigned.
        /// </summary>
        protected override Task Refresh(InvoiceMemoResponseViewModel entity, CancellationToken token)
        {
            MemoDetail = entity;
            return Task.FromResult(MemoDetail);
        }

        #region Cleanup Methods

        /// <summary>
        /// Only the reference is dropped; the memo view model belongs to the list that supplied it,
        /// so it is not cleaned here.
        /// </summary>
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
