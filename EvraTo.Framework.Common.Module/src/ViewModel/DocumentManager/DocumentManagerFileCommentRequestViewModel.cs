/*
 * Wraps a DocumentManagerFileCommentRequest entity for binding: each entity-backed property reads
 * through to Entity and, on a changed value, writes it back, calls AddConditionalIsDirty and runs
 * a pair of partial hooks around the write. Version handling sits on top of that.
 * SetVersionDetails takes the version number and details from a last published and/or current
 * version and sets HasLastPublishedVersion, NewVersionNumber and the version type; picking a
 * VersionType then recomputes NewVersionNumber through VersionDetails, and SetSaveForVersionObject
 * copies the details back into Entity. ExecuteSave sends the entity to the document manager API,
 * and ViewDocumentCommand opens the file through DocumentFileOpener while the view model is marked
 * busy. Cleanup releases the progress indicator, the command and the version details before the
 * base cleanup runs.
 */
using System;
using System.Threading;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading.Tasks;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Annotations;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using Telerik.Windows.Controls;
using System.Windows;
using CefSharp.DevTools;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public partial class DocumentManagerFileCommentRequestViewModel : BaseEntityWrapper<DocumentManagerFileCommentRequest>
    {
        /// <summary>
        /// Created on demand by CreateProgess and set back to null by CleanupProgess once the
        /// indicator reports completion.
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// Either built from Entity.VersionDetails in OnInitialised or taken from another view
        /// model in SetVersionDetails; Cleanup calls its Cleanup and drops the reference.
        /// </summary>
        private DocumentVersionDetailsViewModel _versionDetails;
        private string _newVersionNumber;
        /// <summary>
        /// Backing field that SetVersionDetails writes directly, so that path skips the setter's
        /// dirty marking and recalculation.
        /// </summary>
        private string _versionType;
        /// <summary>
        /// Read directly by the VersionType validation rule, so that rule follows whatever value
        /// the field holds when validation runs.
        /// </summary>
        private bool _hasLastPublishedVersion;
        /// <summary>
        /// Only ever set to true, in OnInitialised, for files whose FileType is ".url".
        /// </summary>
        private bool _isURL;
        private RelayCommand _viewDocumentCommand;
        /// <summary>
        /// Every entity-backed property below follows this pattern. With no Entity the getter
        /// returns null (or the type's default) and the setter does nothing. Otherwise the Changing
        /// hook may rewrite the value before it is compared.
        /// </summary>
        public string DmcId
        {
            get => Entity?.DmcId;
            set
            {
                if (Entity != null)
                {
                    // The hook receives the value by ref, so whatever it leaves in value is what
                    // gets compared and stored.
                    OnDmcIdChanging(ref value);
                    // The entity is written, marked dirty and the Changed hook runs only when the
                    // value really differs. Assigning the same value repeatedly leaves the dirty
                    // state alone.
                    if (!Equals(Entity.DmcId, value))
                    {
                        Entity.DmcId = value;
                        AddConditionalIsDirty();
                        OnDmcIdChanged();
                    }
                    // Raised even when the value did not change, as long as an Entity exists.
                    RaisePropertyChanged(() => DmcId);
                }
            }
        }
        public string DmfId
        {
            get => Entity?.DmfId;
            set
            {
                if (Entity != null)
                {
                    OnDmfIdChanging(ref value);
                    if (!Equals(Entity.DmfId, value))
                    {
                        Entity.DmfId = value;
                        AddConditionalIsDirty();
                        OnDmfIdChanged();
                    }
                    RaisePropertyChanged(() => DmfId);
                }
            }
        }
        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string DmcComment
        {
            get => Entity?.DmcComment;
            set
            {
                if (Entity != null)
                {
                    OnDmcCommentChanging(ref value);
                    if (!Equals(Entity.DmcComment, value))
                    {
                        Entity.DmcComment = value;
                        AddConditionalIsDirty();
                        OnDmcCommentChanged();
                    }
                    RaisePropertyChanged(() => DmcComment);
                }
            }
        }
        public string CommentEnteredById
        {
            get => Entity?.CommentEnteredById;
            set
            {
                if (Entity != null)
                {
                    OnCommentEnteredByIdChanging(ref value);
                    if (!Equals(Entity.CommentEnteredById, value))
                    {
                        Entity.CommentEnteredById = value;
                        AddConditionalIsDirty();
                        OnCommentEnteredByIdChanged();
                    }
                    RaisePropertyChanged(() => CommentEnteredById);
                }
            }
        }
        public string CommentEnteredBy
        {
            get => Entity?.CommentEnteredBy;
            set
            {
                if (Entity != null)
                {
                    OnCommentEnteredByChanging(ref value);
                    if (!Equals(Entity.CommentEnteredBy, value))
                    {
                        Entity.CommentEnteredBy = value;
                        AddConditionalIsDirty();
                        OnCommentEnteredByChanged();
                    }
                    RaisePropertyChanged(() => CommentEnteredBy);
                }
            }
        }
        public string DmcVesselName
        {
            get => Entity?.DmcVesselName;
            set
            {
                if (Entity != null)
                {
                    OnDmcVesselNameChanging(ref value);
                    if (!Equals(Entity.DmcVesselName, value))
                    {
                        Entity.DmcVesselName = value;
                        AddConditionalIsDirty();
                        OnDmcVesselNameChanged();
                    }
                    RaisePropertyChanged(() => DmcVesselName);
                }
            }
        }
        /// <summary>
        /// The ?? default fallback makes this read false rather than throw when there is no Entity;
        /// DmcIsDeleted below behaves the same way.
        /// </summary>
        public bool DmcIsAccepted
        {
            get => Entity?.DmcIsAccepted ?? default;
            set
            {
                if (Entity != null)
                {
                    OnDmcIsAcceptedChanging(ref value);
                    if (!Equals(Entity.DmcIsAccepted, value))
                    {
                        Entity.DmcIsAccepted = value;
                        AddConditionalIsDirty();
                        OnDmcIsAcceptedChanged();
                    }
                    RaisePropertyChanged(() => DmcIsAccepted);
                }
            }
        }
        public string DmcAcceptedById
        {
            get => Entity?.DmcAcceptedById;
            set
            {
                if (Entity != null)
                {
                    OnDmcAcceptedByIdChanging(ref value);
                    if (!Equals(Entity.DmcAcceptedById, value))
                    {
                        Entity.DmcAcceptedById = value;
                        AddConditionalIsDirty();
                        OnDmcAcceptedByIdChanged();
                    }
                    RaisePropertyChanged(() => DmcAcceptedById);
                }
            }
        }
        public string AcceptedBy
        {
            get => Entity?.AcceptedBy;
            set
            {
                if (Entity != null)
                {
                    OnAcceptedByChanging(ref value);
                    if (!Equals(Entity.AcceptedBy, value))
                    {
                        Entity.AcceptedBy = value;
                        AddConditionalIsDirty();
                        OnAcceptedByChanged();
                    }
                    RaisePropertyChanged(() => AcceptedBy);
                }
            }
        }
        public bool DmcIsDeleted
        {
            get => Entity?.DmcIsDeleted ?? default;
            set
            {
                if (Entity != null)
                {
                    OnDmcIsDeletedChanging(ref value);
                    if (!Equals(Entity.DmcIsDeleted, value))
                    {
                        Entity.DmcIsDeleted = value;
                        AddConditionalIsDirty();
                        OnDmcIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => DmcIsDeleted);
                }
            }
        }
        public int? DmcVersion
        {
            get => Entity?.DmcVersion;
            set
            {
                if (Entity != null)
                {
                    OnDmcVersionChanging(ref value);
                    if (!Equals(Entity.DmcVersion, value))
                    {
                        Entity.DmcVersion = value;
                        AddConditionalIsDirty();
                        OnDmcVersionChanged();
                    }
                    RaisePropertyChanged(() => DmcVersion);
                }
            }
        }
        public string DmcCreatedBy
        {
            get => Entity?.DmcCreatedBy;
            set
            {
                if (Entity != null)
                {
                    OnDmcCreatedByChanging(ref value);
                    if (!Equals(Entity.DmcCreatedBy, value))
                    {
                        Entity.DmcCreatedBy = value;
                        AddConditionalIsDirty();
                        OnDmcCreatedByChanged();
                    }
                    RaisePropertyChanged(() => DmcCreatedBy);
                }
            }
        }
        public DateTime? DmcCreatedOn
        {
            get => Entity?.DmcCreatedOn;
            set
            {
                if (Entity != null)
                {
                    OnDmcCreatedOnChanging(ref value);
                    if (!Equals(Entity.DmcCreatedOn, value))
                    {
                        Entity.DmcCreatedOn = value;
                        AddConditionalIsDirty();
                        OnDmcCreatedOnChanged();
                    }
                    RaisePropertyChanged(() => DmcCreatedOn);
                }
            }
        }
        public string DmcUpdatedBy
        {
            get => Entity?.DmcUpdatedBy;
            set
            {
                if (Entity != null)
                {
                    OnDmcUpdatedByChanging(ref value);
                    if (!Equals(Entity.DmcUpdatedBy, value))
                    {
                        Entity.DmcUpdatedBy = value;
                        AddConditionalIsDirty();
                        OnDmcUpdatedByChanged();
                    }
                    RaisePropertyChanged(() => DmcUpdatedBy);
                }
            }
        }
        public DateTime? DmcUpdatedOn
        {
            get => Entity?.DmcUpdatedOn;
            set
            {
                if (Entity != null)
                {
                    OnDmcUpdatedOnChanging(ref value);
                    if (!Equals(Entity.DmcUpdatedOn, value))
                    {
                        Entity.DmcUpdatedOn = value;
                        AddConditionalIsDirty();
                        OnDmcUpdatedOnChanged();
                    }
                    RaisePropertyChanged(() => DmcUpdatedOn);
                }
            }
        }
        /// <summary>
        /// Required by the Status validation rule and one of the four conditions
        /// CalculateVersionNumber checks before it computes a new version.
        /// </summary>
        public string VlkIdStatus
        {
            get => Entity?.VlkIdStatus;
            set
            {
                if (Entity != null)
                {
                    OnVlkIdStatusChanging(ref value);
                    if (!Equals(Entity.VlkIdStatus, value))
                    {
                        Entity.VlkIdStatus = value;
                        AddConditionalIsDirty();
                        OnVlkIdStatusChanged();
                    }
                    RaisePropertyChanged(() => VlkIdStatus);
                }
            }
        }
        public string StatusName
        {
            get => Entity?.StatusName;
            set
            {
                if (Entity != null)
                {
                    OnStatusNameChanging(ref value);
                    if (!Equals(Entity.StatusName, value))
                    {
                        Entity.StatusName = value;
                        AddConditionalIsDirty();
                        OnStatusNameChanged();
                    }
                    RaisePropertyChanged(() => StatusName);
                }
            }
        }
        public DateTime? UpdatedOnUTC
        {
            get => Entity?.UpdatedOnUTC;
            set
            {
                if (Entity != null)
                {
                    OnUpdatedOnUTCChanging(ref value);
                    if (!Equals(Entity.UpdatedOnUTC, value))
                    {
                        Entity.UpdatedOnUTC = value;
                        AddConditionalIsDirty();
                        OnUpdatedOnUTCChanged();
                    }
                    RaisePropertyChanged(() => UpdatedOnUTC);
                }
            }
        }
        /// <summary>
        /// Copied into the request that ViewFileAsync builds and the only input
        /// GetDownloadDocumentRequest checks.
        /// </summary>
        public string EttId
        {
            get => Entity?.EttId;
            set
            {
                if (Entity != null)
                {
                    OnEttIdChanging(ref value);
                    if (!Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                        OnEttIdChanged();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }
        /// <summary>
        /// Also assigned by SetSaveForVersionObject and SetVersionDetails, so those paths go
        /// through the same hooks and dirty marking as user edits.
        /// </summary>
        public string VersionNumber
        {
            get => Entity?.VersionNumber;
            set
            {
                if (Entity != null)
                {
                    OnVersionNumberChanging(ref value);
                    if (!Equals(Entity.VersionNumber, value))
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
        /// Checked once in OnInitialised to decide IsURL; a later change here does not update
        /// IsURL.
        /// </summary>
        public string FileType
        {
            get => Entity?.FileType;
            set
            {
                if (Entity != null)
                {
                    OnFileTypeChanging(ref value);
                    if (!Equals(Entity.FileType, value))
                    {
                        Entity.FileType = value;
                        AddConditionalIsDirty();
                        OnFileTypeChanged();
                    }
                    RaisePropertyChanged(() => FileType);
                }
            }
        }
        public string DatId
        {
            get => Entity?.DatId;
            set
            {
                if (Entity != null)
                {
                    OnDatIdChanging(ref value);
                    if (!Equals(Entity.DatId, value))
                    {
                        Entity.DatId = value;
                        AddConditionalIsDirty();
                        OnDatIdChanged();
                    }
                    RaisePropertyChanged(() => DatId);
                }
            }
        }
        public int? FileSize
        {
            get => Entity?.FileSize;
            set
            {
                if (Entity != null)
                {
                    OnFileSizeChanging(ref value);
                    if (!Equals(Entity.FileSize, value))
                    {
                        Entity.FileSize = value;
                        AddConditionalIsDirty();
                        OnFileSizeChanged();
                    }
                    RaisePropertyChanged(() => FileSize);
                }
            }
        }
        /// <summary>
        /// Set returns whether the value changed and raises PropertyChanged only in that case; the
        /// plain view-model-only properties below rely on the same behaviour.
        /// </summary>
        public ProgressIndicator Progress
        {
            get => _progress;
            set => Set(() => Progress, ref _progress, value);
        }
        public DocumentVersionDetailsViewModel VersionDetails
        {
            get => _versionDetails;
            set => Set(() => VersionDetails, ref _versionDetails, value);
        }
        /// <summary>
        /// Held only on the view model, not on Entity. It is filled either by
        /// CalculateVersionNumber or, for a non-draft current version, by SetVersionDetails.
        /// </summary>
        public string NewVersionNumber
        {
            get => _newVersionNumber;
            set => Set(() => NewVersionNumber, ref _newVersionNumber, value);
        }
        /// <summary>
        /// Choosing a version type is treated as an edit, which is why the setter marks the view
        /// model dirty as well as raising the change.
        /// </summary>
        public string VersionType
        {
            get => _versionType;
            set
            {
                // Only a real change marks dirty and recomputes NewVersionNumber; re-selecting the
                // same type does neither.
                if (Set(() => VersionType, ref _versionType, value))
                {
                    AddConditionalIsDirty();
                    CalculateVersionNumber();
                }
            }
        }
        /// <summary>
        /// Changing this flag does not call CalculateVersionNumber itself; it only alters which
        /// later calls pass that method's guard.
        /// </summary>
        public bool HasLastPublishedVersion
        {
            get => _hasLastPublishedVersion;
            set => Set(() => HasLastPublishedVersion, ref _hasLastPublishedVersion, value);
        }
        public bool IsURL
        {
            get => _isURL;
            set => Set(() => IsURL, ref _isURL, value);
        }
        /// <summary>
        /// Created on first access and cached; after Cleanup nulls the field, the next access
        /// creates a fresh command.
        /// </summary>
        public RelayCommand ViewDocumentCommand => _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand(ViewDocument));
        /// <summary>
        /// OnCreated runs before OnInitialised, so anything OnCreated sets up is already in place
        /// when validations are registered and FileType and VersionDetails are inspected.
        /// </summary>
        public DocumentManagerFileCommentRequestViewModel([NotNull] INavigationContext context, bool isStartMarkingDirty)
            : base(new DocumentManagerFileCommentRequest(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Returns the API call's task without awaiting it, so any failure surfaces to the base
        /// class's save logic through that task.
        /// </summary>
        protected override Task<UpdateResponse<DocumentManagerFileCommentRequest>> ExecuteSave(DocumentManagerFileCommentRequest entity, CancellationToken token)
        {
            return VMService.DataService.DocumentManagerAPI.SaveDocumentManagerVersionDetails(entity, token);
        }

        /// <summary>
        /// Public so it can be run again by the owner; when the constructor calls it, Entity is the
        /// newly constructed request, so the FileType and VersionDetails checks see that object's
        /// values.
        /// </summary>
        public void OnInitialised()
        {
            CreateValidations();

            // The comparison lower-cases FileType first, so ".URL" and ".Url" also count, but
            // "url" without the dot does not.
            if (!string.IsNullOrWhiteSpace(FileType) && FileType.ToLower() == ".url")
            {
                IsURL = true;
            }
            // Without entity version details VersionDetails is left as it was, and
            // CalculateVersionNumber, IsVersionLimitExceeded and SetSaveForVersionObject then skip
            // their version work.
            if (Entity?.VersionDetails != null)
            {
                VersionDetails = new DocumentVersionDetailsViewModel(Entity.VersionDetails, NavigationContext, false);
            }
        }


        private void CreateValidations()
        {
            // An empty message string means the property passes; any other string is the error
            // shown for it.
            AddPropertyValidation(() => VlkIdStatus, () => string.IsNullOrWhiteSpace(VlkIdStatus) ? $"Status cannot be blank" : string.Empty);
            // Version Type is only required once a last published version exists. With
            // HasLastPublishedVersion false a blank type passes, e.g. for a first publication.
            AddPropertyValidation(() => VersionType, () => _hasLastPublishedVersion && string.IsNullOrWhiteSpace(VersionType) ? $"Version Type cannot be blank" : string.Empty);
        }

        /// <summary>
        /// Creates the indicator only once and subscribes its completion handler, which
        /// CleanupProgess later unsubscribes.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        /// <summary>
        /// Discards the task so the command's synchronous execute returns at once while the file
        /// opens in the background.
        /// </summary>
        private void ViewDocument()
        {
            _ = ViewFileAsync();
        }

        private async Task ViewFileAsync()
        {
            // Marks busy before any work so the view reflects the pending open; the finally block
            // below removes it.
            AddIsBusy();

            // A fresh request carries only the fields the opener needs, so the bound entity itself
            // is not handed to DocumentFileOpener.
            DocumentManagerFileCommentRequest fileDetails = new DocumentManagerFileCommentRequest()
            {
                EttId = EttId,
                FileType = Entity.FileType,
                DmcId = DmcId,
                FolderFileName = Entity.FolderFileName,
                VersionNumber = VersionNumber,
                IsControlledFolder = Entity.IsControlledFolder,
                DatId = DatId,
            };

            // IsControlledFolder is passed separately and defaults to false when there is no
            // Entity.
            DocumentFileOpener fileOpener = new DocumentFileOpener(NavigationContext, fileDetails, Entity?.IsControlledFolder ?? false);

            // RemoveIsBusy below runs in finally, so the busy state is cleared even if opening
            // throws.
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
        /// Returns null when EttId is blank. Otherwise the request pairs this file's EttId with a
        /// fixed EtxId literal.
        /// </summary>
        private DownloadDocumentRequest GetDownloadDocumentRequest()
        {
            if (!string.IsNullOrWhiteSpace(this.EttId))
            {
                return new DownloadDocumentRequest()
                {
                    EttId = this.EttId,
                    EtxId = "GLAS00000226",
                };
            }
            return null;
        }

        /// <summary>
        /// Before a save, asks VersionDetails to apply its save-for-version setting, stores its
        /// entity on Entity and rebuilds VersionNumber from the major and minor parts. With no
        /// VersionDetails nothing changes.
        /// </summary>
        public void SetSaveForVersionObject()
        {
            if (VersionDetails != null)
            {
                VersionDetails.SetSaveForVersionAttribute();
                if (VersionDetails != null && Entity != null)
                {
                    Entity.VersionDetails = VersionDetails.Entity;
                }
                // Joins the two parts with a dot; for example MajorVersion 2 and MinorVersion "05"
                // give "2.05". Because this goes through the VersionNumber setter, the entity is
                // marked dirty if the text differs.
                VersionNumber = $"{VersionDetails.MajorVersion}.{VersionDetails.MinorVersion:D2}";
            }
        }

        /// <summary>
        /// Does nothing unless version details exist, a last published version is known, and both
        /// status and version type are filled in; otherwise NewVersionNumber keeps its previous
        /// value.
        /// </summary>
        public void CalculateVersionNumber()
        {
            if (VersionDetails != null && HasLastPublishedVersion && !string.IsNullOrWhiteSpace(VlkIdStatus) && !string.IsNullOrWhiteSpace(VersionType))
            {
                // The new number comes from VersionDetails.CalculateNewVersion given the chosen
                // type key, so the increment rules live there.
                NewVersionNumber = VersionDetails.CalculateNewVersion(VersionType);
            }
        }
        /// <summary>
        /// Either argument may be null. A last published version takes priority as the source of
        /// VersionNumber and VersionDetails, and the current version only supplies them when no
        /// published one exists.
        /// </summary>
        public void SetVersionDetails(DocumentManagerFileCommentRequestViewModel lastPublishedVersion, DocumentManagerFileCommentRequestViewModel currentVersionDetails)
        {
            if (lastPublishedVersion != null)
            {
                VersionNumber = lastPublishedVersion.VersionNumber;
                VersionDetails = lastPublishedVersion.VersionDetails;
                // This flag switches on both the Version Type validation rule and the
                // recalculation in CalculateVersionNumber.
                HasLastPublishedVersion = true;
            }

            if (currentVersionDetails != null)
            {
                if (lastPublishedVersion == null)
                {
                    VersionNumber = currentVersionDetails.VersionNumber;
                    VersionDetails = currentVersionDetails.VersionDetails;
                }
                // For a current version that is no longer a draft, its number becomes
                // NewVersionNumber and the version type is inferred from its minor part.
                if (currentVersionDetails.VlkIdStatus != DocumentManagerFileStatus.Draft.GetKeyValue())
                {
                    NewVersionNumber = currentVersionDetails.VersionNumber;
                    if (currentVersionDetails.VersionDetails != null)
                    {
                        // A non-blank minor part other than "00" (say "03") means a minor version;
                        // exactly "00" means a major version. A blank minor part leaves the type
                        // unchanged.
                        if (!string.IsNullOrWhiteSpace(currentVersionDetails.VersionDetails.MinorVersion) && !currentVersionDetails.VersionDetails.MinorVersion.Equals("00"))
                        {
                            _versionType = EvraTo.Framework.Common.Model.DocumentManager.VersionType.MinorVersion.GetKeyValue();
                        }
                        else if (!string.IsNullOrWhiteSpace(currentVersionDetails.VersionDetails.MinorVersion) && currentVersionDetails.VersionDetails.MinorVersion.Equals("00"))
                        {
                            _versionType = EvraTo.Framework.Common.Model.DocumentManager.VersionType.MajorVersion.GetKeyValue();
                        }
                        // Raised by hand because the backing field was written directly. That
                        // skips the setter's dirty marking and its CalculateVersionNumber call,
                        // which would otherwise overwrite the NewVersionNumber just set.
                        RaisePropertyChanged(() => VersionType);
                    }
                }
            }
        }

        /// <summary>
        /// Defers to VersionDetails and reports false when there are no version details to check.
        /// </summary>
        public bool IsVersionLimitExceeded()
        {
            if (VersionDetails != null)
            {
                return VersionDetails.IsVersionLimitExceeded();
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Completion of the progress indicator is the only event handled here; it simply releases
        /// the indicator.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            // Invoke runs the body synchronously on the UI dispatcher, so the unsubscribe and the
            // Progress change notification happen on the UI thread whichever thread raised
            // completion.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // The null check lets this run more than once, from both completion and Cleanup,
                // without failing.
                if (Progress != null)
                {
                    Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                    Progress = null;
                }
            });
        }

        /// <summary>
        /// Releases this view model's own resources first, then lets the base class clean up.
        /// </summary>
        public override void Cleanup()
        {
            CleanupProgess();
            // Dropping the cached command means a later access of ViewDocumentCommand builds a new
            // one.
            _viewDocumentCommand = null;
            if (_versionDetails != null)
            {
                _versionDetails.Cleanup();
                _versionDetails = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Each pair wraps one entity-backed setter: Changing may adjust the incoming value and
        /// Changed runs after a real change. If no part of the class gives a body, the language
        /// removes the declaration and every call to it.
        /// </summary>
        partial void OnDmcIdChanging(ref string value);
        partial void OnDmcIdChanged();
        partial void OnDmfIdChanging(ref string value);
        partial void OnDmfIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnDmcCommentChanging(ref string value);
        partial void OnDmcCommentChanged();
        partial void OnCommentEnteredByIdChanging(ref string value);
        partial void OnCommentEnteredByIdChanged();
        partial void OnCommentEnteredByChanging(ref string value);
        partial void OnCommentEnteredByChanged();
        partial void OnDmcVesselNameChanging(ref string value);
        partial void OnDmcVesselNameChanged();
        partial void OnDmcIsAcceptedChanging(ref bool value);
        partial void OnDmcIsAcceptedChanged();
        partial void OnDmcAcceptedByIdChanging(ref string value);
        partial void OnDmcAcceptedByIdChanged();
        partial void OnAcceptedByChanging(ref string value);
        partial void OnAcceptedByChanged();
        partial void OnDmcIsDeletedChanging(ref bool value);
        partial void OnDmcIsDeletedChanged();
        partial void OnDmcVersionChanging(ref int? value);
        partial void OnDmcVersionChanged();
        partial void OnDmcCreatedByChanging(ref string value);
        partial void OnDmcCreatedByChanged();
        partial void OnDmcCreatedOnChanging(ref DateTime? value);
        partial void OnDmcCreatedOnChanged();
        partial void OnDmcUpdatedByChanging(ref string value);
        partial void OnDmcUpdatedByChanged();
        partial void OnDmcUpdatedOnChanging(ref DateTime? value);
        partial void OnDmcUpdatedOnChanged();
        partial void OnVlkIdStatusChanging(ref string value);
        partial void OnVlkIdStatusChanged();
        partial void OnStatusNameChanging(ref string value);
        partial void OnStatusNameChanged();
        partial void OnUpdatedOnUTCChanging(ref DateTime? value);
        partial void OnUpdatedOnUTCChanged();
        partial void OnEttIdChanging(ref string value);
        partial void OnEttIdChanged();
        partial void OnVersionNumberChanging(ref string value);
        partial void OnVersionNumberChanged();
        partial void OnFileTypeChanging(ref string value);
        partial void OnFileTypeChanged();
        partial void OnDatIdChanging(ref string value);
        partial void OnDatIdChanged();
        partial void OnFileSizeChanging(ref int? value);
        partial void OnFileSizeChanged();
    }
}
