/*
 * Exposes the fields of a HOBBatchCustomerDetails entity as bindable string properties, each
 * reading straight from the wrapped entity and writing back to it. Every setter follows one
 * pattern: it does nothing when no entity is wrapped, writes and calls AddConditionalIsDirty only
 * when the new value differs by Object.Equals, and then raises the property's change notification.
 * The constructors either wrap a supplied entity or create a new one, passing a different third
 * flag to the base wrapper in each case. When isStartMarkingDirty is not given, they default it to
 * true.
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
    public partial class HOBBatchCustomerDetailsViewModel : BaseEntityWrapper<HOBBatchCustomerDetails>
    {
        /// <summary>
        /// Returns null both when no entity is wrapped and when the entity's own value is null, so
        /// a binding cannot tell the two apart.
        /// </summary>
        public String BcdId
        {
            get { return Entity == null ? null : Entity.BcdId; }
            set
            {
                // A value assigned while Entity is null is lost without error or notification, so
                // the entity must be in place before bound edits arrive.
                if (Entity != null)
                {
                    // Object.Equals compares strings by value and treats two nulls as equal, so
                    // setting the same text again, or null over null, leaves the dirty state
                    // untouched.
                    if (!Object.Equals(Entity.BcdId, value))
                    {
                        Entity.BcdId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound views refresh on every
                    // assignment while an entity is present.
                    RaisePropertyChanged(() => BcdId);
                }
            }
        }
        public String InvoiceId
        {
            get { return Entity == null ? null : Entity.InvoiceId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InvoiceId, value))
                    {
                        Entity.InvoiceId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceId);
                }
            }
        }
        public String CustomerName
        {
            get { return Entity == null ? null : Entity.CustomerName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CustomerName, value))
                    {
                        Entity.CustomerName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerName);
                }
            }
        }
        public String CustomerCoyId
        {
            get { return Entity == null ? null : Entity.CustomerCoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CustomerCoyId, value))
                    {
                        Entity.CustomerCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CustomerCoyId);
                }
            }
        }
        public String BatchStatus
        {
            get { return Entity == null ? null : Entity.BatchStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.BatchStatus, value))
                    {
                        Entity.BatchStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BatchStatus);
                }
            }
        }
        /// <summary>
        /// SuccessCount is held and compared as a string, so "5" and "05" count as different values
        /// and a switch between them marks the entity dirty.
        /// </summary>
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
        public String Error
        {
            get { return Entity == null ? null : Entity.Error; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Error, value))
                    {
                        Entity.Error = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Error);
                }
            }
        }
        public String GroupDesc
        {
            get { return Entity == null ? null : Entity.GroupDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GroupDesc, value))
                    {
                        Entity.GroupDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupDesc);
                }
            }
        }
        /// <summary>
        /// Chains to the three-argument form with isStartMarkingDirty set to true.
        /// </summary>
        public HOBBatchCustomerDetailsViewModel(HOBBatchCustomerDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public HOBBatchCustomerDetailsViewModel(HOBBatchCustomerDetails entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public HOBBatchCustomerDetailsViewModel(INavigationContext context)
          : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new empty HOBBatchCustomerDetails and hands it to the base with true as the
        /// third argument, unlike the entity-taking constructor, which passes false.
        /// </summary>
        public HOBBatchCustomerDetailsViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new HOBBatchCustomerDetails(), context, true, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Passes nothing to the base, so the properties above work only once the base gives Entity
        /// a value. Until then, getters return null and setters do nothing.
        /// </summary>
        public HOBBatchCustomerDetailsViewModel() : base()
        {
        }
    }
}
