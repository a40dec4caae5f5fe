/*
 * Wraps one document-manager directory entry, either a folder or a file, as a bindable tree node.
 * Its entity-backed properties write straight through to the wrapped entity and mark it dirty.
 * Each constructor ends in OnInitialised, which derives the criticality colour, the settings-icon
 * flag and the breadcrumb collection once, from the entity's values at that moment. AddChildNodes
 * then builds the subtree recursively from one flat list, removing entries as it places them and
 * passing search visibility upward from deeper nodes to their parents. ViewFileCommand opens files
 * and reports busy state to the owner through the Action fields, and Cleanup releases children,
 * breadcrumbs, callbacks and the command.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using DocumentManagerRoleMappingDetail = EvraTo.Framework.Common.Model.Marine.VoyageReporting.DocumentManagerRoleMappingDetail;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager {
    public partial class OfficeDocManDirectoryResponseViewModel : BaseEntityWrapper<OfficeDocManDirectoryResponse> {
        /// <summary>
        /// Wraps an existing entity and passes true for isStartMarkingDirty to the full
        /// constructor, so edits made after construction mark the entity dirty.
        /// </summary>
        public OfficeDocManDirectoryResponseViewModel(OfficeDocManDirectoryResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Callbacks set by the owning view. The private Raise helpers invoke them only when one is
        /// assigned, and Cleanup clears all three. Assigning one with = replaces any handler stored
        /// earlier.
        /// </summary>
        public Action OnSelectionChanged;
        public Action OnAddIsBusyCalled;
        public Action OnRemoveIsBusyCalled;
        /// <summary>
        /// Every entity-backed property follows this pattern. A read returns the type's default
        /// when no entity is wrapped, and a write is dropped silently in that case, with no
        /// notification raised.
        /// </summary>
        public string DmId {
            get {
                return this.Entity == null ? null : this.Entity.DmId;
            }

            set {
                if( this.Entity != null ) {
                    // The Changing hook gets the value by ref and may replace it before the
                    // comparison, so whatever it leaves is what gets stored. If no implementing
                    // part exists, the call is removed by the compiler.
                    this.OnDmIdChanging( ref value );

                    // Only a real change updates the entity, calls AddConditionalIsDirty and runs
                    // the Changed hook. object.Equals compares strings by value, so writing "A"
                    // over "A" is not a change, while writing "" over null is.
                    if( !Equals( this.Entity.DmId, value ) ) {
                        this.Entity.DmId = value;
                        this.AddConditionalIsDirty();
                        this.OnDmIdChanged();
                    }

                    // PropertyChanged is raised after every write while an entity is present, even
                    // when the value was equal and nothing was stored.
                    this.RaisePropertyChanged( () => this.DmId );
                }
            }
        }

        public string FolderFileName {
            get {
                return this.Entity == null ? null : this.Entity.FolderFileName;
            }

            set {
                if( this.Entity != null ) {
                    this.OnFolderFileNameChanging( ref value );

                    if( !Equals( this.Entity.FolderFileName, value ) ) {
                        this.Entity.FolderFileName = value;
                        this.AddConditionalIsDirty();
                        this.OnFolderFileNameChanged();
                    }

                    this.RaisePropertyChanged( () => this.FolderFileName );
                }
            }
        }

        public bool? IsAutoDownload {
            get {
                // Null converts to default(bool?). With nullable values, Equals treats null and
                // false as different, so setting false over null counts as a change and marks the
                // entity dirty.
                return this.Entity == null ? default( bool? ) : this.Entity.IsAutoDownload;
            }

            set {
                if( this.Entity != null ) {
                    this.OnIsAutoDownloadChanging( ref value );

                    if( !Equals( this.Entity.IsAutoDownload, value ) ) {
                        this.Entity.IsAutoDownload = value;
                        this.AddConditionalIsDirty();
                        this.OnIsAutoDownloadChanged();
                    }

                    this.RaisePropertyChanged( () => this.IsAutoDownload );
                }
            }
        }

        public bool? IsOfficeOnly {
            get {
                return this.Entity == null ? default( bool? ) : this.Entity.IsOfficeOnly;
            }

            set {
                if( this.Entity != null ) {
                    this.OnIsOfficeOnlyChanging( ref value );

                    if( !Equals( this.Entity.IsOfficeOnly, value ) ) {
                        this.Entity.IsOfficeOnly = value;
                        this.AddConditionalIsDirty();
                        this.OnIsOfficeOnlyChanged();
                    }

                    this.RaisePropertyChanged( () => this.IsOfficeOnly );
                }
            }
        }

        public string ParentId {
            get {
                return this.Entity == null ? null : this.Entity.ParentId;
            }

            set {
                if( this.Entity != null ) {
                    this.OnParentIdChanging( ref value );

                    if( !Equals( this.Entity.ParentId, value ) ) {
                        this.Entity.ParentId = value;
                        this.AddConditionalIsDirty();
                        this.OnParentIdChanged();
                    }

                    this.RaisePropertyChanged( () => this.ParentId );
                }
            }
        }

        public string DmfId {
            get {
                return this.Entity == null ? null : this.Entity.DmfId;
            }

            set {
                if( this.Entity != null ) {
                    this.OnDmfIdChanging( ref value );

                    if( !Equals( this.Entity.DmfId, value ) ) {
                        this.Entity.DmfId = value;
                        this.AddConditionalIsDirty();
                        this.OnDmfIdChanged();
                    }

                    this.RaisePropertyChanged( () => this.DmfId );
                }
            }
        }

        public string DmcId {
            get {
                return this.Entity == null ? null : this.Entity.DmcId;
            }

            set {
                if( this.Entity != null ) {
                    this.OnDmcIdChanging( ref value );

                    if( !Equals( this.Entity.DmcId, value ) ) {
                        this.Entity.DmcId = value;
                        this.AddConditionalIsDirty();
                        this.OnDmcIdChanged();
                    }

                    this.RaisePropertyChanged( () => this.DmcId );
                }
            }
        }

        public string EttId {
            get {
                return this.Entity == null ? null : this.Entity.EttId;
            }

            set {
                if( this.Entity != null ) {
                    this.OnEttIdChanging( ref value );

                    if( !Equals( this.Entity.EttId, value ) ) {
                        this.Entity.EttId = value;
                        this.AddConditionalIsDirty();
                        this.OnEttIdChanged();
                    }

                    this.RaisePropertyChanged( () => this.EttId );
                }
            }
        }

        public string FileStatus {
            get {
                return this.Entity == null ? null : this.Entity.FileStatus;
            }

            set {
                if( this.Entity != null ) {
                    this.OnFileStatusChanging( ref value );

                    if( !Equals( this.Entity.FileStatus, value ) ) {
                        this.Entity.FileStatus = value;
                        this.AddConditionalIsDirty();
                        this.OnFileStatusChanged();
                    }

                    this.RaisePropertyChanged( () => this.FileStatus );
                }
            }
        }

        public DateTime? UpdatedOn {
            get {
                return this.Entity == null ? default( DateTime? ) : this.Entity.UpdatedOn;
            }

            set {
                if( this.Entity != null ) {
                    this.OnUpdatedOnChanging( ref value );

                    if( !Equals( this.Entity.UpdatedOn, value ) ) {
                        this.Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                        this.OnUpdatedOnChanged();
                    }

                    this.RaisePropertyChanged( () => this.UpdatedOn );
                }
            }
        }

        public string UpdatedBy {
            get {
                return this.Entity == null ? null : this.Entity.UpdatedBy;
            }

            set {
                if( this.Entity != null ) {
                    this.OnUpdatedByChanging( ref value );

                    if( !Equals( this.Entity.UpdatedBy, value ) ) {
                        this.Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                        this.OnUpdatedByChanged();
                    }

                    this.RaisePropertyChanged( () => this.UpdatedBy );
                }
            }
        }

        public string FileType {
            get {
                return this.Entity == null ? null : this.Entity.FileType;
            }

            set {
                if( this.Entity != null ) {
                    this.OnFileTypeChanging( ref value );

                    if( !Equals( this.Entity.FileType, value ) ) {
                        this.Entity.FileType = value;
                        this.AddConditionalIsDirty();
                        this.OnFileTypeChanged();
                    }

                    this.RaisePropertyChanged( () => this.FileType );
                }
            }
        }

        public decimal FileSize {
            get {
                // With no entity, the size reads as 0m, so ConvertedFileSize then yields 0 with
                // the unit left at Byte.
                return this.Entity == null ? 0m : this.Entity.FileSize;
            }

            set {
                if( this.Entity != null ) {
                    this.OnFileSizeChanging( ref value );

                    if( !Equals( this.Entity.FileSize, value ) ) {
                        this.Entity.FileSize = value;
                        this.AddConditionalIsDirty();
                        this.OnFileSizeChanged();
                    }

                    this.RaisePropertyChanged( () => this.FileSize );
                }
            }
        }

        public int? FileVersion {
            get {
                return this.Entity == null ? default( int? ) : this.Entity.FileVersion;
            }

            set {
                if( this.Entity != null ) {
                    this.OnFileVersionChanging( ref value );

                    if( !Equals( this.Entity.FileVersion, value ) ) {
                        this.Entity.FileVersion = value;
                        this.AddConditionalIsDirty();
                        this.OnFileVersionChanged();
                    }

                    this.RaisePropertyChanged( () => this.FileVersion );
                }
            }
        }

        public bool DraftVersionAvailable {
            get {
                // Flags backed by non-nullable bools read as false when no entity is wrapped, so a
                // detached node never looks like it has a draft.
                return this.Entity != null && this.Entity.DraftVersionAvailable;
            }

            set {
                if( this.Entity != null ) {
                    this.OnDraftVersionAvailableChanging( ref value );

                    if( !Equals( this.Entity.DraftVersionAvailable, value ) ) {
                        this.Entity.DraftVersionAvailable = value;
                        this.AddConditionalIsDirty();
                        this.OnDraftVersionAvailableChanged();
                    }

                    this.RaisePropertyChanged( () => this.DraftVersionAvailable );
                }
            }
        }

        public bool ShortcutAccess {
            get {
                return this.Entity != null && this.Entity.ShortcutAccess;
            }

            set {
                if( this.Entity != null ) {
                    this.OnShortcutAccessChanging( ref value );

                    if( !Equals( this.Entity.ShortcutAccess, value ) ) {
                        this.Entity.ShortcutAccess = value;
                        this.AddConditionalIsDirty();
                        this.OnShortcutAccessChanged();
                    }

                    this.RaisePropertyChanged( () => this.ShortcutAccess );
                }
            }
        }

        public string ShortcutForFolderId {
            get {
                return this.Entity == null ? null : this.Entity.ShortcutForFolderId;
            }

            set {
                if( this.Entity != null ) {
                    this.OnShortcutForFolderIdChanging( ref value );

                    if( !Equals( this.Entity.ShortcutForFolderId, value ) ) {
                        this.Entity.ShortcutForFolderId = value;
                        this.AddConditionalIsDirty();
                        this.OnShortcutForFolderIdChanged();
                    }

                    this.RaisePropertyChanged( () => this.ShortcutForFolderId );
                }
            }
        }

        public string ShortcutForFileId {
            get {
                return this.Entity == null ? null : this.Entity.ShortcutForFileId;
            }

            set {
                if( this.Entity != null ) {
                    this.OnShortcutForFileIdChanging( ref value );

                    if( !Equals( this.Entity.ShortcutForFileId, value ) ) {
                        this.Entity.ShortcutForFileId = value;
                        this.AddConditionalIsDirty();
                        this.OnShortcutForFileIdChanged();
                    }

                    this.RaisePropertyChanged( () => this.ShortcutForFileId );
                }
            }
        }

        public bool IsNodeDisabled {
            get {
                return this.Entity != null && this.Entity.IsNodeDisabled;
            }

            set {
                if( this.Entity != null ) {
                    this.OnIsNodeDisabledChanging( ref value );

                    if( !Equals( this.Entity.IsNodeDisabled, value ) ) {
                        this.Entity.IsNodeDisabled = value;
                        this.AddConditionalIsDirty();
                        this.OnIsNodeDisabledChanged();
                    }

                    this.RaisePropertyChanged( () => this.IsNodeDisabled );
                }
            }
        }

        public string VlkIdCriticality {
            get {
                return this.Entity == null ? null : this.Entity.VlkIdCriticality;
            }

            set {
                if( this.Entity != null ) {
                    this.OnVlkIdCriticalityChanging( ref value );

                    if( !Equals( this.Entity.VlkIdCriticality, value ) ) {
                        this.Entity.VlkIdCriticality = value;
                        this.AddConditionalIsDirty();
                        this.OnVlkIdCriticalityChanged();
                    }

                    this.RaisePropertyChanged( () => this.VlkIdCriticality );
                }
            }
        }

        public string VlkIdStatus {
            get {
                return this.Entity == null ? null : this.Entity.VlkIdStatus;
            }

            set {
                if( this.Entity != null ) {
                    this.OnVlkIdStatusChanging( ref value );

                    if( !Equals( this.Entity.VlkIdStatus, value ) ) {
                        this.Entity.VlkIdStatus = value;
                        this.AddConditionalIsDirty();
                        this.OnVlkIdStatusChanged();
                    }

                    this.RaisePropertyChanged( () => this.VlkIdStatus );
                }
            }
        }

        public string VersionNumber {
            get {
                return this.Entity == null ? null : this.Entity.VersionNumber;
            }

            set {
                if( this.Entity != null ) {
                    this.OnVersionNumberChanging( ref value );

                    if( !Equals( this.Entity.VersionNumber, value ) ) {
                        this.Entity.VersionNumber = value;
                        this.AddConditionalIsDirty();
                        this.OnVersionNumberChanged();
                    }

                    this.RaisePropertyChanged( () => this.VersionNumber );
                }
            }
        }

        public string LastDraftEttId {
            get {
                return this.Entity == null ? null : this.Entity.LastDraftEttId;
            }

            set {
                if( this.Entity != null ) {
                    this.OnLastDraftEttIdChanging( ref value );

                    if( !Equals( this.Entity.LastDraftEttId, value ) ) {
                        this.Entity.LastDraftEttId = value;
                        this.AddConditionalIsDirty();
                        this.OnLastDraftEttIdChanged();
                    }

                    this.RaisePropertyChanged( () => this.LastDraftEttId );
                }
            }
        }

        public bool IsControlledFolder {
            get {
                return this.Entity != null && this.Entity.IsControlledFolder;
            }

            set {
                if( this.Entity != null ) {
                    this.OnIsControlledFolderChanging( ref value );

                    if( !Equals( this.Entity.IsControlledFolder, value ) ) {
                        this.Entity.IsControlledFolder = value;
                        this.AddConditionalIsDirty();
                        this.OnIsControlledFolderChanged();
                    }

                    this.RaisePropertyChanged( () => this.IsControlledFolder );
                }
            }
        }

        public bool IsInheritParentFolderSetting {
            get {
                return this.Entity != null && this.Entity.IsInheritParentFolderSetting;
            }

            set {
                if( this.Entity != null ) {
                    this.OnIsInheritParentFolderSettingChanging( ref value );

                    if( !Equals( this.Entity.IsInheritParentFolderSetting, value ) ) {
                        this.Entity.IsInheritParentFolderSetting = value;
                        this.AddConditionalIsDirty();
                        this.OnIsInheritParentFolderSettingChanged();
                    }

                    this.RaisePropertyChanged( () => this.IsInheritParentFolderSetting );
                }
            }
        }

        public bool IsRestrictedFolder {
            get {
                return this.Entity != null && this.Entity.IsRestrictedFolder;
            }

            set {
                if( this.Entity != null ) {
                    this.OnIsRestrictedFolderChanging( ref value );

                    if( !Equals( this.Entity.IsRestrictedFolder, value ) ) {
                        this.Entity.IsRestrictedFolder = value;
                        this.AddConditionalIsDirty();
                        this.OnIsRestrictedFolderChanged();
                    }

                    this.RaisePropertyChanged( () => this.IsRestrictedFolder );
                }
            }
        }

        public int? DmLabelTypeId {
            get {
                return this.Entity == null ? default( int? ) : this.Entity.DmLabelTypeId;
            }

            set {
                if( this.Entity != null ) {
                    this.OnDmLabelTypeIdChanging( ref value );

                    if( !Equals( this.Entity.DmLabelTypeId, value ) ) {
                        this.Entity.DmLabelTypeId = value;
                        this.AddConditionalIsDirty();
                        this.OnDmLabelTypeIdChanged();
                    }

                    this.RaisePropertyChanged( () => this.DmLabelTypeId );
                }
            }
        }

        public decimal? DmSequenceNo {
            get {
                return this.Entity == null ? default( decimal? ) : this.Entity.DmSequenceNo;
            }

            set {
                if( this.Entity != null ) {
                    // Rounds to nine decimal places before the hook and the comparison, using
                    // banker's rounding for exact midpoints. For example, 1.1234567894 is stored
                    // as 1.123456789. A value that differs from the stored one only beyond the
                    // ninth place is therefore treated as unchanged: it neither dirties the entity
                    // nor runs the Changed hook.
                    if( value.HasValue ) {
                        value = Math.Round( value.Value, 9 );
                    }

                    this.OnDmSequenceNoChanging( ref value );

                    if( !Equals( this.Entity.DmSequenceNo, value ) ) {
                        this.Entity.DmSequenceNo = value;
                        this.AddConditionalIsDirty();
                        this.OnDmSequenceNoChanged();
                    }

                    this.RaisePropertyChanged( () => this.DmSequenceNo );
                }
            }
        }

        /// <summary>
        /// Null until InitialiseChildNodes creates it, which happens on the first AddChildNodes
        /// call that finds at least one direct child. Leaf nodes keep it null, and Cleanup sets it
        /// back to null.
        /// </summary>
        private SpecialisedObservableCollection<OfficeDocManDirectoryResponseViewModel> _childNodes;

        public SpecialisedObservableCollection<OfficeDocManDirectoryResponseViewModel> ChildNodes {
            get {
                return this._childNodes;
            }

            set {
                this.Set( () => this.ChildNodes, ref this._childNodes, value );
            }
        }

        private bool _isSelected;

        public bool IsSelected {
            get {
                return this._isSelected;
            }

            set {
                // OnIsSelectedChanged runs only when Set reports that the value actually changed.
                // ChangeSelection writes the field directly and skips this hook.
                if( this.Set( () => this.IsSelected, ref this._isSelected, value ) ) {
                    this.OnIsSelectedChanged();
                }
            }
        }

        /// <summary>
        /// Recomputed on every read from DmfId: any non-blank DmfId makes the node a file, and a
        /// null or whitespace DmfId makes it a folder. CanViewFile relies on this to enable
        /// opening.
        /// </summary>
        public bool IsFile {
            get {
                return !string.IsNullOrWhiteSpace( this.DmfId );
            }
        }

        private bool _isRootFolder;

        public bool IsRootFolder {
            get {
                return this._isRootFolder;
            }

            set {
                this.Set( () => this.IsRootFolder, ref this._isRootFolder, value );
            }
        }

        private bool _isExpanded;

        public bool IsExpanded {
            get {
                return this._isExpanded;
            }

            set {
                // The OnIsExpandedChanged hook fires only on a real change, so setting the current
                // value again does nothing beyond what Set does.
                if( this.Set( () => this.IsExpanded, ref this._isExpanded, value ) ) {
                    this.OnIsExpandedChanged();
                }
            }
        }

        private bool _isLoadingOnDemand;

        public bool IsLoadingOnDemand {
            get {
                return this._isLoadingOnDemand;
            }

            set {
                this.Set( () => this.IsLoadingOnDemand, ref this._isLoadingOnDemand, value );
            }
        }

        private bool _isLoadOnDemandEnabled;

        public bool IsLoadOnDemandEnabled {
            get {
                return this._isLoadOnDemandEnabled;
            }

            set {
                this.Set( () => this.IsLoadOnDemandEnabled, ref this._isLoadOnDemandEnabled, value );
            }
        }

        /// <summary>
        /// Each read recomputes the value from FileSize. As a side effect it resets and advances
        /// _fileSizeUnit and raises PropertyChanged for FileSizeUnit. FileSizeUnit therefore shows
        /// the matching unit only after this property has been read at least once; before that it
        /// shows Byte.
        /// </summary>
        public decimal ConvertedFileSize {
            get {
                return this.ConvertFileSize( this.FileSize );
            }
        }

        /// <summary>
        /// Starts at Byte. Only ConvertFileSize changes it, and it is reset to Byte at the start of
        /// each conversion.
        /// </summary>
        private Enumerations.FileSizeUnits _fileSizeUnit = Enumerations.FileSizeUnits.Byte;

        public string FileSizeUnit {
            get {
                // Returns the key string that GetKeyValue gives for the current unit, not the enum
                // name itself.
                return this._fileSizeUnit.GetKeyValue();
            }
        }

        /// <summary>
        /// Assigned only by SetVlkIdStatusColorCode, and the read-only property has no setter that
        /// raises a notification. A later change to VlkIdCriticality leaves this colour as it was
        /// unless SetVlkIdStatusColorCode is called again.
        /// </summary>
        private KPI _vlkIdCriticalityColorCode;

        public KPI VlkIdCriticalityColorCode {
            get {
                return this._vlkIdCriticalityColorCode;
            }
        }

        private SpecialisedObservableCollection<DocumentManagerBreadCrumbResponse> _documentFolderHierarchy;

        public SpecialisedObservableCollection<DocumentManagerBreadCrumbResponse> DocumentFolderHierarchy {
            get {
                return this._documentFolderHierarchy;
            }

            set {
                this.Set( () => this.DocumentFolderHierarchy, ref this._documentFolderHierarchy, value );
            }
        }

        private bool _isVisible;

        /// <summary>
        /// Defaults to false. AddChildNodes sets it for each child from the search text, and
        /// SetParentVisible turns it on for a parent that has a visible child. A node built outside
        /// AddChildNodes stays hidden until someone sets it.
        /// </summary>
        public bool IsVisible {
            get {
                return this._isVisible;
            }

            set {
                this.Set( () => this.IsVisible, ref this._isVisible, value );
            }
        }

        private List<DocumentManagerRoleMappingDetail> _mappedRoles;

        public List<DocumentManagerRoleMappingDetail> MappedRoles {
            get {
                return this._mappedRoles;
            }

            set {
                this.Set( () => this.MappedRoles, ref this._mappedRoles, value );
            }
        }

        private bool _loggedInUserHasFolderSecurity;

        public bool LoggedInUserHasFolderSecurity {
            get {
                return this._loggedInUserHasFolderSecurity;
            }

            set {
                this.Set( () => this.LoggedInUserHasFolderSecurity, ref this._loggedInUserHasFolderSecurity, value );
            }
        }

        private bool _showSettingIcon;

        /// <summary>
        /// Becomes true only through SetShowSettingIcon during initialisation. Nothing in this
        /// class sets it back to false.
        /// </summary>
        public bool ShowSettingIcon {
            get {
                return this._showSettingIcon;
            }

            set {
                this.Set( () => this.ShowSettingIcon, ref this._showSettingIcon, value );
            }
        }

        #region Relay Commands

        private RelayCommand _viewFileCommand;

        public RelayCommand ViewFileCommand {
            get {
                // Created on the first read and reused after that. CanViewFile is its CanExecute
                // check, so the command is disabled for folders and for nodes with no entity.
                // Cleanup clears the field, so the next read builds a new command.
                return this._viewFileCommand ?? ( this._viewFileCommand = new RelayCommand( this.ViewFile, this.CanViewFile ) );
            }
        }

        #endregion
        
        #region Constructors

        /// <summary>
        /// The full constructor for an existing entity. OnInitialised runs after the base
        /// constructor has stored the entity, so the derived colour, icon flag and breadcrumbs are
        /// based on the entity's loaded values.
        /// </summary>
        public OfficeDocManDirectoryResponseViewModel(
            OfficeDocManDirectoryResponse entity, 
            INavigationContext context, 
            bool isStartMarkingDirty ) : base (
                entity, 
                context, 
                false, 
                isStartMarkingDirty,
                true ) {

            this.OnInitialised();
        }

        /// <summary>
        /// Starts from a new, empty entity. OnCreated runs before OnInitialised, so anything
        /// OnCreated assigns is already in place when the colour, icon flag and breadcrumbs are
        /// derived.
        /// </summary>
        public OfficeDocManDirectoryResponseViewModel( 
            INavigationContext context, 
            bool isStartMarkingDirty ) : base (
                new OfficeDocManDirectoryResponse(), 
                context, 
                true, 
                isStartMarkingDirty,
                true ) {

            this.OnCreated();
            this.OnInitialised();
        }

        #endregion

        #region Methods

        #region Initialisations

        /// <summary>
        /// The three steps only ever set values and never clear them, so they read the entity's
        /// state once. Changing the entity afterwards does not update the colour, the icon flag or
        /// the breadcrumbs.
        /// </summary>
        private void OnInitialised() {
            this.SetVlkIdStatusColorCode();
            this.SetShowSettingIcon();
            this.SetFileHierarchy();
        }

        /// <summary>
        /// Builds this node's subtree from a flat list of entries that may span several levels. The
        /// caller's list is modified: each entry that gets placed is removed from it. If no entry
        /// has this node's DmId as its ParentId, the method returns before creating ChildNodes, so
        /// the node stays a leaf. Only the first level receives selectedDmId; the recursive calls
        /// pass the search text alone.
        /// </summary>
        public void AddChildNodes( List<OfficeDocManDirectoryResponse> childNodes, string searchText = null, string selectedDmId = null ) {
            if(
                childNodes == null ||
                !childNodes.Any( c => c.ParentId == this.DmId )
            ) {
                return;
            }

            // The collection is created only after at least one direct child is known to exist, so
            // ChildNodes is null exactly for nodes that had no children.
            this.InitialiseChildNodes();
            
            var nodesToBeAdded = new List<OfficeDocManDirectoryResponse>();
            // Children with a DmSequenceNo come first, in ascending sequence order. Children
            // without one follow, sorted by name, ignoring case. For example, Beta(2), Alpha(1),
            // delta(none) and Charlie(none) end up in the order Alpha, Beta, Charlie, delta.
            nodesToBeAdded = childNodes.Where( c => c.ParentId == this.DmId && c.DmSequenceNo.HasValue ).OrderBy( x => x.DmSequenceNo ).ToList();
            nodesToBeAdded.AddRange(childNodes.Where( c => c.ParentId == this.DmId && !c.DmSequenceNo.HasValue ).OrderBy( n => n.FolderFileName, StringComparer.OrdinalIgnoreCase ));

            // A null searchText makes every child visible. Otherwise a child is visible only when
            // the text is not blank, the name is not null, and the lowercased name contains
            // searchText exactly as given. With the name "Manual.pdf", the search "man" matches
            // but "Man" does not, so callers pass lowercase text. An empty or whitespace search
            // hides the whole level.
            this._childNodes?.AddRange(
                nodesToBeAdded.Select( n => new OfficeDocManDirectoryResponseViewModel( n, this.NavigationContext ) {
                    IsVisible = searchText == null || (!string.IsNullOrWhiteSpace( searchText ) && n.FolderFileName != null && n.FolderFileName.ToLower().Contains( searchText ))
                } )
            );
            
            // Removes the entries just placed, matched by DmId, so deeper levels scan a shorter
            // list and no entry is placed twice. Any entry that shares a placed entry's DmId is
            // removed too, even if it sits under another parent. After the top-level call, the
            // list holds only entries whose parent was never reached.
            childNodes.RemoveAll( n => nodesToBeAdded.Any( na => na.DmId == n.DmId ) );

            if( this._childNodes != null && this._childNodes.Any() ) {
                // Each child builds its own subtree before SetParentVisible examines it, so
                // visibility moves up one level each time a call returns. For example, if
                // grandchild G matches, then C.AddChildNodes leaves G visible, and the root then
                // calls SetParentVisible(C), which makes C visible. The node on which the first
                // call was made is not examined here.
                this._childNodes.ToList().ForEach( c => {
                    c.AddChildNodes( childNodes, searchText );
                    this.SetParentVisible( c );
                } );
            }
        }

        /// <summary>
        /// Only ever sets IsVisible to true. It checks direct children only, which is enough
        /// because deeper levels have already been resolved by the time this runs. A node with a
        /// blank DmId or no children keeps its own value.
        /// </summary>
        private void SetParentVisible( OfficeDocManDirectoryResponseViewModel parent ) {
            if(
                parent != null &&
                !string.IsNullOrWhiteSpace( parent.DmId ) &&
                parent.ChildNodes != null &&
                parent.ChildNodes.Any( x => x.ParentId == parent.DmId && x.IsVisible )
            ) {
                parent.IsVisible = true;
            }
        }

        /// <summary>
        /// Maps the criticality key to a colour: Low becomes red, Medium becomes yellow and High
        /// becomes green. The comparison uses ordinal, case-sensitive string equality. A blank or
        /// unrecognised value leaves the colour as it was, which is null on a new instance.
        /// </summary>
        public void SetVlkIdStatusColorCode() {
            if( !string.IsNullOrWhiteSpace( this.VlkIdCriticality ) ) {
                if( this.VlkIdCriticality == Enumerations.DocumentManagerFileCriticality.Low.GetKeyValue() ) {
                    this._vlkIdCriticalityColorCode = EvraTo.Framework.Common.Model.KPI.RedColor;
                } else if( this.VlkIdCriticality == Enumerations.DocumentManagerFileCriticality.Medium.GetKeyValue() ) {
                    this._vlkIdCriticalityColorCode = EvraTo.Framework.Common.Model.KPI.YellowColor;
                } else if( this.VlkIdCriticality == Enumerations.DocumentManagerFileCriticality.High.GetKeyValue() ) {
                    this._vlkIdCriticalityColorCode = EvraTo.Framework.Common.Model.KPI.GreenColor;
                }
            }
        }

        /// <summary>
        /// Cleans up the collection but keeps the reference, unlike Cleanup, which sets it to null.
        /// A later AddChildNodes therefore skips InitialiseChildNodes and adds to this same
        /// collection instance.
        /// </summary>
        public void ClearChildNodes() {
            this._childNodes?.Cleanup();
        }

        private void InitialiseChildNodes() {
            if( this._childNodes == null ) {
                // Goes through the ChildNodes setter rather than the field, so bindings are
                // notified when the collection first appears.
                this.ChildNodes = new SpecialisedObservableCollection<OfficeDocManDirectoryResponseViewModel>( this.NavigationContext );
            }
        }
        
        private void RaiseOnSelectionChanged() {
            // Each Raise helper checks its callback for null first, so an owner that never
            // subscribed causes no error.
            if( this.OnSelectionChanged != null ) {
                this.OnSelectionChanged();
            }
        }

        private void RaiseOnAddIsBusyCalled() {
            if( this.OnAddIsBusyCalled != null ) {
                this.OnAddIsBusyCalled();
            }
        }

        private void RaiseOnRemoveIsBusyCalled() {
            if( this.OnRemoveIsBusyCalled != null ) {
                this.OnRemoveIsBusyCalled();
            }
        }
        
        /// <summary>
        /// Writes the backing field directly instead of calling Set. This means OnIsSelectedChanged
        /// does not run, and PropertyChanged fires even when the value is unchanged. It lets the
        /// owner mark selection from code without triggering the selection hook.
        /// </summary>
        public void ChangeSelection( bool isSelected ) {
            this._isSelected = isSelected;
            this.RaisePropertyChanged( () => this.IsSelected );
        }

        #endregion
        
        #region Asynchronous Calls

        private void ViewFile() {
            // RelayCommand takes a synchronous Action, so the task is discarded: the command
            // returns at the first await, and no caller waits for or observes the outcome.
            _ = this.ViewFileAsync();
        }

        /// <summary>
        /// Only files open; folders don't.
        /// </summary>
        private bool CanViewFile() {
            return this.Entity != null && this.IsFile;
        }

        /// <summary>
        /// The busy notifications are paired so that RemoveIsBusy and RaiseOnRemoveIsBusyCalled
        /// always run in the finally block, even when opening the file throws.
        /// </summary>
        private async Task ViewFileAsync() {
            // The owner's callback runs before this view-model's own busy state is added. The
            // finally block undoes the two steps in the reverse order.
            this.RaiseOnAddIsBusyCalled();
            this.AddIsBusy();

            // Reads Entity.FileType and Entity.FolderFileName directly, so Entity must not be null
            // here; CanViewFile checks this when the command is evaluated.
            var fileDetails = new DocumentManagerFileCommentRequest {
                EttId = this.EttId,
                FileType = this.Entity.FileType,
                DmcId = this.DmcId,
                FolderFileName =  this.Entity.FolderFileName,
                VersionNumber = this.VersionNumber,
                DmfId = this.DmfId
            };

            try {
                // IsControlledFolder is passed to the opener together with the request; the opener
                // gets only these three inputs from this node.
                var fileOpener = new DocumentFileOpener( base.NavigationContext, fileDetails, this.IsControlledFolder );

                // Awaiting keeps the busy state active until the viewer call completes or throws.
                await fileOpener.OpenDocumentViewer();
            } finally {
                this.RemoveIsBusy();
                this.RaiseOnRemoveIsBusyCalled();
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Starting from Byte, divides by 1024 and moves up one unit while the size is above 1024,
        /// stopping at ExaBytes. For example, 1536 gives 1.5 KiloByte, and 5,242,880 gives 5120
        /// KiloByte and then 5 MegaByte. Because the test is strictly greater than, exactly 1024
        /// stays 1024 Byte. Division by a decimal keeps the fractional part.
        /// </summary>
        private decimal ConvertFileSize( decimal fileSize ) {
            decimal tempFileSize = fileSize;
            this._fileSizeUnit = Enumerations.FileSizeUnits.Byte;

            while( tempFileSize > new decimal( 1024 ) && this._fileSizeUnit != Enumerations.FileSizeUnits.ExaBytes ) {
                tempFileSize = this.ConvertToUpperFileSizeUnit( tempFileSize );
                this._fileSizeUnit = this.GetUpperFileSizeUnit( this._fileSizeUnit );
            }

            // Raised on every conversion so that a FileSizeUnit binding re-reads the unit that
            // matches the number just returned.
            this.RaisePropertyChanged( () => this.FileSizeUnit );

            return tempFileSize;
        }

        private decimal ConvertToUpperFileSizeUnit( decimal fileSize ) {
            // Each step divides by 1024, so the units are binary multiples rather than powers of
            // 1000.
            return fileSize / 1024;
        }

        private Enumerations.FileSizeUnits GetUpperFileSizeUnit( Enumerations.FileSizeUnits source ) {
            switch( source ) {
                case Enumerations.FileSizeUnits.Byte:
                    return Enumerations.FileSizeUnits.KiloByte;
                case Enumerations.FileSizeUnits.KiloByte:
                    return Enumerations.FileSizeUnits.MegaByte;
                case Enumerations.FileSizeUnits.MegaByte:
                    return Enumerations.FileSizeUnits.GigaByte;
                case Enumerations.FileSizeUnits.GigaByte:
                    return Enumerations.FileSizeUnits.TeraByte;
                case Enumerations.FileSizeUnits.TeraByte:
                    return Enumerations.FileSizeUnits.PetaByte;
                case Enumerations.FileSizeUnits.PetaByte:
                    return Enumerations.FileSizeUnits.ExaBytes;
                // ExaBytes maps to itself, so repeated calls stay at the top unit. The loop
                // condition also stops there, which keeps the step count finite for any size.
                // Unknown values are returned unchanged.
                case Enumerations.FileSizeUnits.ExaBytes:
                    return Enumerations.FileSizeUnits.ExaBytes;
                default:
                    return source;
            }
        }
        
        private void SetFileHierarchy() {
            // Copies the breadcrumbs into a new observable collection only when the entity has at
            // least one. Otherwise DocumentFolderHierarchy keeps its current value, which is null
            // on a new instance.
            if( this.Entity != null && this.Entity.FolderHierarchy != null && this.Entity.FolderHierarchy.Any() ) {
                this.DocumentFolderHierarchy = new SpecialisedObservableCollection<DocumentManagerBreadCrumbResponse>( base.NavigationContext, this.Entity.FolderHierarchy );
            }
        }

        private void SetShowSettingIcon() {
            // The icon shows when any condition holds: the folder is restricted; it has a parent
            // and does not inherit that parent's settings; it is controlled; or auto-download is
            // explicitly true. For example, ParentId "x" with IsInheritParentFolderSetting false
            // shows the icon, while a root node with a blank ParentId needs one of the other
            // flags. A null IsAutoDownload does not count.
            if(
                this.IsRestrictedFolder ||
                !( string.IsNullOrWhiteSpace( this.ParentId ) || this.IsInheritParentFolderSetting ) ||
                this.IsControlledFolder ||
                this.IsAutoDownload == true
            ) {
                this.ShowSettingIcon = true;
            }
        }
        #endregion

        #endregion

        public override void Cleanup() {
            // Cleans up the child collection before dropping it, so the collection's own Cleanup
            // runs before the reference is lost.
            if( this._childNodes != null ) {
                this._childNodes.Cleanup();
                this._childNodes = null;
            }

            if( this._documentFolderHierarchy != null ) {
                this._documentFolderHierarchy.Cleanup();
                this._documentFolderHierarchy = null;
            }

            // Clearing the callbacks drops this node's references to the owner's handlers, so a
            // node that is cleaned up no longer calls back into the view.
            this.OnSelectionChanged = null;
            this.OnAddIsBusyCalled = null;
            this.OnRemoveIsBusyCalled = null;

            // Dropping the cached command means the next read of ViewFileCommand creates a new
            // one.
            this._viewFileCommand = null;

            // Base cleanup runs last, after this class has released its own collections and
            // callbacks.
            base.Cleanup();
        }
        /// <summary>
        /// Hook declarations for the entity-backed setters. A Changing hook can rewrite the
        /// incoming value by ref; a Changed hook runs only after a real change. If no other part of
        /// the class implements a hook, the compiler removes its calls, including the evaluation of
        /// their arguments.
        /// </summary>
        partial void OnDmIdChanging(ref string value);
        partial void OnDmIdChanged();
        partial void OnFolderFileNameChanging(ref string value);
        partial void OnFolderFileNameChanged();
        partial void OnIsAutoDownloadChanging(ref bool? value);
        partial void OnIsAutoDownloadChanged();
        partial void OnIsOfficeOnlyChanging(ref bool? value);
        partial void OnIsOfficeOnlyChanged();
        partial void OnParentIdChanging(ref string value);
        partial void OnParentIdChanged();
        partial void OnDmfIdChanging(ref string value);
        partial void OnDmfIdChanged();
        partial void OnDmcIdChanging(ref string value);
        partial void OnDmcIdChanged();
        partial void OnEttIdChanging(ref string value);
        partial void OnEttIdChanged();
        partial void OnFileStatusChanging(ref string value);
        partial void OnFileStatusChanged();
        partial void OnUpdatedOnChanging(ref DateTime? value);
        partial void OnUpdatedOnChanged();
        partial void OnUpdatedByChanging(ref string value);
        partial void OnUpdatedByChanged();
        partial void OnFileTypeChanging(ref string value);
        partial void OnFileTypeChanged();
        partial void OnFileSizeChanging(ref decimal value);
        partial void OnFileSizeChanged();
        partial void OnFileVersionChanging(ref int? value);
        partial void OnFileVersionChanged();
        partial void OnDraftVersionAvailableChanging(ref bool value);
        partial void OnDraftVersionAvailableChanged();
        partial void OnShortcutAccessChanging(ref bool value);
        partial void OnShortcutAccessChanged();
        partial void OnShortcutForFolderIdChanging(ref string value);
        partial void OnShortcutForFolderIdChanged();
        partial void OnShortcutForFileIdChanging(ref string value);
        partial void OnShortcutForFileIdChanged();
        partial void OnIsNodeDisabledChanging(ref bool value);
        partial void OnIsNodeDisabledChanged();
        partial void OnVlkIdCriticalityChanging(ref string value);
        partial void OnVlkIdCriticalityChanged();
        partial void OnVlkIdStatusChanging(ref string value);
        partial void OnVlkIdStatusChanged();
        partial void OnVersionNumberChanging(ref string value);
        partial void OnVersionNumberChanged();
        partial void OnLastDraftEttIdChanging(ref string value);
        partial void OnLastDraftEttIdChanged();
        partial void OnIsControlledFolderChanging(ref bool value);
        partial void OnIsControlledFolderChanged();
        partial void OnIsInheritParentFolderSettingChanging(ref bool value);
        partial void OnIsInheritParentFolderSettingChanged();
        partial void OnIsRestrictedFolderChanging(ref bool value);
        partial void OnIsRestrictedFolderChanged();
        partial void OnDmLabelTypeIdChanging(ref int? value);
        partial void OnDmLabelTypeIdChanged();
        partial void OnDmSequenceNoChanging(ref decimal? value);
        partial void OnDmSequenceNoChanged();
        /// <summary>
        /// Called from the IsExpanded setter, only when Set reports that the value changed.
        /// </summary>
        partial void OnIsExpandedChanged();

        /// <summary>
        /// Creates a node over a new, empty entity, with dirty tracking on from the start.
        /// </summary>
        public OfficeDocManDirectoryResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
