/*
 * Wraps a CategoriesDetail entity for binding, using the same read-through getters and compare,
 * dirty-mark, notify setters as the other wrappers, and adds four constructors. The two shorter
 * constructors default isStartMarkingDirty to true and forward to the longer ones. Constructors
 * taking an entity wrap it and pass false as the base's third argument; the context-only ones
 * create a new CategoriesDetail and pass true. The fifth base argument is true in every case.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CategoriesDetailViewModel : BaseEntityWrapper<CategoriesDetail>
    {
        /// <summary>
        /// Updates the EncId field value in Entity
        /// </summary>
        public string EncId
        {
            get
            {
                // The Enc and Ent codes are kept as separate strings; nothing here links EncCode
                // to EntCode or checks either against EncId.
                return Entity == null ? null : Entity.EncId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EncId, value))
                    {
                        Entity.EncId = value;
                        AddConditionalIsDirty();
                    }

                    // Notification happens even when the value is unchanged, so re-entering the
                    // same EncId still refreshes the binding.
                    RaisePropertyChanged(() => EncId);
                }
            }
        }

        /// <summary>
        /// Updates the EncCode field value in Entity
        /// </summary>
        public string EncCode
        {
            get
            {
                return Entity == null ? null : Entity.EncCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EncCode, value))
                    {
                        Entity.EncCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EncCode);
                }
            }
        }

        /// <summary>
        /// Updates the EntCode field value in Entity
        /// </summary>
        public string EntCode
        {
            get
            {
                return Entity == null ? null : Entity.EntCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EntCode, value))
                    {
                        Entity.EntCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EntCode);
                }
            }
        }

        /// <summary>
        /// Updates the EncCategory field value in Entity
        /// </summary>
        public string EncCategory
        {
            get
            {
                return Entity == null ? null : Entity.EncCategory;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EncCategory, value))
                    {
                        Entity.EncCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EncCategory);
                }
            }
        }

        /// <summary>
        /// Updates the EncDescription field value in Entity
        /// </summary>
        public string EncDescription
        {
            get
            {
                return Entity == null ? null : Entity.EncDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EncDescription, value))
                    {
                        Entity.EncDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EncDescription);
                }
            }
        }

        /// <summary>
        /// Updates the IsOther field value in Entity
        /// </summary>
        public bool IsOther
        {
            get
            {
                // Without an entity IsOther reads as false, the default bool, so a view cannot
                // tell a missing entity from a category whose flag is off.
                return Entity == null ? new bool() : Entity.IsOther;
            }
            set
            {
                if (Entity != null)
                {
                    // Because IsOther is a plain bool, assigning false to an entity whose flag is
                    // already false is not a change and adds no dirty mark.
                    if (!Equals(Entity.IsOther, value))
                    {
                        Entity.IsOther = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOther);
                }
            }
        }

        /// <summary>
        /// Updates the Parameter1 field value in Entity
        /// </summary>
        public string Parameter1
        {
            get
            {
                return Entity == null ? null : Entity.Parameter1;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Parameter1, value))
                    {
                        Entity.Parameter1 = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Parameter1);
                }
            }
        }

        /// <summary>
        /// Wraps an existing entity with dirty marking on from the start, the same as passing true
        /// for isStartMarkingDirty.
        /// </summary>
        public CategoriesDetailViewModel(CategoriesDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, which sets wrapping a supplied entity apart
        /// from the context-only constructors below that pass true.
        /// </summary>
        public CategoriesDetailViewModel(CategoriesDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Builds a wrapper around a fresh entity with dirty marking on from the start.
        /// </summary>
        public CategoriesDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// A new CategoriesDetail is created on each call, so two wrappers built this way never
        /// share an entity.
        /// </summary>
        public CategoriesDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CategoriesDetail(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
