/*
 * Wraps a UserRoleDetail entity as a bindable view model whose properties read and write through
 * to Entity, calling AddConditionalIsDirty on real changes and then raising PropertyChanged.
 * Changes to IsPrimary are also forwarded to an optional callback supplied at construction, and
 * changes to HasPermission go to a partial hook. IsAlreadyMapped is the one value held in the view
 * model itself rather than in the entity. The constructors either wrap a supplied entity or create
 * a new UserRoleDetail, and every entity-taking constructor funnels into the same base constructor
 * call.
 */
using System;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Security;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>  
    /// This class is a wrapper class for UserRoleDetail entity class. It contains Model object for UserRoleDetail entity with respect 
    /// to its getter and setter properties portraying the screen layout. 
    /// 
    /// Validation rules are also put here to implement data validations on entities properties if any  
    /// </summary>
    public partial class UserRoleDetailViewModel : BaseEntityWrapper<UserRoleDetail>, IDragData
    {

        #region UNIQUEIDENTIFIER PROPERTY

        public System.Guid Id
        {
            get
            {
                return Entity == null ? default(System.Guid) : Entity.Id;
            }
            set
            {
                // Without an Entity the setter does nothing and raises nothing.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Id, value))
                    {
                        Entity.Id = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Id);
                }
            }
        }

        #endregion

        #region STRING PROPERTY

        public string Name
        {
            get
            {
                return Entity == null ? null : Entity.Name;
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
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        #endregion

        #region STRING PROPERTY

        public string Identifier
        {
            get
            {
                return Entity == null ? null : Entity.Identifier;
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
                    RaisePropertyChanged(() => Identifier);
                }
            }
        }

        #endregion

        #region BIT PROPERTY

        public bool? HasPermission
        {
            get
            {
                // Has three states: null when there is no Entity or when the entity holds no
                // value, otherwise true or false.
                return Entity == null ? default(bool?) : Entity.HasPermission;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasPermission, value))
                    {
                        Entity.HasPermission = value;
                        AddConditionalIsDirty();
                        // OnHasPermissionChanged is a partial method, and unless the class
                        // supplies a body for it the call does nothing. It runs after the dirty
                        // mark and before PropertyChanged.
                        OnHasPermissionChanged();
                    }

                    RaisePropertyChanged(() => HasPermission);
                }
            }
        }

        #endregion

        #region BIT PROPERTY

        public bool IsPrimary
        {
            get
            {
                return Entity == null ? false : Entity.IsPrimary;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsPrimary, value))
                    {
                        Entity.IsPrimary = value;
                        AddConditionalIsDirty();
                        // The callback receives the raw entity, not this view model. It runs
                        // before PropertyChanged for IsPrimary is raised, so it sees the new value
                        // on Entity before property listeners are notified.
                        OnIsPrimaryChanged();
                    }

                    RaisePropertyChanged(() => IsPrimary);
                }
            }
        }

        #endregion

        #region VARCHAR PROPERTY

        public string ModuleName
        {
            get
            {
                return Entity == null ? null : Entity.ModuleName;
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
                    RaisePropertyChanged(() => ModuleName);
                }
            }
        }

        #endregion

        #region BIT PROPERTY

        public bool IsDeleted
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        #endregion

        /// <summary>
        /// Invokes _onChangedAction only when one is set. It is reached only from the IsPrimary
        /// setter, and only for an actual change.
        /// </summary>
        private void OnIsPrimaryChanged()
        {
            if (_onChangedAction != null)
            {
                _onChangedAction(this.Entity);
            }
        }

        /// <summary>
        /// Public field assigned by the constructor that takes an Action&lt;UserRoleDetail&gt;. Any
        /// caller may replace or clear it, and null simply turns off the IsPrimary notification.
        /// </summary>
        public Action<UserRoleDetail> _onChangedAction;

        private bool _isAlreadyMapped;

        /// <summary>
        /// Kept in this view model, not on Entity. MvvmLight's Set raises PropertyChanged only when
        /// the value differs and does not call AddConditionalIsDirty.
        /// </summary>
        public bool IsAlreadyMapped
        {
            get { return _isAlreadyMapped; }
            set { Set(() => IsAlreadyMapped, ref _isAlreadyMapped, value); }
        }
        partial void OnHasPermissionChanged();

        #region Constructors

        public UserRoleDetailViewModel(UserRoleDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Constructors that wrap a supplied entity pass false as the third base argument, while
        /// those that create a new UserRoleDetail pass true. The forms without the flag default
        /// isStartMarkingDirty to true.
        /// </summary>
        public UserRoleDetailViewModel(UserRoleDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains through the entity constructor first, so the callback is stored only after base
        /// construction finishes.
        /// </summary>
        public UserRoleDetailViewModel(UserRoleDetail entity, INavigationContext context, Action<UserRoleDetail> onChangedAction)
            : this(entity, context, true)
        {
            _onChangedAction = onChangedAction;
        }

        public UserRoleDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public UserRoleDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new UserRoleDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Calls the base parameterless constructor, supplying no entity or context.
        /// </summary>
        public UserRoleDetailViewModel()
        {
        }

        #endregion
    }
}
