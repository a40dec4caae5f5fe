/*
 * Wraps an OfficeMocDocumentDetail entity for an editing view, with pass-through properties, a
 * mandatory-title rule, saving through the Office MOC service and a command that opens the
 * attached document. OnInitialised records whether the record already had an MdtId, and that flag
 * later decides what ExecuteSave returns. Viewing a stored document downloads it with a progress
 * indicator that is created before the download and torn down afterwards on the UI dispatcher. A
 * local FilePath is opened directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OfficeMocDocumentDetailViewModel : BaseEntityWrapper<OfficeMocDocumentDetail>
    {

        /// <summary>
        /// True when the wrapped record already had a non-blank MdtId at initialisation;
        /// ExecuteSave returns the saved record only in this case.
        /// </summary>
        private bool _isEditMode;
        private ProgressIndicator _progress;
        private bool _isDeletedTemporary;
       
        #region Public Properties

        public string MdtId
        {
            get => Entity?.MdtId;
            // Like every entity setter here, it does nothing without an Entity, marks the wrapper
            // dirty only on a real change, and raises the notification even when the value is
            // unchanged.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MdtId, value))
                    {
                        Entity.MdtId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MdtId);
                }
            }
        }

        public string Title
        {
            get => Entity?.Title;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Title);
                }
            }
        }

        public string Description
        {
            get => Entity?.Description;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        /// <summary>
        /// Reads and sets the category on Entity, and notifies.
        /// </summary>
        public MOCDocumentCategory DocumentCategory
        {
            // Falls back to the enum's default value when no Entity is wrapped, so the binding
            // always receives a defined category.
            get { return Entity != null ? Entity.DocumentCategory : default(MOCDocumentCategory); }
            set
            {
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

        public string ModId
        {
            get => Entity?.ModId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ModId, value))
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModId);
                }
            }
        }

        public bool IsDeleted
        {
            // Reads as false when no Entity is wrapped.
            get => Entity?.IsDeleted ?? false;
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

        public string FilePath
        {
            get => Entity?.FilePath;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FilePath, value))
                    {
                        Entity.FilePath = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FilePath);
                }
            }
        }

        public string EttId
        {
            get => Entity?.EttId;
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

        public string EttFileName
        {
            get => Entity?.EttFileName;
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

        public System.Guid UniqueIdentifier
        {
            // Reads as Guid.Empty when no Entity is wrapped; OnInitialised overwrites the entity's
            // value.
            get => Entity?.UniqueIdentifier ?? default;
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

        public System.DateTime? CreatedOn
        {
            get => Entity?.CreatedOn;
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

        #endregion

        #region Methods

        private void OnInitialised()
        {
            // A null, empty or whitespace MdtId marks a new record, which changes how ExecuteSave
            // handles the service response.
            _isEditMode = !string.IsNullOrWhiteSpace(MdtId);
            AddValidation();
            // Writes the entity directly rather than through the UniqueIdentifier property, so
            // this assignment raises no dirty flag and no change notification.
            Entity.UniqueIdentifier = new System.Guid(ID);
        }

        #endregion

        #region Commands

        private RelayCommand _viewFileCommand;

        public RelayCommand ViewFileCommand
        {
            get
            {
                // Built once on first access and cached; CanViewFile serves as its CanExecute
                // check.
                return _viewFileCommand ?? (_viewFileCommand =
                new RelayCommand(ViewFile, CanViewFile));
            }
        }

        #endregion Commands

        #region Service Proxy Calls (Update/Delete/Move) for the ViewModelBase

        protected override async Task<UpdateResponse<OfficeMocDocumentDetail>> ExecuteSave(OfficeMocDocumentDetail entity, System.Threading.CancellationToken token)
        {
            // The single entity is sent as a one-item list, and the token is passed straight
            // through to the service.
            var response = await VMService.DataService.OfficeMOCServiceCoreAPI.SaveOfficeMocDocument(new()
            {
                entity
            }, true, token);

            // A null response, a null Result or an empty Result all fall through to the null
            // return.
            if (response != null && response.Result != null && response.Result.Any())
            {
                if (_isEditMode)
                {
                    // For an existing record, the first saved item is returned together with the
                    // service's success flag and affected-record count.
                    return new()
                    {
                        OperationSuccess = response.OperationSuccess,
                        RecordsAffected = response.RecordsAffected,
                        
                        Result = response.Result.FirstOrDefault()
                    };
                }

                // For a new record, the first saved item replaces the wrapped Entity, and the
                // method then returns null rather than a response.
                Entity = response.Result.FirstOrDefault();
            }

            return null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Add Validations
        /// </summary>
        private void AddValidation()
        {
            // The rule returns the message when Title is null, empty or whitespace, and returns
            // null when it is valid.
            AddPropertyValidation(() => Title, () =>
            {
                if (string.IsNullOrWhiteSpace(Title))
                {
                    return "Title is mandatory.";
                }
                return null;
            });
        }

        #endregion

        public bool CanViewFile()
        {
            // True when either a stored-document identifier or a local path is present; one of the
            // two is enough.
            return !string.IsNullOrWhiteSpace(EttId) || !string.IsNullOrWhiteSpace(FilePath);
        }

        /// <summary>
        /// Opens the document: a stored copy is downloaded first, a local file opens as it is.
        /// </summary>
        private void ViewFile()
        {
            // The task is not awaited, so the command returns at once while ViewDocument runs;
            // exceptions other than cancellation surface only through that task.
            var task = ViewDocument();
        }

        private async Task ViewDocument()
        {
            if (CanViewFile())
            {
                string documentPath = null;

                // A stored identifier takes precedence over FilePath when both are set.
                if (!string.IsNullOrWhiteSpace(EttId))
                {
                    AddIsBusy();

                    var request = new CloudDocumentDownloadRequest();
                    request.DocumentCategory = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.OfficeManagementOfChange;
                    request.Identifier = EttId;
                    // Picks the DocumentFileType whose key value equals the file name's extension;
                    // for example, "plan.pdf" yields ".pdf". With no match, FirstOrDefault yields
                    // the enum's default value.
                    request.DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x =>
                        x.GetKeyValue() == System.IO.Path.GetExtension(EttFileName)).FirstOrDefault();
                    var token = CreateCurrentCancelationToken();
                    // Progress has to exist before the call because it is passed to the download.
                    CreateProgess();
                    try
                    {
                        // Receives the path of the downloaded copy, which the existence check
                        // below then verifies.
                        documentPath =
                            await VMService.DataService.DocumentService.GetCloudEntityDocument(request, Progress, token);
                    }
                    catch (OperationCanceledException)
                    {
                        //ignored
                    }
                    finally
                    {
                        // Runs on success, cancellation or failure, so the busy state and the
                        // indicator are released on every path.
                        CleanupProgess();
                        RemoveIsBusy();
                    }
                }
                else if (!string.IsNullOrWhiteSpace(FilePath))
                {
                    documentPath = FilePath;
                }

                // A cancelled download leaves documentPath null, so nothing opens and no warning
                // is shown.
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    if (File.Exists(documentPath))
                    {
                        // Only reached once the file exists, for downloaded and local paths alike.
                        Process.Start(documentPath);
                    }
                    else
                    {
                        // A missing file, whether downloaded or local, produces a warning instead
                        // of reaching Process.Start.
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Document does not exist.");
                    }
                }
            }
        }

        private void CreateProgess()
        {
            // An indicator left over from an earlier run is reused, so the completion handler is
            // attached only once.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Ends the indicator's lifetime as soon as it reports completion, without waiting for
            // the download call to return.
            CleanupProgess();
        }

        /// <summary>
        /// Detaches and drops the indicator, so the next download builds a fresh one. Runs on the
        /// UI dispatcher because it can follow an await and Progress is bound to the view.
        /// </summary>
        private void CleanupProgess()
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                // The null check lets both the completion handler and the finally block call this
                // method without detaching twice.
                if (Progress != null)
                {
                    Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                    Progress = null;
                }
            });
        }
    }
}
