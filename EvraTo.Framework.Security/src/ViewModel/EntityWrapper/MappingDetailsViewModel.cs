using System;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using MappingDetails = EvraTo.Contracts.Custom.Security.MappingDetails;

namespace EvraTo.Framework.Security.ViewModel.EntityWrapper
{
    /// <summary>
    /// Provides a view model wrapper for the MappingDetails entity, enabling property change notifications and integration
    /// with the application's validation and repository services.
    /// </summary>
    public class MappingDetailsViewModel : BaseEntityWrapper<MappingDetails>, IDragData
    {
        /// <summary>
        /// Set only by the constructor that takes a callback; otherwise it stays null and IsPrimary
        /// changes notify no one.
        /// </summary>
        private Action<MappingDetails> _onChangedAction;

        /// <summary>
        /// Gets or sets the unique identifier for the mapping detail.
        /// </summary>
        public Guid Id
        {
            get
            {
                // Reads as Guid.Empty when no entity is wrapped.
                return this.Entity?.Id ?? default(Guid);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Id, value))
                    {
                        this.Entity.Id = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('Id', value)
                    this.RaisePropertyChanged(() => this.Id);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the mapped item.
        /// </summary>
        public string Name
        {
            get
            {
                return this.Entity?.Name;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Name, value))
                    {
                        this.Entity.Name = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('Name', value)
                    this.RaisePropertyChanged(() => this.Name);
                }
            }
        }

        /// <summary>
        /// Gets or sets the identifier string of the mapped item.
        /// </summary>
        public string Identifier
        {
            get
            {
                return this.Entity?.Identifier;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Identifier, value))
                    {
                        this.Entity.Identifier = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('Identifier', value)
                    this.RaisePropertyChanged(() => this.Identifier);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user has permission for the mapped detail.
        /// </summary>
        public bool? HasPermission
        {
            get
            {
                // Null means the permission is undecided, which differs from an explicit false.
                return this.Entity?.HasPermission;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HasPermission, value))
                    {
                        this.Entity.HasPermission = value;
                        this.AddConditionalIsDirty();
                        // Runs after AddConditionalIsDirty and calls RemoveIsDirty. Swapping the
                        // two calls changes which one has the last word on the dirty mark for a
                        // permission change.
                        OnHasPermissionChanged();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('HasPermission', value)
                    this.RaisePropertyChanged(() => this.HasPermission);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the mapped detail is the primary one.
        /// </summary>
        public bool IsPrimary
        {
            get
            {
                // Reads as false when no entity is wrapped.
                return this.Entity?.IsPrimary ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsPrimary, value))
                    {
                        this.Entity.IsPrimary = value;
                        this.AddConditionalIsDirty();
                        // The callback fires only on an actual change and receives the underlying
                        // entity, not this wrapper.
                        OnIsPrimaryChanged();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('IsPrimary', value)
                    this.RaisePropertyChanged(() => this.IsPrimary);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the module to which the mapped item belongs.
        /// </summary>
        public string ModuleName
        {
            get
            {
                return this.Entity?.ModuleName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ModuleName, value))
                    {
                        this.Entity.ModuleName = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('ModuleName', value)
                    this.RaisePropertyChanged(() => this.ModuleName);
                }
            }
        }

        /// <summary>
        /// Gets the title to be displayed when this instance is being dragged.
        /// </summary>
        public string DragTitle
        {
            get
            {
                // Fixed text, the same for every instance, shown as the drag caption.
                return "Selected Roles";
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingDetailsViewModel"/> class 
        /// with the specified entity, context.
        /// </summary>
        /// <param name="entity">The entity to wrap in the view model.</param>
        /// <param name="context">The navigation context.</param>
        public MappingDetailsViewModel(MappingDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingDetailsViewModel"/> class 
        /// with the specified entity, context, and marking as dirty status.
        /// </summary>
        /// <param name="entity">The entity to wrap in the view model.</param>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Indicates whether the entity should be marked as dirty when created.</param>
        public MappingDetailsViewModel(MappingDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingDetailsViewModel"/> class 
        /// with the specified context.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        public MappingDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingDetailsViewModel"/> class 
        /// with the specified context and marking as dirty status.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Indicates whether the entity should be marked as dirty when created.</param>
        public MappingDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MappingDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MappingDetailsViewModel"/> class.
        /// </summary>
        public MappingDetailsViewModel()
        {
        }

        /// <summary>
        /// Stores a callback for IsPrimary changes; isStartMarkDirty is passed through to decide
        /// the initial dirty state.
        /// </summary>
        public MappingDetailsViewModel(MappingDetails entity, INavigationContext context, Action<MappingDetails> onChangedAction, bool isStartMarkDirty)
            : this(entity, context, isStartMarkDirty)
        {
            _onChangedAction = onChangedAction;
        }

        /// <summary>
        /// Called only from the HasPermission setter, and only when the value really changed.
        /// </summary>
        private void OnHasPermissionChanged()
        {
            this.RemoveIsDirty();
        }

        private void OnIsPrimaryChanged()
        {
            // Null-conditional, so wrappers built without a callback ignore IsPrimary changes.
            _onChangedAction?.Invoke(this.Entity);
        }
    }
}
