/*
 * Wraps an HDMComponentStructureResponse record for binding. Its component, parent, deck,
 * position, system area, maker and part group fields are exposed as properties that read and write
 * straight through to Entity. Each such setter does nothing when Entity is null. Otherwise it lets
 * a Changing hook adjust the value, writes it and marks the wrapper conditionally dirty only when
 * it differs, runs the Changed hook, and raises PropertyChanged either way. IsSelected,
 * IsSourceComponent, UpdatedComponentName and IsComponentCopied are held only here; only a change
 * of IsSelected dirties the wrapper and calls SelectionChanged, and the non-blank rule on
 * UpdatedComponentName exists only after CreateValidation runs.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager
{
    public partial class HDMComponentStructureResponseViewModel : BaseEntityWrapper<HDMComponentStructureResponse>
    {
        /// <summary>
        /// Wraps the given record.
        /// </summary>
        public HDMComponentStructureResponseViewModel(HDMComponentStructureResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Wraps the given record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start.
        /// </summary>
        public HDMComponentStructureResponseViewModel(HDMComponentStructureResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Called with no arguments after each actual change of IsSelected; null means no listener.
        /// Because it is a plain delegate field, assigning it with = replaces any earlier listener.
        /// </summary>
        public Action SelectionChanged;

        /// <summary>
        /// Held on the wrapper rather than read from Entity, so changing it never writes to the
        /// wrapped record.
        /// </summary>
        private bool _isSelected;
        private bool _isSourceComponent;
        /// <summary>
        /// Edited name kept apart from ComponentName, so editing it leaves the entity's name
        /// untouched.
        /// </summary>
        private string _updatedComponentName;
        private bool _isComponentCopied;

        /// <summary>
        /// To check the row selection
        /// </summary>

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Set returns true only on a real change, so setting the same selection again
                // neither dirties the wrapper nor calls SelectionChanged.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        public bool IsSourceComponent
        {
            get
            {
                return _isSourceComponent;
            }
            set
            {
                // Unlike IsSelected, a change here does not mark the wrapper dirty.
                Set(() => IsSourceComponent, ref _isSourceComponent, value);
            }
        }

        /// <summary>
        /// Updated Component Name
        /// </summary>

        public string UpdatedComponentName
        {
            get
            {
                return _updatedComponentName;
            }
            set
            {
                // Editing this name does not mark the wrapper dirty; the only check tied to it is
                // the rule that CreateValidation adds.
                Set(() => UpdatedComponentName, ref _updatedComponentName, value);
            }
        }

        public bool IsComponentCopied
        {
            get
            {
                return _isComponentCopied;
            }
            set
            {
                // Like IsSourceComponent, this flag neither dirties the wrapper nor notifies
                // SelectionChanged.
                Set(() => IsComponentCopied, ref _isComponentCopied, value);
            }
        }

        /// <summary>
        /// PMS component identifier of the entity
        /// </summary>
        public string ComponentId
        {
            get
            {
                // With no Entity the getter returns null, and the setter then ignores any value.
                return Entity != null ? Entity.ComponentId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    // The hook may replace value here, and the comparison below uses the replaced
                    // value.
                    OnComponentIdChanging(ref value);
                    // Object.Equals compares strings by value and treats two nulls as equal. For
                    // example, writing "A1" over "A1" skips the write, the dirty mark and
                    // OnComponentIdChanged.
                    if (!Object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        // The wrapper is marked only after a real change, so reassigning the
                        // stored value never dirties it.
                        AddConditionalIsDirty();
                        OnComponentIdChanged();
                    }
                    // Raised even when nothing changed, so a binding sees a value the Changing
                    // hook rewrote back to the stored one.
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        /// <summary>
        /// PMS component name of the entity
        /// </summary>
        public string ComponentName
        {
            get
            {
                return Entity != null ? Entity.ComponentName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!Object.Equals(Entity.ComponentName, value))
                    {
                        // Only the entity's ComponentName changes here; UpdatedComponentName keeps
                        // its value.
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// Parent PTR Identifier of the entity
        /// </summary>
        public string ParentPtrId
        {
            get
            {
                return Entity != null ? Entity.ParentPtrId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnParentPtrIdChanging(ref value);
                    if (!Object.Equals(Entity.ParentPtrId, value))
                    {
                        // Ids and names are separate properties, so setting ParentPtrId does not
                        // update ParentPtrName; the deck pair below behaves the same way.
                        Entity.ParentPtrId = value;
                        AddConditionalIsDirty();
                        OnParentPtrIdChanged();
                    }
                    RaisePropertyChanged(() => ParentPtrId);
                }
            }
        }

        /// <summary>
        /// Parent PTR Name of the entity
        /// </summary>
        public string ParentPtrName
        {
            get
            {
                return Entity != null ? Entity.ParentPtrName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnParentPtrNameChanging(ref value);
                    if (!Object.Equals(Entity.ParentPtrName, value))
                    {
                        Entity.ParentPtrName = value;
                        AddConditionalIsDirty();
                        OnParentPtrNameChanged();
                    }
                    RaisePropertyChanged(() => ParentPtrName);
                }
            }
        }

        /// <summary>
        /// Deck PTR Identifier of the entity
        /// </summary>
        public string DeckPtrId
        {
            get
            {
                return Entity != null ? Entity.DeckPtrId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnDeckPtrIdChanging(ref value);
                    if (!Object.Equals(Entity.DeckPtrId, value))
                    {
                        Entity.DeckPtrId = value;
                        AddConditionalIsDirty();
                        OnDeckPtrIdChanged();
                    }
                    RaisePropertyChanged(() => DeckPtrId);
                }
            }
        }

        /// <summary>
        /// Deck PTR Name of the entity
        /// </summary>
        public string DeckPtrName
        {
            get
            {
                return Entity != null ? Entity.DeckPtrName : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnDeckPtrNameChanging(ref value);
                    if (!Object.Equals(Entity.DeckPtrName, value))
                    {
                        Entity.DeckPtrName = value;
                        AddConditionalIsDirty();
                        OnDeckPtrNameChanged();
                    }
                    RaisePropertyChanged(() => DeckPtrName);
                }
            }
        }

        /// <summary>
        /// Position of the entity
        /// </summary>
        public string Position
        {
            get
            {
                return Entity != null ? Entity.Position : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnPositionChanging(ref value);
                    if (!Object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                        OnPositionChanged();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }

        /// <summary>
        /// PMS System Area of the entity
        /// </summary>
        public string SystemArea
        {
            get
            {
                return Entity != null ? Entity.SystemArea : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnSystemAreaChanging(ref value);
                    if (!Object.Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                        OnSystemAreaChanged();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        /// <summary>
        /// Maker Name of the entity
        /// </summary>
        public string Maker
        {
            get
            {
                return Entity != null ? Entity.Maker : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnMakerChanging(ref value);
                    if (!Object.Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                        OnMakerChanged();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }

        /// <summary>
        /// Part Group Reference Part Group for the entity
        /// </summary>
        public string PgrId
        {
            get
            {
                return Entity != null ? Entity.PgrId : default(string);
            }
            set
            {
                if (Entity != null)
                {
                    OnPgrIdChanging(ref value);
                    if (!Object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                        OnPgrIdChanged();
                    }
                    RaisePropertyChanged(() => PgrId);
                }
            }
        }

        /// <summary>
        ///  ViewModel Constructor
        /// </summary>
        /// <param name="context">Navigation Context</param>
        /// <param name="isStartMarkingDirty">Initial IsDirty state</param>
        public HDMComponentStructureResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new HDMComponentStructureResponse(), context, true, isStartMarkingDirty, true)
        {
            // Only this constructor, which builds its own empty record, runs OnCreated and then
            // OnInitialised; the two constructors that wrap a given record call neither.
            OnCreated();
            OnInitialised();
        }

        private void OnIsSelectedChanged()
        {
            // The wrapper is marked dirty before the callback runs, so a listener checking the
            // dirty state already sees the change.
            AddConditionalIsDirty();
            if (SelectionChanged != null)
            {
                // Runs synchronously on whichever thread set IsSelected.
                SelectionChanged();
            }
        }

        public void CreateValidation()
        {
            // The rule returns its message while the name is null, empty or whitespace, and null
            // once the name has text.
            AddPropertyValidation(
                () => this.UpdatedComponentName,
                () => string.IsNullOrWhiteSpace(this.UpdatedComponentName) ? "Component name cannot be blank." : null
            );
        }
        /// <summary>
        /// Each Changing hook receives the incoming value by ref, and each Changed hook runs only
        /// after a real change. Any hook not implemented in another part of the class is dropped
        /// together with its calls, so the value passes through unchanged.
        /// </summary>
        partial void OnComponentIdChanging(ref string value);
        partial void OnComponentIdChanged();
        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanged();
        partial void OnParentPtrIdChanging(ref string value);
        partial void OnParentPtrIdChanged();
        partial void OnParentPtrNameChanging(ref string value);
        partial void OnParentPtrNameChanged();
        partial void OnDeckPtrIdChanging(ref string value);
        partial void OnDeckPtrIdChanged();
        partial void OnDeckPtrNameChanging(ref string value);
        partial void OnDeckPtrNameChanged();
        partial void OnPositionChanging(ref string value);
        partial void OnPositionChanged();
        partial void OnSystemAreaChanging(ref string value);
        partial void OnSystemAreaChanged();
        partial void OnMakerChanging(ref string value);
        partial void OnMakerChanged();
        partial void OnPgrIdChanging(ref string value);
        partial void OnPgrIdChanged();
    }
}
