/*
 * Wraps an environment document record for editing and viewing. Each bound property reads through
 * to Entity and, when the value really changes, writes it back and calls AddConditionalIsDirty.
 * The constructor runs OnInitialised, which sets edit or add mode from EmdId, registers the Title
 * rule and sets the identifier. ViewFileCommand leads to ViewDocument: when EttId is set it
 * downloads a stored copy through DocumentService, with a ProgressIndicator created and cleared
 * around the download, or else it uses FilePath, and then it opens the result. ExecuteSave sends
 * the record to the vessel service.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using System.Diagnostics;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EnvironmentDocumentDetailViewModel : BaseEntityWrapper<EnvironmentDocumentDetail>
    {
        #region Private Variables

        /// <summary>
        /// Set once in OnInitialised; it decides whether ExecuteSave returns the saved record or
        /// takes it into Entity.
        /// </summary>
        private bool _isEditMode;
        /// <summary>
        /// Backing field for Progress; it is null when no download is running, which lets
        /// CreateProgess tell whether to build one.
        /// </summary>
        private ProgressIndicator _progress;
        private RelayCommand _viewFileCommand;
        private bool _isDeletedTemporary;

        #endregion

        public RelayCommand ViewFileCommand
        {
            // Created on first read and then reused, so bindings always see the same command
            // instance; CanViewFile is its can-execute check.
            get { return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile)); }
        }

        protected override async Task<UpdateResponse<EnvironmentDocumentDetail>> ExecuteSave(EnvironmentDocumentDetail entity, CancellationToken token)
        {
            // The single entity goes in a one-item list, and only the first record of the returned
            // Result is used.
            var response = await VMService.DataService.VesselServiceCoreAPI.SaveEnvironmentDocument(new List<EnvironmentDocumentDetail> { entity }, true, token);
            if (response != null && response.Result != null && response.Result.Any())
            {
                // In edit mode the first returned record comes back in a new UpdateResponse and
                // Entity is left untouched. A null response, a null Result or an empty Result
                // skips this block and gives null.
                if (_isEditMode)
                {
                    return new UpdateResponse<EnvironmentDocumentDetail>()
                    {
                        OperationSuccess = response.OperationSuccess,
                        RecordsAffected = response.RecordsAffected,
                        Result = response.Result.FirstOrDefault()
                    };
                }
                // In add mode the returned record replaces the wrapped entity, so later reads see
                // the saved copy rather than the one sent; the method then returns null.
                base.Entity = response.Result.FirstOrDefault();
            }
            return null;
        }

        private void AddValidation()
        {
            // The rule gives a message for a null, empty or whitespace-only Title and null
            // otherwise; for example "  " fails and "A" passes.
            base.AddPropertyValidation(() => Title, () => string.IsNullOrWhiteSpace(Title) ? "Title is mandatory." : null);
        }

        public bool CanViewFile()
        {
            // Either a stored copy (EttId) or a local path is enough; when both are empty the
            // command is disabled.
            return !string.IsNullOrWhiteSpace(EttId) || !string.IsNullOrWhiteSpace(FilePath);
        }

        /// <summary>
        /// Opens the document: a stored copy is downloaded first, a local file opens as it is.
        /// </summary>
        private void ViewFile()
        {
            // The task is kept in a local and not awaited, so the command returns at once while
            // the download and open run on.
            var task = ViewDocument();
        }

        private async Task ViewDocument()
        {
            // Checked again here as well as in the command's can-execute test, so nothing runs
            // when both sources are empty.
            if (CanViewFile())
            {
                string documentPath = null;

                // EttId takes precedence: when both are set, the stored copy is downloaded and
                // FilePath is ignored.
                if (!string.IsNullOrWhiteSpace(EttId))
                {
                    // Paired with RemoveIsBusy in the finally block, so the busy state is released
                    // even when the download throws.
                    AddIsBusy();
                    var request = new CloudDocumentDownloadRequest();
                    // The category sent is always FreshWaterProductionLog, whatever the entity's
                    // own DocumentCategory holds.
                    request.DocumentCategory = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.FreshWaterProductionLog;
                    request.Identifier = EttId;
                    // Path.GetExtension keeps the leading dot, so a file name "log.pdf" is
                    // compared as ".pdf" against each DocumentFileType's key value; with no match,
                    // FirstOrDefault leaves the enum's default value.
                    request.DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => x.GetKeyValue() == Path.GetExtension(EttFileName)).FirstOrDefault();
                    var token = CreateCurrentCancelationToken();

                    // An indicator that is still set is reused, so the download reports to
                    // whatever Progress the view is already bound to.
                    CreateProgess();

                    try
                    {
                        // A cancelled download is swallowed and leaves documentPath null, so
                        // nothing opens and no alert is shown; other exceptions leave the method
                        // after the finally block runs.
                        documentPath = await VMService.DataService.DocumentService.GetCloudEntityDocument(request, Progress, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        // ProgressComplete may already have run CleanupProgess; its null check
                        // makes this second call do nothing.
                        CleanupProgess();
                        RemoveIsBusy();
                    }
                }
                else if (!string.IsNullOrWhiteSpace(FilePath))
                {
                    // A local path is used as it stands, with no download.
                    documentPath = FilePath;
                }
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    // Both a downloaded path and FilePath are checked here; a missing file brings
                    // up the alert instead of reaching Process.Start.
                    if (File.Exists(documentPath))
                    {
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Exclamation, "Document does not exist.");
                    }
                }
            }
        }

        private void CreateProgess()
        {
            // The handler is added only when a new indicator is built, so a reused indicator never
            // gets ProgressComplete subscribed twice.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Reads and sets the category on Entity, and notifies.
        /// </summary>
        public EnvironmentDocumentCategory DocumentCategory
        {
            get { return Entity != null ? Entity.DocumentCategory : default(EnvironmentDocumentCategory); }
            set
            {
                // With no Entity the value is dropped and no notification is raised. Otherwise
                // only a real change marks the record dirty, but PropertyChanged is raised on
                // every set, even for the same value. The other wrapped properties follow the same
                // pattern.
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentCategory, value))
                    {
                        Entity.DocumentCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentCategory);
                }
            }
        }

        public Guid UniqueIdentifier
        {
            get { return Entity == null ? default(Guid) : Entity.UniqueIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UniqueIdentifier, value))
                    {
                        Entity.UniqueIdentifier = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UniqueIdentifier);
                }
            }
        }

        public DateTime? CreatedOn
        {
            get { return Entity == null ? default(DateTime?) : Entity.CreatedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        private void OnInitialised()
        {
            // A non-empty EmdId means an existing record, so the view model is in edit mode; the
            // flag is not updated if EmdId changes later.
            _isEditMode = !string.IsNullOrWhiteSpace(EmdId);
            this.AddValidation();
            // Writes to Entity directly rather than through the UniqueIdentifier setter, so no
            // dirty mark or change notification follows; unlike the setters, this line does not
            // check Entity for null.
            Entity.UniqueIdentifier = new Guid(ID);
        }

        /// <summary>
        /// Raises PropertyChanged on every set, including a set to null, so the bound view drops
        /// the indicator when cleanup runs.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        public string FilePath
        {
            get { return Entity != null ? Entity.FilePath : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FilePath, value))
                    {
                        Entity.FilePath = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FilePath);
                }
            }
        }

        public string EmdId
        {
            get { return Entity != null ? Entity.EmdId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EmdId, value))
                    {
                        Entity.EmdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EmdId);
                }
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Clears the indicator as soon as it reports completion; the finally block in
            // ViewDocument covers downloads that end without raising the event.
            CleanupProgess();
        }

        /// <summary>
        /// Detaches and drops the indicator, so the next download builds a fresh one. Runs on the
        /// UI dispatcher because it can follow an await and Progress is bound to the view.
        /// </summary>
        private void CleanupProgess()
        {
            // Invoke blocks until the delegate has run on the UI thread.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                if (Progress != null)
                {
                    Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                    Progress = null;
                }
            });
        }

        public string EttId
        {
            get { return Entity == null ? default(string) : Entity.EttId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EttId, value))
                    {
                        Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttId);
                }
            }
        }

        /// <summary>
        /// Its extension chooses the DocumentFileType sent with a download request, so changing it
        /// changes the file type requested.
        /// </summary>
        public string EttFileName
        {
            get { return Entity == null ? default(string) : Entity.EttFileName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EttFileName, value))
                    {
                        Entity.EttFileName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EttFileName);
                }
            }
        }
        public bool IsDeleted
        {
            get { return Entity == null ? default(bool) : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public EnvironmentDocumentDetailViewModel(EnvironmentDocumentDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            // Runs after the base constructor and reads EmdId and Entity, which depend on the
            // entity passed in.
            OnInitialised();
        }
    }
}
