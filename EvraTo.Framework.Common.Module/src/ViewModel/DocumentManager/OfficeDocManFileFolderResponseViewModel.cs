/*
 * Wraps one document-manager file or folder record for display in a tree or list. Each record
 * property reads from and writes to the wrapped entity, marks the wrapper dirty and notifies
 * bindings, while view-only state such as selection, expansion, tooltip, search hits and label
 * columns lives in local fields. Both constructors end in OnInitialised, which derives the display
 * text, the URL flag, the criticality colour, the readable file size and the breadcrumb collection
 * from the entity. ViewFileCommand builds a file request and hands it to DocumentFileOpener, with
 * busy state set around the call. Search hits reach the PDF processing view through
 * OpenSelectedTextViewCommand or TooltipSelectedSearchContent, and SetColumnList fills per-column
 * label cells with colours taken from a label detail list.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    using System;
    using System.IO;
    using System.Linq;
    using GalaSoft.MvvmLight.Command;
    using System.Threading.Tasks;
    using System.Globalization;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.DocumentManager.Data;
    using EvraTo.Framework.Common.Model.DocumentManager;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using System.Collections.Generic;
    using EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager;
    using EvraTo.Framework.Common.Model.Company.NodeJs;
    using EvraTo.Framework.Common.ModuleNavigation.DocumentManager;
    using EvraTo.DataServices.Shared.Enumerations.Document;

    public partial class OfficeDocManFileFolderResponseViewModel : Framework.Common.ViewModel.BaseEntityWrapper<Framework.Common.Model.DocumentManager.OfficeDocManFileFolderResponse>
    {
        /// <summary>
        /// Public callback fields that the owning view model assigns. The private Raise helpers
        /// invoke each one only when it is non-null. Cleanup sets all three back to null so this
        /// item no longer holds the owner's delegates.
        /// </summary>
        public Action OnSelectionChanged;
        /// <summary>
        /// Raised just before ViewFileAsync sets local busy state, so the owner can show its own
        /// busy indicator while the viewer opens.
        /// </summary>
        public Action OnAddIsBusyCalled;
        /// <summary>
        /// Raised last, in the finally block of ViewFileAsync, after local busy state is removed,
        /// so it fires whether opening the viewer succeeded or threw.
        /// </summary>
        public Action OnRemoveIsBusyCalled;
        private string _displayText;
        private bool _isSelected;
        private SpecialisedObservableCollection<Framework.Common.Model.DocumentManager.DocumentManagerBreadCrumbResponse> _documentFolderHierarchy;
        /// <summary>
        /// Holds the colour KPI chosen by SetVlkIdStatusColorCode. It keeps its previous value, the
        /// default for a new instance, when the criticality is blank or matches none of the three
        /// known levels.
        /// </summary>
        private Framework.Common.Model.KPI _vlkIdCriticalityColorCode;
        private bool _isExpanded;
        private bool _isLoadingOnDemand;
        private bool _isLoadOnDemandEnabled;
        /// <summary>
        /// Starts at Byte, so FileSizeUnit reports the Byte key value until SetFileSize walks it
        /// upward.
        /// </summary>
        private FileSizeUnits _fileSizeUnit = FileSizeUnits.Byte;
        /// <summary>
        /// Written directly by SetFileSize, which raises the change itself. It stays null when the
        /// entity has no file size.
        /// </summary>
        private string _convertedFileSizeDisplay;
        private bool _isVisible;
        private List<Framework.Common.Model.Marine.VoyageReporting.DocumentManagerRoleMappingDetail> _mappedRoles;
        private bool _loggedInUserHasFolderSecurity;
        /// <summary>
        /// The list of search hits. OpenTooltipSelectedSearchContentView swaps it for a copy so
        /// that bindings refresh.
        /// </summary>
        private List<string> _searchedContent;
        private string _searchedContentToDisplay;
        private string _tooltipSelectedSearchContent;
        private bool _isTooltipOpen;
        private decimal? _matchingScore;
        private bool _isUrl;
        private SpecialisedObservableCollection<LabelsAdditionalColumn> _columns;
        /// <summary>
        /// Both command fields are created lazily on the first read of their properties. Cleanup
        /// nulls only the view command, so the next read after Cleanup builds a fresh one.
        /// </summary>
        private RelayCommand _viewFileCommand;
        private RelayCommand<OfficeDocManFileFolderResponseViewModel> _openSelectedTextViewCommand;

        /// <summary>
        /// Gets the underlying Document Id. This can be null.
        /// </summary>
        public string DmId
        {
            // With no wrapped entity, the getter yields null and the setter below does nothing,
            // not even a change notification.
            get { return Entity != null ? Entity.DmId : null; }
            set
            {
                if (Entity != null)
                {
                    // The changing hook receives the value by ref and may replace it, so the
                    // comparison and the store below use the possibly altered value.
                    OnDmIdChanging(ref value);
                    // object.Equals compares the stored and incoming values, so nulls and boxed
                    // value types compare by value. Only a real change marks the wrapper dirty and
                    // runs the changed hook.
                    if (!object.Equals(Entity.DmId, value))
                    {
                        Entity.DmId = value;
                        // Called before the changed hook, so the hook runs after the dirty
                        // bookkeeping has been done.
                        this.AddConditionalIsDirty();
                        this.OnDmIdChanged();
                    }
                    // The notification is raised even when the value was equal, so every
                    // assignment through this setter refreshes bindings once an entity exists.
                    this.RaisePropertyChanged(() => this.DmId);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Folder Name. This can be null.
        /// </summary>
        public string FolderName
        {
            // OnInitialised uses this as the display text when FileName is null or whitespace,
            // which is how a row without a file name gets its label.
            get { return Entity != null ? Entity.FolderName : null; }
            set
            {
                if (Entity != null)
                {
                    OnFolderNameChanging(ref value);
                    if (!object.Equals(Entity.FolderName, value))
                    {
                        Entity.FolderName = value;
                        this.AddConditionalIsDirty();
                        this.OnFolderNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.FolderName);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Folder File Name. This can be null.
        /// </summary>
        public string FolderFileName
        {
            // ViewFileAsync copies this value into the file request, reading it from Entity
            // directly rather than through this property.
            get { return Entity != null ? Entity.FolderFileName : null; }
            set
            {
                if (Entity != null)
                {
                    OnFolderFileNameChanging(ref value);
                    if (!object.Equals(Entity.FolderFileName, value))
                    {
                        Entity.FolderFileName = value;
                        this.AddConditionalIsDirty();
                        this.OnFolderFileNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.FolderFileName);
                }
            }
        }

        /// <summary>
        /// Gets the underlying File Name. This can be null.
        /// </summary>
        public string FileName
        {
            // Drives DisplayText during OnInitialised. Through its extension it also decides
            // whether OpenSelectedTextView navigates and which name that view receives.
            get { return Entity != null ? Entity.FileName : null; }
            set
            {
                if (Entity != null)
                {
                    OnFileNameChanging(ref value);
                    if (!object.Equals(Entity.FileName, value))
                    {
                        Entity.FileName = value;
                        this.AddConditionalIsDirty();
                        this.OnFileNameChanged();
                    }
                    this.RaisePropertyChanged(() => this.FileName);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Is Auto Download. This can be null.
        /// </summary>
        public bool? IsAutoDownload
        {
            get { return Entity != null ? Entity.IsAutoDownload : null; }
            set
            {
                if (Entity != null)
                {
                    OnIsAutoDownloadChanging(ref value);
                    if (!object.Equals(Entity.IsAutoDownload, value))
                    {
                        Entity.IsAutoDownload = value;
                        this.AddConditionalIsDirty();
                        this.OnIsAutoDownloadChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsAutoDownload);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Parent Id. This can be null.
        /// </summary>
        public string ParentId
        {
            get { return Entity != null ? Entity.ParentId : null; }
            set
            {
                if (Entity != null)
                {
                    OnParentIdChanging(ref value);
                    if (!object.Equals(Entity.ParentId, value))
                    {
                        Entity.ParentId = value;
                        this.AddConditionalIsDirty();
                        this.OnParentIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.ParentId);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Dmf Id. This can be null.
        /// </summary>
        public string DmfId
        {
            // IsFile is true exactly when this value is not null or whitespace, so it decides
            // whether ViewFileCommand can run. It is also sent in the viewer request and in the
            // PDF navigation parameter.
            get { return Entity != null ? Entity.DmfId : null; }
            set
            {
                if (Entity != null)
                {
                    OnDmfIdChanging(ref value);
                    if (!object.Equals(Entity.DmfId, value))
                    {
                        Entity.DmfId = value;
                        this.AddConditionalIsDirty();
                        this.OnDmfIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.DmfId);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Dmc Id. This can be null.
        /// </summary>
        public string DmcId
        {
            // Copied into both the viewer request and the PDF navigation parameter, together with
            // EttId and VersionNumber.
            get { return Entity != null ? Entity.DmcId : null; }
            set
            {
                if (Entity != null)
                {
                    OnDmcIdChanging(ref value);
                    if (!object.Equals(Entity.DmcId, value))
                    {
                        Entity.DmcId = value;
                        this.AddConditionalIsDirty();
                        this.OnDmcIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.DmcId);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Ett Id. This can be null.
        /// </summary>
        public string EttId
        {
            get { return Entity != null ? Entity.EttId : null; }
            set
            {
                if (Entity != null)
                {
                    OnEttIdChanging(ref value);
                    if (!object.Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        this.AddConditionalIsDirty();
                        this.OnEttIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.EttId);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Status. This can be null.
        /// </summary>
        public string VlkIdStatus
        {
            get { return Entity != null ? Entity.VlkIdStatus : null; }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdStatusChanging(ref value);
                    if (!object.Equals(Entity.VlkIdStatus, value))
                    {
                        Entity.VlkIdStatus = value;
                        this.AddConditionalIsDirty();
                        this.OnVlkIdStatusChanged();
                    }
                    this.RaisePropertyChanged(() => this.VlkIdStatus);
                }
            }
        }

        /// <summary>
        /// Gets the underlying File Status. This can be null.
        /// </summary>
        public string FileStatus
        {
            get { return Entity != null ? Entity.FileStatus : null; }
            set
            {
                if (Entity != null)
                {
                    OnFileStatusChanging(ref value);
                    if (!object.Equals(Entity.FileStatus, value))
                    {
                        Entity.FileStatus = value;
                        this.AddConditionalIsDirty();
                        this.OnFileStatusChanged();
                    }
                    this.RaisePropertyChanged(() => this.FileStatus);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Updated On. This can be null.
        /// </summary>
        public DateTime? UpdatedOn
        {
            get { return Entity != null ? Entity.UpdatedOn : null; }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedOnChanging(ref value);
                    if (!object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        this.AddConditionalIsDirty();
                        this.OnUpdatedOnChanged();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Updated On Utc. This can be null.
        /// </summary>
        public DateTime? UpdatedOnUtc
        {
            get { return Entity != null ? Entity.UpdatedOnUtc : null; }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedOnUtcChanging(ref value);
                    if (!object.Equals(Entity.UpdatedOnUtc, value))
                    {
                        Entity.UpdatedOnUtc = value;
                        this.AddConditionalIsDirty();
                        this.OnUpdatedOnUtcChanged();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedOnUtc);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Updated By. This can be null.
        /// </summary>
        public string UpdatedBy
        {
            get { return Entity != null ? Entity.UpdatedBy : null; }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedByChanging(ref value);
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
                        this.OnUpdatedByChanged();
                    }
                    this.RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        /// <summary>
        /// Gets the underlying File Type. This can be null.
        /// </summary>
        public string FileType
        {
            // OnInitialised sets IsUrl only when this equals ".url" exactly, which is a
            // case-sensitive match. ViewFileAsync passes the entity's value into the request.
            get { return Entity != null ? Entity.FileType : null; }
            set
            {
                if (Entity != null)
                {
                    OnFileTypeChanging(ref value);
                    if (!object.Equals(Entity.FileType, value))
                    {
                        Entity.FileType = value;
                        this.AddConditionalIsDirty();
                        this.OnFileTypeChanged();
                    }
                    this.RaisePropertyChanged(() => this.FileType);
                }
            }
        }

        /// <summary>
        /// Gets the underlying File Size. This can be null.
        /// </summary>
        public decimal? FileSize
        {
            // Read by SetFileSize during OnInitialised to build ConvertedFileSizeDisplay; a null
            // size leaves that display unset.
            get { return Entity != null ? Entity.FileSize : null; }
            set
            {
                if (Entity != null)
                {
                    OnFileSizeChanging(ref value);
                    if (!object.Equals(Entity.FileSize, value))
                    {
                        Entity.FileSize = value;
                        this.AddConditionalIsDirty();
                        this.OnFileSizeChanged();
                    }
                    this.RaisePropertyChanged(() => this.FileSize);
                }
            }
        }

        /// <summary>
        /// Gets the underlying File Version. This can be null.
        /// </summary>
        public int? FileVersion
        {
            get { return Entity != null ? Entity.FileVersion : null; }
            set
            {
                if (Entity != null)
                {
                    OnFileVersionChanging(ref value);
                    if (!object.Equals(Entity.FileVersion, value))
                    {
                        Entity.FileVersion = value;
                        this.AddConditionalIsDirty();
                        this.OnFileVersionChanged();
                    }
                    this.RaisePropertyChanged(() => this.FileVersion);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Vlk Id Criticality. This can be null.
        /// </summary>
        public string VlkIdCriticality
        {
            // During OnInitialised, SetVlkIdStatusColorCode maps this value to
            // VlkIdCriticalityColorCode by comparing it with the key values of the low, medium and
            // high criticality levels.
            get { return Entity != null ? Entity.VlkIdCriticality : null; }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdCriticalityChanging(ref value);
                    if (!object.Equals(Entity.VlkIdCriticality, value))
                    {
                        Entity.VlkIdCriticality = value;
                        this.AddConditionalIsDirty();
                        this.OnVlkIdCriticalityChanged();
                    }
                    this.RaisePropertyChanged(() => this.VlkIdCriticality);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Version Number. This can be null.
        /// </summary>
        public string VersionNumber
        {
            // Sent as VersionNumber in the viewer request and as FileVersionNumber in the PDF
            // navigation parameter. FileVersion is used by neither.
            get { return Entity != null ? Entity.VersionNumber : null; }
            set
            {
                if (Entity != null)
                {
                    OnVersionNumberChanging(ref value);
                    if (!object.Equals(Entity.VersionNumber, value))
                    {
                        Entity.VersionNumber = value;
                        this.AddConditionalIsDirty();
                        this.OnVersionNumberChanged();
                    }
                    this.RaisePropertyChanged(() => this.VersionNumber);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Is Applicable For All Users. This can be null.
        /// </summary>
        public bool? IsApplicableForAllUsers
        {
            get { return Entity != null ? Entity.IsApplicableForAllUsers : null; }
            set
            {
                if (Entity != null)
                {
                    OnIsApplicableForAllUsersChanging(ref value);
                    if (!object.Equals(Entity.IsApplicableForAllUsers, value))
                    {
                        Entity.IsApplicableForAllUsers = value;
                        this.AddConditionalIsDirty();
                        this.OnIsApplicableForAllUsersChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsApplicableForAllUsers);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Is Folder. This can be null.
        /// </summary>
        public bool IsFolder
        {
            // The conditional operator binds more loosely than ??, so the coalescing applies only
            // to the else branch, and a missing entity yields false.
            get { return Entity != null ? Entity.IsFolder : (bool?)null ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsFolderChanging(ref value);
                    if (!object.Equals(Entity.IsFolder, value))
                    {
                        Entity.IsFolder = value;
                        this.AddConditionalIsDirty();
                        this.OnIsFolderChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsFolder);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Is Controlled Folder. This can be null.
        /// </summary>
        public bool IsControlledFolder
        {
            // Has the same false fallback as IsFolder. ViewFileAsync hands this flag to
            // DocumentFileOpener along with the request.
            get { return Entity != null ? Entity.IsControlledFolder : (bool?)null ?? default(bool); }
            set
            {
                if (Entity != null)
                {
                    OnIsControlledFolderChanging(ref value);
                    if (!object.Equals(Entity.IsControlledFolder, value))
                    {
                        Entity.IsControlledFolder = value;
                        this.AddConditionalIsDirty();
                        this.OnIsControlledFolderChanged();
                    }
                    this.RaisePropertyChanged(() => this.IsControlledFolder);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Criticality. This can be null.
        /// </summary>
        public string Criticality
        {
            get { return Entity != null ? Entity.Criticality : null; }
            set
            {
                if (Entity != null)
                {
                    // This property's hooks are OnIsCriticalityChanging and
                    // OnIsCriticalityChanged. It is separate from VlkIdCriticality, which alone
                    // drives the colour code.
                    OnIsCriticalityChanging(ref value);
                    if (!object.Equals(Entity.Criticality, value))
                    {
                        Entity.Criticality = value;
                        this.AddConditionalIsDirty();
                        this.OnIsCriticalityChanged();
                    }
                    this.RaisePropertyChanged(() => this.Criticality);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Dat Id. This can be null.
        /// </summary>
        public string DatId
        {
            // Sent in the viewer request only; the PDF navigation parameter does not carry it.
            get { return Entity != null ? Entity.DatId : null; }
            set
            {
                if (Entity != null)
                {
                    OnDatIdChanging(ref value);
                    if (!object.Equals(Entity.DatId, value))
                    {
                        Entity.DatId = value;
                        this.AddConditionalIsDirty();
                        this.OnDatIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.DatId);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Notes. This can be null.
        /// </summary>
        public string Notes
        {
            get { return Entity != null ? Entity.Notes : null; }
            set
            {
                if (Entity != null)
                {
                    OnNotesChanging(ref value);
                    if (!object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        this.AddConditionalIsDirty();
                        this.OnNotesChanged();
                    }
                    this.RaisePropertyChanged(() => this.Notes);
                }
            }
        }

        /// <summary>
        /// Gets the underlying Dmf Doc Ref No. This can be null.
        /// </summary>
        public string DmfDocRefNo
        {
            get { return Entity != null ? Entity.DmfDocRefNo : null; }
            set
            {
                if (Entity != null)
                {
                    OnDmfDocRefNoChanging(ref value);
                    if (!object.Equals(Entity.DmfDocRefNo, value))
                    {
                        Entity.DmfDocRefNo = value;
                        this.AddConditionalIsDirty();
                        this.OnDmfDocRefNoChanged();
                    }
                    this.RaisePropertyChanged(() => this.DmfDocRefNo);
                }
            }
        }

        /// <summary>
        /// Gets or sets the Display text.
        /// </summary>
        public string DisplayText
        {
            get
            {
                return this._displayText;
            }
            set
            {
                // Set raises PropertyChanged only when the string actually differs. OnInitialised
                // assigns it from FileName or FolderName.
                this.Set(() => this.DisplayText, ref this._displayText, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IsSelected"/> is selected.
        /// </summary>
        /// <value>
        ///  <c>true</c> if selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected
        {
            get
            {
                return this._isSelected;
            }

            set
            {
                // Set returns true only on a real change, so OnIsSelectedChanged runs only then.
                // ChangeSelection writes the field directly and skips that call.
                if (this.Set(() => this.IsSelected, ref this._isSelected, value))
                {
                    this.OnIsSelectedChanged();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is file.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is file; otherwise, <c>false</c>.
        /// </value>
        public bool IsFile
        {
            get
            {
                // A DmfId that is only whitespace counts as no file, so CanViewFile treats such a
                // row like a folder.
                return !string.IsNullOrWhiteSpace(this.DmfId);
            }
        }

        /// <summary>
        /// Gets or sets the Document Folder Hierarchy.
        /// </summary>
        public SpecialisedObservableCollection<Framework.Common.Model.DocumentManager.DocumentManagerBreadCrumbResponse> DocumentFolderHierarchy
        {
            get
            {
                return this._documentFolderHierarchy;
            }

            set
            {
                // Filled by SetFileHierarchy. Cleanup calls Cleanup on this collection and then
                // drops it.
                this.Set(() => this.DocumentFolderHierarchy, ref this._documentFolderHierarchy, value);
            }
        }

        /// <summary>
        /// Gets the color code of  Vlk Id Criticality of the document.
        /// </summary>
        public Framework.Common.Model.KPI VlkIdCriticalityColorCode
        {
            get
            {
                // Read-only. SetVlkIdStatusColorCode writes the backing field without raising
                // PropertyChanged, so a binding picks up a new colour only when it reads the
                // property again.
                return this._vlkIdCriticalityColorCode;
            }
        }

        /// <summary>
        /// Gets or sets the is node expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return this._isExpanded;
            }
            set
            {
                this.Set(() => this.IsExpanded, ref this._isExpanded, value);
            }
        }

        /// <summary>
        /// Get or sets whether the load on demand is executing or not.
        /// </summary>
        public bool IsLoadingOnDemand
        {
            get
            {
                return this._isLoadingOnDemand;
            }
            set
            {
                this.Set(() => this.IsLoadingOnDemand, ref this._isLoadingOnDemand, value);
            }
        }

        /// <summary>
        /// Get or sets whether the load on demand is enable or not.
        /// </summary>
        public bool IsLoadOnDemandEnabled
        {
            get
            {
                return this._isLoadOnDemandEnabled;
            }
            set
            {
                this.Set(() => this.IsLoadOnDemandEnabled, ref this._isLoadOnDemandEnabled, value);
            }
        }

        /// <summary>
        /// Gets the file size unit.
        /// </summary>
        public string FileSizeUnit
        {
            get
            {
                // Converts the current unit enum to its key string. SetFileSize raises the change
                // for this property before it composes the display text from it.
                return _fileSizeUnit.GetKeyValue();
            }
        }

        /// <summary>
        /// Gets the converted file size display.
        /// </summary>
        public string ConvertedFileSizeDisplay
        {
            get
            {
                return _convertedFileSizeDisplay;
            }
            set
            {
                Set(() => ConvertedFileSizeDisplay, ref _convertedFileSizeDisplay, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return this._isVisible;
            }
            set
            {
                this.Set(() => this.IsVisible, ref this._isVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets the mapped roles of the document folder.
        /// </summary>
        public List<Framework.Common.Model.Marine.VoyageReporting.DocumentManagerRoleMappingDetail> MappedRoles
        {
            get
            {
                return this._mappedRoles;
            }
            set
            {
                this.Set(() => this.MappedRoles, ref this._mappedRoles, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether logged in USER has folder security OR not.
        /// </summary>
        public bool LoggedInUserHasFolderSecurity
        {
            get
            {
                return this._loggedInUserHasFolderSecurity;
            }
            set
            {
                this.Set(() => this.LoggedInUserHasFolderSecurity, ref this._loggedInUserHasFolderSecurity, value);
            }
        }

        /// <summary>
        /// Gets or sets the searched content.
        /// </summary>
        public List<string> SearchedContent
        {
            get
            {
                return this._searchedContent;
            }
            set
            {
                this.Set(() => this.SearchedContent, ref this._searchedContent, value);
            }
        }

        /// <summary>
        /// Used as the PDF search text when TooltipSelectedSearchContent is null or whitespace.
        /// </summary>
        public string SearchedContentToDisplay
        {
            get
            {
                return _searchedContentToDisplay;
            }
            set
            {
                Set(() => SearchedContentToDisplay, ref _searchedContentToDisplay, value);
            }
        }

        /// <summary>
        /// Gets or sets the tooltip selected search content.
        /// </summary>
        public string TooltipSelectedSearchContent
        {
            get
            {
                return this._tooltipSelectedSearchContent;
            }
            set
            {
                // Only a real change opens the view. OpenSelectedTextView later sets this back to
                // null, which re-enters the setter, but the open method ignores a blank value, so
                // the reset does not navigate again.
                if (this.Set(() => this.TooltipSelectedSearchContent, ref this._tooltipSelectedSearchContent, value))
                {
                    this.OpenTooltipSelectedSearchContentView(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is tooltip open.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is tooltip open; otherwise, <c>false</c>.
        /// </value>
        public bool IsTooltipOpen
        {
            get
            {
                return this._isTooltipOpen;
            }
            set
            {
                this.Set(() => this.IsTooltipOpen, ref this._isTooltipOpen, value);
            }
        }

        /// <summary>
        /// Gets or sets the matching score.
        /// </summary>
        public decimal? MatchingScore
        {
            get
            {
                return this._matchingScore;
            }
            set
            {
                this.Set(() => this.MatchingScore, ref this._matchingScore, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is url.
        /// </summary>
        public bool IsUrl
        {
            get
            {
                return this._isUrl;
            }
            set
            {
                this.Set(() => this.IsUrl, ref this._isUrl, value);
            }
        }

        /// <summary>
        /// Gets or sets the columns.
        /// </summary>
        public SpecialisedObservableCollection<LabelsAdditionalColumn> Columns
        {
            get
            {
                return this._columns;
            }
            set
            {
                this.Set(() => this.Columns, ref this._columns, value);
            }
        }

        /// <summary>
        /// View file command.
        /// </summary>
        public RelayCommand ViewFileCommand
        {
            get
            {
                // Built on first read and reused. CanViewFile gates execution, so folders and rows
                // without an entity cannot open the viewer.
                return this._viewFileCommand ?? (this._viewFileCommand = new RelayCommand(
                                   () => this.ViewFile(),
                                   () => this.CanViewFile()));
            }
        }

        /// <summary>
        /// Opens the selected text view command.
        /// </summary>
        public RelayCommand<OfficeDocManFileFolderResponseViewModel> OpenSelectedTextViewCommand
        {
            get
            {
                // The command parameter is the row to open, which may differ from this instance.
                // The can-execute check repeats the guard inside OpenSelectedTextView.
                return this._openSelectedTextViewCommand ?? (this._openSelectedTextViewCommand = new RelayCommand<OfficeDocManFileFolderResponseViewModel>(
                                   file => this.OpenSelectedTextView(file),
                                   file => this.CanOpenSelectedTextView(file)));
            }
        }

        #region Initialization.

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeDocManFileFolderResponseViewModel"/> class.
        /// </summary>
        public OfficeDocManFileFolderResponseViewModel(Framework.Common.Model.DocumentManager.OfficeDocManFileFolderResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Wraps an existing entity; the third base argument is false here and true in the
            // constructor that creates a fresh entity. Display values are then derived from the
            // entity's current contents.
            this.OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeDocManFileFolderResponseViewModel"/> class.
        /// </summary>
        public OfficeDocManFileFolderResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new Framework.Common.Model.DocumentManager.OfficeDocManFileFolderResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so any values it puts on the new empty entity
            // are seen when display values are derived.
            this.OnCreated();
            this.OnInitialised();
        }
        /// <summary>
        /// On the initialised.
        /// </summary>
        public void OnInitialised()
        {

            // A non-blank FileName wins. Otherwise FolderName is used even if it is also null,
            // which leaves DisplayText null.
            this.DisplayText = !string.IsNullOrWhiteSpace(this.FileName) ? this.FileName : this.FolderName;
            // IsUrl is only switched on here and never off, so a later OnInitialised call after
            // FileType changes does not clear it.
            if (!string.IsNullOrWhiteSpace(this.FileType) && this.FileType == ".url")
                this.IsUrl = true;
            SetVlkIdStatusColorCode();
            // SetFileSize and SetFileHierarchy act only when the entity carries a size or a
            // non-empty hierarchy; otherwise they leave earlier values in place.
            this.SetFileSize();
            this.SetFileHierarchy();
        }

        /// <summary>
        /// Used to set color to the VlkIdCriticality.
        /// </summary>
        public void SetVlkIdStatusColorCode()
        {
            // A blank criticality skips the mapping and leaves the colour as it was.
            if (!string.IsNullOrWhiteSpace(this.VlkIdCriticality))
            {
                // Each comparison is an ordinal, case-sensitive string match against a level's key
                // value. For example, the Medium key value gives KPI.Warning, and any value
                // matching none of the three leaves the colour unchanged.
                if (this.VlkIdCriticality == DocumentManagerFileCriticality.Low.GetKeyValue())
                    this._vlkIdCriticalityColorCode = Framework.Common.Model.KPI.Success;
                else if (this.VlkIdCriticality == DocumentManagerFileCriticality.Medium.GetKeyValue())
                    this._vlkIdCriticalityColorCode = Framework.Common.Model.KPI.Warning;
                else if (this.VlkIdCriticality == DocumentManagerFileCriticality.High.GetKeyValue())
                    this._vlkIdCriticalityColorCode = Framework.Common.Model.KPI.Critical;
            }
            
        }

        /// <summary>
        /// Observers the selection started.
        /// </summary>
        private void RaiseOnSelectionChanged()
        {
            if (this.OnSelectionChanged != null)
            {
                this.OnSelectionChanged();
            }
        }

        /// <summary>
        /// Called when [add is busy called].
        /// </summary>
        private void RaiseOnAddIsBusyCalled()
        {
            if (this.OnAddIsBusyCalled != null)
            {
                this.OnAddIsBusyCalled();
            }
        }

        /// <summary>
        /// Called when [remove is busy called].
        /// </summary>
        private void RaiseOnRemoveIsBusyCalled()
        {
            if (this.OnRemoveIsBusyCalled != null)
            {
                this.OnRemoveIsBusyCalled();
            }
        }

        /// <summary>
        /// Changes the selection.
        /// </summary>
        public void ChangeSelection(bool isSelected)
        {
            // Writes the backing field and raises the notification unconditionally, bypassing Set.
            // OnIsSelectedChanged does not run, and bindings are notified even if the value is
            // unchanged.
            this._isSelected = isSelected;
            RaisePropertyChanged(() => IsSelected);
        }

        /// <summary>
        /// Sets the file size.
        /// </summary>
        private void SetFileSize()
        {
            // A null size leaves both the unit and the display untouched.
            if (this.FileSize.HasValue)
            {
                decimal fileSize = this.FileSize.Value;
                // Resetting to Byte first makes a repeated call start its walk from the raw byte
                // count rather than from a previously reached unit.
                this._fileSizeUnit = FileSizeUnits.Byte;

                // Divides by 1024 while the value is strictly above 1024, stopping at ExaBytes.
                // Example: 5,242,880 bytes becomes 5120 KiloByte, then 5 MegaByte, shown as "5.00"
                // plus the MegaByte key value. Exactly 1024 bytes stays as "1,024.00" in Byte.
                while (fileSize > 1024 && this._fileSizeUnit != FileSizeUnits.ExaBytes)
                {
                    fileSize = this.ConvertToUpperFileSizeUnit(fileSize);
                    this._fileSizeUnit = this.GetUpperFileSizeUnit(this._fileSizeUnit);
                }

                // Raised once the final unit is known; the display text built next reads
                // FileSizeUnit.
                this.RaisePropertyChanged(() => FileSizeUnit);

                // The fixed en-US culture gives a comma thousands separator and a dot decimal
                // point whatever the user's culture, and N2 always shows two decimals.
                this._convertedFileSizeDisplay = fileSize.ToString("N2", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + " " + this.FileSizeUnit;
                this.RaisePropertyChanged(() => this.ConvertedFileSizeDisplay);
            }
        }

        /// <summary>
        /// Converts the size of to upper file.
        /// </summary>
        private decimal ConvertToUpperFileSizeUnit(decimal fileSize)
        {
            // Decimal division keeps the fraction, so 1536 / 1024 gives 1.5.
            return fileSize / 1024;
        }

        /// <summary>
        /// Gets the upper file size unit.
        /// </summary>
        private FileSizeUnits GetUpperFileSizeUnit(FileSizeUnits source)
        {
            // Each unit steps to the next larger one, and ExaBytes maps to itself. The loop in
            // SetFileSize also stops at ExaBytes, so the walk ends there.
            switch (source)
            {
                case FileSizeUnits.Byte:
                    return FileSizeUnits.KiloByte;
                case FileSizeUnits.KiloByte:
                    return FileSizeUnits.MegaByte;
                case FileSizeUnits.MegaByte:
                    return FileSizeUnits.GigaByte;
                case FileSizeUnits.GigaByte:
                    return FileSizeUnits.TeraByte;
                case FileSizeUnits.TeraByte:
                    return FileSizeUnits.PetaByte;
                case FileSizeUnits.PetaByte:
                    return FileSizeUnits.ExaBytes;
                case FileSizeUnits.ExaBytes:
                    return FileSizeUnits.ExaBytes;
                default:
                    return source;
            }
        }

        /// <summary>
        /// Sets the file hierarchy.
        /// </summary>
        private void SetFileHierarchy()
        {
            // Only a non-empty entity hierarchy replaces the collection. A null or empty one
            // leaves DocumentFolderHierarchy as it was, which is null for a new instance.
            if (Entity != null && Entity.FolderHierarchy != null && Entity.FolderHierarchy.Any())
            {
                // The new collection is built from the entity's breadcrumb items under this view
                // model's navigation context.
                this.DocumentFolderHierarchy = new SpecialisedObservableCollection<Framework.Common.Model.DocumentManager.DocumentManagerBreadCrumbResponse>(this.NavigationContext, Entity.FolderHierarchy);
            }
        }
        #region Commands.

        private void ViewFile()
        {
            // The task is discarded, so the command returns at once. Busy state is handled inside
            // ViewFileAsync, and an exception there stays on the discarded task instead of
            // reaching the command caller.
            _ = this.ViewFileAsync();
        }

        /// <summary>
        /// Only files open; folders don't.
        /// </summary>
        private bool CanViewFile()
        {
            // Requires both an entity and a non-blank DmfId.
            return this.Entity != null && this.IsFile;
        }

        /// <summary>
        /// The searched text opens for a file whose name has an extension.
        /// </summary>
        private bool CanOpenSelectedTextView(OfficeDocManFileFolderResponseViewModel file)
        {
            // Any extension enables the command, while OpenSelectedTextView acts only for the pdf
            // extension.
            return file != null && !string.IsNullOrWhiteSpace(file.FileName) && !string.IsNullOrWhiteSpace(Path.GetExtension(file.FileName));
        }

        /// <summary>
        /// Views the file.
        /// </summary>
        private async Task ViewFileAsync()
        {
            // The external busy callback is raised before the local busy flag is set. The two are
            // paired with their removal counterparts once the viewer call ends.
            this.RaiseOnAddIsBusyCalled();
            this.AddIsBusy();
            // The request takes some values from the wrapper properties and some from Entity
            // directly, and it is built before the try block.
            var fileDetails = new DocumentManagerFileCommentRequest
            {
                EttId = this.EttId,
                FileType = this.Entity.FileType,
                DmcId = this.DmcId,
                FolderFileName = this.Entity.FolderFileName,
                VersionNumber = this.VersionNumber,
                DmfId = this.DmfId,
                DatId = this.DatId
            };
            try
            {
                // IsControlledFolder travels with the request, and DocumentFileOpener decides how
                // it affects opening.
                var fileOpener = new DocumentFileOpener(NavigationContext, fileDetails, this.IsControlledFolder);
                // Awaited inside the try block, so the finally block runs only after the viewer
                // call has completed or failed.
                await fileOpener.OpenDocumentViewer();
            }
            finally
            {
                // Running these in finally clears the local and the external busy state even when
                // opening the viewer throws.
                this.RemoveIsBusy();
                this.RaiseOnRemoveIsBusyCalled();
            }
        }

        private void OpenTooltipSelectedSearchContentView(string tooltipSelectedText)
        {
            // A null or whitespace selection does nothing, which lets the reset to null in
            // OpenSelectedTextView pass through harmlessly.
            if (!string.IsNullOrWhiteSpace(tooltipSelectedText))
            {
                // Closes the tooltip before navigating away from it.
                IsTooltipOpen = false;
                // Opens the view for this row itself. The selected tooltip text becomes the PDF
                // search text because it was stored in the property before this call.
                this.OpenSelectedTextView(this);
                // Taking a copy, clearing the property to null and then assigning the copy makes
                // Set see two real changes, so bindings on SearchedContent rebuild even though the
                // contents are the same.
                var searchedText = this.SearchedContent.ToList();
                this.SearchedContent = null;
                this.SearchedContent = searchedText;
            }
        }

        /// <summary>
        /// Opens the selected text view.
        /// </summary>
        private void OpenSelectedTextView(OfficeDocManFileFolderResponseViewModel file)
        {
            if (file != null && !string.IsNullOrWhiteSpace(file.FileName) && !string.IsNullOrWhiteSpace(Path.GetExtension(file.FileName)))
            {
                // Path.GetExtension returns the extension with its leading dot; for "Manual.PDF"
                // it gives ".PDF", which ToLower turns into ".pdf" before the comparison.
                string fileType = Path.GetExtension(file.FileName);
                // Any other extension falls through with no navigation and leaves
                // TooltipSelectedSearchContent unchanged.
                if (fileType.ToLower() == DocumentFileType.pdf.GetKeyValue())
                {
                    // The tooltip selection takes priority as search text; without one, the
                    // general SearchedContentToDisplay is used.
                    var documentParameter = new DocumentManagerParameter()
                    {
                        EttId = file.EttId,
                        DmcId = file.DmcId,
                        FileName = GetFileNameWithoutExtension(file.FileName),
                        FileVersionNumber = file.VersionNumber,
                        FileType = fileType,
                        DMFId = file.DmfId,
                        SearchText = !string.IsNullOrWhiteSpace(file.TooltipSelectedSearchContent) ? file.TooltipSelectedSearchContent : file.SearchedContentToDisplay
                    };
                    VMService.ModuleNavigationService.DocumentManager.NavigateToPdfDocumentProcessingView(this.NavigationContext, documentParameter);
                    // Cleared after navigating, so choosing the same tooltip text again is seen as
                    // a change by the setter.
                    file.TooltipSelectedSearchContent = null;
                }
            }
        }

        private string GetFileNameWithoutExtension(string fileName)
        {
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                // Gathers the key value of every DocumentFileType member as the set of extensions
                // that may be stripped.
                var names = EnumsHelper.GetValues<DocumentFileType>().ToList();
                List<string> extensions = new List<string>();
                foreach (var enumValue in names)
                {
                    extensions.Add(enumValue.GetKeyValue());
                }
                // Takes the text from the last dot, dot included. A name without a dot gets an
                // empty extension and comes back unchanged.
                var fileExtension = fileName.Contains(".") ? fileName.Substring(fileName.LastIndexOf('.')) : string.Empty;
                // A known extension is stripped regardless of case. For "Manual.v2.PDF" the
                // extension is ".PDF"; if that equals a key value ignoring case, the result is
                // "Manual.v2", and otherwise the full name is kept.
                if (!string.IsNullOrWhiteSpace(fileExtension) && extensions.Any(ext => ext.Equals(fileExtension, StringComparison.OrdinalIgnoreCase)))
                {
                    return fileName.Substring(0, fileName.LastIndexOf('.'));
                }
            }
            // Null, blank, dotless and unknown-extension names are returned as given.
            return fileName;
        }

        /// <summary>
        /// Sets the column list.
        /// </summary>
        /// <param name="columnList">The column list.</param>
        /// <param name="matchedDocument"></param>
        /// <param name="labelDetailsList"></param>
        public void SetColumnList(
            SpecialisedObservableCollection<LabelsAdditionalColumn> columnList,
            VettingDocumentMetaDataResponse matchedDocument,
            List<SearchLabelResponseDto> labelDetailsList)
        {
            // A null or empty column list leaves the current Columns untouched, including their
            // cell values.
            if (columnList != null && columnList.Any())
            {
                // The previous collection is cleaned up before it is replaced.
                this.Columns?.Cleanup();
                // Each column is copied into a new LabelsAdditionalColumn carrying only
                // identifier, subcategory, header and template, so the cell data set below belongs
                // to this row and does not touch the caller's columns.
                this.Columns = new SpecialisedObservableCollection<LabelsAdditionalColumn>(this.NavigationContext, columnList.Select(x => new LabelsAdditionalColumn(this.NavigationContext)
                {
                    Identifier = x.Identifier,
                    SubCategoryId = x.SubCategoryId,
                    SubCategoryName = x.SubCategoryName,
                    Header = x.Header,
                    ContentTemplate = x.ContentTemplate
                }));
                // Without labels on the matched document, the fresh columns keep their default
                // cell values.
                if (matchedDocument != null && matchedDocument.labels != null && matchedDocument.labels.Any())
                {
                    foreach (var item in this.Columns)
                    {
                        List<LabelMetaDataDetails> labelCellValue = new List<LabelMetaDataDetails>();
                        // A label goes to a column when its key equals the column's
                        // SubCategoryName exactly, so one key can yield several labels.
                        var customlabelList = matchedDocument.labels.Where(x => x.key == item.SubCategoryName);
                        // Each cell entry's LabelName is the label's value, tagged with the
                        // column's subcategory name.
                        labelCellValue.AddRange(customlabelList.Select(x => new LabelMetaDataDetails
                        {
                            LabelName = x.value,
                            SubCategoryName = item.SubCategoryName
                        }));
                        foreach (var label in labelCellValue)
                        {
                            // Styling is looked up by label name, and when several details share a
                            // name, the first one wins.
                            if (labelDetailsList != null && labelDetailsList.Any(l => l.LabelName == label.LabelName))
                            {
                                // FirstOrDefault finds an entry here because the Any check above
                                // has already confirmed a match.
                                SearchLabelResponseDto tags = labelDetailsList.FirstOrDefault(l => l.LabelName == label.LabelName);
                                if (tags.Tags != null && tags.Tags.Any())
                                {
                                    // Tag keys are matched exactly and case-sensitively. The first
                                    // tag with a given key supplies that colour, and an absent key
                                    // leaves that colour unset on the label.
                                    if (tags.Tags.Any(t => t.key == "BGCOLOR"))
                                    {
                                        label.LabelBackgroundColor = tags.Tags.FirstOrDefault(t => t.key == "BGCOLOR").value;
                                    }
                                    if (tags.Tags.Any(t => t.key == "FGCOLOR"))
                                    {
                                        label.LabelForegroundColor = tags.Tags.FirstOrDefault(t => t.key == "FGCOLOR").value;
                                    }
                                    if (tags.Tags.Any(t => t.key == "OUTLINECOLOR"))
                                    {
                                        label.LabelOutlineColor = tags.Tags.FirstOrDefault(t => t.key == "OUTLINECOLOR").value;
                                    }
                                }
                            }
                        }
                        // Example: labels Type=Oil and Type=Gas with a column whose
                        // SubCategoryName is Type give a CellValue of two entries, Count 2 and
                        // FirstLabel Oil. A column with no matching labels gets an empty list,
                        // Count 0 and a null FirstLabel.
                        item.CellValue = labelCellValue;
                        item.Count = labelCellValue.Count;
                        item.FirstLabel = labelCellValue.FirstOrDefault();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Performs the data context cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Cleans up and drops the breadcrumb collection before the base cleanup.
            if (this._documentFolderHierarchy != null)
            {
                this._documentFolderHierarchy.Cleanup();
                this._documentFolderHierarchy = null;
            }
            // Clearing the callbacks releases the owner's delegates so this item no longer keeps
            // them reachable.
            this.OnSelectionChanged = null;
            this.OnAddIsBusyCalled = null;
            this.OnRemoveIsBusyCalled = null;
            this._viewFileCommand = null;
            // Base cleanup runs last, after this type's own references are released.
            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Each Changing hook receives the incoming value by ref and can replace it before the
        /// comparison, and each Changed hook runs only after the stored value really changed. A
        /// partial method with no implementing declaration is removed by the compiler together with
        /// every call to it.
        /// </summary>
        partial void OnDmIdChanging(ref string value);
        partial void OnDmIdChanged();
        partial void OnFolderNameChanging(ref string value);
        partial void OnFolderNameChanged();
        partial void OnFolderFileNameChanging(ref string value);
        partial void OnFolderFileNameChanged();
        partial void OnFileNameChanging(ref string value);
        partial void OnFileNameChanged();
        partial void OnIsAutoDownloadChanging(ref bool? value);
        partial void OnIsAutoDownloadChanged();
        partial void OnParentIdChanging(ref string value);
        partial void OnParentIdChanged();
        partial void OnDmfIdChanging(ref string value);
        partial void OnDmfIdChanged();
        partial void OnDmcIdChanging(ref string value);
        partial void OnDmcIdChanged();
        partial void OnEttIdChanging(ref string value);
        partial void OnEttIdChanged();
        partial void OnVlkIdStatusChanging(ref string value);
        partial void OnVlkIdStatusChanged();
        partial void OnFileStatusChanging(ref string value);
        partial void OnFileStatusChanged();
        partial void OnUpdatedOnChanging(ref DateTime? value);
        partial void OnUpdatedOnChanged();
        partial void OnUpdatedOnUtcChanging(ref DateTime? value);
        partial void OnUpdatedOnUtcChanged();
        partial void OnUpdatedByChanging(ref string value);
        partial void OnUpdatedByChanged();
        partial void OnFileTypeChanging(ref string value);
        partial void OnFileTypeChanged();
        partial void OnFileSizeChanging(ref decimal? value);
        partial void OnFileSizeChanged();
        partial void OnFileVersionChanging(ref int? value);
        partial void OnFileVersionChanged();
        partial void OnVlkIdCriticalityChanging(ref string value);
        partial void OnVlkIdCriticalityChanged();
        partial void OnVersionNumberChanging(ref string value);
        partial void OnVersionNumberChanged();
        partial void OnIsApplicableForAllUsersChanging(ref bool? value);
        partial void OnIsApplicableForAllUsersChanged();
        partial void OnIsFolderChanging(ref bool value);
        partial void OnIsFolderChanged();
        partial void OnIsControlledFolderChanging(ref bool value);
        partial void OnIsControlledFolderChanged();
        partial void OnIsCriticalityChanging(ref string value);
        partial void OnIsCriticalityChanged();
        partial void OnDatIdChanging(ref string value);
        partial void OnDatIdChanged();
        partial void OnNotesChanging(ref string value);
        partial void OnNotesChanged();
        partial void OnDmfDocRefNoChanging(ref string value);
        partial void OnDmfDocRefNoChanged();
    }
}
