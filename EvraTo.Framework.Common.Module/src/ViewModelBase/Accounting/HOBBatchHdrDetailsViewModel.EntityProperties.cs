/*
 * Exposes the identifiers, creator, final status and success count of a HOBBatchHdrDetails entity
 * as bindable string properties over the wrapped entity. Each setter writes through to the entity
 * only when the value differs by Object.Equals and marks the change with AddConditionalIsDirty,
 * and it raises change notification whenever an entity is present. The constructors either wrap a
 * given entity or create a new one, forwarding the isStartMarkingDirty flag, which defaults to
 * true, to the base wrapper.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class HOBBatchHdrDetailsViewModel : BaseEntityWrapper<HOBBatchHdrDetails>
    {
        /// <summary>
        /// Holds no field of its own: the getter and setter go straight to Entity, so a change made
        /// directly on the entity shows here on the next read.
        /// </summary>
        public String TbrId
        {
            get { return Entity == null ? null : Entity.TbrId; }
            set
            {
                if (Entity != null)
                {
                    // A value equal to the current one skips both the write and
                    // AddConditionalIsDirty, so re-entering the same id keeps the entity clean.
                    if (!Object.Equals(Entity.TbrId, value))
                    {
                        Entity.TbrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TbrId);
                }
            }
        }
        public String HbsId
        {
            get { return Entity == null ? null : Entity.HbsId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HbsId, value))
                    {
                        Entity.HbsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HbsId);
                }
            }
        }
        public String BatchCreatedBy
        {
            get { return Entity == null ? null : Entity.BatchCreatedBy; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BatchCreatedBy, value))
                    {
                        Entity.BatchCreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BatchCreatedBy);
                }
            }
        }
        /// <summary>
        /// FnlBatchStatus is a free string, and nothing here checks it against any fixed set of
        /// statuses.
        /// </summary>
        public String FnlBatchStatus
        {
            get { return Entity == null ? null : Entity.FnlBatchStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FnlBatchStatus, value))
                    {
                        Entity.FnlBatchStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FnlBatchStatus);
                }
            }
        }
        public String SuccessCount
        {
            get { return Entity == null ? null : Entity.SuccessCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SuccessCount, value))
                    {
                        Entity.SuccessCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SuccessCount);
                }
            }
        }
        public HOBBatchHdrDetailsViewModel(HOBBatchHdrDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument for a caller-supplied entity, whereas the
        /// context-only constructor below passes true with a new entity.
        /// </summary>
        public HOBBatchHdrDetailsViewModel(HOBBatchHdrDetails entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public HOBBatchHdrDetailsViewModel(INavigationContext context)
          : this(context, true)
        {
        }

        /// <summary>
        /// For example, new HOBBatchHdrDetailsViewModel(context) chains here with
        /// isStartMarkingDirty set to true and a fresh HOBBatchHdrDetails.
        /// </summary>
        public HOBBatchHdrDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new HOBBatchHdrDetails(), context, true, isStartMarkingDirty)
        {
        }

        public HOBBatchHdrDetailsViewModel() : base()
        {
        }
    }
}
