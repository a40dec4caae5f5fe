/*
 * Wraps a catalogue section detail entity so a view can bind to it and edit it, and builds a tree
 * of such wrappers from the entity's child items. Each entity-backed property reads through to the
 * wrapped entity. Its setter writes back only when the value really differs, calls
 * AddConditionalIsDirty for that write, and raises change notification whenever an entity is
 * present. The constructor hands its arguments to the base wrapper and then calls OnInitialised,
 * which recursively wraps every child item into ChildSectionItems. Selection, expansion and the
 * remembered old parent and section name live in private fields, not on the entity, so changing
 * them never marks anything dirty. Cleanup empties and drops the child collection before handing
 * over to the base cleanup.
 */
using EvraTo.Framework.Common.Services;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Framework.Common.ViewModel;
using System.Reflection;
using EvraTo.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel for CatalogItemSectionDetail
    /// </summary>
    public partial class CatalogItemSectionDetailViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Catalogue.CatalogItemSectionDetail>
    {
        #region Properties

        /// <summary>
        /// Gets or sets CatalogItemId
        /// </summary>
        public string CatalogItemId
        {
            // With no entity the getter returns null, so a binding sees an empty value rather than
            // failing.
            get { return Entity == null ? default(string) : Entity.CatalogItemId; }
            set
            {
                // When Entity is null the assignment is dropped and no notification is raised.
                // When the new value equals the current one, the entity is not written and
                // AddConditionalIsDirty is not called, but PropertyChanged is still raised. For
                // example, setting "A" over "A" only notifies. object.Equals also treats null over
                // null as equal.
                if (Entity != null) { if (!object.Equals(Entity.CatalogItemId, value)) { Entity.CatalogItemId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CatalogItemId); }
            }
        }

        /// <summary>
        /// Gets or sets PartName
        /// </summary>
        public string PartName
        {
            get { return Entity == null ? default(string) : Entity.PartName; }
            set
            {
                // Same write rule as the other entity-backed setters: a change notification
                // without a dirty mark when the value is unchanged.
                if (Entity != null) { if (!object.Equals(Entity.PartName, value)) { Entity.PartName = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PartName); }
            }
        }

        /// <summary>
        /// Gets or sets MakerReferenceNumber
        /// </summary>
        public string MakerReferenceNumber
        {
            get { return Entity == null ? default(string) : Entity.MakerReferenceNumber; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.MakerReferenceNumber, value)) { Entity.MakerReferenceNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MakerReferenceNumber); }
            }
        }

        /// <summary>
        /// Gets or sets DrawingPosition
        /// </summary>
        public string DrawingPosition
        {
            get { return Entity == null ? default(string) : Entity.DrawingPosition; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.DrawingPosition, value)) { Entity.DrawingPosition = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DrawingPosition); }
            }
        }

        /// <summary>
        /// Gets or sets PlateSheetNumber
        /// </summary>
        public string PlateSheetNumber
        {
            get { return Entity == null ? default(string) : Entity.PlateSheetNumber; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.PlateSheetNumber, value)) { Entity.PlateSheetNumber = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => PlateSheetNumber); }
            }
        }

        /// <summary>
        /// Gets or sets MeasurementUnitShortCode
        /// </summary>
        public string MeasurementUnitShortCode
        {
            get { return Entity == null ? default(string) : Entity.MeasurementUnitShortCode; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.MeasurementUnitShortCode, value)) { Entity.MeasurementUnitShortCode = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MeasurementUnitShortCode); }
            }
        }

        /// <summary>
        /// Gets or sets MeasurementUnitDescription
        /// </summary>
        public string MeasurementUnitDescription
        {
            get { return Entity == null ? default(string) : Entity.MeasurementUnitDescription; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.MeasurementUnitDescription, value)) { Entity.MeasurementUnitDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => MeasurementUnitDescription); }
            }
        }

        /// <summary>
        /// Gets or sets IsDeleted
        /// </summary>
        public bool IsDeleted
        {
            // Without an entity this reads false, the default for bool. Setting it only flips the
            // entity flag; nothing here removes the item from ChildSectionItems.
            get { return Entity == null ? default(bool) : Entity.IsDeleted; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.IsDeleted, value)) { Entity.IsDeleted = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => IsDeleted); }
            }
        }

        /// <summary>
        /// Gets or sets CgsId
        /// </summary>
        public string CgsId
        {
            // The value is stored on the entity exactly as given; the setter does no lookup or
            // validation of the id.
            get { return Entity == null ? default(string) : Entity.CgsId; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.CgsId, value)) { Entity.CgsId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CgsId); }
            }
        }

        /// <summary>
        /// Gets or sets SectionDescription
        /// </summary>
        public string SectionDescription
        {
            get { return Entity == null ? default(string) : Entity.SectionDescription; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.SectionDescription, value)) { Entity.SectionDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SectionDescription); }
            }
        }

        /// <summary>
        /// Gets or sets CgsParentId
        /// </summary>
        public string CgsParentId
        {
            // Kept separate from OldCgsParentId, which is plain wrapper state. Writing this
            // property marks the entity dirty, and writing OldCgsParentId does not.
            get { return Entity == null ? default(string) : Entity.CgsParentId; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.CgsParentId, value)) { Entity.CgsParentId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CgsParentId); }
            }
        }

        /// <summary>
        /// Gets or sets DocumentCount
        /// </summary>
        public int DocumentCount
        {
            // Reads 0 when there is no entity. That cannot be told apart from a real count of zero
            // through this property alone.
            get { return Entity == null ? default(int) : Entity.DocumentCount; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.DocumentCount, value)) { Entity.DocumentCount = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => DocumentCount); }
            }
        }

        /// <summary>
        /// Gets or sets Weight
        /// </summary>
        public decimal? Weight
        {
            // object.Equals boxes both nullable decimals and compares them by numeric value. So
            // setting 1.00 over a stored 1.0 counts as no change: nothing is written and no dirty
            // mark is made. Null over null is also no change.
            get { return Entity == null ? default(decimal?) : Entity.Weight; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.Weight, value)) { Entity.Weight = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Weight); }
            }
        }

        /// <summary>
        /// Gets or sets WeightUnitId
        /// </summary>
        public string WeightUnitId
        {
            get { return Entity == null ? default(string) : Entity.WeightUnitId; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.WeightUnitId, value)) { Entity.WeightUnitId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => WeightUnitId); }
            }
        }

        /// <summary>
        /// Gets or sets WeightUnitDesc
        /// </summary>
        public string WeightUnitDesc
        {
            get { return Entity == null ? default(string) : Entity.WeightUnitDesc; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.WeightUnitDesc, value)) { Entity.WeightUnitDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => WeightUnitDesc); }
            }
        }

        /// <summary>
        /// Gets or sets Volume
        /// </summary>
        public decimal? Volume
        {
            get { return Entity == null ? default(decimal?) : Entity.Volume; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.Volume, value)) { Entity.Volume = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Volume); }
            }
        }

        /// <summary>
        /// Gets or sets VolumeUnitId
        /// </summary>
        public string VolumeUnitId
        {
            get { return Entity == null ? default(string) : Entity.VolumeUnitId; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.VolumeUnitId, value)) { Entity.VolumeUnitId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VolumeUnitId); }
            }
        }

        /// <summary>
        /// Gets or sets VolumeUnitDesc
        /// </summary>
        public string VolumeUnitDesc
        {
            get { return Entity == null ? default(string) : Entity.VolumeUnitDesc; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.VolumeUnitDesc, value)) { Entity.VolumeUnitDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VolumeUnitDesc); }
            }
        }

        /// <summary>
        /// Gets or sets Length
        /// </summary>
        public decimal? Length
        {
            // Length, Height and Width share the unit in LengthWidthHeightUnitId. No conversion
            // happens when either the number or the unit changes.
            get { return Entity == null ? default(decimal?) : Entity.Length; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.Length, value)) { Entity.Length = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Length); }
            }
        }

        /// <summary>
        /// Gets or sets Height
        /// </summary>
        public decimal? Height
        {
            get { return Entity == null ? default(decimal?) : Entity.Height; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.Height, value)) { Entity.Height = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Height); }
            }
        }

        /// <summary>
        /// Gets or sets Width
        /// </summary>
        public decimal? Width
        {
            get { return Entity == null ? default(decimal?) : Entity.Width; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.Width, value)) { Entity.Width = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Width); }
            }
        }

        /// <summary>
        /// Gets or sets LengthWidthHeightUnitId
        /// </summary>
        public string LengthWidthHeightUnitId
        {
            get { return Entity == null ? default(string) : Entity.LengthWidthHeightUnitId; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.LengthWidthHeightUnitId, value)) { Entity.LengthWidthHeightUnitId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LengthWidthHeightUnitId); }
            }
        }

        /// <summary>
        /// Gets or sets LengthWidthHeightUnitDesc
        /// </summary>
        public string LengthWidthHeightUnitDesc
        {
            get { return Entity == null ? default(string) : Entity.LengthWidthHeightUnitDesc; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.LengthWidthHeightUnitDesc, value)) { Entity.LengthWidthHeightUnitDesc = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => LengthWidthHeightUnitDesc); }
            }
        }

        /// <summary>
        /// Gets or sets ShelfLifeDuration
        /// </summary>
        public int? ShelfLifeDuration
        {
            // Reads null, not 0, without an entity, because the type is int?.
            get { return Entity == null ? default(int?) : Entity.ShelfLifeDuration; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.ShelfLifeDuration, value)) { Entity.ShelfLifeDuration = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ShelfLifeDuration); }
            }
        }

        /// <summary>
        /// Gets or sets ShelfLifeUnitId
        /// </summary>
        public string ShelfLifeUnitId
        {
            get { return Entity == null ? default(string) : Entity.ShelfLifeUnitId; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.ShelfLifeUnitId, value)) { Entity.ShelfLifeUnitId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ShelfLifeUnitId); }
            }
        }

        /// <summary>
        /// Gets or sets ShelfLifeUnitDescription
        /// </summary>
        public string ShelfLifeUnitDescription
        {
            get { return Entity == null ? default(string) : Entity.ShelfLifeUnitDescription; }
            set
            {
                if (Entity != null) { if (!object.Equals(Entity.ShelfLifeUnitDescription, value)) { Entity.ShelfLifeUnitDescription = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => ShelfLifeUnitDescription); }
            }
        }

        /// <summary>
        /// Backing field for the child wrappers. It is null before OnInitialised runs and again
        /// after Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<CatalogItemSectionDetailViewModel> _childSectionItems;
        /// <summary>
        /// Gets or sets ChildSectionItems
        /// </summary>
        public SpecialisedObservableCollection<CatalogItemSectionDetailViewModel> ChildSectionItems
        {
            get { return _childSectionItems; }
            set
            {
                // The field is replaced and notification raised even when the same collection is
                // assigned again. When the new collection is non-null and an entity exists, a
                // "ChildItems" change is raised as well, so bindings to that name refresh.
                // Assigning null raises only the ChildSectionItems notification.
                _childSectionItems = value; RaisePropertyChanged(() => ChildSectionItems);
                if (value != null)
                {
                    if (Entity != null)
                        OnEntityPropertyChanged(Entity, new PropertyChangedEventArgs("ChildItems"));
                }
            }
        }

        /// <summary>
        /// A change of the entity's property is raised as the change of the wrapper's property of
        /// that name, so bindings to the wrapper follow the entity.
        /// </summary>
        private void OnEntityPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards the name unchanged. The only caller shown passes "ChildItems", which is not
            // a property declared in this file.
            RaisePropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Pure view state held on the wrapper: setting it never touches the entity or the dirty
        /// tracking, and it always notifies, even if the value is unchanged.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Gets or sets IsSelected
        /// </summary>
        public bool IsSelected { get { return _isSelected; } set { _isSelected = value; RaisePropertyChanged(() => IsSelected); } }

        /// <summary>
        /// Holds a parent id separately from CgsParentId; nothing in this file fills it in.
        /// </summary>
        private string _oldCgsParentId;
        /// <summary>
        /// Gets or sets OldCgsParentId
        /// </summary>
        public string OldCgsParentId { get { return _oldCgsParentId; } set { _oldCgsParentId = value; RaisePropertyChanged(() => OldCgsParentId); } }

        private bool _isFromMappedItems;
        /// <summary>
        /// Gets or sets IsFromMappedItems
        /// </summary>
        public bool IsFromMappedItems { get { return _isFromMappedItems; } set { _isFromMappedItems = value; RaisePropertyChanged(() => IsFromMappedItems); } }

        /// <summary>
        /// OnInitialised seeds this for each child from its SectionDescription at build time. The
        /// wrapper at the root of the tree is not seeded here.
        /// </summary>
        private string _oldSectionName;
        /// <summary>
        /// Gets or sets OldSectionName
        /// </summary>
        public string OldSectionName { get { return _oldSectionName; } set { _oldSectionName = value; RaisePropertyChanged(() => OldSectionName); } }

        private bool _isSection;
        /// <summary>
        /// Gets or sets IsSection
        /// </summary>
        public bool IsSection { get { return _isSection; } set { _isSection = value; RaisePropertyChanged(() => IsSection); } }

        private bool _isExpanded;
        /// <summary>
        /// Gets or sets IsExpanded
        /// </summary>
        public bool IsExpanded { get { return _isExpanded; } set { _isExpanded = value; RaisePropertyChanged((() => IsExpanded)); } }


        #endregion

        #region Methods

        
        /// <summary>
        /// Builds the child section items from the child items of the entity.
        /// </summary>
        private void OnInitialised()
        {
            // A new collection is always created, even with no children, so ChildSectionItems is
            // non-null after construction until Cleanup. Going through the property raises
            // ChildSectionItems and, with an entity present, "ChildItems".
            ChildSectionItems = new SpecialisedObservableCollection<CatalogItemSectionDetailViewModel>();
            // A null or empty ChildItems leaves the collection empty rather than null.
            if (Entity != null && Entity.ChildItems != null && Entity.ChildItems.Any())
            {
                // Each child's constructor runs its own OnInitialised, so the whole ChildItems
                // tree is wrapped depth-first. Every level gets this wrapper's NavigationContext
                // and passes false for isStartMarkingDirty. OldSectionName captures each child's
                // description as it was when loaded.
                ChildSectionItems.AddRange(Entity.ChildItems.Select(x => new CatalogItemSectionDetailViewModel(x, NavigationContext, false) { OldSectionName = x.SectionDescription }));
            }
        }

        /// <summary>
        /// Cleanup the resources
        /// </summary>
        public override void Cleanup()
        {
            // Works on the field rather than the property, so no ChildSectionItems or "ChildItems"
            // notification is raised. Afterwards the property returns null.
            if (_childSectionItems != null)
            {
                _childSectionItems.Clear();
                _childSectionItems = null;
            }
            // Base cleanup runs last, after the child collection has been released.
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// isStartMarkingDirty is forwarded to the base, while the other two flags are fixed here.
        /// OnInitialised runs only after the base constructor finishes, so it reads Entity and
        /// NavigationContext as the base leaves them. Child wrappers are always created with
        /// isStartMarkingDirty false.
        /// </summary>
        public CatalogItemSectionDetailViewModel(EvraTo.Contracts.Custom.Catalogue.CatalogItemSectionDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
