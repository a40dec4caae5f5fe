/*
 * Exposes a DocumentTemplateDetails entity as bindable properties. They read through to the
 * wrapped Entity and write back only when a value changes, at which point the wrapper is marked
 * dirty via AddConditionalIsDirty. Every setter is a no-op while Entity is null and otherwise
 * raises PropertyChanged even for unchanged values. IsSystemTemplate is derived from Type rather
 * than stored. Constructors either wrap a given entity or create a new one, with dirty-marking on
 * unless the caller turns it off.
 */
using System;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew.Generated
{
    public class DocumentTemplateDetailsViewModel : BaseEntityWrapper<DocumentTemplateDetails>
    {
        #region Properties

        public bool IsSystemTemplate
        {
            get
            {
                // True only when an entity exists and its Type is System. It is read-only and
                // raises no notification of its own; only Type's setter notifies.
                return Entity != null && Entity.Type == Enums.DocumentTemplateType.System;
            }
        }
        public string Id
        {
            get
            {
                return Entity?.Id;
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
                    RaisePropertyChanged(() => Id);
                }
            }
        }
        public string Name
        {
            get
            {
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
                    RaisePropertyChanged(() => Name);
                }
            }
        }
        public Enums.DocumentTemplateType Type
        {
            get
            {
                // Returns default(DocumentTemplateType), the value with underlying zero, when
                // there is no Entity.
                return Entity != null ? Entity.Type : default;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }
        public bool IsDefault
        {
            get
            {
                // A null Entity reads as false, the same as an explicit false.
                return Entity?.IsDefault ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDefault, value))
                    {
                        Entity.IsDefault = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDefault);
                }
            }
        }
        public bool IsOverrideDefaultTemplate
        {
            get
            {
                return Entity?.IsOverrideDefaultTemplate ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOverrideDefaultTemplate, value))
                    {
                        Entity.IsOverrideDefaultTemplate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOverrideDefaultTemplate);
                }
            }
        }
        public bool IsActive
        {
            get
            {
                return Entity?.IsActive ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }
        public System.Collections.Generic.List<DocumentTemplateItemDetails> DocumentTemplateItemDetails
        {
            get
            {
                // Hands out the entity's own list. Items added or removed through it change the
                // entity directly without marking dirty or raising a notification.
                return Entity?.DocumentTemplateItemDetails;
            }
            set
            {
                if (Entity != null)
                {
                    // List<T> does not override Equals, so this is a reference comparison.
                    // Assigning a different list with identical items still marks dirty, while
                    // re-assigning the same instance does not.
                    if (!object.Equals(Entity.DocumentTemplateItemDetails, value))
                    {
                        Entity.DocumentTemplateItemDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentTemplateItemDetails);
                }
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Shortcut that turns dirty-marking on by default.
        /// </summary>
        public DocumentTemplateDetailsViewModel(DocumentTemplateDetails entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the supplied entity and passes false as the third base argument, where the
        /// creating constructor passes true.
        /// </summary>
        public DocumentTemplateDetailsViewModel(DocumentTemplateDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public DocumentTemplateDetailsViewModel(INavigationContext context) : this(context, true)
        {

        }

        /// <summary>
        /// Wraps a newly created DocumentTemplateDetails instead of a supplied one.
        /// </summary>
        public DocumentTemplateDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : 
            base(new DocumentTemplateDetails(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Parameterless form; no entity or context is provided here.
        /// </summary>
        public DocumentTemplateDetailsViewModel()
        {

        }
        #endregion
    }
}
