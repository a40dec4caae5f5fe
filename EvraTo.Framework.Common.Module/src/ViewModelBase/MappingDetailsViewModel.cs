/*
 * Presents one MappingDetails record for drag-and-drop use, since it implements IDragData, and
 * writes every edit through to the wrapped entity. Each setter ignores assignments while Entity is
 * null. It marks the wrapper dirty only when object.Equals reports a change, and it still raises
 * PropertyChanged. Two setters add hooks: a HasPermission change calls a partial method, and an
 * IsPrimary change hands the entity to an optional callback that only the three-argument entity
 * constructor stores.
 */
using System;
using EvraTo.Framework.Common.Services;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MappingDetailsViewModel : BaseEntityWrapper<MappingDetails>, IDragData
    {
        #region Properties

        public Guid Id
        {
            get
            {
                // Without an entity this reads Guid.Empty, and IsPrimary reads false in the same
                // way, so these defaults cannot be told apart from a real empty id or a false
                // flag.
                return Entity?.Id ?? default(Guid);
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Id, value))
                    {
                        Entity.Id = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Id);
                }
            }
        }

        public string Name
        {
            get
            {
                // Returns null while no entity is wrapped.
                return Entity?.Name;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Name, value))
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Name);
                }
            }
        }

        public string Identifier
        {
            get
            {
                return Entity?.Identifier;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.Identifier);
                }
            }
        }

        public bool? HasPermission
        {
            get
            {
                return Entity?.HasPermission;
            }

            set
            {
                if (Entity != null)
                {
                    // Nullable comparison: null, true and false are three distinct values, so
                    // moving from null to false counts as a change and marks the wrapper dirty.
                    if (!object.Equals(Entity.HasPermission, value))
                    {
                        Entity.HasPermission = value;
                        AddConditionalIsDirty();
                        // The hook runs only on a real change and after the dirty flag is set,
                        // before the change notification is raised.
                        OnHasPermissionChanged();
                    }

                    RaisePropertyChanged(() => this.HasPermission);
                }
            }
        }

        public bool IsPrimary
        {
            get
            {
                return Entity?.IsPrimary ?? default(bool);
            }

            set
            {
                if (Entity != null)
                {
                    // For example, with IsPrimary false, setting true stores it, marks the wrapper
                    // dirty, calls OnIsPrimaryChanged and raises PropertyChanged; setting true
                    // again only raises PropertyChanged.
                    if (!object.Equals(Entity.IsPrimary, value))
                    {
                        Entity.IsPrimary = value;
                        AddConditionalIsDirty();
                        // Runs only when the value really changes, so reassigning the same value
                        // does not invoke the callback.
                        OnIsPrimaryChanged();
                    }

                    RaisePropertyChanged(() => this.IsPrimary);
                }
            }
        }

        public string ModuleName
        {
            get
            {
                return Entity?.ModuleName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModuleName, value))
                    {
                        Entity.ModuleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => this.ModuleName);
                }
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Passes the wrapped entity rather than this wrapper; when no callback is set, nothing
        /// happens.
        /// </summary>
        private void OnIsPrimaryChanged()
        {
            if (_onChangedAction != null)
            {
                _onChangedAction(Entity);
            }
        }

        #endregion

        /// <summary>
        /// Null unless the three-argument entity constructor set it; OnIsPrimaryChanged checks it
        /// before calling.
        /// </summary>
        System.Action<MappingDetails> _onChangedAction;
        /// <summary>
        /// As a partial void method, its call in the HasPermission setter does nothing unless an
        /// implementing declaration exists.
        /// </summary>
        partial void OnHasPermissionChanged();

        #region Constructors

        public MappingDetailsViewModel(MappingDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public MappingDetailsViewModel(MappingDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the two-argument entity constructor, so dirty marking starts enabled, and then
        /// stores the callback.
        /// </summary>
        public MappingDetailsViewModel(MappingDetails entity, INavigationContext context, Action<MappingDetails> onChangedAction)
            : this(entity, context, true)
        {
            _onChangedAction = onChangedAction;
        }

        public MappingDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a new MappingDetails and passes true as the third base argument, where the
        /// entity-backed constructors pass false.
        /// </summary>
        public MappingDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MappingDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Leaves _onChangedAction null, so IsPrimary changes invoke no callback.
        /// </summary>
        public MappingDetailsViewModel()
        {
        }

        #endregion
    }
}
