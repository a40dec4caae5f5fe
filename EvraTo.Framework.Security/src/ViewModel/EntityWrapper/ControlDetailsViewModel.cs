using System;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.EntityWrapper
{
    /// <summary>
    /// Provides a view model wrapper for the ControlDetails entity, enabling property change notifications and integration
    /// with the application's validation and repository services.
    /// </summary>
    public class ControlDetailsViewModel : BaseEntityWrapper<ControlDetails>
    {
        /// <summary>
        /// Gets or sets the description of the control associated with this entity.
        /// </summary>
        public string ControlDescription
        {
            get
            {
                // Returns null when no entity is wrapped, so bindings show an empty value instead
                // of failing.
                return this.Entity?.ControlDescription;
            }
            set
            {
                // Without a wrapped entity the value is discarded and no change notification is
                // raised.
                if (this.Entity != null)
                {
                    // object.Equals accepts null on either side, so assigning the same text, or
                    // null over null, leaves the dirty state alone. The notification below is
                    // raised either way.
                    if (!object.Equals(this.Entity.ControlDescription, value))
                    {
                        this.Entity.ControlDescription = value;
                        // Only a real change marks the wrapper dirty. Whether that mark sticks
                        // depends on the base class's conditional rules.
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('ControlDescription', value)
                    this.RaisePropertyChanged(() => this.ControlDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the unique identifier for the control.
        /// </summary>
        public Guid ControlId
        {
            get
            {
                // With no entity this reads as Guid.Empty, which cannot be told apart from an
                // entity whose ControlId was never assigned.
                return this.Entity?.ControlId ?? default(Guid);
            }
            set
            {
                if (this.Entity != null)
                {
                    // The Guid is boxed for comparison; equal values compare equal, so
                    // re-assigning the same identifier does not mark the wrapper dirty.
                    if (!object.Equals(this.Entity.ControlId, value))
                    {
                        this.Entity.ControlId = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('ControlId', value)
                    this.RaisePropertyChanged(() => this.ControlId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the unique identifier associated with the control.
        /// </summary>
        public string ControlIdentifier
        {
            get
            {
                return this.Entity?.ControlIdentifier;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ControlIdentifier, value))
                    {
                        this.Entity.ControlIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('ControlIdentifier', value)
                    this.RaisePropertyChanged(() => this.ControlIdentifier);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the control associated with this entity.
        /// </summary>
        public string ControlName
        {
            get
            {
                return this.Entity?.ControlName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ControlName, value))
                    {
                        this.Entity.ControlName = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('ControlName', value)
                    this.RaisePropertyChanged(() => this.ControlName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the unique identifier for the module to which this control belongs.
        /// </summary>
        public Guid? ModuleId
        {
            get
            {
                return this.Entity?.ModuleId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Nullable comparison: null to null counts as unchanged, and null to any Guid
                    // counts as a change.
                    if (!object.Equals(this.Entity.ModuleId, value))
                    {
                        this.Entity.ModuleId = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('ModuleId', value)
                    this.RaisePropertyChanged(() => this.ModuleId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the identifier string for the module associated with this control.
        /// </summary>
        public string ModuleIdentifier
        {
            get
            {
                return this.Entity?.ModuleIdentifier;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ModuleIdentifier, value))
                    {
                        this.Entity.ModuleIdentifier = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('ModuleIdentifier', value)
                    this.RaisePropertyChanged(() => this.ModuleIdentifier);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the module to which this control belongs.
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
        /// Initializes a new instance of the <see cref="ControlDetailsViewModel"/> class 
        /// with the specified entity, context.
        /// </summary>
        /// <param name="entity">The entity to wrap in the view model.</param>
        /// <param name="context">The navigation context.</param>
        public ControlDetailsViewModel(ControlDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlDetailsViewModel"/> class 
        /// with the specified entity, context, and marking as dirty status.
        /// </summary>
        /// <param name="entity">The entity to wrap in the view model.</param>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Indicates whether the entity should be marked as dirty when created.</param>
        public ControlDetailsViewModel(ControlDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlDetailsViewModel"/> class 
        /// with the specified context.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        public ControlDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlDetailsViewModel"/> class 
        /// with the specified context and marking as dirty status.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Indicates whether the entity should be marked as dirty when created.</param>
        public ControlDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ControlDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlDetailsViewModel"/> class.
        /// </summary>
        public ControlDetailsViewModel()
        {
        }
    }
}
