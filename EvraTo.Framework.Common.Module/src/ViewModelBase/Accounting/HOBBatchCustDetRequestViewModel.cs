/*
 * Wraps a HOBBatchCustDetRequest entity so that its search request and its paging request can be
 * bound and edited. Each change is pushed into the wrapped entity, flagged through
 * AddConditionalIsDirty and announced through RaisePropertyChanged. The constructors either take
 * an existing entity or create a new empty one, and each passes the isStartMarkingDirty flag on to
 * the base wrapper.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public class HOBBatchCustDetRequestViewModel : BaseEntityWrapper<HOBBatchCustDetRequest>
    {
        public HOBBatchCustDetSearchRequest HOBBatchCustDetSearchRequest
        {
            get { return Entity == null ? null : Entity.HOBBatchCustDetSearchRequest; }
            // With no entity, the setter silently drops the value. With one, Object.Equals guards
            // the write, so an equal or same-reference value neither overwrites nor marks dirty,
            // though the change notification still fires.
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HOBBatchCustDetSearchRequest, value))
                    {
                        Entity.HOBBatchCustDetSearchRequest = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HOBBatchCustDetSearchRequest);
                }
            }
        }
        public PagedRequest PagedRequest
        {
            get { return Entity == null ? null : Entity.PagedRequest; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PagedRequest, value))
                    {
                        Entity.PagedRequest = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PagedRequest);
                }
            }
        }
        public HOBBatchCustDetRequestViewModel(HOBBatchCustDetRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// An existing entity is passed on with false as the base's third argument. The
        /// context-only constructors below pass a freshly created entity with true instead.
        /// </summary>
        public HOBBatchCustDetRequestViewModel(HOBBatchCustDetRequest entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public HOBBatchCustDetRequestViewModel(INavigationContext context)
          : this(context, true)
        {
        }

        public HOBBatchCustDetRequestViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new HOBBatchCustDetRequest(), context, true, isStartMarkingDirty)
        {
        }

        public HOBBatchCustDetRequestViewModel() : base()
        {
        }
    }
}
