/*
 * Exposes the fields of a BookmarkedAttachmentLinkDetailResponse entity as bindable properties,
 * plus two values kept only in the view model. Each entity-backed setter runs its changing hook
 * first. When the value really differs, it writes through to the entity, marks the wrapper dirty
 * and runs its changed hook, and then it raises a change notification. BookmarkedContent is
 * derived from BookmarkDetails only when SetBookmarkDisplayContent is called.
 */
using System;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
	/// <summary>
	/// entity BookmarkedAttachmentLinkDetailResponse(WrappedEntity) viewmodel 
	/// </summary>
	public partial class BookmarkedAttachmentLinkDetailResponseViewModel : BaseEntityWrapper<BookmarkedAttachmentLinkDetailResponse>
    {
        /// <summary>
        /// Every entity-backed property follows one pattern: with no entity the getter returns null
        /// and the setter does nothing.
        /// </summary>
        public string DatId
        {
            // Reads straight through to the entity on every get, so a change made to the entity
            // from elsewhere shows here but raises no notification of its own.
            get { return this.Entity != null ? this.Entity.DatId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    // The partial hook may replace the incoming value before it is compared.
                    this.OnDatIdChanging(ref value);
                    // Dirty marking and the changed hook run only on a real change, but the
                    // notification is raised on every set.
                    if ((object.Equals(this.Entity.DatId, value) == false))
                    {
                        // The entity is written before the dirty mark and the changed hook, so
                        // both see the new value; for example, setting DatId from "A" to "B"
                        // stores "B", marks dirty, runs OnDatIdChanged, then notifies.
                        this.Entity.DatId = value;
						this.AddConditionalIsDirty();
                        this.OnDatIdChanged();
                    }

                    // Raised after the changed hook, so that hook's side effects are already in
                    // place when bindings reread the value; the expression supplies the property
                    // name, so it follows a rename.
                    RaisePropertyChanged(() => this.DatId);
                }
            }
        }

        /// <summary>
        /// VesselId and every property after it repeat the DatId setter step for step; keep the
        /// order of hook, compare, write, dirty mark, changed hook and notify the same in each
        /// copy.
        /// </summary>
        public string VesselId
        {
            get { return this.Entity != null ? this.Entity.VesselId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    this.OnVesselIdChanging(ref value);
                    // object.Equals on strings compares by value and treats two nulls as equal, so
                    // setting null over null changes nothing but still notifies.
                    if ((object.Equals(this.Entity.VesselId, value) == false))
                    {
                        this.Entity.VesselId = value;
						this.AddConditionalIsDirty();
                        this.OnVesselIdChanged();
                    }

                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string VesselName
        {
            get { return this.Entity != null ? this.Entity.VesselName : null; }
            set
            {
                if ((this.Entity != null))
                {
                    this.OnVesselNameChanging(ref value);
                    if ((object.Equals(this.Entity.VesselName, value) == false))
                    {
                        this.Entity.VesselName = value;
						this.AddConditionalIsDirty();
                        this.OnVesselNameChanged();
                    }

                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string SsmID
        {
            get { return this.Entity != null ? this.Entity.SsmID : null; }
            set
            {
                if ((this.Entity != null))
                {
                    this.OnSsmIDChanging(ref value);
                    if ((object.Equals(this.Entity.SsmID, value) == false))
                    {
                        this.Entity.SsmID = value;
						this.AddConditionalIsDirty();
                        this.OnSsmIDChanged();
                    }

                    RaisePropertyChanged(() => this.SsmID);
                }
            }
        }

        public string Type
        {
            get { return this.Entity != null ? this.Entity.Type : null; }
            set
            {
                if ((this.Entity != null))
                {
                    this.OnTypeChanging(ref value);
                    if ((object.Equals(this.Entity.Type, value) == false))
                    {
                        this.Entity.Type = value;
						this.AddConditionalIsDirty();
                        this.OnTypeChanged();
                    }

                    RaisePropertyChanged(() => this.Type);
                }
            }
        }

        public string DmcId
        {
            get { return this.Entity != null ? this.Entity.DmcId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    this.OnDmcIdChanging(ref value);
                    if ((object.Equals(this.Entity.DmcId, value) == false))
                    {
                        this.Entity.DmcId = value;
						this.AddConditionalIsDirty();
                        this.OnDmcIdChanged();
                    }

                    RaisePropertyChanged(() => this.DmcId);
                }
            }
        }

        public string EttId
        {
            get { return this.Entity != null ? this.Entity.EttId : null; }
            set
            {
                if ((this.Entity != null))
                {
                    this.OnEttIdChanging(ref value);
                    if ((object.Equals(this.Entity.EttId, value) == false))
                    {
                        this.Entity.EttId = value;
						this.AddConditionalIsDirty();
                        this.OnEttIdChanged();
                    }

                    RaisePropertyChanged(() => this.EttId);
                }
            }
        }

        public string Name
        {
            get { return this.Entity != null ? this.Entity.Name : null; }
            set
            {
                if ((this.Entity != null))
                {
                    this.OnNameChanging(ref value);
                    if ((object.Equals(this.Entity.Name, value) == false))
                    {
                        this.Entity.Name = value;
						this.AddConditionalIsDirty();
                        this.OnNameChanged();
                    }

                    RaisePropertyChanged(() => this.Name);
                }
            }
        }

        /// <summary>
        /// Compared by object.Equals, so an equal-valued but different details object counts as a
        /// change unless that type overrides equality.
        /// </summary>
        public EvraTo.Contracts.Custom.Document.DocManFileMarkDetails BookmarkDetails
        {
            get { return this.Entity != null ? this.Entity.BookmarkDetails : null; }
            set
            {
                if ((this.Entity != null))
                {
                    this.OnBookmarkDetailsChanging(ref value);
                    if ((object.Equals(this.Entity.BookmarkDetails, value) == false))
                    {
                        // Setting new details does not refresh BookmarkedContent;
                        // SetBookmarkDisplayContent has to be called afterwards for the display
                        // text to follow.
                        this.Entity.BookmarkDetails = value;
						this.AddConditionalIsDirty();
                        this.OnBookmarkDetailsChanged();
                    }

                    // Notified even when the same instance is set again, which lets a view refresh
                    // after the details object was edited in place.
                    RaisePropertyChanged(() => this.BookmarkDetails);
                }
            }
        }

        public string VersionNumber
        {
            get { return this.Entity != null ? this.Entity.VersionNumber : null; }
            set
            {
                if ((this.Entity != null))
                {
                    // Held as a string, so it is compared as text: "2" and "2.0" count as
                    // different values and the second set marks the wrapper dirty.
                    this.OnVersionNumberChanging(ref value);
                    if ((object.Equals(this.Entity.VersionNumber, value) == false))
                    {
                        this.Entity.VersionNumber = value;
						this.AddConditionalIsDirty();
                        this.OnVersionNumberChanged();
                    }

                    RaisePropertyChanged(() => this.VersionNumber);
                }
            }
        }

        public string FileType
        {
            get { return this.Entity != null ? this.Entity.FileType : null; }
            set
            {
                if ((this.Entity != null))
                {
                    this.OnFileTypeChanging(ref value);
                    if ((object.Equals(this.Entity.FileType, value) == false))
                    {
                        this.Entity.FileType = value;
						this.AddConditionalIsDirty();
                        this.OnFileTypeChanged();
                    }

                    RaisePropertyChanged(() => this.FileType);
                }
            }
        }

        /// <summary>
        /// Held in the view model rather than the entity, so it is not part of the wrapped data and
        /// stays null until SetBookmarkDisplayContent fills it.
        /// </summary>
        private string _bookmarkedContent;
        public string BookmarkedContent
        {
            get
            {
                return _bookmarkedContent;
            }
            set
            {
                // Goes through the base Set helper instead of the entity pattern: no hooks run and
                // AddConditionalIsDirty is not called for this property.
                this.Set(() => this.BookmarkedContent, ref _bookmarkedContent, value);
            }
        }


        /// <summary>
        /// Also view-model-only state; it starts false and is not stored in the entity.
        /// </summary>
        private bool _isDeleted;
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                this.Set(() => this.IsDeleted, ref _isDeleted, value);
            }
        }
        /// <summary>
        /// Wraps a fresh empty entity, so the entity-backed properties are usable straight after
        /// construction.
        /// </summary>
        public BookmarkedAttachmentLinkDetailResponseViewModel(
            INavigationContext context,
            bool isStartMarkingDirty)
            : base(new BookmarkedAttachmentLinkDetailResponse(), context, true, isStartMarkingDirty, true)
        {
            // Both run after the base constructor has taken the new entity, so they can already
            // read and set entity-backed properties.
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Does nothing without bookmark details, so an earlier BookmarkedContent stays.
        /// </summary>
        public void SetBookmarkDisplayContent() {
            // Reading BookmarkDetails goes through the entity, so without an entity it is null and
            // the display text is left as it was.
            if (BookmarkDetails != null) {
                // A non-zero page number wins, e.g. page 12 shows "Page No.12"; otherwise a
                // non-blank title is used, else null.
                BookmarkedContent = BookmarkDetails.BookmarkedPageNumber != 0 ? string.Format("Page No.{0}", BookmarkDetails.BookmarkedPageNumber) : !string.IsNullOrWhiteSpace(BookmarkDetails.BookmarkedTitle) ? BookmarkDetails.BookmarkedTitle : null;
            }
        }
        /// <summary>
        /// Each entity-backed property has a changing and changed hook pair; with no implementing
        /// part, a partial void method and every call to it do nothing, so the value passes through
        /// unchanged.
        /// </summary>
        partial void OnDatIdChanging(ref string value);
        partial void OnDatIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnSsmIDChanging(ref string value);
        partial void OnSsmIDChanged();
        partial void OnTypeChanging(ref string value);
        partial void OnTypeChanged();
        partial void OnDmcIdChanging(ref string value);
        partial void OnDmcIdChanged();
        partial void OnEttIdChanging(ref string value);
        partial void OnEttIdChanged();
        partial void OnNameChanging(ref string value);
        partial void OnNameChanged();
        /// <summary>
        /// The changing hook receives the details object by reference, so an implementation can
        /// swap in another instance or null before the comparison.
        /// </summary>
        partial void OnBookmarkDetailsChanging(ref EvraTo.Contracts.Custom.Document.DocManFileMarkDetails value);
        partial void OnBookmarkDetailsChanged();
        partial void OnVersionNumberChanging(ref string value);
        partial void OnVersionNumberChanged();
        partial void OnFileTypeChanging(ref string value);
        /// <summary>
        /// Adding a new entity-backed property needs a matching changing and changed declaration
        /// here, since its setter calls both.
        /// </summary>
        partial void OnFileTypeChanged();
    }
}
