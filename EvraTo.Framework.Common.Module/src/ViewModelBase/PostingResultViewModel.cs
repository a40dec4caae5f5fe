/*
 * Presents a PostingResult entity to bindings through three string properties: voucher number,
 * invoice document id and invoice header id. With no entity, each getter returns null and each
 * setter returns without effect. Otherwise a setter compares old and new with object.Equals,
 * writes and calls AddConditionalIsDirty only on a difference, and raises PropertyChanged every
 * time. Entity-taking constructors pass false as the third base argument; the others create a new
 * PostingResult and pass true.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PostingResultViewModel : BaseEntityWrapper<PostingResult>
    {
        #region "Standard Properties"
        public string VoucherNumber
        {
            get { return Entity != null ? Entity.VoucherNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VoucherNumber, value))
                    {
                        Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so listeners get an event for a
                    // repeated identical set.
                    RaisePropertyChanged(() => this.VoucherNumber);
                }
            }
        }
        public string InvoiceDocumentId
        {
            get { return Entity != null ? Entity.InvoiceDocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceDocumentId, value))
                    {
                        Entity.InvoiceDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceDocumentId);
                }
            }
        }
        public string InvoiceHeaderId
        {
            get { return Entity != null ? Entity.InvoiceHeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceHeaderId, value))
                    {
                        Entity.InvoiceHeaderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceHeaderId);
                }
            }
        }
        #endregion

        #region Constructors
        public PostingResultViewModel(PostingResult entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// The two-argument overload calls this one with isStartMarkingDirty true.
        /// </summary>
        public PostingResultViewModel(PostingResult entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        public PostingResultViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Builds a new PostingResult instance so the wrapper has an entity to edit from the start.
        /// </summary>
        public PostingResultViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PostingResult(), context, true, isStartMarkingDirty, true) { }

        public PostingResultViewModel() { }

        #endregion
    }
}
