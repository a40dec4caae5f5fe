/*
 * Wraps a DocumentManagerRoleMappingDetail entity for binding, so every property reads from and
 * writes to the wrapped entity instead of holding its own copy. Each setter passes the value
 * through a Changing hook, compares it with what the entity holds, stores it, calls the base
 * AddConditionalIsDirty and then a Changed hook, and finally raises PropertyChanged. The
 * constructors tell the base whether the entity is new and whether dirty marking starts, then run
 * OnCreated on one new-entity path and OnInitialised on each path that passes an entity. IsChecked
 * is the exception: its Changed step is the ordinary OnIsCheckedChanged in the other part of this
 * class, which invokes the IsCheckedChanged callback that Cleanup clears.
 */
using System;

using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using DocumentManagerRoleMappingDetail = EvraTo.Framework.Common.Model.Marine.VoyageReporting.DocumentManagerRoleMappingDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DocumentManager
{
    [Serializable()]
    public partial class DocumentManagerRoleMappingDetailViewModel : BaseEntityWrapper<DocumentManagerRoleMappingDetail>
    {
        #region Properties

        #region Entity Property — DocumentManagerRoleMappingDetail
        /// <summary>
        /// Entity-backed setters: with no Entity the value is dropped silently. The Changing hook
        /// may alter the value first. Dirty marking and the Changed hook fire only when the value
        /// differs, while PropertyChanged is raised regardless.
        /// </summary>
        public string RoleIdentifier
        {
            // Returns null whenever Entity is null instead of throwing, so bindings on an instance
            // with no wrapped entity read empty.
            get
            {
                return Entity == null ? null : Entity.RoleIdentifier;
            }
            set
            {
                if (Entity != null)
                {
                    // The hook runs before the comparison, so it decides what is compared and
                    // stored; if it turns the value into the one already held, e.g. mapping "" to
                    // null while the entity holds null, no dirty mark is added and
                    // OnRoleIdentifierChanged is skipped.
                    OnRoleIdentifierChanging(ref value);
                    // String equality is by content and null equals null, so assigning the same
                    // text from a different string instance counts as no change.
                    if (!object.Equals(Entity.RoleIdentifier, value))
                    {
                        Entity.RoleIdentifier = value;
                        AddConditionalIsDirty();
                        OnRoleIdentifierChanged();
                    }
                    // Raised even when nothing changed, so a view that pushed a value the Changing
                    // hook rewrote is refreshed with what the entity actually holds.
                    RaisePropertyChanged(() => RoleIdentifier);
                }
            }
        }
        #region DfrId Property — string
        /// <summary>
        /// Follows the RoleIdentifier pattern with its own DfrId hooks; the value is stored as
        /// given, with no trimming or format check here.
        /// </summary>
        public string DfrId
        {
            get
            {
                return Entity == null ? null : Entity.DfrId;
            }
            set
            {
                if (Entity != null)
                {
                    OnDfrIdChanging(ref value);
                    if (!object.Equals(Entity.DfrId, value))
                    {
                        Entity.DfrId = value;
                        AddConditionalIsDirty();
                        OnDfrIdChanged();
                    }
                    RaisePropertyChanged(() => DfrId);
                }
            }
        }
        #endregion // DfrId Property — string
        #region DmId Property — string
        /// <summary>
        /// Same pattern again; DmId is only forwarded to the entity and nothing in this class reads
        /// it.
        /// </summary>
        public string DmId
        {
            get
            {
                return Entity == null ? null : Entity.DmId;
            }
            set
            {
                if (Entity != null)
                {
                    OnDmIdChanging(ref value);
                    if (!object.Equals(Entity.DmId, value))
                    {
                        Entity.DmId = value;
                        AddConditionalIsDirty();
                        OnDmIdChanged();
                    }
                    RaisePropertyChanged(() => DmId);
                }
            }
        }
        #endregion // DmId Property — string
        #region VlkIdActionType Property — string
        public string VlkIdActionType
        {
            get
            {
                return Entity == null ? null : Entity.VlkIdActionType;
            }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdActionTypeChanging(ref value);
                    if (!object.Equals(Entity.VlkIdActionType, value))
                    {
                        Entity.VlkIdActionType = value;
                        AddConditionalIsDirty();
                        OnVlkIdActionTypeChanged();
                    }
                    RaisePropertyChanged(() => VlkIdActionType);
                }
            }
        }
        #endregion // VlkIdActionType Property — string
        #region RoleName Property — string
        /// <summary>
        /// Same pattern; RoleName is stored independently of RoleIdentifier, so nothing here keeps
        /// the two consistent.
        /// </summary>
        public string RoleName
        {
            get
            {
                return Entity == null ? null : Entity.RoleName;
            }
            set
            {
                if (Entity != null)
                {
                    OnRoleNameChanging(ref value);
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                        OnRoleNameChanged();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }
        #endregion // RoleName Property — string
        #region IsDeleted Property — bool
        /// <summary>
        /// Bool getters report false when there is no Entity, so an unwrapped instance looks
        /// unchecked and not deleted.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity == null ? false : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    // Both bools are boxed for object.Equals and compared by value, so setting
                    // true on an entity already holding true skips the dirty mark and
                    // OnIsDeletedChanged.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        // Only flips a flag on the entity; this wrapper removes nothing itself.
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        /// <summary>
        /// A real change here marks the record dirty and calls the IsCheckedChanged callback
        /// through OnIsCheckedChanged. SetIsChecked changes the state without either.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return Entity == null ? false : Entity.IsChecked;
            }
            set
            {
                if (Entity != null)
                {
                    // This hook can still alter the value before the comparison, so it can veto a
                    // check by returning the current state.
                    OnIsCheckedChanging(ref value);
                    if (!object.Equals(Entity.IsChecked, value))
                    {
                        Entity.IsChecked = value;
                        AddConditionalIsDirty();
                        OnIsCheckedChanged();
                    }
                    RaisePropertyChanged(() => IsChecked);
                }
            }
        }
        #endregion // IsDeleted Property — bool
        #region IsMappedToParentFolder Property — bool
        /// <summary>
        /// Stored per row like the other flags; nothing here ties it to any parent folder's state.
        /// </summary>
        public bool IsMappedToParentFolder
        {
            get
            {
                return Entity == null ? false : Entity.IsMappedToParentFolder;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsMappedToParentFolderChanging(ref value);
                    if (!object.Equals(Entity.IsMappedToParentFolder, value))
                    {
                        Entity.IsMappedToParentFolder = value;
                        AddConditionalIsDirty();
                        OnIsMappedToParentFolderChanged();
                    }
                    RaisePropertyChanged(() => IsMappedToParentFolder);
                }
            }
        }
        #endregion // IsMappedToParentFolder Property — bool
        #endregion // Entity Property — DocumentManagerRoleMappingDetail
        #endregion // Properties

        #region Constructors

        /// <summary>
        /// Existing-entity path, so OnCreated is skipped.
        /// </summary>
        public DocumentManagerRoleMappingDetailViewModel(DocumentManagerRoleMappingDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base has wrapped the entity, so OnInitialised can already read the
            // properties above.
            OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and stays on the existing-entity path.
        /// </summary>
        public DocumentManagerRoleMappingDetailViewModel(DocumentManagerRoleMappingDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Builds its own empty entity and tells the base it is new.
        /// </summary>
        public DocumentManagerRoleMappingDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new DocumentManagerRoleMappingDetail(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so initialisation sees any defaults OnCreated
            // sets.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Passes the fresh entity down the existing-entity path, so OnCreated never runs, unlike
        /// the (context, bool) overload.
        /// </summary>
        public DocumentManagerRoleMappingDetailViewModel(INavigationContext context)
            : this(new DocumentManagerRoleMappingDetail(), context, true)
        {
        }

        /// <summary>
        /// No entity is passed and no hooks run.
        /// </summary>
        public DocumentManagerRoleMappingDetailViewModel()
        {
        }

        #endregion // Constructors
        #region SetIsChecked
        #endregion SetIsChecked

        #region Partials

        /// <summary>
        /// Partial hooks are private and void by language rule; when no part of the class gives one
        /// a body, calls to it do nothing and a Changing hook leaves the value exactly as passed.
        /// </summary>
        partial void OnCreated();
        partial void OnInitialised();
        partial void OnRoleIdentifierChanging(ref string value);
        partial void OnRoleIdentifierChanged();
        partial void OnDfrIdChanging(ref string value);
        partial void OnDfrIdChanged();
        partial void OnDmIdChanging(ref string value);
        partial void OnDmIdChanged();
        partial void OnVlkIdActionTypeChanging(ref string value);
        partial void OnVlkIdActionTypeChanged();
        partial void OnRoleNameChanging(ref string value);
        partial void OnRoleNameChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        /// <summary>
        /// Only the Changing half of IsChecked is a partial; the Changed half is the private method
        /// in the other part that invokes IsCheckedChanged.
        /// </summary>
        partial void OnIsCheckedChanging(ref bool value);
        partial void OnIsMappedToParentFolderChanging(ref bool value);
        partial void OnIsMappedToParentFolderChanged();

        #endregion // Partials

        #region Cleanup
        /// <summary>
        /// Dropping the callback first stops a cleaned-up row from calling back into its owner and
        /// releases the owner's reference.
        /// </summary>
        public override void Cleanup()
        {
            IsCheckedChanged = null;
            // Base cleanup runs last, after this class has dropped the callback it owns.
            base.Cleanup();
        }
        #endregion // Cleanup
    }
}
