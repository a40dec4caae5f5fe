/*
 * Wraps a SearchLabelResponseDto for binding, forwarding label, parent label, version, schema,
 * customer, status and creator values to the entity. Each entity-backed setter calls a Changing
 * hook, compares, stores, calls AddConditionalIsDirty and a Changed hook, then raises
 * PropertyChanged; every hook here has an empty body, so the value assigned is the value stored.
 * IsSelected is the one property held on the view model itself, and a real change to it is passed
 * on as a selection notification through OnIsSelectedChanged. Constructors give the base an isNew
 * flag and a dirty-marking flag, running OnCreated only on the new-entity path and OnInitialised
 * on each path that takes an entity.
 */
using System;

using EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DocumentManager
{
    /// <summary>
    /// Plain class, not partial: the hook methods below are ordinary public no-ops that every
    /// setter calls, so code placed in them runs on each assignment.
    /// </summary>
    [Serializable()]
    public partial class SearchLabelResponseDtoViewModel : Framework.Common.ViewModel.BaseEntityWrapper<SearchLabelResponseDto>
    {

        #region Properties
        #region IsSelected Property — bool
        /// <summary>
        /// Not held by the entity: the flag lives in _isSelected, so it bypasses the Changing and
        /// Changed hooks and never calls AddConditionalIsDirty.
        /// </summary>
        public bool IsSelected
        {
            // Works with no entity wrapped, unlike the properties below, because it reads only the
            // backing field.
            get { return _isSelected; }
            set
            {
                // Set returns true only when the value differs, so OnSelectionChanged fires once
                // per real change and not on a repeated assignment.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }
        #endregion // IsSelected Property — bool
        #region Entity Property — SearchLabelResponseDto
        /// <summary>
        /// Numeric getters return 0 when there is no Entity, which reads the same as a real id or
        /// status of 0.
        /// </summary>
        public int LabelId
        {
            get
            {
                return Entity == null ? 0 : Entity.LabelId;
            }
            set
            {
                if (Entity != null)
                {
                    // The empty Changing hook returns the value untouched, so the comparison below
                    // sees exactly what the caller passed.
                    OnLabelIdChanging(ref value);
                    // object.Equals boxes both ints and compares their values, so assigning the
                    // current id counts as no change.
                    if (!object.Equals(Entity.LabelId, value))
                    {
                        Entity.LabelId = value;
                        AddConditionalIsDirty();
                        OnLabelIdChanged();
                    }
                    // Raised on every assignment while an entity is wrapped, changed or not; with
                    // no entity nothing is stored and nothing is raised.
                    RaisePropertyChanged(() => LabelId);
                }
            }
        }
        /// <summary>
        /// Returns null with no entity; the setter follows the LabelId pattern, with string
        /// equality by content so identical text is no change.
        /// </summary>
        public string LabelName
        {
            get
            {
                return Entity == null ? null : Entity.LabelName;
            }
            set
            {
                if (Entity != null)
                {
                    OnLabelNameChanging(ref value);
                    if (!object.Equals(Entity.LabelName, value))
                    {
                        Entity.LabelName = value;
                        AddConditionalIsDirty();
                        OnLabelNameChanged();
                    }
                    RaisePropertyChanged(() => LabelName);
                }
            }
        }
        #region ParentLabelId Property — int
        /// <summary>
        /// Only the id is stored; nothing here keeps it in step with ParentLabelName, so the two
        /// can be set to disagree.
        /// </summary>
        public int ParentLabelId
        {
            get
            {
                return Entity == null ? 0 : Entity.ParentLabelId;
            }
            set
            {
                if (Entity != null)
                {
                    OnParentLabelIdChanging(ref value);
                    if (!object.Equals(Entity.ParentLabelId, value))
                    {
                        Entity.ParentLabelId = value;
                        AddConditionalIsDirty();
                        OnParentLabelIdChanged();
                    }
                    RaisePropertyChanged(() => ParentLabelId);
                }
            }
        }
        #endregion // ParentLabelId Property — int
        #region ParentLabelName Property — string
        /// <summary>
        /// Set independently of ParentLabelId; changing one raises no notification for the other.
        /// </summary>
        public string ParentLabelName
        {
            get
            {
                return Entity == null ? null : Entity.ParentLabelName;
            }
            set
            {
                if (Entity != null)
                {
                    OnParentLabelNameChanging(ref value);
                    if (!object.Equals(Entity.ParentLabelName, value))
                    {
                        Entity.ParentLabelName = value;
                        AddConditionalIsDirty();
                        OnParentLabelNameChanged();
                    }
                    RaisePropertyChanged(() => ParentLabelName);
                }
            }
        }
        #endregion // ParentLabelName Property — string
        #region VersionId Property — int
        /// <summary>
        /// Stored as given; setting it does not touch ActiveVersion.
        /// </summary>
        public int VersionId
        {
            get
            {
                return Entity == null ? 0 : Entity.VersionId;
            }
            set
            {
                if (Entity != null)
                {
                    OnVersionIdChanging(ref value);
                    if (!object.Equals(Entity.VersionId, value))
                    {
                        Entity.VersionId = value;
                        AddConditionalIsDirty();
                        OnVersionIdChanged();
                    }
                    RaisePropertyChanged(() => VersionId);
                }
            }
        }
        #endregion // VersionId Property — int
        #region ActiveVersion Property — bool
        /// <summary>
        /// A separate flag from VersionId, returning false with no entity; any link between the two
        /// is left to callers.
        /// </summary>
        public bool ActiveVersion
        {
            get
            {
                return Entity == null ? false : Entity.ActiveVersion;
            }
            set
            {
                if (Entity != null)
                {
                    OnActiveVersionChanging(ref value);
                    if (!object.Equals(Entity.ActiveVersion, value))
                    {
                        Entity.ActiveVersion = value;
                        AddConditionalIsDirty();
                        OnActiveVersionChanged();
                    }
                    RaisePropertyChanged(() => ActiveVersion);
                }
            }
        }
        #endregion // ActiveVersion Property — bool
        #region SchemaId Property — int
        /// <summary>
        /// Forwarded to the entity with no range check; a value of 0 is accepted and stored like
        /// any other.
        /// </summary>
        public int SchemaId
        {
            get
            {
                return Entity == null ? 0 : Entity.SchemaId;
            }
            set
            {
                if (Entity != null)
                {
                    OnSchemaIdChanging(ref value);
                    if (!object.Equals(Entity.SchemaId, value))
                    {
                        Entity.SchemaId = value;
                        AddConditionalIsDirty();
                        OnSchemaIdChanged();
                    }
                    RaisePropertyChanged(() => SchemaId);
                }
            }
        }
        #endregion // SchemaId Property — int
        #region CustomerId Property — int
        /// <summary>
        /// Same forwarding pattern; nothing in this class reads CustomerId.
        /// </summary>
        public int CustomerId
        {
            get
            {
                return Entity == null ? 0 : Entity.CustomerId;
            }
            set
            {
                if (Entity != null)
                {
                    OnCustomerIdChanging(ref value);
                    if (!object.Equals(Entity.CustomerId, value))
                    {
                        Entity.CustomerId = value;
                        AddConditionalIsDirty();
                        OnCustomerIdChanged();
                    }
                    RaisePropertyChanged(() => CustomerId);
                }
            }
        }
        #endregion // CustomerId Property — int
        #region Status Property — int
        /// <summary>
        /// Kept as a raw int; the setter accepts any value, negatives included, with no mapping or
        /// range check.
        /// </summary>
        public int Status
        {
            get
            {
                return Entity == null ? 0 : Entity.Status;
            }
            set
            {
                if (Entity != null)
                {
                    OnStatusChanging(ref value);
                    if (!object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        OnStatusChanged();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        #endregion // Status Property — int
        #region CreatedBy Property — string
        /// <summary>
        /// Stored as the plain string given, with no trimming or check.
        /// </summary>
        public string CreatedBy
        {
            get
            {
                return Entity == null ? null : Entity.CreatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    OnCreatedByChanging(ref value);
                    if (!object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                        OnCreatedByChanged();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }
        #endregion // CreatedBy Property — string
        #region CreatedOn Property — string
        /// <summary>
        /// Kept as the string the DTO carries; nothing here parses or validates it.
        /// </summary>
        public string CreatedOn
        {
            get
            {
                return Entity == null ? null : Entity.CreatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    OnCreatedOnChanging(ref value);
                    if (!object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                        OnCreatedOnChanged();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }
        #endregion // CreatedOn Property — string
        #endregion // Entity Property — SearchLabelResponseDto
        #endregion // Properties

        #region Constructors

        /// <summary>
        /// Shorthand for the three-argument form with isStartMarkingDirty true.
        /// </summary>
        public SearchLabelResponseDtoViewModel(SearchLabelResponseDto entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// isNew is passed as false, so a supplied DTO is treated as existing and OnCreated is
        /// skipped.
        /// </summary>
        public SearchLabelResponseDtoViewModel(SearchLabelResponseDto entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base has wrapped the entity, but its body is empty.
            OnInitialised();
        }

        /// <summary>
        /// Unlike the sibling view models, this chains to the new-entity overload, so OnCreated
        /// does run here.
        /// </summary>
        public SearchLabelResponseDtoViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a fresh DTO with isNew true; this is the path the single-argument context
        /// constructor chains into.
        /// </summary>
        public SearchLabelResponseDtoViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SearchLabelResponseDto(), context, true, isStartMarkingDirty, true)
        {
            // Both hooks are empty, so this path differs from the existing-entity one only in the
            // entity and the isNew flag passed to the base.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// No entity is passed and no hooks run.
        /// </summary>
        public SearchLabelResponseDtoViewModel()
        {
        }
        #endregion // Constructors

        #region Partials

        /// <summary>
        /// Public, so outside code can call them directly. They hold no state and change nothing.
        /// </summary>
        public void OnCreated() { }
        /// <summary>
        /// Public and not virtual, so a derived class cannot override them and every setter keeps
        /// calling these bodies.
        /// </summary>
        public void OnInitialised() { }
        /// <summary>
        /// With an empty body the ref value comes back unchanged, so the LabelId setter stores
        /// exactly what was assigned.
        /// </summary>
        public void OnLabelIdChanging(ref int value) { }
        public void OnLabelIdChanged() { }
        public void OnLabelNameChanging(ref string value) { }
        public void OnLabelNameChanged() { }
        public void OnParentLabelIdChanging(ref int value) { }
        public void OnParentLabelIdChanged() { }
        public void OnParentLabelNameChanging(ref string value) { }
        public void OnParentLabelNameChanged() { }
        public void OnVersionIdChanging(ref int value) { }
        public void OnVersionIdChanged() { }
        public void OnActiveVersionChanging(ref bool value) { }
        public void OnActiveVersionChanged() { }
        public void OnSchemaIdChanging(ref int value) { }
        public void OnSchemaIdChanged() { }
        public void OnCustomerIdChanging(ref int value) { }
        public void OnCustomerIdChanged() { }
        public void OnStatusChanging(ref int value) { }
        public void OnStatusChanged() { }
        public void OnCreatedByChanging(ref string value) { }
        public void OnCreatedByChanged() { }
        public void OnCreatedOnChanging(ref string value) { }
        public void OnCreatedOnChanged() { }

        #endregion // Partials
        #region OnSelectedChanges

        /// <summary>
        /// Reached only after Set reports a real change, so one selection toggle raises one
        /// selection notification.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            RaiseOnSelectionChanged();
        }

        #endregion //OnSelectedChanges
        #region UpdateSelection
        #endregion UpdateSelection
        #region Cleanup
        #endregion // Cleanup
    }
}
