/*
 * Wraps a DocumentManagerVesselSearchResponse search result for binding. Each data property reads
 * from and writes to the wrapped Entity, marks the wrapper dirty on a real change, and raises
 * change notification, with partial Changing/Changed hooks around each write. Every constructor
 * path ends in OnInitialised, which wraps nested results as child view models, builds a display
 * name from the document name and search tag, and flags .url files. ViewDocumentCommand opens the
 * document through VesselMultipleDocumentFileDownloader only when the user holds the required
 * security permission, the result has an EttId or DatId, and IsDocumentAvailable is set. Cleanup
 * releases the command and the child collection before the base cleanup.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public partial class DocumentManagerVesselSearchResponseViewModel : BaseEntityWrapper<DocumentManagerVesselSearchResponse>
    {

        #region Properties

        /// <summary>
        /// Every entity-backed property in this class follows this pattern. With no Entity, the
        /// getter returns null and the setter does nothing. OnDocumentIdChanging may rewrite value
        /// before the comparison, so the hooked value is what gets stored. Only a real change
        /// writes the entity and calls AddConditionalIsDirty and OnDocumentIdChanged.
        /// PropertyChanged is raised even when the value was equal: setting "A" over "A" refreshes
        /// bindings without dirtying the wrapper.
        /// </summary>
        public String DocumentId
        {
            get { return Entity != null ? Entity.DocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    OnDocumentIdChanging(ref value);
                    if (!Object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                        OnDocumentIdChanged();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }

        /// <summary>
        /// Changing the name here does not rebuild DocumentNameWithSearchTag, which is composed
        /// only once in OnInitialised.
        /// </summary>
        public String DocumentName
        {
            get { return Entity != null ? Entity.DocumentName : null; }
            set
            {
                if (Entity != null)
                {
                    OnDocumentNameChanging(ref value);
                    if (!Object.Equals(Entity.DocumentName, value))
                    {
                        Entity.DocumentName = value;
                        AddConditionalIsDirty();
                        OnDocumentNameChanged();
                    }
                    RaisePropertyChanged(() => DocumentName);
                }
            }
        }

        public String DocumentParentId
        {
            get { return Entity != null ? Entity.DocumentParentId : null; }
            set
            {
                if (Entity != null)
                {
                    OnDocumentParentIdChanging(ref value);
                    if (!Object.Equals(Entity.DocumentParentId, value))
                    {
                        Entity.DocumentParentId = value;
                        AddConditionalIsDirty();
                        OnDocumentParentIdChanged();
                    }
                    RaisePropertyChanged(() => DocumentParentId);
                }
            }
        }

        /// <summary>
        /// Value-type properties like this one return default(Boolean), which is false, when there
        /// is no Entity. Object.Equals compares the boxed values, so writing false over false is
        /// not a change.
        /// </summary>
        public Boolean IsFile
        {
            get { return Entity != null ? Entity.IsFile : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    OnIsFileChanging(ref value);
                    if (!Object.Equals(Entity.IsFile, value))
                    {
                        Entity.IsFile = value;
                        AddConditionalIsDirty();
                        OnIsFileChanged();
                    }
                    RaisePropertyChanged(() => IsFile);
                }
            }
        }

        public Boolean IsFolder
        {
            get { return Entity != null ? Entity.IsFolder : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    OnIsFolderChanging(ref value);
                    if (!Object.Equals(Entity.IsFolder, value))
                    {
                        Entity.IsFolder = value;
                        AddConditionalIsDirty();
                        OnIsFolderChanged();
                    }
                    RaisePropertyChanged(() => IsFolder);
                }
            }
        }

        /// <summary>
        /// As with DocumentName, a later change here leaves DocumentNameWithSearchTag as it was
        /// built at initialisation.
        /// </summary>
        public String SearchTag
        {
            get { return Entity != null ? Entity.SearchTag : null; }
            set
            {
                if (Entity != null)
                {
                    OnSearchTagChanging(ref value);
                    if (!Object.Equals(Entity.SearchTag, value))
                    {
                        Entity.SearchTag = value;
                        AddConditionalIsDirty();
                        OnSearchTagChanged();
                    }
                    RaisePropertyChanged(() => SearchTag);
                }
            }
        }

        /// <summary>
        /// Nullable comparison: null over null counts as equal, while null against 0 is a change
        /// and dirties the wrapper.
        /// </summary>
        public Int32? Rank
        {
            get { return Entity != null ? Entity.Rank : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    OnRankChanging(ref value);
                    if (!Object.Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                        OnRankChanged();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        public String Author
        {
            get { return Entity != null ? Entity.Author : null; }
            set
            {
                if (Entity != null)
                {
                    OnAuthorChanging(ref value);
                    if (!Object.Equals(Entity.Author, value))
                    {
                        Entity.Author = value;
                        AddConditionalIsDirty();
                        OnAuthorChanged();
                    }
                    RaisePropertyChanged(() => Author);
                }
            }
        }

        public DateTime? UpdatedDate
        {
            get { return Entity != null ? Entity.UpdatedDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedDateChanging(ref value);
                    if (!Object.Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;
                        AddConditionalIsDirty();
                        OnUpdatedDateChanged();
                    }
                    RaisePropertyChanged(() => UpdatedDate);
                }
            }
        }

        public DateTime? UpdatedUTCDate
        {
            get { return Entity != null ? Entity.UpdatedUTCDate : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    OnUpdatedUTCDateChanging(ref value);
                    if (!Object.Equals(Entity.UpdatedUTCDate, value))
                    {
                        Entity.UpdatedUTCDate = value;
                        AddConditionalIsDirty();
                        OnUpdatedUTCDateChanged();
                    }
                    RaisePropertyChanged(() => UpdatedUTCDate);
                }
            }
        }

        public Int32? Version
        {
            get { return Entity != null ? Entity.Version : default(Int32?); }
            set
            {
                if (Entity != null)
                {
                    OnVersionChanging(ref value);
                    if (!Object.Equals(Entity.Version, value))
                    {
                        Entity.Version = value;
                        AddConditionalIsDirty();
                        OnVersionChanged();
                    }
                    RaisePropertyChanged(() => Version);
                }
            }
        }

        /// <summary>
        /// EttId, DatId and IsDocumentAvailable feed CanViewDocument. These setters do not raise
        /// CanExecuteChanged on ViewDocumentCommand themselves.
        /// </summary>
        public String EttId
        {
            get { return Entity != null ? Entity.EttId : null; }
            set
            {
                if (Entity != null)
                {
                    OnEttIdChanging(ref value);
                    if (!Object.Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                        OnEttIdChanged();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        public Boolean IsDocumentAvailable
        {
            get { return Entity != null ? Entity.IsDocumentAvailable : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    OnIsDocumentAvailableChanging(ref value);
                    if (!Object.Equals(Entity.IsDocumentAvailable, value))
                    {
                        Entity.IsDocumentAvailable = value;
                        AddConditionalIsDirty();
                        OnIsDocumentAvailableChanged();
                    }
                    RaisePropertyChanged(() => IsDocumentAvailable);
                }
            }
        }

        public Boolean IsFileRequested
        {
            get { return Entity != null ? Entity.IsFileRequested : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    OnIsFileRequestedChanging(ref value);
                    if (!Object.Equals(Entity.IsFileRequested, value))
                    {
                        Entity.IsFileRequested = value;
                        AddConditionalIsDirty();
                        OnIsFileRequestedChanged();
                    }
                    RaisePropertyChanged(() => IsFileRequested);
                }
            }
        }

        public String DmcId
        {
            get { return Entity != null ? Entity.DmcId : null; }
            set
            {
                if (Entity != null)
                {
                    OnDmcIdChanging(ref value);
                    if (!Object.Equals(Entity.DmcId, value))
                    {
                        Entity.DmcId = value;
                        AddConditionalIsDirty();
                        OnDmcIdChanged();
                    }
                    RaisePropertyChanged(() => DmcId);
                }
            }
        }

        public Boolean IsFileRead
        {
            get { return Entity != null ? Entity.IsFileRead : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    OnIsFileReadChanging(ref value);
                    if (!Object.Equals(Entity.IsFileRead, value))
                    {
                        Entity.IsFileRead = value;
                        AddConditionalIsDirty();
                        OnIsFileReadChanged();
                    }
                    RaisePropertyChanged(() => IsFileRead);
                }
            }
        }

        public String VersionNumber
        {
            get { return Entity != null ? Entity.VersionNumber : null; }
            set
            {
                if (Entity != null)
                {
                    OnVersionNumberChanging(ref value);
                    if (!Object.Equals(Entity.VersionNumber, value))
                    {
                        Entity.VersionNumber = value;
                        AddConditionalIsDirty();
                        OnVersionNumberChanged();
                    }
                    RaisePropertyChanged(() => VersionNumber);
                }
            }
        }

        /// <summary>
        /// This flag reaches the viewer twice: inside the request object and as a separate
        /// downloader constructor argument.
        /// </summary>
        public Boolean IsControlledFolder
        {
            get { return Entity != null ? Entity.IsControlledFolder : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    OnIsControlledFolderChanging(ref value);
                    if (!Object.Equals(Entity.IsControlledFolder, value))
                    {
                        Entity.IsControlledFolder = value;
                        AddConditionalIsDirty();
                        OnIsControlledFolderChanged();
                    }
                    RaisePropertyChanged(() => IsControlledFolder);
                }
            }
        }

        /// <summary>
        /// This value is tested against ".url" only in OnInitialised, so changing it afterwards
        /// does not update IsURL.
        /// </summary>
        public String DmfFileType
        {
            get { return Entity != null ? Entity.DmfFileType : null; }
            set
            {
                if (Entity != null)
                {
                    OnDmfFileTypeChanging(ref value);
                    if (!Object.Equals(Entity.DmfFileType, value))
                    {
                        Entity.DmfFileType = value;
                        AddConditionalIsDirty();
                        OnDmfFileTypeChanged();
                    }
                    RaisePropertyChanged(() => DmfFileType);
                }
            }
        }

        public String DatId
        {
            get { return Entity != null ? Entity.DatId : null; }
            set
            {
                if (Entity != null)
                {
                    OnDatIdChanging(ref value);
                    if (!Object.Equals(Entity.DatId, value))
                    {
                        Entity.DatId = value;
                        AddConditionalIsDirty();
                        OnDatIdChanged();
                    }
                    RaisePropertyChanged(() => DatId);
                }
            }
        }

        public String Notes
        {
            get { return Entity != null ? Entity.Notes : null; }
            set
            {
                if (Entity != null)
                {
                    OnNotesChanging(ref value);
                    if (!Object.Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                        OnNotesChanged();
                    }
                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        /// <summary>
        /// Object.Equals on Decimal? compares numeric value, so writing 1.00 over 1.0 is not a
        /// change and the old scale stays stored.
        /// </summary>
        public Decimal? DmSequenceNo
        {
            get { return Entity != null ? Entity.DmSequenceNo : default(Decimal?); }
            set
            {
                if (Entity != null)
                {
                    OnDmSequenceNoChanging(ref value);
                    if (!Object.Equals(Entity.DmSequenceNo, value))
                    {
                        Entity.DmSequenceNo = value;
                        AddConditionalIsDirty();
                        OnDmSequenceNoChanged();
                    }
                    RaisePropertyChanged(() => DmSequenceNo);
                }
            }
        }

        public String DmfDocRefNo
        {
            get { return Entity != null ? Entity.DmfDocRefNo : null; }
            set
            {
                if (Entity != null)
                {
                    OnDmfDocRefNoChanging(ref value);
                    if (!Object.Equals(Entity.DmfDocRefNo, value))
                    {
                        Entity.DmfDocRefNo = value;
                        AddConditionalIsDirty();
                        OnDmfDocRefNoChanged();
                    }
                    RaisePropertyChanged(() => DmfDocRefNo);
                }
            }
        }

        /// <summary>
        /// Null unless the wrapped entity had at least one child. Set raises PropertyChanged only
        /// when the reference changes, and it does not mark the wrapper dirty.
        /// </summary>
        public SpecialisedObservableCollection<DocumentManagerVesselSearchResponseViewModel> ChildDocuments
        {
            get { return _childDocuments; }
            set { Set(() => ChildDocuments, ref _childDocuments, value); }
        }

        /// <summary>
        /// Read-only; its value comes only from OnInitialised.
        /// </summary>
        public String DocumentNameWithSearchTag
        {
            get { return _documentNameWithSearchTag; }
        }

        /// <summary>
        /// This is view state held in the wrapper only. It is never written to the entity and never
        /// dirties it.
        /// </summary>
        public Boolean IsExpanded
        {
            get { return _isExpanded; }
            set { Set(() => IsExpanded, ref _isExpanded, value); }
        }

        /// <summary>
        /// Held in the wrapper; OnInitialised only ever sets it to true and never back to false.
        /// </summary>
        public Boolean IsURL
        {
            get { return _isUrl; }
            set { Set(() => IsURL, ref _isUrl, value); }
        }

        /// <summary>
        /// Created on first read and reused afterwards. Cleanup nulls the field, so a later read
        /// builds a fresh command.
        /// </summary>
        public RelayCommand ViewDocumentCommand
        {
            get
            {
                return _viewDocumentCommand ??
                    (_viewDocumentCommand = new RelayCommand(() => ViewDocument(), () => CanViewDocument()));
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Wraps a newly created entity and runs OnCreated before OnInitialised. The constructor
        /// that wraps an existing entity skips OnCreated.
        /// </summary>
        public DocumentManagerVesselSearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new DocumentManagerVesselSearchResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs at the end of every constructor path, after the base constructor has set Entity, so
        /// Entity is not null here.
        /// </summary>
        private void OnInitialised()
        {
            // Each child entity is wrapped through the two-argument constructor, which calls
            // OnInitialised again, so every nested level is wrapped recursively. When the children
            // are null or empty, ChildDocuments stays null.
            if (Entity.ChildDocuments != null && Entity.ChildDocuments.Any())
            {
                ChildDocuments = new SpecialisedObservableCollection<DocumentManagerVesselSearchResponseViewModel>(NavigationContext, Entity.ChildDocuments.Select(s => new DocumentManagerVesselSearchResponseViewModel(s, NavigationContext)));
            }

            // Example: DocumentName "Manual" with SearchTag "engine" gives "Manual engine". A
            // blank or whitespace tag leaves just "Manual". A null name with tag "engine" gives "
            // engine", because null concatenates as empty.
            _documentNameWithSearchTag = DocumentName;
            if (!string.IsNullOrWhiteSpace(SearchTag))
            {
                _documentNameWithSearchTag = _documentNameWithSearchTag + " " + SearchTag;
            }

            // Both tests are needed. A type of ".URL" matches after ToLower, but "url" without the
            // dot does not. A folder whose type is ".url" is not flagged.
            if (this.IsFile && !string.IsNullOrWhiteSpace(this.DmfFileType) && this.DmfFileType.ToLower() == ".url")
            {
                this.IsURL = true;
            }

            // The display name was assigned to its field directly, so the notification has to be
            // raised here by hand.
            RaisePropertyChanged(() => DocumentNameWithSearchTag);
        }

        /// <summary>
        /// Set by the list that shows the document, so that it reloads after the document was opened.
        /// </summary>
        public Action RefreshFileListing;

        /// <summary>
        /// The command entry point discards the task, so the command returns before the viewer has
        /// opened.
        /// </summary>
        private void ViewDocument()
        {
            _ = ViewDocumentAsync();
        }

        /// <summary>
        /// Sets the busy indicator around the download and viewer launch. RemoveIsBusy runs once
        /// OpenDocumentViewer completes or throws.
        /// </summary>
        private async Task ViewDocumentAsync()
        {
            AddIsBusy();
            // The request is a snapshot of the current property values; DocumentName is sent as
            // FolderFileName. Edits made after this point do not reach a viewer that is already
            // being opened.
            DocumentManagerFileCommentRequest fileDetails = new DocumentManagerFileCommentRequest { EttId = EttId, FileType = DmfFileType, DmcId = DmcId, FolderFileName = DocumentName, VersionNumber = VersionNumber, IsControlledFolder = IsControlledFolder, DatId = DatId };
            // RefreshFileListing is passed as it is at this moment and may be null. The navigation
            // context ID is null when there is no context.
            VesselMultipleDocumentFileDownloader fileOpener = new VesselMultipleDocumentFileDownloader(this.NavigationContext, fileDetails, RefreshFileListing, this.IsControlledFolder, this.NavigationContext?.ID);
            try
            {
                await fileOpener.OpenDocumentViewer();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// All three conditions must hold: the security permission, a non-blank EttId or DatId, and
        /// IsDocumentAvailable. Example: EttId blank, DatId "X", available and permitted gives
        /// true; the same with IsDocumentAvailable false gives false. The security key is looked up
        /// again on every evaluation.
        /// </summary>
        private bool CanViewDocument()
        {
            return VMService.ModuleService.GetSecurityKey("DocumentManager", "DD1E5321-67B5-4EE4-9EC6-3DA7782B87ED").Permission && (!String.IsNullOrWhiteSpace(this.EttId) || !String.IsNullOrWhiteSpace(this.DatId)) && this.IsDocumentAvailable;
        }

        /// <summary>
        /// The command is dropped first, then the child collection is cleaned and released, and
        /// base.Cleanup runs last. The fields are cleared directly, so no PropertyChanged is raised
        /// for ChildDocuments.
        /// </summary>
        public override void Cleanup()
        {
            _viewDocumentCommand = null;

            if (_childDocuments != null)
            {
                _childDocuments.Cleanup();
                _childDocuments = null;
            }
            base.Cleanup();
        }

        #endregion

        #region Fields

        /// <summary>
        /// Holds the wrapped children; null when the entity had none, and again after Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<DocumentManagerVesselSearchResponseViewModel> _childDocuments;
        /// <summary>
        /// Written only by OnInitialised.
        /// </summary>
        private String _documentNameWithSearchTag;
        private Boolean _isExpanded;
        private Boolean _isUrl;
        /// <summary>
        /// Filled on first read of ViewDocumentCommand and cleared by Cleanup.
        /// </summary>
        private RelayCommand _viewDocumentCommand;

        #endregion
        /// <summary>
        /// These hooks are called by the property setters. The Changing hooks receive the incoming
        /// value by ref, so an implementation can replace it before the comparison. If no part of
        /// the class implements a hook, C# removes its calls entirely.
        /// </summary>
        partial void OnDocumentIdChanging(ref String value);
        partial void OnDocumentIdChanged();
        partial void OnDocumentNameChanging(ref String value);
        partial void OnDocumentNameChanged();
        partial void OnDocumentParentIdChanging(ref String value);
        partial void OnDocumentParentIdChanged();
        partial void OnIsFileChanging(ref Boolean value);
        partial void OnIsFileChanged();
        partial void OnIsFolderChanging(ref Boolean value);
        partial void OnIsFolderChanged();
        partial void OnSearchTagChanging(ref String value);
        partial void OnSearchTagChanged();
        partial void OnRankChanging(ref Int32? value);
        partial void OnRankChanged();
        partial void OnAuthorChanging(ref String value);
        partial void OnAuthorChanged();
        partial void OnUpdatedDateChanging(ref DateTime? value);
        partial void OnUpdatedDateChanged();
        partial void OnUpdatedUTCDateChanging(ref DateTime? value);
        partial void OnUpdatedUTCDateChanged();
        partial void OnVersionChanging(ref Int32? value);
        partial void OnVersionChanged();
        partial void OnEttIdChanging(ref String value);
        partial void OnEttIdChanged();
        partial void OnIsDocumentAvailableChanging(ref Boolean value);
        partial void OnIsDocumentAvailableChanged();
        partial void OnIsFileRequestedChanging(ref Boolean value);
        partial void OnIsFileRequestedChanged();
        partial void OnDmcIdChanging(ref String value);
        partial void OnDmcIdChanged();
        partial void OnIsFileReadChanging(ref Boolean value);
        partial void OnIsFileReadChanged();
        partial void OnVersionNumberChanging(ref String value);
        partial void OnVersionNumberChanged();
        partial void OnIsControlledFolderChanging(ref Boolean value);
        partial void OnIsControlledFolderChanged();
        partial void OnDmfFileTypeChanging(ref String value);
        partial void OnDmfFileTypeChanged();
        partial void OnDatIdChanging(ref String value);
        partial void OnDatIdChanged();
        partial void OnNotesChanging(ref String value);
        partial void OnNotesChanged();
        partial void OnDmSequenceNoChanging(ref Decimal? value);
        partial void OnDmSequenceNoChanged();
        partial void OnDmfDocRefNoChanging(ref String value);
        partial void OnDmfDocRefNoChanged();

        /// <summary>
        /// Wraps an existing entity, such as a child result, with isStartMarkingDirty true.
        /// </summary>
        public DocumentManagerVesselSearchResponseViewModel(DocumentManagerVesselSearchResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument where the creating constructor passes true,
        /// and calls only OnInitialised, not OnCreated.
        /// </summary>
        public DocumentManagerVesselSearchResponseViewModel(DocumentManagerVesselSearchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains to the creating constructor with isStartMarkingDirty true, so a fresh entity is
        /// made and both OnCreated and OnInitialised run.
        /// </summary>
        public DocumentManagerVesselSearchResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
