/*
 * Wraps an UnplannedBerthHierarchyItem entity for binding using a write-through pattern. Getters
 * read Entity and fall back to null, false or 0 when there is none. Setters act only when Entity
 * exists, call AddConditionalIsDirty when the value differs, and raise PropertyChanged whenever an
 * entity is present. The constructors either wrap a given entity or create a new
 * UnplannedBerthHierarchyItem. Both forward an INavigationContext and an isStartMarkingDirty flag,
 * which defaults to true, to the base. The third base argument is false for a given entity and
 * true for a created one.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class UnplannedBerthHierarchyItemViewModel : BaseEntityWrapper<UnplannedBerthHierarchyItem>
    {
        /// <summary>
        /// Passes no entity to the base, so every setter below stays a no-op until Entity is
        /// non-null.
        /// </summary>
        public UnplannedBerthHierarchyItemViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public UnplannedBerthHierarchyItemViewModel(UnplannedBerthHierarchyItem entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public UnplannedBerthHierarchyItemViewModel(UnplannedBerthHierarchyItem entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public UnplannedBerthHierarchyItemViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public UnplannedBerthHierarchyItemViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new UnplannedBerthHierarchyItem(), context, true, isStartMarkingDirty, true)
        {
        }

        public string Identifier
        {
            get => Entity?.Identifier;
            set
            {
                if (Entity != null)
                {
                    // Identifier is stored as given; nothing here checks it for uniqueness or
                    // against other items.
                    if (!Equals(Entity.Identifier, value))
                    {
                        Entity.Identifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Identifier);
                }
            }
        }

        public string DisplayText
        {
            get => Entity?.DisplayText;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DisplayText, value))
                    {
                        Entity.DisplayText = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DisplayText);
                }
            }
        }

        /// <summary>
        /// The property has no getter, so the value can be written through this wrapper but read
        /// only from Entity itself.
        /// </summary>
        public UnplannedBerthHierarchyItemType UnplannedBerthItemType
        {
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnplannedBerthItemType, value))
                    {
                        Entity.UnplannedBerthItemType = value;
                        AddConditionalIsDirty();
                    }

                    // The lambda form used by the other setters cannot be used here, because the
                    // expression would have to read the property and it has no getter. nameof
                    // supplies the same name string without reading it.
                    RaisePropertyChanged(nameof(UnplannedBerthItemType));
                }
            }
        }

        public bool HasChildren
        {
            // Without an entity this returns false, the same as a stored false.
            get => Entity?.HasChildren ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.HasChildren, value))
                    {
                        Entity.HasChildren = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => HasChildren);
                }
            }
        }

        public bool IsExpanded
        {
            get => Entity?.IsExpanded ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsExpanded, value))
                    {
                        Entity.IsExpanded = value;
                        // Changing IsExpanded goes through AddConditionalIsDirty like every other
                        // field, so it counts as an edit of the wrapped entity.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsExpanded);
                }
            }
        }

        public bool IsSelected
        {
            get => Entity?.IsSelected ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSelected, value))
                    {
                        Entity.IsSelected = value;
                        // IsSelected likewise marks the wrapper dirty on a real change, not just
                        // on data fields.
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }
       
        public int UnplannedBerthCount
        {
            // Without an entity the count reads as 0, indistinguishable from a stored zero.
            get => Entity?.UnplannedBerthCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnplannedBerthCount, value))
                    {
                        Entity.UnplannedBerthCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnplannedBerthCount);
                }
            }
        }

        public int SlotsCount
        {
            get => Entity?.SlotsCount ?? 0;
            // SlotsCount is set independently of UnplannedBerthCount; this wrapper keeps no
            // relation between the two.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SlotsCount, value))
                    {
                        Entity.SlotsCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SlotsCount);
                }
            }
        }
        public string ParentIdentifier
        {
            get => Entity?.ParentIdentifier;
            set
            {
                if (Entity != null)
                {
                    // ParentIdentifier is a plain string on the entity. It is not checked against
                    // any other item's Identifier, so a mismatched or missing parent goes
                    // unnoticed here.
                    if (!Equals(Entity.ParentIdentifier, value))
                    {
                        Entity.ParentIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentIdentifier);
                }
            }
        }
    }
}
