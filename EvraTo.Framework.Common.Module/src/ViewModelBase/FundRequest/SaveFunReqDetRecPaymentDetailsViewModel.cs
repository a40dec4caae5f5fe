/*
 * Wraps a SaveFunReqDetRecPaymentDetails entity for binding, exposing its payment details object
 * and FrdId as properties that read from and write to the entity. Each setter changes the entity
 * only on a real change and calls AddConditionalIsDirty at that point. It raises the property
 * notification regardless, and does nothing at all when Entity is null. The constructors either
 * wrap a supplied entity or create an empty one before passing it to the base wrapper.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    public class SaveFunReqDetRecPaymentDetailsViewModel : BaseEntityWrapper<SaveFunReqDetRecPaymentDetails>
    {
        public FunReqDetRecPaymentDetails RecPaymentDetails
        {
            get { return this.Entity == null ? null : this.Entity.RecPaymentDetails; }
            set
            {
                if (this.Entity != null)
                {
                    // For the details object this is a reference comparison unless its type
                    // overrides Equals. Assigning the same instance after editing it in place
                    // therefore skips the write and the AddConditionalIsDirty call.
                    if (!object.Equals(this.Entity.RecPaymentDetails, value))
                    {
                        this.Entity.RecPaymentDetails = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.RecPaymentDetails);
                }
            }
        }

        public string FrdId
        {
            get { return this.Entity == null ? null : this.Entity.FrdId; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FrdId, value))
                    {
                        this.Entity.FrdId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FrdId);
                }
            }
        }

        public SaveFunReqDetRecPaymentDetailsViewModel(SaveFunReqDetRecPaymentDetails entity, INavigationContext context)
       : this(entity, context, true)
        {
        }

        public SaveFunReqDetRecPaymentDetailsViewModel(SaveFunReqDetRecPaymentDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public SaveFunReqDetRecPaymentDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Differs from the entity overload only by creating a new entity and passing true rather
        /// than false as the third base argument.
        /// </summary>
        public SaveFunReqDetRecPaymentDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SaveFunReqDetRecPaymentDetails(), context, true, isStartMarkingDirty, true)
        {

        }

        public SaveFunReqDetRecPaymentDetailsViewModel()
        {
        }
    }
}
