/*
 * Binds a document manager folder's details for editing. Most properties read and write the
 * wrapped folder response, while view flags such as IsViewMode, HasParentDetails, LabelTypeId and
 * the ChangesApplied and Is...Changed markers live in backing fields. Each entity setter passes
 * the value through a Changing hook, then on a real change writes the entity, marks it dirty and
 * calls a Changed hook. The hooks for folder name, office-only, auto-subscribe,
 * senior-officers-only, both inheritance flags and controlled folder call RaiseExternalChanges,
 * and office-only also calls RaiseOnSettingsChanged. Constructors given a context run
 * OnInitialised once, and Cleanup clears three delegates before the base cleanup.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase.DocumentManager
{
    public partial class DocumentManagerFolderDetailsResponseViewModel :
        BaseEntityWrapper<EvraTo.Framework.Common.Model.DocumentManager.DocumentManagerFolderDetailsResponse>
    {

        #region Actions
        #endregion Actions
        #region Backing Fields

        #endregion Backing Fields

        #region Public Properties

        /// <summary>
        /// Held in a backing field and derived from ParentFolderId in SetHasParentDetails. Set
        /// raises PropertyChanged only when the flag actually flips.
        /// </summary>
        public bool HasParentDetails
        {
            get => _hasParentDetails;
            set => Set(() => HasParentDetails, ref _hasParentDetails, value);
        }

        /// <summary>
        /// A plain view flag with no hook. Assigning it changes nothing on the wrapped entity.
        /// </summary>
        public bool IsViewMode
        {
            get => _isViewMode;
            set => Set(() => IsViewMode, ref _isViewMode, value);
        }

        /// <summary>
        /// Stored beside the entity rather than on it, so a new label type id leaves the wrapped
        /// response untouched.
        /// </summary>
        public string LabelTypeId
        {
            get => _labelTypeId;
            set 
            {
                // Set returns true only when the value actually differs, so assigning the same id
                // does not mark the category as changed.
                if (Set(() => LabelTypeId, ref _labelTypeId, value) == true)
                    OnLabelTypeIdChanged();
            }
        }
        /// <summary>
        /// These four flags are held here, not on the entity. In the code shown, only
        /// OnIsControlledFolderChanged sets one of them, ChangesAppliedToDetails, to true, and
        /// nothing here resets any of them to false.
        /// </summary>
        public bool ChangesAppliedToDetails
        {
            get => _changesAppliedToDetails;
            set => Set(() => ChangesAppliedToDetails, ref _changesAppliedToDetails, value);
        }

        public bool ChangesAppliedToVessels
        {
            get => _changesAppliedToVessels;
            set => Set(() => ChangesAppliedToVessels, ref _changesAppliedToVessels, value);
        }

        /// <summary>
        /// Reads and writes the field _changedAppliedToUsers, so getter and setter stay on the same
        /// storage.
        /// </summary>
        public bool ChangesAppliedToUsers
        {
            get => _changedAppliedToUsers;
            set => Set(() => ChangesAppliedToUsers, ref _changedAppliedToUsers, value);
        }

        public bool ChangesAppliedToOffices
        {
            get => _changesAppliedToOffices;
            set => Set(() => ChangesAppliedToOffices, ref _changesAppliedToOffices, value);
        }

        /// <summary>
        /// Plain change markers with no hooks. Set only raises PropertyChanged when the new value
        /// differs.
        /// </summary>
        public bool IsCategoryChanged
        {
            get => _isCategoryChanged;
            set => Set(() => IsCategoryChanged, ref _isCategoryChanged, value);
        }

        public bool IsMappedRolesChanged
        {
            get => _isMappedRolesChanged;
            set => Set(() => IsMappedRolesChanged, ref _isMappedRolesChanged, value);
        }

        #endregion Public Properties

        // Model Properties

        public string FolderId
        {
            // With no entity the getter returns null, the default for string.
            get => Entity != null ? Entity.FolderId : default;
            // Pattern shared by all model-backed properties: the Changing hook may replace value.
            // The entity write, dirty mark and Changed hook happen only on a real change, while
            // PropertyChanged is raised either way. With no Entity the assignment is ignored.
            set
            {
                if (Entity != null)
                {
                    OnFolderIdChanging(ref value);
                    // This resolves to the static object.Equals, which handles nulls and compares
                    // strings by value. For example, writing null over null, or "A" over "A",
                    // skips the write, the dirty mark and the hook.
                    if (!Equals(Entity.FolderId, value))
                    {
                        Entity.FolderId = value;
                        AddConditionalIsDirty();
                        // The entity is written before the Changed hook runs, so a hook that reads
                        // the property sees the new value.
                        OnFolderIdChanged();
                    }
                    RaisePropertyChanged(() => FolderId);
                }
            }
        }
        public string FolderName
        {
            get => Entity != null ? Entity.FolderName : default;
            set
            {
                if (Entity != null)
                {
                    OnFolderNameChanging(ref value);
                    if (!Equals(Entity.FolderName, value))
                    {
                        Entity.FolderName = value;
                        AddConditionalIsDirty();
                        OnFolderNameChanged();
                    }
                    RaisePropertyChanged(() => FolderName);
                }
            }
        }
        public bool IsSeniorOfficersOnly
        {
            // With no entity this returns false, which looks the same as a real false on the
            // entity.
            get => Entity != null ? Entity.IsSeniorOfficersOnly : default;
            set
            {
                if (Entity != null)
                {
                    OnIsSeniorOfficersOnlyChanging(ref value);
                    // Both bools are boxed, and object.Equals compares their values. Reassigning
                    // the current flag therefore skips the dirty mark and
                    // OnIsSeniorOfficersOnlyChanged.
                    if (!Equals(Entity.IsSeniorOfficersOnly, value))
                    {
                        Entity.IsSeniorOfficersOnly = value;
                        AddConditionalIsDirty();
                        OnIsSeniorOfficersOnlyChanged();
                    }
                    RaisePropertyChanged(() => IsSeniorOfficersOnly);
                }
            }
        }
        public bool IsAutoSubscribe
        {
            get => Entity != null ? Entity.IsAutoSubscribe : default;
            set
            {
                if (Entity != null)
                {
                    OnIsAutoSubscribeChanging(ref value);
                    if (!Equals(Entity.IsAutoSubscribe, value))
                    {
                        Entity.IsAutoSubscribe = value;
                        AddConditionalIsDirty();
                        OnIsAutoSubscribeChanged();
                    }
                    RaisePropertyChanged(() => IsAutoSubscribe);
                }
            }
        }
        
        public bool IsAutoDownload
        {
            get => Entity != null ? Entity.IsAutoDownload : default;
            set
            {
                if (Entity != null)
                {
                    OnIsAutoDownloadChanging(ref value);
                    if (!Equals(Entity.IsAutoDownload, value))
                    {
                        Entity.IsAutoDownload = value;
                        AddConditionalIsDirty();
                        OnIsAutoDownloadChanged();
                    }
                    RaisePropertyChanged(() => IsAutoDownload);
                }
            }
        }
        
        public bool IsOfficeOnly
        {
            get => Entity != null ? Entity.IsOfficeOnly : default;
            set
            {
                if (Entity != null)
                {
                    OnIsOfficeOnlyChanging(ref value);
                    if (!Equals(Entity.IsOfficeOnly, value))
                    {
                        Entity.IsOfficeOnly = value;
                        AddConditionalIsDirty();
                        OnIsOfficeOnlyChanged();
                    }
                    RaisePropertyChanged(() => IsOfficeOnly);
                }
            }
        }
        
        public string BreadCrumb
        {
            get => Entity != null ? Entity.BreadCrumb : default;
            set
            {
                if (Entity != null)
                {
                    OnBreadCrumbChanging(ref value);
                    if (!Equals(Entity.BreadCrumb, value))
                    {
                        Entity.BreadCrumb = value;
                        AddConditionalIsDirty();
                        // This hook is empty, as are the Changed hooks for FolderId, DmSiteId,
                        // VesselId and ParentFolderId. Changing any of these only writes the
                        // entity, marks it dirty and notifies.
                        OnBreadCrumbChanged();
                    }
                    RaisePropertyChanged(() => BreadCrumb);
                }
            }
        }
        
        public string VesselId
        {
            get => Entity != null ? Entity.VesselId : default;
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        
        public string DmSiteId
        {
            get => Entity != null ? Entity.DmSiteId : default;
            set
            {
                if (Entity != null)
                {
                    OnDmSiteIdChanging(ref value);
                    if (!Equals(Entity.DmSiteId, value))
                    {
                        Entity.DmSiteId = value;
                        AddConditionalIsDirty();
                        OnDmSiteIdChanged();
                    }
                    RaisePropertyChanged(() => DmSiteId);
                }
            }
        }

        public string ParentFolderId
        {
            get => Entity != null ? Entity.ParentFolderId : default;
            set
            {
                if (Entity != null)
                {
                    OnParentFolderIdChanging(ref value);
                    if (!Equals(Entity.ParentFolderId, value))
                    {
                        Entity.ParentFolderId = value;
                        AddConditionalIsDirty();
                        OnParentFolderIdChanged();
                    }
                    // HasParentDetails is not recomputed here, so a new parent id leaves that flag
                    // at the value OnInitialised gave it.
                    RaisePropertyChanged(() => ParentFolderId);
                }
            }
        }

        public bool IsApplicableToAllVessels
        {
            get => Entity != null ? Entity.IsApplicableToAllVessels : default;
            set
            {
                if (Entity != null)
                {
                    OnIsApplicableToAllVesselsChanging(ref value);
                    if (!Equals(Entity.IsApplicableToAllVessels, value))
                    {
                        Entity.IsApplicableToAllVessels = value;
                        AddConditionalIsDirty();
                        OnIsApplicableToAllVesselsChanged();
                    }
                    RaisePropertyChanged(() => IsApplicableToAllVessels);
                }
            }
        }

        public bool InheritParentFolderSettings
        {
            get => Entity != null ? Entity.InheritParentFolderSettings : default;
            set
            {
                if (Entity != null)
                {
                    OnInheritParentFolderSettingsChanging(ref value);
                    if (!Equals(Entity.InheritParentFolderSettings, value))
                    {
                        Entity.InheritParentFolderSettings = value;
                        AddConditionalIsDirty();
                        OnInheritParentFolderSettingsChanged();
                    }
                    RaisePropertyChanged(() => InheritParentFolderSettings);
                }
            }
        }

        public bool InheritVesselMapping
        {
            get => Entity != null ? Entity.InheritVesselMapping : default;
            set
            {
                if (Entity != null)
                {
                    OnInheritVesselMappingChanging(ref value);
                    if (!Equals(Entity.InheritVesselMapping, value))
                    {
                        Entity.InheritVesselMapping = value;
                        AddConditionalIsDirty();
                        OnInheritVesselMappingChanged();
                    }
                    RaisePropertyChanged(() => InheritVesselMapping);
                }
            }
        }

        public int MappedOfficeUsersCount
        {
            get => Entity != null ? Entity.MappedOfficeUsersCount : default;
            set
            {
                if (Entity != null)
                {
                    OnMappedOfficeUsersCountChanging(ref value);
                    // The boxed ints are compared by value, and both hooks for this count are
                    // empty. For example, setting 3 over 3 only raises PropertyChanged, while 3 to
                    // 4 also writes and marks dirty.
                    if (!Equals(Entity.MappedOfficeUsersCount, value))
                    {
                        Entity.MappedOfficeUsersCount = value;
                        AddConditionalIsDirty();
                        OnMappedOfficeUsersCountChanged();
                    }
                    RaisePropertyChanged(() => MappedOfficeUsersCount);
                }
            }
        }

        /// <summary>
        /// GetSuccessSaveMessage reads this value to choose its wording. Its Changing and Changed
        /// hooks are public and empty.
        /// </summary>
        public bool ChangesAffectInSubFolders
        {
            get => Entity != null ? Entity.ChangesAffectInSubFolders : default;
            set
            {
                if (Entity != null)
                {
                    OnChangesAffectInSubFoldersChanging(ref value);
                    if (!Equals(Entity.ChangesAffectInSubFolders, value))
                    {
                        Entity.ChangesAffectInSubFolders = value;
                        AddConditionalIsDirty();
                        OnChangesAffectInSubFoldersChanged();
                    }
                    RaisePropertyChanged(() => ChangesAffectInSubFolders);
                }
            }
        }

        public bool HasChildFolders
        {
            get => Entity != null ? Entity.HasChildFolders : default;
            set
            {
                if (Entity != null)
                {
                    OnHasChildFoldersChanging(ref value);
                    // Its hooks are public and empty, like those of ChangesAffectInSubFolders, so
                    // a change here only writes, marks dirty and notifies.
                    if (!Equals(Entity.HasChildFolders, value))
                    {
                        Entity.HasChildFolders = value;
                        AddConditionalIsDirty();
                        OnHasChildFoldersChanged();
                    }
                    RaisePropertyChanged(() => HasChildFolders);
                }
            }
        }

        public bool IsControlledFolder
        {
            get => Entity != null ? Entity.IsControlledFolder : default;
            set
            {
                if (Entity != null)
                {
                    OnIsControlledFolderChanging(ref value);
                    // A real change here goes to OnIsControlledFolderChanged, the only hook in
                    // this class that also sets one of the ChangesApplied flags.
                    if (!Equals(Entity.IsControlledFolder, value))
                    {
                        Entity.IsControlledFolder = value;
                        AddConditionalIsDirty();
                        OnIsControlledFolderChanged();
                    }
                    RaisePropertyChanged(() => IsControlledFolder);
                }
            }
        }

        #region Constructors

        // Model Constructors

        public DocumentManagerFolderDetailsResponseViewModel(EvraTo.Framework.Common.Model.DocumentManager.DocumentManagerFolderDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Named arguments pass only entity, context and isStartMarkingDirty, and the base's other
        /// parameters take their defaults. Unlike the new-entity overload, this constructor passes
        /// no isNew and never calls OnCreated.
        /// </summary>
        public DocumentManagerFolderDetailsResponseViewModel(EvraTo.Framework.Common.Model.DocumentManager.DocumentManagerFolderDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true.
        /// </summary>
        public DocumentManagerFolderDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// New-entity path. A fresh response is wrapped with isNew: true, and OnCreated runs before
        /// OnInitialised.
        /// </summary>
        public DocumentManagerFolderDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.DocumentManager.DocumentManagerFolderDetailsResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnCreated();
            OnInitialised();
        }


        /// <summary>
        /// Skips OnInitialised, so no folder-name validation is registered and HasParentDetails and
        /// LabelTypeId stay at their defaults.
        /// </summary>
        public DocumentManagerFolderDetailsResponseViewModel()
        { }
        #endregion

        #region SetDefaultValues

        /// <summary>
        /// Empty, and called only from the new-entity constructor, so both construction paths
        /// currently initialise the same way.
        /// </summary>
        private void OnCreated()
        {
            
        }

        /// <summary>
        /// Runs once per construction. HasParentDetails and LabelTypeId are derived only here, so
        /// later changes to ParentFolderId or DmLabelTypeId do not refresh them.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
            // ParentFolderId reads the entity, so the flag reflects the entity exactly as it was
            // passed to the constructor.
            SetHasParentDetails();
            SetLabelType();
        }

        /// <summary>
        /// Every Changing hook in this class is empty, so each setter compares and stores the
        /// caller's value unchanged.
        /// </summary>
        private void OnIsOfficeOnlyChanging(ref bool value)
        {
        }

        /// <summary>
        /// Office-only is the only property whose hook calls RaiseOnSettingsChanged. It calls that
        /// first and RaiseExternalChanges second.
        /// </summary>
        private void OnIsOfficeOnlyChanged()
        {
            RaiseOnSettingsChanged();
            RaiseExternalChanges();
        }

        private void OnIsAutoDownloadChanging(ref bool value)
        {
        }

        private void OnIsAutoSubscribeChanging(ref bool value)
        {
        }

        /// <summary>
        /// The auto-subscribe change only calls RaiseExternalChanges. Unlike office-only, it does
        /// not call RaiseOnSettingsChanged.
        /// </summary>
        private void OnIsAutoSubscribeChanged()
        {
            RaiseExternalChanges();
        }

        private void OnIsSeniorOfficersOnlyChanging(ref bool value)
        {
        }

        private void OnIsSeniorOfficersOnlyChanged()
        {
            RaiseExternalChanges();
        }

        private void OnFolderNameChanging(ref string value)
        {
        }

        /// <summary>
        /// Runs only on a real rename, because the setter compares first. Assigning the same name
        /// calls nothing.
        /// </summary>
        private void OnFolderNameChanged()
        {
            RaiseExternalChanges();
        }

        private void OnFolderIdChanging(ref string value)
        {
        }

        private void OnFolderIdChanged()
        {
        }

        private void OnDmSiteIdChanging(ref string value)
        {
        }

        private void OnDmSiteIdChanged()
        {
        }

        private void OnVesselIdChanging(ref string value)
        {
        }

        private void OnVesselIdChanged()
        {
        }

        private void OnBreadCrumbChanging(ref string value)
        {
        }

        private void OnBreadCrumbChanged()
        {
        }

        private void OnParentFolderIdChanging(ref string value)
        {
        }

        private void OnParentFolderIdChanged()
        {
        }

        private void OnIsApplicableToAllVesselsChanging(ref bool value)
        {
        }

        private void OnInheritVesselMappingChanging(ref bool value)
        {
        }

        /// <summary>
        /// Both inheritance flags use the same hook body, so a change to either one calls
        /// RaiseExternalChanges.
        /// </summary>
        private void OnInheritVesselMappingChanged()
        {
            RaiseExternalChanges();
        }

        private void OnInheritParentFolderSettingsChanged()
        {
            RaiseExternalChanges();
        }

        private void OnIsAccessibleToAllOfficeUsersChanging(ref bool? value)
        {
        }

        private void OnMappedOfficeUsersCountChanged()
        {
            
        }

        private void OnMappedOfficeUsersCountChanging(ref int value)
        {
        }

        /// <summary>
        /// These hooks are public, unlike most others here. Calling them directly runs an empty
        /// body and bypasses the setter's compare, dirty mark and notification.
        /// </summary>
        public void OnChangesAffectInSubFoldersChanging(ref bool value)
        {
        }

        public void OnChangesAffectInSubFoldersChanged()
        {
        }

        public void OnHasChildFoldersChanging(ref bool value)
        {
        }

        public void OnHasChildFoldersChanged()
        {
        }

        private void OnIsControlledFolderChanging(ref bool value)
        {
        }

        private void OnIsControlledFolderChanged()
        {
            // The flag is set before RaiseExternalChanges, so it is already true when that call
            // runs. It stays true even if the folder is switched back.
            ChangesAppliedToDetails = true;
            RaiseExternalChanges();
        }
        private void OnDmLabelTypeIdChanging(ref int? value)
        {
        }

        private void OnDmLabelTypeIdChanged()
        {
            RaiseExternalChanges();
        }

        /// <summary>
        /// Returns the same text for every entity, because the entity argument is not read.
        /// </summary>
        protected override string GetSuccessCreateMessage(EvraTo.Framework.Common.Model.DocumentManager.DocumentManagerFolderDetailsResponse entity) => "Folder created successfully.";
        
        /// <summary>
        /// When changes are pushed to subfolders, the message says the update is in progress rather
        /// than done.
        /// </summary>
        protected override string GetSuccessSaveMessage(EvraTo.Framework.Common.Model.DocumentManager.DocumentManagerFolderDetailsResponse entity) => ChangesAffectInSubFolders ? "Folder details are updating." : "Folder saved successfully."; 

        private void SetHasParentDetails()
        {
            // A null, empty or whitespace-only ParentFolderId counts as having no parent.
            HasParentDetails = !string.IsNullOrWhiteSpace(ParentFolderId);
        }

        /// <summary>
        /// Dropping the delegates releases the listeners. Any dialog callback that closes
        /// afterwards raises nothing, because every raise uses a null-conditional invoke.
        /// </summary>
        public override void Cleanup()
        {
            ExternalChanges = null;
            OnSettingsChanged = null;
            OnInheritParentDetailsChanged = null;

            // The base cleanup runs last, after this class has dropped its own delegates.
            base.Cleanup();
        }

        #endregion SetDefaultValues
    }
}
