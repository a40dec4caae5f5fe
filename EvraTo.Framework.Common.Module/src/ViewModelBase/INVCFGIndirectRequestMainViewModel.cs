/*
 * Exposes the fields of an INVCFGIndirectRequestMain record as bindable properties by wrapping it
 * in BaseEntityWrapper. Each getter reads from the wrapped Entity, and each setter writes back to
 * it. A setter flags a change through AddConditionalIsDirty only when the value differs, then
 * raises a change notification. The constructors either wrap an entity handed in or create a new
 * one, and all of them reach the base class with a starting dirty-tracking flag.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class INVCFGIndirectRequestMainViewModel : BaseEntityWrapper<INVCFGIndirectRequestMain>
    {
        /// <summary>
        /// Every property in this class has the same shape: the entity is the only store, so the
        /// view model keeps no copy of its own and shows the entity's current value.
        /// </summary>
        public string IsrId
        {
            get
            {
                // With no entity wrapped, reads give an empty value (null here) instead of
                // throwing.
                return Entity != null ? Entity.IsrId : null;
            }
            set
            {
                // A set while no entity is wrapped is dropped: nothing is stored and no
                // notification is raised.
                if (Entity != null)
                {
                    // Only a real change reaches AddConditionalIsDirty, so assigning the same
                    // string again does not mark the record as changed.
                    if (!Object.Equals(Entity.IsrId, value))
                    {
                        Entity.IsrId = value;
                        AddConditionalIsDirty();
                    }
                    // The notification is raised even when the value was unchanged, so bound
                    // controls re-read the property after every set on a wrapped entity.
                    RaisePropertyChanged(() => IsrId);
                }
            }
        }

        public string SourceCoyId
        {
            get
            {
                return Entity != null ? Entity.SourceCoyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SourceCoyId, value))
                    {
                        Entity.SourceCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SourceCoyId);
                }
            }
        }

        public string DestinationCmpId
        {
            get
            {
                return Entity != null ? Entity.DestinationCmpId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DestinationCmpId, value))
                    {
                        Entity.DestinationCmpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DestinationCmpId);
                }
            }
        }

        public string DestinationCoyId
        {
            get
            {
                return Entity != null ? Entity.DestinationCoyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DestinationCoyId, value))
                    {
                        Entity.DestinationCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DestinationCoyId);
                }
            }
        }

        /// <summary>
        /// Object.Equals boxes both ints and compares their values, so setting 5 over 5 skips the
        /// dirty mark; with no entity the getter reports 0.
        /// </summary>
        public int Attribute
        {
            get
            {
                return Entity != null ? Entity.Attribute : 0;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Attribute, value))
                    {
                        Entity.Attribute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Attribute);
                }
            }
        }

        public string ClientCoyId
        {
            get
            {
                return Entity != null ? Entity.ClientCoyId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ClientCoyId, value))
                    {
                        Entity.ClientCoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClientCoyId);
                }
            }
        }

        /// <summary>
        /// With no entity the getter reports false, which a binding cannot tell apart from a stored
        /// false.
        /// </summary>
        public bool isDirectInvoice
        {
            get
            {
                return Entity != null ? Entity.isDirectInvoice : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.isDirectInvoice, value))
                    {
                        Entity.isDirectInvoice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => isDirectInvoice);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity with dirty marking started, by forwarding true to the overload
        /// below.
        /// </summary>
        public INVCFGIndirectRequestMainViewModel(INVCFGIndirectRequestMain entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Existing entities pass false as the base's third argument, while the new-entity
        /// constructor passes true; the last argument is true in both.
        /// </summary>
        public INVCFGIndirectRequestMainViewModel(INVCFGIndirectRequestMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates a fresh INVCFGIndirectRequestMain to wrap, with dirty marking started.
        /// </summary>
        public INVCFGIndirectRequestMainViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new INVCFGIndirectRequestMain.
        /// </summary>
        public INVCFGIndirectRequestMainViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new INVCFGIndirectRequestMain(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public INVCFGIndirectRequestMainViewModel()
        {
        }
    }
}
