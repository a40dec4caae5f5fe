/*
 * A bindable wrapper around one EntityCatalogItemSectionDetail, exposing its fields as properties
 * and holding a tree of child wrappers built from the entity's ChildItems. Each property setter
 * writes straight through to the wrapped entity, calls AddConditionalIsDirty only when the value
 * actually differs, and raises PropertyChanged whenever an entity is present. Construction runs
 * OnInitialised, which recursively wraps every child item, so one constructor call builds the
 * whole nested hierarchy. Selection can be changed from outside through
 * UpdateIsSelectedInternally, and Cleanup tears down the child collection and the selection
 * callback before handing off to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityCatalogItemSectionDetailViewModel : BaseEntityWrapper<EntityCatalogItemSectionDetail>
    {
        #region Fields

        /// <summary>
        /// Public delegate field that callers assign directly; Cleanup sets it to null, so any
        /// handler stored here is dropped when this wrapper is cleaned up.
        /// </summary>
        public Action IsselectedChanged;

        /// <summary>
        /// Backing store for ChildSectionItems; it is created empty in OnInitialised and becomes
        /// null after Cleanup, so code reading ChildSectionItems later must allow for null.
        /// </summary>
        private SpecialisedObservableCollection<EntityCatalogItemSectionDetailViewModel> _childSectionItems;

        /// <summary>
        /// Backing field for IsSelected; UpdateIsSelectedInternally writes it directly.
        /// </summary>
        private bool _isSelected;

        private string _oldEcsParentId;

        private bool _isFromMappedItems;

        private string _oldSectionName;

        private bool _isSection;

        private bool _isExpanded;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Every entity-backed property below follows the same pattern: the getter yields null (or
        /// a default for value types) when Entity is null, and the setter does nothing at all when
        /// Entity is null, so assignments made before an entity exists are silently lost.
        /// </summary>
        public string CatalogItemId
        {
            get => Entity?.CatalogItemId;
            set
            {
                if (Entity != null)
                {
                    // Equals(object, object) compares the boxed values, so strings are compared
                    // ordinally and case-sensitively: changing "abc" to "ABC" counts as a change
                    // and marks the wrapper dirty, while assigning the same text again does not.
                    if (!Equals(Entity.CatalogItemId, value))
                    {
                        Entity.CatalogItemId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value did not change, so bound controls
                    // refresh on every assignment while dirty tracking only reacts to real edits.
                    RaisePropertyChanged(() => CatalogItemId);
                }
            }
        }

        public string PartName
        {
            get => Entity?.PartName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PartName, value))
                    {
                        Entity.PartName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PartName);
                }
            }
        }

        public string EcsId
        {
            get => Entity?.EcsId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EcsId, value))
                    {
                        Entity.EcsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EcsId);
                }
            }
        }
        public string SectionDescription
        {
            get => Entity?.SectionDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionDescription, value))
                    {
                        Entity.SectionDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SectionDescription);
                }
            }
        }
        

        /// <summary>
        /// The parent section id is stored as a plain string; nothing in this property checks that
        /// it refers to an existing section or that it differs from EcsId.
        /// </summary>
        public string EcsParentId
        {
            get => Entity?.EcsParentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EcsParentId, value))
                    {
                        Entity.EcsParentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EcsParentId);
                }
            }
        }

        /// <summary>
        /// Unlike the nullable properties, this falls back to 0 when there is no entity, so a view
        /// cannot tell "no entity" from "no documents" by this value alone.
        /// </summary>
        public int DocumentCount
        {
            get => Entity != null ? Entity.DocumentCount : 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentCount, value))
                    {
                        Entity.DocumentCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocumentCount);
                }
            }
        }

        public string MakerReferenceNumber
        {
            get => Entity?.MakerReferenceNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerReferenceNumber, value))
                    {
                        Entity.MakerReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerReferenceNumber);
                }
            }
        }

        public string DrawingPosition
        {
            get => Entity?.DrawingPosition;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DrawingPosition, value))
                    {
                        Entity.DrawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }
        

        public string MeasurementUnitShortCode
        {
            get => Entity?.MeasurementUnitShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeasurementUnitShortCode, value))
                    {
                        Entity.MeasurementUnitShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasurementUnitShortCode);
                }
            }
        }

        public string MeasurementUnitDescription
        {
            get => Entity?.MeasurementUnitDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MeasurementUnitDescription, value))
                    {
                        Entity.MeasurementUnitDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MeasurementUnitDescription);
                }
            }
        }

        /// <summary>
        /// Reads as false when Entity is null; setting it only flips the entity flag and marks
        /// dirty, and it does not remove the item from any parent's ChildSectionItems.
        /// </summary>
        public bool IsDeleted
        {
            get => Entity != null && Entity.IsDeleted;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// For decimal? values, Equals compares numeric value, not scale: changing 1.0m to 1.00m is
        /// treated as equal and does not mark dirty, while null to 0m is a change.
        /// </summary>
        public decimal? Weight
        {
            get => Entity?.Weight;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Weight, value))
                    {
                        Entity.Weight = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Weight);
                }
            }
        }

        public string WeightUnitId
        {
            get => Entity?.WeightUnitId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WeightUnitId, value))
                    {
                        Entity.WeightUnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WeightUnitId);
                }
            }
        }

        public string WeightUnitDesc
        {
            get => Entity?.WeightUnitDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WeightUnitDesc, value))
                    {
                        Entity.WeightUnitDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WeightUnitDesc);
                }
            }
        }

        /// <summary>
        /// Volume, its unit id and its unit description are independent properties; setting one
        /// never updates the others, so callers must keep the id and description in step.
        /// </summary>
        public decimal? Volume
        {
            get => Entity?.Volume;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Volume, value))
                    {
                        Entity.Volume = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Volume);
                }
            }
        }

        public string VolumeUnitId
        {
            get => Entity?.VolumeUnitId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VolumeUnitId, value))
                    {
                        Entity.VolumeUnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VolumeUnitId);
                }
            }
        }

        public string VolumeUnitDesc
        {
            get => Entity?.VolumeUnitDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VolumeUnitDesc, value))
                    {
                        Entity.VolumeUnitDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VolumeUnitDesc);
                }
            }
        }

        /// <summary>
        /// Length, Height and Width share the single unit held in LengthWidthHeightUnitId and
        /// LengthWidthHeightUnitDesc.
        /// </summary>
        public decimal? Length
        {
            get => Entity?.Length;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Length, value))
                    {
                        Entity.Length = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Length);
                }
            }
        }

        public decimal? Height
        {
            get => Entity?.Height;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Height, value))
                    {
                        Entity.Height = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Height);
                }
            }
        }

        public decimal? Width
        {
            get => Entity?.Width;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Width, value))
                    {
                        Entity.Width = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Width);
                }
            }
        }

        public string LengthWidthHeightUnitId
        {
            get => Entity?.LengthWidthHeightUnitId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LengthWidthHeightUnitId, value))
                    {
                        Entity.LengthWidthHeightUnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LengthWidthHeightUnitId);
                }
            }
        }

        public string LengthWidthHeightUnitDesc
        {
            get => Entity?.LengthWidthHeightUnitDesc;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LengthWidthHeightUnitDesc, value))
                    {
                        Entity.LengthWidthHeightUnitDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LengthWidthHeightUnitDesc);
                }
            }
        }

        /// <summary>
        /// Nullable, so null (no shelf life set) and 0 are distinct values and switching between
        /// them marks the wrapper dirty.
        /// </summary>
        public int? ShelfLifeDuration
        {
            get => Entity?.ShelfLifeDuration;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShelfLifeDuration, value))
                    {
                        Entity.ShelfLifeDuration = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShelfLifeDuration);
                }
            }
        }

        public string ShelfLifeUnitId
        {
            get => Entity?.ShelfLifeUnitId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShelfLifeUnitId, value))
                    {
                        Entity.ShelfLifeUnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShelfLifeUnitId);
                }
            }
        }

        /// <summary>
        /// The unit id and its display text are stored separately on the entity, so setting
        /// ShelfLifeUnitId alone leaves this description unchanged.
        /// </summary>
        public string ShelfLifeUnitDescription
        {
            get => Entity?.ShelfLifeUnitDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ShelfLifeUnitDescription, value))
                    {
                        Entity.ShelfLifeUnitDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ShelfLifeUnitDescription);
                }
            }
        }

        #endregion Properties

        #region Public & Overriden Methods

        /// <summary>
        /// isStartMarkingDirty is forwarded to the base constructor; wrappers created for child
        /// items always receive false here.
        /// </summary>
        public EntityCatalogItemSectionDetailViewModel(EntityCatalogItemSectionDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so Entity and NavigationContext are already
            // available when the child wrappers are built.
            OnInitialised();
        }

        /// <summary>
        /// Builds ChildSectionItems from Entity.ChildItems, one wrapper per child and in the same
        /// order. Each child's constructor calls OnInitialised in turn, so a three-level entity
        /// tree produces three levels of wrappers from one top-level call. All children share this
        /// wrapper's NavigationContext.
        /// </summary>
        private void OnInitialised()
        {
            // Always assigned first, so ChildSectionItems is a non-null, possibly empty collection
            // even when the entity is null or has no children.
            ChildSectionItems = new SpecialisedObservableCollection<EntityCatalogItemSectionDetailViewModel>();

            if (Entity?.ChildItems != null && Entity.ChildItems.Any())
            {
                // OldSectionName is set in the object initializer, i.e. after the child's
                // constructor has finished, and captures the child's SectionDescription as it was
                // at load time; later edits to SectionDescription do not change it.
                ChildSectionItems.AddRange(
                    Entity.ChildItems.Select(x => new EntityCatalogItemSectionDetailViewModel(x, NavigationContext, false){OldSectionName = x.SectionDescription}));
            }
        }

        /// <summary>
        /// Sets selection state without assigning the IsSelected property, writing the backing
        /// field directly instead.
        /// </summary>
        public void UpdateIsSelectedInternally(bool value)
        {
            // No comparison with the current value is made, so the notification and AddIsDirty
            // below run even when the selection does not change.
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
            // Calls AddIsDirty rather than AddConditionalIsDirty, the method the entity property
            // setters use.
            AddIsDirty();
        }

        /// <summary>
        /// Releases the selection callback and the child list before base.Cleanup runs; after this,
        /// ChildSectionItems returns null.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the delegate stops this wrapper from keeping its subscriber alive after
            // cleanup.
            IsselectedChanged = null;

            if (_childSectionItems != null)
            {
                // Clearing empties the list that bound views observe before the reference is
                // dropped. The child wrappers themselves are only removed from the list here;
                // their own Cleanup is not called.
                _childSectionItems.Clear();
                _childSectionItems = null;
            }

            // Called last, after this wrapper's own members have been released.
            base.Cleanup();
        }

        #endregion Public & Overriden Methods

        /// <summary>
        /// Holds the child wrappers built in OnInitialised; replacing the whole collection raises
        /// change notification so bound views switch to the new list.
        /// </summary>
        public SpecialisedObservableCollection<EntityCatalogItemSectionDetailViewModel> ChildSectionItems
        {
            get { return _childSectionItems; }
            set
            {
                // No equality check and no dirty marking: swapping the collection is not treated
                // as an edit to the entity.
                _childSectionItems = value;
                RaisePropertyChanged(() => ChildSectionItems);
            }
        }

        /// <summary>
        /// Section description recorded when this wrapper was created as a child in OnInitialised;
        /// it is kept in a plain field, never written to the entity, and setting it does not mark
        /// the wrapper dirty.
        /// </summary>
        public string OldSectionName
        {
            get { return _oldSectionName; }
            set
            {
                _oldSectionName = value;
                RaisePropertyChanged(() => OldSectionName);
            }
        }
    }
}
