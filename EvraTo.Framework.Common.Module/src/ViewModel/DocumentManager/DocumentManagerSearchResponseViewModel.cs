/*
 * Wraps one document-manager search result for data binding and builds a tree of such wrappers
 * from the entity's child results. Each entity-backed property reads from and writes to the
 * wrapped entity. The wrapper also holds state that is never written back to the entity: the
 * wrapped children, a display name made from the name and tag, an expanded flag and a URL flag.
 * Every constructor funnels into one of two base calls and then runs OnInitialised, which computes
 * that derived state once. Cleanup walks the child tree before releasing the base wrapper.
 */
using System;
using System.Linq;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public partial class DocumentManagerSearchResponseViewModel : BaseEntityWrapper<DocumentManagerSearchResponse>
    {
        /// <summary>
        /// Child items exist only for a search result that came back with children; otherwise the
        /// field stays null rather than holding an empty collection.
        /// </summary>
        private SpecialisedObservableCollection<DocumentManagerSearchResponseViewModel> _childDocuments;
        /// <summary>
        /// This is computed once in OnInitialised and has no setter, so later changes to
        /// DocumentName or SearchTag do not update it.
        /// </summary>
        private String _documentNameWithSearchTag;
        /// <summary>
        /// Held only in the wrapper and never copied to the entity, so every newly built wrapper,
        /// including each rebuilt child, starts collapsed as false.
        /// </summary>
        private Boolean _isExpanded;
        /// <summary>
        /// This is set from the file type during initialisation and is not stored on the entity, so
        /// it is never saved.
        /// </summary>
        private Boolean _isUrl;
        /// <summary>
        /// Each entity-backed property from here on works the same way. Without an entity, the
        /// getter returns the type's default and the setter does nothing. With an entity, the
        /// Changing hook may rewrite the value first, the entity is written only when the value
        /// differs, and PropertyChanged is raised on every assignment.
        /// </summary>
        public String DocumentId
        {
            get
            {
                return this.Entity == null ? null :  this.Entity.DocumentId;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnDocumentIdChanging(ref value);
                    // For strings, object.Equals compares contents, not references. The comparison
                    // is case-sensitive, so changing "doc" to "Doc" counts as a real change and
                    // marks the record dirty.
                    if(!object.Equals(this.Entity.DocumentId, value))
                    {
                        this.Entity.DocumentId = value;
                        this.AddConditionalIsDirty();
                        this.OnDocumentIdChanged();
                    }
                    this.RaisePropertyChanged(()=>this.DocumentId);
                }
            }
        }
        public String DocumentName
        {
            get
            {
                return this.Entity == null ? null :  this.Entity.DocumentName;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnDocumentNameChanging(ref value);
                    if(!object.Equals(this.Entity.DocumentName, value))
                    {
                        this.Entity.DocumentName = value;
                        this.AddConditionalIsDirty();
                        this.OnDocumentNameChanged();
                    }
                    this.RaisePropertyChanged(()=>this.DocumentName);
                }
            }
        }
        public String DocumentParentId
        {
            get
            {
                return this.Entity == null ? null :  this.Entity.DocumentParentId;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnDocumentParentIdChanging(ref value);
                    if(!object.Equals(this.Entity.DocumentParentId, value))
                    {
                        this.Entity.DocumentParentId = value;
                        this.AddConditionalIsDirty();
                        this.OnDocumentParentIdChanged();
                    }
                    this.RaisePropertyChanged(()=>this.DocumentParentId);
                }
            }
        }
        /// <summary>
        /// IsFile and IsFolder are stored as two separate flags, and nothing in this class keeps
        /// them exclusive, so both can be true or both false.
        /// </summary>
        public Boolean IsFile
        {
            get
            {
                // Returns false without an entity, which cannot be told apart from an entity whose
                // flag really is false.
                return this.Entity == null ? false :  this.Entity.IsFile;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnIsFileChanging(ref value);
                    // The bools are boxed and compared by value, so assigning the value already
                    // held skips the dirty marking and the Changed hook.
                    if(!object.Equals(this.Entity.IsFile, value))
                    {
                        this.Entity.IsFile = value;
                        this.AddConditionalIsDirty();
                        this.OnIsFileChanged();
                    }
                    this.RaisePropertyChanged(()=>this.IsFile);
                }
            }
        }
        public Boolean IsFolder
        {
            get
            {
                return this.Entity == null ? false :  this.Entity.IsFolder;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnIsFolderChanging(ref value);
                    if(!object.Equals(this.Entity.IsFolder, value))
                    {
                        this.Entity.IsFolder = value;
                        this.AddConditionalIsDirty();
                        this.OnIsFolderChanged();
                    }
                    this.RaisePropertyChanged(()=>this.IsFolder);
                }
            }
        }
        public String SearchTag
        {
            get
            {
                return this.Entity == null ? null :  this.Entity.SearchTag;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnSearchTagChanging(ref value);
                    if(!object.Equals(this.Entity.SearchTag, value))
                    {
                        this.Entity.SearchTag = value;
                        this.AddConditionalIsDirty();
                        this.OnSearchTagChanged();
                    }
                    this.RaisePropertyChanged(()=>this.SearchTag);
                }
            }
        }
        public String Author
        {
            get
            {
                return this.Entity == null ? null :  this.Entity.Author;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnAuthorChanging(ref value);
                    if(!object.Equals(this.Entity.Author, value))
                    {
                        this.Entity.Author = value;
                        this.AddConditionalIsDirty();
                        this.OnAuthorChanged();
                    }
                    this.RaisePropertyChanged(()=>this.Author);
                }
            }
        }
        /// <summary>
        /// UpdatedDate and UpdatedDateUtc are independent entity fields. Setting one never converts
        /// to or updates the other.
        /// </summary>
        public DateTime? UpdatedDate
        {
            get
            {
                return this.Entity == null ? default(DateTime?) :  this.Entity.UpdatedDate;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnUpdatedDateChanging(ref value);
                    // Two nulls compare equal and a null against a value compares unequal, so
                    // clearing a date that is set counts as a change, while clearing one that is
                    // already null does not.
                    if(!object.Equals(this.Entity.UpdatedDate, value))
                    {
                        this.Entity.UpdatedDate = value;
                        this.AddConditionalIsDirty();
                        this.OnUpdatedDateChanged();
                    }
                    this.RaisePropertyChanged(()=>this.UpdatedDate);
                }
            }
        }
        /// <summary>
        /// The numeric Version and the string VersionNumber are separate fields, and neither setter
        /// touches the other.
        /// </summary>
        public Int32? Version
        {
            get
            {
                return this.Entity == null ? default(Int32?) :  this.Entity.Version;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnVersionChanging(ref value);
                    // A boxed Int32? that is null becomes a null reference, so null to null is no
                    // change and null to 0 is a change.
                    if(!object.Equals(this.Entity.Version, value))
                    {
                        this.Entity.Version = value;
                        this.AddConditionalIsDirty();
                        this.OnVersionChanged();
                    }
                    this.RaisePropertyChanged(()=>this.Version);
                }
            }
        }
        public String VersionNumber
        {
            get
            {
                return this.Entity == null ? null :  this.Entity.VersionNumber;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnVersionNumberChanging(ref value);
                    if(!object.Equals(this.Entity.VersionNumber, value))
                    {
                        this.Entity.VersionNumber = value;
                        this.AddConditionalIsDirty();
                        this.OnVersionNumberChanged();
                    }
                    this.RaisePropertyChanged(()=>this.VersionNumber);
                }
            }
        }
        public String DmcId
        {
            get
            {
                return this.Entity == null ? null :  this.Entity.DmcId;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnDmcIdChanging(ref value);
                    if(!object.Equals(this.Entity.DmcId, value))
                    {
                        this.Entity.DmcId = value;
                        this.AddConditionalIsDirty();
                        this.OnDmcIdChanged();
                    }
                    this.RaisePropertyChanged(()=>this.DmcId);
                }
            }
        }
        public String EttId
        {
            get
            {
                return this.Entity == null ? null :  this.Entity.EttId;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnEttIdChanging(ref value);
                    if(!object.Equals(this.Entity.EttId, value))
                    {
                        this.Entity.EttId = value;
                        this.AddConditionalIsDirty();
                        this.OnEttIdChanged();
                    }
                    this.RaisePropertyChanged(()=>this.EttId);
                }
            }
        }
        /// <summary>
        /// This flag is stored apart from IsFolder, and no code here ties the two together.
        /// </summary>
        public Boolean IsControlledFolder
        {
            get
            {
                return this.Entity == null ? false :  this.Entity.IsControlledFolder;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnIsControlledFolderChanging(ref value);
                    if(!object.Equals(this.Entity.IsControlledFolder, value))
                    {
                        this.Entity.IsControlledFolder = value;
                        this.AddConditionalIsDirty();
                        this.OnIsControlledFolderChanged();
                    }
                    this.RaisePropertyChanged(()=>this.IsControlledFolder);
                }
            }
        }
        /// <summary>
        /// IsURL is derived from this value only inside OnInitialised. Changing the file type after
        /// construction leaves IsURL as it was.
        /// </summary>
        public String DmfFileType
        {
            get
            {
                return this.Entity == null ? null :  this.Entity.DmfFileType;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnDmfFileTypeChanging(ref value);
                    if(!object.Equals(this.Entity.DmfFileType, value))
                    {
                        this.Entity.DmfFileType = value;
                        this.AddConditionalIsDirty();
                        this.OnDmfFileTypeChanged();
                    }
                    this.RaisePropertyChanged(()=>this.DmfFileType);
                }
            }
        }
        public String Notes
        {
            get
            {
                return this.Entity == null ? null :  this.Entity.Notes;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnNotesChanging(ref value);
                    if(!object.Equals(this.Entity.Notes, value))
                    {
                        this.Entity.Notes = value;
                        this.AddConditionalIsDirty();
                        this.OnNotesChanged();
                    }
                    this.RaisePropertyChanged(()=>this.Notes);
                }
            }
        }
        public String DatId
        {
            get
            {
                return this.Entity == null ? null :  this.Entity.DatId;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnDatIdChanging(ref value);
                    if(!object.Equals(this.Entity.DatId, value))
                    {
                        this.Entity.DatId = value;
                        this.AddConditionalIsDirty();
                        this.OnDatIdChanged();
                    }
                    this.RaisePropertyChanged(()=>this.DatId);
                }
            }
        }
        /// <summary>
        /// Decimal equality ignores scale. If 1.0 is stored and 1.00 is assigned, the values
        /// compare equal, so the entity keeps 1.0 and nothing is marked dirty.
        /// </summary>
        public Decimal? DmSequenceNo
        {
            get
            {
                return this.Entity == null ? default(Decimal?) :  this.Entity.DmSequenceNo;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnDmSequenceNoChanging(ref value);
                    // For a Decimal?, a null and a 0 compare unequal, so setting 0 over a null is
                    // a real change.
                    if(!object.Equals(this.Entity.DmSequenceNo, value))
                    {
                        this.Entity.DmSequenceNo = value;
                        this.AddConditionalIsDirty();
                        this.OnDmSequenceNoChanged();
                    }
                    this.RaisePropertyChanged(()=>this.DmSequenceNo);
                }
            }
        }
        public DateTime? UpdatedDateUtc
        {
            get
            {
                return this.Entity == null ? default(DateTime?) :  this.Entity.UpdatedDateUtc;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnUpdatedDateUtcChanging(ref value);
                    if(!object.Equals(this.Entity.UpdatedDateUtc, value))
                    {
                        this.Entity.UpdatedDateUtc = value;
                        this.AddConditionalIsDirty();
                        this.OnUpdatedDateUtcChanged();
                    }
                    this.RaisePropertyChanged(()=>this.UpdatedDateUtc);
                }
            }
        }
        /// <summary>
        /// The collection is not part of the entity and its setter does not mark the wrapper dirty.
        /// </summary>
        public SpecialisedObservableCollection<DocumentManagerSearchResponseViewModel> ChildDocuments
        {
            // Returns null, not an empty collection, when the entity had no child results at
            // initialisation, so bindings and callers must allow for null.
            get
            {
                return this._childDocuments;
            }
            set
            {
                // Assigning a collection replaces the reference held in the field. Cleanup later
                // cleans only the collection the field holds at that point.
                this.Set(()=> this.ChildDocuments, ref this._childDocuments, value);
            }
        }
        
        /// <summary>
        /// Example: a DocumentName of "Manual.pdf" with a SearchTag of "Rev2" gives "Manual.pdf
        /// Rev2"; with a whitespace-only tag it gives just "Manual.pdf".
        /// </summary>
        public String DocumentNameWithSearchTag
        {
            // Read-only to callers. Only OnInitialised writes the backing field, so the value is
            // whatever it computed at construction.
            get
            {
                return _documentNameWithSearchTag;
            }
        }
        
        /// <summary>
        /// Pure view state for tree expansion, held in a field and not on the entity.
        /// </summary>
        public Boolean IsExpanded
        {
            get
            {
                return this._isExpanded;
            }
            set
            {
                this.Set(()=> this.IsExpanded, ref this._isExpanded, value);
            }
        }
        
        /// <summary>
        /// Although the setter is public, OnInitialised only ever sets this to true, and that
        /// happens only for a ".url" file type.
        /// </summary>
        public Boolean IsURL
        {
            get
            {
                return this._isUrl;
            }
            set
            {
                this.Set(()=> this.IsURL, ref this._isUrl, value);
            }
        }
        
        /// <summary>
        /// A new empty entity means OnInitialised sees no children and no tag, so through this
        /// constructor the display name starts out as null.
        /// </summary>
        public DocumentManagerSearchResponseViewModel(INavigationContext context, bool isStartMarkingDirty ):base(new DocumentManagerSearchResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so any entity values it sets are already in
            // place when the display name and URL flag are computed.
            this.OnCreated();
            this.OnInitialised();
        }
        
        /// <summary>
        /// Builds the derived state: wrapped child items, the display name with its tag, and the
        /// URL flag.
        /// </summary>
        private void OnInitialised()
        {
            // Any() guards against an empty list, which would otherwise leave an empty collection
            // in place of null.
            if (this.Entity.ChildDocuments != null && this.Entity.ChildDocuments.Any())
            {
                // Each child is wrapped through the constructor that takes an entity, and that one
                // recurses in turn, so a nested tree is wrapped all the way down.
                this.ChildDocuments = new SpecialisedObservableCollection<DocumentManagerSearchResponseViewModel>(this.NavigationContext, this.Entity.ChildDocuments.Select(s => new DocumentManagerSearchResponseViewModel(s, this.NavigationContext)));
            }

            // When DocumentName is null and a tag is present, the concatenation below treats null
            // as empty, so the result starts with a space: " Rev2".
            _documentNameWithSearchTag = DocumentName;

            // A whitespace-only tag is left off so the display name does not end in stray spaces.
            if (!string.IsNullOrWhiteSpace(SearchTag))
            {
                // Example: DocumentName "Report" and SearchTag "Q3" give "Report Q3". With a null
                // name and tag "Q3" the result is " Q3". With a non-empty name and a null tag, the
                // name is used alone.
                _documentNameWithSearchTag = _documentNameWithSearchTag + " " + SearchTag;
            }

            // This raises the event by hand because the field is written directly and has no
            // setter to notify.
            this.RaisePropertyChanged(() => DocumentNameWithSearchTag);

            // The comparison is case-insensitive, so ".URL" and ".Url" also match. ToLower uses
            // the current culture, which can change how some letters compare. A type with
            // surrounding spaces does not match.
            if (!string.IsNullOrWhiteSpace(DmfFileType) && (DmfFileType.ToLower() == ".url"))
            {
                // IsURL is only ever set to true here, never reset to false, so it stays true for
                // the life of the wrapper.
                IsURL = true;
            }
        }
        /// <summary>
        /// Children are cleaned up before the base cleanup, and each child cleans its own children,
        /// so the whole tree is released.
        /// </summary>
        public override void Cleanup()
        {
            // The field is null whenever no children were found, so the guard skips the child
            // cleanup in that case.
            if(this._childDocuments != null)
            {
                this._childDocuments.Cleanup();
                // The field is cleared directly rather than through the property, so no change
                // notification is raised while the object is being torn down.
                this._childDocuments = null;
            }
            // Base cleanup runs last so that the children are released while the parent is still
            // intact.
            base.Cleanup();
        }
        /// <summary>
        /// A partial method with no implementing declaration is removed from every call site,
        /// together with its arguments. The Changing hooks receive the value by ref, so an
        /// implementation can replace the incoming value before the equality check, including
        /// turning it into the current value so that no change is recorded.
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
        partial void OnAuthorChanging(ref String value);
        partial void OnAuthorChanged();
        partial void OnUpdatedDateChanging(ref DateTime? value);
        partial void OnUpdatedDateChanged();
        partial void OnVersionChanging(ref Int32? value);
        partial void OnVersionChanged();
        partial void OnVersionNumberChanging(ref String value);
        partial void OnVersionNumberChanged();
        partial void OnDmcIdChanging(ref String value);
        partial void OnDmcIdChanged();
        partial void OnEttIdChanging(ref String value);
        partial void OnEttIdChanged();
        partial void OnIsControlledFolderChanging(ref Boolean value);
        partial void OnIsControlledFolderChanged();
        partial void OnDmfFileTypeChanging(ref String value);
        partial void OnDmfFileTypeChanged();
        partial void OnNotesChanging(ref String value);
        partial void OnNotesChanged();
        partial void OnDatIdChanging(ref String value);
        partial void OnDatIdChanged();
        partial void OnDmSequenceNoChanging(ref Decimal? value);
        partial void OnDmSequenceNoChanged();
        partial void OnUpdatedDateUtcChanging(ref DateTime? value);
        partial void OnUpdatedDateUtcChanged();

        /// <summary>
        /// OnInitialised uses this constructor to wrap every child entity, so each child gets
        /// isStartMarkingDirty set to true.
        /// </summary>
        public DocumentManagerSearchResponseViewModel(DocumentManagerSearchResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, while the
        /// context-only constructor passes true with a new entity. Unlike that path, this one does
        /// not call OnCreated, only OnInitialised.
        /// </summary>
        public DocumentManagerSearchResponseViewModel(DocumentManagerSearchResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised reads Entity.ChildDocuments without a null check, so this path relies
            // on Entity being set. Each child with its own children is wrapped by a further call
            // through this constructor.
            OnInitialised();
        }

        /// <summary>
        /// Creates a wrapper around a new empty entity with isStartMarkingDirty set to true.
        /// Because the entity is empty, the children stay null, the display name starts as null and
        /// IsURL stays false.
        /// </summary>
        public DocumentManagerSearchResponseViewModel(INavigationContext context) : this(context, true)
        {
        }
    }

}
