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
    public class DocumentManagerFolderDetailsResponseViewModel :
        BaseEntityWrapper<EvraTo.Framework.Common.Model.DocumentManager.DocumentManagerFolderDetailsResponse>
    {
        #region Actions

        /// <summary>
        /// Receives the inverse of IsApplicableForAllOfficeUsers for office-user changes and null
        /// for all other changes.
        /// </summary>
        public Action<bool?> ExternalChanges;
        public Action OnSettingsChanged;
        public Action OnInheritParentDetailsChanged;

        #endregion Actions

        #region Backing Fields

        /// <summary>
        /// Value of InheritParentFolderSettings captured just before the map or unmap confirmation,
        /// and compared once the answer arrives.
        /// </summary>
        private bool _previousInheritSettingsValue;
        private bool _hasParentDetails;
        private bool _isViewMode;
        private string _labelTypeId;
        private bool _changesAppliedToDetails;
        private bool _changesAppliedToVessels;
        private bool _changedAppliedToUsers;
        private bool _changesAppliedToOffices;
        private bool _isCategoryChanged;
        private bool _isMappedRolesChanged;

        #endregion Backing Fields

        #region Public Properties

        public bool HasParentDetails
        {
            get => _hasParentDetails;
            set => Set(() => HasParentDetails, ref _hasParentDetails, value);
        }

        public bool IsViewMode
        {
            get => _isViewMode;
            set => Set(() => IsViewMode, ref _isViewMode, value);
        }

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
            get => Entity != null ? Entity.FolderId : default;
            // Pattern shared by all model-backed properties: the Changing hook may replace value.
            // The entity write, dirty mark and Changed hook happen only on a real change, while
            // PropertyChanged is raised either way. With no Entity the assignment is ignored.
            set
            {
                if (Entity != null)
                {
                    OnFolderIdChanging(ref value);
                    if (!Equals(Entity.FolderId, value))
                    {
                        Entity.FolderId = value;
                        AddConditionalIsDirty();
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
            get => Entity != null ? Entity.IsSeniorOfficersOnly : default;
            set
            {
                if (Entity != null)
                {
                    OnIsSeniorOfficersOnlyChanging(ref value);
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

        public bool? IsApplicableForAllOfficeUsers
        {
            get => Entity?.IsApplicableForAllOfficeUsers;
            set
            {
                if (Entity != null)
                {
                    OnIsAccessibleToAllOfficeUsersChanging(ref value);
                    if (!Equals(Entity.IsApplicableForAllOfficeUsers, value))
                    {
                        Entity.IsApplicableForAllOfficeUsers = value;
                        AddConditionalIsDirty();
                        OnIsAccessibleToAllOfficeUsersChanged();
                    }
                    RaisePropertyChanged(() => IsApplicableForAllOfficeUsers);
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

        public int? DmLabelTypeId
        {
            get => Entity?.DmLabelTypeId;
            set
            {
                if (Entity != null)
                {
                    OnDmLabelTypeIdChanging(ref value);
                    if (!Equals(Entity.DmLabelTypeId, value))
                    {
                        Entity.DmLabelTypeId = value;
                        AddConditionalIsDirty();
                        OnDmLabelTypeIdChanged();
                    }
                    RaisePropertyChanged(() => DmLabelTypeId);
                }
            }
        }

        #region Constructors

        // Model Constructors

        public DocumentManagerFolderDetailsResponseViewModel(EvraTo.Framework.Common.Model.DocumentManager.DocumentManagerFolderDetailsResponse entity, INavigationContext context)
            : this(entity, context, true)
        { }

        public DocumentManagerFolderDetailsResponseViewModel(EvraTo.Framework.Common.Model.DocumentManager.DocumentManagerFolderDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnInitialised();
        }

        public DocumentManagerFolderDetailsResponseViewModel(INavigationContext context)
            : this(context, true)
        { }

        public DocumentManagerFolderDetailsResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Framework.Common.Model.DocumentManager.DocumentManagerFolderDetailsResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty)
        {
            OnCreated();
            OnInitialised();
        }

        public DocumentManagerFolderDetailsResponseViewModel(EvraTo.Framework.Common.Model.DocumentManager.DocumentManagerFolderDetailsResponse entity, INavigationContext context, bool isStartMarkingDirty, bool isNew)
            : base(entity, context, isNew: isNew, isStartMarkingDirty: isStartMarkingDirty)
        {
            // OnCreated runs only for a new entity, and always before OnInitialised.
            if (isNew)
            {
                OnCreated();
            }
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
            SetHasParentDetails();
            SetLabelType();
        }

        private void OnIsOfficeOnlyChanging(ref bool value)
        {
        }

        private void OnIsOfficeOnlyChanged()
        {
            RaiseOnSettingsChanged();
            RaiseExternalChanges();
        }

        private void OnIsAutoDownloadChanging(ref bool value)
        {
        }

        private void OnIsAutoDownloadChanged()
        {
            // Marks the details as changed and raises OnSettingsChanged. IsOfficeOnly raises
            // OnSettingsChanged too but leaves ChangesAppliedToDetails as it is.
            ChangesAppliedToDetails = true;
            RaiseOnSettingsChanged();
            
            RaiseExternalChanges();
        }

        private void OnIsAutoSubscribeChanging(ref bool value)
        {
        }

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

        private void OnIsApplicableToAllVesselsChanged()
        {
            // Set on any change of this flag; nothing in this class resets it.
            ChangesAppliedToVessels = true;
            RaiseOnSettingsChanged();
            RaiseExternalChanges();
        }

        private void OnInheritVesselMappingChanging(ref bool value)
        {
        }

        private void OnInheritVesselMappingChanged()
        {
            RaiseExternalChanges();
        }
        /// <summary>
        /// Nothing here alters value, so the setter still goes on to store it, mark the model dirty
        /// and raise ExternalChanges. The Closed callback of the confirmation is what settles the
        /// final value. The current value is captured first so the callback can tell whether the
        /// answer left it different from where it started.
        /// </summary>
        private void OnInheritParentFolderSettingsChanging(ref bool value)
        {
            _previousInheritSettingsValue = InheritParentFolderSettings;
            var parameters = GetConfirmationParameters();
            if (value)
            {
                parameters.Content = "Parent settings will be mapped.\nAre you sure you want to continue?";
                parameters.Closed = OnMapParentSettingsClosed;
            }
            else
            {
                parameters.Content = "Parent settings will be unmapped.\nAre you sure you want to continue?";
                parameters.Closed = OnUnmapParentSettingsClosed;
            }
            VMService.DialogService.Confirm(parameters);
        }
        private void OnUnmapParentSettingsClosed(bool? shouldProceed)
        {
            if (Entity != null)
            {
                // Unmapping takes effect only on an explicit Yes; No or a dismissed dialog (null)
                // keeps the folder inheriting. The write goes to Entity rather than the property,
                // so the confirmation is not shown again.
                Entity.InheritParentFolderSettings =  !(shouldProceed == true);
            }
            RaisePropertyChanged(() => InheritParentFolderSettings);

            // Listeners hear about the change only when the answer leaves the value different from
            // the one captured before the dialog, so declining gives no notification.
            if(!(_previousInheritSettingsValue == InheritParentFolderSettings))
            {
                RaiseOnInheritParentDetailsChanged();
            }
        }
        private void OnMapParentSettingsClosed(bool? shouldProceed)
        {
            if (Entity != null)
            {
                // Mirror of the unmap case: only an explicit Yes leaves inheritance on, and No or
                // null turns it off. Writing to Entity directly keeps the setter's confirmation
                // from reopening.
                Entity.InheritParentFolderSettings = shouldProceed == true;
            }
            RaisePropertyChanged(() => InheritParentFolderSettings);

            if (!(_previousInheritSettingsValue == InheritParentFolderSettings))
            {
                RaiseOnInheritParentDetailsChanged();
            }
        }

        private DialogParameters GetConfirmationParameters()
        {
            return new DialogParameters()
            {
                CancelButtonContent = "No",
                OkButtonContent = "Yes"
            };
        }

        private void OnInheritParentFolderSettingsChanged()
        {
            RaiseExternalChanges();
        }
        private void OnIsAccessibleToAllOfficeUsersChanged()
        {
            // Asks before replacing the mapped users only when switching to true with at least one
            // user already mapped. Every other change, including a change to null, is accepted at
            // once. By this point the setter has already stored the new value in the entity.
            if (MappedOfficeUsersCount > 0 && IsApplicableForAllOfficeUsers == true)
            {
                var parameters = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "The specific mapped users will be replaced with all office users",
                    Closed = (response) =>
                    {
                        if (response == true)
                        {
                            ChangesAppliedToDetails = true;
                            // Listeners get the inverse of the new value: true sends false, false
                            // sends true, and null sends null.
                            RaiseExternalChanges(IsApplicableForAllOfficeUsers == null ? null : !IsApplicableForAllOfficeUsers);
                        }
                        else if (response == false)
                        {
                            // Goes back through the setter, so this method runs again with false
                            // and takes the else branch, which notifies listeners with true. A
                            // null response leaves the value true and raises nothing.
                            IsApplicableForAllOfficeUsers = false;
                        }
                    }
                };
                VMService.DialogService.Confirm(parameters);
            }
            else
            {
                ChangesAppliedToDetails = true;
                RaiseExternalChanges(IsApplicableForAllOfficeUsers == null ? null : !IsApplicableForAllOfficeUsers);
            }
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

        protected async override Task<UpdateResponse<EvraTo.Framework.Common.Model.DocumentManager.DocumentManagerFolderDetailsResponse>> ExecuteSave(EvraTo.Framework.Common.Model.DocumentManager.DocumentManagerFolderDetailsResponse entity, CancellationToken token)
        {
            return await VMService.DataService.DocumentManagerAPI.SaveDocumentManagerFolderDetails(entity, token);
        }
        protected override string GetSuccessCreateMessage(EvraTo.Framework.Common.Model.DocumentManager.DocumentManagerFolderDetailsResponse entity) => "Folder created successfully.";
        
        /// <summary>
        /// When changes are pushed to subfolders, the message says the update is in progress rather
        /// than done.
        /// </summary>
        protected override string GetSuccessSaveMessage(EvraTo.Framework.Common.Model.DocumentManager.DocumentManagerFolderDetailsResponse entity) => ChangesAffectInSubFolders ? "Folder details are updating." : "Folder saved successfully."; 

        
        /// <summary>
        /// The argument is null for every change except the office-user ones, which pass the
        /// inverse of IsApplicableForAllOfficeUsers. So null can mean either that there is no
        /// payload or that the office-user flag is unset.
        /// </summary>
        private void RaiseExternalChanges(bool? onPropertyChanged = null)
        {
            ExternalChanges?.Invoke(onPropertyChanged);
        }

        private void CreateValidations()
        {
            // An empty message means valid; null, empty or whitespace-only names fail.
            AddPropertyValidation(() => FolderName, () => string.IsNullOrWhiteSpace(FolderName) ? "Folder name cannot be blank." : string.Empty);
        }

        private void RaiseOnSettingsChanged()
        {
            OnSettingsChanged?.Invoke();
        }
        private void RaiseOnInheritParentDetailsChanged()
        {
            OnInheritParentDetailsChanged?.Invoke();
        }
        /// <summary>
        /// Writes to Entity directly, skipping the setters. These values are therefore not marked
        /// dirty, do not set ChangesAppliedToDetails, and raise neither OnSettingsChanged nor
        /// ExternalChanges; only bindings are refreshed. PropertyChanged is raised even when Entity
        /// is null.
        /// </summary>
        public void UpdateSettings(bool isAutoDownload, bool isOfficeOnly)
        {
            if (Entity != null)
            {
                Entity.IsAutoDownload = isAutoDownload; 
                Entity.IsOfficeOnly = isOfficeOnly;
            }
            RaisePropertyChanged(() => IsAutoDownload);
            RaisePropertyChanged(() => IsOfficeOnly);
        }

        /// <summary>
        /// Bypasses the setter the same way, so the new count neither marks the model dirty nor
        /// notifies listeners. The count decides whether switching to all office users asks for
        /// confirmation.
        /// </summary>
        public void UpdateMappedOfficeUsersCount(int count)
        {
            if (Entity != null)
            {
                Entity.MappedOfficeUsersCount = count;
            }
            RaisePropertyChanged(() => MappedOfficeUsersCount);
        }

        private void SetHasParentDetails()
        {
            // A null, empty or whitespace-only ParentFolderId counts as having no parent.
            HasParentDetails = !string.IsNullOrWhiteSpace(ParentFolderId);
        }

        /// <summary>
        /// Skips the replace-users confirmation and the dirty marking of the setter path, but still
        /// sends listeners the inverse value. Does nothing at all when Entity is null.
        /// </summary>
        public void UpdateIsApplicableForAllOfficeUsers(bool? isApplicableForAllOfficeUsers)
        {
            if (Entity != null)
            {
                Entity.IsApplicableForAllOfficeUsers = isApplicableForAllOfficeUsers;
                RaisePropertyChanged(()=> IsApplicableForAllOfficeUsers);
                RaiseExternalChanges(IsApplicableForAllOfficeUsers == null ? null : !IsApplicableForAllOfficeUsers);
            }
        }

        /// <summary>
        /// Unlike the IsControlledFolder setter, this neither sets ChangesAppliedToDetails nor
        /// raises ExternalChanges, and it does not mark the model dirty.
        /// </summary>
        public void UpdateIsControlledFolderSettings(bool isControlledFolder)
        {
            if (Entity != null)
            {
                Entity.IsControlledFolder = isControlledFolder;
                RaisePropertyChanged(() => IsControlledFolder);
            }
        }

        /// <summary>
        /// Writes the backing field rather than LabelTypeId so that OnLabelTypeIdChanged does not
        /// run during initialisation. Going through the property would flag IsCategoryChanged and
        /// write DmLabelTypeId back. For example, DmLabelTypeId 7 gives "7". When it has no value,
        /// LabelTypeId is left as it was.
        /// </summary>
        private void SetLabelType()
        {
            if (DmLabelTypeId.HasValue) 
            { 
                _labelTypeId = Convert.ToString(DmLabelTypeId); 
                RaisePropertyChanged(() => LabelTypeId);
            }
        }

        /// <summary>
        /// Keeps DmLabelTypeId in step with the string form: "12" becomes 12, and an empty or
        /// whitespace string clears it to null. A non-numeric string makes Convert.ToInt32 throw
        /// FormatException, and one outside the int range throws OverflowException.
        /// IsCategoryChanged is set in every case, including clearing.
        /// </summary>
        private void OnLabelTypeIdChanged()
        {
            if(!String.IsNullOrWhiteSpace(LabelTypeId))
            {
                DmLabelTypeId = Convert.ToInt32(LabelTypeId); 
            }
            else { DmLabelTypeId = null; }

            IsCategoryChanged = true;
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

            base.Cleanup();
        }

        #endregion SetDefaultValues
    }
}
