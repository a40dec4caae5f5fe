using System;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.EntityWrapper
{
    /// <summary>
    /// Provides a view model wrapper for the ModuleDetails entity, enabling property change notifications and integration
    /// with the application's validation and repository services.
    /// </summary>
    public class ModuleDetailsViewModel : BaseEntityWrapper<ModuleDetails>
    {
        /// <summary>
        /// Gets or sets the identifier of the catalog associated with the module.
        /// </summary>
        public string CatalogId
        {
            get
            {
                // Required by the CatalogId validation rule; null, empty or whitespace fails it.
                return this.Entity?.CatalogId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CatalogId, value))
                    {
                        this.Entity.CatalogId = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('CatalogId', value)
                    this.RaisePropertyChanged(() => this.CatalogId);
                }

            }
        }

        /// <summary>
        /// Gets or sets the name or identifier of the default view for the module.
        /// </summary>
        public string DefaultView
        {
            get
            {
                return this.Entity?.DefaultView;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DefaultView, value))
                    {
                        this.Entity.DefaultView = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('DefaultView', value)
                    this.RaisePropertyChanged(() => this.DefaultView);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the module is available for use.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                // Reads as false when no entity is wrapped, the same as an unavailable module.
                return this.Entity?.IsAvailable ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsAvailable, value))
                    {
                        this.Entity.IsAvailable = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('IsAvailable', value)
                    this.RaisePropertyChanged(() => this.IsAvailable);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the module should be displayed or shown in the UI.
        /// </summary>
        public bool IsShown
        {
            get
            {
                // Reads as false when no entity is wrapped.
                return this.Entity?.IsShown ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsShown, value))
                    {
                        this.Entity.IsShown = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('IsShown', value)
                    this.RaisePropertyChanged(() => this.IsShown);
                }
            }
        }

        /// <summary>
        /// Gets or sets the load mode for the module.
        /// </summary>
        public int LoadMode
        {
            get
            {
                // Reads as 0 when no entity is wrapped, the same value as a stored load mode of 0.
                return this.Entity?.LoadMode ?? default(int);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LoadMode, value))
                    {
                        this.Entity.LoadMode = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('LoadMode', value)
                    this.RaisePropertyChanged(() => this.LoadMode);
                }
            }
        }

        /// <summary>
        /// Gets or sets the module filename.
        /// </summary>
        public string ModuleFilename
        {
            get
            {
                return this.Entity?.ModuleFilename;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ModuleFilename, value))
                    {
                        this.Entity.ModuleFilename = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('ModuleFilename', value)
                    this.RaisePropertyChanged(() => this.ModuleFilename);
                }
            }
        }

        /// <summary>
        /// Gets or sets the module identifier.
        /// </summary>
        public Guid ModuleId
        {
            get
            {
                // Reads as Guid.Empty when no entity is wrapped.
                return this.Entity?.ModuleId ?? default(Guid);
            }
            set
            {
                if (this.Entity != null)
                {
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
        /// Gets or sets the module identifier.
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
        /// Gets or sets the module name.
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
        /// Gets or sets the module path.
        /// </summary>
        public string ModulePath
        {
            get
            {
                return this.Entity?.ModulePath;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ModulePath, value))
                    {
                        this.Entity.ModulePath = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('ModulePath', value)
                    this.RaisePropertyChanged(() => this.ModulePath);
                }
            }
        }

        /// <summary>
        /// Gets or sets the module type.
        /// </summary>
        public string ModuleType
        {
            get
            {
                return this.Entity?.ModuleType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ModuleType, value))
                    {
                        this.Entity.ModuleType = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('ModuleType', value)
                    this.RaisePropertyChanged(() => this.ModuleType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the navigator image.
        /// </summary>
        public string NavigatorImage
        {
            get
            {
                return this.Entity?.NavigatorImage;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NavigatorImage, value))
                    {
                        this.Entity.NavigatorImage = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('NavigatorImage', value)
                    this.RaisePropertyChanged(() => this.NavigatorImage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the navigator text.
        /// </summary>
        public string NavigatorText
        {
            get
            {
                return this.Entity?.NavigatorText;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NavigatorText, value))
                    {
                        this.Entity.NavigatorText = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('NavigatorText', value)
                    this.RaisePropertyChanged(() => this.NavigatorText);
                }
            }
        }

        /// <summary>
        /// Gets or sets the navigator tooltip.
        /// </summary>
        public string NavigatorTooltip
        {
            get
            {
                return this.Entity?.NavigatorTooltip;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NavigatorTooltip, value))
                    {
                        this.Entity.NavigatorTooltip = value;
                        this.AddConditionalIsDirty();
                    }
                    // you can register the property at this place, if you want to execute some further code(such as Notifypropertyset()): ('NavigatorTooltip', value)
                    this.RaisePropertyChanged(() => this.NavigatorTooltip);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleDetailsViewModel"/> class 
        /// with the specified entity, context.
        /// </summary>
        /// <param name="entity">The entity to wrap in the view model.</param>
        /// <param name="context">The navigation context.</param>
        public ModuleDetailsViewModel(ModuleDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleDetailsViewModel"/> class 
        /// with the specified entity, context, and marking as dirty status.
        /// </summary>
        /// <param name="entity">The entity to wrap in the view model.</param>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Indicates whether the entity should be marked as dirty when created.</param>
        public ModuleDetailsViewModel(ModuleDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Validation rules are registered here, so only the entity-based and context-based
            // constructors get them. The parameterless constructor leaves ValidationRules
            // untouched.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleDetailsViewModel"/> class 
        /// with the specified context.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        public ModuleDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleDetailsViewModel"/> class 
        /// with the specified context and marking as dirty status.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Indicates whether the entity should be marked as dirty when created.</param>
        public ModuleDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ModuleDetails(), context, true, isStartMarkingDirty, true)
        {
            // A new empty ModuleDetails starts with every required text field null, so all eight
            // rules fail until the user fills them in.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleDetailsViewModel"/> class.
        /// </summary>
        public ModuleDetailsViewModel()
        {

        }

        /// <summary>
        /// Each call adds the eight rules again, keyed by property name; it is meant to run once
        /// per instance, from the constructors.
        /// </summary>
        public void OnInitialised()
        {
            this.AddValidationRules();
        }

        /// <summary>
        /// Eight mandatory text fields: ModuleName, ModuleType, ModuleFilename, DefaultView,
        /// NavigatorText, NavigatorImage, NavigatorTooltip and CatalogId. Each rule returns a
        /// message when the value is missing and null when it passes.
        /// </summary>
        private void AddValidationRules()
        {
            // The key comes from the property expression, so renaming the property keeps the rule
            // attached to it.
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => ModuleName), () =>
            {
                // IsNullOrWhiteSpace also rejects values made only of spaces, for example "   ".
                if (string.IsNullOrWhiteSpace(this.ModuleName))
                {
                    return "Module name is mandatory.";
                }

                // Null signals success to the validation framework; any non-null string is shown
                // as the error.
                return null;
            });
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => ModuleType), () =>
            {
                // This rule validates ModuleType; its message text is what the user sees for that
                // field.
                if (string.IsNullOrWhiteSpace(this.ModuleType))
                {
                    return "Module path is mandatory.";
                }

                return null;
            });
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => ModuleFilename), () =>
            {
                // Only presence is checked here; the file name's format or extension is never
                // inspected.
                if (string.IsNullOrWhiteSpace(this.ModuleFilename))
                {
                    return "DLL file name is mandatory.";
                }

                return null;
            });
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => DefaultView), () =>
            {
                if (string.IsNullOrWhiteSpace(this.DefaultView))
                {
                    return "Default view is mandatory.";
                }

                return null;
            });
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => NavigatorText), () =>
            {
                if (string.IsNullOrWhiteSpace(this.NavigatorText))
                {
                    return "Navigator text is mandatory.";
                }

                return null;
            });
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => NavigatorImage), () =>
            {
                // Only presence is checked; the image text itself is not parsed.
                if (string.IsNullOrWhiteSpace(this.NavigatorImage))
                {
                    return "Icon geometry is mandatory.";
                }

                return null;
            });
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => NavigatorTooltip), () =>
            {
                if (string.IsNullOrWhiteSpace(this.NavigatorTooltip))
                {
                    return "Tooltip is mandatory.";
                }

                return null;
            });
            this.ValidationRules.Add(ObservableObject.GetPropertyName(() => CatalogId), () =>
            {
                // An empty catalog selection fails this rule, as does a null one.
                if (string.IsNullOrWhiteSpace(this.CatalogId))
                {
                    return "Catalog is mandatory.";
                }

                return null;
            });
        }
    }
}
